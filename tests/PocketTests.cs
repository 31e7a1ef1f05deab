using System;
using TelsalinHost;
using Xunit;

public unsafe class PocketTests
{
  [Fact]
  public void ArraysKeepTheirRankAndValues()
  {
    using (Host host = new Host())
    {
      IntPtr v = host.Pock(new[] { 1, 2, 300000 });
      Assert.Equal(new[] { 1, 2, 300000 }, host.Value(v, typeof(int[])));
      Assert.Equal(new short[] { 1, 2 }, host.Value(host.Pock(new short[] { 1, 2 }), typeof(short[])));
      Assert.Equal(new[] { 1, 2, 300000 }, host.Value(host.Pock(host.Value(v, typeof(object))), typeof(int[])));
      int[,] m = { { 1, 2, 3 }, { 4, 5, 6 } };
      Assert.Equal(m, host.Value(host.Pock(m), typeof(int[,])));
      bool[] b = { true, false, true };
      Assert.Equal(b, host.Value(host.Pock(b), typeof(bool[])));
      Assert.Equal(new byte[] { 1, 0, 1 }, host.Value(host.Pock(b), typeof(byte[])));
      Assert.Equal(new[] { 7 }, host.Value(host.Pock(7), typeof(int[])));
    }
  }

  [Fact]
  public void NumbersConvertOnlyWhenWholeAndInRange()
  {
    using (Host host = new Host())
    {
      Assert.Equal(3, host.Value(host.Pock(3.0), typeof(int)));
      Assert.Throws<OverflowException>(() => host.Value(host.Pock(3.5), typeof(int)));
      Assert.Throws<OverflowException>(() => host.Value(host.Pock(300), typeof(byte)));
      Assert.Equal((sbyte)-5, host.Value(host.Pock((short)-5), typeof(sbyte)));
      Assert.Equal(2.0, host.Value(host.Pock(2), typeof(double)));
      Assert.Equal(true, host.Value(host.Pock(1.0), typeof(bool)));
      Assert.Equal(DayOfWeek.Friday, host.Value(host.Pock(5), typeof(DayOfWeek)));
      Assert.Null(host.Value(host.Pock('a'), typeof(int)));
      Assert.Null(host.Value(host.Pock("gamma"), typeof(int[])));
      Assert.Equal(9007199254740993L, host.Value(host.Pock(9007199254740993m), typeof(long)));
      Assert.Throws<OverflowException>(() => host.Value(host.Pock(0.5m), typeof(long)));
    }
  }

  [Fact]
  public void CharactersBecomeStringsOrCharArrays()
  {
    using (Host host = new Host())
    {
      IntPtr s = host.Pock("héllo");
      Assert.Equal("héllo", host.Value(s, typeof(string)));
      Assert.Equal("héllo".ToCharArray(), host.Value(s, typeof(char[])));
      Assert.Equal(new[] { "héllo" }, host.Value(s, typeof(string[])));
      Assert.Equal('x', host.Value(host.Pock('x'), typeof(char)));
      Assert.Equal(new[,] { { 'a', 'b' }, { 'c', 'd' } }, host.Value(host.Pock(new[,] { { 'a', 'b' }, { 'c', 'd' } }), typeof(object)));
    }
  }

  [Fact]
  public void NestedArraysAndRefsThroughTheTable()
  {
    using (Host host = new Host())
    {
      var toPock = (delegate* unmanaged[Cdecl]<IntPtr, IntPtr, int, IntPtr>)host.Entry("delObjectToPock");
      var toType = (delegate* unmanaged[Cdecl]<IntPtr, IntPtr, IntPtr, IntPtr>)host.Entry("delPockToType");
      Version ver = new Version(1, 2);
      IntPtr nested = toPock(host.sd, Host.Save(new object[] { 1, "ab", new[] { 2.5, 3 }, ver, null }), 1);
      object[] o = (object[])Host.Target(toType(host.sd, nested, Host.Save(typeof(object[]))));
      Assert.Equal(new object[] { 1, "ab", new[] { 2.5, 3 }, ver, null }, o);
      Assert.Same(ver, o[3]);
      Assert.Same(ver, host.Value(host.Pock(ver), typeof(Version)));
      Assert.Same(ver, host.Value(host.Pock(ver), typeof(object)));
    }
  }
}
