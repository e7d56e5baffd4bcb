/*
 * On start, hands the current Android activity to a Java wrapper object and calls its initSDK
 * method.
 */
using UnityEngine;

public class StartAppPlugin : MonoBehaviour {

	// Use this for initialization
	void Start () {
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		using(AndroidJavaObject javaClass = new AndroidJavaObject("com.apperhand.unity.wrapper.StartAppWrapper",jo))
		{
			javaClass.Call("initSDK");
		} 

	}
}
