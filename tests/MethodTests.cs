using System;
using System.Text;
using Telsalin;
using TelsalinHost;
using Xunit;

public unsafe class MethodTests
{
  struct FromApl
  {
    public IntPtr methods, args;
    public int match;
  }

  public class Overloads
  {
    public static string F(int i) { return "int"; }
    public static string F(double d) { return "double"; }
    public static string F(string s) { return "string"; }
    public static string F(int i, string s) { return "int,string"; }
  }

  [Fact]
  public void ConstructorIsChosenByArgumentTypes()
  {
    using (Host host = new Host())
    {
      IntPtr sbType = Host.Save(typeof(StringBuilder));
      StringBuilder a = (StringBuilder)Host.Target(host.New(IntPtr.Zero, null, sbType, "abc"));
      StringBuilder b = (StringBuilder)Host.Target(host.New(IntPtr.Zero, null, sbType, 100));
      Assert.Equal("abc", a.ToString());
      Assert.Equal(0, b.Length);
      Assert.Equal(100, b.Capacity);
      Assert.IsType<DateTime>(Host.Target(host.New(IntPtr.Zero, null, Host.Save(typeof(DateTime)), null)));
    }
  }

  [Fact]
  public void OverloadIsChosenByScore()
  {
    using (Host host = new Host())
    {
      IntPtr t = Host.Save(typeof(Overloads));
      IntPtr f = host.Members(IntPtr.Zero, t, "F");
      object r;
      Assert.Equal(0, host.Call(IntPtr.Zero, f, 3, out r));
      Assert.Equal("int", r);
      host.Call(IntPtr.Zero, f, 3.5, out r);
      Assert.Equal("double", r);
      host.Call(IntPtr.Zero, f, "x", out r);
      Assert.Equal("string", r);
      host.Call(IntPtr.Zero, f, new object[] { 1, "x" }, out r);
      Assert.Equal("int,string", r);
      host.Call(IntPtr.Zero, host.Members(IntPtr.Zero, Host.Save(typeof(string)), "Concat"), new object[] { "ab", "cd" }, out r);
      Assert.Equal("abcd", r);
      host.Call(IntPtr.Zero, host.Members(IntPtr.Zero, Host.Save(typeof(System.IO.Path)), "Combine"), "gamma", out r);
      Assert.Equal("gamma", r);

      var find = (delegate* unmanaged[Cdecl]<IntPtr, FromApl*, int>)host.Entry("FindMethodMatch");
      FromApl q = new FromApl { methods = f, args = host.Local(host.Pock(2.5)) };
      Assert.Equal(1, find(host.sd, &q));
      Assert.Equal(typeof(double), ((System.Reflection.MethodInfo)((System.Reflection.MemberInfo[])Host.Target(f))[q.match]).GetParameters()[0].ParameterType);
      q.args = host.Local(host.Pock(new Version(1, 0)));
      Assert.Equal(0, find(host.sd, &q));
      Assert.Equal(-1, q.match);
    }
  }

  [Fact]
  public void OutParameterIsWrittenBack()
  {
    using (Host host = new Host())
    {
      IntPtr byref = host.New(IntPtr.Zero, null, Host.Save(typeof(ByRef)), null);
      IntPtr tryParse = host.Members(IntPtr.Zero, Host.Save(typeof(int)), "TryParse");
      object r;
      Assert.Equal(0, host.Call(IntPtr.Zero, tryParse, new object[] { "42", Host.Target(byref) }, out r));
      Assert.Equal(true, r);
      Assert.Equal(42, ((ByRef)Host.Target(byref)).Value);
    }
  }

  [Fact]
  public void FailuresReachTheHost()
  {
    using (Host host = new Host())
    {
      object r;
      IntPtr parse = host.Members(IntPtr.Zero, Host.Save(typeof(int)), "Parse");
      Assert.Equal(90, host.Call(IntPtr.Zero, parse, "x", out r));
      Assert.IsType<FormatException>(Host.Target(host.LastException));
      Assert.Equal(90, host.Call(IntPtr.Zero, host.Members(IntPtr.Zero, Host.Save(typeof(Math)), "Max"), new[] { 1, 2, 3 }, out r));
      Assert.Contains("Max", ((MissingMethodException)Host.Target(host.LastException)).Message);
      var toType = (delegate* unmanaged[Cdecl]<IntPtr, IntPtr, IntPtr, IntPtr>)host.Entry("delPockToType");
      Assert.Equal(IntPtr.Zero, toType(host.sd, host.Pock(new[] { 4, 5, -6 }), Host.Save(typeof(byte[]))));
      Assert.IsType<OverflowException>(Host.Target(host.LastException));
      Assert.Equal(IntPtr.Zero, host.New(IntPtr.Zero, null, Host.Save(typeof(Version)), true));
      Assert.IsType<MissingMethodException>(Host.Target(host.LastException));
    }
  }
}
