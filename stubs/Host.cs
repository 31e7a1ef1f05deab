// Stand-in for the Telsalin interpreter (the host), which cannot be had here.
// It gives the bridge the few host interfaces it calls (pocket memory, session
// output, exceptions handed back), starts the bridge through Module1.InitBridge
// by reflection as a native host would, and then calls the bridge only through
// the thunk table that InitBridge answers. It runs no array language and
// computes nothing the bridge should compute.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Telsalin;

namespace TelsalinHost
{
  public unsafe class Host : IDisposable
  {
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate void OutputFn(int level, IntPtr line);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate IntPtr AllocateFn(long bytes);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate void ExceptionFn(IntPtr handle);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int TypeFn(IntPtr assembly, IntPtr type);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate void PostFn(IntPtr request);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int ThreadFn(IntPtr map);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int LoadFn(long thunks, byte* ws, long len, IntPtr type);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int InstanceFn(long thunks, int cls, IntPtr obj);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate void UnloadFn(long thunks, IntPtr domain, IntPtr assembly);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int CallFn(long thunks, int target, int cls, IntPtr name, IntPtr prop, IntPtr args, IntPtr* rslt);

    public readonly List<string> Session = new List<string>();
    public IntPtr LastException;
    // the target and class that Run was last called with
    public int LastTarget, LastClass;
    public readonly List<string> Metadata = new List<string>();
    // the "interpreter functions" that .NET calls back, by name
    public readonly Dictionary<string, Func<object, object>> Functions = new Dictionary<string, Func<object, object>>();
    // what an interpreter thread does on the .NET thread made for it
    public Func<IntPtr, int> ThreadWork;
    readonly System.Collections.Concurrent.ConcurrentQueue<IntPtr> posted = new System.Collections.Concurrent.ConcurrentQueue<IntPtr>();
    // the workspaces exported assemblies brought, and the instances made of their classes
    public readonly List<byte[]> Workspaces = new List<byte[]>();
    public readonly List<object> Instances = new List<object>();
    public IntPtr sd;
    public IntPtr Domain;
    public long Thunks;
    public string[] Entries;
    readonly List<IntPtr> memory = new List<IntPtr>();
    readonly List<Delegate> keep = new List<Delegate>();

    public Host()
    {
      string dll = Path.Combine(Path.GetDirectoryName(typeof(Host).Assembly.Location), "bridge130-64_unicode.dll");
      Assembly bridge = Assembly.LoadFrom(dll);
      FieldInfo[] fields = bridge.GetType("ToTelsalinDelegates+delegates_DotNetFns").GetFields();
      Entries = Array.ConvertAll(fields, f => f.Name);

      IntPtr* ifs = (IntPtr*)Alloc(7 * sizeof(IntPtr));
      ifs[0] = Interface(new OutputFn((level, line) => Session.Add(Marshal.PtrToStringUni(line))));
      ifs[1] = Interface(new ExceptionFn(h => LastException = h));
      ifs[2] = Interface(new AllocateFn(Alloc));
      ifs[4] = Interface(new CallFn(Run), new PostFn(posted.Enqueue), new ThreadFn(m => ThreadWork(m)),
        new LoadFn((t, ws, len, type) => { byte[] b = new byte[len]; Marshal.Copy((IntPtr)ws, b, 0, (int)len); Workspaces.Add(b); return Workspaces.Count; }),
        new InstanceFn((t, cls, obj) => { Instances.Add(Target(obj)); return Instances.Count; }),
        new UnloadFn((t, d, a) => Session.Add("unload " + Marshal.PtrToStringUni(a))));
      ifs[5] = Interface(new TypeFn((a, t) => { Metadata.Add(Marshal.PtrToStringUni(a) + ":" + Marshal.PtrToStringUni(t)); return 1; }));
      sd = (IntPtr)ifs;

      IntPtr domain;
      MethodInfo init = bridge.GetType("Module1").GetMethod("InitBridge", BindingFlags.NonPublic | BindingFlags.Static);
      fixed (char* name = "TelsalinHost")
        Thunks = (long)init.Invoke(null, new object[] { (long)sd, (IntPtr)name, (IntPtr)(&domain) });
      Domain = domain;
    }

