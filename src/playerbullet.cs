/*
 * Handles one projectile from a pool. Start renames its GameObject by bulletType, and policecar's
 * OnTriggerEnter matches those names to decide how much damage a hit does. On a collision with
 * anything whose root is not tagged tagObstacles, it spawns a pooled small explosion at the
 * contact point and deactivates itself for reuse.
 */
using UnityEngine;

public class playerBullet : MonoBehaviour {

public GameObject explosion;
private Camera camRocket;
public bulletType bullettype;

private GameObjectPool smallExpPool;
private GameObject objCreateTrack;

public enum bulletType
{
    player_bullet,
    player_grenade,
    player_rocket,
    player_missile,
    enemy_bullet,
    enemy_grenade,
    enemy_rocket,
    enemy_missile
};

void Awake()
{
    // Looked up in Awake so that Start can read the createtrack component's smallExpPool. That
    // pool is only created in createtrack.Start.
    objCreateTrack=GameObject.Find("scriptObject");
}

void OnDisable()
{
    // Turns off a child camera named "Camera" when the projectile is put away, so that view does
    // not stay live.
    if(transform.FindChild("Camera"))
    {
        transform.FindChild("Camera").camera.enabled=false;
    }
}

void Start()
{
    smallExpPool=objCreateTrack.GetComponent<createtrack>().smallExpPool;
    switch(bullettype)
    {
        case bulletType.player_bullet:
            // These names must match the case labels in policecar.OnTriggerEnter. Renaming them
            // changes how much damage a hit does.
            gameObject.name="playerbullet";
            break;
        case bulletType.player_grenade:
            gameObject.name="playergrenade";
            break;
        case bulletType.player_rocket:
            gameObject.name="playerrocket";
            break;
        case bulletType.player_missile:
            gameObject.name="playermissile";
            break;
        case bulletType.enemy_bullet:
            gameObject.name="enemybullet";
            break;
        case bulletType.enemy_grenade:
            gameObject.name="enemygrenade";
            break;
        case bulletType.enemy_rocket:
            gameObject.name="enemyrocket";
            break;
        case bulletType.enemy_missile:
            gameObject.name="enemymissile";
            break;
    }
}

void OnCollisionEnter (Collision collision)
{
    // Hits on objects whose root is tagged tagObstacles are ignored, and the projectile keeps
    // flying.
    if(collision.gameObject.transform.root.tag!="tagObstacles")
    {
        Vector3 hitPos=collision.contacts[0].point;
        smallExpPool.SpawnRandom(hitPos,Quaternion.identity);
        Kill();
    }
}
 
private void Kill()
{
    ParticleEmitter emitter = GetComponentInChildren<ParticleEmitter>();
    if(emitter)
    {
        emitter.emit=false;
    }
    // Clears rotation and velocity before deactivating, so the object starts clean the next time
    // the pool hands it out.
    gameObject.transform.rotation=Quaternion.Euler(Vector3.zero);
    gameObject.rigidbody.velocity= Vector3.zero;
    gameObject.SetActiveRecursively(false);
}
}
