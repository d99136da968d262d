/*
 * Keeps int, bool and string settings in PlayerPrefs, one cached object per key and type, so every
 * Get for a name returns the same instance. Load reads the stored value and falls back to the
 * current Value, Save writes it and then calls Send, and CloudSend passes the value to the iOS
 * cloud plugin. Do adds a change listener and then calls Refresh. Each type raises its own
 * OnChange event through DoOnChange.
 */
using System.Collections.Generic;
using UnityEngine;

public class Persistant_int : Persistant<int> {

    // === VARS ===
    public delegate void OnChangeDelegate(int keyvalue);

	/// <summary>
	/// Starts with an empty handler, so raising the event with no outside subscribers does nothing.
	/// </summary>
	public event OnChangeDelegate OnChange = delegate(int x){}; 

    // === CACHED sUTILS ===
    protected Persistant_int(string n, int t) : base(n, t) { }
	/// <summary>
	/// Static, so it is shared across the whole program and maps each key to its single instance.
	/// </summary>
	static Dictionary<string, Persistant_int> cache = new Dictionary<string, Persistant_int>();

	// === CALLBACKS ===
	public void Do(OnChangeDelegate f)
	{
		// The listener is added before Refresh runs, so it is already subscribed during that call.
		OnChange += f;
		Refresh();
	}
	
	// === METHODS ==
	public override void DoOnChange(int t)
	{
		if (OnChange != null) OnChange(t);
	}
	/// <summary>
	/// The current Value is the fallback when the key is missing, so a fresh install keeps the
	/// default given to Get.
	/// </summary>
	public override void Load() { Value = PlayerPrefs.GetInt(name, Value); }
	public override void Save() { PlayerPrefs.SetInt(name, Value); Send(); }
    public override void CloudSend() { PluginScript.Instance.saveIntForCloudIOS(name, Value); }

    // === METHODS ===
    public static Persistant_int Get(string n, int default_value)
	{
		Persistant_int m;
		// TryGetValue leaves m null for an unknown key. The default_value only counts on the first
		// Get for a name, and later calls return the cached object whatever default they pass.
		cache.TryGetValue(n, out m);
		if (m == null)
		{ 
			m = new Persistant_int(n, default_value); 
			cache.Add(n, m); 
		}
		return m;
	}
	/// <summary>
	/// int.Parse throws on text that is not a whole number, for example "abc".
	/// </summary>
	public override void Parse(string s) { Value = int.Parse(s); }
    override public string ToString() { return "Persistant_int(" + name + ", " + Value + ")"; }
    override public void Edit() { }
}

public class Persistant_bool : Persistant<bool> {
	
	// === VARS ===
	public delegate void OnChangeDelegate(bool keyvalue);
	
	public event OnChangeDelegate OnChange = delegate(bool x){}; 
	
	// === CACHED sUTILS ===
	protected Persistant_bool(string n, bool t) : base(n, t) { }
	static Dictionary<string, Persistant_bool> cache = new Dictionary<string, Persistant_bool>();
	
	// === METHODS ==
	public override void DoOnChange(bool t)
	{
		if (OnChange != null) OnChange(t);
	}
	public void Do(OnChangeDelegate f)
	{
		OnChange += f;
		Refresh();
	}
	/// <summary>
	/// Stored as 1 or 0. Any stored int other than 1 reads back as false.
	/// </summary>
	public override void Load() { Value = PlayerPrefs.GetInt(name, Value ? 1 : 0) == 1; }
    public override void Save() { PlayerPrefs.SetInt(name, Value ? 1 : 0); Send(); }
    public override void CloudSend() { PluginScript.Instance.saveBoolForCloudIOS(name, Value); }
    public static Persistant_bool Get(string n, bool default_value) {
		Persistant_bool m;
		cache.TryGetValue(n, out m);
		if (m == null)
		{ 
			m = new Persistant_bool(n, default_value); 
			cache.Add(n, m); 
		}
		return m;
	}
	/// <summary>
	/// Only "0" gives false. Any other text, "false" and the empty string included, gives true.
	/// </summary>
	public override void Parse(string s) { Value = (s != "0"); }
    override public string ToString() { string b = Value ? "true" : "false"; return "Persistant_bool(" + name + ", " + b + ")"; }
    override public void Edit() { }
}

public class Persistant_string : Persistant<string>
{

	// === VARS ===
	public delegate void OnChangeDelegate(string keyvalue);
	
	public event OnChangeDelegate OnChange = delegate(string x){}; 
	
	// === CACHED sUTILS ===
	protected Persistant_string(string n, string t) : base(n, t) { }
	static Dictionary<string, Persistant_string> cache = new Dictionary<string, Persistant_string>();
	
	// === METHODS ==
	public override void DoOnChange(string t)
	{
		if (OnChange != null) OnChange(t);
	}
	
	public override void Load() { Value = PlayerPrefs.GetString(name, Value); }
    public override void Save() { PlayerPrefs.SetString(name, Value); Send(); }
    public override void CloudSend() { PluginScript.Instance.saveStringForCloudIOS(name, Value); }

    // === METHODS ===
    public static Persistant_string Get(string n, string default_value) {
		Persistant_string m;
		cache.TryGetValue(n, out m);
		if (m == null)
		{ 
			m = new Persistant_string(n, default_value); 
			cache.Add(n, m); 
		}
		return m;
	}
	public override void Parse(string s) { Value = s; }
    /// <summary>
    /// Wraps the value in quotes, so an empty string shows as "".
    /// </summary>
    override public string ToString() { return "Persistant_string(" + name + ", \"" + Value + "\")"; }
    override public void Edit() { }
}
