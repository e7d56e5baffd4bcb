using UnityEngine;

public class AdjascentObject : MonoBehaviour 
{
	public float ForceVolume = 1000;
	private Color effectColor;
	private Color effectSpecColor;
	private Color effectEmissionColor;
	private Color actualColor;
	private Color actualSpecColor;
	private Color actualEmissionColor;
	public GameObject explosion;
	public Vector3 ForceDirection;
	private Vector3 actualPosition;
	private Quaternion actualRotation;
	private GameObjectPool smallExpPool;
	private GameObject objCreateTrack;
	/// <summary>
	/// Found in Awake so that Start can read the explosion pool from createtrack.
	/// </summary>
	void Awake()
	{
		objCreateTrack =GameObject.Find("scriptObject");
	}
	void Start ()
	{
		smallExpPool=objCreateTrack.GetComponent<createtrack>().smallExpPool;
	}
	
	void Update () 
	{
	}
	
	/// <summary>
	/// Saves the pose and colour each time the object is enabled. ResetObject puts them back on
	/// disable, so a reused object reappears intact.
	/// </summary>
	void OnEnable ()
	{
		actualPosition = this.gameObject.transform.position;
		actualRotation = this.gameObject.transform.rotation;
		actualColor = this.gameObject.transform.renderer.material.GetColor("_Color");
	}
	
	void OnDisable ()
	{
		ResetObject();
	}
	
	/// <summary>
	/// Tints, unfreezes and pushes the object. Constraints must be released before AddForce, or the
	/// frozen rigidbody would not move.
	/// </summary>
	void DetonateChild ()
	{
		
		if(explosion)
		{
			// spawn explosion from the pool at the desired position
			smallExpPool.SpawnRandom(this.transform.position,this.transform.rotation);
		}
		
		// The grey tint marks the object as hit. ResetObject restores the saved colour.
		effectColor = new Color(0.22f, 0.22f, 0.22f);
			
		// apply color
		this.gameObject.transform.renderer.material.SetColor("_Color", effectColor);
			
		// release constraints
		this.gameObject.rigidbody.constraints = RigidbodyConstraints.None;
		// stop animations
		if(this.gameObject.animation)
		{
			this.gameObject.animation.enabled = false;
		}
		// set child's rb in motion
		this.gameObject.rigidbody.AddForce(ForceDirection * ForceVolume);
		// enable the rotational script
		this.gameObject.transform.GetComponent<RotateObject>().enabled = true;
		// play the sound (if any)
		if(this.gameObject.audio)
		{
			this.gameObject.audio.Play();
		}
	}
	
	/// <summary>
	/// Velocity is cleared before the pose is restored, and constraints are frozen last. The object
	/// then stays put until the next detonation.
	/// </summary>
	void ResetObject ()
	{		
		// reset child's texture to its original color
		this.gameObject.transform.renderer.material.SetColor("_Color", actualColor);
		// resume animations
		if(this.gameObject.animation)
		{
			this.gameObject.animation.enabled = true;
		}
		this.gameObject.rigidbody.velocity = Vector3.zero;
		// reset child's position
		this.gameObject.transform.position = actualPosition;
		// reset child's rotation
		this.gameObject.transform.rotation = actualRotation;
		// stop rotation script
		this.gameObject.GetComponent<RotateObject>().enabled = false;
		// reactivate child's collider if disabled
		this.gameObject.collider.enabled = true;
		this.gameObject.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
	}
}
