using UnityEngine;
using System;
using System.Collections;
using Prime31;
using System.Collections.Generic;
using System.Xml;


public class MainMenuUI : MonoBehaviour
{
	#region _SelectionGroup
	/// <summary>
	/// Lays out a row of child transforms at one fixed spacing along x and precomputes one group
	/// position per child. Moving the group to lerpPos[i] then shifts the whole row by whole slots.
	/// The static fields are shared by every instance.
	/// </summary>
	private class SelectionGroup
	{
		public const float GroupDistance=0.0f;
		public enum selectionStatus{Next,Previous};
		public selectionStatus selStatus;
		public enum cameraView {Trucks,Players,HelpScreen};
		public static cameraView camView;
		public static float[] camPosY = new float[3];
		/// <summary>
		/// Sentinel meaning no group has been placed yet. The constructor compares against this
		/// exact value, and Start writes it back, so the first group built in a scene keeps its own
		/// Y.
		/// </summary>
		public static float lastGroupYPos = -1000000000;// Seed a value.

		public Transform tGroup;
		public Vector3[] lerpPos;//Lerp positions to lerp from going inside group.
		public Transform[]      tChildren;//Gameobjects inside group.
		public int curIndex;
		public float distSelection;
		public float sizeViewPort;
		public Rect rectViewPort;
		
		
		/// <summary>
		/// Example with three children, distSel 2 and the group at (0,5,0): children 1 and 2 go to
		/// child0+(2,0,0) and child0+(4,0,0), lerpPos becomes [(-4,5,0), (-2,5,0), (0,5,0)], and
		/// curIndex is 2. tObjects must hold at least one transform, because lerpPos[Length-1] is
		/// written unconditionally.
		/// </summary>
		public SelectionGroup(Transform grp,Transform[] tObjects,float distSel,float viewPortSize,Rect viewPort)
		{
			distSelection = distSel;
			tGroup=grp;
			tChildren = tObjects;
			sizeViewPort = viewPortSize;
			rectViewPort = viewPort;
			
			// Once a group has been placed, later groups take its Y, so they all sit at the same
			// height.
			if (lastGroupYPos != -1000000000) {// If lastGroupYPos is seeded before, save position for future scenes.
				tGroup.position = new Vector3(tGroup.position.x,lastGroupYPos,tGroup.position.z);
			}
			
			
			lastGroupYPos = tGroup.position.y;
			selStatus = selectionStatus.Next;
			
			Vector3 vDist = new Vector3(distSelection,0f,0f);
			//Place the items inside group side by side.
			for (int ind = 1; ind < tChildren.Length; ind++) {
				// Child 0 keeps its local position, and every other child is placed ind spacings
				// to its right in the group's local space.
				tChildren[ind].localPosition = tChildren[0].localPosition + ind*vDist;
			}
			
			//Initialize lerp positions.
			lerpPos = new Vector3[tChildren.Length];//Count=number of items inside this group.
			lerpPos[lerpPos.Length-1] = tGroup.position;//Last index is the position of this grp object.
			for (int ind = lerpPos.Length-2;ind >= 0; ind--) {
				// Slot ind lies (Length-1-ind) spacings left of the last slot, which is the
				// group's starting position.
				lerpPos[ind]=lerpPos[lerpPos.Length-1]-(lerpPos.Length-(ind+1))*vDist;//Fill lerp list of items with proper positions.
			}
			
			// Starts on the last slot, which matches the group's current position, so nothing
			// jumps on construction.
			curIndex = lerpPos.Length-1;
			
			
			
		}
	}//End of Class
	#endregion

	public enum GameLevel
	{
		Level1_Mafia = 1,
		Level2_Mobster = 2,
		Level3_Bandit = 3, 
		Level4_Robber = 4, 
		Level5_Criminal = 5, 
		Level6_Gangster = 6
	};

	const float touchedSpeed = 0.5f;
	/// <summary>
	/// Sentinel for mPrevY meaning there is no previous finger sample. ScrollCamStore treats it as
	/// a zero drag on the first held frame and as a pending release otherwise.
	/// </summary>
	const float mPosInvalid=-9999999.0f;
	private float mPrev = mPosInvalid;
	float smooth = 5.0f;
	float xPos = 10f;
	float btnWidth = 80f;
	//
	public ObserverCollider[] allColliders;
	/// <summary>
	/// Start routes these colliders to processStoreButtonsDown/Up, and the allColliders array to
	/// processButtonsDown/Up.
	/// </summary>
	public ObserverCollider[] storeColliders;
	//
	static public GameLevel gamelevel;
	
	public TextMesh txt;
	public Transform[] tLevel;
	/// <summary>
	/// Drives the level row. SetSelections and showSelection keep its curIndex and levelno as
	/// mirror images of each other.
	/// </summary>
	private SelectionGroup sgLevel;//selectionGroup for selecting levels.

	private Rect[] rectLevel;
	
	//Camera for helping angles
	public Camera camMain;//Only for levelSelection.
	public Camera camSelection;//Only for levelSelection.
	private Rect rectCamSelection;//bounds camera. Top and bottom cliffs.
	
	Touch tch;
	Vector2 posTch;
	/// <summary>
	/// Holds the press position from the frame the button went down. Other frames leave it
	/// unchanged.
	/// </summary>
	Vector2 posTchBegan;//For dynamic clicking.
	Vector2 posTchDown;
	Vector2 posTchUp;
	/// <summary>
	/// Lies far outside the screen, so Rect.Contains is false for it and the scroll code sees no
	/// touch on frames without that input.
	/// </summary>
	Vector2 vInvalid;//Invalid values equal to (-99999f,-99999f).
	private Vector2 v2;

	/// <summary>
	/// tchYDelta holds the last frame's vertical finger movement in pixels. tchMoveSpeed is the
	/// per-frame camera move while dragging and becomes the camera's target Y after release.
	/// </summary>
	private float tchYDelta=0;
	private float tchXDelta=0;
	private float tchMoveSpeed=0;
	
	
	#region _Common_GS_Functions
	/// <summary>
	/// Computes world-space scroll limits spanning from the top of the first transform to the
	/// bottom of the last, using screen-rect bounds for camStore. The rect's y values are measured
	/// from the top, so they are flipped against Screen.height before ScreenToWorldPoint, at the
	/// depth of the first transform. Top is then lowered by offsetTop and bottom raised by
	/// offsetBottom.
	/// </summary>
	void SetScrollingBounds(Transform[] tHelp,ref Vector3 top, ref Vector3 bottom,float offsetTop, float offsetBottom){
		
		Vector3 v3=Vector3.zero;
		Rect rHelp = GS.getBoundingRect(tHelp[0],camStore);//Center
		rHelp.yMax = GS.getBoundingRect(tHelp[tHelp.Length-1],camStore).yMax;
		
		
		v3.x = rHelp.x + (rHelp.width/2);
		v3.y=Screen.height-rHelp.y;//Swap height
		v3.z = camStore.WorldToScreenPoint(tHelp[0].position).z;
		top = camStore.ScreenToWorldPoint(v3);
		
		top.y -= offsetTop;
		
		v3.y=Screen.height-rHelp.yMax;
		bottom = camStore.ScreenToWorldPoint(v3);
		bottom.y+=offsetBottom;
	
	}
	//Set camera to lowest level
	void ResetStoreCameraPos(ref Vector3 vTop){
		// Forwards to the overload with the store camera.
		ResetStoreCameraPos(camStore,ref vTop);
	}
	
	//Set camera to lowest level
	void ResetStoreCameraPos(Camera cam, ref Vector3 vTop){
		Vector3 cp;
		
		cp = cam.transform.position;
		cp.y = vTop.y; 
		// Setting the scroll target to the same Y stops the release easing in ScrollCamStore from
		// pulling the camera away from the reset position.
		tchMoveSpeed = vTop.y;
		
		cam.transform.position = cp;
		
	}
	
	//Move camera by touch or drag.
	void ScrollCamStore(ref Vector3 vTop, ref Vector3 vBtm)
	{
		// Uses rectCamStore, which processButtonsUp fills from the store background's screen rect
		// before the truck panel is shown.
		ScrollCamStore(camStore,ref rectCamStore,ref vTop, ref vBtm);
	}
	
	//Move camera by touch or drag.
	void ScrollCamStore(Camera camHelp,ref Rect rectCamHelp, ref Vector3 vTop, ref Vector3 vBtm){
		Vector3 camPos;
		// posTchDown is vInvalid unless the button is held, so this branch runs only while the
		// finger is down inside the rect. Both values use the top-left origin set in Update.
		if (rectCamHelp.Contains(posTchDown)){//Can use Input.GetMouseButton also.
			camPos = camHelp.transform.position;
			// On the first held frame mPrevY is the sentinel, so the delta is 0. Example: with
			// Screen.height 800, a finger moving from y 300 to 340 gives a delta of 40, and the
			// camera rises 40/800*10 = 0.5 units.
			tchYDelta =(posTchDown.y - (mPrevY==mPosInvalid ? posTchDown.y:mPrevY));
			tchMoveSpeed  =  ((tchYDelta)/Screen.height)*10;
			camPos.y += tchMoveSpeed;
			
			
			
			camHelp.transform.position = camPos;
			
			mPrevY = posTchDown.y;
		}
		else{
			camPos = camHelp.transform.position;
			// Runs only on the first frame after release: it projects a target from the last delta
			// and clamps it. Example: delta 40 at deltaTime 0.02 gives camPos.y + 40*0.02*5*10 =
			// camPos.y + 40, which is then cut to vTop.y. The limits apply only here; the drag
			// itself is not clamped.
			if (mPrevY != mPosInvalid){
				tchMoveSpeed  =camPos.y + ((tchYDelta)*Time.deltaTime*5f)*10;
				if (tchMoveSpeed > vTop.y){ //Check bounds.
					tchMoveSpeed = vTop.y;
				}
				else if (tchMoveSpeed < vBtm.y){
					tchMoveSpeed = vBtm.y;
				}
				mPrevY = mPosInvalid;
			}
			// Eases toward the target a fraction of the way each frame and stops writing once
			// within 0.0001.
			if (Mathf.Abs(camPos.y-tchMoveSpeed)>0.0001f){
				camPos.y = Mathf.Lerp(camPos.y,tchMoveSpeed,Time.deltaTime*1f);
				camHelp.transform.position = camPos;
			}
			
			
			
		}

	}
	#endregion
	
