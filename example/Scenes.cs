// The host's scene builders: blank placeholder objects named as the scripts look them up, the scripts attached and
// their inspector fields wired, as the scene files would. The tests load the same scenes through these builders.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("Intro", Intro);
		Engine.RegisterScene("Splash", Splash);
		Engine.RegisterScene("MainMenu", MainMenu);
		Engine.RegisterScene("TruckSelection", TruckSelection);
		Engine.RegisterScene("GamePlay", GamePlay);
		Engine.RegisterScene("Story", Story);
	}

	// ---- building blocks ----
	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}
	// A visible placeholder: a renderer with its own blank material.
	public static GameObject Quad(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = Obj(name, parent, x, y, z);
		go.AddComponent<MeshRenderer>().sharedMaterial = new Material(name);
		return go;
	}
	public static TextMesh Label(string name, GameObject parent = null, string text = "")
	{
		TextMesh t = Quad(name, parent).AddComponent<TextMesh>();
		t.text = text;
		return t;
	}
	// A button: a quad with a collider and the ObserverCollider that raises its touches.
	public static ObserverCollider Button(string name, GameObject parent = null, string tag = "Untagged")
	{
		GameObject go = Quad(name, parent);
		go.tag = tag;
		go.AddComponent<BoxCollider>();
		return go.AddComponent<ObserverCollider>();
	}
	public static AudioSource Sound(string name, GameObject parent = null, float length = 1)
	{
		AudioSource a = Obj(name, parent).AddComponent<AudioSource>();
		a.clip = new AudioClip { name = name, length = length };
		return a;
	}
	public static Camera Cam(string name, string tag = "Untagged", float depth = 0)
	{
		GameObject go = Obj(name);
		go.tag = tag;
		Camera c = go.AddComponent<Camera>();
		c.depth = depth;
		return c;
	}
	public static GameObject Off(GameObject go) { go.active = false; return go; }

	public static IEnumerable<TextMesh> LiveTexts() { return Engine.Live().Select(g => g.GetComponent<TextMesh>()).Where(t => t != null).ToList(); }
	public static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

	// ---- the intro and the splash ----
	static void Intro()
	{
		Cam("Main Camera", "MainCamera");
		Obj("VideoPlay").AddComponent<VideoPlay>();
	}

	static void Splash()
	{
		Cam("Main Camera", "MainCamera");
		FadeSplash fade = Obj("FadeSplash").AddComponent<FadeSplash>();
		fade.trSplashiPad = Splashscreen("splash_iPad");
		fade.trSplashiPhone4 = Splashscreen("splash_iPhone4");
		fade.trSplashiPhone5 = Splashscreen("splash_iPhone5");
	}
	// Switched off and transparent until FadeSplash picks it.
	static Transform Splashscreen(string name)
	{
		GameObject go = Off(Quad(name));
		go.renderer.sharedMaterial.color = new Color(1, 1, 1, 0);
		return go.transform;
	}
}
