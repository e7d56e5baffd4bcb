/*
 * Spins four wheel objects every frame and draws three on-screen buttons that swap the material of
 * the first child.
 */
using UnityEngine;

public class RotateModel : MonoBehaviour {

    public Material[] matColor;

	private GameObject goWheelFL;
	private GameObject goWheelFR;
	private GameObject goWheelRL;
	private GameObject goWheelRR;

	private float wheelSpeed = 5.0f;

	void Awake(){
		// Wheels are found by name across the whole scene, so objects named FL, FR, RL and RR must
		// exist when Awake runs.
		goWheelFL = GameObject.Find("FL").gameObject;
		goWheelFR = GameObject.Find("FR").gameObject;
		goWheelRL = GameObject.Find("RL").gameObject;
		goWheelRR = GameObject.Find("RR").gameObject;
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Turns a fixed 5 degrees per frame about negative z, not scaled by deltaTime, so the spin
		// rate follows the frame rate.
		goWheelFL.transform.Rotate(-Vector3.forward * wheelSpeed);
		goWheelFR.transform.Rotate(-Vector3.forward * wheelSpeed);
		goWheelRL.transform.Rotate(-Vector3.forward * wheelSpeed);
		goWheelRR.transform.Rotate(-Vector3.forward * wheelSpeed);
	}
	void FixedUpdate() {
	}
	void OnGUI() {

        if (GUI.Button(new Rect(Screen.width - 100, 0, 100, 100), "Red"))
        {
            // matColor needs at least three entries, since the buttons index it 0, 1 and 2 from
            // top to bottom.
            transform.GetChild(0).renderer.material = matColor[0];
        }

        if (GUI.Button(new Rect(Screen.width - 100, 110, 100, 100), "Yellow"))
        {
            transform.GetChild(0).renderer.material = matColor[1];
        }
        if (GUI.Button(new Rect(Screen.width - 100, 220, 100, 100), "Blue"))
        {
            transform.GetChild(0).renderer.material = matColor[2];
        }
    }
}
