using System;
using System.Reflection;

namespace Telsalin.Diagnostics
{
}

namespace TelsalinNet
{
  public class TelsalinException : Exception
  {
    public int error;
    public string stack;

    public TelsalinException(int error, string msg, string stack, string source) : base(msg)
    {
      this.error = error;
      this.stack = stack;
      Source = source;
    }

    public override string StackTrace
    {
      get { return stack; }
    }
  }

  public class Utils
  {
    public static bool ObjectIsArray(object o)
    {
      return o is Array;
    }

    public static bool IsVoid(Type t)
    {
      return t == typeof(void);
    }

    public static string FindDefaultProperty(Type t)
    {
      object[] atts = t.GetCustomAttributes(typeof(DefaultMemberAttribute), true);
      if (atts.Length == 0)
        return null;
      return (atts[0] as DefaultMemberAttribute).MemberName;
    }

    public static bool IsTargetInvocationException(Exception e)
    {
      return e is TargetInvocationException;
    }

    public static bool IsThreadAbortException(Exception e)
    {
      return e is System.Threading.ThreadAbortException;
    }

    public static string NetInstallDir()
    {
      return System.IO.Path.GetFullPath(System.Runtime.InteropServices.RuntimeEnvironment.GetRuntimeDirectory() + System.IO.Path.DirectorySeparatorChar);
    }

    public static bool Type_IsArray(Type t)
    {
      return t.IsArray;
    }

    public static bool Type_IsSystemArray(Type t)
    {
      return t == typeof(Array);
    }

    public static Type typeof_Object()
    {
      return typeof(object);
    }
  }
}
