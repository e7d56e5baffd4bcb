// The start: does the host's part for the game's scripts on the engine stand-in. Loads the intro scene and runs frames;
// each argument in order: a number runs that many seconds; the device's other inputs: online (the network on from then on),
// key:<KeyCode> (held for one second), tilt:<acceleration y> (from then on), drag:<pixels> (a finger dragged that far up,
// or down if negative, the screen's middle over one second), screen:<width>x<height> (from then on; first, before the intro);
// show:<name> prints where the live object of that name is; any other word taps the live object of that name and runs one second.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Scenes.Register();
		if (args.Length > 0 && args[0].StartsWith("screen:")) Size(args[0]);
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
			string word = arg.Split(':')[0], value = arg.Substring(word.Length).TrimStart(':');
			float number;
			float.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number);
			if (arg == "online")
				Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
			else if (word == "key")
			{
				KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), value);
				Input.keys.Add(key);
				Engine.Run(1);
				Input.keys.Remove(key);
			}
			else if (word == "tilt")
				Input.acceleration = new Vector3(0, number, -(float)Math.Sqrt(1 - number * number));
			else if (word == "drag")
			{
				// Down, 28 moves, up: one second, on no object.
				Vector3 middle = new Vector3(Screen.width / 2, Screen.height / 2, 0), half = Vector3.up * number / 2;
				Engine.Drag("", middle - half, middle + half, 28);
			}
			else if (word == "screen")
				Size(arg);
			else if (word == "show")
			{
				GameObject go = GameObject.Find(value);
				if (go == null) Console.WriteLine("show " + value + ": no live object of that name");
				else Console.WriteLine("show " + Scenes.PathOf(go.transform) + ": position " + go.transform.position + " euler " + go.transform.eulerAngles
					+ " scale " + go.transform.localScale + " renderer " + (go.renderer == null ? "none" : go.renderer.enabled ? "on" : "off"));
			}
			else
			{
				if (!Engine.Tap(arg))
					Console.WriteLine("tap " + arg + ": no live object with an enabled collider of that name");
				Engine.Run(1 - 2 * Engine.FrameTime);
			}
		}
		Console.WriteLine("scene: " + Application.loadedLevelName + (Application.quit ? " (quit)" : ""));
		foreach (TextMesh t in Scenes.LiveTexts())
			Console.WriteLine("text " + Scenes.PathOf(t.transform) + ": " + t.text.Replace("\n", "\\n"));
		foreach (var kv in PlayerPrefs.All.OrderBy(kv => kv.Key, StringComparer.Ordinal))
			Console.WriteLine("pref " + kv.Key + " = " + Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture));
		return 0;
	}

	// screen:<width>x<height>
	static void Size(string arg)
	{
		string[] wh = arg.Substring("screen:".Length).Split('x');
		Screen.width = int.Parse(wh[0]); Screen.height = int.Parse(wh[1]);
	}
}
