using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using P31;
using P31.Ads;
using P31.ImageLoader;
using System.Security.Cryptography;
using System.Text;
public class CommonFunctions : MonoBehaviour {
	public static int totalPlayerTrucks=12;
	static Dictionary<string,string> AchievementDictionary=new Dictionary<string, string>(){
		{"smt.dabbler","Rgd"}, 
		{"smt.racer","Rx3"}, 
		{"smt.jogger","R88"}, 
		{"smt.bronze","R8d"}, 
		{"smt.silver","R8S"}, 
		{"smt.gold","R8z"}, 
		{"smt.account","Rxt"}, 
		{"smt.piggy","RxR"}, 
		{"smt.aggr","R8U"}, 
		{"smt.vaccum","R89"}, 
		{"smt.bags","R8Q"}, 
		{"smt.carton","R8p"}, 
		{"smt.chest","R8u"}, 
		{"smt.hollow","R8r"}, 
		{"smt.invisible","R87"}, 
		{"smt.elephant","R8c"}, 
		{"smt.heavy","R8K"}, 
		{"smt.heater","R82"}, 
		{"smt.ghost","R8M"}, 
		{"smt.clean","R8V"}, 
		{"smt.eagle","R8m"}, 
		{"smt.btf","R8o"}, 
		{"smt.prof","R8k"}, 
		{"smt.mega","R8e"}, 
		{"smt.epic","R8C"}, 
		{"smt.mobster","R8D"}, 
		{"smt.bandit","R8G"}, 
		{"smt.robber","R84"}, 
	};
	
	static Dictionary<string,string> FullScreenAdsType;
	
	static Dictionary<string,string> gameDictionary=new Dictionary<string, string>{    
		{"playertruck_0name","Mafia - Clinton"},{"playertruck_0resistance","3"},{"playertruck_0locked","no"},{"playertruck_0weapon1","MCMG001"},{"playertruck_0weapon2","null"},{"playertruck_0ammos1","100"},{"playertruck_0ammos2","null"},{"playertruck_0unlockvalue","0"},
		{"playertruck_1name","Mafia - Franklin"},{"playertruck_1resistance","3"},{"playertruck_1locked","yes"},{"playertruck_1weapon1","MFTG002"},{"playertruck_1weapon2","null"},{"playertruck_1ammos1","100"},{"playertruck_1ammos2","null"},{"playertruck_1unlockvalue","2000"},
		{"playertruck_2name","Mafia - Greenville"},{"playertruck_2resistance","3"},{"playertruck_2locked","yes"},{"playertruck_2weapon1","MGSG003"},{"playertruck_2weapon2","null"},{"playertruck_2ammos1","100"},{"playertruck_2ammos2","null"},{"playertruck_2unlockvalue","3000"},
		{"playertruck_3name","Mobster - Firview"},{"playertruck_3resistance","5"},{"playertruck_3locked","yes"},{"playertruck_3weapon1","MFTG004"},{"playertruck_3weapon2","null"},{"playertruck_3ammos1","100"},{"playertruck_3ammos2","null"},{"playertruck_3unlockvalue","4000"},
		{"playertruck_4name","Mobster - Marion"},{"playertruck_4resistance","5"},{"playertruck_4locked","yes"},{"playertruck_4weapon1","MMMG005"},{"playertruck_4weapon2","MMGL005"},{"playertruck_4ammos1","100"},{"playertruck_4ammos2","50"},{"playertruck_4unlockvalue","5000"},
		{"playertruck_5name","Mobster - Salem"},{"playertruck_5resistance","6"},{"playertruck_5locked","yes"},{"playertruck_5weapon1","MSMG006"},{"playertruck_5weapon2","MSRL006"},{"playertruck_5ammos1","100"},{"playertruck_5ammos2","30"},{"playertruck_5unlockvalue","6000"},
		{"playertruck_6name","Bandit - Jackson"},{"playertruck_6resistance","6"},{"playertruck_6locked","yes"},{"playertruck_6weapon1","BJTG007"},{"playertruck_6weapon2","BJGL007"},{"playertruck_6ammos1","100"},{"playertruck_6ammos2","50"},{"playertruck_6unlockvalue","7000"},
		{"playertruck_7name","Bandit - Lexington"},{"playertruck_7resistance","7"},{"playertruck_7locked","yes"},{"playertruck_7weapon1","BLTG008"},{"playertruck_7weapon2","BLRL008"},{"playertruck_7ammos1","100"},{"playertruck_7ammos2","30"},{"playertruck_7unlockvalue","8000"},
		{"playertruck_8name","Bandit - Milton"},{"playertruck_8resistance","7"},{"playertruck_8locked","yes"},{"playertruck_8weapon1","BMSG009"},{"playertruck_8weapon2","BMGL009"},{"playertruck_8ammos1","100"},{"playertruck_8ammos2","50"},{"playertruck_8unlockvalue","9000"},
		{"playertruck_9name","Robber - Centerville"},{"playertruck_9resistance","7"},{"playertruck_9locked","yes"},{"playertruck_9weapon1","RCTG010"},{"playertruck_9weapon2","RCML010"},{"playertruck_9ammos1","100"},{"playertruck_9ammos2","20"},{"playertruck_9unlockvalue","10000"},
		{"playertruck_10name","Robber - Hudson"},{"playertruck_10resistance","8"},{"playertruck_10locked","yes"},{"playertruck_10weapon1","RHTG011"},{"playertruck_10weapon2","RHRL011"},{"playertruck_10ammos1","100"},{"playertruck_10ammos2","30"},{"playertruck_10unlockvalue","11000"},
		{"playertruck_11name","Robber - Kingston"},{"playertruck_11resistance","10"},{"playertruck_11locked","yes"},{"playertruck_11weapon1","RKSG012"},{"playertruck_11weapon2","RKML012"},{"playertruck_11ammos1","100"},{"playertruck_11ammos2","20"},{"playertruck_11unlockvalue","12000"},
	};
	
