using System;
using System.Reflection.Emit;
using System.Reflection;
using Microsoft.Win32;


public class TelsalinDelegateAssembly
{

  private static AssemblyBuilder _assembly;

  public static AssemblyBuilder GetAssembly()
  {
    return _assembly;
  }

  static TelsalinDelegateAssembly()
  {
    AssemblyName _name = new AssemblyName();
    _name.Name = "Telsalin APL Delegate Assembly";

    _assembly = AppDomain.CurrentDomain
    .DefineDynamicAssembly(_name, AssemblyBuilderAccess.Run);
  }
}
