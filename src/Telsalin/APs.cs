/*
 * Converts between pockets and managed objects by casting IntPtr arguments to the pointer types
 * that Module1.PockToType and Module1.ObjectToPock take.
 */
using System;

namespace Telsalin
{
  public class APs
  {
    public static unsafe object ARRAYToObject(IntPtr sdyalog, IntPtr p, Type t)
    {
      return Module1.PockToType((sTelsalinInterfaces*)(void*)sdyalog, (Pocket*)(void*)p, (-1), t);
    }
    public static unsafe IntPtr ObjectToARRAY(IntPtr sdyalog, Object obj)
    {
      return (IntPtr)(void*)Module1.ObjectToPock((sTelsalinInterfaces*)(void*)sdyalog, obj);
    }
  }

}
