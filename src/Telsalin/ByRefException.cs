namespace Telsalin
{
  using System;
  using System.Collections;
  using System.Reflection;

  public class ByRefException : System.Exception
  {
    public ByRefException() : base("Attempt to change type or shape of value")
    {
    }
    public ByRefException(string msg) : base(msg)
    {
    }
  }


   // Used Internally by Sort

    internal class RefComparer : IComparer
    {
      private object[]            Refs;   // Original Array passed to sort
      private object[]            Pair;   // Holder for pair to be compared
      private MethodInfo        LessThan;
      private MethodInfo        GreaterThan;


      public RefComparer(object[] refs, MethodInfo lt, MethodInfo gt)
      {
        Refs = refs;
        LessThan = lt;
        GreaterThan = gt;
        this.Pair = new object[2];   // Create 'private' array
      }

      public virtual int Compare(object x, object y)
      {
        Pair[0] = Refs[Convert.ToInt32(x)];
        Pair[1] = Refs[Convert.ToInt32(y)];

        if (Convert.ToInt32(LessThan.Invoke(null, Pair)) != 0)
        {
          return -1;
        }
        else
        {
          return ((Convert.ToInt32(GreaterThan.Invoke(null, Pair)) == 0) ? 0 : 1);
        }
      }
    }


}
