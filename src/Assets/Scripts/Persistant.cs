/*
 * Base for a named, typed setting: the constructor stores the default and then calls Load, and
 * assigning a different Value saves it and reports it through Refresh to DoOnChange.
 */
using System;
using UnityEngine;

public abstract class Persistant<T>
{
	public string name;
	T t;
	protected Persistant(string name, T default_value)
	{
		this.name = name;
		t = default_value;				
		
		Load ();
	}
	public T Value
	{
		get
		{
			return t;
		}
		set
		{
			if (t.Equals(value))
			{
				return;				
			}
			t = value;
			
			
			Save();
			Refresh();
		}
	}	
	public abstract void DoOnChange(T t);		
	public void Refresh()
	{
		DoOnChange(t);		
	}
	public bool cloud_sync;	
	
	public abstract void Load();
	
	public abstract void Save();
	
	public abstract void CloudSend();
	
	public void Send()
	{
		// Cloud sending happens only off Amazon, with cloud_sync set and a plugin instance
		// present.
		if (Amazon.IS_AMAZON) { return; }
		if (cloud_sync)
		if (PluginScript.Instance != null)
		{
			CloudSend();
		}
	}
	public abstract void Parse(string s);		
	
	public abstract void Edit();	
}
