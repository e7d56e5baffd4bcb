/*
 * Shows a landscape splash: Awake turns off portrait autorotation, Start fades the splash object
 * to full alpha over two seconds, and iTween's oncomplete then calls done, which loads MainMenu.
 */
using UnityEngine;

public class CompanySplash : MonoBehaviour {

	public Transform trSplashiPad;
	void Awake(){
		
		Screen.autorotateToPortrait=false;
		Screen.autorotateToPortraitUpsideDown=false;
	}
	// Use this for initialization
	void Start () {
		iTween.FadeTo(trSplashiPad.gameObject,iTween.Hash("alpha",1,"time",2f,"easetype",iTween.EaseType.linear,"oncomplete","done","oncompletetarget",gameObject));
	}
	
	void done(){
		Application.LoadLevel("MainMenu");
	}
}
