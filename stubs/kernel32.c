/* Stand-in for the KERNEL32.dll functions that the bridge calls, for Linux:
   the process heap is the C heap. */
#include <stdlib.h>

void *GetProcessHeap(void)
{
    return (void *)1;
}

void *HeapAlloc(void *heap, unsigned int flags, size_t bytes)
{
    return (flags & 8) ? calloc(1, bytes) : malloc(bytes);
}

int HeapFree(void *heap, unsigned int flags, void *p)
{
    free(p);
    return 1;
}
