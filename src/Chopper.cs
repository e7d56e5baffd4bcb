/*
 * StartChopper plays the chopper sound and tweens this object to y = 4 over three seconds,
 * DisableFirstShot turns off firstShot's camera, and the sound stops once carscript reports game
 * over.
 */
using UnityEngine;

public class Chopper : MonoBehaviour {
	Transform trChopper;
	public GameObject firstShot;
	int Turn;
	public AudioSource chopperSound;
	// Use this for initialization
	void Start () {
		
	}
	void StartChopper()
	{
		chopperSound.Play();
		iTween.MoveTo(gameObject,iTween.Hash("y",4.0f,"time",3.0f,"easetype",iTween.EaseType.linear));
	}
	void DisableFirstShot()
	{
		firstShot.camera.enabled=false;
	}
	// Update is called once per frame
	void Update () {
		if(carscript.isGameOver && chopperSound.isPlaying){
			chopperSound.Stop();
		}
	}
	
}
