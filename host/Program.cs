// The game's start: builds the scene, runs frames on the engine stand-in's fixed step and plays typed commands.
// Options: --brazil, --promo, --screenshot. Commands, one a line: a key as RunClick binds it (c g h p b n N s z x a i),
// "escape", "click X Y" (screen point, bottom-left origin), "drag X Y DY" (press there, move DY pixels up or down, release),
// "wait S" (seconds). The screen is printed after each.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		bool brazil = Array.IndexOf(args, "--brazil") >= 0;
		bool promo = Array.IndexOf(args, "--promo") >= 0;
		bool screenshot = Array.IndexOf(args, "--screenshot") >= 0;
		Engine.Reset();
		SpotScene.Build(brazil, promo, screenshot);
		Engine.Run(3);
		Console.Write(SpotScene.Screen());
		string line;
		while (!Engine.Quit && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("$ " + line);
			if (!Do(line))
				Console.WriteLine("? commands: a key (c g h p b n N s z x a i), escape, click X Y, drag X Y DY, wait S");
			Console.Write(SpotScene.Screen());
		}
		return 0;
	}

	// One command; false when it is not one.
	public static bool Do(string line)
	{
		string[] t = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		float x, y, dy;
		if (t.Length == 2 && t[0] == "wait" && float.TryParse(t[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x))
			Engine.Run(x);
		else if (t.Length == 3 && t[0] == "click" && float.TryParse(t[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
			&& float.TryParse(t[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
		{
			Engine.Touch(x, y);
			Engine.Run(0.5f);
		}
		else if (t.Length == 4 && t[0] == "drag" && float.TryParse(t[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
			&& float.TryParse(t[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y) && float.TryParse(t[3], NumberStyles.Float, CultureInfo.InvariantCulture, out dy))
		{
			UICamera.Drag(new Vector2(x, y), dy);
			Engine.Run(0.5f);
		}
		else if (t.Length == 1 && (t[0] == "escape" || "cghpbnNszxai".IndexOf(t[0], StringComparison.Ordinal) >= 0 && t[0].Length == 1))
		{
			Engine.Press(t[0]);
			Engine.Run(0.5f);
		}
		else
			return false;
		return true;
	}
}
