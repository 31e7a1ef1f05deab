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
    int num = (int)stream.Length;
    byte[] array = new byte[num];
    stream.Read(array, 0, num);
    AddWorkspaceAttribute(_AssemblyBuilder, array);
    stream.Close();
  }

  public unsafe TelsalinWorkspace(sTelsalinInterfaces* _sdyalog, char* name, char* wsid, char* file, int flags, long ptrs, int isolation) {
    throw new System.NotImplementedException();
  }

  public unsafe TelsalinNamespace AddNamespace(LOCALP* Class, int id, char* name, char* @base, char* ints, char* file, void* asms, int dbg) {
    throw new System.NotImplementedException();
  }

  public unsafe void* FinalizeWorkspace(char* name, char* resource, char* wsid) {
    throw new System.NotImplementedException();
  }
}
