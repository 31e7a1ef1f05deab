using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;
using Telsalin;
using TelsalinNet;
using System.Reflection;
using System.Reflection.Emit;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using System.Windows.Forms;

internal partial class Module1
{
    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State vtableInitState;

    [FixedAddressValueType]
    internal static bool defaultDomainFlag;

    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State nativeInitState;

    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State processInitState;

    [FixedAddressValueType]
    internal static int uninitializeStarted;

    [FixedAddressValueType]
    internal static int appDomainInitialized;

    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State appDomainInitState;

    [FixedAddressValueType]
    internal static ulong __exit_list_size_app_domain;

    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;

    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;

    [FixedAddressValueType]
    internal static int lockCount;

    [FixedAddressValueType]
    internal static unsafe void* lockHandle;

    [DllImport("MSVCR80.dll", EntryPoint = "_encode_pointer")]
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    public static extern unsafe void* _encode_pointer(void* p0);

    [DllImport("MSVCR80.dll", EntryPoint = "_decode_pointer")]
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    public static extern unsafe void* _decode_pointer(void* p0);

    [DllImport("MSVCR80.dll", EntryPoint = "_encoded_null")]
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    public static extern unsafe void* _encoded_null();

    [DllImport("KERNEL32.dll")]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* GetProcessHeap();

    [DllImport("KERNEL32.dll")]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int HeapFree(void* p0, UInt32 p1, void* p2);

    [DllImport("KERNEL32.dll")]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* HeapAlloc(void* p0, UInt32 p1, UInt64 p2);

    [DllImport("KERNEL32.dll")]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int DeleteFileW(Char* p0);

    [DllImport("KERNEL32.dll")]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int CloseHandle(void* p0);