	//Can also set pos using rectLevel. Currently using lerpPos list.
	void SetSelections(){
		// A stored gameLevel (1-based) becomes levelno (0-based); otherwise the current levelno is
		// kept. Slots count from the end: with 4 slots and gameLevel 2, levelno is 1 and curIndex
		// is 4-2 = 2.
		int lvlno;
		if (PlayerPrefs.HasKey("gameLevel")) {
			lvlno = PlayerPrefs.GetInt("gameLevel");
			levelno = lvlno-1;
		}else{
			lvlno = levelno+1;
		}
		
		sgLevel.curIndex = sgLevel.lerpPos.Length - (levelno + 1);
		sgLevel.tGroup.position = sgLevel.lerpPos[sgLevel.curIndex];
	}
	
	/// <summary>
	/// Changes only the index and never the position. Next moves toward slot 0 and Previous toward
	/// the last slot, and both stop at the ends.
	/// </summary>
	void disp(SelectionGroup sg, bool blnNext)
	{
		if (blnNext == true&&sg.curIndex!=0){
			
				sg.curIndex--;//Decrease numbers. Increase positions.
		}
		else if (blnNext == false&&sg.curIndex!=sg.lerpPos.Length-1){
			

				sg.curIndex++;
		}		
	}
	
	/// <summary>
	/// Zero-based selected level, kept equal to lerpPos.Length - curIndex - 1 for sgLevel.
	/// </summary>
	int levelno=0;

	public Transform[] tLevelPaging;
	public Material[] tMatPaging;
	public Material matWhite;
	bool blnLevelSelected = false;
	bool blnTruckSelected = false;
	
	
	public TextMesh statEnemiesDestroyed;
	public TextMesh statLongestFight;
	public TextMesh statTrucksUnlocked;
	public TextMesh statTotalFights;
	public TextMesh statTotalEarning;
	public TextMesh statTotalExpense;
	
	public TextMesh statTitles;
	public TextMesh statValues;

    public static string selectedLevel;
	
	/// <summary>
	/// Example: with 4 slots and curIndex 3, Next moves to 2, so levelno is 1, paging marker 1 gets
	/// tMatPaging[1] and the other markers get matWhite. The loop runs to tLevel.Length, so
	/// tLevelPaging and tMatPaging need at least that many entries.
	/// </summary>
	void showSelection(bool blnNext)
	{
		//Disply
		disp(sgLevel,blnNext);
		levelno = sgLevel.lerpPos.Length - sgLevel.curIndex-1;
		for (int t =0 ; t<tLevel.Length ; t++){
			
			if (levelno == t){
				tLevelPaging[t].renderer.material = tMatPaging[t];	
			}
			else{
				tLevelPaging[t].renderer.material = matWhite;	
			}
		}
	}
	#region _InAppPurchase
	/// <summary>
	/// State of the current popup transaction: set to process when a popup opens, done by doneOk,
	/// cancel by doneCancel.
	/// </summary>
	public enum Purchase
	{
		process=0,
		done=1,
		cancel=2,
		failed=3,
	};
	
	public enum MenuLevel
	{
		MainMenu=0,
		Store=1,
	};
	
	public enum StoreLevel
	{
		InApp=0,
		Ammos=1,
		Trucks=2,
	};
	
	/// <summary>
	/// The last member, length, is the number of sounds and sizes arrSounds in Start.
	/// </summary>
	public enum sounds
	{
		bg=0,
		buttonclick=1,
		swipe=2,
		length=3,
	};
	
	public Purchase InAppPurchase;
	AudioSource[] arrSounds;
	public GameObject goStorebox1,goStorebox2,goStorebox3;
	public GameObject goStatsbox1,goStatsbox2,goStatsbox3,goStatsbox4,goStatsbox5,goStatsbox6;

	public GameObject goCreditPopup,goInAppPopup,goStatsPopup,goStartMessagePopup;
	public GameObject goSocialPopup;
	TextMesh tmInAppTitle,tmInAppMsg;
	TextMesh tmSocialMessage,tmSocialTitle; 
	public Transform trSound,trSoundMute;
	bool blnSound;
	GameObject goPopupbg;
	/// <summary>
	/// Index of the box the next StoreBoxEffect or StatsBoxEffect tick grows. Start seeds both at
	/// random.
	/// </summary>
	int storeBoxCnt,statBoxCnt;
	
	TextMesh tmTotalCashValue;
	

	//New features in version 2.
	string[,] getPlayerTruckData;
	/// <summary>
	/// Must match the truck buttons btn_truck0..btn_truck11 and the 6 boxes of 2 trucks filled in
	/// processButtonsUp.
	/// </summary>
	int totalTrucks = 12;
	GameObject gobtnRemoveAds;
	GameObject goLoading;
	//Materials for gamecenter icon
	public Material matGlowOn;
	public Material matGlowOff;
	//Materials for all buttons at store.
	public Material matBtnWhite;
	public Material matBtnBlack;
	//
	GameObject goLevelSelection;
	
	public static string achievementIDs;
	/// <summary>
	/// Set by queryInventorySucceededEvent. Because it is static, a later Start in the same session
	/// skips querying again.
	/// </summary>
	public static bool isStoreReady = false;
	GameObject achievementBox;

	bool isProductConsumed=false;
	Transform trbtnOk,trbtnCancel;
	bool isSessionValid,isLoggedIn,isFacebookClicked;


	/// <summary>
	/// Current cash balance, loaded from totalcash in Awake. Every purchase path adjusts it and
	/// writes it back to totalcash.
	/// </summary>
	public static int InitialCashValue = 1000;
	int purchaseCashValue;
	int purchaseTruckUnlockedValue;
	/// <summary>
	/// Initialises billing, ads and the social plugins, locks out portrait rotation, and loads the
	/// cash balance and the truck table. Start and the handlers rely on the fields set here.
	/// </summary>
	void Awake()
	 {
		GoogleIAB.init( "YOUR_GOOGLE_PLAY_PUBLIC_KEY" );

		Heyzap.start(Heyzap.FLAG_NO_OPTIONS);
		CommonFunctions.initAds();
		CommonFunctions.HideBannerAds();

		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		
		setPlayerPrefs();
		
		goStore = GameObject.Find("Store");
		goMainMenu = GameObject.Find("MainMenu");
		camStore.enabled = false;//Initial off
		
		
		goPopupbg = GameObject.Find("Popup/_transperantBg");
		tmInAppMsg = goInAppPopup.transform.FindChild("msg").GetComponent<TextMesh>();
		tmInAppTitle = goInAppPopup.transform.FindChild("title").GetComponent<TextMesh>();
		
		tmSocialMessage = goSocialPopup.transform.FindChild("msg").GetComponent<TextMesh>();
		tmSocialTitle = goSocialPopup.transform.FindChild("title").GetComponent<TextMesh>();
		
		tmTotalCashValue = GameObject.Find("MainMenu/icon_cash/lbl_TotalCash").GetComponent<TextMesh>();
		
		// A saved balance overrides the default. On first run the default 1000 is shown and saved.
		if (PlayerPrefs.HasKey("totalcash")){
			tmTotalCashValue.text = PlayerPrefs.GetInt("totalcash").ToString();
			InitialCashValue = PlayerPrefs.GetInt("totalcash");
		}else{
			tmTotalCashValue.text = InitialCashValue.ToString();
			PlayerPrefs.SetInt("totalcash",InitialCashValue);
		}
		//New features for version 2.
		int cntTrucks=0;
		getPlayerTruckData = new string[totalTrucks,8];
		
		for( int tk = 0; tk < totalTrucks ; tk++ ){
			getPlayerTruckData[tk,0] = CommonFunctions.getGameDictionaryData("playertruck_"+tk+"name");
			getPlayerTruckData[tk,1] = CommonFunctions.getGameDictionaryData("playertruck_"+tk+"resistance");
			// A saved per-truck lock flag wins. Otherwise the flag comes from the dictionary,
			// after which the dictionary is rewritten so truck 0 is unlocked and all others
			// locked; the table keeps the value read before that rewrite.
			if (PlayerPrefs.HasKey("playertruck_"+tk.ToString()+"locked")){
				getPlayerTruckData[tk,2] = PlayerPrefs.GetString("playertruck_"+tk.ToString()+"locked");
			}else{
				getPlayerTruckData[tk,2] = CommonFunctions.getGameDictionaryData("playertruck_"+tk+"locked");
				if (tk==0){
					CommonFunctions.changeGameDictionary("playertruck_0locked","no");
				}else{
					CommonFunctions.changeGameDictionary("playertruck_"+tk+"locked","yes");
				}
			}
			
			getPlayerTruckData[tk,3] = CommonFunctions.getGameDictionaryData("playertruck_"+tk+"weapon1");
			getPlayerTruckData[tk,4] = CommonFunctions.getGameDictionaryData("playertruck_"+tk+"weapon2");
			getPlayerTruckData[tk,5] = CommonFunctions.getGameDictionaryData("playertruck_"+tk+"ammos1");
			getPlayerTruckData[tk,6] = CommonFunctions.getGameDictionaryData("playertruck_"+tk+"ammos2");
			getPlayerTruckData[tk,7] = CommonFunctions.getGameDictionaryData("playertruck_"+tk+"unlockvalue");
			
			
		}
		
		trbtnOk = goInAppPopup.transform.FindChild("btnOk").transform;
		trbtnCancel = goInAppPopup.transform.FindChild("btnCancel").transform;
		
		// Gives SetSelections a stored level from the first run on.
		if (!PlayerPrefs.HasKey("gameLevel")){
			PlayerPrefs.SetInt("gameLevel",1);
		}
		
		FacebookAndroid.init(true);
		TwitterAndroid.init("YOUR_TWITTER_CONSUMER_KEY","YOUR_TWITTER_CONSUMER_SECRET");
	}
	
