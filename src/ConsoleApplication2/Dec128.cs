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
    [StructLayout(LayoutKind.Sequential)]
    struct mydecf
    {
      public Int32 i0;
      public Int32 i1;
      public Int32 i2;
      public Int32 i3;
    }

    private mydecf _mvalue;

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

    public static int[] GetBits(Dec128 d)
    {
      return new int[4] { d._mvalue.i0,
                          d._mvalue.i1,
                          d._mvalue.i2,
                          d._mvalue.i3 };
    }
    public static Dec128 Parse(string s, System.Globalization.NumberStyles style, IFormatProvider provider)
    {
      throw new Exception("not implemented yet");
    }
    public static Dec128 Parse(string s, System.Globalization.NumberStyles style)
    {
      var numfmt = System.Globalization.NumberFormatInfo.CurrentInfo;
      throw new Exception("not implemented yet");
    }
    public static Dec128 Parse(string s, IFormatProvider provider)
    {
      if (provider == null)
        {
          var numfmt = System.Globalization.NumberFormatInfo.CurrentInfo;
        }
      throw new Exception("not implemented yet");
    }
    public static Dec128 Round(Dec128 d, int decimals)
    {
      return Round(d, decimals, MidpointRounding.ToEven);
    }
    public static Dec128 Round(Dec128 d)
    {
      return (Round(d, MidpointRounding.ToEven));
    }
    private static int getroundmode(MidpointRounding mode)
    {
      switch (mode)
        {
        case MidpointRounding.ToEven:
          return 3;
        case MidpointRounding.AwayFromZero:
          return 2;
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
    public string ToString(string format, IFormatProvider provider)
    {
      throw new Exception("not implemented yet");
    }
    public string ToString(string format)
    {
      var numfmt = System.Globalization.NumberFormatInfo.CurrentInfo;
      var fmt = format;
      throw new Exception("not implemented yet");
    }
    public string ToString(IFormatProvider provider)
    {
      if (provider == null)
        {
          var numfmt = System.Globalization.NumberFormatInfo.CurrentInfo;
        }
      throw new Exception("not implemented yet");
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
      string s = ToString();
      return (decimal.Parse(s, System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowExponent));
    }
    Object IConvertible.ToType(Type type, IFormatProvider provider)
    {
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

    public Dec128(double value) { throw new NotImplementedException(); }
    public Dec128(int value) { throw new NotImplementedException(); }
    public Dec128(apldecf128 value) { throw new NotImplementedException(); }
    public static Dec128 Add(Dec128 d1, Dec128 d2) { throw new NotImplementedException(); }
    public static Dec128 Subtract(Dec128 d1, Dec128 d2) { throw new NotImplementedException(); }
    public static Dec128 Multiply(Dec128 d1, Dec128 d2) { throw new NotImplementedException(); }
    public static Dec128 Divide(Dec128 d1, Dec128 d2) { throw new NotImplementedException(); }
    public static Dec128 Remainder(Dec128 d1, Dec128 d2) { throw new NotImplementedException(); }
    public static Dec128 Negate(Dec128 d) { throw new NotImplementedException(); }
    public static int Compare(Dec128 d1, Dec128 d2) { throw new NotImplementedException(); }
    public static bool Equals(Dec128 d1, Dec128 d2) { throw new NotImplementedException(); }
    public bool Equals(Dec128 d) { throw new NotImplementedException(); }
    public override bool Equals(object obj) { throw new NotImplementedException(); }
    public int CompareTo(Dec128 d) { throw new NotImplementedException(); }
    public int CompareTo(object obj) { throw new NotImplementedException(); }
    public bool ToBoolean(IFormatProvider provider) { throw new NotImplementedException(); }
    public static byte ToByte(Dec128 d) { throw new NotImplementedException(); }
    public static sbyte ToSByte(Dec128 d) { throw new NotImplementedException(); }
    public static Int16 ToInt16(Dec128 d) { throw new NotImplementedException(); }
    public static UInt16 ToUInt16(Dec128 d) { throw new NotImplementedException(); }
    public static Int32 ToInt32(Dec128 d) { throw new NotImplementedException(); }
    public static UInt32 ToUInt32(Dec128 d) { throw new NotImplementedException(); }
    public static Int64 ToInt64(Dec128 d) { throw new NotImplementedException(); }
    public static UInt64 ToUInt64(Dec128 d) { throw new NotImplementedException(); }
    public static float ToSingle(Dec128 d) { throw new NotImplementedException(); }
    public static double ToDouble(Dec128 d) { throw new NotImplementedException(); }
    public static Dec128 Round(Dec128 d, int decimals, MidpointRounding mode) { throw new NotImplementedException(); }
    public static Dec128 Round(Dec128 d, MidpointRounding mode) { throw new NotImplementedException(); }
  }
}