    [DllImport("MSVCR80.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void _wsearchenv(Char* p0, Char* p1, Char* p2);

    [DllImport("KERNEL32.dll")]
    [SuppressUnmanagedCodeSecurity]
    public static extern UInt32 GetLastError();

    [DllImport("KERNEL32.dll")]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* CreateFileW(Char* p0, UInt32 p1, UInt32 p2, _SECURITY_ATTRIBUTES* p3, UInt32 p4, UInt32 p5, void* p6);

    [DllImport("KERNEL32.dll")]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int CopyFileW(Char* p0, Char* p1, Int32 p2);

    [DllImport("KERNEL32.dll")]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe HINSTANCE__* LoadLibraryW(Char* p0);

    [DllImport("KERNEL32.dll")]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int FreeLibrary(HINSTANCE__* p0);

    [DllImport("msvcrt.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int iswdigit(UInt16 p0);

    [DllImport("MSVCR80.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe Char* _ltow(Int32 p0, Char* p1, Int32 p2);

    [DllImport("MSVCR80.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe Char* wcstok(Char* p0, Char* p1);

    [DllImport("msvcrt.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern UInt16 towupper(UInt16 p0);

    [DllImport("MSVCR80.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe Int32 wcsncmp(Char* p0, Char* p1, UInt64 p2);

    [DllImport("MSVCR80.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe UInt64 wcscspn(Char* p0, Char* p1);

    [DllImport("MSVCR80.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe Int32 wcsnicmp(Char* p0, Char* p1, UInt64 p2);

    [DllImport("MSVCR80.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe UInt64 wcsspn(Char* p0, Char* p1);

    [DllImport("MSVCR80.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe Double wcstod(Char* p0, Char** p1);

    [DllImport("MSVCR80.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe Char* _itow(Int32 p0, Char* p1, Int32 p2);

    [DllImport("msvcrt.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern Int32 iswalpha(UInt16 p0);

    [DllImport("MSVCR80.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe Char* wcspbrk(Char* p0, Char* p1);

    [DllImport("MSVCR80.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe Char* wcsstr(Char* p0, Char* p1);

    [DllImport("MSVCR80.dll", EntryPoint = "wcsrchr")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe Char* _wcsrchr(Char* p0, [MarshalAs(UnmanagedType.U2)] Char p1);

    [DllImport("KERNEL32.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe UInt32 FormatMessageW(UInt32 p0, void* p1, UInt32 p2, UInt32 p3, Char* p4, UInt32 p5, Byte** p6);

    [DllImport("MSVCR80.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe Int32 wcstol(Char* p0, Char** p1, Int32 p2);

    [DllImport("MSVCR80.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe Int32 vswprintf_s(Char* p0, UInt64 p1, Char* p2, Byte* p3);

    [DllImport("MSVCR80.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe Int32* _errno();

    [DllImport("MSVCR80.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe Char* wcsncat(Char* p0, Char* p1, UInt64 p2);

    [DllImport("MSVCR80.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe Char* wcsncpy(Char* p0, Char* p1, UInt64 p2);

    [DllImport("MSVCR80.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* malloc(UInt64 p0);

    [DllImport("MSVCR80.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe UInt32 wcstoul(Char* p0, Char** p1, Int32 p2);

    [DllImport("MSVCR80.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern UInt16 towlower(UInt16 p0);

    [DllImport("MSVCR80.dll", EntryPoint = "wcschr")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe Char* _wcschr(Char* p0, [MarshalAs(UnmanagedType.U2)] Char p1);

    [DllImport("KERNEL32.dll")]
    [SuppressUnmanagedCodeSecurity]
    public static extern UInt32 GetCurrentThreadId();

    [DllImport("KERNEL32.dll")]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe Int32 ReleaseSemaphore(void* p0, Int32 p1, Int32* p2);

    [DllImport("KERNEL32.dll")]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe UInt32 WaitForSingleObject(void* p0, UInt32 p1);

    [DllImport("KERNEL32.dll")]
    [SuppressUnmanagedCodeSecurity]
    public static extern Int32 PostThreadMessageW(UInt32 p0, UInt32 p1, UInt64 p2, Int64 p3);

    [DllImport("advapi32.dll")]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe Int32 RegCloseKey(HKEY__* p0);

    [DllImport("advapi32.dll")]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe Int32 RegOpenKeyExW(HKEY__* p0, Char* p1, UInt32 p2, UInt32 p3, HKEY__** p4);

    [DllImport("advapi32.dll")]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe Int32 RegQueryValueExW(HKEY__* p0, Char* p1, UInt32* p2, UInt32* p3, Byte* p4, UInt32* p5);

    [DllImport("dyalogapl.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe UInt32 decQuadToUInt32(apldecf128* p0, decContext* p1, rounding p2);

    [DllImport("dyalogapl.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe Int32 decNumCompare(apldecf128* p0, apldecf128* p1, Byte p2);

    [DllImport("dyalogapl.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe apldecf128* decQuadAdd(apldecf128* p0, apldecf128* p1, apldecf128* p2, decContext* p3);

    [DllImport("KERNEL32.dll")]
    [SuppressUnmanagedCodeSecurity]
    public static extern UInt32 TlsAlloc();

    [DllImport("dyalogapl.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe apldecf128* decQuadSubtract(apldecf128* p0, apldecf128* p1, apldecf128* p2, decContext* p3);

    [DllImport("dyalogapl.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe UInt32 decQuadIsSigned(apldecf128* p0);

    [DllImport("dyalogapl.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe apldecf128* decQuadFromInt32(apldecf128* p0, Int32 p1);

    [DllImport("dyalogapl.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe UInt32 decQuadIsZero(apldecf128* p0);

    [DllImport("msvcr80.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern Int32 _finite(Double p0);

    [DllImport("dyalogapl.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe UInt32 decQuadIsNaN(apldecf128* p0);

    [DllImport("dyalogapl.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe apldecf128* decQuadMax(apldecf128* p0, apldecf128* p1, apldecf128* p2, decContext* p3);

    [DllImport("dyalogapl.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe apldecf128* decQuadMin(apldecf128* p0, apldecf128* p1, apldecf128* p2, decContext* p3);

    [DllImport("msvcrt.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern Int32 isdigit(Int32 p0);

    [DllImport("dyalogapl.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe apldecf128* decQuadScaleB(apldecf128* p0, apldecf128* p1, apldecf128* p2, decContext* p3);

    [DllImport("dyalogapl.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe UInt32 decQuadIsFinite(apldecf128* p0);

    [DllImport("dyalogapl.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe apldecf128* decQuadMinus(apldecf128* p0, apldecf128* p1, decContext* p2);

    [DllImport("dyalogapl.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe apldecf128* decQuadQuantize(apldecf128* p0, apldecf128* p1, apldecf128* p2, decContext* p3);

    [DllImport("dyalogapl.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe Byte* decQuadToString(apldecf128* p0, Byte* p1);

    [DllImport("dyalogapl.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe UInt32 decQuadIsInfinite(apldecf128* p0);

    [DllImport("dyalogapl.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe apldecf128* decQuadFromString(apldecf128* p0, Byte* p1, decContext* p2);

    [DllImport("dyalogapl.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe Int32 strtol(Byte* p0, Byte** p1, Int32 p2);

    [DllImport("KERNEL32.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe Int32 TlsSetValue(UInt32 p0, void* p1);

    [DllImport("dyalogapl.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe apldecf128* decQuadToIntegralValue(apldecf128* p0, apldecf128* p1, decContext* p2, rounding p3);

    [DllImport("dyalogapl.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe apldecf128* decQuadCopySign(apldecf128* p0, apldecf128* p1, apldecf128* p2);

    [DllImport("dyalogapl.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe apldecf128* decQuadToIntegralExact(apldecf128* p0, apldecf128* p1, decContext* p2);

    [DllImport("dyalogapl.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe UInt32 decQuadIsNegative(apldecf128* p0);

    [DllImport("dyalogapl.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe apldecf128* decQuadZero(apldecf128* p0);

    [DllImport("dyalogapl.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe apldecf128* decQuadLogB(apldecf128* p0, apldecf128* p1, decContext* p2);

    [DllImport("MSVCR80.dll")]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void free(void* p0);

    [DllImport("dyalogapl.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe Int32 decQuadToInt32(apldecf128* p0, decContext* p1, rounding p2);

    [DllImport("dyalogapl.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe apldecf128* decQuadAbs(apldecf128* p0, apldecf128* p1, decContext* p2);

    [DllImport("dyalogapl.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe apldecf128* decQuadDivide(apldecf128* p0, apldecf128* p1, apldecf128* p2, decContext* p3);

    [DllImport("dyalogapl.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe UInt32 decQuadIsPositive(apldecf128* p0);

    [DllImport("KERNEL32.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* TlsGetValue(UInt32 p0);

    [DllImport("dyalogapl.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe apldecf128* decQuadFromUInt32(apldecf128* p0, UInt32 p1);

    [DllImport("dyalogapl.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe apldecf128* decQuadRemainder(apldecf128* p0, apldecf128* p1, apldecf128* p2, decContext* p3);

    [DllImport("dyalogapl.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe apldecf128* decQuadMultiply(apldecf128* p0, apldecf128* p1, apldecf128* p2, decContext* p3);

    [DllImport("dyalogapl.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe Double strtod(Byte* p0, Byte** p1);

    [DllImport("dyalogapl.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern Int32 tolerant(apldecf128 p0, apldecf128 p1, apldecf128 p2);

    [DllImport("dyalogapl.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern Int32 tolint(apldecf128 p0, apldecf128 p1, apldecf128 p2);

    [DllImport("user32.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _getFiberPtrId();

    [DllImport("MSVCR80.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void _amsg_exit(Int32 p0);

    [DllImport("MSVCR80.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void __security_init_cookie();

    [DllImport("KERNEL32.dll")]
    [SuppressUnmanagedCodeSecurity]
    public static extern void Sleep(UInt32 p0);

    [DllImport("MSVCR80.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ThrowModuleLoadException(String p0, Exception p1);

    [DllImport("MSVCR80.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ThrowModuleLoadException(String p0);

    [DllImport("MSVCR80.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ThrowModuleUnloadException();

    [DllImport("MSVCR80.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ThrowNestedModuleLoadException(Exception p0, Exception p1);

    [DllImport("MSVCR80.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void RegisterModuleUninitializer(EventHandler p0);

    [DllImport("MSVCR80.dll")]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void _cexit();

    [DllImport("MSVCR80.dll")]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe Int32 __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);


    internal static int GetDebugExceptionCode(Exception e)
    {
        if (e != null)
        {
            do
            {
                if (e.Message.Contains("DEBUG CUTSTACK"))
                    return 0x8006;
                if (e.Message.Contains("DEBUG RESET"))
                    return 0x8007;
                e = e.InnerException;
            }
            while (e != null);
        }
        return 0;
    }

    internal static Exception GetInnerException(Exception e)
    {
        if (e.InnerException != null && Utils.IsTargetInvocationException(e))
            e = e.InnerException;
        return e;
    }

    internal unsafe static Char* StringToHGlobal(string s)
    {
        IntPtr result = Marshal.StringToHGlobalUni(s);
        return (Char*)(void*)result;
    }

    internal unsafe static void FreeHGlobal(Char* gp)
    {
        IntPtr ptr = new IntPtr(gp);
        Marshal.FreeHGlobal(ptr);
    }

    internal static int IsDelegate(Type t)
    {
        Type tFather = typeof(Delegate);
        if (t != null)
            do
            {
                if (t.Equals(tFather))
                    return 1;
                t = t.BaseType;
            }
            while (t != null);
        return 0;
    }

    internal unsafe static Type GetSavedType(object o, void* type)
    {
        Type t = null;
        if (type != null)
            t = (Type)GetSavedObject(type);
        else if (o != null)
            t = o.GetType();
        return t;
    }

    internal unsafe static void StringToBuf(String s, Char* buf)
    {
        Char* p = StringToHGlobal(s);
        gstrcpy(buf, p);
        FreeHGlobal(p);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool should_save_object(object result, MethodInfo method, void** trslt)
    {
        bool sts = false;
        *(long*)trslt = 0;
        if (Utils.ObjectIsArray(result))
        {
            if ("CreateInstance".Equals(method.Name) && Utils.Type_IsSystemArray(method.ReflectedType))
                sts = true;
            else if ("ToStringVector".Equals(method.Name) && method.ReflectedType == typeof(ByRef))
                sts = true;
        }
        else if (method.ReturnType.IsInterface)
        {
            sts = true;
            *trslt = SaveObject(method.ReturnType);
        }
        return sts;
    }

    internal unsafe static string MethodName(void* methods)
    {
        try
        {
            object o = GetSavedObject(methods);
            MemberInfo[] mBases = (MemberInfo[])o;
            if (o != null)
                return mBases[0].Name;
        }
        catch (Exception)
        {
        }
        return null;
    }

    internal unsafe static int _SetField(sTelsalinInterfaces* sdyalog, void* handle, void* method, LOCALP* args, ThreadMap* map)
    {
        // if handle is null - then static
        // method is really of type FieldInfo[]
        try
        {
            object o = GetSavedObject(handle);
            FieldInfo[] fields = Array.ConvertAll((MemberInfo[])GetSavedObject(method), m => (FieldInfo)m);
            object input = PockToType(sdyalog, *(long*)args, -1, fields[0].FieldType);
            fields[0].SetValue(o, input);
        }
        catch (Exception e)
        {
            e = GetInnerException(e);
            if (map != null)
            {
                if (Utils.IsThreadAbortException(e))
                    SyncAbortThread(map);
                else
                    SetRequestException(map, e);
                return 0;
            }
            return ReturnException(sdyalog, e);
        }
        return 0;
    }

    internal unsafe static int _SetEventHandler(sTelsalinInterfaces* sdyalog, Type t, object o, int idx, Hashtable d, 
        int inst, int cls, Char* name, Char* fn)
    {
        string functionname;
        string eventname;
        if (name != null)
            eventname = new string(name);
        else
            eventname = null;
        if (fn != null)
            functionname = new string(fn);
        else
            functionname = null;
        return AddEventHandler(sdyalog, t, o, idx, d, inst, cls, eventname, functionname);
    }

    internal static MethodInfo[] FindMethods(Type t, BindingFlags binding, string name)
    {
        MemberInfo[] mInfo = t.FindMembers(MemberTypes.Method, binding, Type.FilterName, name);
        int i = 0;
        MethodInfo[] ms = new MethodInfo[mInfo.Length];
        for (i = 0; i < mInfo.Length; ++i)
            ms[i] = mInfo[i] as System.Reflection.MethodInfo;
        return ms;
    }

    internal static MethodInfo[] FindOperator(string which, Type t, Type target)
    {
        int i;
        int siz = 0;
        MethodInfo[] ms = FindMethods(t, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public, which);
        for (i = 0; i < ms.Length; ++i)
            if (ms[i].ReturnType.Equals(target))
                ++siz;
        MethodInfo[] mi = new MethodInfo[siz];
        int ix = 0;
        for (i = 0; i < ms.Length; ++i)
            if (ms[i].ReturnType.Equals(target))
                mi[ix++] = ms[i];
        return mi;
    }

    internal static MethodInfo[] GetOpExplicits(Type t, Type target)
    {
        return FindOperator("op_Explicit", t, target);
    }

    internal static MethodInfo[] GetOpImplicits(Type t)
    {
        return FindOperator("op_Implicit", t, t);
    }

    internal unsafe static int _IsEvent(Type t, Char* name)
    {
        String namex = new String(name);
        MemberInfo[] mInfo = t.FindMembers(MemberTypes.Event, BindingFlags.Instance | BindingFlags.Public, Type.FilterName, namex);
        return mInfo.Length;
    }

    internal unsafe static MemberInfo[] CheckBaseClasses(Type t, MemberInfo[] mInfo)
    {
        int i, j, ix;
        int l = mInfo.Length;
        for (i = 0; i < mInfo.Length; i++)  // look for a general method match
            if (mInfo[i] != null && !mInfo[i].DeclaringType.Equals(t))
                for (j = 0; j < mInfo.Length; j++)
                    if (i != j && mInfo[j] != null && mInfo[i] != null && 0 == String.Compare(mInfo[i].ToString(), mInfo[j].ToString()))
                    {
                        mInfo[i] = null;
                        --l;
                    }
        MemberInfo[] m = new MemberInfo[l];
        ix = 0;
        for (i = 0; i < mInfo.Length; i++)
            if (mInfo[i] != null)
                m[ix++] = mInfo[i];
        return m;
    }

    internal unsafe static int _IsMember(Type t, object o, Char* name, int* syn, void** lst, int flags)
    {
        BindingFlags b = BindingFlags.Static | BindingFlags.Public;
        int res = 0;
        int i;
        string namex;
        MemberInfo[] mInfo = null;
        MemberInfo mi = null;
        MemberInfo[] m = null;
        MethodInfo rM = null;
        ParameterInfo[] iP = null;
        PropertyInfo ip = null;
        Type typx = null;
        MethodInfo iM = null;

        if (lst != null)
            *(long*)lst = 0;
        *syn = 0;
        try
        {
            namex = new String(name);
            b = (flags & 8) == 0 ? BindingFlags.Static | BindingFlags.Public : BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public;
            if ((flags & 4) != 0)
                b = b | BindingFlags.NonPublic;
            if (o != null)
                b = b | BindingFlags.Instance;
            else
                b = b | BindingFlags.FlattenHierarchy;
            mInfo = null;
            mInfo = t.FindMembers(MemberTypes.Method | MemberTypes.Property | MemberTypes.Field, b, Type.FilterName, namex);
            if (o != null && t.IsInterface && mInfo.Length == 0)
            {
                t = o.GetType();
                mInfo = t.FindMembers(MemberTypes.Method | MemberTypes.Property | MemberTypes.Field, b, Type.FilterName, namex);
            }
            int l = mInfo.Length;
            for (i = 0; i < l; i++)
            {
                mi = mInfo[i];
                if (mi.MemberType == MemberTypes.Method)
                {
                    rM = mi as System.Reflection.MethodInfo;
                    if ((flags & 1) != 0)
                        rM = rM.GetBaseDefinition();
                    iP = rM.GetParameters();
                    *syn |= 32;
                    if (0 == String.Compare("BaseConstructor", namex))
                        *syn |= 4;
                    if (0 != iP.Length)
                        *syn |= 4;
                    res = 3;
                }
                else if (mi.MemberType == MemberTypes.Property)
                {
                    ip = mi as System.Reflection.PropertyInfo;
                    iP = ip.GetIndexParameters();
                    if (iP.Length != 0)
                    {
                        *syn |= 4;
                        if ((flags & 2) == 0)
                        {
                            res = 3;
                            mInfo[i] = ip.GetGetMethod(true);
                            iM = ip.GetSetMethod(true);
                            if (iM != null)
                            {
                                int le = l + 1;
                                m = new MemberInfo[le];
                                Array.Copy(mInfo, m, l);
                                m[l] = iM;
                                l = le;
                                mInfo = m;
                            }
                            continue;
                        }
                    }
                    if (res < 3)
                        res = 2;
                }
                else if (mi.MemberType == MemberTypes.Field)
                {
                    res = res >= 3 ? res : 1;
                    *syn |= 32;
                }
            }
            if (res != 0)
            {
                if (lst != null)
                    *lst = SaveObject(mInfo);
            }
            else
            {
                typx = t.GetNestedType(namex);
                res = typx == null ? res : 10;
                if (lst != null)
                    *lst = SaveObject(typx);
            }
        }
        catch (Exception)
        {
        }
        return res;
    }

    internal static int Bin(MemberInfo item)
    {
        string name = "$";
        if (item.Name.StartsWith(name))
            return (1);
        if (item.MemberType == MemberTypes.Method)
        {
            MethodBase mb = item as MethodBase;
            if (mb.IsSpecialName)
                return (1);
        }
        return (0);
    }

    internal static MemberInfo[] BinUnwanteds(MemberInfo[] Old)
    {
        int i, j;
        int NewLength = 0;
        for (i = 0; i < Old.Length; i++)
            if (0 == Bin(Old[i]))
                ++NewLength;
        MemberInfo[] mInfo = new MemberInfo[NewLength];
        j = 0;
        for (i = 0; i < Old.Length; i++)
            if (0 == Bin(Old[i]))
                mInfo[j++] = Old[i];
        return mInfo;
    }

    internal unsafe static void _GetDefaultProperty(sTelsalinInterfaces* sdyalog, object o, Type t, LOCALP* lp)
    {
        PropertyInfo pi;

        String deflt = Utils.FindDefaultProperty(t);
        try
        {
            if (deflt != null)
            {
                pi = t.GetProperty(deflt);
                if (pi != null)
                {
                    object prop = pi.GetValue(o, null);
                    *(long*)lp = (long)ObjectToPock(sdyalog, prop);
                }
            }
        }
        catch (Exception)
        {
        }
    }

    internal unsafe static int _SetDefaultProperty(sTelsalinInterfaces* sdyalog, object o, Type t, LOCALP* lp)
    {
        PropertyInfo pi;

        String deflt = Utils.FindDefaultProperty(t);
        try
        {
            if (deflt != null)
            {
                pi = t.GetProperty(deflt);
                if (pi != null)
                {
                    object prop = PockToObject(sdyalog, *(long*)lp);
                    pi.SetValue(o, prop, null);
                }
            }
        }
        catch (Exception e)
        {
            return ReturnException(sdyalog, e);
        }
        return 0;
    }



    internal unsafe static long InitBridge(long sdyalog, char* name, void** idomain)
    {
        return _InitBridge(sdyalog, name, idomain);
    }

    internal static void _ExitApplication(int n)
    {
        System.Environment.Exit(n);
    }

    internal static void ExitApplication(int n)
    {
        _ExitApplication(n);
    }

    internal unsafe static int BinAppDomain(int* sdyalog, void** domain)
    {
        int sts = 0;
        if (*(long*)domain != 0)
        {
            try
            {
                AppDomain ad = (AppDomain)DeleteSavedObject(*domain);
                AppDomain.Unload(ad);
                *(long*)domain = 0;
                sts = 1;
            }
            catch (Exception)
            {
            }
        }
        return sts;
    }

    internal static Type _IsType(Assembly[] Assemblies, string s)
    {
        int i;
        Type t = null;
        for (i = 0; i < Assemblies.Length; i++)
            if (Assemblies[i] != null)
            {
                t = Assemblies[i].GetType(s);
                if (t != null)
                    break;
            }
        return t;
    }

    internal unsafe static Type _IsType(void* ass, String s)
    {
        Type tipe = null;
        try
        {
            if (ass != null && s.Length != 0)
                return _IsType((Assembly[])GetSavedObject(ass), s);
        }
        catch (Exception)
        {
        }
        return tipe;
    }

    internal unsafe static Type _IsType(void* ass, Char* cp)
    {
        String s = new String(cp);
        return _IsType(ass, s);
    }

    internal unsafe static Type _IsType(Assembly[] Assemblies, Char* cp)
    {
        String s = new String(cp);
        return _IsType(Assemblies, s);
    }

    internal unsafe static int __ToString(sTelsalinInterfaces* sdyalog, void* handle, void* type, LOCALP* lp)
    {
        try
        {
            object o = GetSavedObject(handle);
            string s;
            Type t = GetSavedType(o, type);
            MethodInfo mi = t.GetMethod("ToString", new Type[0]);
            if (mi != null)
                s = (mi.Invoke(o, null)) as string;
            else
                s = o.ToString();
            *(long*)lp = (long)StringToPock(sdyalog, s);
            return 0;
        }
        catch (Exception e)
        {
            *(long*)lp = (long)StringToPock(sdyalog, GetInnerException(e).Message);
        }
        return 0;
    }

    internal unsafe static void* _CreateTelsalinException(int error, Char* msg, Char* stack, Char* source)
    {
        return SaveObject(new TelsalinNet.TelsalinException(error, AVToString(msg), AVToString(stack), AVToString(source)));
    }

    internal unsafe static void* _CreateException(LOCALP* lp)
    {
        return SaveObject(new Exception(PockToString(*(long*)lp)));
    }

    internal static void _BridgeStop()
    {
    }


    internal static Assembly FindAssembly(Assembly[] all, String name)
    {
        int i;
        string tname;
        string fname = Path.GetFileName(name);
        for (i = 0; i < all.Length; i++)
            try
            {
                tname = Path.GetFileName(all[i].CodeBase);
                if (0 == String.Compare(fname, tname, true))
                    return (all[i]);
            }
            catch (Exception)
            {
            }
        return (null);
    }
    internal unsafe static void* _LoadAssemblies(sTelsalinInterfaces* sdyalog, void* domain, void* ass, Char* names)
    {
        string assString = new String(names);
        int i;
        Assembly[] a;
        int j;
        string[] parts;
        int len;
        string nx;
        object o;
        void* h = null;
        char[] splitter = new char[1];
        splitter[0] = ',';
        parts = assString.Split(splitter);
        len = parts.Length;
        if (ass != null)
            ++len;
        if (len != 0)
        {
            a = new Assembly[len + 1];
            Assembly[] all = AppDomain.CurrentDomain.GetAssemblies();
            i = 0;
            if (ass != null)
            {
                o = GetSavedObject(ass);
                a[0] = o as System.Reflection.Emit.AssemblyBuilder;
                if (null == a[0])
                    a[0] = o as System.Reflection.Assembly;
                i = 1;
            }
            a[i] = Assembly.GetExecutingAssembly();
            ++i;
            for (j = 0; j < parts.Length; j++)
            {
                try
                {
                    if (-1 == parts[j].IndexOf(Path.DirectorySeparatorChar))
                        nx = Utils.NetInstallDir() + parts[j];
                    else
                        nx = parts[j];  // assuming that the file name is a full pathname
                    a[i] = FindAssembly(all, nx);
                    if (null == a[i])
                        a[i] = Assembly.LoadFrom(nx);
                }
                catch (Exception e)
                {
                    a[i] = null;
                    OutputStringAsError(sdyalog, 0, e.Message);
                }
                ++i;
            }
            h = SaveObject(a);
        }
        return h;
    }

    internal unsafe static void* _GetBaseImplementation(sTelsalinInterfaces* sdyalog, void* handle, void* type)
    {
        Type t = GetSavedType(GetSavedObject(handle), type);
        if (t != null)
            t = t.BaseType;
        return SaveObject(t);
    }



    internal unsafe static void _DisplayException(sTelsalinInterfaces* sdyalog, Exception e, int debug)
    {
        string s;
        int l = 0;
        if (e != null)
            do
            {
                s = e.GetType().ToString();
                string t = e.Message;
                if (t != null)
                {
                    s = s + ": ";
                    s = s + t;
                }
                OutputStringAsError(sdyalog, l, s);
                if (debug != 0)
                {
                    t = e.StackTrace;
                    if (t != null)
                    {
                        ++l;
                        s = "(";
                        s = s + t;
                        s = s + ")";
                        OutputStringAsError(sdyalog, l, s);
                    }
                }
                e = e.InnerException;
                ++l;
            }
            while (e != null);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool _IsNamespace(sTelsalinInterfaces* sdyalog, void* ass, Char* name)
    {
        int i;
        try
        {
            if (ass != null)
            {
                string nx = new String(name);
                Assembly[] a = (Assembly[])GetSavedObject(ass);
                string pattern = nx + ".";
                for (i = 0; i < a.Length; i++)
                    if (a[i] != null)
                        try
                        {
                            Type[] lt = a[i].GetTypes();
                            for (int j = 0; j < lt.Length; ++j)
                                if (lt[j].ToString().StartsWith(pattern))
                                    return (true);
                        }
                        catch (Exception e)
                        {
                            StringBuilder buf = new StringBuilder();
                            buf.Append(e.Message);
                            buf.Append(" : ");
                            buf.Append(a[i].FullName);
                            OutputStringAsError(sdyalog, 0, buf.ToString());
                        }
            }
        }
        catch (Exception e)
        {
            StringBuilder buf = new StringBuilder();
            buf.Append(e.Message);
            OutputStringAsError(sdyalog, 0, buf.ToString());
        }
        return (false);
    }

    internal static Type GetTypeFromCurrentDomain(string name)
    {
        AppDomain myDomain = AppDomain.CurrentDomain;
        int i;
        Assembly[] a = myDomain.GetAssemblies();
        Type t = null;
        for (i = 0; i < a.Length; i++)
        {
            t = a[i].GetType(name);
            if (t != null)
                break;
        }
        return t;
    }

    internal static int _IsTypeOrNamespace(string list)
    {
        string[] parts;
        int i, j, m;
        string[] names;
        char[] splitter = new char[1];
        splitter[0] = ';';
        parts = list.Split(splitter);
        for (i = 0; i < parts.Length; i++)
        {
            if (null != Type.GetType(parts[i]))
                return i;
        }
        Assembly[] all = AppDomain.CurrentDomain.GetAssemblies();
        names = new string[parts.Length];
        for (j = 0; j < parts.Length; ++j)
            names[j] = parts[j] + "*";  // treat the filter as a wildcard match
        for (i = 0; i < all.Length; i++)
        {
            System.Reflection.Module[] m2 = all[i].GetModules();
            for (m = 0; m < m2.Length; m++)
            {
                System.Reflection.Module mm = m2[m];
                for (j = 0; j < names.Length; ++j)
                {
                    Type[] types = mm.FindTypes(System.Reflection.Module.FilterTypeName, names[j]);
                    if (0 != types.Length)
                        return j;
                }
            }
        }
        return -1;
    }

    internal static int _Compact()
    {
        GC.Collect();
        return 1;
    }

    internal unsafe static int AddEnum(sTelsalinInterfaces* sdyalog, LOCALP* args, void* hl, void* hr, LOCALP* rslt)
    {
        // if any parameter is not of expected type - return 0
        if (hl != null && hr != null)
        {
            Type tl;
            Type tr;
            object ol = GetSavedObject(hl);
            object or = GetSavedObject(hr);
            tl = ol.GetType();
            tr = or.GetType();
            if (tl.Equals(tr) && tl.IsEnum)
            {
                int l = Convert.ToInt32(or) | Convert.ToInt32(ol);
                object o = Enum.ToObject(tl, l);
                *(long*)rslt = (long)ObjectToPock(sdyalog, o);
                return 1;
            }
        }
        return 0;
    }

    internal unsafe static int RunBinaryOperator(sTelsalinInterfaces* sdyalog, LOCALP* args, void* hl, void* hr, LOCALP* rslt, Char* name, int fn)
    {
        int sts = 0;
        try
        {
            object o = RunOperatorMethod(sdyalog, args, hl, hr, name, fn);
            if (null == o)
                return 11;
            *(long*)rslt = (long)ObjectToPock(sdyalog, o);
        }
        catch (Exception e)
        {
            sts = ReturnException(sdyalog, e);
        }
        return sts;
    }

    internal unsafe static int RunBoolOperator(sTelsalinInterfaces* sdyalog, LOCALP* args, void* hl, void* hr, LOCALP* rslt, Char* name, int fn)
    {
        int sts = 0;
        try
        {
            object o = RunOperatorMethod(sdyalog, args, hl, hr, name, fn);
            if (null == o)
                return 11;
            *(long*)rslt = (long)ObjectToPock(sdyalog, o);
        }
        catch (Exception e)
        {
            sts = ReturnException(sdyalog, e);
        }
        return sts;
    }

    internal static void _InSysError()
    {
        System.Diagnostics.Debugger.Break();
    }

    internal static string[] GenerateStack()
    {
        int i, p, stackPointer;
        int len2 = 0;
        string sx = System.Environment.StackTrace;
        string[] lines = sx.Split('\n', '\r'), lines2;
        string TelsalinInvoke = "ToTelsalin.Call(";
        string TelsalinDelegate = "ToTelsalinDelegates.Load(";
        string Synchronize = "ThreadSync.StartSync(";
        for (i = 0; i < lines.Length; ++i)
            if (lines[i] != null && lines[i].Length == 0)
            {
                for (p = i; p < lines.Length - 1; p++)
                    lines[p] = lines[p + 1];
                lines[p] = null;
            }
        for (i = 0; i < lines.Length; ++i)
            if (lines[i] != null)
            {
                lines[i] = lines[i].Substring(lines[i].IndexOf("at ") + 3);
                if (lines[i].StartsWith(TelsalinInvoke))
                {
                    if (i >= 6)
                        stackPointer = 6;
                    else
                        stackPointer = i;
                    Array.Clear(lines, (i - stackPointer), stackPointer);
                }
                else if (lines[i].StartsWith(TelsalinDelegate))
                    Array.Clear(lines, (i - 4), 5);
                else if (lines[i].StartsWith(Synchronize))
                    Array.Clear(lines, (i - 6), 7);
            }
        for (i = 0; i < lines.Length; ++i)
            if (lines[i] != null)
                ++len2;
        lines2 = new string[len2];
        p = 0;
        for (i = 0; i < lines.Length; ++i)
            if (lines[i] != null)
                lines2[p++] = lines[i];
        return lines2;
    }

    internal unsafe static void* _FindNetDefaultProp(sTelsalinInterfaces* sdyalog, Type t, uint* fnsyn)
    {
        int i;
        PropertyInfo[] pInfo = null;
        MemberInfo[] mInfo = null;
        ParameterInfo[] iP = null;
        try
        {
            object[] attributes = t.GetCustomAttributes(typeof(System.Reflection.DefaultMemberAttribute), true);
            if (attributes.Length == 1)
            {
                string name = (attributes[0] as System.Reflection.DefaultMemberAttribute).MemberName;
                mInfo = t.FindMembers(MemberTypes.Property,
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static,
                    Type.FilterName, name);
                pInfo = new PropertyInfo[mInfo.Length];
                *fnsyn = 0;
                for (i = 0; i < mInfo.Length; i++)
                {
                    pInfo[i] = mInfo[i] as System.Reflection.PropertyInfo;
                    if (*fnsyn == 0)
                    {
                        iP = pInfo[i].GetIndexParameters();
                        if (iP.Length != 0)
                            *fnsyn |= 4;
                    }
                }
                return SaveObject(pInfo);
            }
        }
        catch (Exception e)
        {
            _DisplayException(sdyalog, e, 0);
        }
        return null;
    }

    internal unsafe static void* _GetMyType(sTelsalinInterfaces* sdyalog, void* ptype, void* ass, Char* name)
    {
        Type t;
        string s = new String(name);
        if (ptype != null)
            t = ((Type)GetSavedObject(ptype)).GetNestedType(s);
        else
            t = _IsType(ass, s);
        return SaveObject(t);
    }

    internal static Type[] ConcatTypes(Type[] all, Type[] some)
    {
        int i;
        Type[] unwanted = new Type[all.Length + some.Length];
        for (i = 0; i < all.Length; i++)
            unwanted[i] = all[i];
        for (int j = 0; j < some.Length; unwanted[i++] = some[j++]) ;
        return unwanted;
    }

    internal static Type[] TypesNotIn(Type[] all, Type[] some)
    {
        int i, j;
        ArrayList uu = new ArrayList();
        for (i = 0; i < some.Length; i++)
        {
            int l = 0;
            int success = 0;
            for (l = 0; l < all.Length; l++)
                if (all[l] == some[i])
                    success = 1;
            if (0 != success)
                continue;
            uu.Add(some[i]);
        }
        Type[] unwanted = new Type[uu.Count];
        Array ar = uu.ToArray(typeof(Type));
        j = 0;
        for (i = 0; i < uu.Count; i++)
            unwanted[j++] = ar.GetValue(i) as Type;
        return unwanted;
    }

    internal unsafe static uint _GetMemberFlags(void* type, char* name, ulong nlen)
    {
        uint fns = 0;
        string s = AVToString(name, nlen);
        Type t = (Type)GetSavedObject(type);
        BindingFlags binding = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        MemberInfo[] mis = t.FindMembers(MemberTypes.Method, binding, Type.FilterName, s);
        if (mis.Length > 0)
        {
            fns = (((MethodBase)mis[0]).Attributes & System.Reflection.MethodAttributes.Virtual) == 0 ? 0u : 0x8000u;
            if ((((MethodBase)mis[0]).Attributes & System.Reflection.MethodAttributes.Static) != 0)
                fns |= 0x40u;
            if ((((MethodBase)mis[0]).Attributes & System.Reflection.MethodAttributes.MemberAccessMask) == System.Reflection.MethodAttributes.Public)
                fns |= 1u;
        }
        return fns;
    }

    internal unsafe static uint _ClassImplementsMember(void* cType, void* iType, Char* name, UInt64 n_len)
    {
        int i;
        Type[] types;
        ParameterInfo[] parms;
        MethodInfo Method, mi;
        Type Class = GetSavedType(null, cType);
        Type Iface = GetSavedType(null, iType);
        string s = new string(name, 0, (int)n_len);
        mi = Iface.GetMethod(s, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy);
        Method = null;
        if (mi != null)
        {
            parms = mi.GetParameters();
            types = new Type[parms.Length];
            for (i = 0; i < types.Length; ++i)
                types[i] = parms[i].ParameterType;
            Method = Class.GetMethod(s, types);
        }
        return (null == Method) ? 0u : 1u;
    }

    internal unsafe static Pocket* ObjectToPock(sTelsalinInterfaces* sdyalog, object obj)
    {
        return ObjectToPock(sdyalog, obj, 1);
    }

    internal unsafe static Pocket* ObjectToNewPock(sTelsalinInterfaces* sdyalog, object obj)
    {
        return ObjectToPock(sdyalog, obj, 0);
    }

    internal unsafe static String AVToString(Char* buf, UInt64 len)
    {
        return new String(buf, 0, (int)len);
    }

    internal unsafe static String AVToString(Char* buf)
    {
        return new String(buf);
    }

    internal static void SetBoolElement(Array arrayPtr, int val, long[] elem, long[] dims, int inc, int bools)
    {
        int i = dims.Length;
        if (bools != 0)
        {
            arrayPtr.SetValue((0 == val ? 0 : 1) != 0, elem);
        }
        else
        {
            arrayPtr.SetValue((byte)(0 == val ? 0 : 1), elem);
        }
        if (inc != 0)
        {
            int n = i - 1;
            elem[n]++;
            int m, d;
            for (m = n; m >= 0; )
            {
                d = m - 1;
                if (elem[m] >= dims[m])
                {
                    elem[d]++;
                    elem[m] = 0;
                }
                m--;
                d--;
            }
        }

    }

    internal unsafe static object GetSavedObject(void* i)
    {
        object ob = null;
        try
        {
            if (i != null)
            {
                GCHandle h = (GCHandle)(IntPtr)i;
                ob = h.Target;
            }
        }
        catch (Exception)
        {
        }
        return ob;
    }

    internal unsafe static object DeleteSavedObject(void* i)
    {
        object ob = null;
        if (i != null)
        {
            try
            {
                GCHandle h = (GCHandle)(IntPtr)i;
                ob = h.Target;
                h.Free();
            }
            catch (Exception)
            {
            }
        }
        return ob;
    }

    internal unsafe static int _Destroy(void* handle, int dispose)
    {
        object ob = null;
        if (handle != null)
        {
            try
            {
                GCHandle h = (GCHandle)(IntPtr)handle;
                ob = h.Target;
                h.Free();
            }
            catch (Exception)
            {
                return -1;
            }
            UnHashObject(ob);
            if (ob != null && dispose != 0)
            {
                try
                {
                    IDisposable d = ob as IDisposable;
                    if (d != null)
                        d.Dispose();
                }
                catch (Exception)
                {
                }
            }
        }
        return 1;
    }

    internal unsafe static void* SaveObjectWeak(object @object)
    {
        return (void*)(IntPtr)GCHandle.Alloc(@object, GCHandleType.Weak);
    }

    internal unsafe static uint IsAllocated(void* i)
    {
        uint sts = 1;
        if (i != null)
        {
            try
            {
                GCHandle h = (GCHandle)(IntPtr)i;
                if (h.IsAllocated && null != h.Target)
                    sts = 1;
                else
                    sts = 0;
            }
            catch (Exception)
            {
                sts = uint.MaxValue;
            }
        }
        return sts;
    }

    internal unsafe static int _Equality(void* id1, void* id2)
    {
        object ob1, ob2;
        int ret = 0;
        try
        {
            ob2 = GetSavedObject(id1);
            ob1 = GetSavedObject(id2);
            if (ob2 != null && ob1 != null)
                ret = object.ReferenceEquals(ob2, ob1) ? 1 : 0;
        }
        catch (Exception)
        {
        }
        return ret;
    }

    internal unsafe static void AVtoW3(sTelsalinInterfaces* sdyalog, Char* cp, UInt64 len)
    {
    }

    internal unsafe static void W3toAV(sTelsalinInterfaces* sdyalog, Char* cp, UInt64 len)
    {
    }

    internal unsafe static int ReadAssembly(sTelsalinInterfaces* sdyalog, Assembly Ass)
    {
        MetadataReader md = new MetadataReader(sdyalog);
        int sts = md.ReadAssembly(Ass);
        return sts;
    }

    internal unsafe static int ReadMetadata(sTelsalinInterfaces* sdyalog, Type t)
    {
        int sts = 0;
        System.Reflection.Module m = t.Module;
        if (m != null)
        {
            Assembly a = m.Assembly;
            if (a != null)
            {
                MetadataReader md = new MetadataReader(sdyalog);
                sts = md.ReadAssembly(a);
            }
        }
        return sts;
    }

    internal unsafe static int _ListAllMetaData(sTelsalinInterfaces* sdyalog)
    {
        int i;
        int j = 0;
        Assembly[] all = AppDomain.CurrentDomain.GetAssemblies();
        for (i = 0; i < all.Length; ++i)
        {
            Assembly la = all[i];
            MetadataReader md = new MetadataReader(sdyalog);
            j += md.ReadAssembly(la);
        }
        return j;
    }

    internal unsafe static int _InstallMetaDataForType(sTelsalinInterfaces* sdyalog, string type)
    {
        int res = 0;
        Type t = Type.GetType(type);
        if (t != null)
        {
            System.Reflection.Module m = t.Module;
            if (m != null)
            {
                Assembly a = m.Assembly;
                if (a != null)
                {
                    MetadataReader md = new MetadataReader(sdyalog);
                    res = md.ReadAssembly(a);
                }
            }
        }
        return res;
    }

    internal static void UnHashObject(object obj)
    {
        if (obj != null)
        {
            IDXs.remove(obj);
        }
    }

    internal unsafe static int DeleteFile(Char* lpFileName)
    {
        return DeleteFileW(lpFileName);
    }

    internal unsafe static int CopyFile(Char* lpExistingFileName, Char* lpNewFileName, int bFailIfExists)
    {
        return CopyFileW(lpExistingFileName, lpNewFileName, bFailIfExists);
    }

    internal static Assembly CastAssembly(System.Reflection.Emit.AssemblyBuilder ab)
    {
        return ab;
    }

    internal static string LastName(string FullName)
    {
        char[] splitter = new char[1];
        splitter[0] = '.';
        string[] parts = FullName.Split(splitter);
        return parts[parts.Length - 1];
    }

    internal unsafe static Assembly[] GetWorkspaceAssemblies(void* asms, System.Reflection.Emit.AssemblyBuilder assemblyBuilder, uint keep_dynamic)
    {
        Assembly[] namez = null;
        if (asms == null)
        {
            namez = new Assembly[1];
            namez[0] = Assembly.Load("mscorlib");
        }
        else
        {
            int i;
            int j;
            Assembly[] a = (Assembly[])GetSavedObject(asms);
            j = 0;
            int len = a.Length;
            if (assemblyBuilder != null)
                ++len;
            namez = new Assembly[len];
            if (assemblyBuilder != null)
            {
                namez[0] = assemblyBuilder;
                j = 1;
            }
            for (i = 0; i < a.Length; i++)
            {
                try
                {
                    if (keep_dynamic != 0 || null != a[i].CodeBase)
                        namez[j++] = a[i];
                }
                catch (Exception)
                {
                }
            }
            Array.Resize(ref namez, j);
        }
        return namez;
    }

    internal unsafe static void* _NewWorkspace(sTelsalinInterfaces* sdyalog, Char* name, Char* wsid, Char* file, int flags, long ptrs, int isolation)
    {
        void* hEmit = null;
        try
        {
            hEmit = SaveObject(new TelsalinWorkspace(sdyalog, name, wsid, file, flags, ptrs, isolation));
        }
        catch (Exception e)
        {
            _DisplayException(sdyalog, e, 0);
        }
        return hEmit;
    }

    internal unsafe static int _EmitFunction(void* ws, void* ns, LOCALP* fn)
    {
        TelsalinNamespace hn = GetSavedObject(ns) as TelsalinNamespace;
        TelsalinWorkspace hw = GetSavedObject(ws) as TelsalinWorkspace;
        hn.EmitFunctionOverloads(hw._NamespaceDictionary, fn);
        return 1;
    }

    internal unsafe static int _EmitField(void* ws, void* ns, LOCALP* fld, UInt64 flags)
    {
        TelsalinNamespace hn = GetSavedObject(ns) as TelsalinNamespace;
        TelsalinWorkspace hw = GetSavedObject(ws) as TelsalinWorkspace;
        hn.EmitField(hw._NamespaceDictionary, fld, flags);
        return 1;
    }

    internal unsafe static int _EmitEvent(void* ws, void* ns, LOCALP* @event)
    {
        TelsalinNamespace hn = GetSavedObject(ns) as TelsalinNamespace;
        TelsalinWorkspace hw = GetSavedObject(ws) as TelsalinWorkspace;
        hn.EmitEvent(hw._NamespaceDictionary, @event);
        return 1;
    }

    internal unsafe static void* _NewNamespace(void* hWS, void* hNS, LOCALP* Class, int id, Char* name, Char* @base, Char* ints, Char* file, void* asms, int dbg)
    {
        void* rslt;
        if (hNS != null)
            rslt = SaveObject((GetSavedObject(hNS) as TelsalinNamespace).
                        AddNamespace(Class, id, name, @base, ints, file, asms, dbg));
        else
            rslt = SaveObject((GetSavedObject(hWS) as TelsalinWorkspace).
                        AddNamespace(Class, id, name, @base, ints, file, asms, dbg));
        return rslt;
    }

    internal unsafe static void* _FinalizeWorkspace(void* hEmit, Char* name, Char* resource, Char* wsid)
    {
        return (GetSavedObject(hEmit) as TelsalinWorkspace).FinalizeWorkspace(name, resource, wsid);
    }

    internal unsafe static Type _GetTypeBuilder(void* hEmit)
    {
        return (GetSavedObject(hEmit) as TelsalinNamespace)._TypeBuilder;
    }

    internal unsafe static int _FinalizeNamespace(void* hEmit)
    {
        return (GetSavedObject(hEmit) as TelsalinNamespace).FinalizeNamespace();
    }

    internal static Assembly FindAssembly(String aName)
    {
        int i;
        Assembly[] a = AppDomain.CurrentDomain.GetAssemblies();
        for (i = 0; i < a.Length; ++i)
            if (0 == String.Compare(a[i].GetName().Name, aName))
                return (a[i]);
        return (null);
    }

    internal static AssemblyBuilder GetDelegateAssembly()
    {
        return (TelsalinDelegateAssembly.GetAssembly());
    }

    internal static Type FindType(Assembly assembly, string Name)
    {
        int i;
        foreach (Module m in assembly.GetModules())
        {
            Type[] T = m.GetTypes();
            for (i = 0; i < T.Length; ++i)
                if (0 == String.Compare(T[i].Name, Name))
                    return (T[i]);
        }
        return (null);
    }

    internal static void DefineDelegateConstructor(TypeBuilder tBuilder, FieldBuilder[] fields)
    {
        // The constructor creates the ToTelsalin callback object and stores it,
        // together with the instance and the function name, in the type's fields
        Type[] constructorTypes = new Type[5];
        ILGenerator ctor;
        constructorTypes[0] = typeof(IntPtr);     // sdyalog* - the sdyalog object
        constructorTypes[1] = typeof(IntPtr);     // void* - real value
        constructorTypes[2] = typeof(int);        // int inst
        constructorTypes[3] = typeof(int);        // int cls
        constructorTypes[4] = typeof(string);     // char* name = member name
        ctor = TypeBuilder_DefineConstructor(tBuilder,constructorTypes).GetILGenerator();
        Type[] delegateTypes = new Type[4];
        delegateTypes[0] = typeof(IntPtr);
        delegateTypes[1] = delegateTypes[0];
        delegateTypes[2] = typeof(int);
        delegateTypes[3] = delegateTypes[2];
        ConstructorInfo delegateConstructor = typeof(ToTelsalin).
            GetConstructor(delegateTypes);
        ctor.Emit(OpCodes.Ldarg_0);                  // retrieve 'this'
        ctor.Emit(OpCodes.Ldarg_1);                  // sdyalog - sdyalog engine
        ctor.Emit(OpCodes.Ldarg_2);                  // CallBack
        ctor.Emit(OpCodes.Ldarg_3);                  // inst - APL object
        ctor.Emit(OpCodes.Ldc_I4, 0);                // no function token - providing 0
        ctor.Emit(OpCodes.Newobj, delegateConstructor);
        // From above we have the just created delegate on the top of the stack
        // store it in the first field
        ctor.Emit(OpCodes.Stfld, fields[0]);
        // store argument 4 in the second field
        ctor.Emit(OpCodes.Ldarg_0);
        ctor.Emit(OpCodes.Ldarg, (short)4);
        ctor.Emit(OpCodes.Stfld, fields[1]);
        // save the full method name
        ctor.Emit(OpCodes.Ldarg_0);
        ctor.Emit(OpCodes.Ldarg, (short)5);
        ctor.Emit(OpCodes.Stfld, fields[2]);
        ctor.Emit(OpCodes.Ret);
    }

    internal static Type CreateDelegateType(string name, string fn, MethodInfo method)
    {
        AssemblyBuilder assembly = TelsalinDelegateAssembly.GetAssembly();
        ILGenerator ilg;
        Type[] paramTypes;
        int i, j, iMax;
        FieldBuilder[] fields;
        TypeBuilder _ImplTypeBuilder;
        ParameterInfo[] parms;
        Type _Type = null;
        if (assembly != null)
        {
            _Type = FindType(assembly, name);
            if (_Type == null)
            {
                string netModuleName = name + "_Module";
                ModuleBuilder moduleBuilder = assembly.DefineDynamicModule(netModuleName);
                _ImplTypeBuilder = moduleBuilder.DefineType(name,
                                                        TypeAttributes.Public,
                                                        null);
                // define fields: ToTelsalin callback + instance + function name + cls
                fields = new FieldBuilder[4];
                Type toTelsalin = typeof(ToTelsalin);
                fields[0] = _ImplTypeBuilder.DefineField("$ToTelsalin", toTelsalin, FieldAttributes.Private);
                fields[1] = _ImplTypeBuilder.DefineField("$inst", typeof(int), FieldAttributes.Private);
                fields[2] = _ImplTypeBuilder.DefineField("$FnName", typeof(string), FieldAttributes.Private);
                fields[3] = _ImplTypeBuilder.DefineField("$cls", typeof(int), FieldAttributes.Private);
                // define delegate constructor
                DefineDelegateConstructor(_ImplTypeBuilder, fields);
                // prepare for the Invoke method definition
                parms = method.GetParameters();
                iMax = parms.Length;
                paramTypes = new Type[iMax];
                for (i = 0; i < parms.Length; ++i)
                    paramTypes[i] = parms[i].ParameterType;
                MethodBuilder DelegateMethodBuilder =

                        TypeBuilder_DefineMethod(_ImplTypeBuilder,
                                             "Invoke",
                                             method.ReturnType,
                                             paramTypes);
                ilg = DelegateMethodBuilder.GetILGenerator();
                for (i = 0; i < parms.Length; ++i)
                    DelegateMethodBuilder.DefineParameter(i + 1, parms[i].Attributes, parms[i].Name);
                // Now quite simply get the ToTelsalin delegate object from the instance and invoke it
                ilg.Emit(OpCodes.Ldarg_0);
                ilg.Emit(OpCodes.Ldfld, fields[0]);
                // Parameters are now $ToTelsalin  on the stack (first named field)
                ilg.Emit(OpCodes.Ldarg_0);
                ilg.Emit(OpCodes.Ldfld,fields[2]);
                // push the method name
                ilg.Emit(OpCodes.Ldnull);
                ilg.Emit(OpCodes.Ldarg_0);
                ilg.Emit(OpCodes.Ldfld, fields[1]);
                switch (iMax)
                {
                    case 0:
                        ilg.Emit(OpCodes.Ldnull);
                        break;
                    case 1:
                        if (paramTypes[0].IsValueType)
                        {
                            ilg.Emit(OpCodes.Ldarg, (short)1);
                            ilg.Emit(OpCodes.Box, paramTypes[0]);
                        } else
                        {
                            ilg.Emit(OpCodes.Ldarg_1);
                        }
                        break;
                    default:
                        ilg.Emit(OpCodes.Ldc_I4, iMax);
                        ilg.Emit(OpCodes.Newarr, typeof(object));
                        for (i = 0; i < paramTypes.Length; ++i)
                        {
                            ilg.Emit(OpCodes.Dup);
                            ilg.Emit(OpCodes.Ldc_I4, i);
                            if (paramTypes[i].IsValueType)
                            {
                                j = i + 1;
                                ilg.Emit(OpCodes.Ldarg, (short)j);
                                ilg.Emit(OpCodes.Box, paramTypes[i]);
                            } else
                            {
                                j = i + 1;
                                ilg.Emit(OpCodes.Ldarg, (short)j);
                            }
                            ilg.Emit(OpCodes.Stelem_Ref);
                        }
                        break;
                }
                if (Utils.IsVoid(method.ReturnType))
                    ilg.Emit(OpCodes.Ldnull);
                else
                {
                    MethodInfo info = typeof(Type).GetMethod("GetTypeFromHandle");
                    ilg.Emit(OpCodes.Ldtoken, method.ReturnType);
                    ilg.Emit(OpCodes.Call, info);
                }
                MethodInfo invokeMethod = toTelsalin.GetMethod("Call");
                ilg.Emit(OpCodes.Callvirt, invokeMethod);
                // after the return - handle the result
                if (null != method.ReturnType && ! method.ReturnType.Equals(typeof(void)))
                {
                    if (method.ReturnType.IsValueType)
                        ilg.Emit(OpCodes.Unbox_Any, method.ReturnType);
                } else
                    ilg.Emit(OpCodes.Pop);
                ilg.Emit(OpCodes.Ret);
                _Type = _ImplTypeBuilder.CreateType();
            }
        }
        return _Type;
    }

    internal unsafe static Delegate CreateDelegate(sTelsalinInterfaces* sdyalog, Type t, object[] Args)
    {
        int os = Convert.ToInt32(Args[0]); // sdyalog* in string format
        int member = Convert.ToInt32(Args[1]); // member id
        return CreateNamedDelegate(sdyalog, os, member, t, (string)Args[2]);
    }


    internal static void _EmitClearAppDomain()
    {
    }

    internal unsafe static uint _FindOverrideTargets(sTelsalinInterfaces* sdyalog, void* type, void* asms, LOCALP* Fn)
    {
        TelsalinNamespace ns = new TelsalinNamespace(sdyalog, asms);
        int i;
        FunctionDefinition[] defs;
        Type t;
        MethodInfo mi;
        uint tgts = 0;
        FunctionDefinition d;
        Type tr = GetSavedType(null, type);
        defs = ns.GetFunctionDefinitions(Fn);
        for (i = 0; i < defs.Length; i++)
        {
            d = defs[i];
            mi = tr.GetMethod(d.Name,
                BindingFlags.Default
                | BindingFlags.NonPublic
                | BindingFlags.Public
                | BindingFlags.Instance,
                null,
                CallingConventions.Any,
                d.ArgTypes,
                null
            );
            if (mi != null)
            {
                t = mi.ReturnType;
                if ((t == null) == (null == defs[i].ReturnType))
                    if ((mi.Attributes & MethodAttributes.Virtual) == MethodAttributes.Virtual)
                        if (t != null && t.Equals(defs[i].ReturnType))
                            ++tgts;
            }
        }
        return tgts;
    }

    internal static MethodBuilder TypeBuilder_DefineVirtualMethod(TypeBuilder _TypeBuilder, string name, Type Result, Type[] ArgTypes)
    {
        return _TypeBuilder.DefineMethod(name, MethodAttributes.Family | MethodAttributes.FamANDAssem | MethodAttributes.Virtual | MethodAttributes.HideBySig, Result, ArgTypes);
    }

    internal static MethodBuilder TypeBuilder_DefineMethod(TypeBuilder _TypeBuilder, string name, Type Result, Type[] ArgTypes)
    {
        return _TypeBuilder.DefineMethod(name, MethodAttributes.Family | MethodAttributes.HideBySig, Result, ArgTypes);
    }

    internal static MethodBuilder TypeBuilder_DefineFamilyMethod(TypeBuilder _TypeBuilder, string name, Type Result, Type[] ArgTypes)
    {
        return _TypeBuilder.DefineMethod(name, MethodAttributes.Family | MethodAttributes.Virtual | MethodAttributes.HideBySig, Result, ArgTypes);
    }

    internal static MethodBuilder TypeBuilder_DefinePrivateMethod(TypeBuilder _TypeBuilder, string name, Type Result, Type[] ArgTypes)
    {
        return _TypeBuilder.DefineMethod(name, MethodAttributes.Private | MethodAttributes.Virtual | MethodAttributes.HideBySig, Result, ArgTypes);
    }

    internal static MethodBuilder TypeBuilder_DefineStaticMethod(TypeBuilder _TypeBuilder, string name, Type Result, Type[] ArgTypes)
    {
        return _TypeBuilder.DefineMethod(name, MethodAttributes.Static, Result, ArgTypes);
    }

    internal static ConstructorBuilder TypeBuilder_DefineConstructor(TypeBuilder _TypeBuilder, Type[] ArgTypes)
    {
        return _TypeBuilder.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, ArgTypes);
    }

    internal unsafe static int DelegateCoercionScore(Pocket* P, Type t, TypeCode tcode)
    {
        return IsDelegate(t);
    }

    internal unsafe static int BoolCoercionScore(Pocket* p, Type t, TypeCode tcode)
    {
        if (tcode == TypeCode.Boolean)  // The range of apl to bool conversions exceeds that of bool to [integer types]
            return 200;
        if (t.IsEnum)
            return 75;
        switch (tcode)
        {
            case TypeCode.Int16:
            case TypeCode.UInt16:
            case TypeCode.Int32:
            case TypeCode.UInt32:
            case TypeCode.Single:
            case TypeCode.Double:
                return 50;
        }
        return 0;
    }

    internal unsafe static int SintCoercionScore(Pocket* p, Type t, TypeCode tcode)
    {
        if (tcode == TypeCode.SByte)
            return 200;
        if (tcode == TypeCode.Byte)
            return 150;
        if (t.IsEnum)
            return 75;
        switch (tcode)
        {
            case TypeCode.Single:
            case TypeCode.Double:
            case TypeCode.Boolean:
                return 50;
            case TypeCode.Int16:
            case TypeCode.UInt16:
            case TypeCode.Int32:
            case TypeCode.UInt32:
                return 100;
        }
        if (t.Equals(typeof(Object)))
            return 100;
        return 0;
    }

    internal unsafe static int IntgCoercionScore(Pocket* p, Type t, TypeCode tcode)
    {
        if (tcode == TypeCode.Int16)
            return 200;
        if (t.IsEnum)
            return 75;
        switch (tcode)
        {
            case TypeCode.Single:
            case TypeCode.Double:
            case TypeCode.Boolean:
                return 50;
            case TypeCode.Byte:
                return IntgFitsByte(p) == 0 ? 0 : 150;
            case TypeCode.UInt16:
            case TypeCode.Int32:
            case TypeCode.UInt32:
                return 100;
        }
        if (t.Equals(typeof(Object)))
            return 100;
        return 0;
    }

    internal unsafe static int LongCoercionScore(Pocket* p, Type t, TypeCode tcode)
    {
        if (t.IsEnum)
            return 75;
        switch (tcode)
        {
            case TypeCode.Int32:
                return 200;
            case TypeCode.Single:
            case TypeCode.Double:
            case TypeCode.Boolean:
                return 50;
            case TypeCode.UInt32:
                return 100;
        }
        if (t.Equals(typeof(Object)))
            return 100;
        return 0;
    }

    internal unsafe static int DoubCoercionScore(Pocket* p, Type t, TypeCode tcode)
    {
        if (tcode == TypeCode.Double)
            return 210;
        if (tcode == TypeCode.Single)
            return 60;
        return 0;
    }

    internal unsafe static int DecfCoercionScore(Pocket* p, Type t, TypeCode tcode)
    {
        switch (tcode)
        {
            case TypeCode.Decimal:
                return 210;
        }
        if (tcode == TypeCode.Double)
            return 60;
        if (tcode == TypeCode.Single)
            return 60;
        return t == typeof(Dec128) ? 210 : 0;
    }

    internal unsafe static int PntrCoercionScore(sTelsalinInterfaces* sdyalog, Pocket* p, Type t, TypeCode tcode)
    {
        object o = NSRtoObject(sdyalog, p);
        if (t.IsByRef || Utils.Type_IsArray(t))
        {
            ByRef b = ByRef.Convert(o);
            if (b != null)
                return 200;
        }
        if (null == o && tcode == TypeCode.Object)
            return 200;
        if (t.IsInstanceOfType(o))
            return t.Equals(Utils.typeof_Object()) ? 4 : 200;
        if (0 != CallCanCoerce(sdyalog, p, t, tcode))
            return 2;
        if (!t.IsEnum && tcode == TypeCode.Int32 && o != null && o.GetType().IsEnum)
            return 75;
        return 0;
    }

    internal unsafe static int ObjectCoercionScore(sTelsalinInterfaces* sdyalog, Pocket* p, Type t, TypeCode tcode)
    {
        return (CallCanCoerce(sdyalog, p, t, tcode));
    }

    internal static void FillByRefs(ByRef[] byrefs, object[] Args)
    {
        for (int i = 0; i < byrefs.Length; ++i)
            if (byrefs[i] != null)
                byrefs[i].Value = Args[i];
    }

    internal static ConstructorInfo[] GetAccessibleConstructors(Type t)
    {
        int i, j, k;
        ConstructorInfo[] c1 = t.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        int n = 0;
        for (i = 0; i < c1.Length; i++)
            if (c1[i].IsFamily || c1[i].IsPublic)
                ++n;
        ConstructorInfo[] c2 = new ConstructorInfo[n];
        k = 0;
        for (i = 0; i < c1.Length; i++)
            if (c1[i].IsFamily || c1[i].IsPublic)
            {
                c2[k] = c1[i];
                ++k;
            }
        return c2;
    }

    internal static void _RemoveAllEvents(object o, Hashtable d)
    {
        IDictionaryEnumerator i;
        i = d.GetEnumerator();
        if (i.MoveNext())
            do
            {
                Delegate del;
                string s = i.Key as string;
                del = i.Value as Delegate;
                EventInfo ei = o.GetType().
                    FindMembers(MemberTypes.Event, BindingFlags.Instance | BindingFlags.Public, Type.FilterName, s)[0]
                as EventInfo;
                ei.RemoveEventHandler(o, del);
            }
            while (i.MoveNext());
    }

    internal unsafe static int CallEvent(sTelsalinInterfaces* sdyalog, void* handle, void* iargs, void* imethod, void** irslt)
    {
        try
        {
            MethodInfo m = (MethodInfo)GetSavedObject(imethod);
            object o = GetSavedObject(handle);
            object[] args = (object[])GetSavedObject(iargs);
            *irslt = SaveObject(m.Invoke(o, args));
        }
        catch (Exception e)
        {
            return ReturnException(sdyalog, e);
        }
        finally
        {
            DeleteSavedObject(imethod);
            DeleteSavedObject(iargs);
        }
        return 0;
    }

    internal static int IsObjectType(Type t)
    {
        Type tFather = typeof(Object);
        if (t != null)
            do
            {
                if (t.Equals(tFather))
                    return 1;
                t = t.BaseType;
            }
            while (t != null);
        return 0;
    }

    internal static System.Array CreateArrayCopy(System.Array old, Type et)
    {
        int rank;
        int i;
        int[] lengths;
        int[] bounds;
        rank = old.Rank;
        lengths = new int[rank];
        bounds = new int[rank];
        for (i = 0; i < rank; ++i)
            bounds[i] = old.GetLowerBound(i);
        for (i = 0; i < rank; ++i)
            lengths[i] = old.GetUpperBound(i) + (1 - bounds[i]);
        return Array.CreateInstance(et, lengths, bounds);
    }

    // creates a new array which is equivalent to the old, but with type et
    internal static System.Array CopyArray(System.Array old, Type et)
    {
        int n;
        int rank;
        int i;
        int[] bounds;
        int[] indices;
        System.Array na = CreateArrayCopy(old, et);
        object o;
        n = old.Length;
        rank = old.Rank;
        bounds = new int[rank];
        indices = new int[rank];
        for (i = 0; i < rank; ++i)
        {
            int adjust = 1 - old.GetLowerBound(i);
            bounds[i] = old.GetUpperBound(i) + adjust;
        }
        for (i = 0; i < rank; ++i)
            indices[i] = 0;
        // Now, get all of the elements from one and stick em in the other
        for (i = 0; i < n; ++i)
        {
            o = old.GetValue(indices);
            o = Convert.ChangeType(o, et);
            na.SetValue(o, indices);
            if (i < n - 1)
            {
                int u = rank - 1;
                int d;
                indices[u]++;
                for (int m = u; m >= 0; m--)
                {
                    d = m - 1;
                    if (indices[m] >= bounds[m])
                    {
                        indices[d]++;
                        indices[m] = 0;
                    }
                }
            }
        }
        return na;
    }

    internal unsafe static object APLCHARToString(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        string s = PockToString(p);
        object o = s;
        if (t.IsArray)
        {
            string[] sa = new string[1];
            sa[0] = s;
            o = sa;
        }
        return o;
    }

    internal unsafe static object APLNCHARToString(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        string s = PockToString(p);
        object o = s;
        if (t.IsArray)
        {
            string[] sa = new string[1];
            sa[0] = s;
            o = sa;
        }
        return o;
    }

    internal unsafe static object APLWCHAR8ToString(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        string s = PockToString(p);
        object o = s;
        if (t.IsArray)
        {
            string[] sa = new string[1];
            sa[0] = s;
            o = sa;
        }
        return o;
    }

    internal unsafe static object APLWCHAR16ToString(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        string s = PockToString(p);
        object o = s;
        if (t.IsArray)
        {
            string[] sa = new string[1];
            sa[0] = s;
            o = sa;
        }
        return o;
    }

    internal unsafe static object APLWCHAR32ToString(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        string s = PockToString(p);
        object o = s;
        if (t.IsArray)
        {
            string[] sa = new string[1];
            sa[0] = s;
            o = sa;
        }
        return o;
    }

    internal unsafe static object APLPNTRToString(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLPNTRToObject(sdyalog, p, el, t);
    }

    internal unsafe static int error(Pocket* p, int el, Type t)
    {
        return (0);
    }

    internal unsafe static int overflow(Pocket* p, int el, Type t)
    {
        throw (new OverflowException());
    }

    internal unsafe static object APLNCHARToSByte(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLNCHARToByte(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLNCHARToBoolean(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLNCHARToInt16(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLNCHARToUInt16(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLNCHARToInt32(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLNCHARToUInt32(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLNCHARToSingle(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLNCHARToDouble(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLNCHARToEnum(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLNCHARToDecimal(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLNCHARToDec128(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLWCHAR8ToSByte(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLWCHAR8ToByte(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLWCHAR8ToBoolean(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLWCHAR8ToInt16(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLWCHAR8ToUInt16(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLWCHAR8ToInt32(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLWCHAR8ToUInt32(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLWCHAR8ToSingle(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLWCHAR8ToDouble(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLWCHAR8ToEnum(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLWCHAR8ToDecimal(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLWCHAR8ToDec128(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLWCHAR16ToSByte(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLWCHAR16ToByte(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLWCHAR16ToBoolean(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLWCHAR16ToInt16(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLWCHAR16ToUInt16(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLWCHAR16ToInt32(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLWCHAR16ToUInt32(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLWCHAR16ToSingle(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLWCHAR16ToDouble(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLWCHAR16ToEnum(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLWCHAR16ToDecimal(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLWCHAR16ToDec128(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLWCHAR32ToSByte(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLWCHAR32ToByte(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLWCHAR32ToBoolean(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLWCHAR32ToInt16(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLWCHAR32ToUInt16(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLWCHAR32ToInt32(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLWCHAR32ToUInt32(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLWCHAR32ToSingle(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLWCHAR32ToDouble(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLWCHAR32ToEnum(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLWCHAR32ToDecimal(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLWCHAR32ToDec128(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLBOOLToChar(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLBOOLToSByte(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLNumToIntegral(sdyalog, p, el, t);
    }

    internal unsafe static object APLBOOLToByte(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLNumToIntegral(sdyalog, p, el, t);
    }

    internal unsafe static object APLBOOLToString(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLBOOLToDecimal(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return (decimal)PockData(p)[el];
    }

    internal unsafe static object APLBOOLToDec128(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return new Dec128((int)PockData(p)[el]);
    }

    internal unsafe static object APLSINTToChar(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLSINTToString(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLINTGToSByte(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLNumToIntegral(sdyalog, p, el, t);
    }

    internal unsafe static object APLINTGToChar(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLINTGToString(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLLONGToChar(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLLONGToSByte(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLNumToIntegral(sdyalog, p, el, t);
    }

    internal unsafe static object APLLONGToByte(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLNumToIntegral(sdyalog, p, el, t);
    }

    internal unsafe static object APLLONGToInt16(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLNumToIntegral(sdyalog, p, el, t);
    }

    internal unsafe static object APLLONGToUInt16(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLNumToIntegral(sdyalog, p, el, t);
    }

    internal unsafe static object APLLONGToString(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLDOUBToChar(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLDOUBToSByte(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLNumToIntegral(sdyalog, p, el, t);
    }

    internal unsafe static object APLDOUBToByte(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLNumToIntegral(sdyalog, p, el, t);
    }

    internal unsafe static object APLDOUBToBoolean(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        object o = APLNumToIntegral(sdyalog, p, el, typeof(Byte));
        if ((byte)o > 1)
            overflow(p, el, t);
        return (byte)o == 1;
    }

    internal unsafe static object APLDOUBToInt16(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLNumToIntegral(sdyalog, p, el, t);
    }

    internal unsafe static object APLDOUBToUInt16(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLNumToIntegral(sdyalog, p, el, t);
    }

    internal unsafe static object APLDOUBToInt32(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLNumToIntegral(sdyalog, p, el, t);
    }

    internal unsafe static object APLDOUBToUInt32(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLNumToIntegral(sdyalog, p, el, t);
    }

    internal unsafe static object APLDOUBToString(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLDOUBToEnum(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        object o = APLDOUBToInt32(sdyalog, p, el, t);
        if (o != null)
            o = Enum.ToObject(t, o);
        return o;
    }

    internal unsafe static object APLDECFToChar(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLDECFToSByte(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLNumToIntegral(sdyalog, p, el, t);
    }

    internal unsafe static object APLDECFToByte(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLNumToIntegral(sdyalog, p, el, t);
    }

    internal unsafe static object APLDECFToBoolean(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        object o = APLNumToIntegral(sdyalog, p, el, typeof(Byte));
        if ((byte)o > 1)
            overflow(p, el, t);
        return (byte)o == 1;
    }

    internal unsafe static object APLDECFToInt16(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLNumToIntegral(sdyalog, p, el, t);
    }

    internal unsafe static object APLDECFToUInt16(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLNumToIntegral(sdyalog, p, el, t);
    }

    internal unsafe static object APLDECFToInt32(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLNumToIntegral(sdyalog, p, el, t);
    }

    internal unsafe static object APLDECFToUInt32(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLNumToIntegral(sdyalog, p, el, t);
    }

    internal unsafe static object APLDECFToString(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return null;
    }

    internal unsafe static object APLDECFToEnum(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        object o = APLDECFToInt32(sdyalog, p, el, t);
        if (o != null)
            o = Enum.ToObject(t, o);
        return o;
    }

    internal unsafe static object APLPNTRToChar(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLPNTRToObject(sdyalog, p, el, t);
    }

    internal unsafe static object APLPNTRToSByte(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLPNTRToObject(sdyalog, p, el, t);
    }

    internal unsafe static object APLPNTRToByte(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLPNTRToObject(sdyalog, p, el, t);
    }

    internal unsafe static object APLPNTRToBoolean(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLPNTRToObject(sdyalog, p, el, t);
    }

    internal unsafe static object APLPNTRToInt16(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLPNTRToObject(sdyalog, p, el, t);
    }

    internal unsafe static object APLPNTRToUInt16(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLPNTRToObject(sdyalog, p, el, t);
    }

    internal unsafe static object APLPNTRToInt32(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLPNTRToObject(sdyalog, p, el, t);
    }

    internal unsafe static object APLPNTRToUInt32(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLPNTRToObject(sdyalog, p, el, t);
    }

    internal unsafe static object APLPNTRToSingle(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLPNTRToObject(sdyalog, p, el, t);
    }

    internal unsafe static object APLPNTRToDouble(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLPNTRToObject(sdyalog, p, el, t);
    }

    internal unsafe static object APLPNTRToEnum(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLPNTRToObject(sdyalog, p, el, t);
    }

    internal unsafe static object APLPNTRToDecimal(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLPNTRToObject(sdyalog, p, el, t);
    }

    internal unsafe static object APLPNTRToDec128(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLPNTRToObject(sdyalog, p, el, t);
    }

    internal unsafe static object APLBOOLToEnum(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        object o = APLBOOLToInt32(sdyalog, p, el, t);
        if (o != null)
            o = Enum.ToObject(t, o);
        return o;
    }

    internal unsafe static object APLSINTToEnum(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        object o = APLSINTToInt32(sdyalog, p, el, t);
        if (o != null)
            o = Enum.ToObject(t, o);
        return o;
    }

    internal unsafe static object APLINTGToEnum(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        object o = APLINTGToInt32(sdyalog, p, el, t);
        if (o != null)
            o = Enum.ToObject(t, o);
        return o;
    }

    internal unsafe static object APLLONGToEnum(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        object o = APLLONGToInt32(sdyalog, p, el, t);
        if (o != null)
            o = Enum.ToObject(t, o);
        return o;
    }

    internal unsafe static object APLDECFToObject(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return PockToObject(sdyalog, p);
    }

    internal unsafe static object APLNCHARToObject(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLCHARToObject(sdyalog, p, el, t);
    }

    internal unsafe static object APLWCHAR8ToObject(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLCHARToObject(sdyalog, p, el, t);
    }

    internal unsafe static object APLWCHAR16ToObject(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLCHARToObject(sdyalog, p, el, t);
    }

    internal unsafe static object APLWCHAR32ToObject(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return APLCHARToObject(sdyalog, p, el, t);
    }

    internal static char[] __ReadUnicodeFile(string file, int bytes_to_read)
    {
        // if bytes_to_read = -1 read entire file
        byte[] buffer;
        int num_read;
        Stream strm = null;
        byte[] test_bytes;
        char[] char_array = null;
        int char_count;
        try
        {
            strm = File.Open(file, FileMode.Open, FileAccess.Read);
            if (strm != null)
            {
                test_bytes = new byte[2];
                num_read = (int)strm.Length;
                if (num_read >= 2)
                    strm.Read(test_bytes, 0, 2);
                if (test_bytes[0] == 0xEF && test_bytes[1] == 0xBB)
                {
                    strm.Read(test_bytes, 0, 1);
                    num_read = num_read - 3;
                    bytes_to_read = (bytes_to_read == -1) ? num_read : bytes_to_read;
                    buffer = new byte[bytes_to_read];
                    strm.Read(buffer, 0, bytes_to_read);
                    System.Text.UTF8Encoding enc = new System.Text.UTF8Encoding();
                    char_count = enc.GetCharCount(buffer, 0, bytes_to_read);
                    char_array = new char[char_count];
                    enc.GetChars(buffer, 0, bytes_to_read, char_array, 0);
                } else if (test_bytes[0] == 0xFF && test_bytes[1] == 0xFE)
                {
                    num_read = num_read - 2;
                    bytes_to_read = (bytes_to_read == -1) ? num_read : bytes_to_read;
                    buffer = new byte[bytes_to_read];
                    strm.Read(buffer, 0, bytes_to_read);
                    System.Text.UnicodeEncoding enc = new System.Text.UnicodeEncoding();
                    char_count = enc.GetCharCount(buffer, 0, bytes_to_read);
                    char_array = new char[char_count];
                    enc.GetChars(buffer, 0, bytes_to_read, char_array, 0);
                }
                strm.Close();
            }
        }
        catch (Exception)
        {
        }
        finally
        {
            if (strm != null)
                strm.Close();
        }
        return char_array;
    }

    internal unsafe static Char* wcschr(Char* _Str, [MarshalAs(UnmanagedType.U2)] Char _Ch)
    {
        return _wcschr(_Str, _Ch);
    }

    internal unsafe static Char* wcsrchr(Char* _Str, [MarshalAs(UnmanagedType.U2)] Char _Ch)
    {
        return _wcsrchr(_Str, _Ch);
    }

    internal unsafe static UInt32 FormatMessage(UInt32 dwFlags, void* lpSource, UInt32 dwMessageId, UInt32 dwLanguageId, Char* lpBuffer, UInt32 nSize, Byte** Arguments)
    {
        return FormatMessageW(dwFlags, lpSource, dwMessageId, dwLanguageId, lpBuffer, nSize, Arguments);
    }


    internal static int gisalpha(int c)
    {
        return iswalpha((ushort)c);
    }

    internal static int gisdigit(int c)
    {
        return iswdigit((ushort)c);
    }

    internal static int gtolower(int c)
    {
        return towlower((ushort)c);
    }

    internal static int gtoupper(int c)
    {
        return towupper((ushort)c);
    }

    internal unsafe static int gstrnicmp(Char* s0, Char* s1, ulong count)
    {
        return wcsnicmp(s0, s1, count);
    }

    internal unsafe static int gstrncmp(Char* s1, Char* s2, ulong count)
    {
        return wcsncmp(s1, s2, count);
    }

    internal unsafe static Char* gstrchr(Char* s1, [MarshalAs(UnmanagedType.U2)] Char ch)
    {
        return _wcschr(s1, ch);
    }

    internal unsafe static Char* gstrrchr(Char* s1, [MarshalAs(UnmanagedType.U2)] Char ch)
    {
        return _wcsrchr(s1, ch);
    }

    internal unsafe static ulong gstrspn(Char* s1, Char* s2)
    {
        return wcsspn(s1, s2);
    }

    internal unsafe static ulong gstrcspn(Char* s1, Char* s2)
    {
        return wcscspn(s1, s2);
    }

    internal unsafe static Char* gstrpbrk(Char* s1, Char* s2)
    {
        return wcspbrk(s1, s2);
    }

    internal unsafe static Char* gstrstr(Char* s1, Char* s2)
    {
        return wcsstr(s1, s2);
    }

    internal unsafe static Char* gstrtok(Char* s1, Char* s2, Char** ptr)
    {
        Char* p = wcstok(s1, s2);
        *(long*)ptr = (long)p;
        return p;
    }

    internal unsafe static Char* gstrncat(Char* s1, Char* s2, ulong count)
    {
        return wcsncat(s1, s2, count);
    }

    internal unsafe static Char* gstrncpy(Char* s1, Char* s2, ulong count)
    {
        return wcsncpy(s1, s2, count);
    }

    internal static QUALIFIER GetFormatQualifier([MarshalAs(UnmanagedType.U2)] Char gc)
    {
        switch (gc)
        {
            case '%':
            case 'A':
            case 'E':
            case 'F':
            case 'G':
            case 'X':
            case 'a':
            case 'c':
            case 'd':
            case 'e':
            case 'f':
            case 'g':
            case 'i':
            case 'n':
            case 'o':
            case 'p':
            case 's':
            case 'u':
            case 'x':
                return QUALIFIER.TYPE;
            case 'L':
            case 'h':
            case 'j':
            case 'l':
            case 't':
            case 'z':
                return QUALIFIER.SIZE;
        }
        return QUALIFIER.NONE;
    }

    internal unsafe static int gatol(Char* cp)
    {
        return wcstol(cp, null, 10);
    }

    internal unsafe static int gatoi(Char* cp)
    {
        return wcstol(cp, null, 10);
    }

    internal unsafe static Char* gitoa(int value, Char* str, int radix)
    {
        return _itow(value, str, radix);
    }

    internal unsafe static Char* gltoa(int value, Char* str, int radix)
    {
        return _ltow(value, str, radix);
    }

    internal unsafe static Double gstrtod(Char* cp, Char** ep)
    {
        *_errno() = 0;
        return wcstod(cp, ep);
    }

    internal unsafe static uint gstrtoul(Char* cp, Char** ep, int @base)
    {
        return wcstoul(cp, ep, @base);
    }

    internal unsafe static int gstrtol(Char* cp, Char** ep, int @base)
    {
        return wcstol(cp, ep, @base);
    }

    internal unsafe static ulong gstrtoumax(Char* cp, Char** ep, int @base)
    {
        return wcstoul(cp, ep, @base);
    }

    internal unsafe static Char* gstrerror(int errnum)
    {
        return werror(errnum);
    }

    internal unsafe static void dummy()
    {
    }

    internal static uint GetThreadId()
    {
        return GetCurrentThreadId();
    }

    internal unsafe static void* _EnumeratorCreate(void* handle)
    {
        void* rslt;
        object o = GetSavedObject(handle);
        Type ie = typeof(IEnumerable);
        rslt = null;
        if (ie.IsInstanceOfType(o))
            rslt = SaveObject(((IEnumerable)o).GetEnumerator());
        return rslt;
    }

    internal unsafe static int _EnumeratorGetNext(sTelsalinInterfaces* sdyalog, void* handle, LOCALP* lp)
    {
        int sts;
        IEnumerator em = (IEnumerator)GetSavedObject(handle);
        sts = em.MoveNext() ? 1 : 0;
        if (sts != 0)
        {
            object o = em.Current;
            *(long*)lp = (long)ObjectToPock(sdyalog, o);
        }
        return sts;
    }

    internal unsafe static int _EnumeratorGetAll(sTelsalinInterfaces* sdyalog, void* handle, LOCALP* lp)
    {
        Array Res;
        ArrayList al;
        IEnumerator em = (IEnumerator)GetSavedObject(handle);
        al = new ArrayList(16);
        try
        {
            while (em.MoveNext())
            {
                object o = em.Current;
                al.Add(o);
            }
        }
        catch (Exception e)
        {
            _DisplayException(sdyalog, e, 0);
        }
        Res = al.ToArray();
        *(long*)lp = (long)ObjectToPock(sdyalog, Res);
        return Res.Length;
    }

    internal static XmlNode GetNode(XmlDocument Doc, XmlNode top, string name)
    {
        int i;
        XmlNodeList nodes = top.ChildNodes;
        for (i = 0; i < nodes.Count; ++i)
            if (0 == string.Compare(nodes.Item(i).Name, name))
                return (nodes.Item(i));
        XmlNode n = Doc.CreateElement(name);
        top.AppendChild(n);
        return (n);
    }

    internal static XmlAttribute GetAttribute(XmlNode node, string name)
    {
        return (node.Attributes[name]);
    }

    internal static XmlNode GetConfigurationNode(XmlDocument Doc, string name)
    {
        XmlNode top = GetNode(Doc, Doc, "configuration");
        return GetNode(Doc, top, name);
    }

    internal static XmlNode GetCompilersNode(XmlDocument Doc, string root)
    {
        XmlNode node;
        XmlNode top = GetNode(Doc, Doc, "configuration");
        node = GetNode(Doc, top, root);
        if (0 == String.Compare(root, "system.web"))
            node = GetNode(Doc, node, "compilation");
        return (GetNode(Doc, node, "compilers"));
    }

    internal static int ReplaceCompilerNode(XmlDocument Doc, XmlNode compilers, XmlNode compiler, string extension)
    {
        if (null == compiler)
            compiler = Doc.CreateElement("compiler");
        XmlAttribute Type;
        XmlAttribute Extension;
        XmlAttribute Language = Doc.CreateAttribute("language");
        Language.Value = "telsalin";
        compiler.Attributes.Append(Language);
        Extension = Doc.CreateAttribute("extension");
        Extension.Value = extension;
        compiler.Attributes.Append(Extension);
        Type = Doc.CreateAttribute("type");
        Type.Value = "Telsalin.Compiler.TelsalinCodeProvider,dyalogprovider,Version=11.0.1.0,Culture=neutral,PublicKeyToken=eb5ebc232de94dcf";
        compiler.Attributes.Append(Type);
        compilers.AppendChild(compiler);
        return (1);
    }

    internal static int AddCompilerToNode(XmlDocument Doc, string root, string ext)
    {
        int i;
        XmlNodeList compilers;
        XmlNode compiler;
        XmlNode compilersNode = GetCompilersNode(Doc, root);
        compilers = compilersNode.ChildNodes;
        compiler = null;
        for (i = 0; i < compilers.Count && null == compiler; ++i)
            if (0 == String.Compare(compilers.Item(i).Name, "compiler"))
            {
                XmlAttribute lx = compilers.Item(i).Attributes["language"];
                XmlAttribute ex = compilers.Item(i).Attributes["extension"];
                if (0 == String.Compare(lx.Value, "telsalin") && 0 == String.Compare(ex.Value, ext))
                    compiler = compilers.Item(i);
            }
        ReplaceCompilerNode(Doc, compilersNode, compiler, ext);
        return (1);
    }

    internal static int AddDebugAttribute(XmlDocument Doc)
    {
        XmlNode compilersNode = GetCompilersNode(Doc, "system.web").ParentNode;
        XmlAttribute d = compilersNode.Attributes["debug"];
        if (null == d)
        {
            d = Doc.CreateAttribute("debug");
            compilersNode.Attributes.Append(d);
        }
        d.Value = "true";
        return (1);
    }

    internal static int AddUserNameToProcessModel(XmlDocument Doc)
    {
        XmlNode configuration = GetNode(Doc, Doc, "configuration");
        XmlNode web = GetNode(Doc, configuration, "system.web");
        XmlNode model = GetNode(Doc, web, "processModel");
        XmlAttribute u = model.Attributes["userName"];
        if (null == u)
        {
            u = Doc.CreateAttribute("userName");
            model.Attributes.Append(u);
        }
        u.Value = "SYSTEM";
        return (1);
    }

    internal static int AddSupportToConfigFile(string file, int debug)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.Load(file);
        AddCompilerToNode(doc, "system.web", ".apl");
        AddCompilerToNode(doc, "system.web", ".dws");
        AddCompilerToNode(doc, "system.codedom", ".apl");
        AddCompilerToNode(doc, "system.codedom", ".dws");
        if (debug != 0)
        {
            AddDebugAttribute(doc);
            AddUserNameToProcessModel(doc);
        }
        doc.Save(file);
        return 1;
    }

    internal unsafe static int GetNetConfigFile(Char* cp, int len)
    {
        string s = RuntimeEnvironment.SystemConfigurationFile;
        return StringToBuf(s, cp, len);
    }

    internal static FileInfo[] GetInstalledConfigFiles(int is64bit)
    {
        DirectoryInfo[] subdirs;
        FileInfo[] files, newFiles;
        int i;
        FileInfo[] files2 = new FileInfo[0];
        DirectoryInfo[] dDirs = GetNetInstallDir(is64bit).GetDirectories("v2*");
        for (i = 0; i < dDirs.Length; i++)
        {
            subdirs = dDirs[i].GetDirectories("config");
            if (1 == subdirs.Length)
            {
                files = subdirs[0].GetFiles("machine.config");
                if (files.Length == 1)
                {
                    newFiles = new FileInfo[files2.Length + 1];
                    files2.CopyTo(newFiles, 0);
                    newFiles[files2.Length] = files[0];
                    files2 = newFiles;
                }
            }
        }
        return files2;
    }

    internal static int _AddAPLSupport(int is64bit)
    {
        int i, MagicSuccess;
        FileInfo[] files;
        try
        {
            // add support to every machine configuration file
            // found under the installed framework directories
            files = GetInstalledConfigFiles(is64bit);
            for (i = 0; i < files.Length; ++i)
                AddSupportToConfigFile(files[i].FullName, 0);
            MagicSuccess = 1;
        }
        catch (Exception)
        {
            MagicSuccess = 0;
        }
        return MagicSuccess;
    }

    internal unsafe static int AddAPLSupport(void* hInstall)
    {
        return _AddAPLSupport(0);
    }

    internal unsafe static int AddAPLSupport64(void* hInstall)
    {
        return _AddAPLSupport(1);
    }

    internal static int WinFormsGetControlHandle(object o)
    {
        Control c = o as System.Windows.Forms.Control;
        int handle;
        if (c != null)
            handle = (int)c.Handle;
        else
            handle = 0;
        return (handle);
    }

    internal static void WinForms_Init()
    {
        Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
    }

    internal static void MBox(String s)
    {
        MessageBox.Show(s);
    }

    internal unsafe static long GetDelegateThunks(sTelsalinInterfaces* sdyalog)
    {
        ToTelsalinDelegates thunks = new ToTelsalinDelegates(sdyalog);
        SaveObject(thunks);
        return thunks.thunks;
    }

    internal unsafe static void* GetDelegate(sTelsalinInterfaces* sdyalog)
    {
        return (void*)(IntPtr)GCHandle.Alloc(new ToTelsalinDelegates(sdyalog));
    }

    internal unsafe static long GetThunksFromSavedDelegate(void* i)
    {
        GCHandle h = (GCHandle)(IntPtr)i;
        ToTelsalinDelegates x = h.Target as ToTelsalinDelegates;
        return x.thunks;
    }

    internal unsafe static void* _NetControlLoad(sTelsalinInterfaces* sdyalog, void* ass, Char* name, LOCALP* args, void** pInner)
    {
        int i;
        ConstructorInfo[] cInfo;
        Type t;
        object o = null;
        void* res = null;
        t = _IsType(ass, name);
        *(long*)pInner = 0;
        if (t != null)
        {
            try
            {
                i = -1;
                cInfo = t.GetConstructors();
                i = FindMatch(sdyalog, cInfo, args, 1);
                if (i >= 0)
                {
                    object[] objs = CoerceParameters(sdyalog, cInfo[i], args);
                    o = cInfo[i].Invoke(objs);
                }
                TelsalinControlContainer container = new TelsalinControlContainer(o as System.Windows.Forms.Control);
                void* inner = SaveObject(o);
                res = SaveObject(container);
                *(long*)pInner = (long)inner;
            }
            catch (Exception ee)
            {
                ReturnException(sdyalog, ee);
            }
        }
        return res;
    }

    internal static int IsFinite(double d)
    {
        return _finite(d);
    }

    internal unsafe static void debug_print_decf(byte* msg, apldecf128 x)
    {
    }

    internal unsafe static void debug_decf(apldecf128* p)
    {
    }

    internal unsafe static void SetDecfThreadContext(decf_thread_context* context)
    {
        TlsSetValue(decf_tls_index, context);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool decf_thread_init()
    {
        if (decf_thread_inited == 0)
        {
            decf_thread_inited = 1;
            decf_tls_index = TlsAlloc();
            if (decf_tls_index == uint.MaxValue)
                return false;
        }
        return true;
    }

    internal unsafe static void* NullAllocate(ulong size)
    {
        return null;
    }

    internal static int CountLeadingZeros(uint x)
    {
        int n = 0;
        if ((x & 0xffff0000) == 0)
        {
            n = 16;
            x <<= 16;
        }
        if ((x & 0xff000000) == 0)
        {
            n += 8;
            x <<= 8;
        }
        if ((x & 0xf0000000) == 0)
        {
            n += 4;
            x <<= 4;
        }
        if ((x & 0xc0000000) == 0)
        {
            n += 2;
            x <<= 2;
        }
        if ((x & 0x80000000) == 0)
        {
            ++n;
            if ((x & 0x40000000) == 0)
                return 32;
        }
        return n;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInDllMain()
    {
        return __native_dllmain_reason == 0xffffffff ? false : true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInProcessAttach()
    {
        return __native_dllmain_reason == 1 ? true : false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInProcessDetach()
    {
        return __native_dllmain_reason == 0 ? true : false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInVcclrit()
    {
        return __native_vcclrit_reason == 0xffffffff ? false : true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNotInLoaderCallout()
    {
        return (__native_dllmain_reason == 0xffffffff) ||
            (__native_vcclrit_reason != 0xffffffff) ||
            ((__native_dllmain_reason != 1) && (__native_dllmain_reason != 0));
    }

    internal unsafe static int CountTrailingZeros(uint* y)
    {
        uint x;
        int n = 0;
        if (((x = *y) & 7) != 0)
        {
            if ((x & 1) != 0)
                return 0;
            if ((x & 2) != 0)
            {
                *y = x >> 1;
                return 1;
            }
            *y = x >> 2;
            return 2;
        }
        if ((x & 0xffff) == 0)
        {
            n = 16;
            x >>= 16;
        }
        if ((x & 0xff) == 0)
        {
            n += 8;
            x >>= 8;
        }
        if ((x & 0xf) == 0)
        {
            n += 4;
            x >>= 4;
        }
        if ((x & 3) == 0)
        {
            n += 2;
            x >>= 2;
        }
        if ((x & 1) == 0)
        {
            ++n;
            x >>= 1;
            if (x == 0)
                return 32;
        }
        *y = x;
        return n;
    }


    internal static decimal DecfToDecimal(apldecf128 s)
    {
        Dec128 x = new Dec128(s);
        return x.ToDecimal(null);
    }

    internal static decimal DecfToDecimal([MarshalAs(UnmanagedType.U1)] bool b)
    {
        Dec128 x = new Dec128((b) ? 1 : 0);
        return x.ToDecimal(null);
    }

    internal static double DecfToDouble(apldecf128 x)
    {
        return decf_to_double(x);
    }

    internal static float DecfToSingle(apldecf128 x)
    {
        return (float)decf_to_double(x);
    }

    internal static double DecfToDouble([MarshalAs(UnmanagedType.U1)] bool b)
    {
        return decf_to_double(decf_from_int32(((b) ? 1 : 0)));
    }

    internal static float DecfToSingle([MarshalAs(UnmanagedType.U1)] bool b)
    {
        return (float)decf_to_double(decf_from_int32(((b) ? 1 : 0)));
    }

    internal static Object DecfToDec128(apldecf128 d)
    {
        Dec128 x = new Dec128(d);
        return x;
    }

    // ---- handles and the host ----

    internal static uint decf_tls_index;     // TLS index of the decf thread context
    internal static int decf_thread_inited;  // decf_thread_init done
    internal static uint __native_dllmain_reason = 0xffffffff;
    internal static uint __native_vcclrit_reason = 0xffffffff;

    internal unsafe static void* SaveObject(object @object)
    {
        if (@object == null)
            return null;
        return (void*)(IntPtr)GCHandle.Alloc(@object);
    }

    internal unsafe static void* DupSavedObject(void* i)
    {
        return SaveObject(GetSavedObject(i));
    }

    internal unsafe static Char* gstrcpy(Char* dst, Char* src)
    {
        Char* d = dst;
        while ((*d++ = *src++) != 0) ;
        return dst;
    }

    internal unsafe static Char* werror(int errnum)
    {
        return StringToHGlobal(new System.ComponentModel.Win32Exception(errnum).Message);
    }

    internal unsafe static int StringToBuf(string s, Char* cp, int len)
    {
        int i;
        for (i = 0; i < s.Length && i < len - 1; i++)
            cp[i] = s[i];
        cp[i] = (Char)0;
        return i;
    }

    // The host's interfaces: the first word of each points at its function table.
    // telsalin: 0 Output(level, Char* line)
    // memory:   0 Pocket* Allocate(bytes)
    // objects:  0 ReturnException(void* handle)
    // meta:     0 AddType(Char* assembly, Char* type)
    // sync:     0 int Call(thunks, target, cls, Char* name, Char* prop, Pocket* args, Pocket** rslt)
    //           (not 0: the interpreter's error number, and its message in rslt)
    //           1 Post(void* request): the interpreter's thread is to call _Sync(request)
    //           2 int RunThread(ThreadMap* map): an interpreter thread's work on its .NET thread
    //           3 int LoadWorkspace(thunks, byte* ws, long len, Char* type): the class number
    //           4 int NewInstance(thunks, int cls, void* obj): the instance number
    //           5 void UnloadDomain(thunks, Char* domain, Char* assembly)
    internal unsafe static void* HostFn(void* iface, int slot)
    {
        return (*(void***)iface)[slot];
    }

    internal static long thunks;   // the table InitBridge answered
    internal static int interpreter_thread;
    internal unsafe static sTelsalinInterfaces* interpreter;

    internal unsafe static long _InitBridge(long sdyalog, char* name, void** idomain)
    {
        if (idomain != null)
            *idomain = SaveObject(AppDomain.CurrentDomain);
        thunks = GetDelegateThunks((sTelsalinInterfaces*)sdyalog);
        interpreter_thread = System.Threading.Thread.CurrentThread.ManagedThreadId;
        interpreter = (sTelsalinInterfaces*)sdyalog;
        return thunks;
    }

    internal unsafe static void OutputStringAsError(sTelsalinInterfaces* sdyalog, int level, string s)
    {
        fixed (Char* cp = s)
            ((delegate* unmanaged[Cdecl]<int, Char*, void>)HostFn(sdyalog->telsalin, 0))(level, cp);
    }

    internal unsafe static int ReturnException(sTelsalinInterfaces* sdyalog, Exception e)
    {
        e = GetInnerException(e);
        int code = GetDebugExceptionCode(e);
        if (code != 0)
            return code;
        ((delegate* unmanaged[Cdecl]<void*, void>)HostFn(sdyalog->objects, 0))(SaveObject(e));
        return 90;
    }

    // ---- pockets ----

    internal unsafe delegate object APLConv(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t);

    internal static int[] eltsize = { 1, 1, 2, 4, 8, 16, 1, 1, 2, 4, 8, 16 };
    internal static Hashtable convs = new Hashtable();

    internal unsafe static long* PockShape(Pocket* p)
    {
        return (long*)(p + 1);
    }

    internal unsafe static byte* PockData(Pocket* p)
    {
        return (byte*)(PockShape(p) + p->rank);
    }

    internal unsafe static Pocket* NewPock(sTelsalinInterfaces* sdyalog, eltype type, int rank, long count)
    {
        long size = sizeof(Pocket) + 8 * rank + ((count * eltsize[(int)type] + 7) & ~7L);
        Pocket* p = ((delegate* unmanaged[Cdecl]<long, Pocket*>)HostFn(sdyalog->memory, 0))(size);
        p->size = size;
        p->type = (int)type;
        p->rank = rank;
        p->count = count;
        if (rank == 1)
            *PockShape(p) = count;
        return p;
    }

    internal static bool IsCharType(int type)
    {
        return type >= (int)eltype.NCHAR && type <= (int)eltype.WCHAR32;
    }

    internal unsafe static int PockChar(Pocket* p, long el)
    {
        byte* d = PockData(p);
        switch ((eltype)p->type)
        {
            case eltype.WCHAR16:
                return ((ushort*)d)[el];
            case eltype.WCHAR32:
                return ((int*)d)[el];
        }
        return d[el];
    }

    // the element's natural .NET value
    internal unsafe static object PockElement(sTelsalinInterfaces* sdyalog, Pocket* p, long el)
    {
        byte* d = PockData(p);
        switch ((eltype)p->type)
        {
            case eltype.BOOL:
                return d[el] != 0;
            case eltype.SINT:
                return (int)((sbyte*)d)[el];
            case eltype.INTG:
                return (int)((short*)d)[el];
            case eltype.LONG:
                return ((int*)d)[el];
            case eltype.DOUB:
                return ((double*)d)[el];
            case eltype.DECF:
                return DecfToDec128(((apldecf128*)d)[el]);
            case eltype.PNTR:
                return PockToObject(sdyalog, ((Pocket**)d)[el]);
            case eltype.NSR:
                return GetSavedObject(((void**)d)[2 * el]);
        }
        int c = PockChar(p, el);
        return c > 0xffff ? (object)Char.ConvertFromUtf32(c) : (Char)c;
    }

    internal static int[] PockLengths(long[] shape)
    {
        int[] lengths = new int[shape.Length == 0 ? 1 : shape.Length];
        lengths[0] = 1;
        for (int i = 0; i < shape.Length; i++)
            lengths[i] = (int)shape[i];
        return lengths;
    }

    internal unsafe static long[] PockDims(Pocket* p)
    {
        long[] dims = new long[p->rank];
        for (int i = 0; i < p->rank; i++)
            dims[i] = PockShape(p)[i];
        return dims;
    }

    // steps a row-major index over lengths
    internal static void NextIndex(int[] idx, int[] lengths)
    {
        for (int m = idx.Length - 1; m >= 0; m--)
        {
            if (++idx[m] < lengths[m])
                return;
            idx[m] = 0;
        }
    }

    internal unsafe static Array PockToArray(sTelsalinInterfaces* sdyalog, Pocket* p, Type et, int rank)
    {
        long[] dims = PockDims(p);
        if (rank != p->rank)
        {
            if (rank != 1 && p->rank != 0)
                return null;
            dims = new long[rank];
            for (int i = 0; i < rank; i++)
                dims[i] = 1;
            dims[rank - 1] = p->count;
        }
        int[] lengths = PockLengths(dims);
        Array a = Array.CreateInstance(et, lengths);
        if (p->type == (int)eltype.BOOL && (et == typeof(bool) || et == typeof(byte)))
        {
            long[] elem = new long[dims.Length];
            for (long i = 0; i < p->count; i++)
                SetBoolElement(a, PockData(p)[i], elem, dims, i < p->count - 1 ? 1 : 0, et == typeof(bool) ? 1 : 0);
            return a;
        }
        int[] idx = new int[lengths.Length];
        for (int i = 0; i < p->count; i++)
        {
            object v = PockToType(sdyalog, p, i, et);
            if (v == null && et.IsValueType)
                return null;
            a.SetValue(v, idx);
            NextIndex(idx, lengths);
        }
        return a;
    }

    internal unsafe static object PockToType(sTelsalinInterfaces* sdyalog, long p, int el, Type t)
    {
        return PockToType(sdyalog, (Pocket*)p, el, t);
    }

    internal unsafe static object PockToType(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        if (p == null)
            return null;
        if (t.IsByRef)
            t = t.GetElementType();
        if (p->type == (int)eltype.NSR || (p->type == (int)eltype.PNTR && p->rank == 0))
        {
            object o = NSRtoObject(sdyalog, p);
            if (o != null || p->type == (int)eltype.NSR)
                return o == null || t.IsInstanceOfType(o) ? o : Convert.ChangeType(o, t);
        }
        if (el < 0)
        {
            if (t.Equals(typeof(string[])) && IsCharType(p->type) && p->rank <= 1)
                return APLCHARToString(sdyalog, p, el, t);
            if (t.IsArray)
                return PockToArray(sdyalog, p, t.GetElementType(), t.GetArrayRank());
            if (t.Equals(typeof(object)))
                return PockToObject(sdyalog, p);
            if (p->rank != 0 && t.Equals(typeof(string)) && IsCharType(p->type))
                return PockToString(p);
            if (p->count != 1)
            {
                object o = PockToObject(sdyalog, p);
                return t.IsInstanceOfType(o) ? o : null;
            }
            el = 0;
        }
        string target = t.IsEnum ? "Enum" : t.Equals(typeof(Dec128)) ? "Dec128" : Type.GetTypeCode(t).ToString();
        string name = "APL" + (eltype)p->type + "To" + target;
        APLConv conv = (APLConv)convs[name];
        if (conv == null && !convs.ContainsKey(name))
        {
            MethodInfo mi = typeof(Module1).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static);
            conv = mi == null ? null : (APLConv)Delegate.CreateDelegate(typeof(APLConv), mi);
            convs[name] = conv;
        }
        if (conv != null)
            return conv(sdyalog, p, el, t);
        object v = PockElement(sdyalog, p, el);
        if (t.IsInstanceOfType(v))
            return v;
        if (IsCharType(p->type))
            return null;
        if (IsIntegral(t))
            return APLNumToIntegral(sdyalog, p, el, t);
        return Convert.ChangeType(v, t);
    }

    internal static bool IsIntegral(Type t)
    {
        TypeCode c = Type.GetTypeCode(t);
        return c >= TypeCode.SByte && c <= TypeCode.UInt64 && !t.IsEnum;
    }

    // integers and whole numbers to an integral type within its range
    internal unsafe static object APLNumToIntegral(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        if (p->type == (int)eltype.DECF)
        {
            decimal m = DecfToDecimal(((apldecf128*)PockData(p))[el]);
            if (m != Math.Floor(m))
                overflow(p, el, t);
            return Convert.ChangeType(m, t);
        }
        double d = Convert.ToDouble(PockElement(sdyalog, p, el));
        if (d != Math.Floor(d))
            overflow(p, el, t);
        return Convert.ChangeType(d, t);
    }

    internal unsafe static object PockToObject(sTelsalinInterfaces* sdyalog, long p)
    {
        return PockToObject(sdyalog, (Pocket*)p);
    }

    // the pocket's natural .NET value
    internal unsafe static object PockToObject(sTelsalinInterfaces* sdyalog, Pocket* p)
    {
        if (p == null)
            return null;
        if (p->rank == 0)
            return PockElement(sdyalog, p, 0);
        if (IsCharType(p->type))
            return APLCHARToObject(sdyalog, p, -1, typeof(object));
        Type et = typeof(object);
        switch ((eltype)p->type)
        {
            case eltype.BOOL:
                et = typeof(bool);
                break;
            case eltype.SINT:
            case eltype.INTG:
            case eltype.LONG:
                et = typeof(int);
                break;
            case eltype.DOUB:
                et = typeof(double);
                break;
            case eltype.DECF:
                et = typeof(Dec128);
                break;
        }
        return PockToArray(sdyalog, p, et, p->rank);
    }

    internal unsafe static object APLCHARToObject(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        if (el >= 0 || p->rank == 0)
            return PockElement(sdyalog, p, el < 0 ? 0 : el);
        if (p->rank == 1)
            return PockToString(p);
        return PockToArray(sdyalog, p, typeof(Char), p->rank);
    }

    internal unsafe static object APLPNTRToObject(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        Pocket* q = ((Pocket**)PockData(p))[el];
        return t.Equals(typeof(object)) ? PockToObject(sdyalog, q) : PockToType(sdyalog, q, -1, t);
    }

    // the NSR pocket that p is, or holds as a scalar; null when p is no reference
    internal unsafe static Pocket* RefPock(Pocket* p)
    {
        if (p->type == (int)eltype.PNTR && p->rank == 0)
            p = *(Pocket**)PockData(p);
        return p != null && p->type == (int)eltype.NSR ? p : null;
    }

    internal unsafe static object NSRtoObject(sTelsalinInterfaces* sdyalog, Pocket* p)
    {
        p = RefPock(p);
        return p == null ? null : GetSavedObject(*(void**)PockData(p));
    }

    internal unsafe static string PockToString(long p)
    {
        return PockToString((Pocket*)p);
    }

    internal unsafe static string PockToString(Pocket* p)
    {
        StringBuilder sb = new StringBuilder((int)p->count);
        for (long i = 0; i < p->count; i++)
        {
            int c = PockChar(p, i);
            if (c > 0xffff)
                sb.Append(Char.ConvertFromUtf32(c));
            else
                sb.Append((Char)c);
        }
        return sb.ToString();
    }

    internal unsafe static Pocket* StringToPock(sTelsalinInterfaces* sdyalog, string s)
    {
        Pocket* p = NewPock(sdyalog, eltype.WCHAR16, 1, s.Length);
        for (int i = 0; i < s.Length; i++)
            ((Char*)PockData(p))[i] = s[i];
        return p;
    }

    internal unsafe static string SymToString(long sym)
    {
        return new string((Char*)sym);
    }

    internal static eltype TypeToEltype(Type t)
    {
        if (t.IsEnum)
            return eltype.PNTR;
        switch (Type.GetTypeCode(t))
        {
            case TypeCode.Boolean:
                return eltype.BOOL;
            case TypeCode.SByte:
                return eltype.SINT;
            case TypeCode.Byte:
            case TypeCode.Int16:
                return eltype.INTG;
            case TypeCode.UInt16:
            case TypeCode.Int32:
                return eltype.LONG;
            case TypeCode.UInt32:
            case TypeCode.Int64:
            case TypeCode.UInt64:
            case TypeCode.Single:
            case TypeCode.Double:
                return eltype.DOUB;
            case TypeCode.Decimal:
                return eltype.DECF;
            case TypeCode.Char:
                return eltype.WCHAR16;
        }
        return t.Equals(typeof(Dec128)) ? eltype.DECF : eltype.PNTR;
    }

    internal unsafe static void SetPockElement(sTelsalinInterfaces* sdyalog, Pocket* p, long i, object o, int keep)
    {
        byte* d = PockData(p);
        switch ((eltype)p->type)
        {
            case eltype.BOOL:
                d[i] = (byte)((bool)o ? 1 : 0);
                break;
            case eltype.SINT:
                ((sbyte*)d)[i] = (sbyte)o;
                break;
            case eltype.INTG:
                ((short*)d)[i] = Convert.ToInt16(o);
                break;
            case eltype.LONG:
                ((int*)d)[i] = Convert.ToInt32(o);
                break;
            case eltype.DOUB:
                ((double*)d)[i] = Convert.ToDouble(o);
                break;
            case eltype.DECF:
                ((apldecf128*)d)[i] = DecfFromObject(o);
                break;
            case eltype.WCHAR16:
                ((Char*)d)[i] = (Char)o;
                break;
            case eltype.PNTR:
                ((Pocket**)d)[i] = ObjectToPock(sdyalog, o, keep);
                break;
        }
    }

    // keep 1 answers an object that stands for an interpreter instance (IDXs)
    // as that instance
    internal unsafe static Pocket* ObjectToPock(sTelsalinInterfaces* sdyalog, object obj, int keep)
    {
        Pocket* p;
        if (obj is string)
            return StringToPock(sdyalog, (string)obj);
        Type t = obj == null ? typeof(object) : obj.GetType();
        Array a = obj as Array;
        if (a != null)
        {
            p = NewPock(sdyalog, TypeToEltype(t.GetElementType()), a.Rank, a.Length);
            int[] lengths = new int[a.Rank];
            for (int i = 0; i < a.Rank; i++)
                PockShape(p)[i] = lengths[i] = a.GetLength(i);
            int[] idx = new int[a.Rank];
            for (long i = 0; i < a.Length; i++)
            {
                SetPockElement(sdyalog, p, i, a.GetValue(idx), keep);
                NextIndex(idx, lengths);
            }
            return p;
        }
        eltype et = TypeToEltype(t);
        if (et != eltype.PNTR)
        {
            p = NewPock(sdyalog, et, 0, 1);
            SetPockElement(sdyalog, p, 0, obj, keep);
            return p;
        }
        return RefToPock(sdyalog, obj, keep != 0 && obj != null ? IDXs.get(obj) : 0);
    }

    internal unsafe static object APLBOOLToInt32(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return (int)PockData(p)[el];
    }

    internal unsafe static object APLSINTToInt32(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return (int)((sbyte*)PockData(p))[el];
    }

    internal unsafe static object APLINTGToInt32(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return (int)((short*)PockData(p))[el];
    }

    internal unsafe static object APLLONGToInt32(sTelsalinInterfaces* sdyalog, Pocket* p, int el, Type t)
    {
        return ((int*)PockData(p))[el];
    }

    // whether an INTG pocket fits in a Byte
    internal unsafe static int IntgFitsByte(Pocket* p)
    {
        for (long i = 0; i < p->count; i++)
            if (((short*)PockData(p))[i] < 0 || ((short*)PockData(p))[i] > 255)
                return 0;
        return 1;
    }

    internal unsafe static Pocket* _ReadUnicodeFile(sTelsalinInterfaces* sdyalog, string file, int bytes_to_read)
    {
        char[] chars = __ReadUnicodeFile(file, bytes_to_read);
        if (chars == null)
            return null;
        return StringToPock(sdyalog, new string(chars));
    }

    // ---- objects and their methods ----

    internal unsafe static int FailRequest(sTelsalinInterfaces* sdyalog, ThreadMap* map, Exception e)
    {
        e = GetInnerException(e);
        if (map == null)
            return ReturnException(sdyalog, e);
        if (Utils.IsThreadAbortException(e))
            SyncAbortThread(map);
        else
            SetRequestException(map, e);
        return 0;
    }

    internal unsafe static bool ArgsFit(Pocket* p, int n)
    {
        if (n < 2)
            return (n == 0) == (p == null);
        return p != null && p->rank == 1 && p->count == n;
    }

    // argument i of n: the whole pocket for one, else the ith item
    internal unsafe static Pocket* ArgPock(sTelsalinInterfaces* sdyalog, Pocket* p, int n, int i)
    {
        if (n == 1)
            return p;
        if (p->type == (int)eltype.PNTR)
            return ((Pocket**)PockData(p))[i];
        Pocket* a = NewPock(sdyalog, (eltype)p->type, 0, 1);
        Buffer.MemoryCopy(PockData(p) + i * eltsize[p->type], PockData(a), eltsize[p->type], eltsize[p->type]);
        return a;
    }

    internal unsafe static int CoercionScore(sTelsalinInterfaces* sdyalog, Pocket* p, Type t)
    {
        Type et = t.IsByRef ? t.GetElementType() : t;
        TypeCode tcode = Type.GetTypeCode(et);
        int s = 0;
        if (IsDelegate(et) != 0)
            return DelegateCoercionScore(p, et, tcode);
        if (RefPock(p) != null)
            s = PntrCoercionScore(sdyalog, p, t, tcode);
        else if (!et.IsArray && p->count == 1)
            switch ((eltype)p->type)
            {
                case eltype.BOOL:
                    s = BoolCoercionScore(p, et, tcode);
                    break;
                case eltype.SINT:
                    s = SintCoercionScore(p, et, tcode);
                    break;
                case eltype.INTG:
                    s = IntgCoercionScore(p, et, tcode);
                    break;
                case eltype.LONG:
                    s = LongCoercionScore(p, et, tcode);
                    break;
                case eltype.DOUB:
                    s = DoubCoercionScore(p, et, tcode);
                    break;
                case eltype.DECF:
                    s = DecfCoercionScore(p, et, tcode);
                    break;
            }
        if (s == 0)
            s = ObjectCoercionScore(sdyalog, p, et, tcode);
        return s;
    }

    // 100 when p converts to its own natural type t, 50 when it converts otherwise
    internal unsafe static int CallCanCoerce(sTelsalinInterfaces* sdyalog, Pocket* p, Type t, TypeCode tcode)
    {
        try
        {
            if (t.IsByRef)
                t = t.GetElementType();
            if (PockToType(sdyalog, p, -1, t) == null)
                return 0;
            object n = PockToObject(sdyalog, p);
            return n != null && n.GetType().Equals(t) ? 100 : 50;
        }
        catch (Exception)
        {
        }
        return 0;
    }

    internal unsafe static int FindMatch(sTelsalinInterfaces* sdyalog, MethodBase[] methods, LOCALP* args, int flags)
    {
        Pocket* p = args == null ? null : *(Pocket**)args;
        int best = -1;
        int bestScore = 0;
        for (int i = 0; i < methods.Length; i++)
        {
            if (methods[i] == null)
                continue;
            ParameterInfo[] pi = methods[i].GetParameters();
            if (!ArgsFit(p, pi.Length))
                continue;
            int total = 1;
            for (int j = 0; j < pi.Length && total != 0; j++)
            {
                int s = CoercionScore(sdyalog, ArgPock(sdyalog, p, pi.Length, j), pi[j].ParameterType);
                total = s == 0 ? 0 : total + s;
            }
            if (total > bestScore)
            {
                best = i;
                bestScore = total;
            }
        }
        return best;
    }

    internal unsafe static object[] CoerceParameters(sTelsalinInterfaces* sdyalog, MethodBase method, LOCALP* args)
    {
        return CoerceParameters(sdyalog, method, args, null);
    }

    // a ByRef argument of a ref/out or array parameter passes its value, and
    // is kept in byrefs to get the value back
    internal unsafe static object[] CoerceParameters(sTelsalinInterfaces* sdyalog, MethodBase method, LOCALP* args, ByRef[] byrefs)
    {
        Pocket* p = args == null ? null : *(Pocket**)args;
        ParameterInfo[] pi = method.GetParameters();
        object[] objs = new object[pi.Length];
        for (int i = 0; i < pi.Length; i++)
        {
            Pocket* a = ArgPock(sdyalog, p, pi.Length, i);
            Type t = pi[i].ParameterType;
            ByRef b = t.IsByRef || t.IsArray ? ByRef.Convert(NSRtoObject(sdyalog, a)) : null;
            if (b != null)
            {
                objs[i] = b.Value;
                if (byrefs != null)
                    byrefs[i] = b;
            }
            else
                objs[i] = PockToType(sdyalog, a, -1, t);
        }
        return objs;
    }

    internal unsafe static object Invoke(sTelsalinInterfaces* sdyalog, MethodBase m, object o, LOCALP* args)
    {
        ByRef[] byrefs = new ByRef[m.GetParameters().Length];
        object[] objs = CoerceParameters(sdyalog, m, args, byrefs);
        object r = m.IsConstructor ? ((ConstructorInfo)m).Invoke(objs) : m.Invoke(o, objs);
        FillByRefs(byrefs, objs);
        return r;
    }

    internal unsafe static void* _Load(sTelsalinInterfaces* sdyalog, void* ass, Char* name, void* type, LOCALP* Args, ThreadMap* map)
    {
        try
        {
            Type t = type != null ? (Type)GetSavedObject(type) : _IsType(ass, name);
            if (t == null)
                throw new TypeLoadException(new string(name));
            if (IsDelegate(t) != 0)
                return SaveObject(CreateDelegate(sdyalog, t, (object[])PockToType(sdyalog, *(Pocket**)Args, -1, typeof(object[]))));
            if (t.IsValueType && (Args == null || *(long*)Args == 0))
                return SaveObject(Activator.CreateInstance(t));
            ConstructorInfo[] cInfo = GetAccessibleConstructors(t);
            int i = FindMatch(sdyalog, cInfo, Args, 0);
            if (i < 0)
                throw new MissingMethodException(t.FullName, ".ctor");
            return SaveObject(Invoke(sdyalog, cInfo[i], null, Args));
        }
        catch (Exception e)
        {
            FailRequest(sdyalog, map, e);
        }
        return null;
    }

    internal unsafe static Pocket* RefToPock(sTelsalinInterfaces* sdyalog, object obj, int idx)
    {
        Pocket* p = NewPock(sdyalog, eltype.NSR, 0, 1);
        ((void**)PockData(p))[0] = SaveObject(obj);
        ((long*)PockData(p))[1] = idx;
        return p;
    }

    // the result goes into the first word of args; a ref seen through an
    // interface has that interface's type in the second
    internal unsafe static int _CallMethod(sTelsalinInterfaces* sdyalog, void* handle, void* methods, LOCALP* args, int baseref, ThreadMap* map)
    {
        try
        {
            object o = GetSavedObject(handle);
            MethodBase[] mb = Array.ConvertAll((MemberInfo[])GetSavedObject(methods), m => m as MethodBase);
            int i = FindMatch(sdyalog, mb, args, 0);
            if (i < 0)
                throw new MissingMethodException(mb[0] == null ? null : mb[0].DeclaringType.FullName, MethodName(methods));
            MethodBase m = mb[i];
            if (baseref != 0)
                m = o.GetType().GetMethod("$BASE" + m.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    null, Array.ConvertAll(m.GetParameters(), pi => pi.ParameterType), null) ?? m;
            object r = Invoke(sdyalog, m, o, args);
            MethodInfo mi = m as MethodInfo;
            *(long*)args = 0;
            if (mi != null && !Utils.IsVoid(mi.ReturnType))
            {
                if (should_save_object(r, mi, ((void**)args) + 1))
                    *(Pocket**)args = RefToPock(sdyalog, r, 0);
                else
                    *(Pocket**)args = ObjectToPock(sdyalog, r);
            }
        }
        catch (Exception e)
        {
            return FailRequest(sdyalog, map, e);
        }
        return 0;
    }

    internal unsafe static int _FindMethodMatch(sTelsalinInterfaces* sdyalog, tagNET_FROM_APL* from_apl)
    {
        MethodBase[] mb = Array.ConvertAll((MemberInfo[])GetSavedObject(from_apl->methods), m => m as MethodBase);
        from_apl->match = FindMatch(sdyalog, mb, from_apl->args, 0);
        return from_apl->match >= 0 ? 1 : 0;
    }

    internal unsafe static void* _GetConstructors(void* type, int* flags)
    {
        ConstructorInfo[] cInfo = GetAccessibleConstructors((Type)GetSavedObject(type));
        *flags = 0;
        for (int i = 0; i < cInfo.Length; i++)
        {
            *flags |= 32;
            if (cInfo[i].GetParameters().Length != 0)
                *flags |= 4;
        }
        return SaveObject(cInfo);
    }

    // runs the BaseConstructor that an exported class defines for its base class
    internal unsafe static int _CallBaseConstructor(sTelsalinInterfaces* sdyalog, void* handle, void* type, Pocket** args)
    {
        try
        {
            object o = GetSavedObject(handle);
            MethodInfo[] ms = FindMethods(GetSavedType(o, type), BindingFlags.Instance | BindingFlags.NonPublic, "BaseConstructor");
            int i = FindMatch(sdyalog, ms, (LOCALP*)args, 0);
            if (i < 0)
                throw new MissingMethodException(o.GetType().FullName, "BaseConstructor");
            Invoke(sdyalog, ms[i], o, (LOCALP*)args);
        }
        catch (Exception e)
        {
            return ReturnException(sdyalog, e);
        }
        return 0;
    }

    internal unsafe static Pocket* _GetNthStackSection(sTelsalinInterfaces* sdyalog, int n)
    {
        string[] lines = GenerateStack();
        return n < lines.Length ? StringToPock(sdyalog, lines[n]) : null;
    }

    // the directory that holds the runtime's versioned framework directories
    internal static DirectoryInfo GetNetInstallDir(int is64bit)
    {
        DirectoryInfo d = new DirectoryInfo(Utils.NetInstallDir()).Parent;
        if (is64bit != 0 && d.Name == "Framework")
            d = new DirectoryInfo(d.FullName + "64");
        return d;
    }

    // ---- properties and fields ----

    // the property whose index parameters the arguments fit best
    internal unsafe static PropertyInfo FindProperty(sTelsalinInterfaces* sdyalog, void* method, LOCALP* index)
    {
        PropertyInfo[] props = Array.ConvertAll((MemberInfo[])GetSavedObject(method), m => m as PropertyInfo);
        int i = FindMatch(sdyalog, Array.ConvertAll(props, pi => pi == null ? null : (MethodBase)pi.GetGetMethod(true)), index, 0);
        if (i < 0)
            throw new MissingMemberException(props[0].DeclaringType.FullName, props[0].Name);
        return props[i];
    }

    internal unsafe static object[] IndexArgs(sTelsalinInterfaces* sdyalog, PropertyInfo pi, LOCALP* index)
    {
        return pi.GetIndexParameters().Length == 0 ? null : CoerceParameters(sdyalog, pi.GetGetMethod(true), index);
    }

    // args: the index in, the value out
    internal unsafe static int _GetProperty(sTelsalinInterfaces* sdyalog, void* handle, void* method, LOCALP* args, ThreadMap* map)
    {
        try
        {
            PropertyInfo pi = FindProperty(sdyalog, method, args);
            object v = pi.GetValue(GetSavedObject(handle), IndexArgs(sdyalog, pi, args));
            *(Pocket**)args = ObjectToPock(sdyalog, v);
        }
        catch (Exception e)
        {
            return FailRequest(sdyalog, map, e);
        }
        return 0;
    }

    // args[0]: the value; args[1]: the index when indexable
    internal unsafe static int _SetProperty(sTelsalinInterfaces* sdyalog, void* handle, void* method, LOCALP* args, ThreadMap* map, int indexable)
    {
        try
        {
            LOCALP* index = indexable != 0 ? args + 1 : null;
            PropertyInfo pi = FindProperty(sdyalog, method, index);
            object v = PockToType(sdyalog, *(long*)args, -1, pi.PropertyType);
            pi.SetValue(GetSavedObject(handle), v, IndexArgs(sdyalog, pi, index));
        }
        catch (Exception e)
        {
            return FailRequest(sdyalog, map, e);
        }
        return 0;
    }

    internal unsafe static int _GetField(sTelsalinInterfaces* sdyalog, void* handle, void* method, LOCALP* args, ThreadMap* map)
    {
        try
        {
            FieldInfo fi = (FieldInfo)((MemberInfo[])GetSavedObject(method))[0];
            *(Pocket**)args = ObjectToPock(sdyalog, fi.GetValue(GetSavedObject(handle)));
        }
        catch (Exception e)
        {
            return FailRequest(sdyalog, map, e);
        }
        return 0;
    }

    internal unsafe static int _FindPropMatch(sTelsalinInterfaces* sdyalog, tagNET_FROM_APL* from_apl)
    {
        try
        {
            MemberInfo[] props = (MemberInfo[])GetSavedObject(from_apl->methods);
            from_apl->match = Array.IndexOf(props, FindProperty(sdyalog, from_apl->methods, from_apl->args));
        }
        catch (Exception)
        {
            from_apl->match = -1;
        }
        return from_apl->match >= 0 ? 1 : 0;
    }

    // ---- operators, casts and sorting ----

    // the interpreter's primitive (its character) to the .NET operator
    internal static string OperatorName(int fn, int dyadic)
    {
        switch (fn)
        {
            case '+':
                return dyadic != 0 ? "op_Addition" : "op_UnaryPlus";
            case '-':
                return dyadic != 0 ? "op_Subtraction" : "op_UnaryNegation";
            case '\u00d7':
                return "op_Multiply";
            case '\u00f7':
                return "op_Division";
            case '|':
                return "op_Modulus";
            case '=':
                return "op_Equality";
            case '\u2260':
                return "op_Inequality";
            case '<':
                return "op_LessThan";
            case '\u2264':
                return "op_LessThanOrEqual";
            case '>':
                return "op_GreaterThan";
            case '\u2265':
                return "op_GreaterThanOrEqual";
            case '\u2227':
                return "op_BitwiseAnd";
            case '\u2228':
                return "op_BitwiseOr";
            case '~':
                return "op_LogicalNot";
        }
        return null;
    }

    // a saved object, or else the interpreter's value in the pocket
    internal unsafe static object Operand(sTelsalinInterfaces* sdyalog, void* h, LOCALP* args)
    {
        return h != null ? GetSavedObject(h) : PockToObject(sdyalog, *(long*)args);
    }

    // the static method name of either operand's type that takes operands; the
    // interpreter's value p (operand at, if any) fits a parameter it converts to,
    // and stands converted in operands
    internal unsafe static MethodInfo FindOperatorMethod(sTelsalinInterfaces* sdyalog, string name, object[] operands, Pocket* p, int at)
    {
        foreach (object o in operands)
            if (o != null)
                foreach (MethodInfo m in FindMethods(o.GetType(), BindingFlags.Static | BindingFlags.Public, name))
                {
                    ParameterInfo[] pi = m.GetParameters();
                    object[] args = (object[])operands.Clone();
                    int i = 0;
                    for (; i < pi.Length && i < args.Length; i++)
                    {
                        Type t = pi[i].ParameterType;
                        if (i == at && CallCanCoerce(sdyalog, p, t, Type.GetTypeCode(t)) != 0)
                            args[i] = PockToType(sdyalog, p, -1, t);
                        if (!t.IsInstanceOfType(args[i]))
                            break;
                    }
                    if (i == operands.Length && i == pi.Length)
                    {
                        args.CopyTo(operands, 0);
                        return m;
                    }
                }
        return null;
    }

    // runs the operator name on two saved objects (or one, and the value in args)
    internal unsafe static object RunOperatorMethod(sTelsalinInterfaces* sdyalog, LOCALP* args, void* hl, void* hr, Char* name, int fn)
    {
        object[] operands = new object[] { Operand(sdyalog, hl, args), Operand(sdyalog, hr, args) };
        int at = hl == null ? 0 : hr == null ? 1 : -1;
        MethodInfo m = FindOperatorMethod(sdyalog, new string(name), operands, at < 0 ? null : *(Pocket**)args, at);
        return m == null ? null : m.Invoke(null, operands);
    }

    internal unsafe static int _RunOperator(sTelsalinInterfaces* sdyalog, LOCALP* args, void* hl, void* hr, LOCALP* res, int fn)
    {
        if ((fn == '+' || fn == '\u2228') && AddEnum(sdyalog, args, hl, hr, res) != 0)
            return 0;
        string name = OperatorName(fn, 1);
        if (name == null)
            return 11;
        fixed (Char* n = name)
        {
            if (fn == '=' || fn == '\u2260' || fn == '<' || fn == '\u2264' || fn == '>' || fn == '\u2265')
                return RunBoolOperator(sdyalog, args, hl, hr, res, n, fn);
            return RunBinaryOperator(sdyalog, args, hl, hr, res, n, fn);
        }
    }

    // the result replaces the argument in args
    internal unsafe static int _RunmOperator(sTelsalinInterfaces* sdyalog, LOCALP* args, void* hr, int fn)
    {
        try
        {
            object[] operand = new object[] { GetSavedObject(hr) };
            string name = OperatorName(fn, 0);
            MethodInfo m = name == null ? null : FindOperatorMethod(sdyalog, name, operand, null, -1);
            if (m == null)
                return 11;
            *(Pocket**)args = ObjectToPock(sdyalog, m.Invoke(null, operand));
        }
        catch (Exception e)
        {
            return ReturnException(sdyalog, e);
        }
        return 0;
    }

    // casts the object (or the value in args) to type, or to the TypeCode code
    internal unsafe static void* _Cast(sTelsalinInterfaces* sdyalog, int code, void* type, void* handle, LOCALP* args)
    {
        try
        {
            object[] v = new object[] { Operand(sdyalog, handle, args) };
            Type t = type != null ? (Type)GetSavedObject(type) : Type.GetType("System." + (TypeCode)code);
            if (t.IsInstanceOfType(v[0]))
                return SaveObject(v[0]);
            if (v[0] != null)
                foreach (MethodInfo[] ms in new MethodInfo[][] { GetOpExplicits(v[0].GetType(), t), GetOpExplicits(t, t), GetOpImplicits(t) })
                    foreach (MethodInfo m in ms)
                        if (m.GetParameters()[0].ParameterType.IsInstanceOfType(v[0]))
                            return SaveObject(m.Invoke(null, v));
            return SaveObject(t.IsEnum ? Enum.ToObject(t, v[0]) : Convert.ChangeType(v[0], t));
        }
        catch (Exception e)
        {
            ReturnException(sdyalog, e);
        }
        return null;
    }

    // orders the handles by the objects' op_LessThan and op_GreaterThan
    internal unsafe static int _SortRefArray(sTelsalinInterfaces* sdyalog, void** handles, UInt64 len, int up)
    {
        if (len < 2)
            return 0;
        try
        {
            object[] refs = new object[len];
            object[] idx = new object[len];
            void*[] old = new void*[len];
            for (int i = 0; i < (int)len; i++)
            {
                old[i] = handles[i];
                refs[i] = GetSavedObject(handles[i]);
                idx[i] = i;
            }
            object[] pair = new object[] { refs[0], refs[0] };
            MethodInfo lt = FindOperatorMethod(sdyalog, "op_LessThan", pair, null, -1);
            MethodInfo gt = FindOperatorMethod(sdyalog, "op_GreaterThan", pair, null, -1);
            if (lt == null || gt == null)
                return 11;
            RefComparer order = new RefComparer(refs, lt, gt);
            // equal items keep their order, up or down
            Array.Sort(idx, (x, y) =>
            {
                int c = up != 0 ? order.Compare(x, y) : order.Compare(y, x);
                return c != 0 ? c : (int)x - (int)y;
            });
            for (int i = 0; i < (int)len; i++)
                handles[i] = old[(int)idx[i]];
        }
        catch (Exception e)
        {
            return ReturnException(sdyalog, e);
        }
        return 0;
    }

    // ---- assemblies and reflection ----

    // loads the file; a failure's reason goes into ebuf
    internal unsafe static int _LoadAssembly(sTelsalinInterfaces* sdyalog, Char* file, int read, Char* ebuf, UInt64 elen)
    {
        try
        {
            Assembly a = Assembly.LoadFrom(new string(file));
            if (read != 0)
                ReadAssembly(sdyalog, a);
        }
        catch (Exception e)
        {
            StringToBuf(e.Message, ebuf, (int)elen);
            return 0;
        }
        return 1;
    }

    // classes: 1 fields, 2 properties, 4 methods, 8 events, 16 nested types, 32 constructors
    internal unsafe static Pocket* _GetMembers(sTelsalinInterfaces* sdyalog, Type t, int classes, BindingFlags flags)
    {
        MemberTypes[] kinds = { MemberTypes.Field, MemberTypes.Property, MemberTypes.Method, MemberTypes.Event, MemberTypes.NestedType, MemberTypes.Constructor };
        ArrayList names = new ArrayList();
        foreach (MemberInfo mi in BinUnwanteds(t.GetMembers(flags)))
            for (int i = 0; i < kinds.Length; i++)
                if ((classes & (1 << i)) != 0 && mi.MemberType == kinds[i] && !names.Contains(mi.Name))
                    names.Add(mi.Name);
        return ObjectToPock(sdyalog, names.ToArray(typeof(string)));
    }

    // the saved members' descriptions (the first, or all when full), else the type's name
    internal unsafe static int _GetDesc(void* handle, void* type, Char* cp, int len, int full)
    {
        object o = GetSavedObject(handle);
        MemberInfo[] mi = o as MemberInfo[];
        string s;
        if (mi == null)
            s = GetSavedType(o, type).FullName;
        else if (full == 0)
            s = mi[0].ToString();
        else
            s = String.Join(Environment.NewLine, Array.ConvertAll(mi, m => m.ToString()));
        return StringToBuf(s, cp, len);
    }

    // the names of the base classes, then of the interfaces
    internal unsafe static int _GetClassTree(sTelsalinInterfaces* sdyalog, void* handle, void* type, LOCALP* rslt)
    {
        Type t = GetSavedType(GetSavedObject(handle), type);
        ArrayList names = new ArrayList();
        for (Type b = t; b != null; b = b.BaseType)
            names.Add(b.FullName);
        foreach (Type i in t.GetInterfaces())
            names.Add(i.FullName);
        *(Pocket**)rslt = ObjectToPock(sdyalog, names.ToArray(typeof(string)));
        return names.Count;
    }

    // ---- calls into the interpreter: delegates and events ----

    internal unsafe static object SyncCall(sTelsalinInterfaces* sdyalog, int target, int cls, long thunks, string Name, string PropName, object args, Type RsltType)
    {
        if (System.Threading.Thread.CurrentThread.ManagedThreadId != interpreter_thread)
            return OnInterpreterThread(sdyalog, () => SyncCall(sdyalog, target, cls, thunks, Name, PropName, args, RsltType));
        Pocket* rslt = null;
        Pocket* a = args == null ? null : ObjectToPock(sdyalog, args);
        int rc;
        fixed (Char* n = Name, pn = PropName)
            rc = ((delegate* unmanaged[Cdecl]<long, int, int, Char*, Char*, Pocket*, Pocket**, int>)HostFn(sdyalog->sync, 0))(thunks, target, cls, n, pn, a, &rslt);
        if (rc != 0)
            throw new TelsalinException(rc, rslt == null ? Name : PockToString(rslt), null, Name);
        return RsltType == null || Utils.IsVoid(RsltType) ? null : PockToType(sdyalog, rslt, -1, RsltType);
    }

    // a triggered field: its getter (Value null) or setter, run as the interpreter function of its name
    internal unsafe static object SyncAccessField(sTelsalinInterfaces* sdyalog, int idx, int cls, long thunks, string FieldName, object Value, Type FieldType)
    {
        return SyncCall(sdyalog, idx, cls, thunks, FieldName, FieldName, Value, Value == null ? FieldType : null);
    }

    internal unsafe static int SyncUnloadDomain(sTelsalinInterfaces* sdyalog, long thunks, Char* dom, Char* ass)
    {
        ((delegate* unmanaged[Cdecl]<long, Char*, Char*, void>)HostFn(sdyalog->sync, 5))(thunks, dom, ass);
        return 1;
    }

    // a delegate of type t whose Invoke runs the interpreter function fn
    internal unsafe static Delegate CreateNamedDelegate(sTelsalinInterfaces* sdyalog, int os, int member, Type t, string fn)
    {
        MethodInfo invoke = t.GetMethod("Invoke");
        Type dt = CreateDelegateType("TelsalinDelegate" + t.TypeHandle.Value, fn, invoke);
        object target = Activator.CreateInstance(dt, (IntPtr)sdyalog, (IntPtr)thunks, os, member, fn);
        return Delegate.CreateDelegate(t, target, dt.GetMethod("Invoke", BindingFlags.Instance | BindingFlags.NonPublic));
    }

    // hooks fn to the event (none: unhooks it); d keeps what is hooked
    internal unsafe static int AddEventHandler(sTelsalinInterfaces* sdyalog, Type t, object o, int idx, Hashtable d, int inst, int cls, string eventname, string fn)
    {
        EventInfo ei = t.GetEvent(eventname);
        if (ei == null)
            return 0;
        if (d.ContainsKey(eventname))
        {
            ei.RemoveEventHandler(o, (Delegate)d[eventname]);
            d.Remove(eventname);
        }
        if (fn != null)
        {
            Delegate del = CreateNamedDelegate(sdyalog, cls, inst, ei.EventHandlerType, fn);
            ei.AddEventHandler(o, del);
            d[eventname] = del;
        }
        return 1;
    }

    // what the event's subscribers are: the event's field
    internal static Delegate EventDelegate(object o, string name)
    {
        for (Type t = o.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo fi = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (fi != null)
                return fi.GetValue(o) as Delegate;
        }
        return null;
    }

    // the arguments for the event's Invoke, and that Invoke
    internal unsafe static int _GetEventArgs(sTelsalinInterfaces* sdyalog, void* handle, Char* name, LOCALP* args, void** iargs, void** imethod)
    {
        try
        {
            EventInfo ei = GetSavedObject(handle).GetType().GetEvent(new string(name));
            MethodInfo m = ei.EventHandlerType.GetMethod("Invoke");
            *iargs = SaveObject(CoerceParameters(sdyalog, m, args));
            *imethod = SaveObject(m);
        }
        catch (Exception e)
        {
            return ReturnException(sdyalog, e);
        }
        return 0;
    }

    internal unsafe static int _RaiseEvent(sTelsalinInterfaces* sdyalog, void* handle, Char* name, LOCALP* args)
    {
        void* iargs;
        void* imethod;
        void* irslt;
        Delegate d = EventDelegate(GetSavedObject(handle), new string(name));
        if (d == null)
            return 0;
        int rc = _GetEventArgs(sdyalog, handle, name, args, &iargs, &imethod);
        if (rc != 0)
            return rc;
        void* hd = SaveObject(d);
        rc = CallEvent(sdyalog, hd, iargs, imethod, &irslt);
        DeleteSavedObject(hd);
        DeleteSavedObject(irslt);
        return rc;
    }

    // ---- decimals ----

    internal static double decf_to_double(apldecf128 x)
    {
        return Dec128.ToDouble(new Dec128(x));
    }

    internal static apldecf128 decf_from_int32(int i)
    {
        return new Dec128(i).ToDecf();
    }

    internal static apldecf128 DecfFromObject(object o)
    {
        if (o is Dec128)
            return ((Dec128)o).ToDecf();
        return Dec128.Parse(((decimal)o).ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture).ToDecf();
    }

    // ---- controls and data tables ----

    internal unsafe static int _NetControlGetIUnknown(sTelsalinInterfaces* sdyalog, void* handle, IUnknown** ptr)
    {
        try
        {
            *ptr = (IUnknown*)Marshal.GetIUnknownForObject(GetSavedObject(handle));
        }
        catch (Exception e)
        {
            *ptr = null;
            _DisplayException(sdyalog, e, 0);
            return 0;
        }
        return 1;
    }

    // data: the rows as a matrix; flags: a Boolean matrix, 1 where a cell is null
    internal unsafe static int _GetDataTableContents(sTelsalinInterfaces* sdyalog, void* handle, LOCALP* data, LOCALP* flags)
    {
        System.Data.DataTable dt = (System.Data.DataTable)GetSavedObject(handle);
        object[,] m = new object[dt.Rows.Count, dt.Columns.Count];
        bool[,] nulls = new bool[dt.Rows.Count, dt.Columns.Count];
        for (int r = 0; r < dt.Rows.Count; r++)
            for (int c = 0; c < dt.Columns.Count; c++)
            {
                nulls[r, c] = dt.Rows[r].IsNull(c);
                m[r, c] = nulls[r, c] ? null : dt.Rows[r][c];
            }
        *(Pocket**)data = ObjectToPock(sdyalog, m);
        if (flags != null)
            *(Pocket**)flags = ObjectToPock(sdyalog, nulls);
        return dt.Rows.Count;
    }

    // replaces the rows with the matrix in data, each column converted to its type
    internal unsafe static int _SetDataTableContents(sTelsalinInterfaces* sdyalog, void* handle, LOCALP* data, LOCALP* flags)
    {
        try
        {
            System.Data.DataTable dt = (System.Data.DataTable)GetSavedObject(handle);
            Pocket* p = *(Pocket**)data;
            Pocket* f = flags == null ? null : *(Pocket**)flags;
            int cols = dt.Columns.Count;
            long n = p->count;
            dt.Rows.Clear();
            for (int r = 0; r < n / cols; r++)
            {
                object[] row = new object[cols];
                for (int c = 0; c < cols; c++)
                {
                    int i = r * cols + c;
                    bool isnull = f != null && PockData(f)[i] != 0;
                    row[c] = isnull ? DBNull.Value : PockToType(sdyalog, ArgPock(sdyalog, p, (int)n, i), -1, dt.Columns[c].DataType);
                }
                dt.Rows.Add(row);
            }
        }
        catch (Exception e)
        {
            return ReturnException(sdyalog, e);
        }
        return 0;
    }

    // ---- threads ----

    // a request handed to the interpreter's thread, and its answer
    internal class SyncRequest
    {
        public Func<object> work;
        public object result;
        public Exception error;
        public System.Threading.ManualResetEvent done = new System.Threading.ManualResetEvent(false);
    }

    // posts work to the interpreter's thread and waits until it has run there
    internal unsafe static object OnInterpreterThread(sTelsalinInterfaces* sdyalog, Func<object> work)
    {
        SyncRequest r = new SyncRequest();
        r.work = work;
        ((delegate* unmanaged[Cdecl]<void*, void>)HostFn(sdyalog->sync, 1))(SaveObject(r));
        r.done.WaitOne();
        r.done.Close();
        if (r.error != null)
            throw r.error;
        return r.result;
    }

    internal unsafe static int RunSyncRequest(void* s)
    {
        SyncRequest r = DeleteSavedObject(s) as SyncRequest;
        if (r == null)
            return 0;
        try
        {
            r.result = r.work();
        }
        catch (Exception e)
        {
            r.error = e;
        }
        r.done.Set();
        return 1;
    }

    internal unsafe static int _CreateNetThread(sTelsalinInterfaces* sdyalog, void* map)
    {
        ThreadSync ts = new ThreadSync();
        ts._sdyalog = sdyalog;
        ts._map = (ThreadMap*)map;
        ts._thread = new System.Threading.Thread(ts.StartSync);
        ts._map->sync = SaveObject(ts);
        ts._thread.Start();
        return 1;
    }

    internal unsafe static int _AbortNetThread(void* map)
    {
        ThreadSync ts = GetSavedObject(((ThreadMap*)map)->sync) as ThreadSync;
        if (ts == null)
            return 0;
        ts._thread.Abort();
        ts._thread.Join();
        return 1;
    }

    internal unsafe static void SyncAbortThread(ThreadMap* map)
    {
        map->aborted = 1;
    }

    internal unsafe static void SetRequestException(ThreadMap* map, Exception e)
    {
        map->exception = SaveObject(e);
    }
}
