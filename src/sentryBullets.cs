/*
 * Pushes the object backward along world z at start; on collision it spawns an explosion at the
 * contact, hides what it hit unless ground, road or playertruck, and destroys itself.
 */
using UnityEngine;

public class sentryBullets : MonoBehaviour {

	public GameObject explosion;
	
	// Use this for initialization
	void  Start (){
		// The integer Range excludes its maximum, so force is 5000 to 6999.
		rigidbody.AddForce (-(Vector3.forward) * Random.Range(5000, 7000));
	}
	
	void OnCollisionEnter (Collision collision){
	carscript.carInitialSpeed = 50.0f;
		ContactPoint contact = collision.contacts[0];
		Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
		Instantiate(explosion, contact.point, rotation);
		
		if(collision.gameObject.name == "ground" || collision.gameObject.name == "road" || collision.gameObject.name == "playertruck"){
		}else{
		// Disable the gameObject
		collision.gameObject.SetActiveRecursively(false);
		}			
		Kill();
	}

	void Kill ()
	{
		ParticleEmitter emitter = gameObject.GetComponentInChildren<ParticleEmitter>();
		if (emitter)
			emitter.emit = false;
		
		// Objects not tagged tagBullet switch rendering from Camera back to Main Camera.
		if(gameObject.tag  != "tagBullet"){ 
		GameObject.Find("Camera").camera.enabled = false;
		GameObject.Find("Main Camera").camera.enabled = true;	
		}
		
		Destroy (gameObject);
	}
}
