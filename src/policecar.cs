/*
 * Controls a destructible enemy vehicle. Player projectiles, identified by the object names that
 * playerBullet sets, wear down its resistance. Touching the truck or the storm collider destroys
 * it at once unless a protective status is active. At zero it detonates once: it spawns a pooled
 * explosion that follows it, may cut to a camera shot, and either detonates its adjacent children
 * or darkens and launches itself with spin. OnEnable records the spawn state, and disabling
 * restores it.
 */
using UnityEngine;

public class policecar : MonoBehaviour {

public int enemyResistance=3;
private int countResistance= 0;
/// <summary>
/// When the player truck hits this vehicle, this is set to 0. OnEnable does not restore it, so
/// later reuses of the same instance detonate at once.
/// </summary>
public float DetonationDelay = 0.2f;
public bool changeColorAfterCrash=true;
public float forceVolume=4000f;
private Vector3 actualPosition;
private Quaternion actualRotation;
private Color effectColor;
private Color effectSpecColor;
private Color effectEmissionColor;
private Color actualColor;
private Color actualSpecColor;
private Color actualEmissionColor;
public bool hasAdjascent=false;
public GameObject explosion;
public GameObject collisionExplosion;
public GameObject[] cameraShot;
private bool ObjectDetonated;
private GameObject enemyExp;
private GameObject objCreateTrack;
public GameObject[] weaponList;
private Camera camGUI;
private GameObjectPool smallExpPool;

void OnEnable()
{
    // Runs each time the pool reactivates the object. It refills resistance and records the
    // position, rotation and colour that ResetObject restores.
    countResistance=enemyResistance;
    actualRotation=gameObject.transform.rotation;
    actualPosition=gameObject.transform.position;
    ObjectDetonated=false;
    enemyExp=null;
    if(changeColorAfterCrash && transform.renderer)
    {
    actualColor=transform.renderer.material.GetColor("_Color");
    }
}

void OnDisable()
{
    ResetObject();
}

void Awake()
{
    objCreateTrack=GameObject.Find("scriptObject");
}

void Start()
{
    camGUI=GameObject.Find("camGUI").camera;
    smallExpPool=objCreateTrack.GetComponent<createtrack>().smallExpPool;
}

void FixedUpdate()
{
    if(enemyExp)
    {
        // Moved in FixedUpdate so the explosion stays on the body while physics launches it.
        enemyExp.transform.position = transform.position;
    }
}

void FireBullet()
{
    gameObject.SendMessage("Fire_Primary");
}

void OnTriggerEnter (Collider collision)
{
    switch(collision.gameObject.name)
    {
        case "playerbullet":
            // Damage per hit is 1 for a bullet, 3 for a grenade, 5 for a rocket and 10 for a
            // missile, applied only while resistance is above 0. For example, with resistance 3 a
            // single grenade takes it to 0. Resistance can also go below zero.
            if(countResistance>0){countResistance--;}
            break;
        case "playergrenade":
            if(countResistance>0){countResistance-=3;}
            break;
        case "playerrocket":
            if(countResistance>0){countResistance-=5;}
            break;
        case "playermissile":
            if(countResistance>0){countResistance-=10;}
            break;
        case "stormeffectcoll":
        case "playertruck":
            // While hollow is running or blinking, or storm or jumbo is blinking, contact does
            // nothing at all. The method returns before the detonation check.
            if(carscript.hollowstatus == carscript.HollowStatus.running || carscript.hollowstatus == carscript.HollowStatus.blinking || carscript.stromstatus == carscript.StromStatus.blinking || carscript.jumbostatus == carscript.JumboStatus.blinking){ return; } 
            if(collision.gameObject.name==("playertruck") && carscript.isTruckCrashed==false)
            {
                carscript.isTruckCrashed=true;
            }
                // The player loses 1 life and the enemy is set to detonate immediately.
                collision.gameObject.SendMessage("DecreasePlayerLife",1);
            if(collisionExplosion)
            {
                Instantiate(collisionExplosion,transform.position,transform.rotation);
            }
            countResistance=0;
            DetonationDelay=0f;
            break;
    }
    // ObjectDetonated stops further hits from queuing a second detonation. OnEnable clears it.
    if(countResistance <=0f && !ObjectDetonated)
    {
        Invoke( "DetonateObject",DetonationDelay);
        ObjectDetonated=true;
    }
}
 
private void DetonateObject()
{
    // Adds one to a persistent counter of enemies destroyed, stored across sessions.
    PlayerPrefs.SetInt("enemiesdestroyed",PlayerPrefs.GetInt("enemiesdestroyed")+1);
    // The collider is turned off first so projectiles and the truck stop triggering during the
    // destruction sequence.
    gameObject.collider.enabled =false;
    for (int ii = 0; ii < weaponList.Length; ii++)
    {
        weaponList[ii].GetComponent<MachineGun>().StopFiring();
    }
    // A camera shot is skipped only when the player has no lives left and the game is paused.
    if(carscript.cntPlayerLife>0 || !carscript.blnPause)
    ChangeCameraShot();
    if(explosion)
    {
        // The explosion prefab field only acts as an on/off switch. The object actually shown
        // comes from the shared pool and is raised 2 units.
        enemyExp=smallExpPool.SpawnRandom(new Vector3(transform.position.x,transform.position.y+2,transform.position.z),transform.rotation);
    }
    if(gameObject.audio)
    {
        gameObject.audio.Play(); 
    }
    if(hasAdjascent)
    {
        // Only children that have an AdjascentObject component get DetonateChild. The vehicle's
        // own body is not launched in this branch.
        for(int i=0; i < gameObject.transform.childCount;i++)
        {
            if(gameObject.transform.GetChild(i).GetComponent<AdjascentObject>())
            {
                gameObject.transform.GetChild(i).SendMessage("DetonateChild");
            }
        }
    }
    else
    {
        if(changeColorAfterCrash && transform.renderer)
        {
        effectColor = new Color(0.22f,0.22f,0.22f);
        transform.renderer.material.SetColor("_Color",effectColor);
        }
        // Removes every constraint, then pushes upward with forceVolume and enables RotateObject
        // so the wreck tumbles. ResetObject later refreezes the body.
        gameObject.rigidbody.constraints =RigidbodyConstraints.None;
        if(gameObject.animation)
        {
            gameObject.animation.enabled=false;
        }
        gameObject.rigidbody.AddForce(Vector3.up * forceVolume);
        transform.GetComponent<RotateObject>().enabled=true;
    }
}

int cameraNo;

private void ChangeCameraShot()
{
    // Random.Range with int arguments excludes the upper bound, so val is 0 or 1. This gives a 50%
    // chance of a shot when any cameras are set.
    int val=Random.Range(0,2);
    if(val==0 && cameraShot.Length>0)
    {
        cameraNo=Random.Range(0,cameraShot.Length);
        cameraShot[cameraNo].camera.enabled=true;
        // After 1.2 seconds every shot camera is turned off, not just the chosen one.
        Invoke( "StopCameraShot",1.2f);
    }
}

private void StopCameraShot()
{
    if(cameraShot.Length>0)
    {
        for(int c=0;c<cameraShot.Length;c++)
        {
            cameraShot[c].camera.enabled=false;
        }
    }
}
 
/// <summary>
/// Called from OnDisable. It puts back the collider, position, and (for non-adjacent vehicles)
/// animation, rotation, physics constraints and colour recorded in OnEnable.
/// </summary>
private void ResetObject()
{
    gameObject.collider.enabled =true;
    gameObject.transform.position=actualPosition;
    if(!hasAdjascent)
    {
        if(gameObject.animation)
        {
            gameObject.animation.enabled=true;
        }
        gameObject.rigidbody.velocity= Vector3.zero;
        gameObject.transform.rotation=actualRotation;
        gameObject.GetComponent<RotateObject>().enabled = false;
        gameObject.rigidbody.constraints=RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
    }
    if(changeColorAfterCrash && transform.renderer)
    {
        transform.renderer.material.SetColor("_Color",actualColor);
    }
    gameObject.SetActiveRecursively(false);
}
}
