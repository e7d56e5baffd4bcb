/*
 * Sets up the truck's weapon buttons from the stored weapon choices and turns button touches into
 * fire messages on the player truck's children. Start hooks every collider's touch events and
 * deactivates all buttons. It then reads the selected truck's two weapon entries and re-enables
 * the matching buttons. A press makes the button glow and sends Fire_Secondary to child 0 or
 * Fire_Primary to child 1, while a release only removes the glow.
 */
using UnityEngine;

public class Shoot : MonoBehaviour {

    public ObserverCollider[] allColliders;
    public Material matGlowOn;
    public Material matGlowOff;
    /// <summary>
    /// Becomes 2 only when a second weapon is stored, and it decides which child the right bullet
    /// button fires.
    /// </summary>
    private int NoOfWeapons = 1;
    public Transform trBulletLeft, trBulletRight, trGrnadeLeft, trRocketLeft, trMissileLeft; 

    private int tempCnt = 1;
    private string strWeapon1;
    private string strWeapon2;
    private Transform trWeapon1, trWeapon2;
    private Transform trPlayerTruck;
    public Material matTGBullet, matSGBullet, matMGBullet;

    void Start()
    {
        // A scene object named playertruck must exist, with children at index 0 and 1 that receive
        // the fire messages.
        trPlayerTruck = GameObject.Find("playertruck").transform;

        //Attach Event Handlers
        foreach (ObserverCollider collider in allColliders)
        {
            collider.TouchDown += new ObserverColliderTouchEventHandler(processButtonsDown);
            collider.TouchUp += new ObserverColliderTouchEventHandler(processButtonsUp);
            // Every button starts inactive, and only the ones matching the stored weapons are
            // switched back on below.
            collider.gameObject.SetActiveRecursively(false);
        }

        //Get weapon from DB to be used
        strWeapon1 = CommonFunctions.getGameDictionaryData("playertruck_"+(int)TruckSelection.selectedTruck + "weapon1").Substring(2,2);
        // This entry is kept whole so that the literal text null can be checked before the code is
        // cut out.
        strWeapon2 = CommonFunctions.getGameDictionaryData("playertruck_" + (int)TruckSelection.selectedTruck + "weapon2");


        //Based on weapon activate respective UI
        if (strWeapon1 == "MG")
        {
            trBulletRight.gameObject.SetActiveRecursively(true);
            // For MG the material goes on the button's first child, while SG and TG colour the
            // button itself.
            trBulletRight.GetChild(0).renderer.material = matMGBullet;
            trWeapon1 = trBulletRight;
        }

        if (strWeapon1 == "SG")
        {
            trBulletRight.gameObject.SetActiveRecursively(true);
            trBulletRight.renderer.material = matSGBullet;
            trWeapon1 = trBulletRight;
        }

        if (strWeapon1 == "TG")
        {
            trBulletRight.gameObject.SetActiveRecursively(true);
            trBulletRight.renderer.material = matTGBullet;
            trWeapon1 = trBulletRight;
        }
        
        // These are separate ifs, but the codes differ, so at most one matches; an unknown code
        // enables no button.
        if (strWeapon1 == "GL")
        {
            trGrnadeLeft.gameObject.SetActiveRecursively(true);
            trWeapon1 = trGrnadeLeft;
        }

        if (strWeapon1 == "RL")
        {
            trRocketLeft.gameObject.SetActiveRecursively(true);
            trWeapon1 = trRocketLeft;
        }

        if (strWeapon1 == "ML")
        {
            trMissileLeft.gameObject.SetActiveRecursively(true);
            trWeapon1 = trMissileLeft;
        }

        
        // The text null marks a truck with only one weapon.
        if (strWeapon2 == "null")
        {

        }
        else
        {
            NoOfWeapons = 2;
            strWeapon2 = strWeapon2.Substring(2,2);

            if (strWeapon2 == "MG")
            {
                // A second bullet weapon uses the left bullet button, while the grenade, rocket
                // and missile buttons are the same for either slot.
                trBulletLeft.gameObject.SetActiveRecursively(true);
                trBulletLeft.renderer.material = matMGBullet;
                trWeapon2 = trBulletLeft;
            }

            if (strWeapon2 == "SG")
            {
                trBulletLeft.gameObject.SetActiveRecursively(true);
                trBulletLeft.renderer.material = matSGBullet;
                trWeapon2 = trBulletLeft;
            }

            if (strWeapon2 == "TG")
            {
                trBulletLeft.gameObject.SetActiveRecursively(true);
                trBulletLeft.renderer.material = matTGBullet;
                trWeapon2 = trBulletLeft;
            }

            if (strWeapon2 == "GL")
            {
                trGrnadeLeft.gameObject.SetActiveRecursively(true);
                trWeapon2 = trGrnadeLeft;
            }

            if (strWeapon2 == "RL")
            {
                trRocketLeft.gameObject.SetActiveRecursively(true);
                trWeapon2 = trRocketLeft;
            }

            if (strWeapon2 == "ML")
            {
                trMissileLeft.gameObject.SetActiveRecursively(true);
                trWeapon2 = trMissileLeft;
            }
        }
        

    }

    void Update()
    {
    }

    //left machinegun
    void Start_Machinegun_Left()
    {
        trPlayerTruck.GetChild(0).gameObject.SendMessage("Fire_Secondary");
    }

    //Right machinegun
    void Start_Machinegun_Right()
    {
        trPlayerTruck.GetChild(1).gameObject.SendMessage("Fire_Primary");
    }

    //Process ButtonDown Actions
    public void processButtonsDown(ObserverTouch source)
    {
        // Buttons are told apart by the name of the touched collider's GameObject.
        string button = source.TouchCollider.name;

        //change button color
        source.TouchCollider.renderer.material = matGlowOn;
        
        // Names not listed here only glow. For example, a single MG weapon shows only
        // btnBulletRight and NoOfWeapons is 1, so pressing it sends Fire_Secondary to child 0.
        switch (button)
        {
            case "btnGrenadeLeft":
            case "btnRocketLeft":
            case "btnBulletLeft":
            case "btnMissileLeft":
                Start_Machinegun_Left();
                break;

            case "btnBulletRight":
                if (NoOfWeapons == 2)
                    Start_Machinegun_Right();
                else
                    Start_Machinegun_Left();

                break;
        }
    }

    //Process ButtonUo Actions
    public void processButtonsUp(ObserverTouch source)
    {
        // Release only restores the material, so firing happens once per press, not while the
        // button is held.
        source.TouchCollider.renderer.material = matGlowOff;
    }
}
