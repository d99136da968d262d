/*
 * Makes a GameObject behave as a clickable button. OnClick runs the handlers subscribed to Run,
 * plays a sound and sends a tracking path. Update keeps the BoxCollider enabled in step with
 * ButtonSprite visibility, and fires OnClick when default_key is released. The With and No
 * methods, and the GameObject extension, return the component so that setup calls can be chained.
 */
using UnityEngine;
using System;

public class RunClick : MonoBehaviour {
	public string default_key;
	public bool dosound = true;
	public delegate void ClickEvent();

	public Media.Sound sound;
	public event ClickEvent Run = delegate(){};

	public Func<string> specialTracker;
	public bool doTrack = true;

	/// <summary>
	/// If no sound was assigned, the default button sound is used, with name-based overrides for
	/// the back and help buttons.
	/// </summary>
	void Start() {
		if (sound == null) { 
			sound =	MakeSound.I.button;
			if (name == "BTN Back") sound =	MakeSound.I.sfx_menu_back;
			if (name == "BTN Help") sound =	MakeSound.I.sfx_ingame_hints;
		}
	}
	
	public void OnClick()
	{
        if (Run == null) return;
        ButtonSprite s = gameObject.GetComponent<ButtonSprite>();
		// A ButtonSprite in state 2 blocks the click entirely, so neither the handlers, the sound
		// nor the tracking run.
		if (s != null && s.state == 2) return;
        Run();
        Sound();

        if (doTrack) {
            // Example: an object named "BTN Play Now" whose grandparent is "Menu" tracks
            // "Menu/Play_Now", followed by any specialTracker suffix.
            string aname = this.gameObject.name;
            aname = aname.Replace("BTN ", (string.Empty));
            aname = aname.Replace("LBL ", (string.Empty));
            aname = aname.Replace(" ", "_");
            string mod = (specialTracker == null) ? string.Empty : specialTracker();
            D.track(SuckLess.GrandParent(gameObject).name + "/" + aname + mod);
		}
	}
	
	BoxCollider collider;
	void Update() {

		// The collider is looked up on the first Update and cached for later frames.
		if (collider == null) collider = SuckLess.Get<BoxCollider>(gameObject);

		ButtonSprite bs = gameObject.GetComponent<ButtonSprite>();
        if (bs != null) {
            if (bs.ivisible == 0) collider.enabled = false;
            else collider.enabled = true;
		}

		// GetKeyUp fires only on release, so holding the key produces a single click.
		if (!SuckLess.IsEmpty(default_key) && Input.GetKeyUp(default_key)) OnClick();
	}

	void Sound()
	{
		if (dosound && sound != null) sound.P ();
	}

	public RunClick WithTrack(Func<string> f) { this.specialTracker = f; return this; }
	public RunClick NoTrack() { this.doTrack = false; return this; }
	public RunClick NoSound() { this.dosound = false; return this; }
	public RunClick WithSound(Media.Sound s) { sound = s; return this; }

	public RunClick Clear()
	{
		if (Run != null) Run -= Run;
		return this;
	}
}

public static class GameObjectExtension
{
	/// <summary>
	/// An existing RunClick is reused, so repeated calls share one component and its Run
	/// subscribers.
	/// </summary>
	public static RunClick OnClick(this GameObject g)
	{
		RunClick comp = g.GetComponent<RunClick>();
		if (comp != null) return comp;
		else return g.Add<RunClick>();
	}
	public static RunClick OnClick(this GameObject g, string key)
	{
		RunClick comp2 = g.GetComponent<RunClick>();
		if (comp2 != null)
		{
			comp2.default_key = key;
			return comp2;
		}
		RunClick comp = g.Add<RunClick>();
		comp.default_key = key;
		return comp;
	}
}
