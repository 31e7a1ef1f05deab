/*
 * Bridges .NET classes to a Telsalin interpreter. A ToTelsalin instance attaches to the
 * interpreter's interface block and thunk table, has the interpreter load a workspace embedded as
 * an assembly attribute, and then sends calls, field reads and writes, and instance creation
 * through Module1 using the class index that the load returned. The attribute classes carry the
 * embedded workspace bytes, serialized initial field values, a source file, a debug level and an
 * isolation level. Load must run before Call is used, because only Load or the pointer constructor
 * sets idx_class.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Reflection;
using System.Reflection.Emit;
using System.IO;
using System.Configuration;
using System.Runtime.Serialization.Formatters.Binary;
using System.CodeDom.Compiler;
using Microsoft.CSharp;

  internal class TelsalinErrorException : Exception
  {
    public TelsalinErrorException(string msg)
      :base(msg)
		{
		}
	}

  public class TelsalinInitFieldException : Exception
  {
    public TelsalinInitFieldException(string msg, Exception e)
      :base(msg, e)
		{
		}
	}

  public class TelsalinLoadException : Exception
  {
    /// <summary>
    /// new string copies the characters up to the first null, so the exception keeps no reference
    /// to msg.
    /// </summary>
    public unsafe TelsalinLoadException(char* msg)
      :base(new string(msg))
		{
		}
	}

  public class TelsalinCreateInstanceException : Exception
  {
    public TelsalinCreateInstanceException(string msg)
      :base(msg)
		{
		}
	}

  /// <summary>
  /// Holds the workspace bytes at assembly level; GetWorkspace reads this attribute and passes _ws
  /// to Load.
  /// </summary>
  public class BinaryAttribute: Attribute
  {
    public Byte[] _ws;
    public BinaryAttribute (Byte[] ws)
      {
        _ws = ws;
      }
  }

  /// <summary>
  /// The Initialize...Field methods deserialize _bytes with BinaryFormatter and assign the result
  /// to the marked field.
  /// </summary>
  public class InitialFieldValue: Attribute
  {
    public Byte[] _bytes;
    public InitialFieldValue (Byte[] bytes)
      {
        _bytes = bytes;
      }
  }

  public class TelsalinSourceFileAttribute: Attribute
  {
    public string file;
    public TelsalinSourceFileAttribute (string _file)
      {
		file = _file;
      }
  }

  public class TelsalinDebugAttribute: Attribute
  {
    public int debug;
    public TelsalinDebugAttribute (int _debug)
      {
		debug = _debug;
      }
  }

  public class TelsalinIsolationAttribute: Attribute
  {
    public tagISOLATION isolation;
    public TelsalinIsolationAttribute (int _isolation)
      {
		// The int is cast straight to the enum, so a value outside its members is kept unchanged
		// and still takes part in GetIsolationSetting's comparison.
		isolation = (tagISOLATION) _isolation;
      }
  }

  public partial class ToTelsalin : IDisposable
  {
    /// <summary>
    /// Every Module1 call receives this block. It is set from Module1.interpreter or from the
    /// pointer constructor, and Dispose does not free it.
    /// </summary>
    protected unsafe sTelsalinInterfaces *sdyalog;
    /// <summary>
    /// ReleaseOwnInterfaces and Dispose free this block with HeapFree and then null it, so a second
    /// release skips it.
    /// </summary>
    protected unsafe sTelsalinInterfaces *my_sdyalog;
	/// <summary>
	/// Stays 0 until Load or the pointer constructor sets it. Call uses it both as the class and as
	/// the default target.
	/// </summary>
	int idx_class;
	int debug;
	ToTelsalinDelegates delegates;
  string _AssemblyName;
  tagISOLATION _isolation;
  IntPtr _ptrs;
    unsafe void ReleaseOwnInterfaces()
    {
      if (my_sdyalog != null)
        {
          Module1.HeapFree(Module1.GetProcessHeap(), 0, my_sdyalog);
          my_sdyalog = null;
        }
    }

    static ToTelsalin ()
    {
    }

	/// <summary>
	/// _ToTelsalin registers this as the DomainUnload handler. It converts the domain's friendly
	/// name and the assembly name to unmanaged strings, passes them to SyncUnloadDomain and frees
	/// both afterwards.
	/// </summary>
	public unsafe void unload_domain(System.Object sender,
							  System.EventArgs e)
	{
		char * ass;
		char * dom;
		ass = Module1.StringToHGlobal(_AssemblyName);
		dom = Module1.StringToHGlobal(System.AppDomain.CurrentDomain.FriendlyName);
		Module1.SyncUnloadDomain(sdyalog, delegates.GetThunks(), dom, ass);
		Module1.FreeHGlobal(ass);
		Module1.FreeHGlobal(dom);
	}

	public void unload_process(System.Object sender,
							  System.EventArgs e)
	{
	}

	/// <summary>
	/// Copies s_src to s_dst, opens the copy, loads it with LoadLibraryW and closes the file handle
	/// only after that load. It frees both name buffers and returns the library handle.
	/// </summary>
	public static unsafe HINSTANCE__* MakeTempCopy(string s_src, string s_dst)
	{
		char * dst;
		char * src;
		dst = Module1.StringToHGlobal(s_dst);
		src = Module1.StringToHGlobal(s_src);
		Module1.CopyFileW (src, dst, 0);
		void * h_file = Module1.CreateFileW(dst, 0x100, 1, null, 3, 0x04000000, null);
		HINSTANCE__* h = Module1.LoadLibraryW(dst);
		Module1.CloseHandle(h_file);
		Module1.FreeHGlobal(dst);
		Module1.FreeHGlobal(src);
		return h;
	}

	public static string GetSourceFileAttribute (Assembly ass)
	{
		object [] atts;
		Type ta = typeof(TelsalinSourceFileAttribute);
		atts = ass.GetCustomAttributes(ta, false);
		// The file is returned only when there is exactly one such attribute; no match gives null.
		if (atts.Length == 1)
		{
			TelsalinSourceFileAttribute osfa = atts[0] as TelsalinSourceFileAttribute;
			return (osfa.file);
		}
		else
			return null;
	}

	public static tagISOLATION GetIsolationAttribute (Assembly ass)
	{
		object [] atts;
		Type ta = typeof(TelsalinIsolationAttribute);
		atts = ass.GetCustomAttributes(ta, false);
		// Zero attributes, or more than one, give none.
		if (atts.Length == 1)
		{
			TelsalinIsolationAttribute oia = atts[0] as TelsalinIsolationAttribute;
			return (oia.isolation);
		}
		else
			return tagISOLATION.none;
	}

	public static unsafe void DeleteOld(string path)
	{
		// Each matching name is handed to DeleteFileW as an unmanaged string that is freed right
		// after.
		string[] fn = System.IO.Directory.GetFiles(path, "*_ad_*telsalin120*");
		for (int i = 0; i < fn.Length; i++)
		{
			char * f = Module1.StringToHGlobal(fn[i]);
			Module1.DeleteFileW (f);
			Module1.FreeHGlobal(f);
		}
	}
    
	/// <summary>
	/// Takes the larger enum value of the config setting and the assembly attribute, so neither
	/// source can lower the other. Example: the config says TelsalinIsolationProcess, giving none,
	/// and the attribute says assembly, so the result is assembly.
	/// </summary>
	public static tagISOLATION GetIsolationSetting (Assembly ass)
	{
		tagISOLATION o;
		String m = ConfigurationSettings.AppSettings["TelsalinIsolationMode"];
		o = tagISOLATION.none;
		// The comparisons ignore case. A missing key gives null, which matches none of the three,
		// so o stays none.
		if (String.Compare(m, "TelsalinIsolationAssembly", true) == 0)
			o = tagISOLATION.assembly;
		else if (String.Compare(m, "TelsalinIsolationApplication", true) == 0)
			o = tagISOLATION.application;
		else if (String.Compare(m, "TelsalinIsolationProcess", true) == 0)
			o = tagISOLATION.none;
		tagISOLATION a = GetIsolationAttribute(ass);
		tagISOLATION r = a > o ? a : o;
		return (r);
	}
	/// <summary>
	/// Attaches to a raw interface block and thunk table with a known class index. It neither loads
	/// a workspace nor hooks DomainUnload.
	/// </summary>
	public unsafe ToTelsalin(IntPtr sd, IntPtr ptrs, int _idx_class, int dbg)
	{
		idx_class = _idx_class;
		_ptrs = ptrs;
		debug= dbg;
		sdyalog = (sTelsalinInterfaces *)sd;
		delegates = new ToTelsalinDelegates((long)ptrs);
	}

	public ToTelsalin(Assembly ass, string name, int dbg, Type t, string cctor, string init)
	{
		// init runs before cctor, and both run only when the load produced a nonzero class index;
		// a null name skips that call.
		if (_ToTelsalin(ass, name, dbg, t) != 0)
		{
		    if (init != null)
			    Call(init, null, idx_class, null, null);
		    if (cctor != null)
			    Call(cctor, null, idx_class, null, null);
		}
	}
	public ToTelsalin(Assembly ass, string name, int dbg, Type t)
	{
		_ToTelsalin(ass, name, dbg, t);
	}

	/// <summary>
	/// A target of 0 means the class itself, so idx_class is sent twice. Example: with idx_class 7,
	/// target 0 sends 7 as the target and 7 as the class, while target 12 sends 12 and 7.
	/// </summary>
	public unsafe object Call(string Name, string PropName, int target, object args, Type RsltType)
	{
		int t;
		if (target == 0)
			t = idx_class;
		else
			t = target;
		return (Module1.SyncCall(sdyalog, t, idx_class, delegates.GetThunks(), Name, PropName, args, RsltType));
	}


	public void GetWorkspace (Assembly ass, Type type, string name, string WS)
	{
		object [] atts;
		Type ta = typeof(BinaryAttribute);
		atts = ass.GetCustomAttributes(ta, false);
		// The workspace is loaded only when the assembly has exactly one BinaryAttribute;
		// otherwise idx_class keeps its value.
		if (atts.Length == 1)
		{
			BinaryAttribute ba = atts[0] as BinaryAttribute;
			Load(ba._ws, ass, type, name, WS);
		}
	}

	public void InitializeInstanceField(object obj, Type t, string fname)
	{
		object [] atts;
		FieldInfo f;
		Type ta = typeof(InitialFieldValue);
		// Only fields declared on t itself are found. An unknown name leaves f null, and that
		// failure, like a failure in Deserialize or SetValue, comes out wrapped with the field's
		// name.
		try
		{
			
			f = t.GetField(fname, BindingFlags.Public |
                                BindingFlags.NonPublic |
                                BindingFlags.Instance |
                                BindingFlags.DeclaredOnly);
			atts = f.GetCustomAttributes(ta, false);
			if (atts.Length == 1)
			{
				InitialFieldValue ifv = atts[0] as InitialFieldValue;
				Byte[] b = ifv._bytes;
				BinaryFormatter bf = new BinaryFormatter();
				MemoryStream ms = new MemoryStream(b);
				Object o = bf.Deserialize(ms);
				f.SetValue(obj, o);
			}
		}
		catch (Exception e)
		{
			throw new TelsalinInitFieldException("The field " + fname + " could not be initialized", e);
		}
	}

	public unsafe object GetTriggeredField(int idx, string FieldName, Type FieldType)
	{
		// Reads and writes share SyncAccessField, and a read passes null in the value position.
		return (Module1.SyncAccessField(sdyalog, idx, idx_class, delegates.GetThunks(), FieldName, null, FieldType));
	}

	public unsafe void SetTriggeredField(int idx, string FieldName, Object Value, Type FieldType)
	{
		Module1.SyncAccessField(sdyalog, idx, idx_class, delegates.GetThunks(), FieldName, Value, FieldType);
	}

	public void InitializeSharedField(Type t, string fname)
	{
		object [] atts;
		FieldInfo f;
		Type ta = typeof(InitialFieldValue);
		// This is the static counterpart of InitializeInstanceField, but without the wrapping try,
		// so a missing field or bad bytes throw the raw exception.
		f = t.GetField(fname, BindingFlags.Public |
                                  BindingFlags.NonPublic |
                                  BindingFlags.Static |
                                  BindingFlags.DeclaredOnly);
		atts = f.GetCustomAttributes(ta, false);
		if (atts.Length == 1)
		{
			InitialFieldValue ifv = atts[0] as InitialFieldValue;
			Byte[] b = ifv._bytes;
			BinaryFormatter bf = new BinaryFormatter();
			MemoryStream ms = new MemoryStream(b);
			Object o = bf.Deserialize(ms);
			f.SetValue(null, o);
		}
	}

    public void InstanceDestroy(int idx)
        {
        }

	protected virtual unsafe void Dispose (bool disposing)
	{
		// When disposing is false, nothing is unhooked or freed.
		if (disposing != false)
		{
			AppDomain.CurrentDomain.DomainUnload -= unload_domain;
			if (my_sdyalog != null)
			{
				Module1.HeapFree(Module1.GetProcessHeap(), 0, my_sdyalog);
				my_sdyalog = null;
			}
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	// attaches to the interpreter that started the bridge in this process
	unsafe int _ToTelsalin(Assembly ass, string name, int dbg, Type t)
	{
		// A thunks value of 0 means no interpreter has started the bridge, so nothing can be
		// attached.
		if (Module1.thunks == 0)
			throw new TelsalinLoadException(Module1.StringToHGlobal("No Telsalin interpreter has started the bridge for " + name));
		sdyalog = Module1.interpreter;
		delegates = new ToTelsalinDelegates(Module1.thunks);
		debug = dbg;
		_AssemblyName = name;
		_isolation = GetIsolationSetting(ass);
		// The handler is registered before GetWorkspace runs, so it stays registered even if the
		// load throws.
		AppDomain.CurrentDomain.DomainUnload += unload_domain;
		GetWorkspace(ass, t, name, null);
		// This is 0 when no workspace was loaded, which makes the full constructor skip init and
		// cctor.
		return idx_class;
	}

	// the interpreter loads the workspace and answers the class
	public unsafe void Load(byte[] ws, Assembly ass, Type type, string name, string WS)
	{
		// Pins the workspace bytes and the type's full name, keeping the pointers stable for the
		// call. Then it calls entry 3 of the sync table with the thunks, bytes, byte count and
		// name, and stores the answer in idx_class.
		fixed (byte* w = ws)
		fixed (char* n = type.FullName)
			idx_class = ((delegate* unmanaged[Cdecl]<long, byte*, long, char*, int>)Module1.HostFn(sdyalog->sync, 3))(delegates.GetThunks(), w, ws.Length, n);
	}

	// the interpreter's instance for a new object of an exported class (it keeps the handle)
	public unsafe int InstanceCreate(object obj, object args)
	{
		// Entry 4 receives the class index and a saved handle to obj. The returned index is then
		// stored in IDXs under obj, so creating twice for the same object throws in IDXs.set after
		// the interpreter has already made its instance.
		int idx = ((delegate* unmanaged[Cdecl]<long, int, void*, int>)Module1.HostFn(sdyalog->sync, 4))(delegates.GetThunks(), idx_class, Module1.SaveObject(obj));
		IDXs.set(obj, idx);
		return idx;
	}
  }


  class FunctionDefinition
  {
    public string Name;
    public Type ReturnType;
    public Type []ArgTypes;
    public string []ArgNames;
    public MethodAttributes atts;
    /// <summary>
    /// Returns a new array one longer than all, leaving all unchanged. An empty array gives a
    /// one-element result, and a null array throws at all.Length.
    /// </summary>
    public FunctionDefinition [] Append(FunctionDefinition [] all)
      {
	int i, l;
	FunctionDefinition [] a;
	l = all.Length;
	a = new FunctionDefinition [l + 1];
	for (i = 0; i < l; i++)
	  a[i] = all[i];
	// The loop leaves i equal to l, which is the extra last slot.
	a[i] = this;
	return (a);
      }
  }
