using System;
using System.Globalization;
using Telsalin;
using TelsalinHost;
using Xunit;

public class DecimalTests
{
  public static decimal Half(decimal d) { return d / 2; }
  public static Dec128 Third() { return Dec128.One / new Dec128(3); }

  [Fact]
  public void ArithmeticIsDecimal()
  {
    Assert.Equal(Dec128.Parse("0.3", CultureInfo.InvariantCulture), new Dec128(0.1) + new Dec128(0.2));
    Assert.Equal("0.3333333333333333333333333333333333", Third().ToString(null, CultureInfo.InvariantCulture));
    Assert.Equal(new Dec128(1), new Dec128(7) % new Dec128(3));
    Assert.Equal(new Dec128(-6), new Dec128(2) * new Dec128(-3));
    Assert.Throws<DivideByZeroException>(() => Dec128.One / Dec128.Zero);
  }

  [Fact]
  public void OrderRoundAndConvert()
  {
    Dec128 neg = new Dec128(-2), zero = Dec128.Zero, pos = new Dec128(0.5);
    Assert.True(neg < zero && zero < pos && pos > neg && neg <= new Dec128(-2) && neg != pos);
    Assert.Equal(-1, neg.CompareTo((object)pos));
    Assert.Equal(new Dec128(2), Dec128.Round(new Dec128(2.5)));
    Assert.Equal(new Dec128(3), Dec128.Round(new Dec128(2.5), MidpointRounding.AwayFromZero));
    Assert.Equal(new Dec128(1.24), Dec128.Round(new Dec128(1.235), 2));
    Assert.Equal(42, Dec128.ToInt32(new Dec128(42.9)));
    Assert.Throws<OverflowException>(() => Dec128.ToInt32(Dec128.MaxValue));
    Assert.Equal(0.5, (double)pos);
  }

  [Fact]
  public void ParseAndToStringHonourTheProvider()
  {
    Dec128 d = Dec128.Parse("-123.456", CultureInfo.InvariantCulture);
    Assert.Equal("-123.456", d.ToString(CultureInfo.InvariantCulture));
    CultureInfo de = CultureInfo.GetCultureInfo("de-DE");
    Assert.Equal("-123,456", d.ToString(de));
    Assert.Equal(d, Dec128.Parse("-123,456", de));
    Assert.Throws<FormatException>(() => Dec128.Parse("abc", CultureInfo.InvariantCulture));
  }

  [Fact]
  public void DecimalArraysCrossAsDecf()
  {
    using (Host host = new Host())
    {
      IntPtr t = Host.Save(typeof(DecimalTests));
      object r;
      Assert.Equal(0, host.Call(IntPtr.Zero, host.Members(IntPtr.Zero, t, "Half"), Dec128.Parse("2.5", CultureInfo.InvariantCulture), out r));
      Assert.Equal(Dec128.Parse("1.25", CultureInfo.InvariantCulture), r);
      host.Call(IntPtr.Zero, host.Members(IntPtr.Zero, t, "Third"), null, out r);
      Assert.Equal(Third(), r);
      Assert.Equal(new[] { 1.5m, -2m }, host.Value(host.Pock(new[] { 1.5m, -2m }), typeof(decimal[])));
    }
  }
}
