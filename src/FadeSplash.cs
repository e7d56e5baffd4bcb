/*
 * Shows the splash image that fits the camera aspect ratio and fades it to full alpha over three
 * seconds. It then saves a screenshot and waits two seconds before loading MainMenu. Awake and
 * Start use the same aspect test, so the object that is activated is the one that is faded.
 */
using UnityEngine;
using System.Collections;

public class FadeSplash : MonoBehaviour {

	public Transform trSplashiPad;
	public Transform trSplashiPhone4;
	public Transform trSplashiPhone5;
	void Awake(){
		
		Screen.autorotateToPortrait=false;
		Screen.autorotateToPortraitUpsideDown=false;
		// An aspect of 1.5 or less picks the iPhone4 splash, and one from 1.6 to 1.7, such as
		// 1.65, picks the iPhone5 splash. Everything else, including 1.55 and 1.78, falls through
		// to the iPad splash.
		if(Camera.mainCamera.aspect<=1.5f){
			trSplashiPhone4.gameObject.active=true;
		}else if(Camera.mainCamera.aspect>=1.6f && Camera.mainCamera.aspect<=1.7f){
			trSplashiPhone5.gameObject.active=true;
		}else{
			trSplashiPad.gameObject.active=true;
		}
	}
	// Use this for initialization
	void Start () {
		if(Camera.mainCamera.aspect<=1.5f){
			iTween.FadeTo(trSplashiPhone4.gameObject,iTween.Hash("alpha",1,"time",3f,"easetype",iTween.EaseType.linear,"oncomplete","done","oncompletetarget",gameObject));
		}else if(Camera.mainCamera.aspect>=1.6f && Camera.mainCamera.aspect<=1.7f){
			iTween.FadeTo(trSplashiPhone5.gameObject,iTween.Hash("alpha",1,"time",3f,"easetype",iTween.EaseType.linear,"oncomplete","done","oncompletetarget",gameObject));
		}else{
			iTween.FadeTo(trSplashiPad.gameObject,iTween.Hash("alpha",1,"time",3f,"easetype",iTween.EaseType.linear,"oncomplete","done","oncompletetarget",gameObject));
		}
	}
	
	void done(){
		// The screenshot is written to splash.png. The coroutine is then started by name, so
		// renaming LoadScene would break this call.
		Application.CaptureScreenshot("splash.png");
		StartCoroutine("LoadScene");
	}
	
	IEnumerator LoadScene(){
		yield return new WaitForSeconds(2);		
		Application.LoadLevel("MainMenu");
	}
}
