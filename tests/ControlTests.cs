using System;
using System.Data;
using System.Windows.Forms;
using TelsalinHost;
using Xunit;

public unsafe class ControlTests
{
  [Fact]
  public void ControlIsLoadedInAContainer()
  {
    using (Host host = new Host())
    {
      IntPtr asms = host.LoadAssemblies("System.Windows.Forms.dll");
      IntPtr inner;
      IntPtr c;
      fixed (char* name = "System.Windows.Forms.Button")
        c = ((delegate* unmanaged[Cdecl]<IntPtr, IntPtr, char*, IntPtr, IntPtr*, IntPtr>)host.Entry("NetControlLoad"))(host.sd, asms, name, host.Local(IntPtr.Zero), &inner);
      Control container = (Control)Host.Target(c);
      Button button = (Button)Host.Target(inner);
      container.Size = new System.Drawing.Size(120, 40);
      Assert.Equal(120, button.Width);
      Assert.Equal(40, button.Height);
      Assert.NotEqual(IntPtr.Zero, ((delegate* unmanaged[Cdecl]<IntPtr, IntPtr, IntPtr>)host.Entry("GetControlHandle"))(host.sd, inner));
      IntPtr unknown;
      Assert.Equal(1, ((delegate* unmanaged[Cdecl]<IntPtr, IntPtr, IntPtr*, int>)host.Entry("NetControlGetIUnknown"))(host.sd, c, &unknown));
      Assert.NotEqual(IntPtr.Zero, unknown);
    }
  }

  [Fact]
  public void DataTableRowsRoundTrip()
  {
    using (Host host = new Host())
    {
      DataTable dt = new DataTable();
      dt.Columns.Add("N", typeof(int));
      dt.Columns.Add("S", typeof(string));
      IntPtr h = Host.Save(dt);
      object[,] m = { { 1, "one" }, { 2, "two" } };
      var set = (delegate* unmanaged[Cdecl]<IntPtr, IntPtr, IntPtr, IntPtr, int>)host.Entry("SetDataTableContents");
      Assert.Equal(0, set(host.sd, h, host.Local(host.Pock(m)), host.Local(host.Pock(new bool[2, 2]))));
      Assert.Equal("two", dt.Rows[1]["S"]);
      IntPtr data = host.Local(IntPtr.Zero), flags = host.Local(IntPtr.Zero);
      Assert.Equal(2, ((delegate* unmanaged[Cdecl]<IntPtr, IntPtr, IntPtr, IntPtr, int>)host.Entry("GetDataTableContents"))(host.sd, h, data, flags));
      Assert.Equal(m, host.Value(*(IntPtr*)data, typeof(object)));
      Assert.Equal(new bool[2, 2], host.Value(*(IntPtr*)flags, typeof(bool[,])));
      Assert.Equal(0, set(host.sd, h, host.Local(host.Pock(new[,] { { 3, 4 } })), host.Local(host.Pock(new[,] { { false, true } }))));
      Assert.True(dt.Rows[0].IsNull(1));
      Assert.Equal(3, dt.Rows[0][0]);
    }
  }
}
