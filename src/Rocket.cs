/*
 * On its first collision, spawns an explosion at the contact point, stops child particle emission,
 * switches back to the main camera for non-bullets, and destroys itself.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]

public class Rocket : MonoBehaviour {
		
	public GameObject explosion ;

	
	void  OnCollisionEnter ( Collision collision   ){
		carscript.carInitialSpeed = 50;

        ContactPoint contact = collision.contacts[0];
        // The explosion takes the contact's x and z but a fixed height of 0.7.
        GameObject.Instantiate(explosion, new Vector3(contact.point.x, 0.7f, contact.point.z), Quaternion.identity);
		
		Kill();
	}

	void Kill  (){
		ParticleEmitter emitter  = GetComponentInChildren <ParticleEmitter>();
		if (emitter) 
			emitter.emit  = false;
		
		if(gameObject.tag != "tagBullet")
		{
			//In case of not bullet, switch back to main camera
			GameObject.Find("Camera").camera.enabled = false;
			GameObject.Find("Main Camera").camera.enabled = true;
		}
		
		Destroy (gameObject);
	}
}
