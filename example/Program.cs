// The start: does the host's part for the game's scripts on the engine stand-in. Loads the intro scene and runs frames;
// each argument in order: a number runs that many seconds, any other word taps the live object of that name and runs one second.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Scenes.Register();
		Engine.LoadLevel("Intro");
		Engine.Frame();
		foreach (string arg in args)
		{
			if (Application.quit) break;
			float seconds;
			if (float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
			{
				Engine.Run(seconds);
				continue;
			}
			if (!Engine.Tap(arg))
				Console.WriteLine("tap " + arg + ": no live object with an enabled collider of that name");
			Engine.Run(1 - 2 * Engine.FrameTime);
		}
		Console.WriteLine("scene: " + Application.loadedLevelName + (Application.quit ? " (quit)" : ""));
		foreach (TextMesh t in Scenes.LiveTexts())
			Console.WriteLine("text " + Scenes.PathOf(t.transform) + ": " + t.text.Replace("\n", "\\n"));
		foreach (var kv in PlayerPrefs.All.OrderBy(kv => kv.Key, StringComparer.Ordinal))
			Console.WriteLine("pref " + kv.Key + " = " + Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture));
		return 0;
	}
}
