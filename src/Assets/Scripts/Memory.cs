/*
 * Remembers the kind of each setting name on its first request, then returns the matching
 * Persistant wrapper; KindOf and TellMeEverything read that record.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Memory
{
	public enum Kind
	{
		BOOL, INT, STRING
	}
	
	static Dictionary<string, Kind> cache = new Dictionary<string, Kind>();
	
	public static void TellMeEverything()
	{
		string msg = string.Empty;
		foreach (var kv in cache)
		{
			msg += kv.Key + "," + kv.Value + "  ";
		}
		Debug.Log(msg);
	}
	
	public static Kind KindOf(string name)
	{
		Kind k;
		// A name never requested yields the enum's default kind, BOOL, the same as a real bool
		// entry.
		cache.TryGetValue(name, out k);
		return k;
	}
	
	static public Persistant_bool Get(string name, bool default_value)
	{
		// Only the first kind registered for a name is kept; a later request with another type
		// leaves it unchanged.
		if (!cache.ContainsKey(name))
		{
			cache.Add(name, Kind.BOOL);
		}		
		return Persistant_bool.Get(name, default_value);
	}
	static public Persistant_int Get(string name, int default_value)
	{
		if (!cache.ContainsKey(name))
		{
			cache.Add(name, Kind.INT);
		}		
		return Persistant_int.Get(name, default_value);
	}
	static public Persistant_string Get(string name, string default_value)
	{
		if (!cache.ContainsKey(name))
		{
			cache.Add(name, Kind.STRING);
		}		
		return Persistant_string.Get(name, default_value);
	}
}
