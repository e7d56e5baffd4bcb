// Test helpers: start a scene of the example the way the program does, with PlayerPrefs in a file of the test's own.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	static bool registered;
	// The test run's own file, beside its build (runs in other worktrees have theirs).
	public static readonly string PrefsFile = Path.Combine(System.AppContext.BaseDirectory, "test-playerprefs.txt");

	// A new start of the game at that scene; fresh: no PlayerPrefs yet.
	public static void Start(string scene, bool fresh = true)
	{
		if (!registered) { Scenes.Register(); registered = true; }
		PlayerPrefs.FilePath = PrefsFile;
		if (fresh) File.Delete(PlayerPrefs.FilePath);
		Debug.quiet = true;
		Engine.LoadLevel(scene);
		Engine.Frame();
	}

	public static string Text(string path) { return GameObject.Find(path).GetComponent<TextMesh>().text; }
	public static bool Live(string path) { return GameObject.Find(path) != null; }
	public static void Tap(string name) { Assert.True(Engine.Tap(name), "tap on " + name + " can't land"); Engine.Run(1 - 2 * Engine.FrameTime); }
}
