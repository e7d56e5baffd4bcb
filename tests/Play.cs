// Test helpers: start a scene of the example the way the program does, with PlayerPrefs in a file of the test's own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	static bool registered;
	// The test run's own file, beside its build (runs in other worktrees have theirs).
	public static readonly string PrefsFile = Path.Combine(System.AppContext.BaseDirectory, "test-playerprefs.txt");

	// The game's statics as a new process has them, taken before any test runs.
	static readonly Dictionary<FieldInfo, object> statics = new Dictionary<FieldInfo, object>();
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void TakeStatics()
	{
		foreach (Type t in typeof(MainMenuUI).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
				statics[f] = Copy(f.GetValue(null));
	}
	static object Copy(object v)
	{
		if (v is Array) return ((Array)v).Clone();
		if (v is ICollection && v.GetType().IsGenericType) return Activator.CreateInstance(v.GetType(), v);
		return v;
	}

	// A new start of the game at that scene; fresh: a first run (no PlayerPrefs yet, a new process's statics), set up as given.
	public static void Start(string scene, bool fresh = true, Action setup = null)
	{
		if (!registered) { Scenes.Register(); registered = true; }
		if (fresh) foreach (var kv in statics) kv.Key.SetValue(null, Copy(kv.Value));
		if (setup != null) setup();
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
