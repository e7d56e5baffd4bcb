using UnityEngine;

public class WallSmoothfollow : MonoBehaviour {
	
	private Transform mycontroller;
	private Transform trWall;
	
	// Use this for initialization
	void Start ()
	{
		trWall = transform;
		mycontroller = GameObject.Find("playertruck").transform;
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		// The wall is kept 300 units behind the truck on z, at its own x and y.
		trWall.position = new Vector3(trWall.position.x, trWall.position.y,mycontroller.position.z-300);
	}
}