	/// <summary>
	/// All six stats are seeded together, keyed only on longestfight. totalearning starts at 1000,
	/// matching the default cash balance.
	/// </summary>
	void setPlayerPrefs(){
		if (PlayerPrefs.HasKey("longestfight")==false){
			PlayerPrefs.SetFloat("longestfight",0f);
			PlayerPrefs.SetInt("enemiesdestroyed",0);
			PlayerPrefs.SetInt("trucksunlocked",1);
			PlayerPrefs.SetInt("totalfights",0);
			PlayerPrefs.SetInt("totalearning",1000);
			PlayerPrefs.SetInt("totalexpense",0);	
		}
	}
	/// <summary>
	/// Fills the stats texts, wires the sounds and collider events, starts the box animations,
	/// applies the saved sound state and requests the remote ad settings.
	/// </summary>
	void Start()
	{
		CommonFunctions.StartAirPushAds();

		// Skips the inventory query when an earlier scene load already succeeded.
		if (!isStoreReady){
			GoogleIAB.queryInventory( productIdentifiers );
		}
		goLoading = GameObject.Find("loading");
		achievementBox = GameObject.Find("achievement_box");
		
		// "f2" keeps two decimals before the M suffix; for example 12.345 becomes "12.35M".
		statLongestFight.text = PlayerPrefs.GetFloat("longestfight").ToString("f2")+"M";
		statEnemiesDestroyed.text = PlayerPrefs.GetInt("enemiesdestroyed").ToString();
		statTrucksUnlocked.text = PlayerPrefs.GetInt("trucksunlocked").ToString();
		statTotalFights.text = PlayerPrefs.GetInt("totalfights").ToString();
		statTotalEarning.text = "$" + PlayerPrefs.GetInt("totalearning").ToString();
		statTotalExpense.text = "$" + PlayerPrefs.GetInt("totalexpense").ToString();
		
		statTitles.text = "Trucks Unlocked:" + "\n" + "Enemies Destoryed:" + "\n" + "Longest Fight:" + "\n" + "Total Fights:" + "\n" + "Lifetime Earning:" + "\n" + "Lifetime Expense:";

		txt.text = "Select Level";
		
		// Each slot is indexed by a sounds member, so the enum and the three Find calls must stay
		// in step.
		arrSounds = new AudioSource[(int)sounds.length];
		arrSounds[(int)sounds.bg]=GameObject.Find("bgmusic").audio;
		arrSounds[(int)sounds.buttonclick]=GameObject.Find("sounds/buttonclick").audio;
		arrSounds[(int)sounds.swipe]=GameObject.Find("sounds/swipe").audio;
		
		arrSounds[(int)sounds.bg].Play();
		// Keeps the background music playing across scene loads; GoStoryScene destroys it before
		// loading the story scene.
		DontDestroyOnLoad(GameObject.Find("bgmusic"));
		
		
		
		vInvalid=new Vector2(-99999f,-99999f);//Invalid pos.
		
		
		
		SelectionGroup.lastGroupYPos = -1000000000;
		SelectionGroup.camView = SelectionGroup.cameraView.Players;
		
		
		foreach (ObserverCollider ck in allColliders)
		{
            ck.TouchDown += processButtonsDown;
	        ck.TouchUp += processButtonsUp;
			
		}
		foreach (ObserverCollider ck in storeColliders)
		{
            ck.TouchDown += processStoreButtonsDown;
	        ck.TouchUp += processStoreButtonsUp;
			
		}
		
		// The integer Range excludes its maximum, so the store cycle starts at 1 to 3 and the
		// stats cycle at 1 to 6.
		storeBoxCnt = UnityEngine.Random.Range(1,4);
		InvokeRepeating("StoreBoxEffect",0.0f,3.0f);
		
		statBoxCnt = UnityEngine.Random.Range(1,7);
		InvokeRepeating("StatsBoxEffect",0.0f,4.0f);
		
		if (!PlayerPrefs.HasKey("GameSound")){PlayerPrefs.SetInt("GameSound",1);}
		// Any value other than 1 counts as muted. The first run stores 1, so sound starts on.
		blnSound = PlayerPrefs.GetInt("GameSound") == 1?true:false;
		if (blnSound){
			trSound.gameObject.active=true;
			trSoundMute.gameObject.active = false;
			AudioListener.volume = 1;
		}else{
			trSoundMute.gameObject.active=true;
			trSound.gameObject.active = false;
			AudioListener.volume = 0;
		}

		// Shown only until btnOkStartMessage stores the StartMessage key. EnableAllCollider skips
		// that button, so it stays tappable while everything else is blocked.
		if (!PlayerPrefs.HasKey("StartMessage")){
			EnableAllCollider(false);
			goPopupbg.renderer.enabled = true;
			iTween.MoveTo(goStartMessagePopup, iTween.Hash("y", 0.2f, "time", 1f, "islocal",true,"easetype", iTween.EaseType.spring));
		}
		
		
		#region Ad settings
		if (CommonFunctions.CheckInternetConnection() == true){
			// Appending Time.time makes the query string differ from one request to the next.
			string url = "http://www.studio.example/adsXML/trucksvsarmy.xml?"+Time.time.ToString();
			WWW www = new WWW(url);
			StartCoroutine(WaitForResposne(www));
		}
		#endregion
	}
	
	
	/// <summary>
	/// Waits for the download and then hands the main/android nodes to
	/// CommonFunctions.setAdSettings. On a download error nothing changes.
	/// </summary>
	IEnumerator WaitForResposne(WWW www){
		yield return www;
		if (www.error == null) {
			XmlDocument xmlDoc = new  XmlDocument(); 
			// With no resolver, LoadXml does not fetch external DTDs or entities named in the
			// response.
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(www.text);
			Debug.Log(www.text);
			CommonFunctions.setAdSettings(xmlDoc.SelectNodes("main/android"));
		}
	}
	
	
	/// <summary>
	/// Runs every 3 s and cycles 1→2→3→1. Each tick shrinks the previous box's y to 0 over 0.5 s,
	/// snaps the box after the current one to zero scale, and grows the current box to y 3.5 over 1
	/// s. Example: at 1, box3 shrinks, box2 snaps, box1 grows, and the next tick uses 2.
	/// </summary>
	void StoreBoxEffect()
	{
		if (storeBoxCnt == 1){
			iTween.ScaleTo(goStorebox3,iTween.Hash("x",1,"y",0,"z",0.01f,"time",0.5f,"easetype",iTween.EaseType.linear));
			goStorebox2.transform.localScale = Vector3.zero;
			iTween.ScaleTo(goStorebox1,iTween.Hash("x",1,"y",3.5f,"z",0.01f,"time",1,"easetype",iTween.EaseType.linear));
			storeBoxCnt = 2;
		}else if (storeBoxCnt == 2){
			iTween.ScaleTo(goStorebox1,iTween.Hash("x",1,"y",0,"z",0.01f,"time",0.5f,"easetype",iTween.EaseType.linear));
			goStorebox3.transform.localScale = Vector3.zero;
			iTween.ScaleTo(goStorebox2,iTween.Hash("x",1,"y",3.5f,"z",0.01f,"time",1,"easetype",iTween.EaseType.linear));
			storeBoxCnt = 3;
		}else if (storeBoxCnt == 3){
			iTween.ScaleTo(goStorebox2,iTween.Hash("x",1,"y",0f,"z",0.01f,"time",0.5f,"easetype",iTween.EaseType.linear));
			goStorebox1.transform.localScale = Vector3.zero;
			iTween.ScaleTo(goStorebox3,iTween.Hash("x",1,"y",3.5f,"z",0.01f,"time",1,"easetype",iTween.EaseType.linear));
			storeBoxCnt = 1;
		}
		
	}
	/// <summary>
	/// Same rotation over six boxes every 4 s, except the outgoing box shrinks on x while y stays
	/// 3.5.
	/// </summary>
	void StatsBoxEffect()
	{
		if (statBoxCnt == 1){
			iTween.ScaleTo(goStatsbox6,iTween.Hash("x",0,"y",3.5f,"z",0.01f,"time",0.5f,"easetype",iTween.EaseType.linear));
			goStatsbox2.transform.localScale=Vector3.zero;
			iTween.ScaleTo(goStatsbox1,iTween.Hash("x",1f,"y",3.5f,"z",0.01f,"time",1,"easetype",iTween.EaseType.linear));
			statBoxCnt = 2;
		}else if (statBoxCnt == 2){
			iTween.ScaleTo(goStatsbox1,iTween.Hash("x",0,"y",3.5f,"z",0.01f,"time",0.5f,"easetype",iTween.EaseType.linear));
			goStatsbox3.transform.localScale=Vector3.zero;
			iTween.ScaleTo(goStatsbox2,iTween.Hash("x",1,"y",3.5f,"z",0.01f,"time",1f,"easetype",iTween.EaseType.linear));
			statBoxCnt = 3;
		}
		else if (statBoxCnt == 3){
			iTween.ScaleTo(goStatsbox2,iTween.Hash("x",0,"y",3.5f,"z",0.01f,"time",0.5f,"easetype",iTween.EaseType.linear));
			goStatsbox4.transform.localScale=Vector3.zero;
			iTween.ScaleTo(goStatsbox3,iTween.Hash("x",1,"y",3.5f,"z",0.01f,"time",1,"easetype",iTween.EaseType.linear));
			statBoxCnt = 4;
		}
		else if (statBoxCnt == 4){
			iTween.ScaleTo(goStatsbox3,iTween.Hash("x",0,"y",3.5f,"z",0.01f,"time",0.5f,"easetype",iTween.EaseType.linear));
			goStatsbox5.transform.localScale=Vector3.zero;
			iTween.ScaleTo(goStatsbox4,iTween.Hash("x",1,"y",3.5f,"z",0.01f,"time",1,"easetype",iTween.EaseType.linear));
			statBoxCnt = 5;
		}
		else if (statBoxCnt == 5){
			iTween.ScaleTo(goStatsbox4,iTween.Hash("x",0,"y",3.5f,"z",0.01f,"time",0.5f,"easetype",iTween.EaseType.linear));
			goStatsbox6.transform.localScale=Vector3.zero;
			iTween.ScaleTo(goStatsbox5,iTween.Hash("x",1,"y",3.5f,"z",0.01f,"time",1,"easetype",iTween.EaseType.linear));
			statBoxCnt = 6;
		}
		else if (statBoxCnt == 6){
			iTween.ScaleTo(goStatsbox5,iTween.Hash("x",0,"y",3.5f,"z",0.01f,"time",0.5f,"easetype",iTween.EaseType.linear));
			goStatsbox1.transform.localScale=Vector3.zero;
			iTween.ScaleTo(goStatsbox6,iTween.Hash("x",1,"y",3.5f,"z",0.01f,"time",1,"easetype",iTween.EaseType.linear));
			statBoxCnt = 1;
		}
		
	}
	
