using System;
using UnityEngine;

/// <summary>
/// An extension for float
/// </summary>
public static class Extend_float {

	/// <summary>
	/// Shows the time.
	/// </summary>
	public static string ShowTime(this float e) {
		int mS = (int)e;
		int mn = (int)Mathf.Floor(mS/60);
		int s = (int)Mathf.Floor(mS%60);
		
		return String.Format("{0:00}:{1:00}", mn, s);
	}
}
