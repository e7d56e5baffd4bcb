using UnityEngine;

public class AddTruck : MonoBehaviour {
	private GameObject playerTruck;
	private string carname;
	private string truckName;
	private int TruckNo;
	
	
	// Use this for initialization
	void Awake () {
			// Setting player TruckNo and Truck Name on the basis of value set in TruckSelection script		
			TruckNo = (int)TruckSelection.selectedTruck + 1;
			// Resource path for the chosen truck. For example, selectedTruck 0 loads
			// "prefabs/playertrucks/<level>/1_playertruck".
			truckName = "prefabs/playertrucks/"+MainMenuUI.gamelevel +"/"+TruckNo+"_playertruck";
			
		
			playerTruck = Instantiate(Resources.Load(truckName), new Vector3(0f, 0.4f, -15f), Quaternion.identity) as GameObject;
			// Other scripts look the truck up by this exact name, so renaming it breaks them.
			playerTruck.name = "playertruck";
			GameObject.Find("startingscenario_cam").GetComponent<ObjectLookAt>().target =playerTruck.transform;
			
	}
	

	void Start () {
		
	}
	
	
	}
