/*
 * Sets up the run's look from MainMenuUI.gamelevel and swaps the environment when the player truck
 * enters a bridge trigger. Start finds the four ground objects, then setLevel picks the skybox,
 * shows one LevelN road group under each of track_jungle, track_jungle1 and track_jungle2, shows
 * the track_jungle3 road and gives every ground the same material. On the bridge, the current
 * ground material's name picks the next theme in a cycle: grass leads to snow, snow to dry, and
 * dry back to jungle.
 */
using UnityEngine;
public class ChangeRoadEnv : MonoBehaviour {
	/// <summary>
	/// Static, so one value is shared by every instance; it starts at 1 and drops to 0 when the
	/// truck leaves the bridge.
	/// </summary>
	public static int statucChangeEnv=1;
	public Material matSkyLevel1;
	public Material matSkyLevel2;
	public Material matSkyLevel3;
	public Material matSkyLevel4;
		public Material matGroundJungle;
	public Material matGroundSnow;
	public Material matGroundDry;
	private GameObject goRoad;
	private GameObject goRoad1;
	private GameObject goRoad2;
	private GameObject goRoad3;
	private GameObject goGround;
	private GameObject goGround1;
	private GameObject goGround2;
	private GameObject goGround3;
	private string[] strGround;
	private Color fogColor;
	private Color effectColor;
	private Color effectSpecColor;
	private Color effectEmissionColor;
	private GameObject goTestRoad;
	public GameObject rain;
	public GameObject snow;
	// Use this for initialization
	void Start () {
		
	goGround =GameObject.Find("ground");
	goGround1 =GameObject.Find("ground1");
	goGround2 =GameObject.Find("ground2");
	goGround3 =GameObject.Find("ground3");
		
		// The grounds must be found first because setLevel assigns their materials; the collider
		// is then turned off so no swap happens at the start.
		setLevel();	
		transform.collider.enabled=false;
		// This method turns on no weather emitter for Level3 or Level4.
		if(MainMenuUI.gamelevel==MainMenuUI.GameLevel.Level1_Mafia){
			rain.particleEmitter.emit = true;
		}else if(MainMenuUI.gamelevel==MainMenuUI.GameLevel.Level2_Mobster){
			snow.particleEmitter.emit = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerEnter(Collider collision)
	{
		Transform transPlayer=collision.gameObject.transform;

		if(transPlayer.name=="playertruck" && this.gameObject.tag=="tagBridgeStart"){
			// Split keeps only the first word of the material name, so a suffix such as "
			// (Instance)" that Unity adds to instanced materials is dropped before the switch.
			strGround=goGround.renderer.material.name.Split(new char[]{' '});
			// Deactivating each whole tree and then re-enabling only its root leaves the old road
			// roots active with all their children hidden; goRoad3 is not touched.
			goRoad.SetActiveRecursively(false);
			goRoad1.SetActiveRecursively(false);
			goRoad2.SetActiveRecursively(false);
			goRoad.active=true;
			goRoad1.active=true;
			goRoad2.active=true;
			GameObject.Find("playertruck/body/FX_Water").particleEmitter.emit = true;
			switch(strGround[0]){
			case "grassground":
				rain.particleEmitter.emit = false;
				snow.particleEmitter.emit = true;
				// A ground whose material name starts with grassground becomes snow: rain stops,
				// snow starts and the Level2 roads are shown.
				goGround.renderer.material=goGround3.renderer.material=goGround2.renderer.material=goGround1.renderer.material=matGroundSnow;
				#region jungle
				goRoad = GameObject.Find("track_jungle/Level2");
				goRoad1= GameObject.Find("track_jungle1/Level2");
				goRoad2= GameObject.Find("track_jungle2/Level2");
				goRoad.SetActiveRecursively(true);
				goRoad1.SetActiveRecursively(true);
				goRoad2.SetActiveRecursively(true);
				break;
				#endregion
			// Snow leads to dry ground and the Level3 roads, and snowfall stops.
			case "snowground":
				snow.particleEmitter.emit = false;
				goGround.renderer.material=goGround3.renderer.material=goGround2.renderer.material=goGround1.renderer.material=matGroundDry;
				#region snow
				goRoad = GameObject.Find("track_jungle/Level3");
				goRoad1= GameObject.Find("track_jungle1/Level3");
				goRoad2= GameObject.Find("track_jungle2/Level3");
				goRoad.SetActiveRecursively(true);
				goRoad1.SetActiveRecursively(true);
				goRoad2.SetActiveRecursively(true);
				#endregion
				break;
			// Dry closes the cycle back to jungle ground and the Level1 roads with rain on.
			case "dryground":
				rain.particleEmitter.emit = true;
				goGround.renderer.material=goGround3.renderer.material=goGround2.renderer.material=goGround1.renderer.material=matGroundJungle;
				#region dry
				goRoad = GameObject.Find("track_jungle/Level1");
				goRoad1= GameObject.Find("track_jungle1/Level1");
				goRoad2= GameObject.Find("track_jungle2/Level1");
				goRoad.SetActiveRecursively(true);
				goRoad1.SetActiveRecursively(true);
				goRoad2.SetActiveRecursively(true);
				#endregion
				break;
				
			}
		}
	}
	/// <summary>
	/// Leaving the bridge stops the water spray and turns this trigger off until createtrack arms it
	/// again further on in the run.
	/// </summary>
	void OnTriggerExit(Collider collision)
	{
		if(collision.gameObject.name=="playertruck" && this.gameObject.tag=="tagBridgeStart"){
			GameObject.Find("playertruck/body/FX_Water").particleEmitter.emit = false;
			strGround=goGround.renderer.material.name.Split(new char[]{' '});
			statucChangeEnv=0;
			transform.collider.enabled=false;
		}
	}
	void setLevel (){
		switch(MainMenuUI.gamelevel){
		case MainMenuUI.GameLevel.Level1_Mafia:
			RenderSettings.skybox = matSkyLevel1;
			goRoad = GameObject.Find("track_jungle/Level1");
			goRoad1= GameObject.Find("track_jungle1/Level1");
			goRoad2= GameObject.Find("track_jungle2/Level1");
			goRoad3= GameObject.Find("track_jungle3/0/Level1/road");
			goGround.renderer.material=goGround3.renderer.material=goGround2.renderer.material=goGround1.renderer.material=matGroundJungle;
			break;
		case MainMenuUI.GameLevel.Level2_Mobster:
			RenderSettings.skybox = matSkyLevel2;
			goRoad = GameObject.Find("track_jungle/Level2");
			goRoad1= GameObject.Find("track_jungle1/Level2");
			goRoad2= GameObject.Find("track_jungle2/Level2");
			goRoad3= GameObject.Find("track_jungle3/0/Level2/road");
			goGround.renderer.material=goGround3.renderer.material=goGround2.renderer.material=goGround1.renderer.material=matGroundSnow;
			break;
		case MainMenuUI.GameLevel.Level3_Bandit:
			RenderSettings.skybox = matSkyLevel3;
			goRoad = GameObject.Find("track_jungle/Level3");
			goRoad1= GameObject.Find("track_jungle1/Level3");
			goRoad2= GameObject.Find("track_jungle2/Level3");
			goRoad3= GameObject.Find("track_jungle3/0/Level3/road");
			goGround.renderer.material=goGround3.renderer.material=goGround2.renderer.material=goGround1.renderer.material=matGroundDry;
			break;
		// Level4_Robber reuses the Level1 roads and jungle ground and differs only in its skybox.
		case MainMenuUI.GameLevel.Level4_Robber:
			RenderSettings.skybox = matSkyLevel4;
			goRoad = GameObject.Find("track_jungle/Level1");
			goRoad1= GameObject.Find("track_jungle1/Level1");
			goRoad2= GameObject.Find("track_jungle2/Level1");
			goRoad3= GameObject.Find("track_jungle3/0/Level1/road");
			goGround.renderer.material=goGround3.renderer.material=goGround2.renderer.material=goGround1.renderer.material=matGroundJungle;
			break;
		}
		// OnTriggerEnter later hides whatever these fields hold, so the first bridge hides the
		// groups chosen here.
		goRoad.SetActiveRecursively(true);
		goRoad1.SetActiveRecursively(true);
		goRoad2.SetActiveRecursively(true);
		goRoad3.renderer.enabled=true;
	}
}
