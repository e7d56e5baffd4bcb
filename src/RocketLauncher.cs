using UnityEngine;

/// <summary>
/// Spawns projectiles at the "shoot_point" object, limited by reload time and ammo.
/// </summary>
public class RocketLauncher : MonoBehaviour {

    public Rigidbody projectile; 
    public float initialSpeed = 10f; 
    public float reloadTime = .5f; 
    public float ammoCount = 100; 
    /// <summary>
    /// Starting ten seconds in the past lets the first shot go immediately.
    /// </summary>
    private float lastShot = -10.0f;
    private Transform trSpawnPoint;

    void Start()
    {
        // Only the first object named "shoot_point" in the scene is used, whichever launcher this
        // is.
        trSpawnPoint = GameObject.Find("shoot_point").transform;
    }

    public void Fire () { 
        // With reloadTime 0.5 and the last shot at 3.0, the next shot is allowed only after 3.5.
        if (Time.time > reloadTime + lastShot && ammoCount > 0) { 
            //only fire when reloadtime has passed  and have bullets left

            Rigidbody instantiatedProjectile = Instantiate(projectile, new Vector3(trSpawnPoint.position.x,trSpawnPoint.position.y,trSpawnPoint.position.z+0.1f), trSpawnPoint.rotation)  as Rigidbody; 

            // Give the projectile speed 
            instantiatedProjectile.velocity = transform.TransformDirection(new Vector3(0,0,initialSpeed));
        
            // splay sound when shoot
            trSpawnPoint.audio.Play();

            // ignore collision (don't blow up the turret) 
            Physics.IgnoreCollision(instantiatedProjectile.collider, transform.root.collider); 
	
            // update last shot time
            lastShot = Time.time; 

            // decrease by 1 each time shoot
            ammoCount-=1; 
        } 
    } 
}
