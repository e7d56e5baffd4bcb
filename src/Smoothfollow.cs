using UnityEngine;

/// <summary>
/// Toggles the chase camera between a far rear view and a near side view on the camera button.
/// </summary>
public class Smoothfollow : MonoBehaviour {

    public ObserverCollider camColliders;
    public static Transform mycontroller;
    private float distance, camYPos;
    public Material matGlowOn;
    public Material matGlowOff;
    private Transform trCam;
    /// <summary>
    /// 0 is the far rear view and 1 is the near side view; it is static, so all instances share it.
    /// </summary>
    public static int cam = 0;
    Camera cam1;

    float i = 0.1f;
    //Determine for which button or layout control this script is attached to and change the button color

	void Start () {
        cam1 = GameObject.Find("Main Camera").camera;
        trCam = cam1.transform;
        distance = 10.0f;
        camYPos = 7.0f;
       
        // The truck must be named "playertruck" in the scene or Start fails.
        mycontroller = GameObject.Find("playertruck").transform;

        //Attach Event Handlers
        camColliders.TouchDown += new ObserverColliderTouchEventHandler(processButtonsDown);
        camColliders.TouchUp += new ObserverColliderTouchEventHandler(processButtonsUp);

        cam = 0;
	}

    public void processButtonsDown(ObserverTouch source)
    {
        //No action if game is over or paused
        if (carscript.isGameOver || carscript.blnPause)
        {
            // While over or paused the button neither glows nor switches views.
            return;
        }

        //change button color
        string button = source.TouchCollider.name;
        switch (button)
        {
            case "btnCamera":
                source.TouchCollider.renderer.material = matGlowOn;
                break;
        }
    }

    public void processButtonsUp(ObserverTouch source)
    {
        //No action if game is over or paused
        if (carscript.isGameOver || carscript.blnPause)
        {
            return;
        }
        
        string button = source.TouchCollider.name;

        switch (button)
        {
            // The switch happens on release, so one press changes the view once.
            case "btnCamera":
                source.TouchCollider.renderer.material = matGlowOff;
                //switch cam
                if (cam == 0)
                {
                    distance = 3;
                    cam = 1;
                }
                else if (cam == 1)
                {
                    distance = 10;
                    cam = 0;
                    camYPos = 7.0f;
                }

                break;
        }
    }

    void Update()
    {
        //Update camera if game is not over
        if (carscript.isGameOver)
        {
            return;
        }

        if (cam == 0)
        {
            //Replace the the camera transform with playertruck position and a displacement along the z axis
            trCam.position = new Vector3(Mathf.Lerp(transform.position.x, 0, 2.0f * Time.deltaTime), camYPos, mycontroller.position.z + distance);
            // Yaw 180 looks back along negative z toward the truck placed ahead in z.
            trCam.rotation = Quaternion.Euler(new Vector3(18, 180, 0));
        }
        else if(cam == 1)
        {
            //Replace the the camera transform with playertruck position and a displacement along the z axis
            trCam.position = new Vector3(Mathf.Lerp(trCam.position.x, -8, 2.0f * Time.deltaTime), 8, mycontroller.position.z + 15);
            // Yaw 150 angles the side view back at the truck from 15 units ahead.
            trCam.rotation = Quaternion.Euler(new Vector3(18, 150, 0));
        }
    }

}
