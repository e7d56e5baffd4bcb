using UnityEngine;
using System.Collections;

/// <summary>
/// Floats a score number upward and removes it after destroyTime seconds.
/// </summary>
public class Points_Number : MonoBehaviour {
	
	public float speed;
	public float destroyTime;
	
	// Use this for initialization
	void Start () {
		StartCoroutine("DestroyGO");
	}
	
	// Update is called once per frame
	void Update () {
		// Smoothed frame time keeps the rise steady when frame times jitter.
		transform.Translate(Vector3.up*speed*Time.smoothDeltaTime);
	}
	
	IEnumerator DestroyGO(){
		yield return new WaitForSeconds (destroyTime);
		
		Destroy(gameObject);
	}
}
