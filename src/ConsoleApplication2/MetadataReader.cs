using System;
using System.Reflection;
using Telsalin;

class MetadataReader : IDisposable
{
	public unsafe sTelsalinInterfaces *sdyalog;

	unsafe void ReleaseInterfaces()
	{
		if (sdyalog != null)
			Module1.HeapFree(Module1.GetProcessHeap(), 0, sdyalog);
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
				Module1.HeapFree(Module1.GetProcessHeap(), 0, sdyalog);
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	public unsafe MetadataReader(sTelsalinInterfaces* _sdyalog)
	{
		throw new NotImplementedException();
	}

	public int ReadAssembly(Assembly Ass)
	{
		throw new NotImplementedException();
	}
}
