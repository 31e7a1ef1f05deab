/*
 * Keeps its own process-heap copy of a host interface block and, for an assembly, calls a host
 * function once per exported type, passing the assembly's simple name and the type's full name as
 * pinned UTF-16 strings; Module1.HostFn supplies the function from the block's meta member and
 * index 0. Dispose frees the copy.
 */
using System;
using System.Reflection;
using Telsalin;

class MetadataReader : IDisposable
{
	public unsafe sTelsalinInterfaces *sdyalog;

	unsafe void ReleaseInterfaces()
	{
		if (sdyalog != null)
		{
			Module1.HeapFree(Module1.GetProcessHeap(), 0, sdyalog);
			sdyalog = null;
		}
	}	
	public string GetAssemblyName (Assembly Ass)
	{
		string a;
		AssemblyName ann = Ass.GetName(false);
		a = ann.Name;
		if (a == null)
			a = ann.ToString();
		return (a);
	}

	protected virtual unsafe void Dispose (bool disposing)
	{
		if (disposing != false)
		{
			if (sdyalog != null)
			{
				Module1.HeapFree(Module1.GetProcessHeap(), 0, sdyalog);
				sdyalog = null;
			}
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	public unsafe MetadataReader(sTelsalinInterfaces* _sdyalog)
	{
		// The caller's block is copied, so its pointer need not outlive this reader.
		sdyalog = (sTelsalinInterfaces*)Module1.HeapAlloc(Module1.GetProcessHeap(), 0, (ulong)sizeof(sTelsalinInterfaces));
		*sdyalog = *_sdyalog;
	}

	// hands the assembly's public types to the host's metadata interface
	public unsafe int ReadAssembly(Assembly Ass)
	{
		int n = 0;
		Type[] types;
		try
		{
			types = Ass.GetExportedTypes();
		}
		catch (Exception)
		{
			return 0;
		}
		fixed (char* a = GetAssemblyName(Ass))
			foreach (Type t in types)
				fixed (char* name = t.FullName)
				{
					((delegate* unmanaged[Cdecl]<char*, char*, int>)Module1.HostFn(sdyalog->meta, 0))(a, name);
					++n;
				}
		return n;
	}
}
