/*
 * Tells whether an index lies inside an array or list, from zero up to length minus one.
 */
using System.Collections.Generic;

public static class Extend_Collection
{
	public static bool Contains<T>(this T[] arr, int index)
	{
		return index >= 0 && index < arr.Length;
	}
	public static bool Contains<T>(this List<T> arr, int index)
	{
		return index >= 0 && index < arr.Count;
	}
}
