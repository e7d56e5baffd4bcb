using UnityEngine;

/// <summary>
/// Moves a traffic car along its own negative z at a fixed 60 units per second until the game ends.
/// </summary>
public class TrafficCar : MonoBehaviour {

    // The vehicle's transform
    Transform vehicleTrans;
    float fSpeedVehicle;
    float translation;
    float VehicleXPos;


	// Use this for initialization
	void Start () {

        //Set trafffic car speed
        fSpeedVehicle = 60;  
        vehicleTrans = transform;
	}
	
	// Update is called once per frame
	void Update () {

        //No action if game is over
        if (carscript.isGameOver)
        {
            return;
        }

        //Move trafffic cars
        translation = Time.deltaTime * fSpeedVehicle; 
        // Moving by frame time keeps the speed the same at any frame rate.
        vehicleTrans.Translate(0, 0, -translation);
	}
}
