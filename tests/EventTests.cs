using System;
using System.Collections;
using TelsalinHost;
using TelsalinNet;
using Xunit;

public unsafe class EventTests
{
  public class Ticker
  {
    public event EventHandler Tick;
    public void Fire() { Tick?.Invoke(this, EventArgs.Empty); }
  }

  [Fact]
  public void EventCallsTheInterpreterFunctionUntilRemoved()
  {
    using (Host host = new Host())
    {
      object[] got = null;
      host.Functions["onTick"] = a => { got = (object[])a; return null; };
      Ticker ticker = new Ticker(), other = new Ticker();
      IntPtr h = Host.Save(ticker);
      IntPtr events = Host.Save(new Hashtable());
      var set = (delegate* unmanaged[Cdecl]<IntPtr, IntPtr, int, IntPtr, int, int, char*, char*, int>)host.Entry("SetEventHandler");
      fixed (char* name = "Tick", fn = "onTick")
      {
        Assert.Equal(1, set(host.sd, h, 0, events, 7, 3, name, fn));
        Assert.Equal(1, set(host.sd, Host.Save(other), 0, Host.Save(new Hashtable()), 8, 4, name, fn));
      }
      ticker.Fire();
      Assert.Same(ticker, got[0]);
      Assert.Same(EventArgs.Empty, got[1]);
      Assert.Equal(new[] { 7, 3 }, new[] { host.LastTarget, host.LastClass });
      other.Fire();
      Assert.Same(other, got[0]);
      Assert.Equal(new[] { 8, 4 }, new[] { host.LastTarget, host.LastClass });

      got = null;
      fixed (char* name = "Tick")
        Assert.Equal(0, ((delegate* unmanaged[Cdecl]<IntPtr, IntPtr, char*, IntPtr, int>)host.Entry("RaiseEvent"))(host.sd, h, name, host.Local(host.Pock(new object[] { "sender", EventArgs.Empty }))));
      Assert.Equal("sender", got[0]);

      got = null;
      ((delegate* unmanaged[Cdecl]<IntPtr, IntPtr, IntPtr, int>)host.Entry("RemoveAllEvents"))(host.sd, h, events);
      ticker.Fire();
      Assert.Null(got);
    }
  }

  [Fact]
  public void DelegateMadeByLoadRunsTheInterpreterFunction()
  {
    using (Host host = new Host())
    {
      host.Functions["twice"] = a => 2 * (int)a;
      host.Functions["fails"] = a => throw new InvalidOperationException("DOMAIN ERROR");
      var f = (Func<int, int>)Host.Target(host.New(IntPtr.Zero, null, Host.Save(typeof(Func<int, int>)), new object[] { 0, 0, "twice" }));
      Assert.Equal(42, f(21));
      host.Functions["count"] = a => ((object[])a).Length;
      for (int i = 0; i < 2; i++)
        Assert.Equal(2, ((Comparison<int>)Host.Target(host.New(IntPtr.Zero, null, Host.Save(typeof(Comparison<int>)), new object[] { 0, 0, "count" })))(1, 5));
      var g = (Func<int, int>)Host.Target(host.New(IntPtr.Zero, null, Host.Save(typeof(Func<int, int>)), new object[] { 0, 0, "fails" }));
      TelsalinException e = Assert.Throws<TelsalinException>(() => g(1));
      Assert.Equal(11, e.error);
      Assert.Equal("DOMAIN ERROR", e.Message);
    }
  }
}
