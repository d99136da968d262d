/*
 * Plays a Sound or AudioSource only while the sound preference is switched on.
 */
using UnityEngine;
using Media;

public static class Extend_Sound
{	
	public static void P(this Sound a)
	{
		if (!Pref.I.Sound.Value) { return; }
		a.Play();
	}
	public static void P(this AudioSource a)
	{
		if (!Pref.I.Sound.Value) { return; }
		a.Play();
	}
}
