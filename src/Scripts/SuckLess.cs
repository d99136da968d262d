/*
 * Extension and static helpers for GameObjects, components, arrays and vectors. Get reaches
 * children through Transform.Find. The search helpers walk the whole subtree through Rec, which
 * returns the first match depth first, or RecAll, which gathers every match. The typed forms pass
 * the result through Comp, so a missing object gives null instead of throwing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class SuckLess
{
	// === COMPONENTS ===
	public static T Get<T>(this GameObject g) where T : Component
	{
		return g.GetComponent<T>();
	}
	public static GameObject Get(this GameObject g, string child)
	{
		Transform t = g.transform.Find(child);
		return t == null ? null : t.gameObject;
	}
	public static T Get<T>(this GameObject g, string child) where T : Component
	{
		GameObject c = Get(g, child);
		return c == null ? null : c.GetComponent<T>();
	}
	public static T Add<T>(this GameObject g) where T : Component
	{
		return g.AddComponent<T>();
	}
	public static T AddOnce<T>(this GameObject g) where T : Component
	{
		T c = g.GetComponent<T>();
		// Reuses an existing T, so repeated calls never stack a second component.
		return c != null ? c : g.AddComponent<T>();
	}

	// === SEARCH (descendants, depth first, inactive ones included) ===
	static GameObject Rec(Transform t, string name, Func<Transform, bool> ok)
	{
		foreach (Transform child in t)
		{
			// The starting object itself is never tested. A name match rejected by ok still has
			// its children searched, and a deep match under an earlier child beats a shallower
			// later sibling.
			if (child.name == name && (ok == null || ok(child))) return child.gameObject;
			GameObject r = Rec(child, name, ok);
			if (r != null) return r;
		}
		return null;
	}
	static void RecAll(Transform t, string name, List<GameObject> all)
	{
		foreach (Transform child in t)
		{
			if (child.name == name) all.Add(child.gameObject);
			RecAll(child, name, all);
		}
	}
	static T Comp<T>(GameObject g) where T : Component
	{
		return g == null ? null : g.GetComponent<T>();
	}
	public static GameObject RecChild(this GameObject g, string name)
	{
		return Rec(g.transform, name, null);
	}
	public static GameObject Find(this Component c, string name)
	{
		return Rec(c.transform, name, null);
	}
	public static T Find<T>(this GameObject g, string name) where T : Component
	{
		return Comp<T>(Rec(g.transform, name, null));
	}
	public static T Find<T>(this Component c, string name) where T : Component
	{
		return Comp<T>(Find(c, name));
	}
	public static T FindFirst<T>(GameObject g, string name) where T : Component
	{
		// Skips same-named objects lacking a T, whereas Find<T> gives null when the first name
		// match lacks one.
		return Comp<T>(Rec(g.transform, name, t => t.GetComponent<T>() != null));
	}
	public static IEnumerator<GameObject> FindAll(this GameObject g, string name)
	{
		List<GameObject> all = new List<GameObject>();
		RecAll(g.transform, name, all);
		return all.GetEnumerator();
	}
	public static T[] ToArray<T>(this IEnumerator<T> e)
	{
		List<T> all = new List<T>();
		while (e.MoveNext()) all.Add(e.Current);
		// Drains the enumerator, so a second call on the same one gives an empty array.
		return all.ToArray();
	}

	// === HIERARCHY ===
	public static GameObject GrandParent(GameObject g)
	{
		Transform t = g.transform;
		// Climbs at most two levels: with only a parent it returns the parent, and with none the
		// object itself.
		if (t.parent != null) t = t.parent;
		if (t.parent != null) t = t.parent;
		return t.gameObject;
	}
	public static void SetParent(GameObject child, GameObject parent)
	{
		child.transform.parent = parent.transform;
		child.transform.localPosition = Vector3.zero;
		child.transform.localScale = new Vector3(1, 1, 1);
	}

	// === STRINGS AND ARRAYS ===
	public static bool IsEmpty(this string s)
	{
		return string.IsNullOrEmpty(s);
	}
	public static U[] Map<T, U>(T[] a, Func<T, U> f)
	{
		U[] r = new U[a.Length];
		for (int i = 0; i < a.Length; i++) r[i] = f(a[i]);
		return r;
	}
	public static T[] Filter<T>(T[] a, Func<T, bool> f)
	{
		List<T> r = new List<T>();
		foreach (T x in a) if (f(x)) r.Add(x);
		return r.ToArray();
	}
	public static void Shuffle<T>(T[] a)
	{
		// Fisher–Yates shuffle: Random.Range with int bounds excludes the maximum, so i + 1 lets
		// an element stay in place.
		for (int i = a.Length - 1; i > 0; i--)
		{
			int j = UnityEngine.Random.Range(0, i + 1);
			T tmp = a[i]; a[i] = a[j]; a[j] = tmp;
		}
	}
	public static T Select<T>(T[] a, Func<T, bool> f)
	{
		foreach (T x in a) if (f(x)) return x;
		// With no match it returns default(T), null or 0, which cannot be told apart from a
		// matching default element.
		return default(T);
	}

	// === VECTORS ===
	public static Vector3 WithY(Vector3 v, float y)
	{
		v.y = y;
		return v;
	}
	public static Vector2 InvY(Vector2 v)
	{
		return new Vector2(v.x, -v.y);
	}
	public static Vector3 InvY(Vector3 v)
	{
		return new Vector3(v.x, -v.y, v.z);
	}
	public static Vector3 Size(this GameObject g)
	{
		Vector2? s = Extend_UIWidget.UISize(g);
		return s.HasValue ? new Vector3(s.Value.x, s.Value.y, 0) : Vector3.zero;
	}
	public static Vector3 Lerp(Vector3 from, float t, Vector3 to)
	{
		// t is not clamped and sits between the ends: t = 2 from (0,0,0) to (1,0,0) gives (2,0,0).
		return from + (to - from) * t;
	}
}
