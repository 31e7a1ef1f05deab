using System;

class TelsalinNoConversionException : Exception
{
  public TelsalinNoConversionException(string msg) : base(msg)
  {
  }
}
