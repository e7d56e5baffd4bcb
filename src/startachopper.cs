using UnityEngine;

public class startachopper : MonoBehaviour {

	// Use this for initialization
	void  Start (){
	
	}
	 
	// Update is called once per frame
	void Update () {
	
	}
	
	
		void OnTriggerEnter (Collider collision) {
			if(collision.gameObject.name == "playertruck"){
				// While the storm status is running, entering the trigger does nothing, so no
				// chopper starts.
				if(carscript.stromstatus == carscript.StromStatus.running){
					return;
				}
				gameObject.transform.parent.SendMessage("StartChopper");
			}
		}
}
