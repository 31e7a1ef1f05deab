/*
 * Dec128 wraps a 128-bit decimal floating-point value held as four Int32 words and hands all
 * arithmetic, comparison, rounding, parsing and text output to the Module1 decQuad functions,
 * casting its storage to an apldecf128 pointer for each call. Text is the bridge for most
 * conversions: Parse rewrites the culture's sign and separators to '-' and '.' before FromString,
 * ToString does the reverse, a double enters through its round-trip string, and integer and
 * Decimal results are read back from ToString by System.Decimal. The static constructor builds the
 * named constants through these same paths.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Reflection.Emit;
using System.Runtime.Serialization.Formatters.Binary;
using System.CodeDom.Compiler;
using Microsoft.CSharp;

namespace Telsalin
{
  [Serializable]	
  [ComVisibleAttribute(true)] [CLSCompliant(true)]
  public partial struct Dec128 : IFormattable, IComparable, IConvertible, IComparable<Dec128>, IEquatable<Dec128>
  {
    /// <summary>
    /// Sequential layout keeps the four words in declaration order, so a pointer to this struct can
    /// stand for the 16-byte native value passed to Module1.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct mydecf
    {
      public Int32 i0;
      public Int32 i1;
      public Int32 i2;
      public Int32 i3;
    }

    private mydecf _mvalue;

    /// <summary>
    /// Each thread has its own copy of this field; CT returns it by value in a new Dec128, so
    /// callers receive a copy.
    /// </summary>
    [ThreadStatic]
    private static mydecf _mqct = new mydecf();
    public static Dec128 CT
    {
      get
        {
          return new Dec128(_mqct);
        }
    }

    public static Dec128 MaxValue;
    public static Dec128 MinusOne;
    public static Dec128 MinValue;
    public static Dec128 One;
    public static Dec128 Zero;

    private Dec128(mydecf value)
    {
      _mvalue = value;
    }

    private bool _IsDec128(object obj)
    {
      return obj != null && obj.GetType().IsSubclassOf(this.GetType());
    }

    /// <summary>
    /// Returns the four storage words in declaration order.
    /// </summary>
    public static int[] GetBits(Dec128 d)
    {
      return new int[4] { d._mvalue.i0,
                          d._mvalue.i1,
                          d._mvalue.i2,
                          d._mvalue.i3 };
    }
    /// <summary>
    /// Only separators are rewritten; digits and exponent go to FromString unchanged, which throws
    /// FormatException on text the native parser rejects. The group separator must go first: with a
    /// culture using '.' for groups and ',' for decimals, "1.234,5" under AllowThousands becomes
    /// "1234,5" and then "1234.5", while converting ',' first would leave two points. Without
    /// AllowThousands, as from Parse(s, provider), "1.234,5" becomes "1.234.5" and throws.
    /// </summary>
    public static Dec128 Parse(string s, System.Globalization.NumberStyles style, IFormatProvider provider)
    {
      var numfmt = System.Globalization.NumberFormatInfo.GetInstance(provider);
      s = s.Trim();
      if ((style & System.Globalization.NumberStyles.AllowThousands) != 0)
        s = s.Replace(numfmt.NumberGroupSeparator, "");
      return FromString(s.Replace(numfmt.NegativeSign, "-").Replace(numfmt.NumberDecimalSeparator, "."));
    }
    public static Dec128 Parse(string s, System.Globalization.NumberStyles style)
    {
      var numfmt = System.Globalization.NumberFormatInfo.CurrentInfo;
      return Parse(s, style, numfmt);
    }
    public static Dec128 Parse(string s, IFormatProvider provider)
    {
      if (provider == null)
        {
          var numfmt = System.Globalization.NumberFormatInfo.CurrentInfo;
          provider = numfmt;
        }
      return Parse(s, System.Globalization.NumberStyles.Float, provider);
    }
    public static Dec128 Round(Dec128 d, int decimals)
    {
      return Round(d, decimals, MidpointRounding.ToEven);
    }
    /// <summary>
    /// Whole-number rounding with ties to even, so 2.5 gives 2 and 3.5 gives 4.
    /// </summary>
    public static Dec128 Round(Dec128 d)
    {
      return (Round(d, MidpointRounding.ToEven));
    }
    /// <summary>
    /// Maps the two supported midpoint modes to native rounding modes; any other MidpointRounding
    /// value throws ArgumentException, which also makes Round throw for it.
    /// </summary>
    private static rounding getroundmode(MidpointRounding mode)
    {
      switch (mode)
        {
        case MidpointRounding.ToEven:
          return rounding.DEC_ROUND_HALF_EVEN;
        case MidpointRounding.AwayFromZero:
          return rounding.DEC_ROUND_HALF_UP;
        default:
          throw new ArgumentException("mode is not a valid System::MidpointRounding value");
        }
      }
    public override int GetHashCode() { return 0; }
    public TypeCode GetTypeCode()
    {
      return Type.GetTypeCode(this.GetType());
    }
    public byte ToByte(IFormatProvider provider)
    {
      return (ToByte(this));
    }

    double IConvertible.ToDouble(IFormatProvider provider)
    {
      return (ToDouble(this));
    }
    Int16 IConvertible.ToInt16(IFormatProvider provider)
    {
      return (ToInt16(this));
    }
    Int32 IConvertible.ToInt32(IFormatProvider provider)
    {
      return (ToInt32(this));
    }
    Int64 IConvertible.ToInt64(IFormatProvider provider)
    {
      return (ToInt64(this));
    }
    SByte IConvertible.ToSByte(IFormatProvider provider)
    {
      return (ToSByte(this));
    }
    float IConvertible.ToSingle(IFormatProvider provider)
    {
      return (ToSingle(this));
    }
    // "G" (or none): the decimal's own digits, else as a Decimal formats
    public unsafe string ToString(string format, IFormatProvider provider)
    {
      var numfmt = System.Globalization.NumberFormatInfo.GetInstance(provider);
      // Other formats go through ToDecimal, so the value must fit System.Decimal's range for them
      // to succeed.
      if (!String.IsNullOrEmpty(format) && format != "G")
        return ToDecimal(null).ToString(format, numfmt);
      byte* buf = stackalloc byte[64];
      // The storage is copied to a local so the address of a local can be passed without pinning
      // this struct.
      mydecf v = _mvalue;
      Module1.decQuadToString((apldecf128*)&v, buf);
      // The native text uses '-' and '.'; they are swapped for the provider's sign and decimal
      // separator, the reverse of Parse.
      return new string((sbyte*)buf).Replace("-", numfmt.NegativeSign).Replace(".", numfmt.NumberDecimalSeparator);
    }
    public string ToString(string format)
    {
      var numfmt = System.Globalization.NumberFormatInfo.CurrentInfo;
      var fmt = format;
      return ToString(fmt, numfmt);
    }
    public string ToString(IFormatProvider provider)
    {
      if (provider == null)
        {
          var numfmt = System.Globalization.NumberFormatInfo.CurrentInfo;
          provider = numfmt;
        }
      return ToString(null, provider);
    }
    UInt16 IConvertible.ToUInt16(IFormatProvider provider)
    {
      return (ToUInt16(this));
    }
    UInt32 IConvertible.ToUInt32(IFormatProvider provider)
    {
      return (ToUInt32(this));
    }
    UInt64 IConvertible.ToUInt64(IFormatProvider provider)
    {
      return (ToUInt64(this));
    }

    public static Dec128 operator +(Dec128 d1, Dec128 d2)
    {
      return (Add(d1, d2));
    }
    public static Dec128 operator +(Dec128 d)
    {
      return (d);
    }
    public static Dec128 operator /(Dec128 d1, Dec128 d2)
    {
      return (Divide(d1, d2));
    }
    public static bool operator ==(Dec128 d1, Dec128 d2)
    {
      return Equals(d1, d2);
    }
    public static explicit operator byte (Dec128 value)
    {
      return (ToByte(value));
    }
      public static explicit operator sbyte (Dec128 value) { return (ToSByte(value)); }

      public static explicit operator UInt16(Dec128 value)
    {
      return (ToUInt16(value));
    }

    public static explicit operator Int16(Dec128 value)
    {
      return (ToInt16(value));
    }

      public static explicit operator UInt32(Dec128 value)
    {
      return (ToUInt32(value));
    }

    public static explicit operator Int32(Dec128 value)
    {
      return (ToInt32(value));
    }

      public static explicit operator UInt64(Dec128 value)
    {
      return (ToUInt64(value));
    }

    public static explicit operator Int64(Dec128 value)
    {
      return (ToInt64(value));
    }

    public static explicit operator float (Dec128 value)
    {
      return (ToSingle(value));
    }

    public static explicit operator double(Dec128 value)
    {
      return (ToDouble(value));
    }

    public static bool operator >(Dec128 d1, Dec128 d2)
    {
      return (Dec128.Compare(d1, d2) > 0);
    }

    public static bool operator >=(Dec128 d1, Dec128 d2)
    {
      return (Dec128.Compare(d1, d2) >= 0);
    }

    public static implicit operator Dec128(double value)
    {
      return (new Dec128(value));
    }

    public static implicit operator Dec128(float value)
    {
      return (new Dec128(((double)value)));
    }

    public static bool operator !=(Dec128 d1, Dec128 d2)
    {
      return (Dec128.Compare(d1, d2) != 0);
    }

    public static bool operator <(Dec128 d1, Dec128 d2)
    {
      return (Dec128.Compare(d1, d2) < 0);
    }

    public static bool operator <=(Dec128 d1, Dec128 d2)
    {
      return (Dec128.Compare(d1, d2) <= 0);
    }

    public static Dec128 operator %(Dec128 d1, Dec128 d2)
    {
      return (Dec128.Remainder(d1, d2));
    }

    public static Dec128 operator *(Dec128 d1, Dec128 d2)
    {
      return (Dec128.Multiply(d1, d2));
    }

    public static Dec128 operator -(Dec128 d1, Dec128 d2)
    {
      return (Dec128.Subtract(d1, d2));
    }

    public static Dec128 operator -(Dec128 d)
    {
      return (Dec128.Negate(d));
    }
    char IConvertible.ToChar(IFormatProvider provider)
    {
      throw new InvalidCastException();
    }

    DateTime IConvertible.ToDateTime(IFormatProvider provider)
    {
      throw new InvalidCastException();
    }
    public Decimal ToDecimal(IFormatProvider provider)
    {
      // ToString() writes the current culture's sign and decimal separator, and decimal.Parse
      // without a provider reads with that same culture, so the text round-trips. An exponent form
      // such as 1.5E+3 is accepted through AllowExponent; values beyond Decimal's range make Parse
      // throw OverflowException.
      string s = ToString();
      return (decimal.Parse(s, System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowExponent));
    }
    Object IConvertible.ToType(Type type, IFormatProvider provider)
    {
      // Boolean means nonzero; Decimal repeats ToDecimal's current-culture round trip; Char,
      // DateTime and any other type throw InvalidCastException.
      if (type == null)
        throw new ArgumentNullException();
      if (type == typeof(Boolean))
        return (ToBoolean(provider));
      else if (type == typeof(Byte))
        return (ToByte(this));
      else if (type == typeof(Char))
        throw new InvalidCastException();
      else if (type == typeof(DateTime))
        throw new InvalidCastException();
      else if (type == typeof(Decimal))
        {
          string s = ToString();
          return (decimal.Parse(s, System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowExponent));
        }
      else if (type == typeof(Double))
        return (ToDouble(this));
      else if (type == typeof(Int16))
        return (ToInt16(this));
      else if (type == typeof(Int32))
        return (ToInt32(this));
      else if (type == typeof(Int64))
        return (ToInt64(this));
      else if (type == typeof(SByte))
        return (ToSByte(this));
      else if (type == typeof(Single))
        return (ToSingle(this));
      else if (type == typeof(UInt16))
        return (ToUInt16(this));
      else if (type == typeof(UInt32))
        return (ToUInt32(this));
      else if (type == typeof(UInt64))
        return (ToUInt64(this));
      else
        throw new InvalidCastException();
    }

    static Dec128()
    {
      Zero = new Dec128(0);
      One = new Dec128(1);
      MinusOne = new Dec128(-1);
      // MaxValue is 34 nines at exponent 6111, the largest finite decimal128 value, parsed with
      // invariant rules; MinValue is its negation, not the smallest positive value.
      MaxValue = Parse("9999999999999999999999999999999999E6111", System.Globalization.CultureInfo.InvariantCulture);
      MinValue = -MaxValue;
    }

    public Dec128(double value)
    {
      // The "R" format gives text that reads back as the same double, so 0.1 becomes the decimal
      // 0.1 rather than the long expansion of its binary fraction.
      this = FromString(value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
    }

    public unsafe Dec128(int value)
    {
      _mvalue = new mydecf();
      fixed (mydecf* r = &_mvalue)
        Module1.decQuadFromInt32((apldecf128*)r, value);
    }

    public unsafe Dec128(apldecf128 value)
    {
      // Copies the 16 bytes unchanged; ToDecf below is the inverse.
      _mvalue = *(mydecf*)&value;
    }

    internal unsafe apldecf128 ToDecf()
    {
      mydecf v = _mvalue;
      return *(apldecf128*)&v;
    }

    private static unsafe Dec128 FromString(string s)
    {
      Dec128 r = new Dec128();
      // The string is marshalled to a temporary ANSI copy for the native parser and freed right
      // after. Any NaN result throws FormatException carrying the text, unless the text is exactly
      // "NaN".
      IntPtr a = Marshal.StringToHGlobalAnsi(s);
      Module1.decQuadFromString((apldecf128*)&r._mvalue, (byte*)a, null);
      Marshal.FreeHGlobal(a);
      if (Module1.decQuadIsNaN((apldecf128*)&r._mvalue) != 0 && s != "NaN")
        throw new FormatException(s);
      return r;
    }

    public static unsafe Dec128 Add(Dec128 d1, Dec128 d2)
    {
      Dec128 r = new Dec128();
      Module1.decQuadAdd((apldecf128*)&r._mvalue, (apldecf128*)&d1._mvalue, (apldecf128*)&d2._mvalue, null);
      return r;
    }

    public static unsafe Dec128 Subtract(Dec128 d1, Dec128 d2)
    {
      Dec128 r = new Dec128();
      Module1.decQuadSubtract((apldecf128*)&r._mvalue, (apldecf128*)&d1._mvalue, (apldecf128*)&d2._mvalue, null);
      return r;
    }

    public static unsafe Dec128 Multiply(Dec128 d1, Dec128 d2)
    {
      Dec128 r = new Dec128();
      Module1.decQuadMultiply((apldecf128*)&r._mvalue, (apldecf128*)&d1._mvalue, (apldecf128*)&d2._mvalue, null);
      return r;
    }

    public static unsafe Dec128 Divide(Dec128 d1, Dec128 d2)
    {
      // A zero divisor, as ToBoolean reports it, throws DivideByZeroException before the native
      // call; Remainder does the same.
      if (d2.ToBoolean(null) == false)
        throw new DivideByZeroException();
      Dec128 r = new Dec128();
      Module1.decQuadDivide((apldecf128*)&r._mvalue, (apldecf128*)&d1._mvalue, (apldecf128*)&d2._mvalue, null);
      return r;
    }

    public static unsafe Dec128 Remainder(Dec128 d1, Dec128 d2)
    {
      if (d2.ToBoolean(null) == false)
        throw new DivideByZeroException();
      Dec128 r = new Dec128();
      Module1.decQuadRemainder((apldecf128*)&r._mvalue, (apldecf128*)&d1._mvalue, (apldecf128*)&d2._mvalue, null);
      return r;
    }

    public static unsafe Dec128 Negate(Dec128 d)
    {
      Dec128 r = new Dec128();
      Module1.decQuadMinus((apldecf128*)&r._mvalue, (apldecf128*)&d._mvalue, null);
      return r;
    }

    public static unsafe int Compare(Dec128 d1, Dec128 d2)
    {
      // Every comparison operator, Equals and CompareTo derive from this one result, so changing
      // it changes all of them.
      return Module1.decNumCompare((apldecf128*)&d1._mvalue, (apldecf128*)&d2._mvalue, 0);
    }

    public static bool Equals(Dec128 d1, Dec128 d2)
    {
      return Compare(d1, d2) == 0;
    }

    public bool Equals(Dec128 d)
    {
      return Compare(this, d) == 0;
    }

    public override bool Equals(object obj)
    {
      // Values of any other type, or null, are unequal rather than throwing, unlike
      // CompareTo(object).
      return obj is Dec128 && Equals((Dec128)obj);
    }

    public int CompareTo(Dec128 d)
    {
      return Compare(this, d);
    }

    public int CompareTo(object obj)
    {
      // Null sorts before every Dec128, following the IComparable convention.
      if (obj == null)
        return 1;
      if (!(obj is Dec128))
        throw new ArgumentException("obj is not a Dec128");
      return Compare(this, (Dec128)obj);
    }

    public unsafe bool ToBoolean(IFormatProvider provider)
    {
      // True for any nonzero value; Divide and Remainder use it as their zero test.
      mydecf v = _mvalue;
      return Module1.decQuadIsZero((apldecf128*)&v) == 0;
    }

    /// <summary>
    /// Integer conversions go through ToDecimal, so System.Decimal's rules apply: fractions are
    /// truncated toward zero, 2.7 giving 2 and -2.7 giving -2, and values outside the target range
    /// throw OverflowException.
    /// </summary>
    public static byte ToByte(Dec128 d) { return decimal.ToByte(d.ToDecimal(null)); }
    public static sbyte ToSByte(Dec128 d) { return decimal.ToSByte(d.ToDecimal(null)); }
    public static Int16 ToInt16(Dec128 d) { return decimal.ToInt16(d.ToDecimal(null)); }
    public static UInt16 ToUInt16(Dec128 d) { return decimal.ToUInt16(d.ToDecimal(null)); }
    public static Int32 ToInt32(Dec128 d) { return decimal.ToInt32(d.ToDecimal(null)); }
    public static UInt32 ToUInt32(Dec128 d) { return decimal.ToUInt32(d.ToDecimal(null)); }
    public static Int64 ToInt64(Dec128 d) { return decimal.ToInt64(d.ToDecimal(null)); }
    public static UInt64 ToUInt64(Dec128 d) { return decimal.ToUInt64(d.ToDecimal(null)); }
    public static float ToSingle(Dec128 d) { return (float)ToDouble(d); }

    public static double ToDouble(Dec128 d)
    {
      // ToString with the invariant culture keeps '-' and '.', which double.Parse then reads with
      // the same culture, so the result does not depend on the current culture.
      return double.Parse(d.ToString(null, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
    }

    // d times ten to the decimals, to a whole number as mode says, and back
    public static unsafe Dec128 Round(Dec128 d, int decimals, MidpointRounding mode)
    {
      // With decimals 2, 2.345 scales to 234.5, rounds to 234 under ToEven or 235 under
      // AwayFromZero, and scales back to 2.34 or 2.35. A negative count rounds left of the point:
      // decimals -1 turns 1234 into 123.4, then 123, then 1230.
      Dec128 r = new Dec128();
      Dec128 s = new Dec128(decimals);
      Dec128 m = Negate(s);
      Module1.decQuadScaleB((apldecf128*)&r._mvalue, (apldecf128*)&d._mvalue, (apldecf128*)&s._mvalue, null);
      Module1.decQuadToIntegralValue((apldecf128*)&r._mvalue, (apldecf128*)&r._mvalue, null, getroundmode(mode));
      Module1.decQuadScaleB((apldecf128*)&r._mvalue, (apldecf128*)&r._mvalue, (apldecf128*)&m._mvalue, null);
      return r;
    }

    public static Dec128 Round(Dec128 d, MidpointRounding mode)
    {
      return Round(d, 0, mode);
    }

    public override string ToString()
    {
      // G format with the current culture.
      return ToString(null, null);
    }
  }
}
