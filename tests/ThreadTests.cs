using System;
using System.Threading;
using TelsalinHost;
using Xunit;

public unsafe class ThreadTests
{
  [Fact]
  public void WorkerThreadCallRunsOnTheInterpreterThread()
  {
    using (Host host = new Host())
    {
      host.Functions["where"] = a => Thread.CurrentThread.ManagedThreadId + (int)a;
      var f = (Func<int, int>)Host.Target(host.New(IntPtr.Zero, null, Host.Save(typeof(Func<int, int>)), new object[] { 0, 0, "where" }));
      int answer = 0;
      Thread worker = new Thread(() => answer = f(1000));
      worker.Start();
      host.Pump(() => !worker.IsAlive);
      Assert.Equal(Thread.CurrentThread.ManagedThreadId + 1000, answer);
    }
  }

  struct Map
  {
    public IntPtr sync, exception;
    public int aborted;
  }

  [Fact]
  public void NetThreadIsAbortedOrHandsBackItsException()
  {
    using (Host host = new Host())
    {
      var create = (delegate* unmanaged[Cdecl]<IntPtr, Map*, int>)host.Entry("CreateNetThread");
      ManualResetEvent running = new ManualResetEvent(false);
      host.ThreadWork = m => { running.Set(); Thread.Sleep(Timeout.Infinite); return 0; };
      Map* map = (Map*)host.Alloc(sizeof(Map));
      *map = new Map();
      Assert.Equal(1, create(host.sd, map));
      running.WaitOne();
      Assert.Equal(1, ((delegate* unmanaged[Cdecl]<Map*, int>)host.Entry("AbortNetThread"))(map));
      Assert.Equal(1, map->aborted);

      host.ThreadWork = m => throw new InvalidOperationException("on the thread");
      *map = new Map();
      create(host.sd, map);
      ((ThreadSync)Host.Target(map->sync))._thread.Join();
      Assert.Equal("on the thread", ((Exception)Host.Target(map->exception)).Message);
    }
  }
}
