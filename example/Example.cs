// The host's part, through the stand-in: start the bridge, load an assembly,
// make an object, call its methods and print what comes back.
using System;
using TelsalinHost;

unsafe class Example
{
  static void Main()
  {
    using (Host host = new Host())
    {
      IntPtr asms = host.LoadAssemblies("mscorlib.dll,System.dll");
      IntPtr sb = host.New(asms, "System.Text.StringBuilder", IntPtr.Zero, "Hello");
      object r;
      host.Call(sb, host.Members(sb, IntPtr.Zero, "Append"), ", .NET", out r);
      host.Call(sb, host.Members(sb, IntPtr.Zero, "ToString"), null, out r);
      Console.WriteLine(r);

      int rc = host.Call(sb, host.Members(sb, IntPtr.Zero, "Insert"), new object[] { 99, "!" }, out r);
      Console.WriteLine("Insert at 99: error " + rc);
      ((delegate* unmanaged[Cdecl]<IntPtr, IntPtr, int, int>)host.Entry("DisplayException"))(host.sd, host.LastException, 0);
      foreach (string line in host.Session)
        Console.WriteLine(line);
    }
  }
}
