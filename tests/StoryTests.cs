// The intro, the splash, the story and the small stand-alone scripts.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test either starts a scene or builds objects and components on an empty scene, then
/// advances time and checks names, alpha values, loaded levels and logged lines.
/// </summary>
public class StoryTests
{
	// A new start with no scene (fresh PlayerPrefs of the tests' own): for the scripts a test builds on an object.
	static void Begin() { Play.Start("Splash"); Engine.Reset(); }
	// What Debug.Log printed while act ran.
	static string Logged(Action act)
	{
		StringWriter w = new StringWriter();
		TextWriter old = Console.Error;
		// Debug.Log output is only written to Console.Error while Debug.quiet is false.
		Console.SetError(w); Debug.quiet = false;
		// Restored in finally, so that a throwing act can't leave logging loud or redirected for
		// later tests.
		try { act(); } finally { Console.SetError(old); Debug.quiet = true; }
		return w.ToString();
	}
	static float Alpha(string name) { return GameObject.Find(name).renderer.sharedMaterial.color.a; }

	[Fact]
	public void IntroPlaysTheVideoThenLoadsSplash()
	{
		Begin();
		// Within a single frame the intro logs its movie and hands over to Splash.
		string log = Logged(() => { Engine.LoadLevel("Intro"); Engine.Frame(); });
		Assert.Contains("PlayMovie fighter.m4v", log);
		Assert.Equal("Splash", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(960, 640, "splash_iPhone4")]
	[InlineData(800, 480, "splash_iPhone5")]
	[InlineData(1280, 720, "splash_iPad")]
	public void SplashFadesInTheOneForTheAspectThenLoadsMenu(int width, int height, string shown)
	{
		Begin();
		// Restored to 960 by 640 in finally, because the other tests assume that screen.
		Screen.width = width; Screen.height = height;
		float half = 0;
		try
		{
			// At 1.5 s the fade is about halfway; by 3.2 s the splash is opaque.
			string log = Logged(() => { Engine.LoadLevel("Splash"); Engine.Run(1.5f); half = Alpha(shown); Engine.Run(1.7f); });
			// Only the splash for the aspect is kept: 960/640 = 1.5 gives iPhone4, 800/480 ≈ 1.67
			// gives iPhone5, and 1280/720 ≈ 1.78 gives iPad.
			Assert.Equal(new[] { shown }, Engine.Live().Where(g => g.name.StartsWith("splash_")).Select(g => g.name));
			Assert.InRange(half, 0.4f, 0.6f);
			Assert.Equal(1f, Alpha(shown));
			Assert.Contains("CaptureScreenshot splash.png", log);
			// Still Splash at 4.8 s and MainMenu by 5.3 s, so the switch falls between the two.
			Engine.Run(1.6f);
			Assert.Equal("Splash", Application.loadedLevelName);
			Assert.Empty(Debug.errors);
			Engine.Run(0.5f);
			Assert.Equal("MainMenu", Application.loadedLevelName);
		}
		finally { Screen.width = 960; Screen.height = 640; }
	}

	[Fact]
	public void CompanySplashFadesInThenLoadsMenu()
	{
		Begin();
		GameObject splash = Scenes.Quad("splash");
		// Starts transparent, so that the alpha read at one second shows the fade in progress.
		splash.renderer.sharedMaterial.color = new Color(1, 1, 1, 0);
		Scenes.Obj("company").AddComponent<CompanySplash>().trSplashiPad = splash.transform;
		Engine.Run(1);
		Assert.InRange(Alpha("splash"), 0.4f, 0.6f);
		Engine.Run(1.1f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Empty(Debug.errors);
	}

	// The first time: the whole cutscene, then the menu. A finished run leaves story_0.blnStop set.
	[Fact]
	public void StoryPlaysTheCutsceneThenLoadsMenu()
	{
		story_0.blnStop = true;
		Play.Start("Story");
		// StoryPlayed is written as soon as the story loads, not at its end.
		Assert.Equal(1, PlayerPrefs.GetInt("StoryPlayed"));
		// At 4 s the opening cover has faded out, the truck's script is running and a front wheel
		// has turned.
		Engine.Run(4);
		Assert.True(Alpha("story") < 0.01f);
		Assert.True(GameObject.Find("1_playertruck").GetComponent<story_0>().enabled);
		Assert.NotEqual(0f, GameObject.Find("FL").transform.localEulerAngles.z);
		Engine.Run(6);
		Assert.Equal(25f, GameObject.Find("1_playertruck").transform.position.z);
		Assert.True(GameObject.Find("cam_soldier").camera.enabled && !GameObject.Find("cam_truck").camera.enabled);
		Assert.StartsWith("Stop!!! Who are you?", Play.Text("text_soldier"));
		// By 28 s the camera is back on the truck and its line is shown.
		Engine.Run(18);
		Assert.Equal("Stop me, If you can...", Play.Text("1_playertruck/text_MT"));
		Assert.True(GameObject.Find("cam_truck").camera.enabled);
		// At 31.2 s there are three explosions, the turret is set to y 0.2 and the end screen is
		// opaque; one more second brings the menu.
		Engine.Run(3.2f);
		Assert.Equal(3, Engine.Live().Count(g => g.name == "Explosion 15(Clone)"));
		Assert.Equal(0.2f, GameObject.Find("1_playertruck/turretgun").transform.localPosition.y);
		Assert.Equal(1f, Alpha("endscreen"));
		Assert.Empty(Debug.errors);
		Engine.Run(1);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void StoryLaterGoesStraightToMenu()
	{
		Play.Start("Story");
		// The first start wrote StoryPlayed, so the kept prefs send the story straight to
		// MainMenu.
		Play.Start("Story", false);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void StoryTapAnywhereSkipsToMenu()
	{
		Play.Start("Story");
		Engine.Run(5);
		// The tap lands on the background at this point, anywhere off the other objects.
		Input.mousePosition = new Vector3(20, 600, 0);
		Assert.True(Engine.Tap("background"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Empty(Debug.errors);
	}

	[Theory]
	[InlineData("MainMenu", "MainMenu", 0)]
	[InlineData("", null, 1)]
	public void LoadingLoadsToScene(string to, string scene, int errors)
	{
		Begin();
		// The target is a static that the component reads when it starts.
		loading.ToScene = to;
		Scenes.Obj("loading").AddComponent<loading>();
		Engine.Frame();
		// Cleared after the frame so that a later loading component doesn't inherit the target.
		loading.ToScene = string.Empty;
		Assert.Equal(scene, Application.loadedLevelName);
		// An empty target loads no level and logs one error.
		Assert.Equal(errors, Debug.errors.Count);
	}

	// Red, Yellow and Blue stack down the right edge.
	[Theory]
	[InlineData(590, 0)]
	[InlineData(480, 1)]
	[InlineData(370, 2)]
	public void RotateModelSpinsWheelsAndPaintsBody(float y, int color)
	{
		Begin();
		GameObject model = Scenes.Obj("model");
		Scenes.Quad("body", model);
		foreach (string wheel in new[] { "FL", "FR", "RL", "RR" }) Scenes.Obj(wheel, model);
		RotateModel rotate = model.AddComponent<RotateModel>();
		rotate.matColor = new[] { new Material("red"), new Material("yellow"), new Material("blue") };
		// x 910 is on the right edge; y 590, 480 and 370 pick colours 0, 1 and 2.
		Input.mousePosition = new Vector3(910, y, 0);
		Engine.Tap("model");
		Assert.Same(rotate.matColor[color], GameObject.Find("body").renderer.sharedMaterial);
		Assert.NotEqual(0f, GameObject.Find("RR").transform.localEulerAngles.z);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TestChangeDarkensItsOwnMaterial()
	{
		Begin();
		GameObject cube = Scenes.Quad("cube");
		Material shared = cube.renderer.sharedMaterial;
		shared.SetColor("_Emission", Color.white);
		cube.AddComponent<test>();
		Input.mousePosition = new Vector3(50, 590, 0);
		Engine.Tap("cube");
		Material own = cube.renderer.sharedMaterial;
		// The tap gives the cube a material of its own and leaves the shared one white.
		Assert.NotSame(shared, own);
		Assert.Equal(0.098f, own.color.r);
		Assert.Equal(0.196f, own.GetColor("_SpecColor").r);
		Assert.Equal(0f, own.GetColor("_Emission").r);
		Assert.Equal(1f, shared.color.r);
	}

	[Fact]
	public void ZoomInZoomOutHoldsHaloAtHalf()
	{
		Begin();
		RenderSettings.haloStrength = 0;
		Scenes.Obj("halo").AddComponent<ZoomInZoomOut>();
		Engine.Frame();
		Assert.Equal(0.5f, RenderSettings.haloStrength);
	}

	[Fact]
	public void ZoominzoomoutScalesBackAndForth()
	{
		Begin();
		zoominzoomout zoom = Scenes.Obj("pulse").AddComponent<zoominzoomout>();
		zoom.MaxScaleX = 2; zoom.MaxScaleY = 3; zoom.speed = 1;
		// With speed 1 the scale reaches its maximum of 2 by 3 in one second, then y is back to 1
		// after another second, while z stays 1.
		Engine.Run(1);
		Assert.Equal(2, zoom.transform.localScale.x, 1);
		Assert.Equal(3, zoom.transform.localScale.y, 1);
		Engine.Run(1);
		Assert.Equal(1, zoom.transform.localScale.y, 1);
		Assert.Equal(1f, zoom.transform.localScale.z);
	}

	[Fact]
	public void StartAppPluginStartsTheSdk()
	{
		Begin();
		string log = Logged(() => { Scenes.Obj("startapp").AddComponent<StartAppPlugin>(); Engine.Frame(); });
		Assert.Contains("StartAppWrapper.initSDK", log);
		Assert.Empty(Debug.errors);
	}
}