	public static string GetAchievementID(string achievementID){
		return AchievementDictionary[achievementID];
	}
	
	public static string GetAchievementName(string achievementID){
		string returnValue=string.Empty;
		switch (achievementID){
			case "smt.dabbler":
				returnValue="Dabbler";
				break;
			case "smt.racer":
				returnValue="Racer";
				break;
			case "smt.jogger":
				returnValue="Jogger";
				break;
			case "smt.bronze":
				returnValue="Bronze Runner";
				break;
			case "smt.silver":
				returnValue="Silver Runner";
				break;
			case "smt.gold":
				returnValue="Gold Runner";
				break;
			case "smt.account":
				returnValue="Account Holder";
				break;
			case "smt.piggy":
				returnValue="Piggy Bank";
				break;
			case "smt.aggr":
				returnValue="Aggregater";
				break;
			case "smt.vaccum":
				returnValue="Cash Vacuum";
				break;
			case "smt.bags":
				returnValue="Money Bags";
				break;
			case "smt.carton":
				returnValue="Cash Carton";
				break;
			case "smt.chest":
				returnValue="Money Chest";
				break;
			case "smt.hollow":
				returnValue="Hollow Fighter";
				break;
			case "smt.invisible":
				returnValue="Invisible Attacker";
				break;
			case "smt.elephant":
				returnValue="An Elephant";
				break;
			case "smt.heavy":
				returnValue="Heavy Attacker";
				break;
			case "smt.heater":
				returnValue="Road Heater";
				break;
			case "smt.ghost":
				returnValue="Ghost Rider";
				break;
			case "smt.clean":
				returnValue="Clean Racer";
				break;
			case "smt.eagle":
				returnValue="Eagle Eye";
				break;
			case "smt.btf":
				returnValue="Born to Fight";
				break;
			case "smt.prof":
				returnValue="Pro Fighter";
				break;
			case "smt.mega":
				returnValue="Mega Fighter";
				break;
			case "smt.epic":
				returnValue="Epic Fighter";
				break;
			case "smt.mobster":
				returnValue="The Mobster";
				break;
			case "smt.bandit":
				returnValue="The Bandit";
				break;
			case "smt.robber":
				returnValue="The Robber";
				break;		
		}
		return returnValue;
	}
	
	public static void getPlayerData(){
		for(int i=0;i<totalPlayerTrucks;i++){
			if(!PlayerPrefs.HasKey("playertruck_"+i+"locked")) continue;
			gameDictionary.Remove("playertruck_"+i+"locked");
			gameDictionary.Add("playertruck_"+i+"locked",PlayerPrefs.GetString("playertruck_"+i+"locked"));
		}
	}
	
