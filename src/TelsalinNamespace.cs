partial class TelsalinNamespace
{
  public System.Reflection.Emit.TypeBuilder _TypeBuilder;

  public System.Collections.Hashtable _PropDictionary;

  public string _Name;

  public System.Reflection.Emit.FieldBuilder _ToTelsalinBuilder;

  public System.Reflection.Emit.FieldBuilder _idxBuilder;

  public System.Reflection.Emit.MethodBuilder _get_idx;

  public System.Reflection.Emit.MethodBuilder _InitializeInstanceFields;

  public System.Reflection.Emit.MethodBuilder _InitializeSharedFields;

  public System.Reflection.Emit.AssemblyBuilder _AssemblyBuilder;

  public long _ptrs;

  public int _idxTemplate;

  public int _debug;

  public int _dynamic;

  public System.Reflection.Assembly[] _assemblies;

  public System.Collections.Hashtable _NamespaceDictionary;

  public unsafe sTelsalinInterfaces* sdyalog;

  public System.Collections.ArrayList _EventTypes;

  public System.Collections.ArrayList _InitializedInstanceFields;

  public System.Collections.ArrayList _InitializedSharedFields;

  public int _HasConstructor;

  public int _HasClassConstructor;

  public int _HasDefaultMember;

  public uint _nsr_flags;

  public System.Reflection.Emit.MethodBuilder PInvoke_TelsalinConstructor;

  public System.Reflection.Emit.MethodBuilder PInvoke_InstanceCreate;

  public System.Reflection.Emit.MethodBuilder PInvoke_Call;

  public uint IsInterface() {
    return _nsr_flags >> 16 & 0x1;
  }

  public void DefineIDXGetter() {
    _get_idx = _TypeBuilder.DefineMethod("$get_idx", System.Reflection.MethodAttributes.Private | System.Reflection.MethodAttributes.Virtual, typeof(int), null);
    System.Reflection.Emit.ILGenerator iLGenerator = _get_idx.GetILGenerator();
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldfld, _idxBuilder);
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ret);
  }

  public void DefineFieldInitializers() {
    _InitializeInstanceFields = _TypeBuilder.DefineMethod("$InitializeInstanceFields", System.Reflection.MethodAttributes.Private, null, null);
    _InitializeSharedFields = _TypeBuilder.DefineMethod("$InitializeSharedFields", System.Reflection.MethodAttributes.Private | System.Reflection.MethodAttributes.Static, null, null);
  }

  public unsafe TelsalinNamespace(sTelsalinInterfaces* _telsalin, void* asms) {
    _NamespaceDictionary = new System.Collections.Hashtable();
    sdyalog = _telsalin;
    _assemblies = Module1.GetWorkspaceAssemblies(asms, null, 1u);
  }

  public unsafe System.Type GetActiveType(System.Collections.Hashtable _NamespaceDictionary, Pocket* p, ulong flags, System.Type tDefault, char* desc) {
    return GetActiveType(_NamespaceDictionary, p, flags, tDefault, desc, 1);
  }

  public System.Reflection.MethodAttributes InterfaceAttributes() {
    return IsInterface() == 0 ? System.Reflection.MethodAttributes.PrivateScope : System.Reflection.MethodAttributes.Abstract;
  }

  public System.Reflection.Emit.MethodBuilder TypeBuilder_DefineVirtualMethod(System.Reflection.Emit.TypeBuilder _TypeBuilder, string name, System.Type Result, System.Type[] ArgTypes) {
    return _TypeBuilder.DefineMethod(name, ((((IsInterface() != 0 ? System.Reflection.MethodAttributes.Abstract : System.Reflection.MethodAttributes.PrivateScope) | System.Reflection.MethodAttributes.FamANDAssem) | System.Reflection.MethodAttributes.Family) | System.Reflection.MethodAttributes.Virtual) | System.Reflection.MethodAttributes.HideBySig, Result, ArgTypes);
  }

  public System.Reflection.Emit.MethodBuilder TypeBuilder_DefineMethod(System.Reflection.Emit.TypeBuilder _TypeBuilder, string name, System.Type Result, System.Type[] ArgTypes) {
    return _TypeBuilder.DefineMethod(name, (((IsInterface() != 0 ? System.Reflection.MethodAttributes.Abstract : System.Reflection.MethodAttributes.PrivateScope) | System.Reflection.MethodAttributes.FamANDAssem) | System.Reflection.MethodAttributes.Family) | System.Reflection.MethodAttributes.HideBySig, Result, ArgTypes);
  }

  public System.Reflection.Emit.MethodBuilder TypeBuilder_DefineFamilyMethod(System.Reflection.Emit.TypeBuilder _TypeBuilder, string name, System.Type Result, System.Type[] ArgTypes) {
    return _TypeBuilder.DefineMethod(name, ((IsInterface() != 0 ? System.Reflection.MethodAttributes.Abstract : System.Reflection.MethodAttributes.PrivateScope) | System.Reflection.MethodAttributes.Family | System.Reflection.MethodAttributes.Virtual) | System.Reflection.MethodAttributes.HideBySig, Result, ArgTypes);
  }

  public System.Reflection.Emit.MethodBuilder TypeBuilder_DefinePrivateMethod(System.Reflection.Emit.TypeBuilder _TypeBuilder, string name, System.Type Result, System.Type[] ArgTypes) {
    return _TypeBuilder.DefineMethod(name, ((IsInterface() != 0 ? System.Reflection.MethodAttributes.Abstract : System.Reflection.MethodAttributes.PrivateScope) | System.Reflection.MethodAttributes.Private | System.Reflection.MethodAttributes.Virtual) | System.Reflection.MethodAttributes.HideBySig, Result, ArgTypes);
  }

  public System.Reflection.Emit.MethodBuilder TypeBuilder_DefineStaticMethod(System.Reflection.Emit.TypeBuilder _TypeBuilder, string name, System.Type Result, System.Type[] ArgTypes) {
    return _TypeBuilder.DefineMethod(name, System.Reflection.MethodAttributes.FamANDAssem | System.Reflection.MethodAttributes.Family | System.Reflection.MethodAttributes.Static, Result, ArgTypes);
  }

  public System.Reflection.Emit.ConstructorBuilder TypeBuilder_DefineConstructor(System.Reflection.Emit.TypeBuilder _TypeBuilder, System.Type[] ArgTypes) {
    return _TypeBuilder.DefineConstructor(System.Reflection.MethodAttributes.Public, System.Reflection.CallingConventions.Standard, ArgTypes);
  }

  public void AddSynchronization() {
  }

  public void AddDefaultMember(string name) {
    if (0 == _HasDefaultMember) {
      object[] constructorArgs = new object[1]
      {
        name
      };
      System.Type[] constructorArgTypes = new System.Type[1]
      {
        typeof(string)
      };
      System.Reflection.Emit.CustomAttributeBuilder customBuilder = new System.Reflection.Emit.CustomAttributeBuilder(typeof(System.Reflection.DefaultMemberAttribute).GetConstructor(constructorArgTypes), constructorArgs);
      _TypeBuilder.SetCustomAttribute(customBuilder);
      _HasDefaultMember = 1;
    }
  }

  public void AddBaseConstructor(System.Reflection.Emit.TypeBuilder tBuilder, System.Reflection.ConstructorInfo con) {
    System.Type[] paramTypes = new System.Type[con.GetParameters().Length];
    for (int i = 0; i < con.GetParameters().Length; i++)
      paramTypes[i] = con.GetParameters()[i].ParameterType;
    System.Reflection.Emit.ILGenerator iLGenerator = tBuilder.DefineMethod("BaseConstructor", ((IsInterface() != 0 ? System.Reflection.MethodAttributes.Abstract : System.Reflection.MethodAttributes.PrivateScope) | System.Reflection.MethodAttributes.Private | System.Reflection.MethodAttributes.Virtual) | System.Reflection.MethodAttributes.HideBySig, null, paramTypes).GetILGenerator();
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
    for (int j = 1; j <= con.GetParameters().Length; j++)
      iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg, (short)j);
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Call, con);
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ret);
  }

  public int EmitBaseConstructor(System.Reflection.Emit.TypeBuilder tb, System.Reflection.Emit.ILGenerator IL) {
    System.Type baseType = tb.BaseType;
    System.Reflection.ParameterModifier[] modifiers = new System.Reflection.ParameterModifier[0];
    System.Reflection.ConstructorInfo constructor = baseType.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new System.Type[0], modifiers);
    if (constructor != null) {
      IL.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
      IL.Emit(System.Reflection.Emit.OpCodes.Call, constructor);
      return 1;
    }
    return 0;
  }

  public void EmitClassConstructorBody(System.Reflection.Emit.ILGenerator IL, string FnName) {
    if (0 == _ptrs) {
      System.Type[] types = new System.Type[6]
      {
        typeof(System.Reflection.Assembly),
        typeof(string),
        typeof(int),
        typeof(System.Type),
        typeof(string),
        typeof(string)
      };
      System.Reflection.ConstructorInfo constructor = typeof(ToTelsalin).GetConstructor(types);
      System.Reflection.MethodInfo method = typeof(System.Type).GetMethod("GetTypeFromHandle");
      IL.Emit(System.Reflection.Emit.OpCodes.Call, typeof(System.Reflection.Assembly).GetMethod("GetExecutingAssembly"));
      IL.Emit(System.Reflection.Emit.OpCodes.Ldstr, _Name);
      IL.Emit(System.Reflection.Emit.OpCodes.Ldc_I4, _debug);
      IL.Emit(System.Reflection.Emit.OpCodes.Ldtoken, _TypeBuilder);
      IL.Emit(System.Reflection.Emit.OpCodes.Call, method);
      if (FnName != null) {
        IL.Emit(System.Reflection.Emit.OpCodes.Ldstr, FnName);
      }
      else {
        IL.Emit(System.Reflection.Emit.OpCodes.Ldnull);
      }
      IL.Emit(System.Reflection.Emit.OpCodes.Ldnull);
      IL.Emit(System.Reflection.Emit.OpCodes.Newobj, constructor);
      IL.Emit(System.Reflection.Emit.OpCodes.Stsfld, _ToTelsalinBuilder);
    }
    IL.Emit(System.Reflection.Emit.OpCodes.Call, _InitializeSharedFields);
  }

  public unsafe void EmitConstructorBody(System.Reflection.Emit.ILGenerator IL) {
    if (0 != _ptrs) {
      System.Type[] types = new System.Type[4]
      {
        typeof(System.IntPtr),
        typeof(System.IntPtr),
        typeof(int),
        typeof(int)
      };
      System.Reflection.ConstructorInfo constructor = typeof(ToTelsalin).GetConstructor(types);
      IL.Emit(System.Reflection.Emit.OpCodes.Ldc_I8, (long)sdyalog);
      IL.Emit(System.Reflection.Emit.OpCodes.Conv_I);
      IL.Emit(System.Reflection.Emit.OpCodes.Ldc_I8, _ptrs);
      IL.Emit(System.Reflection.Emit.OpCodes.Conv_I);
      IL.Emit(System.Reflection.Emit.OpCodes.Ldc_I4, _idxTemplate);
      IL.Emit(System.Reflection.Emit.OpCodes.Ldc_I4, _debug);
      IL.Emit(System.Reflection.Emit.OpCodes.Newobj, constructor);
      IL.Emit(System.Reflection.Emit.OpCodes.Stsfld, _ToTelsalinBuilder);
    }
    IL.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
    IL.Emit(System.Reflection.Emit.OpCodes.Call, _InitializeInstanceFields);
    IL.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
    IL.Emit(System.Reflection.Emit.OpCodes.Ldsfld, _ToTelsalinBuilder);
    IL.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
    IL.Emit(System.Reflection.Emit.OpCodes.Ldnull);
    IL.Emit(System.Reflection.Emit.OpCodes.Call, typeof(ToTelsalin).GetMethod("InstanceCreate"));
    IL.Emit(System.Reflection.Emit.OpCodes.Stfld, _idxBuilder);
  }

  public void AddSerializationAttribute() {
    object[] constructorArgs = new object[0];
    System.Type[] constructorArgTypes = new System.Type[0];
    System.Reflection.Emit.CustomAttributeBuilder customBuilder = new System.Reflection.Emit.CustomAttributeBuilder(typeof(System.SerializableAttribute).GetConstructor(constructorArgTypes), constructorArgs);
    _TypeBuilder.SetCustomAttribute(customBuilder);
  }

  public void EmitInstanceFieldInitializerIL(System.Reflection.Emit.ILGenerator IL, System.Reflection.Emit.FieldBuilder et) {
    System.Reflection.MethodInfo method = typeof(System.Type).GetMethod("GetTypeFromHandle");
    IL.Emit(System.Reflection.Emit.OpCodes.Ldsfld, _ToTelsalinBuilder);
    IL.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
    IL.Emit(System.Reflection.Emit.OpCodes.Ldtoken, _TypeBuilder);
    IL.Emit(System.Reflection.Emit.OpCodes.Call, method);
    IL.Emit(System.Reflection.Emit.OpCodes.Ldstr, et.Name);
    IL.Emit(System.Reflection.Emit.OpCodes.Call, typeof(ToTelsalin).GetMethod("InitializeInstanceField"));
  }

  public void DefineInstanceFieldInitializers() {
    System.Collections.IEnumerator enumerator = _InitializedInstanceFields.GetEnumerator();
    System.Reflection.Emit.ILGenerator iLGenerator = _InitializeInstanceFields.GetILGenerator();
    if (enumerator.MoveNext()) {
      do {
        System.Reflection.Emit.FieldBuilder fieldBuilder = enumerator.Current as System.Reflection.Emit.FieldBuilder;
        EmitInstanceFieldInitializerIL(iLGenerator, fieldBuilder);
      }
      while (enumerator.MoveNext());
    }
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ret);
  }

  public void EmitSharedFieldInitializerIL(System.Reflection.Emit.ILGenerator IL, System.Reflection.Emit.FieldBuilder et) {
    System.Reflection.MethodInfo method = typeof(System.Type).GetMethod("GetTypeFromHandle");
    IL.Emit(System.Reflection.Emit.OpCodes.Ldsfld, _ToTelsalinBuilder);
    IL.Emit(System.Reflection.Emit.OpCodes.Ldtoken, _TypeBuilder);
    IL.Emit(System.Reflection.Emit.OpCodes.Call, method);
    IL.Emit(System.Reflection.Emit.OpCodes.Ldstr, et.Name);
    IL.Emit(System.Reflection.Emit.OpCodes.Call, typeof(ToTelsalin).GetMethod("InitializeSharedField"));
  }

  public void DefineSharedFieldInitializers() {
    System.Collections.IEnumerator enumerator = _InitializedSharedFields.GetEnumerator();
    System.Reflection.Emit.ILGenerator iLGenerator = _InitializeSharedFields.GetILGenerator();
    if (enumerator.MoveNext()) {
      do {
        System.Reflection.Emit.FieldBuilder fieldBuilder = enumerator.Current as System.Reflection.Emit.FieldBuilder;
        EmitSharedFieldInitializerIL(iLGenerator, fieldBuilder);
      }
      while (enumerator.MoveNext());
    }
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ret);
  }

  public void AddStructureLayoutAttribute(System.Reflection.Emit.TypeBuilder type) {
    object[] constructorArgs = new object[1]
    {
      System.Runtime.InteropServices.LayoutKind.Sequential
    };
    System.Type[] constructorArgTypes = new System.Type[1]
    {
      typeof(System.Runtime.InteropServices.LayoutKind)
    };
    System.Reflection.Emit.CustomAttributeBuilder customAttr = new System.Reflection.Emit.CustomAttributeBuilder(typeof(System.Runtime.InteropServices.StructLayoutAttribute).GetConstructor(constructorArgTypes), constructorArgs);
    type.SetCustomAttribute(customAttr);
  }

  public void AddWebMethodAttribute(System.Reflection.Emit.MethodBuilder Fn) {
    object[] constructorArgs = new object[0];
    System.Type[] constructorArgTypes = new System.Type[0];
    System.Reflection.Emit.CustomAttributeBuilder customBuilder = new System.Reflection.Emit.CustomAttributeBuilder(System.Reflection.Assembly.LoadWithPartialName("System.Web.Services").GetType("System.Web.Services.WebMethodAttribute").GetConstructor(constructorArgTypes), constructorArgs);
    Fn.SetCustomAttribute(customBuilder);
  }

  public string GetPropertyAccessorName(string name, ulong flags, bool full) {
    int dot = name.LastIndexOf('.');
    string accessor = name.Substring(dot + 1);
    if ((flags & 8) != 0 && !accessor.StartsWith("set_")) {
      accessor = "set_" + accessor;
    }
    if ((flags & 0x10) != 0 && !accessor.StartsWith("get_")) {
      accessor = "get_" + accessor;
    }
    if (full) {
      accessor = name.Substring(0, dot + 1) + accessor;
    }
    return accessor;
  }

  public void OverrideInterfaceMethod(System.Reflection.MethodInfo fnBuilder, string name, ulong flags) {
    int dot = name.LastIndexOf('.');
    string iName = name.Substring(0, dot);
    string mName = GetPropertyAccessorName(name, flags, full: false);
    System.Type iType = Module1._IsType(_assemblies, iName);
    if (iType != null) {
      System.Reflection.MethodInfo iMethod = iType.GetMethod(mName);
      _TypeBuilder.DefineMethodOverride(fnBuilder, iMethod);
    }
  }

  public void EmitBaseDefinitionCall(System.Reflection.Emit.MethodBuilder fnBuilder, System.Type[] ArgTypes) {
    if ((fnBuilder.Attributes & System.Reflection.MethodAttributes.Virtual) == 0 || _TypeBuilder.BaseType == null)
      return;
    System.Reflection.MethodInfo method = _TypeBuilder.BaseType.GetMethod(fnBuilder.Name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, ArgTypes, null);
    if (method != null) {
      string name = "$BASE" + fnBuilder.Name;
      System.Reflection.Emit.ILGenerator iLGenerator = _TypeBuilder.DefineMethod(name, fnBuilder.Attributes, fnBuilder.ReturnType, ArgTypes).GetILGenerator();
      for (int i = 0; i <= ArgTypes.Length; i++)
        iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg, (short)i);
      iLGenerator.Emit(System.Reflection.Emit.OpCodes.Call, method);
      iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ret);
    }
  }

  public unsafe System.Reflection.Emit.MethodBuilder DefineTriggeredGetter(LOCALP* fld, System.Type FieldType) {
    string item = Module1.SymToString(*(long*)fld);
    System.Reflection.Emit.MethodBuilder methodBuilder = _TypeBuilder.DefineMethod("get_" + item, System.Reflection.MethodAttributes.FamANDAssem | System.Reflection.MethodAttributes.Family | System.Reflection.MethodAttributes.HideBySig | System.Reflection.MethodAttributes.SpecialName, FieldType, null);
    System.Reflection.Emit.ILGenerator iLGenerator = methodBuilder.GetILGenerator();
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldsfld, _ToTelsalinBuilder);
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldfld, _idxBuilder);
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldstr, item);
    System.Reflection.MethodInfo method = typeof(System.Type).GetMethod("GetTypeFromHandle");
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldtoken, FieldType);
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Call, method);
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Call, typeof(ToTelsalin).GetMethod("GetTriggeredField"));
    if (FieldType.IsValueType) {
      iLGenerator.Emit(System.Reflection.Emit.OpCodes.Unbox_Any, FieldType);
    }
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ret);
    return methodBuilder;
  }

  public unsafe System.Reflection.Emit.MethodBuilder DefineTriggeredSetter(LOCALP* fld, System.Type FieldType) {
    string item = Module1.SymToString(*(long*)fld);
    System.Type[] argTypes = new System.Type[1]
    {
      FieldType
    };
    System.Reflection.Emit.MethodBuilder methodBuilder = _TypeBuilder.DefineMethod("set_" + item, System.Reflection.MethodAttributes.FamANDAssem | System.Reflection.MethodAttributes.Family | System.Reflection.MethodAttributes.HideBySig | System.Reflection.MethodAttributes.SpecialName, null, argTypes);
    System.Reflection.Emit.ILGenerator iLGenerator = methodBuilder.GetILGenerator();
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldsfld, _ToTelsalinBuilder);
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldfld, _idxBuilder);
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldstr, item);
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_1);
    if (FieldType.IsValueType) {
      iLGenerator.Emit(System.Reflection.Emit.OpCodes.Box, FieldType);
    }
    System.Reflection.MethodInfo method = typeof(System.Type).GetMethod("GetTypeFromHandle");
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldtoken, FieldType);
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Call, method);
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Call, typeof(ToTelsalin).GetMethod("SetTriggeredField"));
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ret);
    return methodBuilder;
  }

  // The interpreter's descriptions, word by word:
  // Class: 0 flags (bit 16: an interface), 1 the class constructor function's name symbol (0: none)
  // Fn:    0 name symbol, 1 Pocket*: one item per overload, the type names of the result then
  //        of the arguments, 2 flags (1 public, 0x40 static, 0x8000 virtual, 0x10 getter, 8 setter)
  // fld:   0 name symbol, 1 Pocket*: the type name, 2 Pocket*: the initial value (0: none)
  //        (flags: 0x40 static, 0x100 triggered)
  // event: 0 name symbol, 1 Pocket*: the delegate type name
  public unsafe TelsalinNamespace AddNamespace(LOCALP* Class, int id, char* name, char* @base, char* ints, char* file, void* asms, int dbg) {
    TelsalinNamespace ns = this;
    if (_TypeBuilder != null) {
      ns = new TelsalinNamespace(sdyalog, asms);
      ns._AssemblyBuilder = _AssemblyBuilder;
      ns._NamespaceDictionary = _NamespaceDictionary;
      ns._ptrs = _ptrs;
    }
    ns._Name = new string(name);
    ns._idxTemplate = id;
    ns._debug = dbg;
    ns._nsr_flags = (uint)((long*)Class)[0];
    ns._PropDictionary = new System.Collections.Hashtable();
    ns._EventTypes = new System.Collections.ArrayList();
    ns._InitializedInstanceFields = new System.Collections.ArrayList();
    ns._InitializedSharedFields = new System.Collections.ArrayList();
    System.Type bt = (@base == null || *@base == 0 || ns.IsInterface() != 0) ? null : ns.FindType(new string(@base)) ?? throw new System.TypeLoadException(new string(@base));
    System.Collections.ArrayList ifs = new System.Collections.ArrayList();
    if (ints != null)
      foreach (string i in new string(ints).Split(new char[] { ';', ',' }, System.StringSplitOptions.RemoveEmptyEntries))
        ifs.Add(ns.FindType(i.Trim()));
    System.Type[] interfaces = (System.Type[])ifs.ToArray(typeof(System.Type));
    System.Reflection.TypeAttributes ta = ns.IsInterface() != 0 ? System.Reflection.TypeAttributes.Interface | System.Reflection.TypeAttributes.Abstract : System.Reflection.TypeAttributes.Class;
    if (_TypeBuilder == null)
      ns._TypeBuilder = ((System.Reflection.Emit.ModuleBuilder)_AssemblyBuilder.GetModules()[0]).DefineType(ns._Name, System.Reflection.TypeAttributes.Public | ta, bt, interfaces);
    else
      ns._TypeBuilder = _TypeBuilder.DefineNestedType(ns._Name, System.Reflection.TypeAttributes.NestedPublic | ta, bt, interfaces);
    _NamespaceDictionary[ns._Name] = ns;
    if (file != null && *file != 0)
      _AssemblyBuilder.SetCustomAttribute(new System.Reflection.Emit.CustomAttributeBuilder(typeof(TelsalinSourceFileAttribute).GetConstructor(new System.Type[] { typeof(string) }), new object[] { new string(file) }));
    if (ns.IsInterface() != 0)
      return ns;
    ns._ToTelsalinBuilder = ns._TypeBuilder.DefineField("$ToTelsalin", typeof(ToTelsalin), System.Reflection.FieldAttributes.Private | System.Reflection.FieldAttributes.Static);
    ns._idxBuilder = ns._TypeBuilder.DefineField("$idx", typeof(int), System.Reflection.FieldAttributes.Private);
    ns.DefineIDXGetter();
    ns.DefineFieldInitializers();
    long cctor = ((long*)Class)[1];
    System.Reflection.Emit.ILGenerator IL = ns._TypeBuilder.DefineTypeInitializer().GetILGenerator();
    ns.EmitClassConstructorBody(IL, cctor == 0 ? null : Module1.SymToString(cctor));
    IL.Emit(System.Reflection.Emit.OpCodes.Ret);
    ns._HasClassConstructor = 1;
    IL = ns.TypeBuilder_DefineConstructor(ns._TypeBuilder, System.Type.EmptyTypes).GetILGenerator();
    ns.EmitBaseConstructor(ns._TypeBuilder, IL);
    ns.EmitConstructorBody(IL);
    IL.Emit(System.Reflection.Emit.OpCodes.Ret);
    ns._HasConstructor = 1;
    foreach (System.Reflection.ConstructorInfo con in Module1.GetAccessibleConstructors(ns._TypeBuilder.BaseType))
      if (con.GetParameters().Length != 0)
        ns.AddBaseConstructor(ns._TypeBuilder, con);
    return ns;
  }

  // a type of this workspace's classes, else of the assemblies
  public System.Type FindType(string name) {
    TelsalinNamespace ns = _NamespaceDictionary[name] as TelsalinNamespace;
    if (ns != null)
      return ns._TypeBuilder;
    return Module1._IsType(_assemblies, name) ?? System.Type.GetType(name);
  }

  public unsafe System.Type GetActiveType(System.Collections.Hashtable _NamespaceDictionary, Pocket* p, ulong flags, System.Type tDefault, char* desc, int check) {
    string name = p == null ? "" : Module1.PockToString(p);
    if (name.Length == 0)
      return tDefault;
    System.Type t = FindType(name);
    if (t == null && check != 0)
      throw new System.TypeLoadException((desc == null ? "" : new string(desc) + ": ") + name);
    return t;
  }

  public unsafe FunctionDefinition[] GetFunctionDefinitions(LOCALP* Fn) {
    FunctionDefinition[] all = new FunctionDefinition[0];
    Pocket* sigs = ((Pocket**)Fn)[1];
    ulong flags = ((ulong*)Fn)[2];
    for (long i = 0; i < sigs->count; i++) {
      Pocket* sig = ((Pocket**)Module1.PockData(sigs))[i];
      Pocket** names = (Pocket**)Module1.PockData(sig);
      FunctionDefinition d = new FunctionDefinition();
      d.Name = Module1.SymToString(*(long*)Fn);
      d.ReturnType = GetActiveType(_NamespaceDictionary, names[0], flags, typeof(void), null);
      d.ArgTypes = new System.Type[sig->count - 1];
      for (int j = 1; j < sig->count; j++)
        d.ArgTypes[j - 1] = GetActiveType(_NamespaceDictionary, names[j], flags, typeof(object), null);
      all = d.Append(all);
    }
    return all;
  }

  // one method per definition, its body calling ToTelsalin.Call
  public unsafe void EmitFunctionOverloads(System.Collections.Hashtable _NamespaceDictionary, LOCALP* Fn) {
    ulong flags = ((ulong*)Fn)[2];
    foreach (FunctionDefinition d in GetFunctionDefinitions(Fn)) {
      string name = GetPropertyAccessorName(d.Name, flags, true);
      System.Type result = d.ReturnType == typeof(void) ? null : d.ReturnType;
      System.Reflection.Emit.MethodBuilder mb;
      if (name.IndexOf('.') >= 0)
        mb = TypeBuilder_DefinePrivateMethod(_TypeBuilder, name, result, d.ArgTypes);
      else if ((flags & 0x40) != 0)
        mb = TypeBuilder_DefineStaticMethod(_TypeBuilder, name, result, d.ArgTypes);
      else if ((flags & 0x8000) != 0)
        mb = TypeBuilder_DefineVirtualMethod(_TypeBuilder, name, result, d.ArgTypes);
      else if ((flags & 1) != 0)
        mb = TypeBuilder_DefineMethod(_TypeBuilder, name, result, d.ArgTypes);
      else
        mb = TypeBuilder_DefinePrivateMethod(_TypeBuilder, name, result, d.ArgTypes);
      if (IsInterface() == 0)
        EmitCall(mb.GetILGenerator(), d.Name, (flags & 0x40) != 0, d.ArgTypes, result);
      if (name.IndexOf('.') >= 0)
        OverrideInterfaceMethod(mb, d.Name, flags);
      else
        EmitBaseDefinitionCall(mb, d.ArgTypes);
      if ((flags & 0x18) != 0)
        DefineAccessor(d.Name.Substring(d.Name.LastIndexOf('.') + 1), (flags & 0x10) != 0 ? result : d.ArgTypes[d.ArgTypes.Length - 1], mb, (flags & 0x10) != 0);
    }
  }

  public void DefineAccessor(string name, System.Type type, System.Reflection.Emit.MethodBuilder mb, bool getter) {
    System.Reflection.Emit.PropertyBuilder pb = _PropDictionary[name] as System.Reflection.Emit.PropertyBuilder;
    if (pb == null) {
      pb = _TypeBuilder.DefineProperty(name, System.Reflection.PropertyAttributes.None, type, null);
      _PropDictionary[name] = pb;
    }
    if (getter)
      pb.SetGetMethod(mb);
    else
      pb.SetSetMethod(mb);
  }

  // ToTelsalin.Call(name, null, $idx or 0, args, result type), its answer returned
  public void EmitCall(System.Reflection.Emit.ILGenerator IL, string name, bool isStatic, System.Type[] ArgTypes, System.Type result) {
    int first = isStatic ? 0 : 1;
    IL.Emit(System.Reflection.Emit.OpCodes.Ldsfld, _ToTelsalinBuilder);
    IL.Emit(System.Reflection.Emit.OpCodes.Ldstr, name);
    IL.Emit(System.Reflection.Emit.OpCodes.Ldnull);
    if (isStatic)
      IL.Emit(System.Reflection.Emit.OpCodes.Ldc_I4_0);
    else {
      IL.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
      IL.Emit(System.Reflection.Emit.OpCodes.Ldfld, _idxBuilder);
    }
    if (ArgTypes.Length == 0)
      IL.Emit(System.Reflection.Emit.OpCodes.Ldnull);
    else if (ArgTypes.Length == 1)
      EmitArg(IL, first, ArgTypes[0]);
    else {
      IL.Emit(System.Reflection.Emit.OpCodes.Ldc_I4, ArgTypes.Length);
      IL.Emit(System.Reflection.Emit.OpCodes.Newarr, typeof(object));
      for (int i = 0; i < ArgTypes.Length; i++) {
        IL.Emit(System.Reflection.Emit.OpCodes.Dup);
        IL.Emit(System.Reflection.Emit.OpCodes.Ldc_I4, i);
        EmitArg(IL, first + i, ArgTypes[i]);
        IL.Emit(System.Reflection.Emit.OpCodes.Stelem_Ref);
      }
    }
    if (result == null)
      IL.Emit(System.Reflection.Emit.OpCodes.Ldnull);
    else {
      IL.Emit(System.Reflection.Emit.OpCodes.Ldtoken, result);
      IL.Emit(System.Reflection.Emit.OpCodes.Call, typeof(System.Type).GetMethod("GetTypeFromHandle"));
    }
    IL.Emit(System.Reflection.Emit.OpCodes.Callvirt, typeof(ToTelsalin).GetMethod("Call"));
    if (result == null)
      IL.Emit(System.Reflection.Emit.OpCodes.Pop);
    else
      IL.Emit(System.Reflection.Emit.OpCodes.Unbox_Any, result);
    IL.Emit(System.Reflection.Emit.OpCodes.Ret);
  }

  public void EmitArg(System.Reflection.Emit.ILGenerator IL, int i, System.Type t) {
    IL.Emit(System.Reflection.Emit.OpCodes.Ldarg, (short)i);
    if (t.IsValueType)
      IL.Emit(System.Reflection.Emit.OpCodes.Box, t);
  }

  public unsafe void EmitField(System.Collections.Hashtable _NamespaceDictionary, LOCALP* fld, ulong flags) {
    string name = Module1.SymToString(*(long*)fld);
    System.Type t = GetActiveType(_NamespaceDictionary, ((Pocket**)fld)[1], flags, typeof(object), null);
    if ((flags & 0x100) != 0) {
      DefineAccessor(name, t, DefineTriggeredGetter(fld, t), true);
      DefineAccessor(name, t, DefineTriggeredSetter(fld, t), false);
      return;
    }
    bool shared = (flags & 0x40) != 0;
    System.Reflection.Emit.FieldBuilder fb = _TypeBuilder.DefineField(name, t, System.Reflection.FieldAttributes.Public | (shared ? System.Reflection.FieldAttributes.Static : 0));
    Pocket* init = ((Pocket**)fld)[2];
    if (init == null)
      return;
    System.IO.MemoryStream ms = new System.IO.MemoryStream();
    new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(ms, Module1.PockToType(sdyalog, init, -1, t));
    fb.SetCustomAttribute(new System.Reflection.Emit.CustomAttributeBuilder(typeof(InitialFieldValue).GetConstructor(new System.Type[] { typeof(byte[]) }), new object[] { ms.ToArray() }));
    (shared ? _InitializedSharedFields : _InitializedInstanceFields).Add(fb);
  }

  // an event with a delegate field behind it
  public unsafe void EmitEvent(System.Collections.Hashtable _NamespaceDictionary, LOCALP* @event) {
    string name = Module1.SymToString(*(long*)@event);
    System.Type t = GetActiveType(_NamespaceDictionary, ((Pocket**)@event)[1], 0, typeof(System.EventHandler), null);
    System.Reflection.Emit.FieldBuilder fb = _TypeBuilder.DefineField(name, t, System.Reflection.FieldAttributes.Private);
    System.Reflection.Emit.EventBuilder eb = _TypeBuilder.DefineEvent(name, System.Reflection.EventAttributes.None, t);
    eb.SetAddOnMethod(DefineEventAccessor("add_" + name, fb, typeof(System.Delegate).GetMethod("Combine", new System.Type[] { typeof(System.Delegate), typeof(System.Delegate) })));
    eb.SetRemoveOnMethod(DefineEventAccessor("remove_" + name, fb, typeof(System.Delegate).GetMethod("Remove")));
    _EventTypes.Add(t);
  }

  public System.Reflection.Emit.MethodBuilder DefineEventAccessor(string name, System.Reflection.Emit.FieldBuilder fb, System.Reflection.MethodInfo op) {
    System.Reflection.Emit.MethodBuilder mb = _TypeBuilder.DefineMethod(name, System.Reflection.MethodAttributes.Public | System.Reflection.MethodAttributes.SpecialName | System.Reflection.MethodAttributes.HideBySig, null, new System.Type[] { fb.FieldType });
    System.Reflection.Emit.ILGenerator IL = mb.GetILGenerator();
    IL.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
    IL.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
    IL.Emit(System.Reflection.Emit.OpCodes.Ldfld, fb);
    IL.Emit(System.Reflection.Emit.OpCodes.Ldarg_1);
    IL.Emit(System.Reflection.Emit.OpCodes.Call, op);
    IL.Emit(System.Reflection.Emit.OpCodes.Castclass, fb.FieldType);
    IL.Emit(System.Reflection.Emit.OpCodes.Stfld, fb);
    IL.Emit(System.Reflection.Emit.OpCodes.Ret);
    return mb;
  }

  public int FinalizeNamespace() {
    if (IsInterface() == 0) {
      DefineInstanceFieldInitializers();
      DefineSharedFieldInitializers();
    }
    _TypeBuilder.CreateType();
    return 1;
  }
}