	/// <summary>
	/// Starts a real-money cash purchase. The popup's buttons stay hidden until a billing callback
	/// brings OK back.
	/// </summary>
	void OpenInAppPopup(int cashValue)
	{
		// Cleared so doneOk credits nothing unless purchaseSucceededEvent fires for this purchase.
		isSuccess = false;
		
		Vector3 vHelp = trbtnOk.localPosition;
		vHelp.x = 0.2f;
		trbtnOk.localPosition = vHelp;
		trbtnCancel.gameObject.SetActiveRecursively(true);
		
		iTween.MoveTo(goInAppPopup, iTween.Hash("x", 0f, "time", 0.3f, "islocal",true,"easetype", iTween.EaseType.linear));
		EnableCollider(false);
		goPopupbg.renderer.enabled = true;

		// Offline: shows only a centred OK. purchaseCashValue and the purchase state are left as
		// they were, and nothing is requested.
		if (!CommonFunctions.CheckInternetConnection()){
			vHelp.x = 0f;
			trbtnOk.localPosition = vHelp;
			trbtnCancel.gameObject.SetActiveRecursively(false);
			tmInAppTitle.text = "Internet Connection";
			tmInAppMsg.text = "No internet connection";
			return;
		}else{
			// Set initilal position to ok button.
			vHelp.x = 0.2f;
			trbtnOk.localPosition = vHelp;
			trbtnCancel.gameObject.SetActiveRecursively(false);
		
		// Both buttons are hidden; purchaseSucceededEvent or purchaseFailedEvent shows OK again
		// once billing answers.
		trbtnOk.gameObject.SetActiveRecursively(false);
		purchaseCashValue = cashValue;
		InAppPurchase = Purchase.process;
		
			tmInAppTitle.text = "Purchase Cash";
			// The product id is the prefix plus the amount, so 3000 requests "cash.3000", one of
			// productIdentifiers.
			GoogleIAB.purchaseProduct( "cash."+cashValue.ToString() ); 
			tmInAppMsg.text = "Please Wait...\n\n Cash Pack " +purchaseCashValue+" in the \n\nprocess of purchase";
		}
	}
	
	void OpenTruckPopup(int turckUnlockedValue,string truckName,int truckNo)
	{
		// An already unlocked truck (flag "no") opens no popup.
		if (getPlayerTruckData[truckNo,2] == "no"){
			return;
		}
		
		Vector3 vHelp = trbtnOk.localPosition;
		vHelp.x = 0.2f;
		trbtnOk.localPosition = vHelp;
		trbtnCancel.gameObject.SetActiveRecursively(true);
		iTween.MoveTo(goInAppPopup, iTween.Hash("x", 0f, "time", 0.3f, "islocal",true,"easetype", iTween.EaseType.linear));
		EnableCollider(false);
		purchaseTruckNo = truckNo;
		purchaseTruckUnlockedValue = turckUnlockedValue;
		goPopupbg.renderer.enabled = true;
		InAppPurchase = Purchase.process;
		// Raised while the popup is shown. doneOk and doneCancel put the depth back to -1.
		camMain.depth = 0;
		// With too little cash, only a centred OK is shown and isEnoughCash stays false, so doneOk
		// makes no change.
		if (InitialCashValue >= turckUnlockedValue){
			tmInAppMsg.text = "You are going to purchase\n\n "+truckName+"\n\n with "+turckUnlockedValue+" cash";
			isEnoughCash = true;
		}else{
			tmInAppMsg.text = "Ooops!!!\n\nYou don't have\n\nenough cash";
			vHelp.x = 0f;
			trbtnOk.localPosition = vHelp;
			trbtnCancel.gameObject.SetActiveRecursively(false);
			isEnoughCash = false;
		}
		
	}
	int totalBullets,addBullets;
	int totalGrenades,addGrenades;
	int totalMissiles,addMissiles;
	int totalRockets,addRockets;
	bool isEnoughCash;
	/// <summary>
	/// Builds the ammo pack description and checks the balance against deductCash. Example:
	/// (1700,350,200,150,4000) yields "1700 - Bullets , 350 - Grenades \n200 - Rockets ,150 -
	/// Missiles ". Only the bullets and missiles counts choose the separators.
	/// </summary>
	void OpenAmmosPopup(int ammosBullets,int ammosGrenades,int ammosRockets,int ammosMissiles,int deductCash)
	{
		Vector3 vHelp = trbtnOk.localPosition;
		vHelp.x = 0.2f;
		trbtnOk.localPosition = vHelp;
		trbtnCancel.gameObject.SetActiveRecursively(true);
		
		iTween.MoveTo(goInAppPopup, iTween.Hash("x", 0f, "time", 0.3f, "islocal",true,"easetype", iTween.EaseType.linear));
		EnableCollider(false);
		string purchaseString = string.Empty;
		InAppPurchase = Purchase.process;
		goPopupbg.renderer.enabled = true;
		// Reset so counts from an earlier popup cannot be added by doneOk.
		addBullets = addGrenades = addRockets = addMissiles = 0;
			if (ammosBullets != 0){
				addBullets = ammosBullets;
				
				purchaseString = purchaseString + ammosBullets + " - Bullets ";
			}
			if (ammosGrenades != 0){
				addGrenades = ammosGrenades;
				
				if (ammosBullets != 0){
					purchaseString = purchaseString + ", " + ammosGrenades + " - Grenades "; 	
				}else{
					purchaseString = purchaseString + ammosGrenades + " - Grenades ";
				}
			}
			if (ammosRockets != 0){
				addRockets = ammosRockets;
				if (ammosBullets != 0){
					if (ammosMissiles != 0){
						purchaseString = purchaseString + "\n" + ammosRockets + " - Rockets "; 
					}else{
						purchaseString = purchaseString + "," + ammosRockets + " - Rockets "; 
					}
				}else{
					purchaseString = purchaseString + ammosRockets + " - Rockets ";
				}
			}
			if (ammosMissiles != 0){
				addMissiles = ammosMissiles;
				if (ammosBullets != 0){
					purchaseString = purchaseString + "," + ammosMissiles + " - Missiles ";	
				}else{
					purchaseString = purchaseString + ammosMissiles + " - Missiles ";
				}
			}
			
			if (InitialCashValue >= deductCash){
				tmInAppMsg.text = " You are going to purchase\n\n "+purchaseString+"\n\n with "+deductCash+" cash";
				isEnoughCash = true;
			}else{
				tmInAppMsg.text = "Ooops!!!\n\nYou don't have\n\nenough cash";
				vHelp.x = 0f;
				trbtnOk.localPosition = vHelp;
				trbtnCancel.gameObject.SetActiveRecursively(false);
				isEnoughCash = false;
			}
			
			// Stored whether or not cash suffices. doneOk deducts it only when isEnoughCash is
			// true.
			purchaseCashValue = deductCash;	
		
	}
	
	/// <summary>
	/// Truck index of the open truck popup, read by doneOk; -1 until a truck popup opens.
	/// </summary>
	private int purchaseTruckNo = -1;
	
