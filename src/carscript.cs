/*
 * Drives the player's truck in a forward-scrolling shooter. Awake and Start look up scene objects,
 * read the selected truck's resistance and weapons from game data, and load the sounds. A camera
 * intro coroutine runs first, and while it plays Update only holds the intro speed. After that,
 * Update steers by device tilt, keeps the truck on the road and advances the blink and power-up
 * state machines, while FixedUpdate spins the wheels and pushes the truck along its local -z axis.
 * Collisions with enemy projectiles cost life, and triggers collect cash, powers and ammo or
 * change difficulty; speed, game-over, pause and power states are public statics.
 */
using UnityEngine;
using System.Collections;

public class carscript : MonoBehaviour {
	
	private float translation;
	private float carTurnAngle;
	private float turnAngle;
	/// <summary>
	/// Degrees each wheel turns about its local z axis per FixedUpdate call, whatever the truck's
	/// speed.
	/// </summary>
	private float fWheelSpeed=50;
	private float fWheelInitialSpeed=50;
	private float fWheelPowerSpeed=60;
	
	/// <summary>
	/// Current forward speed in units per second used by FixedUpdate: 20 in Start, 40 each frame
	/// during the intro, 80 when the intro ends, carPowerSpeed during a storm and carMaxSpeed after
	/// it.
	/// </summary>
	public static float carInitialSpeed;
	public static float carMaxSpeed;
	public static float carPowerSpeed;
	private int achievementCash;
	private Transform carTransform;
	private float biasFraction;
	/// <summary>
	/// Half-width of the allowed x range, set to 6.5 in Start; the truck is clamped to plus or
	/// minus this value.
	/// </summary>
	private float roadBoundary;
	private Vector3 accel1;
    private Vector3 oldAccel1;
    private Vector3 accel2;
    private Vector3 oldAccel2;
	private GameObject goSnow;
	private float speedBooster;
	
	/// <summary>
	/// Blink state shared by all three powers: BlinkingStartTime counts elapsed blink seconds and
	/// ends the blink at BlinkingEndTime; flickerReset drives the on/off pattern.
	/// </summary>
	private bool isBlinking;
	private float BlinkingStartTime;
	private float BlinkingEndTime=3f;
	private float flickerReset;
	private Renderer[] carRenderers;
	
	
	private int carLifes;
	public static bool isGameOver;
	private bool isCameraShaking;
	
	private float LevelTime;
	private float LevelDistance;
	public static bool isLevelUnlocked;
	public static int collectedPoints;
	private TextMesh textTime;
	private TextMesh textSpeed;
	private TextMesh textPoints;
	private TextMesh textCountDown;
	private float countDown;
	private bool isCountDown=true;
	
	AudioSource auCarRun;
	AudioSource auCollect;
	AudioSource auCountDown;
	AudioSource auBtnClick;
	AudioSource auVroom;
	AudioSource auBG;
	AudioSource auCarCrash;
	AudioSource auAirPlane;
	AudioSource auLevelCleared;
	AudioSource auGameOver;
	AudioSource auTimeOut;
	AudioSource auThree;
	AudioSource auTwo;
	AudioSource auOne;
	AudioSource auGo;
	
	GameObject goWheelFL;
	GameObject goWheelFR;
	GameObject goWheelRL;
	GameObject goWheelRR;
	GameObject goStromPower;
	GameObject goStormEffect;
	GameObject goTruckBody;
	bool blnShotAnimation;
	public Transform trPlayerTruck;
	
	Camera camMain;
	Color fogColor;
	Color effectColor;
	Color effectSpecColor;
	Color effectEmissionColor;
	
