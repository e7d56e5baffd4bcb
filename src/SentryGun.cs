using UnityEngine;

/// <summary>
/// Turns toward the target and sends Fire once it faces within shootAngleDistance degrees.
/// </summary>
public class SentryGun : MonoBehaviour {

    public Transform target; // what we follow
    public float attackRange = 100.0f; // When to start turning
    public float shootAngleDistance = 10.0f; // When to start shooting. Set this to max turn speed for the turret. 

    // Use this for initialization 
    void Start() { 
	
        //Check for reference of object
        if (target == null && GameObject.FindWithTag("Player") ){
		
            //Attach to a player if object is found
            target = GameObject.FindWithTag("Player").transform;
        } 
    } 

    /// <summary>
    /// With no target, found in Start or set in the inspector, the turret stays idle.
    /// </summary>
    void Update () { 
        if (target == null)
            return; 
 
        // Calculate where to point to. 
        Vector3 targetPos = target.position;
        // Up is fixed to world up so the turret does not roll while turning.
        Quaternion lookAtRotation = Quaternion.LookRotation(targetPos - transform.position, Vector3.up); 
	
        // And slowly turn there. Different slerps have a different speed. 
        transform.rotation = Quaternion.Slerp(transform.rotation, lookAtRotation, Time.deltaTime * 2); 
 
        // Check if we are currently facing the target. If so, shoot 
        Vector3 mForward = transform.TransformDirection(Vector3.forward); 
        Vector3 targetDir = target.position - transform.position; 
	
        // If the angle of the target and the direction of the turret are less than 10 (shootAngleDistance), then fire 
        if (Vector3.Angle(mForward, targetDir) < shootAngleDistance) { 
            // Fire goes to every script on this object, so a launcher alongside handles reload and
            // ammo.
            SendMessage("Fire"); 
        } 
    } 
 
    // Check if we can see the target
    bool CanSeeTarget () { 
    
        // Check if the target is within attackrange, if not, then skip all raytracing
        if (Vector3.Distance(transform.position, target.position) > attackRange) 
            return false;
	
        Debug.DrawLine(transform.position, target.position); 
	
        RaycastHit hit;

        // Raytrace to check if there is any clear line of sight
        if (Physics.Linecast(transform.position, target.position, out hit))
            return hit.transform == target; 
		
        return false;
    } 




}
