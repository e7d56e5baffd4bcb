/*
 * Runs the endless road for a run. It keeps a set of road patches leapfrogging past the camera,
 * and on timers it spawns obstacles, enemies, cash, power items and ammo pickups at the camera's z
 * minus a fixed distance. Start builds pools from the children of scene containers, picks enemy
 * and obstacle sets from MainMenuUI.gamelevel and ammo prefab names from
 * TruckSelection.selectedTruck, then schedules the spawners with InvokeRepeating. Each spawner
 * first checks carscript's static pause and game-over flags. Update stops spawning on game over,
 * arms the bridge trigger by run distance and recycles track patches. Other scripts take shared
 * pools such as smallExpPool from this component.
 */
using UnityEngine;
using System;
using System.Xml.XPath;
using System.Xml.Serialization;


public class createtrack : MonoBehaviour {

/// <summary>
/// The next recycled patch is placed at z = -Addroad, and Addroad then grows by 520. The first
/// recycle goes to -1560, the next to -2080, and so on.
/// </summary>
private int Addroad = 1560;
/// <summary>
/// The spawn offsets below are subtracted from the camera's z, so each kind of item appears that
/// many units beyond the camera on the negative z side.
/// </summary>
private int AddEnvObjectDist = 100;
private int AddObstaclesDist = 800;
private int AddPointsCollectDist =510;
private int AddPowerCollectDist=710;
private int AddWeaponsCollectDist=1500;
private string[] weaponsCollectibles;
public GameObject[] trackPatch;
/// <summary>
/// Counts the obstacles spawned since the last enemy. AddObstacles resets it to 0 after every third
/// call.
/// </summary>
private int countObstacles= 0;
private int addTrafficVehicleInterval;
private int trafficVehicleLoopMin;
private int trafficVehicleLoopMax;
private int addCollectibleInterval;
private int nextCar=0;
private int countTrafficCars=0;
private int distBetCarMin;
private int distBetCarMax;
private float roadBoundary;
private float trackYPos=0f;

private System.Random rnd = new System.Random();
private int noOfRoadPatch=3;

/// <summary>
/// These are statics, so they outlive a scene reload. Start resets them to 0 for each run.
/// </summary>
public static int cntRaodPatch=0;
public static int cntEnvObjects=0;

public static int totalTrafficVehicles=0;
/// <summary>
/// Ammo pickups are spawned only when the weapon's bulletsLeft drops below these thresholds: 30 for
/// primary and 10 for secondary.
/// </summary>
private int addAmmoCollectiblePrimaryAfter=30;
private int addAmmoCollectibleSecondaryAfter=10;
private int lowDiffDist;
private int midDiffDist;
private int highDiffDist;
/// <summary>
/// cntDist is the next runDistance mark that arms the bridge trigger. Each time it is reached it
/// moves on by changeDist, giving marks at 5000, 10000, 15000 and so on.
/// </summary>
private int changeDist=5000;
private int cntDist=5000;
/// <summary>
/// Set when the bridge trigger is armed. It is cleared only after ChangeRoadEnv.statucChangeEnv
/// drops to 0, so each mark arms the trigger once.
/// </summary>
private bool changeEnvFlag=false;
private GameObject Weapon_Primary;
private GameObject Weapon_Secondary;
private string strData=string.Empty;
protected GameObjectPool cashPool;
protected GameObjectPool enemiesPool;
protected GameObjectPool obstPool;
protected GameObjectPool powerItemsPool;
public GameObjectPool bulletPool;
public GameObjectPool smallExpPool;
public GameObjectPool shellPool;
public GameObjectPool grenadesPool;
public GameObjectPool missilesPool;
public GameObjectPool rocketsPool;
private GameObject[] arrCashItems;
private GameObject[] arrPowerItems;
public GameObject[] arrEnemies;
public GameObject[] arrObstacles;
public GameObject[] arrEnemiesLevel2;
public GameObject[] arrObstaclesLevel2;
public GameObject[] arrEnemiesLevel3;
public GameObject[] arrObstaclesLevel3;
public GameObject[] arrEnemiesLevel4;
private GameObject[] arrBullets;
private GameObject[] arrGrenades;
private GameObject[] arrMissiles;
private GameObject[] arrRockets;
private GameObject[] arrSmallExp;
private GameObject[] arrShell;

private Difficulty currDifficulty;
private int trackCount=0;
public static string planePosition=null;
/// <summary>
/// Reset in Awake and checked by AddObstacles. Setting it from outside pauses obstacle and enemy
/// spawning without stopping the timer.
/// </summary>
public static bool blnStopEnemy=false;

enum Difficulty
{
    low,
    mid,
    high
};

void Awake()
{
    blnStopEnemy=false;
}

/// <summary>
/// Returns the direct children of objMain in hierarchy order. Grandchildren are not included. An
/// object with no children gives an empty array.
/// </summary>
private GameObject[] getChilds(GameObject objMain)
{
    GameObject[] arrObj=new GameObject[objMain.transform.childCount];
    for (int i=0;i<objMain.transform.childCount;i++)
    {
        arrObj[i]=objMain.transform.GetChild(i).gameObject;
    }
    return(arrObj);
}

/// <summary>
/// Every container looked up here by name must exist in the scene, since getChilds reads its
/// transform. The pools are created before the InvokeRepeating calls at the end, because those
/// callbacks spawn from them.
/// </summary>
void Start () {
    arrCashItems=getChilds(GameObject.Find("_cashCollectibles"));
    arrPowerItems=getChilds(GameObject.Find("_powerItems"));
    arrBullets=getChilds(GameObject.Find("_bullets"));
    arrGrenades=getChilds(GameObject.Find("_grenades"));
    arrRockets=getChilds(GameObject.Find("_rockets"));
    arrMissiles=getChilds(GameObject.Find("_missiles"));
    arrSmallExp=getChilds(GameObject.Find("_explosions"));
    arrShell=getChilds(GameObject.Find("_bulletShell"));
    
    cashPool = new GameObjectPool(arrCashItems,true);
    bulletPool = new GameObjectPool(arrBullets,true);
    powerItemsPool = new GameObjectPool(arrPowerItems,true);
    smallExpPool = new GameObjectPool(arrSmallExp,true);
    shellPool = new GameObjectPool(arrShell,true);
    grenadesPool = new GameObjectPool(arrGrenades,true);
    rocketsPool = new GameObjectPool(arrRockets,true);
    missilesPool = new GameObjectPool(arrMissiles,true);
    
    // Only the enemy and obstacle pools depend on the level. A level not listed here leaves both
    // pools unassigned.
    switch (MainMenuUI.gamelevel)
    {
        case MainMenuUI.GameLevel.Level1_Mafia:
            enemiesPool = new GameObjectPool(arrEnemies,true);
            obstPool = new GameObjectPool(arrObstacles,true);
            break;
        case MainMenuUI.GameLevel.Level2_Mobster:
            enemiesPool = new GameObjectPool(arrEnemiesLevel2,true);
            obstPool = new GameObjectPool(arrObstaclesLevel2,true);
            break;
        case MainMenuUI.GameLevel.Level3_Bandit:
            enemiesPool = new GameObjectPool(arrEnemiesLevel3,true);
            obstPool = new GameObjectPool(arrObstaclesLevel3,true);
            break;
        case MainMenuUI.GameLevel.Level4_Robber:
            enemiesPool = new GameObjectPool(arrEnemiesLevel4,true);
            obstPool = new GameObjectPool(arrObstaclesLevel3,true);
            break;
    }

    currDifficulty=Difficulty.low;
    
    // Found by hierarchy path under the playertruck object. The ammo spawners later read
    // bulletsLeft from their MachineGun components.
    Weapon_Primary=GameObject.Find("playertruck/Weapon_Primary");
    Weapon_Secondary=GameObject.Find("playertruck/Weapon_Secondary");
    cntRaodPatch=0;
    cntEnvObjects=0;
    totalTrafficVehicles=0;

    // Entry 0 names the primary ammo prefab and entry 1 the secondary one. Both are loaded from
    // Resources under prefabs/power/. Trucks 0 to 3 get only a primary entry.
    switch((int)TruckSelection.selectedTruck)
    {
        case 0:
            weaponsCollectibles=new string[]{ "ammo_bullet_MG" };
            break;
        case 1:
            weaponsCollectibles=new string[]{ "ammo_bullet_TG" };
            break;
        case 2:
            weaponsCollectibles=new string[]{ "ammo_bullet_SG" };
            break;
        case 3:
            weaponsCollectibles=new string[]{ "ammo_bullet_TG" };
            break;
        case 4:
            weaponsCollectibles=new string[]{ "ammo_bullet_MG","ammo_grenade" };
            break;
        case 5:
            weaponsCollectibles=new string[]{ "ammo_bullet_MG","ammo_rocket"};
            break;
        case 6:
            weaponsCollectibles=new string[]{ "ammo_bullet_TG","ammo_grenade"};
            break;
        case 7:
            weaponsCollectibles=new string[]{ "ammo_bullet_TG","ammo_rocket"};
            break;
        case 8:
            weaponsCollectibles=new string[]{ "ammo_bullet_SG","ammo_grenade"};
            break;
        case 9:
            weaponsCollectibles=new string[]{ "ammo_bullet_TG","ammo_missile"};
            break;
        case 10:
            weaponsCollectibles=new string[]{ "ammo_bullet_SG","ammo_rocket"};
            break;
        case 11:
            weaponsCollectibles=new string[]{ "ammo_bullet_SG","ammo_missile"};
            break;
    }
    // Pickups get a random x in [-6.5, 6.5]. Obstacles and enemies always spawn at x = 0.
    roadBoundary=6.5f;
    
    // Each timer waits as long as its repeat interval before the first call. For example,
    // obstacles come at 5, 10, 15 seconds, and cash every 2 seconds from the 2-second mark.
    InvokeRepeating("AddObstacles",5,5);
    InvokeRepeating("AddPowerCollectibles",20,20);
    InvokeRepeating("AddPointsCollectibles",2,2);
    InvokeRepeating("AddWeaponsCollectiblePrimary",17,17);
    InvokeRepeating("AddWeaponsCollectibleSecondary",25,25);
}

/// <summary>
/// Replaces the obstacle timer with one that fires immediately and then repeats every 5, 3.5 or 2.5
/// seconds. An unknown string leaves the current timer unchanged.
/// </summary>
private void setDifficulty(string difficulty)
{
    switch (difficulty)
    {
        case "low":
            Debug.Log("low difficulty start");
            CancelInvoke("AddObstacles");
            InvokeRepeating("AddObstacles",0,5f);
            break;
        case "mid":
            Debug.Log("mid difficulty start");
            CancelInvoke("AddObstacles");
            InvokeRepeating("AddObstacles",0,3.5f);
            break;
        case "high":
            Debug.Log("high difficulty start");
            CancelInvoke("AddObstacles");
            InvokeRepeating("AddObstacles",0,2.5f);
            break;
    }
}

/// <summary>
/// The level passed in is not the level applied. "low" sets the high rate, "mid" sets the low rate
/// and "high" sets the mid rate. Each case also drops a marker prefab ahead of the camera at the
/// matching distance field.
/// </summary>
private void ChangeDifficulty(string difficulty)
{
    switch (difficulty)
    {
        case "low":
            setDifficulty("high");
            Instantiate(Resources.Load("prefabs/obstacles/lowdiff"),new Vector3(0,0,Camera.mainCamera.transform.position.z-highDiffDist),Quaternion.identity);
            break;
        case "mid":
            setDifficulty("low");
            Instantiate(Resources.Load("prefabs/obstacles/middiff"),new Vector3(0,0,Camera.mainCamera.transform.position.z-lowDiffDist),Quaternion.identity);
            break;
        case "high":
            setDifficulty("mid");
            Instantiate(Resources.Load("prefabs/obstacles/highdiff"),new Vector3(0,0,Camera.mainCamera.transform.position.z-midDiffDist),Quaternion.identity);
            break;
    }
}

/// <summary>
/// Ends early on game over and during the starting scenario, so neither the bridge arming nor the
/// patch recycling runs then.
/// </summary>
void Update () {
 
    if (carscript.isGameOver )
    {
        CancelInvoke("AddObstacles");
        CancelInvoke("AddPowerCollectibles");
        CancelInvoke("AddPointsCollectibles");
        CancelInvoke("AddWeaponsCollectibles");
        return;
    }
    if(carscript.isStartingScenario)
    { return; }
    // Every changeDist of the run arms the bridge trigger again; once the truck has left it, the next one can arm.
    if(ChangeRoadEnv.statucChangeEnv==0)
    { ChangeRoadEnv.statucChangeEnv=1; changeEnvFlag=false; }
    // For example, once runDistance reaches 5000 the collider on the object tagged tagBridgeStart
    // is enabled and cntDist becomes 10000.
    if(!changeEnvFlag && carscript.runDistance>=cntDist)
    { changeEnvFlag=true; cntDist+=changeDist; GameObject.FindWithTag("tagBridgeStart").collider.enabled=true; }
    // Recycles one patch at a time, in array order. When trackCount reaches the array length it
    // wraps to 0, and that wrap takes a frame with no recycling.
    if (trackCount < trackPatch.Length)
    {
        // A patch counts as passed once its z is at least 300 beyond the camera's z. It is then
        // moved to the far end of the road at -Addroad.
        if (trackPatch[trackCount].transform.position.z >= Camera.mainCamera.transform.position.z + 300 )
        {
            trackPatch[trackCount].transform.position = new Vector3(0,trackYPos, -Addroad);
            trackCount++;
            Addroad+=520;
            noOfRoadPatch++;
        }

    }
    else
    {
        trackCount=0;
    }
}

void OnGUI1()
{
    GUI.Box(new Rect(0, 0, 150, 100), strData);
}

private void setLevelDefaults(string level)
{
    trafficVehicleLoopMin=int.Parse(CommonFunctions.getGameDictionaryData(level+"_trafficecarloopmin"));
    trafficVehicleLoopMax=int.Parse(CommonFunctions.getGameDictionaryData(level+"_trafficecarloopmax"));
}

private void AddEnemy()
{
    if(carscript.blnPause || carscript.isGameOver)
    { return; }
    // Uses the same offset as obstacles, so an enemy takes an obstacle's slot in the spawn
    // sequence.
    enemiesPool.SpawnRandom(new Vector3(0, 0,Camera.mainCamera.transform.position.z-AddObstaclesDist), Quaternion.identity);
}

GameObject goPower;

private void AddPowerCollectibles()
{
    if(carscript.blnPause || carscript.isGameOver)
    { return; }
    // Power items are held back while any of the jumbo, storm or hollow effects is running.
    if(carscript.jumbostatus!= carscript.JumboStatus.running && carscript.stromstatus!= carscript.StromStatus.running && carscript.hollowstatus!= carscript.HollowStatus.running)
    {
        goPower= powerItemsPool.SpawnRandom(new Vector3(UnityEngine.Random.Range(-roadBoundary,roadBoundary), 0,Camera.mainCamera.transform.position.z-AddPowerCollectDist), Quaternion.identity);
    }
}

private void AddWeaponsCollectiblePrimary()
{
    if(carscript.blnPause || carscript.isGameOver)
    { return; }
    // Checked every 17 seconds. A primary ammo pickup appears only while the primary gun has fewer
    // than 30 bullets left.
    if(Weapon_Primary.GetComponent<MachineGun>().bulletsLeft<addAmmoCollectiblePrimaryAfter)
    {
        Instantiate( Resources.Load("prefabs/power/"+weaponsCollectibles[0]), new Vector3(UnityEngine.Random.Range(-roadBoundary,roadBoundary), 0,Camera.mainCamera.transform.position.z-AddWeaponsCollectDist), Quaternion.identity);
    }
}
private void AddWeaponsCollectibleSecondary()
{
    if(carscript.blnPause || carscript.isGameOver)
    { return; }
    // The first test skips this when no Weapon_Secondary object was found in Start.
    if(Weapon_Secondary && Weapon_Secondary.GetComponent<MachineGun>().bulletsLeft<addAmmoCollectibleSecondaryAfter)
    {
        Instantiate( Resources.Load("prefabs/power/"+weaponsCollectibles[1]), new Vector3(UnityEngine.Random.Range(-roadBoundary,roadBoundary), 0,Camera.mainCamera.transform.position.z-AddWeaponsCollectDist), Quaternion.identity);
    }
}

private void AddWeaponsCollectibles()
{
    if(carscript.blnPause || carscript.isGameOver)
    { return; }
    Instantiate( Resources.Load("prefabs/power/"+weaponsCollectibles[UnityEngine.Random.Range(0, weaponsCollectibles.Length)]), new Vector3(UnityEngine.Random.Range(-roadBoundary,roadBoundary), 0,Camera.mainCamera.transform.position.z-AddWeaponsCollectDist), Quaternion.identity);
}

private void AddPointsCollectibles()
{
    if(carscript.blnPause  || carscript.isGameOver)
    { return; }
    if(carscript.isStartingScenario)
    { return; }
    // Unlike the other spawners, this one also skips during the starting scenario. That is needed
    // because Update's early return does not stop the timers.
    cashPool.Spawn(new Vector3(UnityEngine.Random.Range(-roadBoundary,roadBoundary), 0,Camera.mainCamera.transform.position.z-AddPointsCollectDist), Quaternion.identity, true);
}

private void AddObstacles()
{
    if(carscript.blnPause || blnStopEnemy || carscript.isGameOver)
    { return; }
    // Produces a repeating pattern of two obstacles then one enemy. At the initial 5-second rate,
    // that is an enemy every 15 seconds.
    if(countObstacles==2)
    {
        AddEnemy();
        countObstacles=0;
    }
    else
    {
        obstPool.SpawnRandom(new Vector3(0, 0,Camera.mainCamera.transform.position.z-AddObstaclesDist), Quaternion.identity);
        countObstacles++;
    }
}
}
