using UnityEngine;

public class AutoDestruct : MonoBehaviour
{
	public bool detachChildren;
	public GameObjectPool pool = null;
	public float timeOut = 1.0f;
	
	public void DestroyTimed(float delay)
	{
		renderer.enabled = false; // disable the renderer.
		
		// start deactivation when after delay time
		Invoke("DestroyNow", delay); // invoke destruction after time delay 
	}
	
	public void DestroyNow()
	{
		if(detachChildren)
			transform.DetachChildren();
			
		// Drops any pending DestroyTimed call so the object is not removed a second time.
		CancelInvoke();
		
		// Delete Him or Dump to a pool.
		if( pool != null )
			pool.Destroy( gameObject );
		else
			DestroyObject(gameObject);
	}
	
	//deactivate the object when it crosses the camera
	void Update()
	{
		// Switches off once the object is 56 or more units past the main camera on z. This only
		// deactivates it and does not return it to the pool.
		if(transform.position.z >= Camera.mainCamera.transform.position.z+56)
		{

			gameObject.SetActiveRecursively(false);
		}
	}
}
