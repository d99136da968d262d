/*
 * Per-component Vector3 multiply and reciprocal, each working on its own copy of the struct passed
 * in.
 */
using UnityEngine;

public static class Extend_Math
{
	public static Vector3 ScaleBy(this Vector3 v, Vector3 w)
	{
		v.x *= w.x;
		v.y *= w.y;
		v.z *= w.z;
		return v;	
	}
	public static Vector3 Inverse(this Vector3 v)
	{
		v.x = 1 / v.x;
		v.y = 1 / v.y;
		v.z = 1 / v.z;		
		return v;	
	}
}
