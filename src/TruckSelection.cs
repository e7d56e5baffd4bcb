/*
 * Runs the truck selection screen: it shows one truck at a time from the current level's group of
 * three, lets the player step through them, buy a locked one with saved cash, and start the game
 * with the chosen truck. Start picks the first truck from MainMenuUI.gamelevel, wires both touch
 * handlers on every collider and fills the info texts; processButtonsUp handles the rest. cntTruck
 * is the shared state: it indexes trTrucks, builds every playertruck_ key read in
 * setPlayerTruckData, and becomes selectedTruck on Go. Popups slide by iTween, and the callbacks
 * done, doneOk and doneCancel finish the work once each move ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class TruckSelection : MonoBehaviour
{
	/// <summary>
	/// Every collider here gets both touch handlers in Start; the popup buttons among them are
	/// picked out by name in DisableCollider and EnableCollider.
	/// </summary>
	public ObserverCollider[] allColliders;
	/// <summary>
	/// Set on a button when it is pressed; matGlowOff is set on release. At either end of the
	/// range, the glow child of Next or Previous is also given matGlowOn alongside the dim tint.
	/// </summary>
	public Material matGlowOn;
	public Material matGlowOff;
	/// <summary>
	/// Filled in Start from the children of TruckSelection/Cylinder by index, so child i must be
	/// the model for Truck value i; the inspector length decides how many children are taken.
	/// </summary>
	public Transform[] trTrucks;

	// appearance color
	public static TruckColor selectedColor;
	
	private AudioSource[] arrSounds;
	/// <summary>
	/// Used as indexes into arrSounds; length sizes the array.
	/// </summary>
	private enum sounds { buttonclick = 0, truckfall = 1, length = 2 };
	
	/// <summary>
	/// Index of the shown truck, equal to its Truck value; the playertruck_ keys are built from it
	/// and it indexes trTrucks.
	/// </summary>
	private int cntTruck;
	private int i;
	private Color normalColor = new Color(1f,1f,1f);
	/// <summary>
	/// Tint for Next or Previous when it can go no further in that direction.
	/// </summary>
	private Color disableColor = new Color(0.195f,0.195f,0.195f);
	/// <summary>
	/// Position of the shown truck within its level, 1 to 3; cntTruck moves in step with it, so
	/// level start + levelTruckNo - 1 == cntTruck.
	/// </summary>
	private int levelTruckNo = 1;
	
	// selected truck infos
	// texts
	private string[] playerTruckData;
	public TextMesh tmTruckName;
	public TextMesh tmResistance;
	public TextMesh tmWeapon1;
	public TextMesh tmWeapon2;
	public TextMesh tmAmmos1;
	public TextMesh tmAmmos2;
	public TextMesh tmUnlockValue;
	public TextMesh tmTotalCash;
	public Transform trNextbtn;
	public Transform trPreviousbtn;
	public Transform trBackbtn;
	public Transform trGobtn;
	private Camera camGUI;
	
	// popup stuffs
	public GameObject goInAppPopup;
	/// <summary>
	/// Shown only while PlayerPrefs has no StartMessageTruck key.
	/// </summary>
	public GameObject goStartMessagePopup;
	private TextMesh tmInAppTitle;
	private TextMesh tmInAppMsg;
	private GameObject goPopupbg;
	
	// loading object
	private GameObject goLoading;
	
	// cash available
	private int totalCashValue;
	
	// popup btn's
	private Transform trbtnOk;
	/// <summary>
	/// Hidden when cash is short, so that Ok alone remains and is centred.
	/// </summary>
	private Transform trbtnCancel;
	
	// btn color change
	public Material matBtnWhite;
	public Material matBtnBlack;
	
	//achievement box
	private GameObject achievementBox;
	
	//truck purchase unlock value
	private int purchaseTruckUnlockedValue;
    
    // weapons references
    private string strWeapon1;
    /// <summary>
    /// Scratch values used only while doneOk credits the newly unlocked truck's ammo.
    /// </summary>
    private string strWeapon2;
    private int ammo1;
    private int ammo2;
    private int totalbullets;
    private int totalgrenades;
    private int totalmissiles;
    private int totalrockets;
    
    // locked sphere icon
    private GameObject goLocked;
    
    // totalcash availability
    private bool isEnoughCash;

	// mafia
	public enum Truck {
		/// <summary>
		/// Three trucks per level, in order; each level's first value is where selection starts in
		/// Start (0, 3, 6 or 9).
		/// </summary>
		Mafia_Clinton 		= 0,
		Mafia_Franklin		= 1,
		Mafia_Greenville 	= 2,

		// mobster
		Mobster_Firview 	= 3,
		Mobster_Marion		= 4,
		Mobster_Salem 		= 5,

		// bandit
		Bandit_Jackson 		= 6,
		Bandit_Lexington	= 7,
		Bandit_Milton 		= 8,

		// Robber
		robber_Centerville 	= 9,
		robber_Hudson		= 10,
		robber_Kingston 	= 11,

		// Criminal
		Criminal_Cleveland 	= 12,
		Criminal_Milford	= 13,
		Criminal_Riverside 	= 14,

		// Gangster
		Gangster_MountVernon = 15,
		Gangster_Newport = 16,
		Gangster_Winchester = 17
	}

	public enum TruckColor {
		Red		= 1,
		Yellow	= 2,
		Blue	= 3
	}

	/// <summary>
	/// Static, so it keeps its value across Application.LoadLevel into GamePlay; set from cntTruck
	/// when Go is pressed.
	/// </summary>
	public static Truck selectedTruck = Truck.Mafia_Clinton;
	void Awake()
	{
        CommonFunctions.showFullScreenAds("truckselection");
	}
	
	// Use this for initialization
	void Start ()
	{
        CommonFunctions.showBannerAds();
        
		goLoading = GameObject.Find("loading");
		achievementBox = GameObject.Find("achievement_box");
		goPopupbg = GameObject.Find("Popup/_transperantBg");
		
		tmInAppMsg = goInAppPopup.transform.FindChild("msg").GetComponent<TextMesh>();
		tmInAppTitle = goInAppPopup.transform.FindChild("title").GetComponent<TextMesh>();
		
		//------ Sounds stuffs
		arrSounds = new AudioSource[(int)sounds.length];
		// The clips come from the audio components of named scene objects.
		arrSounds[(int)sounds.buttonclick] = GameObject.Find("sounds/buttonclick").audio;
		arrSounds[(int)sounds.truckfall] = GameObject.Find("sounds/truckfall").audio;
		
		// register events
		foreach(ObserverCollider _collider in allColliders)
		{
			// Both handlers branch on the touched object's name, so one pair serves every button.
			_collider.TouchDown += new ObserverColliderTouchEventHandler(this.processButtonsDown);
			_collider.TouchUp += new ObserverColliderTouchEventHandler(this.processButtonsUp);
		}
		//----
		
		//-------- disable trucks
		for(i=0;i<trTrucks.Length;i++)
		{
			trTrucks[i] = GameObject.Find("TruckSelection/Cylinder").transform.GetChild(i);
			// All trucks start hidden so that only the current one is ever visible.
			trTrucks[i].gameObject.SetActiveRecursively(false);
		}
		// Levels not listed here leave cntTruck at its default of 0.
		switch(MainMenuUI.gamelevel)
		{
			case MainMenuUI.GameLevel.Level1_Mafia:
				cntTruck = (int)TruckSelection.Truck.Mafia_Clinton;
				break;
			case MainMenuUI.GameLevel.Level2_Mobster:
				cntTruck = (int)TruckSelection.Truck.Mobster_Firview;
				break;
			case MainMenuUI.GameLevel.Level3_Bandit:
				cntTruck =(int)TruckSelection.Truck.Bandit_Jackson;
				break;
			case MainMenuUI.GameLevel.Level4_Robber:
				cntTruck = (int)TruckSelection.Truck.robber_Centerville;
				break;
		}
		// The truck drops to y -18 over 0.1 s; when the move ends, done plays the effect and the
		// fall sound.
		trTrucks[cntTruck].gameObject.SetActiveRecursively(true);

		iTween.MoveTo(
						trTrucks[cntTruck].gameObject,
						iTween.Hash("y",-18, "time",0.1f, "easetype",iTween.EaseType.linear,
									"oncomplete", "done", "oncompletetarget", gameObject)
					);
		//----

		goLocked = GameObject.Find("Locked_Sphere");
		
		//-------- get truck info from dictionary
		playerTruckData = new string[8];
		// Must run after cntTruck is set, since every key it reads is built from it.
		setPlayerTruckData();
		
		// playerTruckData holds name, resistance, locked flag, weapon1, weapon2, ammo1, ammo2 and
		// unlock value at indexes 0 to 7.
		tmTruckName.text = playerTruckData[0];
		tmResistance.text = "Resistance: " + playerTruckData[1];
		tmWeapon1.text = playerTruckData[3];
		// The data uses the text null for a truck without a second weapon; that case is shown
		// blank.
		if(playerTruckData[4] == "null")
		{
			tmWeapon2.text = string.Empty;
		}else
		{
			tmWeapon2.text = playerTruckData[4];
		}
		tmAmmos1.text = "Ammo\n" + playerTruckData[5];
		if(playerTruckData[6] == "null")
		{
			tmAmmos2.text = string.Empty;
		}else
		{
			tmAmmos2.text = "Ammo\n" + playerTruckData[6];
		}
        
		// A yes flag means locked: the sphere and the price are shown, and the price is kept for
		// doneOk.
		if(playerTruckData[2] == "yes")
		{
			goLocked.SetActiveRecursively(true);
			tmUnlockValue.text = playerTruckData[7];
			purchaseTruckUnlockedValue = int.Parse(playerTruckData[7]);
		}else
		{
			goLocked.SetActiveRecursively(false);
		}
        
		//-------- total cash available
		totalCashValue = MainMenuUI.InitialCashValue;
		tmTotalCash.text = totalCashValue.ToString();
		//----
		
		camGUI = GameObject.Find("camGUI").camera;
		
		//-------- manage disabled next/previous btn
		trPreviousbtn.renderer.material.SetColor("_TintColor", disableColor);
		// The first truck of a level is at the low end, so Previous starts dimmed.
		trPreviousbtn.GetChild(0).renderer.material = matGlowOn;
		//----
		
		//-------- text position change according to aspect ratio and device
		Debug.Log(Mathf.Round(camGUI.aspect*100)/100);
		// The aspect is rounded to two places before comparing: 4:3 gives 1.33 and takes the first
		// layout, 16:10 gives 1.6 and takes the second, and 16:9 gives 1.78, matches neither and
		// keeps the scene's own positions.
		if(Mathf.Round(camGUI.aspect*100)/100 <= 1.5f)
		{
			
			tmTotalCash.transform.parent.position = new Vector3(-33.5f, 22.46f, 1f);
			tmResistance.transform.position = new Vector3(28.4f, 24.3f, 1f);
			tmWeapon1.transform.position = new Vector3(-30f,7f,1f);
			tmWeapon2.transform.position = new Vector3(30f,7f,1f);
			tmAmmos1.transform.position = new Vector3(-30f,2.5f,1f);
			tmAmmos2.transform.position = new Vector3(30f,2.5f,1f);
			trBackbtn.position = new Vector3(-30f,16f,1f);
			trGobtn.position = new Vector3(30f,16f,1f);
			trNextbtn.position = new Vector3(30f,-12f,1f);
			trPreviousbtn.position = new Vector3(-30f,-12f,1f);
		}else if(Mathf.Round(camGUI.aspect*100)/100>=1.6f && Mathf.Round(camGUI.aspect*100)/100<=1.7f)
		{
			tmTotalCash.transform.parent.position = new Vector3(-37.23f, 22.46f, 1f);
			tmResistance.transform.position = new Vector3(31.8f, 24.3f, 1f);
			tmWeapon1.transform.position = new Vector3(-32.87f,7f,1f);
			tmWeapon2.transform.position = new Vector3(32.87f,7f,1f);
			tmAmmos1.transform.position = new Vector3(-32.87f,2.5f,1f);
			tmAmmos2.transform.position = new Vector3(32.87f,2.5f,1f);
			trBackbtn.position = new Vector3(-32.87f,16f,1f);
			trGobtn.position = new Vector3(32.87f,16f,1f);
			trNextbtn.position = new Vector3(32.87f,-12f,1f);
			trPreviousbtn.position = new Vector3(-32.87f,-12f,1f);
		}
		//----
		
		if(!PlayerPrefs.HasKey("StartMessageTruck"))
		{
			// Everything but the popup buttons is blocked while the message is up;
			// btnOkStartMessage unblocks them and saves the key, so the message appears only once.
			DisableCollider();
			goPopupbg.renderer.enabled = true;
			iTween.MoveTo(goStartMessagePopup,
							iTween.Hash("y",13f, "time",1f, "islocal",true, "easetype", iTween.EaseType.spring));			
		}
		
		// Kept so that TapToUnlock can move Ok and show or hide Cancel.
		trbtnOk = goInAppPopup.transform.FindChild("btnOk").transform;
		trbtnCancel = goInAppPopup.transform.FindChild("btnCancel").transform;
	}
	
	// callback for truck selection animation
	void done()
	{
		// Called by iTween when a truck finishes its drop.
		Instantiate(Resources.Load("Prefabs/Effects/cylinder/TruckChangeEffect"), new Vector3(0f,-18f,70f), Quaternion.identity);
		arrSounds[(int)sounds.truckfall].Play();		
	}
	
	/// <summary>
	/// Runs after the Ok slide-out ends. The popup is parked at x -100 for the next TapToUnlock.
	/// With isEnoughCash set by TapToUnlock and cash above zero, the price is deducted: 5000 cash
	/// and a 3000 price leave 2000, add 3000 to totalexpense and one to trucksunlocked, and save
	/// totalcash. Otherwise Ok only closes the popup.
	/// </summary>
	void doneOk()
	{
		EnableCollider();
		goPopupbg.renderer.enabled = false;
		
		Vector3 v3Temp = goInAppPopup.transform.position;
		v3Temp.x = -100;
		goInAppPopup.transform.position = v3Temp;
            
        if(isEnoughCash && totalCashValue > 0 )
        {
            totalCashValue -= purchaseTruckUnlockedValue;
            
            PlayerPrefs.SetInt("totalexpense",PlayerPrefs.GetInt("totalexpense") + purchaseTruckUnlockedValue);
            // The truck is marked unlocked both in the game dictionary and in the cached flag, so
            // Go works at once without a reload.
            CommonFunctions.changeGameDictionary("playertruck_" + cntTruck + "locked", "no");
    		playerTruckData[2] = "no";

    		PlayerPrefs.SetInt("trucksunlocked",PlayerPrefs.GetInt("trucksunlocked") + 1);
    		tmTotalCash.text = totalCashValue.ToString();
            PlayerPrefs.SetInt("totalcash",totalCashValue);
    		
    		// remaining amount earn
    		strWeapon1 = CommonFunctions.getGameDictionaryData("playertruck_" + cntTruck + "weapon1").Substring(2, 2);
            ammo1 = int.Parse(CommonFunctions.getGameDictionaryData("playertruck_" + cntTruck + "ammos1"));
            // If bullets is already saved, ammo1 is added only for MG, TG or SG; if it is not,
            // bullets is set to ammo1 whatever the weapon.
            if(PlayerPrefs.HasKey("bullets"))
            {
                totalbullets = PlayerPrefs.GetInt("bullets");
                switch(strWeapon1)
                {
                    case "MG":
                    case "TG":
                    case "SG":
                    totalbullets += ammo1;
                    PlayerPrefs.SetInt("bullets", totalbullets);                        
                    break;
                }
                
            }else
            {
                PlayerPrefs.SetInt("bullets", ammo1);
            }
            
            // A null second weapon adds no ammo; otherwise ammo2 goes to grenades, rockets or
            // missiles by its GL, RL or ML code, starting the count when the key is absent.
            if(CommonFunctions.getGameDictionaryData("playertruck_" + cntTruck + "weapon2") == "null")
            {
                strWeapon2 = CommonFunctions.getGameDictionaryData("playertruck_" + cntTruck + "weapon2");
            }else
            {		
                strWeapon2 = CommonFunctions.getGameDictionaryData("playertruck_" + cntTruck + "weapon2").Substring(2, 2);
                ammo2 = int.Parse(CommonFunctions.getGameDictionaryData("playertruck_" + cntTruck + "ammos2"));
                
                switch(strWeapon2)
                {
                    case "GL":
                        if(PlayerPrefs.HasKey("grenades"))
                        {
                            totalgrenades = PlayerPrefs.GetInt("grenades");
                            totalgrenades += ammo2;
                            PlayerPrefs.SetInt("grenades",totalgrenades);
                        }else
                        {
                            PlayerPrefs.SetInt("grenades", ammo2);
                        }
                        break;
                    case "RL":
                        if(PlayerPrefs.HasKey("rockets"))
                        {
                            totalrockets = PlayerPrefs.GetInt("rockets");
                            totalrockets += ammo2;
                            PlayerPrefs.SetInt("rockets",totalrockets);
                        }else
                        {
                            PlayerPrefs.SetInt("rockets", ammo2);
                        }
                        break;
                    case "ML":
                        if(PlayerPrefs.HasKey("missiles"))
                        {
                            totalmissiles = PlayerPrefs.GetInt("missiles");
                            totalmissiles += ammo2;
                            PlayerPrefs.SetInt("missiles",totalmissiles);
                        }else
                        {
                            PlayerPrefs.SetInt("missiles", ammo2);
                        }
                        break;
                }

            }
            
            // locked icon sphere disappear
            goLocked.SetActiveRecursively(false);				
        }
	}
	
	void doneCancel()
	{
		// Parks the popup at x -100 as doneOk does, with no purchase.
		goPopupbg.renderer.enabled = false;
		
		Vector3 v3Temp = goInAppPopup.transform.position;
		v3Temp.x = -100;
		goInAppPopup.transform.position = v3Temp;
		EnableCollider();
	}
	
	/// <summary>
	/// Popup buttons are skipped by name so they stay touchable while the rest of the screen is
	/// blocked.
	/// </summary>
	void DisableCollider()
	{
		foreach(ObserverCollider _collider in allColliders)
		{
			if(_collider.name == "btnOk" || _collider.name == "btnCancel" || _collider.name == "btnOkStartMessage") continue; 
			_collider.transform.collider.enabled = false;
		}
	}
	
	/// <summary>
	/// Skips the same popup buttons, leaving their collider state as it was.
	/// </summary>
	void EnableCollider()
	{
		foreach(ObserverCollider _collider in allColliders)
		{
			if(_collider.name == "btnOk" || _collider.name == "btnCancel" || _collider.name == "btnOkStartMessage") continue; 
			_collider.transform.collider.enabled = true;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
        
	}
	
	// touch down event
	public void processButtonsDown(ObserverTouch source)
	{
		var strName = source.TouchCollider.name;
		// Buttons tagged tagBtnColorChange darken their first child on press; processButtonsUp
		// sets it back to white.
		if(source.TouchCollider.tag == "tagBtnColorChange")
		{
			source.TouchCollider.transform.GetChild(0).renderer.material = matBtnBlack;
		}
		
		switch(strName)
		{
			case "btnBack":case "btnNext": case "btnPrev":
				source.TouchCollider.renderer.material = matGlowOn;
				break;
				
			case "btnGo":
				// Go's visible glow lives on its parent, not on the collider.
				source.TouchCollider.transform.parent.renderer.material = matGlowOn;
				break;	
		}
	}
	
	// touch up event
	public void processButtonsUp(ObserverTouch source)
	{
		var strName = source.TouchCollider.name;
		var strParentName = source.TouchCollider.transform.parent.name;
		
		if(source.TouchCollider.tag == "tagBtnColorChange")
		{
			source.TouchCollider.transform.GetChild(0).renderer.material = matBtnWhite;
		}
		
		if(strName.Equals("btnOk"))
		{
			arrSounds[(int)sounds.buttonclick].Play();
			// Ok and Cancel slide the popup to x 100; the purchase or the close happens in doneOk
			// or doneCancel once the move ends.
			iTween.MoveTo(goInAppPopup,
						iTween.Hash("x",100f, "time",0.3f, "easetype", iTween.EaseType.linear,
									 "oncomplete","doneOk", "oncompletetarget", gameObject)
						);	
		}else if(strName.Equals("btnCancel"))
		{
			arrSounds[(int)sounds.buttonclick].Play();
			iTween.MoveTo(goInAppPopup,
						iTween.Hash("x",100f, "time",0.3f, "islocal", true, "easetype", iTween.EaseType.linear,
									 "oncomplete","doneCancel", "oncompletetarget", gameObject)
						);
		}else if (strName.Equals("btnOkStartMessage"))
		{
			arrSounds[(int)sounds.buttonclick].Play();
			iTween.MoveTo(goStartMessagePopup,
						iTween.Hash("y",100, "time",1f, "easetype", iTween.EaseType.spring));
			goPopupbg.renderer.enabled = false;
			PlayerPrefs.SetInt("StartMessageTruck",1);
			EnableCollider();
		}
		
		// Popup buttons stop here, so the truck info is not refreshed under an open popup.
		if(source.TouchCollider.name.Equals("btnOk") || source.TouchCollider.name.Equals("btnCancel")) return;
		
		switch(strName)
		{
			// next button functionality
			case "btnNext":
				// At the last truck of the level Next does nothing, and the info refresh is
				// skipped too.
				if(levelTruckNo == 3) return;
				
				arrSounds[(int)sounds.buttonclick].Play();
				source.TouchCollider.renderer.material = matGlowOff;
				if(levelTruckNo >=0 && levelTruckNo<3)
				{
					// The leaving truck is reset to y 35 before it is hidden, so it drops in from
					// above the next time it is shown.
					trTrucks[cntTruck].position = new Vector3(0f,35f,70f);
					trTrucks[cntTruck].gameObject.SetActiveRecursively(false);
					// Both counters move together: from the level 2 start (cntTruck 3,
					// levelTruckNo 1), two Next presses give cntTruck 5 and levelTruckNo 3, which
					// dims Next.
					cntTruck++;
					levelTruckNo++;
					trTrucks[cntTruck].gameObject.SetActiveRecursively(true);
					iTween.MoveTo(
						trTrucks[cntTruck].gameObject,
						iTween.Hash("y",-18, "time",0.25f, "easetype",iTween.EaseType.linear,
									"oncomplete", "done", "oncompletetarget", gameObject)
					);
					
					// set next/previous color according to index
					trPreviousbtn.renderer.material.SetColor("_TintColor", normalColor);
					trPreviousbtn.GetChild(0).renderer.material = matGlowOff; 
					if(levelTruckNo == 3)
					{
						trNextbtn.renderer.material.SetColor("_TintColor", disableColor);
						trNextbtn.GetChild(0).renderer.material = matGlowOn;
					}
				}
				break;
			
			// Previous button functionality
			case "btnPrev":
				// At the first truck Previous does nothing.
				if(levelTruckNo == 1) return;
				
				arrSounds[(int)sounds.buttonclick].Play();
				source.TouchCollider.renderer.material = matGlowOff;
				trNextbtn.renderer.material.SetColor("_TintColor", normalColor);
				if(levelTruckNo >1)
				{
					trTrucks[cntTruck].position = new Vector3(0f,35f,70f);
					trTrucks[cntTruck].gameObject.SetActiveRecursively(false);
					cntTruck--;
					levelTruckNo--;
					trTrucks[cntTruck].gameObject.SetActiveRecursively(true);
					iTween.MoveTo(
						trTrucks[cntTruck].gameObject,
						iTween.Hash("y",-18, "time",0.25f, "easetype",iTween.EaseType.linear,
									"oncomplete", "done", "oncompletetarget", gameObject)
					);
					
					// set next/previous color according to index
					trNextbtn.renderer.material.SetColor("_TintColor", normalColor);
					trNextbtn.GetChild(0).renderer.material = matGlowOff;
					if(levelTruckNo == 1)
					{
						trPreviousbtn.renderer.material.SetColor("_TintColor", disableColor);
						trPreviousbtn.GetChild(0).renderer.material = matGlowOn;
					}
				}
				break;
				
			// back button functionality
			case "btnBack":
				source.TouchCollider.renderer.material = matGlowOff;
				arrSounds[(int)sounds.buttonclick].Play();
                
				// The music object is destroyed before leaving, here and on Go.
				Destroy(GameObject.Find("bgmusic"));			
				StartCoroutine(gotoScene("MainMenu"));
				break;
				
			// go button functionality
			case "btnGo":
				source.TouchCollider.transform.parent.renderer.material = matGlowOff;
				arrSounds[(int)sounds.buttonclick].Play();
				// A locked truck stops here: no scene change and no info refresh.
				if(playerTruckData[2] == "yes") return; // locked
                
			    Destroy(GameObject.Find("bgmusic"));
                // The Truck value equals cntTruck because trTrucks and the enum share one order.
                selectedTruck = (Truck)cntTruck;			
				StartCoroutine(gotoScene("GamePlay"));
				break;
			
			// tap to unlock
			case "TapToUnlock":
				arrSounds[(int)sounds.buttonclick].Play();
				
				// popup btn position setting
				Vector3 v3Pos = trbtnOk.localPosition;
				// Ok sits at x 0.2 beside Cancel; when cash is short it moves to 0 and Cancel is
				// hidden.
				v3Pos.x = 0.2f;
				trbtnOk.localPosition = v3Pos;
				trbtnCancel.gameObject.SetActiveRecursively(true);
				goPopupbg.renderer.enabled = true;
				iTween.MoveTo(goInAppPopup,
							iTween.Hash("x",0f, "time",0.3f, "islocal",false, "easetype", iTween.EaseType.linear)
							);
				
				tmInAppTitle.text = playerTruckData[0];
				// Enough cash means at least the price, so 3000 cash buys a 3000 truck.
				if(totalCashValue >= int.Parse(playerTruckData[7]))
				{
					isEnoughCash = true;
					tmInAppMsg.text = " You are going to purchase\n\n " + playerTruckData[0]
									+ "\n\n with " + playerTruckData[7] + " cash";
				}else
				{
					tmInAppMsg.text = "Ooops!!!\n\nYou don't have\n\nenough cash";
					v3Pos.x = 0;
					trbtnOk.localPosition = v3Pos;
					trbtnCancel.gameObject.SetActiveRecursively(false);
					isEnoughCash = false;
				}
				
				// Blocks the screen until Ok or Cancel runs EnableCollider from its callback.
				DisableCollider();
				break;
				
		}
		
		
		// -------- Truck infos change
		setPlayerTruckData();
		// Reloaded after every other touch so the texts follow cntTruck and any change in lock
		// state.
		tmTruckName.text = playerTruckData[0];
		tmResistance.text = "Resistance: " + playerTruckData[1];
		tmWeapon1.text = playerTruckData[3];
		if(playerTruckData[4] == "null")
		{
			tmWeapon2.text = string.Empty;
		}else
		{
			tmWeapon2.text = playerTruckData[4];	
		}
		tmAmmos1.text = "Ammo\n" + playerTruckData[5];
		if(playerTruckData[6] == "null")
		{
			tmAmmos2.text = string.Empty;
		}else
		{
			tmAmmos2.text = "Ammo\n" + playerTruckData[6];
		}
		if(playerTruckData[2] == "yes")
		{
			goLocked.SetActiveRecursively(true);
			tmUnlockValue.text = playerTruckData[7];
			purchaseTruckUnlockedValue = int.Parse(playerTruckData[7]);
		}else
		{
			goLocked.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Reads the eight fields for cntTruck from the game dictionary, except the locked flag, which
	/// a saved PlayerPrefs string overrides.
	/// </summary>
	void setPlayerTruckData()
	{
		playerTruckData[0] = CommonFunctions.getGameDictionaryData("playertruck_" + cntTruck + "name");
		playerTruckData[1] = CommonFunctions.getGameDictionaryData("playertruck_" + cntTruck + "resistance");
		if(PlayerPrefs.HasKey("playertruck_" + cntTruck + "locked"))
		{
			playerTruckData[2] = PlayerPrefs.GetString("playertruck_" + cntTruck + "locked");
		}else
		{
			playerTruckData[2] = CommonFunctions.getGameDictionaryData("playertruck_" + cntTruck + "locked");
		}
		playerTruckData[3] = CommonFunctions.getGameDictionaryData("playertruck_" + cntTruck + "weapon1");
		playerTruckData[4] = CommonFunctions.getGameDictionaryData("playertruck_" + cntTruck + "weapon2");
		playerTruckData[5] = CommonFunctions.getGameDictionaryData("playertruck_" + cntTruck + "ammos1");
		playerTruckData[6] = CommonFunctions.getGameDictionaryData("playertruck_" + cntTruck + "ammos2");
		playerTruckData[7] = CommonFunctions.getGameDictionaryData("playertruck_" + cntTruck + "unlockvalue");
	}
	
	// scene changer
	private IEnumerator gotoScene(string scenename)
	{
		// After a 0.1 s pause the loading object is shown, then the named scene loads.
		arrSounds[(int)sounds.buttonclick].Play();
		yield return new WaitForSeconds(0.1f);
		
		CommonFunctions.ShowLoading(goLoading, null);

		// load an actual scene
		Application.LoadLevel(scenename);
	}
}
