using System;
using UnityEngine;

public class Pref : MonoBehaviour {

	// === INSTANCE
	public static Pref I = null;

	// === VARS GLOBAL ===
	public Persistant_bool Sound;
	public Persistant_bool Music;
	public Persistant_bool Tuto;
	public Persistant_int Money;
	public Persistant_bool UsedInApp;
	public Persistant_bool clickPromo;
    public Persistant_bool clickPromo2;
    public Persistant_bool clickPromo3;

	// === MAIN ===
	public Pref(){ I = this; }
	
	static TextManager tm;
	public static TextManager TM
	{
		get { 
			// Cached after the first successful search. If no TextManager exists, tm stays null
			// and the search runs again on the next access.
			if (tm == null) tm = GameObject.FindObjectOfType<TextManager>(); 
			return tm; 
		}
	}
	
	// === UNITY MESSAGES ===
	void Awake () 
	{
        // Fields stay null until Awake has run, so reading them earlier gives null.
        Sound = Memory.Get("pref_sound", true);
		Music = Memory.Get("pref_music", true);
		Tuto = Memory.Get("tuto", true);
		Money = Memory.Get("money", 10);
		UsedInApp = Memory.Get("used_inapp", false);
		clickPromo = Memory.Get("clickPromo", false);
		
		clickPromo2 = Memory.Get("clickPromo2", false);
		clickPromo3 = Memory.Get("clickPromo3", false);
    }
}
