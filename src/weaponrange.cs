using UnityEngine;

public class weaponrange : MonoBehaviour {

	// Use this for initialization
	void  Start (){
	
	}
	
	// Update is called once per frame
	void  Update () {
	
	}
	
	
	void OnTriggerEnter (Collider collision) {
		// Only the truck entering this trigger starts firing, and the parent must carry a
		// MachineGun component.
		if(collision.gameObject.name == "playertruck"){
			gameObject.transform.parent.GetComponent<MachineGun>().StartFiring();
		}
	}
}
