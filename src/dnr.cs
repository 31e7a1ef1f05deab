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

  public int _ptrs;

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
    System.Reflection.Emit.MethodBuilder _get_idx = _TypeBuilder.DefineMethod("$get_idx", System.Reflection.MethodAttributes.Private | System.Reflection.MethodAttributes.Virtual, typeof(int), null);
    this._get_idx = _get_idx;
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
    System.Reflection.MethodAttributes methodAttributes = System.Reflection.MethodAttributes.PrivateScope;
    return ((_nsr_flags & 65536) == 0) ? methodAttributes : System.Reflection.MethodAttributes.Abstract;
  }

  public System.Reflection.Emit.MethodBuilder TypeBuilder_DefineVirtualMethod(System.Reflection.Emit.TypeBuilder _TypeBuilder, string name, System.Type Result, System.Type[] ArgTypes) {
    System.Reflection.MethodAttributes methodAttributes = System.Reflection.MethodAttributes.PrivateScope;
    return _TypeBuilder.DefineMethod(name, ((((((_nsr_flags & 65536) != 0) ? System.Reflection.MethodAttributes.Abstract : methodAttributes) | System.Reflection.MethodAttributes.FamANDAssem) | System.Reflection.MethodAttributes.Family) | System.Reflection.MethodAttributes.Virtual) | System.Reflection.MethodAttributes.HideBySig, Result, ArgTypes);
  }

  public System.Reflection.Emit.MethodBuilder TypeBuilder_DefineMethod(System.Reflection.Emit.TypeBuilder _TypeBuilder, string name, System.Type Result, System.Type[] ArgTypes) {
    System.Reflection.MethodAttributes methodAttributes = System.Reflection.MethodAttributes.PrivateScope;
    return _TypeBuilder.DefineMethod(name, (((((_nsr_flags & 65536) != 0) ? System.Reflection.MethodAttributes.Abstract : methodAttributes) | System.Reflection.MethodAttributes.FamANDAssem) | System.Reflection.MethodAttributes.Family) | System.Reflection.MethodAttributes.HideBySig, Result, ArgTypes);
  }

  public System.Reflection.Emit.MethodBuilder TypeBuilder_DefineFamilyMethod(System.Reflection.Emit.TypeBuilder _TypeBuilder, string name, System.Type Result, System.Type[] ArgTypes) {
    System.Reflection.MethodAttributes methodAttributes = System.Reflection.MethodAttributes.PrivateScope;
    return _TypeBuilder.DefineMethod(name, ((((_nsr_flags & 65536) != 0) ? System.Reflection.MethodAttributes.Abstract : methodAttributes) | System.Reflection.MethodAttributes.Family | System.Reflection.MethodAttributes.Virtual) | System.Reflection.MethodAttributes.HideBySig, Result, ArgTypes);
  }

  public System.Reflection.Emit.MethodBuilder TypeBuilder_DefinePrivateMethod(System.Reflection.Emit.TypeBuilder _TypeBuilder, string name, System.Type Result, System.Type[] ArgTypes) {
    System.Reflection.MethodAttributes methodAttributes = System.Reflection.MethodAttributes.PrivateScope;
    return _TypeBuilder.DefineMethod(name, ((((_nsr_flags & 65536) != 0) ? System.Reflection.MethodAttributes.Abstract : methodAttributes) | System.Reflection.MethodAttributes.Private | System.Reflection.MethodAttributes.Virtual) | System.Reflection.MethodAttributes.HideBySig, Result, ArgTypes);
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
    System.Type[] array = new System.Type[(uint)con.GetParameters().Length];
    for (int i = 0; i < con.GetParameters().Length; i++)
      array[i] = con.GetParameters()[i].ParameterType;
    System.Reflection.Emit.ILGenerator iLGenerator = tBuilder.DefineMethod("BaseConstructor", ((((_nsr_flags & 65536) != 0) ? System.Reflection.MethodAttributes.Abstract : System.Reflection.MethodAttributes.PrivateScope) | System.Reflection.MethodAttributes.Private | System.Reflection.MethodAttributes.Virtual) | System.Reflection.MethodAttributes.HideBySig, null, array).GetILGenerator();
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
    for (int j = 1; j <= con.GetParameters().Length; j++)
      iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg, j);
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Call, con);
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ret);
  }

  public int EmitBaseConstructor(System.Reflection.Emit.TypeBuilder tb, System.Reflection.Emit.ILGenerator IL) {
    System.Type baseType = tb.BaseType;
    System.Reflection.ParameterModifier[] modifiers = new System.Reflection.ParameterModifier[0];
    baseType.ToString();
    System.Reflection.ConstructorInfo constructor = baseType.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new System.Type[0], modifiers);
    if (constructor != null) {
      IL.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
      IL.Emit(System.Reflection.Emit.OpCodes.Callvirt, constructor);
      return 1;
    }
    return 0;
  }

  public void EmitClassConstructorBody(System.Reflection.Emit.ILGenerator IL, string FnName) {
    if (0 == _ptrs) {
      System.Type typeFromHandle = typeof(ToTelsalin);
      typeof(object).GetMethod("ToString");
      System.Type[] types = new System.Type[6]
      {
        typeof(System.Reflection.Assembly),
        typeof(string),
        typeof(int),
        typeof(System.Type),
        typeof(string),
        typeof(string)
      };
      System.Reflection.ConstructorInfo constructor = typeFromHandle.GetConstructor(types);
      System.Reflection.MethodInfo method = typeof(System.Type).GetMethod("GetTypeFromHandle");
      System.Reflection.MethodInfo method2 = types[0].GetMethod("GetExecutingAssembly");
      IL.Emit(System.Reflection.Emit.OpCodes.Call, method2);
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
      IL.Emit(System.Reflection.Emit.OpCodes.Call, _InitializeSharedFields);
    }
  }

  public unsafe void EmitConstructorBody(System.Reflection.Emit.ILGenerator IL) {
    System.Type typeFromHandle = typeof(ToTelsalin);
    typeof(object).GetMethod("ToString");
    if (0 != _ptrs) {
      System.Type[] types = new System.Type[4]
      {
        typeof(System.IntPtr),
        typeof(System.IntPtr),
        typeof(int),
        typeof(int)
      };
      System.Reflection.ConstructorInfo constructor = typeFromHandle.GetConstructor(types);
      IL.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
      IL.Emit(System.Reflection.Emit.OpCodes.Ldc_I4, (int)sdyalog);
      IL.Emit(System.Reflection.Emit.OpCodes.Ldc_I4, _ptrs);
      IL.Emit(System.Reflection.Emit.OpCodes.Ldc_I4, _idxTemplate);
      IL.Emit(System.Reflection.Emit.OpCodes.Ldc_I4, _debug);
      IL.Emit(System.Reflection.Emit.OpCodes.Newobj, constructor);
      IL.Emit(System.Reflection.Emit.OpCodes.Stfld, _ToTelsalinBuilder);
    }
    IL.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
    IL.Emit(System.Reflection.Emit.OpCodes.Call, _InitializeInstanceFields);
    IL.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
    IL.Emit(System.Reflection.Emit.OpCodes.Ldsfld, _ToTelsalinBuilder);
    IL.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
    IL.Emit(System.Reflection.Emit.OpCodes.Ldnull);
    IL.Emit(System.Reflection.Emit.OpCodes.Call, typeFromHandle.GetMethod("InstanceCreate"));
    IL.Emit(System.Reflection.Emit.OpCodes.Stfld, _idxBuilder);
  }

  public void AddSerializationAttribute() {
    object[] constructorArgs = new object[0];
    System.Type[] constructorArgTypes = new System.Type[0];
    System.Reflection.Emit.CustomAttributeBuilder customBuilder = new System.Reflection.Emit.CustomAttributeBuilder(typeof(System.SerializableAttribute).GetConstructor(constructorArgTypes), constructorArgs);
    _TypeBuilder.SetCustomAttribute(customBuilder);
  }

  public void EmitInstanceFieldInitializerIL(System.Reflection.Emit.ILGenerator IL, System.Reflection.Emit.FieldBuilder et) {
    System.Type typeFromHandle = typeof(System.Type);
    System.Reflection.MethodInfo method = typeFromHandle.GetMethod("GetTypeFromHandle");
    System.Type typeFromHandle2 = typeof(ToTelsalin);
    IL.Emit(System.Reflection.Emit.OpCodes.Ldsfld, _ToTelsalinBuilder);
    IL.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
    IL.Emit(System.Reflection.Emit.OpCodes.Ldtoken, _TypeBuilder);
    IL.Emit(System.Reflection.Emit.OpCodes.Call, method);
    IL.Emit(System.Reflection.Emit.OpCodes.Ldstr, et.Name);
    IL.Emit(System.Reflection.Emit.OpCodes.Call, typeFromHandle2.GetMethod("InitializeInstanceField"));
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
    System.Type typeFromHandle = typeof(System.Type);
    System.Reflection.MethodInfo method = typeFromHandle.GetMethod("GetTypeFromHandle");
    System.Type typeFromHandle2 = typeof(ToTelsalin);
    IL.Emit(System.Reflection.Emit.OpCodes.Ldsfld, _ToTelsalinBuilder);
    IL.Emit(System.Reflection.Emit.OpCodes.Ldtoken, _TypeBuilder);
    IL.Emit(System.Reflection.Emit.OpCodes.Call, method);
    IL.Emit(System.Reflection.Emit.OpCodes.Ldstr, et.Name);
    IL.Emit(System.Reflection.Emit.OpCodes.Call, typeFromHandle2.GetMethod("InitializeSharedField"));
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
    int num = name.LastIndexOf('.');
    string text = name.Substring(num + 1);
    if ((flags & 8) != 0 && !text.StartsWith("set_")) {
      text = "set_" + text;
    }
    if ((flags & 0x10) != 0 && !text.StartsWith("get_")) {
      text = "get_" + text;
    }
    if (full) {
      text = name.Substring(0, num + 1) + text;
    }
    return text;
  }

  public void OverrideInterfaceMethod(System.Reflection.MethodInfo fnBuilder, string name, ulong flags) {
    int num = name.LastIndexOf('.');
    string text = name.Substring(0, num);
    string text2 = GetPropertyAccessorName(name, flags, full: false);
    System.Type iType = Module1._IsType(_assemblies, text);
    if (iType != null) {
      System.Reflection.MethodInfo iMethod = iType.GetMethod(text2);
      _TypeBuilder.DefineMethodOverride(fnBuilder, iMethod);
    }
  }

  public void EmitBaseDefinitionCall(System.Reflection.Emit.MethodBuilder fnBuilder, System.Type[] ArgTypes) {
    if ((fnBuilder.Attributes & System.Reflection.MethodAttributes.Virtual) == 0)
      return;
    System.Reflection.MethodInfo method = _TypeBuilder.BaseType.GetMethod(fnBuilder.Name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, ArgTypes, null);
    if (method != null) {
      string name = "$BASE" + fnBuilder.Name;
      System.Reflection.Emit.ILGenerator iLGenerator = _TypeBuilder.DefineMethod(name, fnBuilder.Attributes, fnBuilder.ReturnType, ArgTypes).GetILGenerator();
      for (int i = 0; i <= ArgTypes.Length; i++)
        iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg, i);
      iLGenerator.Emit(System.Reflection.Emit.OpCodes.Call, method);
      iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ret);
    }
  }

  public unsafe System.Reflection.Emit.MethodBuilder DefineTriggeredGetter(LOCALP* fld, System.Type FieldType) {
    string item = Module1.SymToString(*(long*)(void*)fld);
    System.Reflection.Emit.MethodBuilder methodBuilder = _TypeBuilder.DefineMethod("get_" + item, System.Reflection.MethodAttributes.FamANDAssem | System.Reflection.MethodAttributes.Family | System.Reflection.MethodAttributes.HideBySig | System.Reflection.MethodAttributes.SpecialName, FieldType, null);
    System.Reflection.Emit.ILGenerator iLGenerator = methodBuilder.GetILGenerator();
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldsfld, _ToTelsalinBuilder);
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldfld, _idxBuilder);
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldstr, item);
    System.Reflection.MethodInfo method = typeof(System.Type).GetMethod("GetTypeFromHandle");
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldtoken, FieldType);
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Call, method);
    System.Reflection.MethodInfo method2 = typeof(ToTelsalin).GetMethod("GetTriggeredField");
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Call, method2);
    if (FieldType.IsValueType) {
      iLGenerator.Emit(System.Reflection.Emit.OpCodes.Unbox, FieldType);
    }
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ret);
    return methodBuilder;
  }

  public unsafe System.Reflection.Emit.MethodBuilder DefineTriggeredSetter(LOCALP* fld, System.Type FieldType) {
    string item = Module1.SymToString(*(long*)(void*)fld);
    System.Type[] array = new System.Type[1]
    {
      FieldType
    };
    System.Reflection.Emit.MethodBuilder methodBuilder = _TypeBuilder.DefineMethod("set_" + item, System.Reflection.MethodAttributes.FamANDAssem | System.Reflection.MethodAttributes.Family | System.Reflection.MethodAttributes.HideBySig | System.Reflection.MethodAttributes.SpecialName, null, array);
    System.Reflection.Emit.ILGenerator iLGenerator = methodBuilder.GetILGenerator();
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldsfld, _ToTelsalinBuilder);
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldfld, _idxBuilder);
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldstr, item);
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_1);
    System.Reflection.MethodInfo method = typeof(System.Type).GetMethod("GetTypeFromHandle");
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldtoken, FieldType);
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Call, method);
    if (FieldType.IsValueType) {
      iLGenerator.Emit(System.Reflection.Emit.OpCodes.Box, FieldType);
    }
    System.Reflection.MethodInfo method2 = typeof(ToTelsalin).GetMethod("SetTriggeredField");
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Call, method2);
    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ret);
    return methodBuilder;
  }

  public unsafe TelsalinNamespace AddNamespace(LOCALP* Class, int id, char* name, char* @base, char* ints, char* file, void* asms, int dbg) {
    throw new System.NotImplementedException();
  }

  public unsafe void EmitFunctionOverloads(System.Collections.Hashtable _NamespaceDictionary, LOCALP* Fn) {
    throw new System.NotImplementedException();
  }

  public unsafe void EmitField(System.Collections.Hashtable _NamespaceDictionary, LOCALP* fld, ulong flags) {
    throw new System.NotImplementedException();
  }

  public unsafe void EmitEvent(System.Collections.Hashtable _NamespaceDictionary, LOCALP* @event) {
    throw new System.NotImplementedException();
  }

  public int FinalizeNamespace() {
    throw new System.NotImplementedException();
  }

  public unsafe FunctionDefinition[] GetFunctionDefinitions(LOCALP* Fn) {
    throw new System.NotImplementedException();
  }

  public unsafe System.Type GetActiveType(System.Collections.Hashtable _NamespaceDictionary, Pocket* p, ulong flags, System.Type tDefault, char* desc, int check) {
    throw new System.NotImplementedException();
  }
}
