class TelsalinWorkspace
{
  public System.Reflection.Emit.AssemblyBuilder _AssemblyBuilder;

  public System.Reflection.Emit.ModuleBuilder _ModuleBuilder;

  public System.Reflection.AssemblyName _AssemblyName;

  public System.Collections.Hashtable _NamespaceDictionary;

  public string _File;

  public unsafe char* _src_file;

  public long _ptrs;

  public int _save;

  public int _flags;

  public unsafe sTelsalinInterfaces* sdyalog;

  public void AddTelsalinDebugAttribute(int debug) {
    object[] constructorArgs = new object[1]
    {
      debug
    };
    System.Type[] constructorArgTypes = new System.Type[1]
    {
      typeof(int)
    };
    System.Reflection.Emit.CustomAttributeBuilder customAttr = new System.Reflection.Emit.CustomAttributeBuilder(typeof(TelsalinDebugAttribute).GetConstructor(constructorArgTypes), constructorArgs);
    _AssemblyBuilder.SetCustomAttribute(customAttr);
  }

  public void AddIsolationAttribute(int isolation) {
    object[] constructorArgs = new object[1]
    {
      isolation
    };
    System.Type[] constructorArgTypes = new System.Type[1]
    {
      typeof(int)
    };
    System.Reflection.Emit.CustomAttributeBuilder customAttr = new System.Reflection.Emit.CustomAttributeBuilder(typeof(TelsalinIsolationAttribute).GetConstructor(constructorArgTypes), constructorArgs);
    _AssemblyBuilder.SetCustomAttribute(customAttr);
  }

  public void AddPartiallyTrustedAttribute() {
    object[] constructorArgs = new object[0];
    System.Type[] constructorArgTypes = new System.Type[0];
    System.Reflection.Emit.CustomAttributeBuilder customAttr = new System.Reflection.Emit.CustomAttributeBuilder(typeof(System.Security.AllowPartiallyTrustedCallersAttribute).GetConstructor(constructorArgTypes), constructorArgs);
    _AssemblyBuilder.SetCustomAttribute(customAttr);
  }

  public static void AddWorkspaceAttribute(System.Reflection.Emit.AssemblyBuilder ass, byte[] ws) {
    object[] constructorArgs = new object[1]
    {
      ws
    };
    System.Type[] constructorArgTypes = new System.Type[1]
    {
      typeof(byte[])
    };
    System.Reflection.Emit.CustomAttributeBuilder customAttr = new System.Reflection.Emit.CustomAttributeBuilder(typeof(BinaryAttribute).GetConstructor(constructorArgTypes), constructorArgs);
    ass.SetCustomAttribute(customAttr);
  }

  public unsafe void CreateResource(char* wsid) {
    System.IO.Stream stream = System.IO.File.Open(new string(wsid), System.IO.FileMode.Open, System.IO.FileAccess.Read);
    int len = (int)stream.Length;
    byte[] ws = new byte[len];
    stream.Read(ws, 0, len);
    AddWorkspaceAttribute(_AssemblyBuilder, ws);
    stream.Close();
  }

  // flags: 1 debug, 2 partially trusted callers
  public unsafe TelsalinWorkspace(sTelsalinInterfaces* _sdyalog, char* name, char* wsid, char* file, int flags, long ptrs, int isolation) {
    sdyalog = _sdyalog;
    _flags = flags;
    _ptrs = ptrs;
    _src_file = wsid;
    _File = file == null || *file == 0 ? null : System.IO.Path.GetFullPath(new string(file));
    _save = _File != null ? 1 : 0;
    _AssemblyName = new System.Reflection.AssemblyName(new string(name));
    _NamespaceDictionary = new System.Collections.Hashtable();
    if (_save != 0) {
      _AssemblyBuilder = System.AppDomain.CurrentDomain.DefineDynamicAssembly(_AssemblyName, System.Reflection.Emit.AssemblyBuilderAccess.RunAndSave, System.IO.Path.GetDirectoryName(_File));
      _ModuleBuilder = _AssemblyBuilder.DefineDynamicModule(_AssemblyName.Name, System.IO.Path.GetFileName(_File));
    }
    else {
      _AssemblyBuilder = System.AppDomain.CurrentDomain.DefineDynamicAssembly(_AssemblyName, System.Reflection.Emit.AssemblyBuilderAccess.Run);
      _ModuleBuilder = _AssemblyBuilder.DefineDynamicModule(_AssemblyName.Name);
    }
    if ((flags & 1) != 0)
      AddTelsalinDebugAttribute(1);
    if ((flags & 2) != 0)
      AddPartiallyTrustedAttribute();
    if (isolation != 0)
      AddIsolationAttribute(isolation);
  }

  public unsafe TelsalinNamespace AddNamespace(LOCALP* Class, int id, char* name, char* @base, char* ints, char* file, void* asms, int dbg) {
    TelsalinNamespace ns = new TelsalinNamespace(sdyalog, asms);
    ns._AssemblyBuilder = _AssemblyBuilder;
    ns._NamespaceDictionary = _NamespaceDictionary;
    ns._ptrs = _ptrs;
    return ns.AddNamespace(Class, id, name, @base, ints, file, asms, dbg);
  }

  // the workspace goes into the assembly, a resource file beside it; saved when it has a file
  public unsafe void* FinalizeWorkspace(char* name, char* resource, char* wsid) {
    if (wsid != null && *wsid != 0)
      CreateResource(wsid);
    System.IO.Stream res = null;
    if (resource != null && *resource != 0)
      _ModuleBuilder.DefineManifestResource(System.IO.Path.GetFileName(new string(resource)), res = System.IO.File.OpenRead(new string(resource)), System.Reflection.ResourceAttributes.Public);
    if (_save != 0)
      _AssemblyBuilder.Save(System.IO.Path.GetFileName(_File));
    if (res != null)
      res.Close();
    return Module1.SaveObject(_AssemblyBuilder);
  }
}