	public static int getLevelNumber(string levelName,int len){
		return int.Parse(levelName.Substring(len));//it returns substring string _ to levelName.length			
	}
	
	public static string getGameDictionaryData(string levelKey){
		return gameDictionary[levelKey];
	}
	
	public static void changeGameDictionary(string key,string val){
		gameDictionary.Remove(key);
		gameDictionary.Add(key,val);
		PlayerPrefs.SetString(key,val);
    }
	
	public static void savePlayerData(){
		for(int i=0;i<totalPlayerTrucks;i++){
			PlayerPrefs.SetString("playertruck_"+i+"locked",gameDictionary["playertruck_"+i+"locked"]);
		}
	}
	
	public static void ShowLoading(GameObject goLoading, GameObject goToHide)
	{
		goLoading.renderer.enabled= true;
		if(goToHide)
		{
			goToHide.SetActiveRecursively(false);
		}
	}
	
	public static bool CheckInternetConnection(){		
		bool netStatus=false;
		if(Application.internetReachability== NetworkReachability.ReachableViaCarrierDataNetwork || iPhoneSettings.internetReachability == iPhoneNetworkReachability.ReachableViaWiFiNetwork){	
			netStatus=true;
		}
		return netStatus;
	} 
	
	public static void initAds()
	{
		FullScreenAdsType=new Dictionary<string, string>();
		FullScreenAdsType.Add("isbannerad","yes");
		FullScreenAdsType.Add("isfullad","yes");
		FullScreenAdsType.Add("mainmenu","leadbolt");
		FullScreenAdsType.Add("truckselection","leadbolt");
		FullScreenAdsType.Add("gameover","leadbolt");
		#if UNITY_ANDROID
		if(Application.platform == RuntimePlatform.Android)
		{
			AdMobAndroid.init ("YOUR_ADMOB_PUBLISHER_ID");
			HeyzapAds.start(HeyzapAds.FLAG_NO_OPTIONS);			
		}
		#endif
	}
	
	public static void showBannerAds()
	{
		
		if(FullScreenAdsType["isbannerad"]=="yes")
		{
			AdMobAndroid.createBanner(AdMobAndroidAd.Banner, AdMobAdPlacement.BottomCenter);
		}
	}
	
    public static void HideBannerAds()
    {
        AdMobAndroid.destroyBanner();
    }
	
	public static void showFullScreenAds(string adPlace)
	{
		#if UNITY_ANDROID
		if(Application.platform == RuntimePlatform.Android)
		{
			if(FullScreenAdsType["isfullad"]=="yes")
			{
				if(FullScreenAdsType[adPlace]=="leadbolt")
				{			
					using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
					using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				
					using(AndroidJavaObject XWrapper = new AndroidJavaObject("com.unity3d.wrapper.i.IWrapper", jo)) 
					{						
						XWrapper.Call("loadLeadboltAds","LEADBOLT_SECTION_ID_1",0);		
				    }
				}
				else if(FullScreenAdsType[adPlace]=="heyzap")
				{
					HZInterstitialAd.show("default");
				}
			}
		}
		#endif
	}
	
	public static void setAdSettings(XmlNodeList nodeList)
	{
		FullScreenAdsType=new Dictionary<string, string>();
		FullScreenAdsType.Clear();
		
		foreach (XmlNode node in nodeList.Item(0))
		{
			FullScreenAdsType.Add(node.Name,node.InnerText);
		}		
	}
	
	public static void LeadBoltNotificationIcon()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
				
		using(AndroidJavaObject XWrapper = new AndroidJavaObject("com.unity3d.wrapper.x.XWrapper", jo)) 
		{  	        
			XWrapper.Call("loadLeadboltAds","LEADBOLT_SECTION_ID_2",0);
			XWrapper.Call("loadLeadboltAds","LEADBOLT_SECTION_ID_3",1);
		}
	}
	
	public static void StartAirPushAds()
	{
		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
		{
            using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity")) 
			{
				using (AndroidJavaClass cls_OpenFeintFacade = new AndroidJavaClass ("com.alnotor.trucksvsarmy.OpenFeintFacade"))
				{
					cls_OpenFeintFacade.CallStatic("StartAirPushAds");
				}
            }
        }
	}
	
}
