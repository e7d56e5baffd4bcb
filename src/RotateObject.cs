/*
 * Spins this object continuously about one local axis, chosen by a letter.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour {

    public float rotationSpeed;
    public string rotaionAxis;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    
        // Only X, Y or Z, in either case, cause rotation; any other string leaves the object
        // still.
        if(rotaionAxis == "X" || rotaionAxis == "x")
        {
            // Speed is in degrees per second, so 90 gives a quarter turn each second.
            transform.Rotate(new Vector3(rotationSpeed, 0.0f, 0.0f) * Time.deltaTime);
        }
        else if (rotaionAxis == "Y" || rotaionAxis == "y")
        {
            transform.Rotate(new Vector3(0.0f, rotationSpeed, 0.0f) * Time.deltaTime);
        }
        else if (rotaionAxis == "Z" || rotaionAxis == "z")
        {
            transform.Rotate(new Vector3(0.0f, 0.0f, rotationSpeed) * Time.deltaTime);
        }
	}
}
