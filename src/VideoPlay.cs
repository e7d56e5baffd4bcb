/*
 * Plays the intro movie at start, then loads the Splash scene.
 */
using UnityEngine;

public class VideoPlay : MonoBehaviour
{
	void Awake ()
	{
	}
	
	void Start () {
		iPhoneUtils.PlayMovie("fighter.m4v", Color.black, iPhoneMovieControlMode.CancelOnTouch);
		Application.LoadLevel("Splash");
	}
}
