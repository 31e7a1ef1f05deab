/*
 * Process-wide map from objects to integer indices; get answers 0 for unset keys, and set throws
 * on a key already present.
 */
using System;
using System.Collections;

public class IDXs
{
	private static Hashtable table = new Hashtable();

	public static int get(Object key)
	{
		int idx = 0;
        Object o = table[key];
        if (o != null)
            idx = Convert.ToInt32(o);
		return idx;
	}

	public static void set(Object key, int idx)
	{
		table.Add(key, idx);
	}

	public static void remove(Object key)
	{
		table.Remove(key);
	}
}