    // runs the named function on the arguments; its failure is error 11 and its message
    int Run(long thunks, int target, int cls, IntPtr name, IntPtr prop, IntPtr args, IntPtr* rslt)
    {
      LastTarget = target; LastClass = cls;
      try
      {
        object r = Functions[Marshal.PtrToStringUni(name)](args == IntPtr.Zero ? null : Value(args, typeof(object)));
        *rslt = r == null ? IntPtr.Zero : Pock(r);
        return 0;
      }
      catch (Exception e)
      {
        *rslt = Pock(e.Message);
        return 11;
      }
    }

    // the interpreter's thread: runs what other threads posted to it until done
    public void Pump(Func<bool> done)
    {
      IntPtr request;
      while (!done())
        if (posted.TryDequeue(out request))
          ((delegate* unmanaged[Cdecl]<IntPtr, IntPtr, int>)Entry("_Sync"))(sd, request);
        else
          System.Threading.Thread.Sleep(1);
    }

    public IntPtr Alloc(long bytes)
    {
      IntPtr p = Marshal.AllocHGlobal((IntPtr)bytes);
      memory.Add(p);
      return p;
    }

    IntPtr Interface(params Delegate[] fns)
    {
      IntPtr* vt = (IntPtr*)Alloc(fns.Length * sizeof(IntPtr));
      for (int i = 0; i < fns.Length; i++)
      {
        keep.Add(fns[i]);
        vt[i] = Marshal.GetFunctionPointerForDelegate(fns[i]);
      }
      IntPtr* iface = (IntPtr*)Alloc(sizeof(IntPtr));
      *iface = (IntPtr)vt;
      return (IntPtr)iface;
    }

    // the bridge's table entry of that name, called as native code calls it
    public void* Entry(string name)
    {
      return ((void**)Thunks)[Array.IndexOf(Entries, name)];
    }

    public IntPtr Pock(object o)
    {
      return APs.ObjectToARRAY(sd, o);
    }

    public object Value(IntPtr p, Type t)
    {
      return APs.ARRAYToObject(sd, p, t);
    }

    public static IntPtr Save(object o)
    {
      return GCHandle.ToIntPtr(GCHandle.Alloc(o));
    }

    public static object Target(IntPtr h)
    {
      return GCHandle.FromIntPtr(h).Target;
    }

    // LOCALPs whose first words hold the pockets
    public IntPtr Local(params IntPtr[] p)
    {
      IntPtr* lp = (IntPtr*)Alloc(4 * p.Length * sizeof(IntPtr));
      for (int i = 0; i < p.Length; i++)
        lp[4 * i] = p[i];
      return (IntPtr)lp;
    }

    public IntPtr LoadAssemblies(string names)
    {
      fixed (char* n = names)
        return ((delegate* unmanaged[Cdecl]<IntPtr, IntPtr, IntPtr, char*, IntPtr>)Entry("LoadAssemblies"))(sd, Domain, IntPtr.Zero, n);
    }

    // Load: a new object of the named type in asms, or of the saved type
    public IntPtr New(IntPtr asms, string name, IntPtr type, object args)
    {
      fixed (char* n = name)
        return ((delegate* unmanaged[Cdecl]<IntPtr, IntPtr, char*, IntPtr, IntPtr, IntPtr>)Entry("Load"))(sd, asms, n, type, Local(args == null ? IntPtr.Zero : Pock(args)));
    }

    // IsMember: the saved list of the members of that name
    public IntPtr Members(IntPtr handle, IntPtr type, string name, int flags = 0)
    {
      int syn;
      IntPtr list;
      fixed (char* n = name)
        ((delegate* unmanaged[Cdecl]<IntPtr, IntPtr, IntPtr, char*, int*, IntPtr*, int, int>)Entry("IsMember"))(sd, handle, type, n, &syn, &list, flags);
      return list;
    }

    // CallMethod: its status, and its result as a .NET value
    public int Call(IntPtr handle, IntPtr methods, object args, out object result)
    {
      IntPtr lp = Local(args == null ? IntPtr.Zero : Pock(args));
      int rc = ((delegate* unmanaged[Cdecl]<IntPtr, IntPtr, IntPtr, IntPtr, int, int>)Entry("CallMethod"))(sd, handle, methods, lp, 0);
      IntPtr p = *(IntPtr*)lp;
      result = rc != 0 || p == IntPtr.Zero ? null : Value(p, typeof(object));
      return rc;
    }

    public void Dispose()
    {
      foreach (IntPtr p in memory)
        Marshal.FreeHGlobal(p);
      memory.Clear();
    }
  }
}