	/// <summary>
	/// Runs as the iTween oncomplete after the OK slide. It closes the popup and applies the
	/// pending purchase for whichever store panel storelevel names.
	/// </summary>
	void doneOk()
	{
		// The popup buttons are skipped by EnableCollider, so only the store buttons come back
		// here.
		EnableCollider(true);
		blnpopup = false;
		goPopupbg.renderer.enabled = false;
		Vector3 v1=goInAppPopup.transform.position;
		v1.x = -30;
		goInAppPopup.transform.position = v1;
		
		
		
		
		// Cash is credited only after purchaseSucceededEvent set isSuccess and while still online.
		if (CommonFunctions.CheckInternetConnection() && isSuccess){
		
		if (storelevel == StoreLevel.InApp){
		
			InitialCashValue = InitialCashValue + purchaseCashValue;
		}
			
			tmTotalCashValue_atStore.text = InitialCashValue.ToString();
			PlayerPrefs.SetInt("totalcash",InitialCashValue);
			InAppPurchase = Purchase.done;
		}

			
			// Ammo is paid with in-game cash. Each counter is created with the pack amount on its
			// first purchase and added to afterwards.
			if (storelevel == StoreLevel.Ammos && isEnoughCash && InitialCashValue>0)
			{
				InitialCashValue = InitialCashValue - purchaseCashValue;
				PlayerPrefs.SetInt("totalexpense",PlayerPrefs.GetInt("totalexpense") + purchaseCashValue);
				if (PlayerPrefs.HasKey("bullets")){
					totalBullets = PlayerPrefs.GetInt("bullets");
					totalBullets+=addBullets;
					PlayerPrefs.SetInt("bullets",totalBullets);
				}else{
					PlayerPrefs.SetInt("bullets",addBullets);
				}
				
				if (PlayerPrefs.HasKey("grenades")){
					totalGrenades = PlayerPrefs.GetInt("grenades");
					totalGrenades+=addGrenades;
					PlayerPrefs.SetInt("grenades",totalGrenades);
				}else{
					PlayerPrefs.SetInt("grenades",addGrenades);
				}
				
				if (PlayerPrefs.HasKey("rockets")){
					totalRockets = PlayerPrefs.GetInt("rockets");
					totalRockets+=addRockets;
					PlayerPrefs.SetInt("rockets",totalRockets);
				}else{
					PlayerPrefs.SetInt("rockets",addRockets);
				}
				
				if (PlayerPrefs.HasKey("missiles")){
					totalMissiles = PlayerPrefs.GetInt("missiles");
					totalMissiles+=addMissiles;
					PlayerPrefs.SetInt("missiles",totalMissiles);
				}else{
					PlayerPrefs.SetInt("missiles",addMissiles);
				}
				
				
				tmTotalCashValue_atStore.text = InitialCashValue.ToString();
				PlayerPrefs.SetInt("totalcash",InitialCashValue);
				InAppPurchase = Purchase.done;
			}

			else if (storelevel == StoreLevel.Trucks){
				
				camMain.depth = -1;
				// Deducts the price, persists the unlock through the dictionary, refreshes the
				// button, and bumps the unlocked-trucks stat.
				if (isEnoughCash && InitialCashValue>0){
              InitialCashValue = InitialCashValue - purchaseTruckUnlockedValue;
				PlayerPrefs.SetInt("totalexpense",PlayerPrefs.GetInt("totalexpense") + purchaseTruckUnlockedValue);
				

				CommonFunctions.changeGameDictionary("playertruck_"+purchaseTruckNo+"locked","no");
				getPlayerTruckData[purchaseTruckNo,2] = PlayerPrefs.GetString("playertruck_"+purchaseTruckNo+"locked");
				
				GameObject.Find("btn_truck"+purchaseTruckNo+"/cash_icon").active = false;
				PlayerPrefs.SetInt("trucksunlocked",PlayerPrefs.GetInt("trucksunlocked")+1);
				statTrucksUnlocked.text = PlayerPrefs.GetInt("trucksunlocked").ToString();

				// Trucks 3-5, 6-8 and 9-11 each unlock their own achievement; trucks 0-2 unlock
				// none.
				if (purchaseTruckNo>=3 && purchaseTruckNo<=5){
					ShowAchievementNotification("smt.mobster");	
				}else if (purchaseTruckNo>=6 && purchaseTruckNo<=8){
					ShowAchievementNotification("smt.bandit");	
				}
				else if (purchaseTruckNo>=9 && purchaseTruckNo<=11){
					ShowAchievementNotification("smt.robber");	
				}
				
				//Disable collider also.
				TextMesh tm;
				tm = GameObject.Find("btn_truck"+purchaseTruckNo+"/lbl_price").GetComponent<TextMesh> ();
				tm.text = "Unlocked";
				tm.transform.localPosition = new Vector3(0.4f,0.4f,0.25f);
				// Turning off the button's collider keeps the unlocked truck from opening another
				// popup.
				tm.transform.parent.collider.enabled = false;//Disable this truck permanently.
				
				// Characters 2 and 3 of the weapon name select the ammo pool below; the name must
				// be at least 4 characters long.
				strWeapon1 = CommonFunctions.getGameDictionaryData("playertruck_"+purchaseTruckNo+"weapon1").Substring(2,2);
				ammo1 = int.Parse (CommonFunctions.getGameDictionaryData("playertruck_"+purchaseTruckNo+"ammos1"));
				
				// EnableCollider(true) above turned every store collider back on, so the buttons
				// of unlocked trucks are switched off again.
				for (int tk = 0; tk<totalTrucks; tk++)
				{
					if (PlayerPrefs.GetString("playertruck_"+tk.ToString()+"locked") == "no"){
						GameObject.Find("btn_truck"+tk).collider.enabled = false;
					}
				}

				// When no bullets key exists yet, ammo1 is stored whatever the first weapon is;
				// with the key present, only the three listed codes add to it.
				if (PlayerPrefs.HasKey("bullets")){
					totalbullets = PlayerPrefs.GetInt("bullets");
					switch (strWeapon1){
					case "MG":
					case "TG":
					case "SG":
						totalbullets+=ammo1;PlayerPrefs.SetInt("bullets",totalbullets);
						break;
					}
				}else{
					PlayerPrefs.SetInt("bullets",ammo1);
				}
				
				// The text "null" marks a truck without a second weapon, so no second ammo is
				// granted.
				if (CommonFunctions.getGameDictionaryData("playertruck_"+purchaseTruckNo+"weapon2") == "null"){
					strWeapon2 = CommonFunctions.getGameDictionaryData("playertruck_"+purchaseTruckNo+"weapon2");
				}else{
					strWeapon2 = CommonFunctions.getGameDictionaryData("playertruck_"+purchaseTruckNo+"weapon2").Substring(2,2);
					ammo2 = int.Parse (CommonFunctions.getGameDictionaryData("playertruck_"+purchaseTruckNo+"ammos2"));
					switch (strWeapon2){
					case "GL":
						if (PlayerPrefs.HasKey("grenades")){
							totalgrenades = PlayerPrefs.GetInt("grenades");
							totalgrenades+=ammo2;PlayerPrefs.SetInt("grenades",totalgrenades);
						}else{
							PlayerPrefs.SetInt("grenades",ammo2);
						}						
						break;
					case "RL":
						if (PlayerPrefs.HasKey("rockets")){
							totalrockets = PlayerPrefs.GetInt("rockets");
							totalrockets+=ammo2;PlayerPrefs.SetInt("rockets",totalrockets);
						}else{
							PlayerPrefs.SetInt("rockets",ammo2);
						}						
						break;
					case "ML":
						if (PlayerPrefs.HasKey("missiles")){
							totalmissiles = PlayerPrefs.GetInt("missiles");
							totalmissiles+=ammo2;PlayerPrefs.SetInt("missiles",totalmissiles);
						}else{
							PlayerPrefs.SetInt("missiles",ammo2);
						}						
						break;
					}
					
				}

				
				
				tmTotalCashValue_atStore.text = InitialCashValue.ToString();
				PlayerPrefs.SetInt("totalcash",InitialCashValue);
				InAppPurchase = Purchase.done;
				}
			}
		
		
	}
	string strWeapon1,strWeapon2;
	int ammo1,ammo2;
	int totalbullets,totalgrenades,totalmissiles,totalrockets;
	
	
	/// <summary>
	/// Runs as the iTween oncomplete after the Cancel slide. It closes the popup without applying
	/// anything.
	/// </summary>
	void doneCancel()
	{
		blnpopup = false;
		goPopupbg.renderer.enabled = false;
		Vector3 v1=goInAppPopup.transform.position;
		v1.x = -30;
		goInAppPopup.transform.position = v1;
		InAppPurchase = Purchase.cancel;
		
		EnableCollider(true);

		
		switch (storelevel){
		case StoreLevel.InApp:break;
		case StoreLevel.Ammos:break;
		// As in doneOk, the unlocked trucks' colliders are disabled again after
		// EnableCollider(true).
		case StoreLevel.Trucks:
			camMain.depth = -1;
			for (int tk = 0; tk<totalTrucks; tk++)
			{
				if (PlayerPrefs.GetString("playertruck_"+tk.ToString()+"locked") == "no"){
					GameObject.Find("btn_truck"+tk).collider.enabled = false;
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// Toggles every store collider except the two popups' buttons, so a popup stays usable while
	/// the store behind it is blocked.
	/// </summary>
	void EnableCollider( bool isEnable)
	{
		foreach (ObserverCollider ck in storeColliders)
		{
			if (ck.name == "btnOk" || ck.name == "btnCancel" || ck.name == "btnSocialOk" || ck.name == "btnSocialCancel"){continue;}
			ck.transform.collider.enabled = isEnable;
		}
	}
	
	/// <summary>
	/// Toggles every menu collider except the close and OK buttons of the stats, credits,
	/// start-message and social popups.
	/// </summary>
	void EnableAllCollider( bool isEnable)
	{
		foreach (ObserverCollider ck in allColliders)
		{
			if (ck.name == "btnStatsClose" || ck.name == "btnCreditClose" || ck.name == "btnOkStartMessage" || ck.name == "btnSocialOk"){continue;}
			ck.transform.collider.enabled = isEnable;
		}
	}
	
	
	/// <summary>
	/// Maps the key through CommonFunctions and unlocks it only when running on Android.
	/// </summary>
	void ShowAchievementNotification(string achievementID)
	{
		string[] arrAchievementID = { CommonFunctions.GetAchievementID(achievementID) };
		if( Application.platform == RuntimePlatform.Android )
		{
			Heyzap.unlockAchievements(arrAchievementID);
		}
	}
	
	/// <summary>
	/// Darkens the label of colour-change buttons on press; the back button glows.
	/// </summary>
	public void processStoreButtonsDown(ObserverTouch source)
	{
		string s = source.TouchCollider.name;
		if (source.TouchCollider.tag =="tagBtnColorChange"){
			source.TouchCollider.transform.GetChild(0).renderer.material = matBtnBlack;
		}
		if(s.Equals("btnBackStore"))
		{
			source.TouchCollider.renderer.material = matGlowOn;
		}
	}
	
	/// <summary>
	/// Restores the button colour, then handles the popup buttons, the back button and the store
	/// buttons in that order.
	/// </summary>
	public void processStoreButtonsUp(ObserverTouch source)
	{
		string s = source.TouchCollider.name;
		if (source.TouchCollider.tag =="tagBtnColorChange"){
			source.TouchCollider.transform.GetChild(0).renderer.material = matBtnWhite;
		}
		if (s.Equals("btnOk"))
		{
			arrSounds[(int)sounds.buttonclick].Play();
			// The popup slides off first; doneOk or doneCancel runs once the slide completes.
			iTween.MoveTo(goInAppPopup, iTween.Hash("x", 30f, "time", 0.3f, "easetype", iTween.EaseType.linear,"oncomplete","doneOk","oncompletetarget",gameObject));
		}else if (s.Equals("btnCancel"))
		{
			arrSounds[(int)sounds.buttonclick].Play();
			iTween.MoveTo(goInAppPopup, iTween.Hash("x", 30f, "time", 0.3f, "islocal",true,"easetype", iTween.EaseType.linear,"oncomplete","doneCancel","oncompletetarget",gameObject));
		}
		// Popup buttons must not fall through to the store switches below.
		if (source.TouchCollider.name.Equals("btnOk")||source.TouchCollider.name.Equals("btnCancel")){return;}
		
		
		if(s.Equals("btnBackStore"))
		{
			arrSounds[(int)sounds.buttonclick].Play();

			source.TouchCollider.renderer.material = matGlowOff;
			goStore.SetActiveRecursively(false);
			goMainMenu.SetActiveRecursively(true);
			camStore.enabled = false;
			camSelection.enabled = true;
			
			
			menuLevel = MenuLevel.MainMenu;
			if (blnSound){
				trSound.gameObject.active=true;
				trSoundMute.gameObject.active = false;
			}else{
				trSoundMute.gameObject.active=true;
				trSound.gameObject.active = false;
			}
			// Refreshes the main-menu cash label, which store purchases do not update directly.
			if (PlayerPrefs.HasKey("totalcash")){
				tmTotalCashValue.text = PlayerPrefs.GetInt("totalcash").ToString();
			}else{
				tmTotalCashValue.text = InitialCashValue.ToString();
				PlayerPrefs.SetInt("totalcash",InitialCashValue);
			}
		}
		else if (menuLevel == MenuLevel.Store){
			switch (s){
				case "btn1":
				OpenInAppPopup(1000);
				break;
			case "btn2":
				OpenInAppPopup(3000);
				break;
			case "btn3":
				OpenInAppPopup(7000);
				break;
			case "btn4":
				OpenInAppPopup(15000);
				break;
			case "btn5":
				OpenInAppPopup(31000);
				break;
			case "btn6":
				OpenInAppPopup(63000);
				break;
			case "btn7":
				OpenInAppPopup(127000);
				break;
			case "btn_removeads":
				OpenInAppPopup(0);
				isRestore = false;
				break;
			// Queries the inventory with isRestore set. The inventory callbacks then report the
			// result through purchaseFailedEvent's popup text.
			case "btn_restore":
				Vector3 vHelp = trbtnOk.localPosition;
				iTween.MoveTo(goInAppPopup, iTween.Hash("x", 0f, "time", 0.3f, "islocal",true,"easetype", iTween.EaseType.linear));
				goPopupbg.renderer.enabled = true;
				EnableCollider(false);
				tmInAppTitle.text = "Restore Transaction";
				tmInAppMsg.text = "Please Wait...\n\n Remove Ads Pack in the \n\nprocess of restore";
				if (!CommonFunctions.CheckInternetConnection()){
					vHelp.x = 0f;
					trbtnOk.localPosition = vHelp;
					trbtnCancel.gameObject.SetActiveRecursively(false);
					trbtnOk.gameObject.SetActiveRecursively(true);
					tmInAppTitle.text = "Internet Connection";
					tmInAppMsg.text = "No internet connection";
					return;
				}else{
				trbtnCancel.gameObject.SetActiveRecursively(false);
				trbtnOk.gameObject.SetActiveRecursively(false);
				isRestore = true;
				GoogleIAB.queryInventory( productIdentifiers );
				}
				
				break;
			case "btn_bullets":
				OpenAmmosPopup(1000,0,0,0,1000);
				break;
			case "btn_grenades":
				OpenAmmosPopup(0,200,0,0,1000);
				break;
			case "btn_rockets":
				OpenAmmosPopup(0,0,100,0,1000);
				break;
			case "btn_missiles":
				OpenAmmosPopup(0,0,0,50,1000);
				break;
			case "btn_bullets_grenades":
				OpenAmmosPopup(1500,300,0,0,2000);
				break;
			case "btn_bullets_rockets":
				OpenAmmosPopup(1500,0,150,0,2000);
				break;
			case "btn_bullets_missile":
				OpenAmmosPopup(1500,0,0,100,2000);
				break;
			case "btn_allAmmos":
				OpenAmmosPopup(1700,350,200,150,4000);
				break;
				
				
			}

            // A release after the finger moved counts as scrolling the truck list, so no truck
            // popup opens and no click sound plays. This click sound also covers the store buttons
            // handled above.
            if (source.CurrentState == FingerState.FingerMove ){ return;}
			arrSounds[(int)sounds.buttonclick].Play();
			
				// Column 7 is parsed as the price, so it must hold digits; column 0 supplies the
				// name.
				switch (s){
				case "btn_truck0":
					OpenTruckPopup(int.Parse(getPlayerTruckData[0,7]),getPlayerTruckData[0,0],0);
					break;
				case "btn_truck1":
					OpenTruckPopup(int.Parse(getPlayerTruckData[1,7]),getPlayerTruckData[1,0],1);
					break;
				case "btn_truck2":
					OpenTruckPopup(int.Parse(getPlayerTruckData[2,7]),getPlayerTruckData[2,0],2);
					break;
				case "btn_truck3":
					OpenTruckPopup(int.Parse(getPlayerTruckData[3,7]),getPlayerTruckData[3,0],3);
					break;
				case "btn_truck4":
					OpenTruckPopup(int.Parse(getPlayerTruckData[4,7]),getPlayerTruckData[4,0],4);
					break;
				case "btn_truck5":
					OpenTruckPopup(int.Parse(getPlayerTruckData[5,7]),getPlayerTruckData[5,0],5);
					break;
				case "btn_truck6":
					OpenTruckPopup(int.Parse(getPlayerTruckData[6,7]),getPlayerTruckData[6,0],6);
					break;
				case "btn_truck7":
					OpenTruckPopup(int.Parse(getPlayerTruckData[7,7]),getPlayerTruckData[7,0],7);
					break;
				case "btn_truck8":
					OpenTruckPopup(int.Parse(getPlayerTruckData[8,7]),getPlayerTruckData[8,0],8);
					break;
				case "btn_truck9":
					OpenTruckPopup(int.Parse(getPlayerTruckData[9,7]),getPlayerTruckData[9,0],9);
					break;
				case "btn_truck10":
					OpenTruckPopup(int.Parse(getPlayerTruckData[10,7]),getPlayerTruckData[10,0],10);
					break;
				case "btn_truck11":
					OpenTruckPopup(int.Parse(getPlayerTruckData[11,7]),getPlayerTruckData[11,0],11);
					break;	
				}
			
		}
	}
	void completionHandler( string error, object result ){
		if( error != null )
			Debug.LogError( error );
		else
			Utils.logObject( result );
	}
	/// <summary>
	/// Set only by btnInfo and cleared by the popup close buttons. While set, it blocks the shake
	/// on press and every other menu button.
	/// </summary>
	bool blnpopup = false;
		
	/// <summary>
	/// The shake gives press feedback on clickable buttons unless a popup is open.
	/// </summary>
	public void processButtonsDown(ObserverTouch source)
	{
		if (source.TouchCollider.tag =="tagBtnColorChange"){
			source.TouchCollider.transform.GetChild(0).renderer.material = matBtnBlack;
		}
		if (blnpopup) {return;}
			if (source.TouchCollider.tag =="tagButtonClickable"){
				iTween.ShakePosition (source.TouchCollider.gameObject, new Vector3(0f,0.1f,0f), 0.1f);
			}
	}
	
	/// <summary>
	/// Closes popups first, then runs the menu buttons; the level buttons run only for releases
	/// without finger movement.
	/// </summary>
	public void processButtonsUp(ObserverTouch source)
	{
		string s = source.TouchCollider.name;
		if (source.TouchCollider.tag =="tagBtnColorChange"){
			source.TouchCollider.transform.GetChild(0).renderer.material = matBtnWhite;
		}
		
		// The three close buttons undo what their opener did: colliders on, background off, popup
		// moved out, level camera on.
		if (s == "btnCreditClose"){
			EnableAllCollider(true);
				arrSounds[(int)sounds.buttonclick].Play();
				
				goPopupbg.renderer.enabled = false;
				iTween.MoveTo(goCreditPopup, iTween.Hash("x", -30f, "time", 0.3f, "islocal",true,"easetype", iTween.EaseType.linear));
				blnpopup = false;
				camSelection.enabled=true;
				
			 }else if (s == "btnStatsClose"){
					EnableAllCollider(true);
				arrSounds[(int)sounds.buttonclick].Play();
				
				goPopupbg.renderer.enabled = false;
				iTween.MoveTo(goStatsPopup, iTween.Hash("x", -30f, "time", 0.3f, "islocal",true,"easetype", iTween.EaseType.linear));
				blnpopup = false;
				camSelection.enabled=true;
				
			 }else if (s == "btnSocialOk"){
				arrSounds[(int)sounds.buttonclick].Play();
					EnableAllCollider(true);
				goPopupbg.renderer.enabled = false;
				iTween.MoveTo(goSocialPopup, iTween.Hash("x", -100f, "time", 0.3f, "islocal",true,"easetype", iTween.EaseType.linear));
				blnpopup = false;
				camSelection.enabled=true;
			 }
		// A popup still open blocks every button below.
		if (blnpopup) {return;}
		
		Dictionary<string, string> shareDict;
		int i,j;
		string[] s1;
		string[] s2;
		TextMesh tmHelp;
		switch (s){
		
			case "btnOkStartMessage":
			arrSounds[(int)sounds.buttonclick].Play();
				iTween.MoveTo(goStartMessagePopup, iTween.Hash("y", 25f, "time", 1f,"easetype", iTween.EaseType.spring));
				goPopupbg.renderer.enabled = false;
				PlayerPrefs.SetInt("StartMessage",1);
				EnableAllCollider(true);
			break;
		// Offline opens the social popup instead. A logged-in user posts at once; otherwise the
		// login dialog opens and loginDidSucceedEvent posts afterwards.
		case "btnTwitter":
			arrSounds[(int)sounds.buttonclick].Play();
			
			if (!CommonFunctions.CheckInternetConnection()){
					goPopupbg.renderer.enabled = true;
					iTween.MoveTo(goSocialPopup, iTween.Hash("x", 0f, "time", 0.3f, "islocal",true,"easetype", iTween.EaseType.linear));
				tmSocialTitle.text = "Internet Connection";
				tmSocialMessage.text = "No internet connection";
				camSelection.enabled=false;
					EnableAllCollider(false);

			return;
			}
			
			
			isLoggedIn = TwitterAndroid.isLoggedIn();
			
			
			

			if (isLoggedIn){
				TwitterAndroid.postStatusUpdate("I played an awesome game MONSTER TRUCKS VS ARMY NIGHT! I am sure you would like it...Download now: \nhttp://tinyurl.com/musd6s9");
			}
			else{
				TwitterAndroid.showLoginDialog();
			}
			break;
			
			case "btnFacebook":
			arrSounds[(int)sounds.buttonclick].Play();
			// Marks that a share was requested, so sessionOpenedEvent opens the share dialog after
			// login; the flag is cleared once the dialog is shown or the connection check fails.
			isFacebookClicked = true;
			if (!CommonFunctions.CheckInternetConnection()){
					goPopupbg.renderer.enabled = true;
					iTween.MoveTo(goSocialPopup, iTween.Hash("x", 0f, "time", 0.3f, "islocal",true,"easetype", iTween.EaseType.linear));
				tmSocialTitle.text = "Internet Connection";
				tmSocialMessage.text = "No internet connection";
				isFacebookClicked = false;
				camSelection.enabled=false;
					EnableAllCollider(false);
			return;
			}
			isSessionValid = FacebookAndroid.isSessionValid();
			Debug.Log("Is session valid?: " + isSessionValid);
			if (isSessionValid){
				shareDict = new Dictionary<string,string>();
				shareDict.Add("link","https://play.google.com/store/apps/details?id=com.example.trucksvsarmy");
				shareDict.Add("name","Monster Trucks VS Army Night");
				shareDict.Add("picture","http://www.studio.example/trucksvsarmy/Icon-512.png");
				shareDict.Add("caption","I played an awesome game MONSTER TRUCKS VS ARMY NIGHT! I am sure you would like it...Download now...");
				FacebookAndroid.showDialog("stream.publish", shareDict);
				isFacebookClicked = false;
			}else{
				FacebookAndroid.loginWithReadPermissions( new string[] { "email", "user_birthday" } );
			}
			break;
		case "btnMoreGames":
			arrSounds[(int)sounds.buttonclick].Play();
			CommonFunctions.showFullScreenAds("mainmenu");
			break;
		// Only the flag and icons change here. Update sets the volume to 0 and saves the setting
		// once the click sound stops, so this click is still heard.
		case "btnSound":
			arrSounds[(int)sounds.buttonclick].Play();
			if (blnSound == true){
				blnSound = false;
				trSound.gameObject.active=false;
				trSoundMute.gameObject.active = true;
			}
			break;
		// Unmuting applies at once, so no click sound is needed beforehand.
		case "btnSoundMute":
			if (blnSound == false){
				blnSound = true;
				trSoundMute.gameObject.active=false;
				trSound.gameObject.active = true;
				AudioListener.volume = 1;
				PlayerPrefs.SetInt("GameSound",1);
			}
			break;
			
		case "btnGamecenter":
			arrSounds[(int)sounds.buttonclick].Play();
			
			Heyzap.showLeaderboards("f22");
			
			break;
		case "btnInfo":
			EnableAllCollider(false);
			arrSounds[(int)sounds.buttonclick].Play();
			blnpopup = true;
				goPopupbg.renderer.enabled = true;
			iTween.MoveTo(goCreditPopup, iTween.Hash("x", 0f, "time", 0.3f, "islocal",true,"easetype", iTween.EaseType.linear));
			camSelection.enabled=false;
			break;
		case "btnLeaderboard":
			arrSounds[(int)sounds.buttonclick].Play();
				Heyzap.showAchievements();
			break;
			
		case "btnPlayStory":
			StartCoroutine("GoStoryScene");
			break;
		
		case "0_btn_Cash":
			arrSounds[(int)sounds.buttonclick].Play();
			
			tmInAppMsg.characterSize = 1.2f;
			storelevel = StoreLevel.InApp;
			SetStore();
			tmInAppTitle.text = "Purchase - Cash";
			gobtnRemoveAds = GameObject.Find("Store/1_Cash_Inapp/cash_removeads/btn_removeads");
			// The removeads key hides the remove-ads button once it exists.
			if (PlayerPrefs.HasKey("removeads")){
				gobtnRemoveAds.SetActiveRecursively(false);	
			}
			break;
			
		case "1_btn_Ammos":
			arrSounds[(int)sounds.buttonclick].Play();
			
			tmInAppMsg.characterSize = 1f;
			storelevel = StoreLevel.Ammos;
			
			SetStore();
			tmInAppTitle.text = "Purchase - Ammo";
			break;
		// Shows the truck panel, computes its scroll area and limits, and writes every truck's
		// data into its labels.
		case "btnStore":
		case "2_btn_Trucks":
			int cntHelp = 0,cntHelp1 = 0;
			arrSounds[(int)sounds.buttonclick].Play();
			
			tmInAppMsg.characterSize = 1f;
			storelevel = StoreLevel.Trucks;
			
			SetStore();
			
			rectStoreBg = GS.getBoundingRect(goStoreBg.transform,camStore);
			rectCamStore = rectStoreBg;
			SetScrollingBounds(trStoreUI,ref vStoreUI_Top,ref vStoreUI_Btm,4.5f,1.5f);

			camStore.enabled = true;

			// 6 boxes × 2 trucks; cntHelp and cntHelp1 advance together, so Truck_n and btn_truckn
			// show table row n for n from 0 to 11.
			for (i = 0; i<6; i++)
			{
				for (j = 0; j < 2 ; j++)
				{
					GameObject.Find("Store/3_Trucks/box_"+i+"/Truck_"+cntHelp+"/lbl_TruckName").GetComponent<TextMesh>().text = getPlayerTruckData[cntHelp1,0];
					GameObject.Find("Store/3_Trucks/box_"+i+"/Truck_"+cntHelp+"/lbl_Resistance").GetComponent<TextMesh>().text = "Resistnace: "+getPlayerTruckData[cntHelp1,1];
					GameObject.Find("Store/3_Trucks/box_"+i+"/Truck_"+cntHelp+"/lbl_WeaponName1").GetComponent<TextMesh>().text = "Weapon: "+getPlayerTruckData[cntHelp1,3];
					// Keeps the text before the label's first colon and appends the value. The
					// label must contain a colon, or s1[1] does not exist.
					s1 = GameObject.Find("Store/3_Trucks/box_"+i+"/Truck_"+cntHelp+"/lbl_ammos1").GetComponent<TextMesh>().text.Split(':');
					s1[1] = string.Empty;
					GameObject.Find("Store/3_Trucks/box_"+i+"/Truck_"+cntHelp+"/lbl_ammos1").GetComponent<TextMesh>().text = s1[0]+": "+getPlayerTruckData[cntHelp1,5];
					if (getPlayerTruckData[cntHelp1,4] != "null"){
						GameObject.Find("Store/3_Trucks/box_"+i+"/Truck_"+cntHelp+"/lbl_WeaponName2").GetComponent<TextMesh>().text = "Weapon: "+getPlayerTruckData[cntHelp1,4];
					}
					if (getPlayerTruckData[cntHelp1,6] != "null"){
						s2 = GameObject.Find("Store/3_Trucks/box_"+i+"/Truck_"+cntHelp+"/lbl_ammos2").GetComponent<TextMesh>().text.Split(':');
						s2[1] = string.Empty;
						GameObject.Find("Store/3_Trucks/box_"+i+"/Truck_"+cntHelp+"/lbl_ammos2").GetComponent<TextMesh>().text = s2[0]+": "+getPlayerTruckData[cntHelp1,6];
					}
					
					// Unlocked trucks show "Unlocked" with no cash icon and a disabled button;
					// locked ones show their price.
					if (getPlayerTruckData[cntHelp1,2] == "no"){
						tmHelp = GameObject.Find("Store/3_Trucks/box_"+i+"/Truck_"+cntHelp+"/btn_truck"+cntHelp+"/lbl_price").GetComponent<TextMesh>();
						tmHelp.text = "Unlocked";
						tmHelp.transform.localPosition = new Vector3(0.4f,0.4f,0.25f);
						GameObject.Find("Store/3_Trucks/box_"+i+"/Truck_"+cntHelp+"/btn_truck"+cntHelp+"/cash_icon").active = false;
						(tmHelp.transform.parent).collider.enabled = false;
					}else{
						GameObject.Find("Store/3_Trucks/box_"+i+"/Truck_"+cntHelp+"/btn_truck"+cntHelp+"/lbl_price").GetComponent<TextMesh>().text = getPlayerTruckData[cntHelp1,7];
					}
					
					cntHelp++;
					cntHelp1++;
				}
			}
			tmInAppTitle.text = "Purchase - Truck";
			break;
		}
			
		if (source.CurrentState == FingerState.FingerMove ){ return;}
		switch (s){
		// Each button stores its level in gameLevel, which SetSelections reads on return.
		case "btnBeginner":
			gamelevel = GameLevel.Level1_Mafia;
			PlayerPrefs.SetInt("gameLevel",1);
				StartCoroutine("GoTruckSelection");
			break;
			case "btnAma":
			gamelevel = GameLevel.Level2_Mobster;
			PlayerPrefs.SetInt("gameLevel",2);
				StartCoroutine("GoTruckSelection");
			break;
		case "btnPro":
			gamelevel = GameLevel.Level3_Bandit;
			PlayerPrefs.SetInt("gameLevel",3);
				StartCoroutine("GoTruckSelection");
			break;
		case "btnMaster":
			gamelevel = GameLevel.Level4_Robber;
			PlayerPrefs.SetInt("gameLevel",4);
				StartCoroutine("GoTruckSelection");
			break;
		}
	}
	/// <summary>
	/// Plays the click and waits 0.1 s before showing the loading screen and loading
	/// TruckSelection.
	/// </summary>
	IEnumerator GoTruckSelection()
	{
		arrSounds[(int)sounds.buttonclick].Play();
		yield return new WaitForSeconds(0.1f);
		CommonFunctions.ShowLoading(goLoading,GameObject.Find("MainMenu/LevelSelection"));
		Application.LoadLevel("TruckSelection");
	}
	/// <summary>
	/// Destroys the persistent music object and clears StoryPlayed before loading the story scene.
	/// </summary>
	IEnumerator GoStoryScene()
	{
		arrSounds[(int)sounds.buttonclick].Play();
		yield return new WaitForSeconds(0.1f);
		CommonFunctions.ShowLoading(goLoading,GameObject.Find("MainMenu/LevelSelection"));
		Destroy(GameObject.Find("bgmusic"));
		PlayerPrefs.DeleteKey("StoryPlayed");
		Application.LoadLevel("Story");
	}
	
	/// <summary>
	/// Samples the mouse each frame, drives truck-list scrolling, and applies a pending mute.
	/// </summary>
	void Update () 
	{
		if (Input.GetKey(KeyCode.Escape))
		{
			// Escape quits only while the main menu is active; from the store it does nothing.
			if (goMainMenu.active == true){
			Application.Quit();}
    	}
		// Y is flipped against Screen.height so positions share the top-left origin of the rects
		// used by Contains.
		if (Input.GetMouseButtonDown(0)){
			isTouchUp = false;
			posTch.x = Input.mousePosition.x;
			posTch.y = Screen.height - Input.mousePosition.y;
			
			posTchBegan = posTch;
		}else{
			posTch = vInvalid;
		}
		if (Input.GetMouseButton(0)){
			isTouchUp = false;
			posTchDown.x = Input.mousePosition.x;
			posTchDown.y = Screen.height - Input.mousePosition.y;
		}else{
			posTchDown = vInvalid;
		}
		if (Input.GetMouseButtonUp(0)){
			isTouchUp = true;
			posTchUp.x = Input.mousePosition.x;
			posTchUp.y = Screen.height - Input.mousePosition.y;
		}else{
			posTchUp = vInvalid;
		}
			
		// Scrolling runs whenever storelevel is Trucks. Since the field is static, it keeps its
		// last value until another store panel is chosen.
		switch (storelevel){
		case StoreLevel.Trucks:ScrollCamStore(ref vStoreUI_Top,ref vStoreUI_Btm);break;
		}
		
		//Must be set in Update method otherwise engine will procude warnings. Do to frequent change of sounds[] object.
		if (!arrSounds[(int)sounds.buttonclick].isPlaying){
			if ( ! blnSound && PlayerPrefs.GetInt("GameSound")==1){
				AudioListener.volume = 0;
				PlayerPrefs.SetInt("GameSound",0);
			}
		}
		
		
	}
	
	/// <summary>
	/// Switches from the main menu to the store and shows only the panel storelevel names. The tab
	/// label of the shown panel is hidden and the other two are shown.
	/// </summary>
	void SetStore()
	{
		menuLevel = MenuLevel.Store;
		
		goMainMenu.SetActiveRecursively(false);
		goStore.SetActiveRecursively(true);
		
		camSelection.enabled = false;

		switch (storelevel){
		case StoreLevel.InApp:
			goStoreCash.SetActiveRecursively(true);
			goStoreAmmo.SetActiveRecursively(false);
			goStoreTrucks.SetActiveRecursively(false);
			
			trCash_lbl.renderer.enabled = false;
			trAmmos_lbl.renderer.enabled = true;
			trTrucks_lbl.renderer.enabled = true;
			
			break;
		case StoreLevel.Ammos:
			goStoreCash.SetActiveRecursively(false);
			goStoreAmmo.SetActiveRecursively(true);
			goStoreTrucks.SetActiveRecursively(false);
			
			trCash_lbl.renderer.enabled = true;
			trAmmos_lbl.renderer.enabled = false;
			trTrucks_lbl.renderer.enabled = true;
			
			break;
		case StoreLevel.Trucks:
			goStoreCash.SetActiveRecursively(false);
			goStoreAmmo.SetActiveRecursively(false);
			goStoreTrucks.SetActiveRecursively(true);
			
			trCash_lbl.renderer.enabled = true;
			trAmmos_lbl.renderer.enabled = true;
			trTrucks_lbl.renderer.enabled = false;
			// The truck list starts at its top limit, which SetScrollingBounds computed
			// beforehand.
			ResetStoreCameraPos(ref vStoreUI_Top);
			
			break;
		}
		
		if (PlayerPrefs.HasKey("totalcash")){
			tmTotalCashValue_atStore.text = PlayerPrefs.GetInt("totalcash").ToString();
		}else{
			tmTotalCashValue_atStore.text = InitialCashValue.ToString();
		}
		
	}
	
	public static MenuLevel menuLevel;
	public static StoreLevel storelevel;
	GameObject goMainMenu;
	public Transform[] trStoreUI;
	/// <summary>
	/// Scroll limits filled by SetScrollingBounds when the truck panel opens.
	/// </summary>
	public Vector3 vStoreUI_Top,vStoreUI_Btm;
	public Camera camStore;
	Rect rectCamStore;
	GameObject goStore;
	public Transform trAmmos_lbl,trCash_lbl,trTrucks_lbl;
	public GameObject goStoreCash,goStoreAmmo,goStoreTrucks;
	public TextMesh tmTotalCashValue_atStore;
	
	bool isTouchUp = true;
	bool isRestore = false;
	bool isSuccess = false;
	public GameObject goStoreBg;
	Rect rectStoreBg;

	/// <summary>
	/// Ids checked by the inventory query. OpenInAppPopup builds ids in the same "cash." form.
	/// </summary>
	string[] productIdentifiers = new string[] { "cash.1000", "cash.3000", "cash.7000", "cash.15000", "cash.31000", "cash.63000", "cash.127000"};
	
	float dragLength;

	#endregion
	
	/// <summary>
	/// Y of the previous held frame, or mPosInvalid before the first held frame and after a release
	/// is handled.
	/// </summary>
	float mPrevY = mPosInvalid;

	#region _Social_Events
	void shareDialogFailedEvent( string error )
	{
		Debug.Log( "shareDialogFailedEvent: " + error );
	}
	
	void shareDialogSucceededEvent( Dictionary<string,object> dict )
	{
		Debug.Log( "shareDialogSucceededEvent" );
		Utils.logObject( dict );
	}
	
	/// <summary>
	/// Opens the share dialog only when the login came from the Facebook button, then clears the
	/// request.
	/// </summary>
	void sessionOpenedEvent()
	{
		Debug.Log( "Successfully logged in to Facebook" );
		if (isFacebookClicked){
			Dictionary<string, string> shareDict = new Dictionary<string,string>();
			shareDict.Add("link","https://play.google.com/store/apps/details?id=com.example.trucksvsarmy");
			shareDict.Add("name","Monster Trucks VS Army Night");
			shareDict.Add("picture","http://www.studio.example/trucksvsarmy/Icon-512.png");
			shareDict.Add("caption","I played an awesome game Monster Trucks VS Army Night! I am sure you would like it...Download now...");
			FacebookAndroid.showDialog("stream.publish", shareDict);
			isFacebookClicked = false;
		}
	}
	
	void loginFailedEvent( string error )
	{
		Debug.Log( "Facebook login failed: " + error );
		goPopupbg.renderer.enabled = true;
		iTween.MoveTo(goSocialPopup, iTween.Hash("x", 0f, "time", 0.3f, "islocal",true,"easetype", iTween.EaseType.linear));
		tmSocialTitle.text = " Facebook ";
		tmSocialMessage.text = "Facebook login failed";
		camSelection.enabled=false;
	}
	
	/// <summary>
	/// Posts the status that the Twitter button could not send before login.
	/// </summary>
	void loginDidSucceedEvent( string username )
	{
		Debug.Log( "loginDidSucceedEvent.  username: " + username );
		TwitterAndroid.postStatusUpdate("I played an awesome game MONSTER TRUCKS VS ARMY NIGHT! I am sure you would like it...Download now: \nhttp://tinyurl.com/musd6s9");
	}
	
	/// <summary>
	/// Shows the failure in the social popup and blocks the menu until btnSocialOk closes it.
	/// </summary>
	void loginDidFailEvent( string error )
	{
		Debug.Log( "loginDidFailEvent. error: " + error );
		goPopupbg.renderer.enabled = true;
		iTween.MoveTo(goSocialPopup, iTween.Hash("x", 0f, "time", 0.3f, "islocal",true,"easetype", iTween.EaseType.linear));
		tmSocialTitle.text = " Twitter ";
		tmSocialMessage.text = "Twitter login failed";
		EnableAllCollider(false);
		camSelection.enabled=false;
	}
	
	void requestSucceededEvent( object response )
	{
		Debug.Log( "requestSucceededEvent" );
		Utils.logObject( response );
		goPopupbg.renderer.enabled = true;
		iTween.MoveTo(goSocialPopup, iTween.Hash("x", 0f, "time", 0.3f, "islocal",true,"easetype", iTween.EaseType.linear));
		tmSocialTitle.text = " Twitter ";
		tmSocialMessage.text = "Message has been\n\n posted successfully";
		camSelection.enabled=false;
		EnableAllCollider(false);
	}
	
	void requestFailedEvent( string error )
	{
		Debug.Log( "requestFailedEvent. error: " + error );
		goPopupbg.renderer.enabled = true;
		iTween.MoveTo(goSocialPopup, iTween.Hash("x", 0f, "time", 0.3f, "islocal",true,"easetype", iTween.EaseType.linear));
		tmSocialTitle.text = " Twitter ";
		tmSocialMessage.text = "Message request has \n\n been failed";
		camSelection.enabled=false;
		EnableAllCollider(false);
	}
	#endregion
	
	#region _Billing_Events
	/// <summary>
	/// The managers' events are static, so each handler added here is removed in OnDisable;
	/// otherwise callbacks would still target this object after it was disabled or destroyed.
	/// </summary>
	void OnEnable()
	{
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
		
		FacebookManager.sessionOpenedEvent += sessionOpenedEvent;
		FacebookManager.loginFailedEvent += loginFailedEvent;
		FacebookManager.shareDialogFailedEvent += shareDialogFailedEvent;
		FacebookManager.shareDialogSucceededEvent += shareDialogSucceededEvent;
		
		TwitterManager.loginSucceededEvent += loginDidSucceedEvent;
		TwitterManager.loginFailedEvent += loginDidFailEvent;
		TwitterManager.requestDidFinishEvent += requestSucceededEvent;
		TwitterManager.requestDidFailEvent += requestFailedEvent;
	}
	
	void OnDisable()
	{
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
		
		FacebookManager.sessionOpenedEvent -= sessionOpenedEvent;
		FacebookManager.loginFailedEvent -= loginFailedEvent;
		FacebookManager.shareDialogFailedEvent -= shareDialogFailedEvent;
		FacebookManager.shareDialogSucceededEvent -= shareDialogSucceededEvent;
		
		TwitterManager.loginSucceededEvent -= loginDidSucceedEvent;
		TwitterManager.loginFailedEvent -= loginDidFailEvent;
		TwitterManager.requestDidFinishEvent -= requestSucceededEvent;
		TwitterManager.requestDidFailEvent -= requestFailedEvent;
	}
	
	void billingSupportedEvent()
	{
		Debug.Log( "billingSupportedEvent" );
	}
	
	void billingNotSupportedEvent( string error )
	{
		Debug.Log( "billingNotSupportedEvent: " + error );
	}
	
	/// <summary>
	/// Consumes every item in the Purchased state, so a cash pack can be bought again. With
	/// isRestore set, the result is shown through purchaseFailedEvent.
	/// </summary>
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		isStoreReady = true;
		ArrayList consumeList = new ArrayList();
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Utils.logObject( purchases );
		Utils.logObject( skus );
		
		foreach (GooglePurchase gp in purchases){
			if (gp.purchaseState == GooglePurchase.GooglePurchaseState.Purchased){
				consumeList.Add(gp.productId);
			}
		}
		Debug.Log("length: " + consumeList.Count);
		if (isRestore){ purchaseFailedEvent("nothing to restore"); }
		if (consumeList.Count > 0){
			string[] productIds = new string[consumeList.Count];
			for (int p = 0; p < consumeList.Count; p++){
				productIds[p] = consumeList[p].ToString();
			}
			GoogleIAB.consumeProducts(productIds);
		}
	}
	
	/// <summary>
	/// Clearing isStoreReady makes the next Start query again.
	/// </summary>
	void queryInventoryFailedEvent( string error )
	{
		isStoreReady = false;
		Debug.Log( "queryInventoryFailedEvent: " + error );
		if (isRestore){ purchaseFailedEvent(error); }
	}
	
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log( "purchaseCompleteAwaitingVerificationEvent" );
	}
	
	/// <summary>
	/// Marks success for doneOk, shows a centred OK and consumes the product. The cash itself is
	/// credited only when OK completes.
	/// </summary>
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "purchaseSucceededEvent: " + purchase );
		isSuccess = true;
		Vector3 vHelp = trbtnOk.localPosition;
		vHelp.x = 0f;
		trbtnOk.localPosition = vHelp;
		trbtnOk.gameObject.SetActiveRecursively(true);
		trbtnCancel.gameObject.SetActiveRecursively(false);
		tmInAppTitle.text = "Purchase Done";
		tmInAppMsg.text = "Purchased successfully\n\n Cash Pack " + purchaseCashValue;
		GoogleIAB.consumeProduct(purchase.productId);
	}
	
	/// <summary>
	/// Clears isSuccess so doneOk credits nothing, and shows a centred OK.
	/// </summary>
	void purchaseFailedEvent( string error )
	{
		Debug.Log( "purchaseFailedEvent: " + error );
		isSuccess = false;
		Vector3 vHelp = trbtnOk.localPosition;
		vHelp.x = 0f;
		trbtnOk.localPosition = vHelp;
		trbtnOk.gameObject.SetActiveRecursively(true);
		trbtnCancel.gameObject.SetActiveRecursively(false);
		tmInAppTitle.text = "Purchase Failed";
		tmInAppMsg.text = "Purchase failed!!!\n\n Try Again Later...";
	}
	
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
	}
	
	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error );
	}
	#endregion
}
