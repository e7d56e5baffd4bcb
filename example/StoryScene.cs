// The Story scene, as the host builds it: the truck drives in from far down the road toward the guard.
using UnityEngine;

public static partial class Scenes
{
	static void Story()
	{
		// The screen-filling backdrop the player taps to skip.
		Quad("background", null, 0, 0, 30).AddComponent<BoxCollider>();

		GameObject truck = Obj("1_playertruck", null, 0, 0, 60);
		truck.AddComponent<AudioSource>().clip = new AudioClip { name = "engine", length = 4 };
		story_0 drive = truck.AddComponent<story_0>();
		drive.bgAudio = new AudioClip { name = "bgmusic", length = 30 };
		drive.enabled = false;
		Quad("body", truck);
		foreach (string wheel in new[] { "FL", "FR", "RL", "RR" }) Quad(wheel, truck);
		GameObject turret = Quad("turretgun", truck);
		Renderer flash = Quad("muzzleflash", turret, 0, 0, 2).renderer;
		Talker(Label("text_MT", truck), 15, 2);
		Transform cam = Cam("cam_truck", "MainCamera").transform;
		cam.parent = truck.transform;
		cam.localPosition = new Vector3(4, 3, -8);

		GameObject soldier = Quad("1_soldier", null, -6, 0, 0);
		soldier.AddComponent<AudioSource>().clip = new AudioClip { name = "gunfire", length = 3 };
		Talker(Label("text_soldier", soldier), 40, 3).renderer.enabled = false;
		Cam("cam_soldier").enabled = false;

		Cam("loading_cam", "Untagged", 10).enabled = false;
		GameObject end = Quad("endscreen", null, 0, 0, 1);
		end.renderer.sharedMaterial.color = new Color(1, 1, 1, 0);

		// The black screen story_1 fades away before the story starts.
		story_1 story = Quad("story", null, 0, 0, 1).AddComponent<story_1>();
		story.renderer.sharedMaterial.color = Color.black;
		story.muzzleFlash = flash;
		story.txtStyle = new GUIStyle();
		story.goEndScreen = end;
	}
	// A speech label off screen at x, with the voice its line plays.
	static TextMesh Talker(TextMesh text, float x, float length)
	{
		text.transform.localPosition = new Vector3(x, 2, 0);
		text.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = text.name, length = length };
		return text;
	}
}
