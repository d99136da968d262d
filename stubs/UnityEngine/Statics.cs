// Stand-in for Unity's engine: Time (advanced by Engine frames only), Input (fed by Engine), Screen, Application, Debug, LayerMask.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal static double t;
		public static float time { get { return (float)t; } }
		public static float deltaTime { get; private set; }
		public static float fixedTime { get { return (float)t; } }
		public static float fixedDeltaTime { get { return Engine.Step; } }
		public static int frameCount { get; private set; }

		internal static void Advance(float step)
		{
			frameCount++;
			deltaTime = step;
			t += step;
		}
		internal static void Clear()
		{
			t = 0;
			deltaTime = 0;
			frameCount = 0;
		}
	}

	public enum KeyCode
	{
		None = 0, Escape = 27,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9
	}

	// a key pressed by Engine.Press is down and up within that one frame; names as Unity's: "c", "escape", "1", "[1]"
	public static class Input
	{
		internal static readonly HashSet<string> keys = new HashSet<string>();
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKeyUp(string name) { return keys.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(Name(key)); }

		static string Name(KeyCode key)
		{
			int v = (int)key;
			if (v >= 48 && v <= 57) return ((char)v).ToString();
			if (v >= 256 && v <= 265) return "[" + (v - 256) + "]";
			return key.ToString().ToLowerInvariant();
		}
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1067;
		public static int height { get; private set; } = 640;
		/// <summary>
		/// The fullscreen argument is ignored here, unlike Unity, which switches fullscreen mode as
		/// asked.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public static class Application
	{
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		/// <summary>
		/// In this stub the value is always true, unlike Unity, which gives false in the editor
		/// outside play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Assets"); } }

		public static void Quit()
		{
			Engine.Quit = true;
			PlayerPrefs.Save();
		}
		/// <summary>
		/// This stub only writes a log line, unlike Unity, which opens the URL.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL(" + url + ")"); }
		/// <summary>
		/// This stub only writes a log line, unlike Unity, which saves a screenshot file.
		/// </summary>
		public static void CaptureScreenshot(string filename, int superSize = 0) { Debug.Log("Application.CaptureScreenshot(" + filename + ", " + superSize + ")"); }
	}

	// every line goes to Engine.Log, in order; the engine never writes to the console itself
	public static class Debug
	{
		public static void Log(object message) { Engine.Log.Add(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Log(message); }
		public static void LogError(object message) { Engine.Log.Add("ERROR: " + (message == null ? "Null" : message.ToString())); }
	}

	public struct LayerMask
	{
		int mask;
		public static implicit operator int(LayerMask m) { return m.mask; }
		public static implicit operator LayerMask(int i) { LayerMask m; m.mask = i; return m; }
		public static int NameToLayer(string layerName) { return Array.IndexOf(Engine.Layers, layerName); }
	}
}