	public int playerResistance;
	public GameObject[] cameraShot;
	public GameObject[] listOfWeapons;
	public static float runDistance;
	private Vector3 lastPosition;
	public static bool blnPause;
	public GameObject explosion;
	/// <summary>
	/// Remaining hit points, starting at the truck's resistance and reduced by projectile damage;
	/// it can go below zero on the killing hit.
	/// </summary>
	public static int cntPlayerLife;
	public static bool isTruckCrashed;
	public GameObject playerExplosion;
	/// <summary>
	/// Storm lifecycle: deactive, then running on pickup, blinking after fStromPowerEndTimer
	/// seconds, finished when the blink ends, then FOV while the camera zooms back, then deactive
	/// again.
	/// </summary>
	public enum StromStatus{
		deactive,
		running,
		blinking,
		finished,
		FOV
	}
	/// <summary>
	/// Hollow and jumbo only move through deactive, running, blinking and finished; their FOV value
	/// is never set in this class.
	/// </summary>
	public enum HollowStatus{
		deactive,
		running,
		blinking,
		finished,
		FOV
	}
	public enum JumboStatus{
		deactive,
		running,
		blinking,
		finished,
		FOV
	}
	public static StromStatus stromstatus;
	public static HollowStatus hollowstatus;
	public static JumboStatus jumbostatus;
	/// <summary>
	/// Inspector materials whose main textures are overwritten with the truck's own textures each
	/// time the hollow power starts.
	/// </summary>
	public Material matHollowbody,matHollowtyre;
	private Material matTempBody,matTempTyre;
	/// <summary>
	/// Indexes into arrSounds; length is the member count used to size that array.
	/// </summary>
	enum sounds {
		bg,
		buttonclick,
		coincollect,
		ammocollect,
		nitro,
		jumbocollect,
		military_CoverMe,
		military_DoOrLeft,
		military_GetDown,
		military_GoGoGo,
		military_TargetAngage,
		military_TheyEverywhere,
		military_letsfight,
 		military_alarm,
		length
	};
	
