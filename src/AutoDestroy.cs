using UnityEngine;

public class AutoDestroy : MonoBehaviour 
{
	public float time = 0.0f; // time in seconds to wait before killing the object
	private float tempTime;	  // used to keep track of time 
	public bool isFromPool;
	public bool isExplosion;
	
	void OnEnable ()
	{
		// The countdown restarts on every enable, because pooled objects are reused many times.
		tempTime = time; // obtain inicial time
		if(isExplosion)
		{
			gameObject.GetComponentInChildren<ParticleEmitter>().emit = true;
		}
	}
	
	void Update () 
	{
		// calculate the time remaining substracting the time passed (frames elapsed)
		tempTime -= Time.deltaTime;
		
		// if the objects has lived for more than "time" destry it
		if(tempTime < 0.0f)
		{
			// Pooled objects are cleared of rotation and velocity, then deactivated instead of
			// destroyed, so the next spawn starts clean.
			if(isFromPool)
			{
				this.gameObject.transform.rotation = Quaternion.Euler(Vector3.zero);
				if(this.gameObject.rigidbody) 
				{
					this.gameObject.rigidbody.velocity = Vector3.zero;
				}
				if(isExplosion)
				{
					this.gameObject.GetComponentInChildren<ParticleEmitter>().emit = false;    // stop emitter
				}		
				this.gameObject.SetActiveRecursively(false);
			}
			else
			{
				Destroy(gameObject);
			}			
		}
	}
}
