/*
 * Gives an object hit points that drop as it takes damage. When they reach zero, its child
 * particle emitter starts and Detonate is scheduled after detonationDelay. Detonate greys the
 * material, pushes the body upward, starts rotation and sound, and detaches the emitter.
 */
using UnityEngine;
[RequireComponent(typeof(Rigidbody))]
public class DamageReceiver: MonoBehaviour {
	public float hitPoints=100;
	
	public float detonationDelay;
	
	private Color effectColor;
	private Color effectSpecColor;
	private Color effectEmissionColor;
	
	public Transform explosion;

	/// <summary>
	/// The early return means that once hit points reach zero, later hits do nothing, so the
	/// detonation is scheduled only once. For example, 100 hit points with hits of 60 and 60 gives
	/// -20, one Invoke, and then no more effect.
	/// </summary>
	void ApplyDamage(float damage){
		if(hitPoints<=0)
		{
			return;
		}
		hitPoints-=damage;
        if(hitPoints<=0){
			ParticleEmitter emitter=GetComponentInChildren<ParticleEmitter>();
			if(emitter){
				emitter.emit=true;
			}
			Invoke("DelayedDetonate",detonationDelay);
		}
	}
	void DelayedDetonate(){		
		// BroadcastMessage calls Detonate on this object and on every child that has a Detonate
		// method.
		BroadcastMessage("Detonate");
	}
	
	void Detonate(){
		effectColor=new Color(0.585f,0.585f,0.585f);
	    effectSpecColor=new Color(0.196f,0.196f,0.196f);
		effectEmissionColor=new Color(0.0f,0.0f,0.0f);
		transform.renderer.material.SetColor("_Color",effectColor);
		transform.renderer.material.SetColor("_SpecColor",effectSpecColor);
		transform.renderer.material.SetColor("_Emission",effectEmissionColor);
		// The Rigidbody required on the class makes this call possible. The RotateObject
		// component, the renderer and the AudioSource must be present too.
		gameObject.rigidbody.AddForce(Vector3.up *2000);
		transform.GetComponent<RotateObject>().enabled=true;
		gameObject.transform.audio.Play();
		ParticleEmitter emitter =GetComponentInChildren<ParticleEmitter>();
		if(emitter)
		{
			emitter.emit=false;
			// Unparenting keeps the emitter from following the object as it flies and spins.
			emitter.transform.parent=null;
		}
	}
	
}
