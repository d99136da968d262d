// Plays the game as the host joins it: a fresh PlayerPrefs folder and scene for each test, keys, clicks and time.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	public static string prefs;

	// A new player: clean PlayerPrefs, then the scene.
	public static void Start(bool brazil = false, bool promo = false, bool screenshot = false)
	{
		// A new temp folder per player, so no earlier test's PlayerPrefs can reach this one.
		prefs = Path.Combine(Path.GetTempPath(), "spot-tests-" + Guid.NewGuid().ToString("N"));
		Restart(brazil, promo, screenshot);
	}

	// The same player starting the game again: what the game left behind is forgotten, PlayerPrefs stay.
	public static void Restart(bool brazil = false, bool promo = false, bool screenshot = false)
	{
		// PlayerPrefs live in this folder, so Restart keeps them while Start's new folder clears
		// them.
		Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", prefs);
		Engine.Reset();
		PluginScript.Reset();
		// These static caches would otherwise carry values over a restart instead of reading them
		// back from PlayerPrefs.
		foreach (Type t in new[] { typeof(Persistant_int), typeof(Persistant_bool), typeof(Persistant_string), typeof(Memory) })
			((IDictionary)t.GetField("cache", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
		D.quittingTime = -1;
		D.id_ads = -1;
		// A fixed seed makes every run's random choices repeat.
		UnityEngine.Random.InitState(7);
		SpotScene.Build(brazil, promo, screenshot);
		// The scene gets three seconds to come up before the test acts.
		Engine.Run(3);
	}

	public static void Press(string key, float wait = 0.5f)
	{
		Engine.Press(key);
		Engine.Run(wait);
	}

	public static void Wait(float s)
	{
		Engine.Run(s);
	}

	// A touch at the centre of the widget drawn under that name (its first, top to bottom).
	public static void Click(string widget, float wait = 0.5f)
	{
		UICamera.Drawn d = UICamera.ListDrawn().FirstOrDefault(x => x.name == widget);
		if (d == null)
			Assert.Fail(widget + " is not on screen:\n" + Screen());
		Engine.Touch(d.rect.x + d.rect.width / 2, d.rect.y + d.rect.height / 2);
		Engine.Run(wait);
	}

	public static bool Shows(string widget)
	{
		return UICamera.ListDrawn().Any(x => x.name == widget);
	}

	// The text a label shows on screen.
	public static string Label(string widget)
	{
		UICamera.Drawn d = UICamera.ListDrawn().FirstOrDefault(x => x.name == widget);
		return d == null ? null : d.content;
	}

	public static bool Printed(string s)
	{
		return Engine.Log.Any(l => l.Contains(s));
	}

	public static string Screen()
	{
		return SpotScene.Screen();
	}

	public static GameObject Current { get { return Automata.I.current; } }
	public static GameObject Popup { get { return Automata.I.popup; } }

	// No script threw.
	public static void NoError()
	{
		// Only error lines that name an exception fail the test; other logged errors pass.
		string e = Engine.Log.FirstOrDefault(l => l.StartsWith("ERROR") && l.Contains("Exception"));
		Assert.True(e == null, e);
	}
}
