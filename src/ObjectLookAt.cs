/*
 * Keeps this object facing the target each frame, either easing toward it with a damped slerp or
 * snapping to it at once.
 */
using UnityEngine;

public class ObjectLookAt : MonoBehaviour {
	
	public Transform target;
	public float damping = 6.0f;
	public bool smooth = true;
	
	void Start() {
	    if (GetComponent<Rigidbody>())
	    	GetComponent<Rigidbody>().freezeRotation = true;
	}
	 
	void Update() {
	    if (target) {
	    if (smooth) {
	        //Look at and dampen the rotation
	        Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
	        // With damping 6 at 60 fps, t is about 0.1, so each frame closes roughly a tenth of
	        // the remaining angle.
	        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
	    }
	    else {
	        //Just lookat
	        transform.LookAt(target);
	        }
	    }
	}
}
