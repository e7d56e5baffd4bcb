/*
 * Runs the intro cutscene. Start sets screen options, reads the StoryPlayed pref, fades this
 * object out and caches scene objects. When the fade finishes, iTween calls done, which turns the
 * truck camera, enables story_0 and starts MonsterTruck. That coroutine trades lines between the
 * truck and the soldier by swapping cameras, texts and audio, then fires the turret, spawns
 * explosions, fades in the end screen and loads MainMenu. OnGUI offers a full-screen skip until
 * loading starts, and isLoading stops any second load from the skip button.
 */
using UnityEngine;
using System.Collections;

public class story_1 : MonoBehaviour
{
	GameObject goTextMeshTruck;
	GameObject goTextMeshSoldier;
	Camera camTruck;
	Camera camSoldier;
	GameObject goTruck;
	GameObject goSoldier;
    public Renderer muzzleFlash;
    public GUIStyle txtStyle;
	bool isLoading = false;
    public GameObject goEndScreen;
	// Use this for initialization
	void Start ()
	{
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		// A missing key is set to 1 and the story plays; a value of 1 loads MainMenu; a value of 0
		// is set back to 1 and the story plays. LoadLevel takes effect at the end of the frame, so
		// the rest of Start still runs.
		if(!PlayerPrefs.HasKey("StoryPlayed"))
		{
			PlayerPrefs.SetInt("StoryPlayed",1);
		}
		else if(PlayerPrefs.GetInt("StoryPlayed") == 1)
		{
			Application.LoadLevel("MainMenu");
		}
		else if(PlayerPrefs.GetInt("StoryPlayed") == 0)
		{
			PlayerPrefs.SetInt("StoryPlayed",1);
		}
		
        // After 2.5 seconds the fade's oncomplete calls done, which drives the rest of the scene.
        iTween.FadeTo(gameObject,iTween.Hash("alpha", 0, "time" , 2.5f, "easetype", iTween.EaseType.linear, "oncomplete", "done", "oncompletetarget", gameObject));
        
        // The flash stays hidden until MuzzleFlash starts toggling it near the end of the
        // cutscene.
        muzzleFlash.enabled = false;
        goTextMeshTruck = GameObject.Find("1_playertruck/text_MT").gameObject;
        camTruck = GameObject.Find("1_playertruck/cam_truck").camera;
        camSoldier = GameObject.Find("cam_soldier").camera;
        goTextMeshSoldier = GameObject.Find("text_soldier").gameObject;
        goTruck = GameObject.Find("1_playertruck");
        goSoldier = GameObject.Find("1_soldier");
	}
	void OnGUI()
	{
		if(!isLoading)
		{
		GUI.Label(new Rect(Screen.width/2 - 100, Screen.height - 50, 100, 50), "Tap To Skip", txtStyle);
		
		// An empty-styled button that covers the whole screen makes a tap anywhere count as skip.
		if(GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty, string.Empty))
		{
			isLoading = true;
			// The loading camera stays on screen while MainMenu loads.
			GameObject.Find("loading_cam").camera.enabled = true;
			Application.LoadLevel("MainMenu");
		}
		}
	}
	void done()
	{
        iTween.RotateTo(GameObject.Find("1_playertruck/cam_truck").gameObject,iTween.Hash("y", 180, "islocal", true, "time" , 1.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(GameObject.Find("1_playertruck/cam_truck").gameObject,iTween.Hash("x", 0f, "z", 2f, "islocal", true, "time" , 1.5f, "easetype", iTween.EaseType.linear));
        // Enabling story_0 starts its drive and its wheel and body motion, and the 6.5-second wait
        // in MonsterTruck outlasts that 5-second drive.
        goTruck.GetComponent<story_0>().enabled = true;
        StartCoroutine(MonsterTruck());
		
	}
	IEnumerator MonsterTruck()
	{
		yield return new WaitForSeconds(6.5f);
		// Each exchange follows the same steps: slide the current speaker's text out (truck to
		// local x 15, soldier to x 40), swap cameras, show the other speaker's text and slide it
		// in (truck to x 1, soldier to x -25), play its audio, then wait.
		goTextMeshTruck.renderer.enabled = false;
        iTween.MoveTo(goTextMeshTruck, iTween.Hash("x", 15, "time" , 2.5f, "islocal", true, "easetype", iTween.EaseType.linear));
		
        camTruck.enabled = false;
        camSoldier.enabled = true;
        
		goTextMeshSoldier.audio.Play();
        goTextMeshSoldier.GetComponent<TextMesh>().text = "Stop!!! Who are you? Go away from here... \nthis place is for fighters only...";
        goTextMeshSoldier.renderer.enabled = true;
        iTween.MoveTo(goTextMeshSoldier, iTween.Hash("x", -25, "time" , 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        
        yield return new WaitForSeconds(3.5f);
        
        iTween.MoveTo(goTextMeshSoldier, iTween.Hash("x", 40, "time" , 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        camTruck.enabled = true;
        camSoldier.enabled = false;
        goTextMeshTruck.renderer.enabled = true;
        goTextMeshSoldier.renderer.enabled = false;
		
        goTextMeshTruck.audio.Play();
        camTruck.enabled = true;
        camSoldier.enabled = false;
        goTextMeshTruck.renderer.enabled = true;
        goTextMeshSoldier.renderer.enabled = false;
		
        goTextMeshTruck.audio.Play();
        goTextMeshTruck.GetComponent<TextMesh>().text = "I am a fighter also, \n\n A Monster Truck Fighter...";
        iTween.MoveTo(goTextMeshTruck, iTween.Hash("x", 1, "time" , 0.0, "islocal", true, "easetype", iTween.EaseType.linear));
        
        yield return new WaitForSeconds(2f);
        
        iTween.MoveTo(goTextMeshTruck, iTween.Hash("x", 15, "time" , 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        camTruck.enabled = false;
        camSoldier.enabled = true;
        goTextMeshTruck.renderer.enabled = false;
        goTextMeshSoldier.renderer.enabled = true;
        goTextMeshSoldier.audio.Play();
        goTextMeshSoldier.GetComponent<TextMesh>().text = "So what?";
        goTextMeshSoldier.renderer.enabled = true;
        iTween.MoveTo(goTextMeshSoldier, iTween.Hash("x", -25, "time" , 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        
        
		yield return new WaitForSeconds(1.5f);
        
		iTween.MoveTo(goTextMeshSoldier, iTween.Hash("x", 40, "time" , 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        camTruck.enabled = true;
		camSoldier.enabled = false;
        goTextMeshTruck.renderer.enabled = true;
        goTextMeshSoldier.renderer.enabled = false;
		
        goTextMeshTruck.audio.Play();
        goTextMeshTruck.GetComponent<TextMesh>().text = "I have lot's of weapons...I can challenge you...";
        iTween.MoveTo(goTextMeshTruck, iTween.Hash("x", 1, "time" , 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        
        yield return new WaitForSeconds(2.5f);
        iTween.MoveTo(goTextMeshTruck, iTween.Hash("x", 15, "time" , 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        camTruck.enabled = false;
        camSoldier.enabled = true;
        goTextMeshTruck.renderer.enabled = false;
        goTextMeshSoldier.renderer.enabled = true;
		
		goTextMeshSoldier.audio.Play();
        goTextMeshSoldier.GetComponent<TextMesh>().text = "I think,\n   your race of life will be finished today...";
        goTextMeshSoldier.renderer.enabled = true;
        iTween.MoveTo(goTextMeshSoldier, iTween.Hash("x", -25, "time" , 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        
        yield return new WaitForSeconds(2.5f);
        
        iTween.MoveTo(goTextMeshSoldier, iTween.Hash("x", 40, "time" , 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        camTruck.enabled = true;
        camSoldier.enabled = false;
        goTextMeshTruck.renderer.enabled = true;
        goTextMeshSoldier.renderer.enabled = false;
		
		goTextMeshTruck.audio.Play();
		goTextMeshTruck.GetComponent<TextMesh>().text = "then lets see who is the real fighter...";
		iTween.MoveTo(goTextMeshTruck, iTween.Hash("x", 1, "time" , 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
		
		yield return new WaitForSeconds(2.5f);
		
		iTween.MoveTo(goTextMeshTruck, iTween.Hash("x", 15, "time" , 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
		camTruck.enabled = false;
		camSoldier.enabled = true;
		goTextMeshTruck.renderer.enabled = false;
		goTextMeshSoldier.renderer.enabled = true;
		
		goTextMeshSoldier.audio.Play();
		goTextMeshSoldier.GetComponent<TextMesh>().text = "Huh.. \n\n my team of fighters will blast you...";
		goTextMeshSoldier.renderer.enabled = true;
		iTween.MoveTo(goTextMeshSoldier, iTween.Hash("x", -25, "time" , 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
		
		yield return new WaitForSeconds(2.5f);
		
		iTween.MoveTo(goTextMeshSoldier, iTween.Hash("x", 40, "time" , 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
		camTruck.enabled = true;
		camSoldier.enabled = false;
		goTextMeshTruck.renderer.enabled = true;
		goTextMeshSoldier.renderer.enabled = false;
		
		goTextMeshTruck.audio.Play();
		goTextMeshTruck.GetComponent<TextMesh>().text = "Stop me, If you can...";
        iTween.MoveTo(goTextMeshTruck, iTween.Hash("x", 1, "time" , 0f, "islocal", true, "easetype", iTween.EaseType.linear));
        
		yield return new WaitForSeconds(2.5f);
        
		iTween.MoveTo(goTextMeshTruck, iTween.Hash("x", 15, "time" , 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        
        // Raises the turret to local y 0.2 over one second before firing.
        iTween.MoveTo(GameObject.Find("1_playertruck/turretgun").gameObject,iTween.Hash("y", 0.2f,"islocal", true, "time" , 1f, "easetype", iTween.EaseType.linear));
        
        // Toggles the flash every 0.1 seconds, five flashes a second, until the scene is unloaded.
        InvokeRepeating("MuzzleFlash", 0f, 0.1f);
		goTextMeshTruck.renderer.enabled = false;
		goSoldier.audio.Play();
		
		// Restarts story_0's shaking and wheel spin while the truck advances.
		story_0.blnStop = false;
		
        // This 15-second move would call done on completion, but the scene loads about 3.5 seconds
        // later (three 0.5-second waits plus 2), so that point is not reached.
        iTween.MoveTo(GameObject.Find("1_playertruck").gameObject,iTween.Hash("z", 1f, "time" , 15.0f, "easetype", iTween.EaseType.linear, "oncomplete", "done", "oncompletetarget", gameObject));
        yield return new WaitForSeconds(0.5f);
        // The camera's local position is used as a world position here, moved back 2 units in z.
        Instantiate(Resources.Load("prefabs/Effects/explosions/Explosion 15"), new Vector3(camTruck.transform.localPosition.x, camTruck.transform.localPosition.y, camTruck.transform.localPosition.z - 2), Quaternion.identity);
        yield return new WaitForSeconds(0.5f);
        Instantiate(Resources.Load("prefabs/Effects/explosions/Explosion 15"), new Vector3(camTruck.transform.localPosition.x, camTruck.transform.localPosition.y, camTruck.transform.localPosition.z - 2), Quaternion.identity);
        yield return new WaitForSeconds(0.5f);
		Instantiate(Resources.Load("prefabs/Effects/explosions/Explosion 15"), new Vector3(camTruck.transform.localPosition.x, camTruck.transform.localPosition.y, camTruck.transform.localPosition.z - 2), Quaternion.identity);
		
		
		// Stops story_0's shaking again just before the fade-out.
		story_0.blnStop = true;
		// AudioListener.volume is global, so this lowers every sound, not only this scene's
		// sources.
		AudioListener.volume = 0.2f;
		// This fade's oncomplete also names done, so done runs again one second into the fade,
		// before the load at two seconds.
		iTween.FadeTo(goEndScreen,iTween.Hash("alpha", 1, "time" , 1f, "easetype", iTween.EaseType.linear, "oncomplete", "done", "oncompletetarget", gameObject));
		
        yield return new WaitForSeconds(2f);
        
        GameObject.Find("loading_cam").camera.enabled = true;
		// Setting isLoading hides the skip label and button, so a tap during loading cannot call
		// LoadLevel again.
		isLoading = true;
        Application.LoadLevel("MainMenu");
	}
	void
	  FixedUpdate () {
			
	}
	void
	  MuzzleFlash () {
	  	// Each call flips the renderer, so with the 0.1-second repeat it is on at 0, off at 0.1,
	  	// on at 0.2, and so on.
	  	if(!muzzleFlash.enabled)
	  	{
			muzzleFlash.enabled = true; 
		}
		else 
		{
			muzzleFlash.enabled = false; 
		}
	}
}
