/*
 * Evaluates at t the Lagrange polynomial through points given as rows of x, y; e.g. points (0,0)
 * and (1,1) at t=0.5 give 0.5.
 */
using System;
using UnityEngine;

class Interpolate
{
	public static float Poly (float t, float[,] vs)
	{
		int n = vs.GetLength(0);
		
		Func<int, float> a = (int j) =>
		{
			float r = 1;
			for (int i=0; i<n; i++)
			{
				if (i == j)
					continue;
				r *= (t - vs[i, 0])/(vs[j, 0] - vs[i, 0]);
			}
			return r;
		};
		
		float va = 0;
		for (int i=0; i<n; i++)
		{
			va += a(i) * vs[i, 1];
		}
		
		return va;
	}
}
