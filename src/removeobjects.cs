/*
 * Retires track objects once the camera has passed them. When an object's z is 56 or more beyond
 * the camera's z, it stops any MachineGun in its children. Pooled objects are then deactivated,
 * and their recorded spawn position is restored on disable; other objects are destroyed.
 */
using UnityEngine;

public class removeobjects : MonoBehaviour {
 
public GameObjectPool pool;
public bool isFromPool;
private Vector3 actualPosition;

void OnEnable()
{
    // Records the position at each activation. OnDisable moves a pooled object back there before
    // it returns to the pool.
    actualPosition=gameObject.transform.position;
}

void OnDisable()
{
    if(isFromPool)
    {
        gameObject.transform.position=actualPosition;
    }
}

void Start () {

}

void Update () {

    // Nothing is retired during the starting scenario.
    if(carscript.isStartingScenario)
    { return; }
    if(transform.position.z >=Camera.mainCamera.transform.position.z+56 )
    {
        if(isFromPool)
        {
            // Weapons are stopped before deactivation so a pooled enemy does not come back still
            // firing.
            if(gameObject.GetComponentInChildren<MachineGun>())
            {
                MachineGun[] wpnList=gameObject.GetComponentsInChildren<MachineGun>();
                foreach(MachineGun wpn in wpnList)
                {
                    wpn.StopFiring();
                }
            }
            gameObject.SetActiveRecursively(false);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
}