	private GameObject goGround,goGround1,goGround2,goGround3;
	private GameObject goRoad,goRoad1,goRoad2,goRoad3;
	private Color normalSkyColor,normalGroundColor,normalRoadColor,normalRoadColorSide;
	private Material matTemp;
	/// <summary>
	/// Seconds each power stays in its running state before it starts blinking.
	/// </summary>
	private float fStromPowerEndTimer=12,fHollowPowerEndTimer=12,fJumboPowerEndTimer=12;
	private string weaponRight;
	private string weaponLeft;
	/// <summary>
	/// True while the intro camera sequence plays; Update skips all gameplay until StartingScenario
	/// clears it.
	/// </summary>
	public static bool isStartingScenario=true;
	void  Awake (){
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
		isTruckCrashed=false;
		isGameOver=false;
		// The key is built from the truck index, e.g. selectedTruck 2 reads
		// "playertruck_2resistance"; int.Parse throws if the stored text is not an integer.
		cntPlayerLife=playerResistance=int.Parse(CommonFunctions.getGameDictionaryData("playertruck_"+(int)TruckSelection.selectedTruck+"resistance"));
		// Seeds the persistent achievement total with 0 on first run so the GetInt below has a
		// stored value.
		if (!PlayerPrefs.HasKey("achievement_cash")){
			PlayerPrefs.SetInt("achievement_cash",0);
		}
		achievementCash=PlayerPrefs.GetInt("achievement_cash");
		isStartingScenario=true;
		mainCamera=Camera.mainCamera;
		// The main camera stays off until StartingScenario moves it to the intro camera's final
		// position and enables it.
		mainCamera.enabled=false;
		runDistance=0;
		goWheelFL=GameObject.Find("FL").gameObject;
		goWheelFR=GameObject.Find("FR").gameObject;
		goWheelRL=GameObject.Find("RL").gameObject;
		goWheelRR=GameObject.Find("RR").gameObject;
		goTruckBody=transform.FindChild("body").gameObject;
		goStromPower=GameObject.Find("power1").gameObject;
		// The storm power visual stays hidden until a storm pickup turns it on.
		goStromPower.SetActiveRecursively(false);
		camMain=GameObject.Find("Main Camera").camera;
		goGround=GameObject.Find("track_jungle/ground");
		goGround1=GameObject.Find("track_jungle1/ground1");
		goGround2=GameObject.Find("track_jungle2/ground2");
		goGround3=GameObject.Find("track_jungle3/0/ground3");
	}
	void OnApplicationFocus(){
	}
	void  Start ()
	{
		// The coroutine's first sound call comes after a 0.2 s wait, so by then the rest of Start
		// has already filled arrSounds.
		StartCoroutine(StartingScenario());
		objGamePlayUI=GameObject.Find("scriptObject");
		objLight=GameObject.Find("Directional_light");
		achievementBox=GameObject.Find("achievement_box");
		playerExplosion=GameObject.Find("playerexplosion");
		playerExplosion.SetActiveRecursively(false);
		weaponRight=CommonFunctions.getGameDictionaryData("playertruck_"+(int)TruckSelection.selectedTruck+"weapon1");
		weaponLeft=CommonFunctions.getGameDictionaryData("playertruck_"+(int)TruckSelection.selectedTruck+"weapon2");
		arrSounds=new AudioSource[(int)sounds.length];
		// Integer Random.Range excludes its maximum, so this picks one of snd_bg1 to snd_bg3.
		arrSounds[(int)sounds.bg]=GameObject.Find("sounds/snd_bg"+Random.Range(1,4)).audio;
		arrSounds[(int)sounds.buttonclick]=GameObject.Find("sounds/snd_btnclick").audio;
		arrSounds[(int)sounds.ammocollect]=GameObject.Find("sounds/snd_collect_ammo").audio;
		arrSounds[(int)sounds.coincollect]=GameObject.Find("sounds/snd_collect_coin").audio;
		arrSounds[(int)sounds.jumbocollect]=GameObject.Find("sounds/snd_collect_jumbo").audio;
		arrSounds[(int)sounds.nitro]=GameObject.Find("sounds/snd_collect_nitro").audio;
		arrSounds[(int)sounds.military_alarm]=GameObject.Find("sounds/snd_military_alarm").audio;
		arrSounds[(int)sounds.military_CoverMe]=GameObject.Find("sounds/snd_military_CoverMe").audio;
		arrSounds[(int)sounds.military_DoOrLeft]=GameObject.Find("sounds/snd_military_DoOrLeft").audio;
		arrSounds[(int)sounds.military_GetDown]=GameObject.Find("sounds/snd_military_GetDown").audio;
		arrSounds[(int)sounds.military_GoGoGo]=GameObject.Find("sounds/snd_military_GoGoGo").audio;
		arrSounds[(int)sounds.military_letsfight]=GameObject.Find("sounds/snd_military_letsfight").audio;
		arrSounds[(int)sounds.military_TargetAngage]=GameObject.Find("sounds/snd_military_TargetAngage").audio;
		arrSounds[(int)sounds.military_TheyEverywhere]=GameObject.Find("sounds/snd_military_TheyEverywhere").audio;
		// Background music starts one second after Start.
		Invoke("StartBGMusic",1f);
		Screen.sleepTimeout=SleepTimeout.NeverSleep;

		carInitialSpeed=20;
		carMaxSpeed=80;
		speedBooster=2.0f;
		carPowerSpeed=150;
		carTransform=gameObject.transform;
		roadBoundary=6.5f;
		carTurnAngle=40f;
		biasFraction=0;


		// Renderers are captured once here, so blinking and StopBlinking only affect children that
		// exist at Start.
		carRenderers = gameObject.GetComponentsInChildren<Renderer>();
		stromstatus=StromStatus.deactive;
		lastPosition=transform.position;
		blnPause=false;
	}
	/// <summary>
	/// Intro timeline of about 4.2 s: alarm and call-outs, then the intro camera stops tracking,
	/// swings to x 0, y 7 with rotation 18/180/0, moves to 10 units below the truck's z, and hands
	/// its position to the main camera.
	/// </summary>
	IEnumerator StartingScenario(){
		GameObject startingScenarioCam=GameObject.Find("startingscenario_cam");
		yield return new WaitForSeconds(0.2f);
		arrSounds[(int)sounds.military_alarm].Play();
		arrSounds[(int)sounds.military_GoGoGo].Play();
		yield return new WaitForSeconds(1.2f);
		arrSounds[(int)sounds.military_TheyEverywhere].Play();
		yield return new WaitForSeconds(1.8f);
		startingScenarioCam.GetComponent<ObjectLookAt>().enabled=false;
		iTween.MoveTo(startingScenarioCam,iTween.Hash("x",0f,"y",7,"time",0.5f,"easetype",iTween.EaseType.linear));
		iTween.RotateTo(startingScenarioCam,iTween.Hash("x",18,"y",180,"z",0,"time",0.5f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(0.5f);
		iTween.MoveTo(startingScenarioCam,iTween.Hash("z",carTransform.position.z-10,"time",0.5f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(0.5f);
		mainCamera.transform.position=startingScenarioCam.transform.position;
		startingScenarioCam.camera.enabled=false;
		mainCamera.enabled=true;
		isStartingScenario=false;
		// 80 equals carMaxSpeed, so driving starts at full normal speed.
		carInitialSpeed=80f;
	}
	void StartBGMusic(){
		arrSounds[(int)sounds.bg].Play();
	}
    private GameObject objGamePlayUI;
    private GameObject objLight;
    private Camera mainCamera;
	GameObject achievementBox;
	AudioSource[] arrSounds;
	float fStromPowerStartTimer=0f;
	float fHollowPowerStartTimer=0f;
	float fJumboPowerStartTimer=0f;
	void  Update (){
		if (isGameOver||blnPause)return;
		// Holding 40 every frame keeps the truck rolling during the intro, because FixedUpdate is
		// not blocked by isStartingScenario.
		if (isStartingScenario){
			carInitialSpeed=40f;
			return;
		}
		
		// Adds this frame's displacement; the total later becomes the longest-fight record when
		// the player dies.
		runDistance+=Vector3.Distance(transform.position,lastPosition);
		lastPosition=transform.position;
		// Above speed 10 the height is randomised between 0 and 0.05 each frame, giving a small
		// bounce.
		if (carInitialSpeed>10)
		carTransform.position=new Vector3(carTransform.position.x,Random.Range(0,0.05f),carTransform.position.z);
		// Past the road edge the steering range drops from 40 to 10 degrees.
		if (carTransform.position.x>roadBoundary||carTransform.position.x<-roadBoundary)
		turnAngle=10;
		else
		turnAngle=carTurnAngle;
       // Yaw is normalised tilt y times turnAngle, e.g. y 0.5 with turnAngle 40 gives 20 degrees;
       // LandscapeLeft flips the sign so the same physical tilt steers the same way. FixedUpdate's
       // local -z move then carries the truck sideways.
       if (Input.deviceOrientation==DeviceOrientation.LandscapeRight||Screen.orientation==ScreenOrientation.LandscapeRight){
       	carTransform.eulerAngles=new Vector3(0,Input.acceleration.normalized.y*turnAngle,0);
        accel1 = Vector3.Lerp(oldAccel1, Input.acceleration * 70, biasFraction);
       }
        else
        if (Input.deviceOrientation==DeviceOrientation.LandscapeLeft||Screen.orientation==ScreenOrientation.LandscapeLeft){
        	carTransform.eulerAngles=new Vector3(0,Input.acceleration.normalized.y*-turnAngle,0);
            accel1 = Vector3.Lerp(oldAccel1, Input.acceleration *-70, biasFraction);
        }
        oldAccel1 = accel1;
		// Clamps x to the road after steering, e.g. x 7.2 becomes 6.5.
		if (carTransform.position.x>roadBoundary)
		carTransform.position=new Vector3(roadBoundary,carTransform.position.y,carTransform.position.z);
		if (carTransform.position.x<-roadBoundary)
		carTransform.position=new Vector3(-roadBoundary,carTransform.position.y,carTransform.position.z);
		// Dead zones: a tilt of 0 to 5 percent or 60 percent and above, in either direction, snaps
		// the truck straight; e.g. y 0.03 gives 3 and yaw 0.
		if (Input.acceleration.normalized.y*100>=60||(Input.acceleration.normalized.y*100>0&&Input.acceleration.normalized.y*100<5))carTransform.eulerAngles = Vector3.zero;
		
		if (Input.acceleration.normalized.y*100<=-60||(Input.acceleration.normalized.y*100<0&&Input.acceleration.normalized.y*100>-5))carTransform.eulerAngles = Vector3.zero;
		// Keyboard steering jumps straight to x 4 for left and x -4 for right, with no gradual
		// turning.
		if(Input.GetKey(KeyCode.LeftArrow)){
			carTransform.position=new Vector3(4f,carTransform.position.y,carTransform.position.z);
		}if(Input.GetKey(KeyCode.RightArrow)){
			carTransform.position=new Vector3(-4f,carTransform.position.y,carTransform.position.z);
		}
		if(isCameraShaking){
			CameraShake(mainCamera.gameObject);
		}
		
		// Each renderer is hidden while flickerReset mod 0.5 is below 0.125, because the floor is
		// then -1. That hides the truck for 0.125 s of every half second; muzzle flashes are never
		// touched.
		if (isBlinking){
			flickerReset += Time.deltaTime;
			foreach(Renderer r in carRenderers){
				if (r.name!="muzzle_flash")
					r.enabled = Mathf.Floor(flickerReset%0.5f - 0.125f) < 0 ? false : true;
			}
			BlinkingStartTime+=Time.deltaTime;	
		}
		// After 3 s the renderers come back, and any power still blinking moves to finished. One
		// shared timer serves all powers, so a power that starts blinking during another blink
		// does not restart it.
		if (BlinkingStartTime>=BlinkingEndTime){	
			flickerReset = 0F;			
			BlinkingStartTime=0;
			isBlinking = false;
			StopBlinking();
			if (hollowstatus==HollowStatus.blinking){
				hollowstatus=HollowStatus.finished;
			}
			if (jumbostatus==JumboStatus.blinking){
				jumbostatus=JumboStatus.finished;
			}
			if (stromstatus==StromStatus.blinking){
				stromstatus=StromStatus.finished;
			}
		}
		// While the storm runs, the camera shakes, speed is forced to carPowerSpeed and the field
		// of view widens 1 degree per frame up to 101. In the FOV state it narrows 1 degree per
		// frame until it reaches 60 or less.
		switch (stromstatus){
		case StromStatus.running:
			isCameraShaking=true;
			carInitialSpeed=carPowerSpeed;
			if (camMain.fieldOfView<=100){
				camMain.fieldOfView+=1;
			}
			fStromPowerStartTimer+=Time.deltaTime;
			break;
		case StromStatus.finished:
			stromstatus=StromStatus.FOV;
			break;
		case StromStatus.FOV:
			camMain.fieldOfView-=1;
			if (camMain.fieldOfView<=60){
				stromstatus=StromStatus.deactive;
			}
			break;
		}
		// Storm end after 12 s: start blinking, remove the effect, stop the shake and light
		// flicker, hide the power visual and drop back to carMaxSpeed.
		if (fStromPowerStartTimer>=fStromPowerEndTimer){
			isBlinking=true;
			Destroy(goStormEffect);
			isCameraShaking=false;
			objLight.GetComponent<lightflicker>().enabled=false;
			goStromPower.SetActiveRecursively(false);
			fStromPowerStartTimer=0;
			stromstatus=StromStatus.blinking;
			carInitialSpeed=carMaxSpeed;
		}
		
		switch (hollowstatus){
		case HollowStatus.running:
			fHollowPowerStartTimer+=Time.deltaTime;
			break;
		case HollowStatus.finished:
			hollowstatus=HollowStatus.deactive;
			break;
		}
		// Hollow end puts back the body and tyre materials saved at pickup.
		if (fHollowPowerStartTimer>=fHollowPowerEndTimer){
			fHollowPowerStartTimer=0;
			hollowstatus=HollowStatus.blinking;
			goTruckBody.renderer.material=matTempBody;
			goWheelFL.renderer.material=goWheelFR.renderer.material=goWheelRL.renderer.material=goWheelRR.renderer.material=matTempTyre;
			isBlinking=true;
		}
		switch (jumbostatus){
		case JumboStatus.running:
			fJumboPowerStartTimer+=Time.deltaTime;
			break;
		case JumboStatus.finished:
			jumbostatus=JumboStatus.deactive;
			break;
		}
		// Jumbo end shrinks the truck from punchScale's 6.5 to 5 over 2 s while it blinks.
		if (fJumboPowerStartTimer>=fJumboPowerEndTimer){
			isBlinking=true;
			fJumboPowerStartTimer=0;
			iTween.ScaleTo(gameObject,iTween.Hash("x",5,"y",5,"z",5,"time",2f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.none));			
			jumbostatus=JumboStatus.blinking;
		}
	}
	void StopBlinking(){
		foreach(Renderer r in carRenderers){
			if (r.name!="muzzle_flash")
			r.enabled = true;
		}
	}
	/// <summary>
	/// StartCameraShaking and StopCameraShaking only toggle the flag that Update checks each frame
	/// before calling CameraShake.
	/// </summary>
	void StartCameraShaking(){
		isCameraShaking=true;
	}
	void StopCameraShaking(){
		isCameraShaking=false;
	}
	/// <summary>
	/// Offsets the camera by up to 0.05 on each axis from where it is now, so repeated calls
	/// wander.
	/// </summary>
	void CameraShake(GameObject objCam){
		Vector3 p=objCam.transform.position;
		p.x=Random.Range(p.x-0.05f,p.x+0.05f);
		p.y=Random.Range(p.y-0.05f,p.y+0.05f);
		p.z=Random.Range(p.z-0.05f,p.z+0.05f);
		objCam.transform.position=p;
	}
	int cashValue;
	int cashValueIncrement=20;
	
	bool blnGameOver;
	void  FixedUpdate (){
		if (isGameOver||blnPause)return;
		
		goWheelFL.transform.Rotate(-Vector3.forward*fWheelSpeed);
		goWheelFR.transform.Rotate(-Vector3.forward*fWheelSpeed);
		goWheelRL.transform.Rotate(-Vector3.forward*fWheelSpeed);
		goWheelRR.transform.Rotate(-Vector3.forward*fWheelSpeed);
		// Inside FixedUpdate, deltaTime is the physics step, e.g. speed 80 with a 0.02 s step
		// moves 1.6 units; the move is along local -z, so Update's yaw steers it.
		translation=Time.deltaTime*carInitialSpeed;
		carTransform.Translate(0, 0, -translation);
		
	}
	void  Start_Machinegun (){
		// Forwards the fire request by message to components on the truck itself or on the named
		// weapon objects.
		SendMessage("Fire");
	}
	void  Start_Machinegun_Seconday (){
		GameObject.Find("Weapon_Secondary").SendMessage("Fire_Secondary");
	}
	void  Start_Machinegun_Primary (){
		GameObject.Find("Weapon_Primary").SendMessage("Fire_Primary");
	}
	/// <summary>
	/// Adds 20 to run points, achievement cash and totalearning (GetInt gives 0 if the key is
	/// absent). totalcash only grows if the key already exists.
	/// </summary>
	void addPoints(){
		collectedPoints+=cashValueIncrement;	
		achievementCash+=cashValueIncrement;
		PlayerPrefs.SetInt("totalearning",PlayerPrefs.GetInt("totalearning")+cashValueIncrement);
		if (PlayerPrefs.HasKey("totalcash")){
			cashValue=PlayerPrefs.GetInt("totalcash");
			cashValue+=cashValueIncrement;
			PlayerPrefs.SetInt("totalcash",cashValue);
		}
	}
	/// <summary>
	/// Jumbo growth: punches the scale to 6.5, then after 0.3 s tweens the scale to 6.5 so the
	/// truck stays enlarged.
	/// </summary>
	IEnumerator punchScale(){
		float scaleSize=6.5f;
		iTween.PunchScale(gameObject,iTween.Hash("x",scaleSize,"y",scaleSize,"z",scaleSize,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.none));	
		yield return new WaitForSeconds(0.3f);
		iTween.ScaleTo(gameObject,iTween.Hash("x",scaleSize,"y",scaleSize,"z",scaleSize,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.none));
	}

	/// <summary>
	/// Damage depends on the projectile's name: bullet 1, grenade 3, rocket 5, missile 10.
	/// </summary>
	void OnCollisionEnter(Collision collision){
		if (isGameOver)return;
        switch(collision.gameObject.name){
        case "enemybullet":
           if (cntPlayerLife>0)DecreasePlayerLife(1);
            break;
        case "enemygrenade":
            if (cntPlayerLife>0)DecreasePlayerLife(3);
            break;
        case "enemyrocket":
            if (cntPlayerLife>0)DecreasePlayerLife(5);
            break;
        case "enemymissile":
            if (cntPlayerLife>0)DecreasePlayerLife(10);
            break;
        }
	}
	void DecreasePlayerLife(int damage){
		// Any power that is running or blinking makes the truck ignore damage.
		if (jumbostatus==JumboStatus.running||stromstatus==StromStatus.running||hollowstatus==HollowStatus.running||jumbostatus==JumboStatus.blinking||stromstatus==StromStatus.blinking||hollowstatus==HollowStatus.blinking)return;
		cntPlayerLife-=damage;
		objGamePlayUI.SendMessage("LifebarMinus",damage);
		// On death, a scaled run distance replaces "longestfight" only if it is larger.
		// Achievement cash is saved to prefs here, and isGameOver stops Update, FixedUpdate and
		// further hits.
		if (cntPlayerLife<=0){
			float fightLength = runDistance*5.399568e-4f;
			if (PlayerPrefs.GetFloat("longestfight")<fightLength){
				PlayerPrefs.SetFloat("longestfight",fightLength);
			}
			StartCoroutine(DetonatePlayer());
			PlayerPrefs.SetInt("achievement_cash",achievementCash);
			isGameOver=true;
		}
		return;
	}
	/// <summary>
	/// Switches to a random death camera, stops the music, shows the explosion at height 3 for 1.5
	/// s, spawns lingering fire at height 1.5, and one second later ends the camera shot.
	/// </summary>
	private IEnumerator DetonatePlayer(){
		ChangeCameraShot();
		arrSounds[(int)sounds.bg].Stop();
		playerExplosion.transform.position=new Vector3(transform.position.x,3,transform.position.z);
		playerExplosion.SetActiveRecursively(true);
		yield return new WaitForSeconds(1.5f);
		playerExplosion.SetActiveRecursively(false);
		Instantiate(Resources.Load("Prefabs/Effects/explosions/fireafterexplosion"), new Vector3(transform.position.x,1.5f,transform.position.z),transform.rotation);
		Invoke("StopCameraShot",1);
	}
	private void ChangeCameraShot(){
		// Integer Random.Range can return any index, and an empty array is skipped.
		if (cameraShot.Length>0){
		cameraShot[UnityEngine.Random.Range(0,cameraShot.Length)].camera.enabled=true;
		}
	}
	/// <summary>
	/// Shows the game-over ad, then turns off every death camera.
	/// </summary>
	private void StopCameraShot(){
		CommonFunctions.showFullScreenAds("gameover");
		if (cameraShot.Length>0)
		for (int i=0;i<cameraShot.Length;i++)
		cameraShot[i].camera.enabled=false;
	}
	void OnTriggerEnter(Collider collision){
		if (isGameOver)return;
		string colName,colTag;
		colName=collision.gameObject.name;
		colTag=collision.gameObject.tag;
		switch (colName){
		// startInstance clears createtrack's enemy stop flag, and difficulty markers cycle low to
		// mid to high and back to low.
		case "startInstance":
			createtrack.blnStopEnemy=false;
			break;
		case "lowdiff(Clone)":
			objGamePlayUI.SendMessage("ChangeDifficulty","mid");
			break;
		case "middiff(Clone)":
			objGamePlayUI.SendMessage("ChangeDifficulty","high");
			break;
		case "highdiff(Clone)":
			objGamePlayUI.SendMessage("ChangeDifficulty","low");
			break;
		}
		if (colTag=="tagCash"){
			// Deactivating the cash first stops it being collected twice.
			collision.gameObject.SetActiveRecursively(false);
			arrSounds[(int)sounds.coincollect].Play();
			addPoints();
		}else
		if (colTag=="tagPowers"){
			switch (colName){
			case "power_strom":
				// A second pickup is ignored only while the same power is running; during its
				// blink a pickup starts it again.
				if (stromstatus==StromStatus.running)return;
				objLight.GetComponent<lightflicker>().enabled=true;
				arrSounds[(int)sounds.nitro].Play();
				stromstatus=StromStatus.running;
				goStromPower.SetActiveRecursively(true);
				goStormEffect=Instantiate(Resources.Load("prefabs/Effects/power/stormeffect"),new Vector3(transform.position.x,0,transform.position.z),Quaternion.identity) as GameObject;
				goStormEffect.name="stormeffect";
				carInitialSpeed=carPowerSpeed;
				break;
			case "power_hollow":
				if (hollowstatus==HollowStatus.running)return;
				arrSounds[(int)sounds.jumbocollect].Play();
				hollowstatus=HollowStatus.running;
				// Saves the current materials so the hollow end can restore them, then copies the
				// textures so the hollow look keeps the truck's own texture.
				matTempBody=goTruckBody.renderer.material;	
				matTempTyre=goWheelFL.renderer.material;	
				matHollowbody.mainTexture=goTruckBody.renderer.material.mainTexture;
				matHollowtyre.mainTexture=goWheelFL.renderer.material.mainTexture;
				goTruckBody.renderer.material=matHollowbody;
				goWheelFL.renderer.material=goWheelFR.renderer.material=goWheelRL.renderer.material=goWheelRR.renderer.material=matHollowtyre;

				break;
			case "power_jumbo":
				if (jumbostatus==JumboStatus.running)return;
				arrSounds[(int)sounds.jumbocollect].Play();
				jumbostatus=JumboStatus.running;
				StartCoroutine(punchScale());
				Instantiate(Resources.Load("prefabs/Effects/power/jumbo"),new Vector3(transform.position.x,transform.position.y+5,transform.position.z),Quaternion.identity);
				break;
			}
		}else
		if (colTag=="tagAmmos"){
			arrSounds[(int)sounds.ammocollect].Play();
			collision.gameObject.SetActiveRecursively(false);
			switch (colName){
			case "ammo_bullet_MG(Clone)":
			listOfWeapons[0].SendMessage("AddBullets",10);
			objGamePlayUI.SendMessage("BulletCounterRight");
				Instantiate(Resources.Load("prefabs/Effects/power/cylinder15"),new Vector3(transform.position.x,transform.position.y,transform.position.z),Quaternion.identity);
					break;
			case "ammo_bullet_TG(Clone)":
				listOfWeapons[0].SendMessage("AddBullets",10);
			objGamePlayUI.SendMessage("BulletCounterRight");
				Instantiate(Resources.Load("prefabs/Effects/power/cylinder15"),new Vector3(transform.position.x,transform.position.y,transform.position.z),Quaternion.identity);
				break;
			case "ammo_bullet_SG(Clone)":
				listOfWeapons[0].SendMessage("AddBullets",10);
			objGamePlayUI.SendMessage("BulletCounterRight");
				Instantiate(Resources.Load("prefabs/Effects/power/cylinder15"),new Vector3(transform.position.x,transform.position.y,transform.position.z),Quaternion.identity);
				break;
			case "ammo_grenade(Clone)":
				listOfWeapons[1].SendMessage("AddBullets",10);
			objGamePlayUI.SendMessage("BulletCounterLeft");
				Instantiate(Resources.Load("prefabs/Effects/power/cylinder15"),new Vector3(transform.position.x,transform.position.y,transform.position.z),Quaternion.identity);
					break;
			case "ammo_missile(Clone)":
				listOfWeapons[1].SendMessage("AddBullets",10);
			objGamePlayUI.SendMessage("BulletCounterLeft");
				Instantiate(Resources.Load("prefabs/Effects/power/cylinder15"),new Vector3(transform.position.x,transform.position.y,transform.position.z),Quaternion.identity);
				break;
			case "ammo_rocket(Clone)":
				listOfWeapons[1].SendMessage("AddBullets",10);
			objGamePlayUI.SendMessage("BulletCounterLeft");
				Instantiate(Resources.Load("prefabs/Effects/power/cylinder15"),new Vector3(transform.position.x,transform.position.y,transform.position.z),Quaternion.identity);
				break;
			}
		}
	}
}
