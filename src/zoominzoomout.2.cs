using UnityEngine;
using System.Collections;

public class zoominzoomout : MonoBehaviour {

	public int MaxScaleX;
	public int MaxScaleY;
	
	public float speed;
	
	private GameObject gothis;
	
	// Use this for initialization
	void  Start (){
			gothis=this.gameObject;
		}
		
	 
	// Update is called once per frame
	void  Update () {
	 
// Scales toward MaxScaleX and MaxScaleY over speed seconds, bouncing back and forth without end; z
// is left as it is.
Hashtable args = iTween.Hash("x", MaxScaleX, "y",MaxScaleY,"time", speed, "easetype", iTween.EaseType.easeInOutBounce, "looptype", iTween.LoopType.pingPong);


			iTween.ScaleTo(gothis, args);
	}
}
