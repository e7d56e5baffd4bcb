/*
 * Keeps an effect object centred on the player truck each frame. While the jumbo effect runs, any
 * object sits 8 units above the truck. Otherwise the name decides the height: cylinder15(Clone)
 * matches the truck's height, stormeffect sits at y = 0, and anything else sits 5 units up.
 */
using UnityEngine;

public class objectPosition : MonoBehaviour {
 
Transform trPlayerTruck;
Transform thisTransform;

void Start () {
    trPlayerTruck=GameObject.Find("playertruck").transform;
    thisTransform=transform;
}

void Update () {
// This check comes before the name checks, so during jumbo even the named objects use the +8
// offset.
if(carscript.jumbostatus== carscript.JumboStatus.running)
{
    thisTransform.position= new Vector3(trPlayerTruck.position.x,trPlayerTruck.position.y+8,trPlayerTruck.position.z);
}
else if(thisTransform.name=="cylinder15(Clone)")
{
    thisTransform.position= new Vector3(trPlayerTruck.position.x,trPlayerTruck.position.y,trPlayerTruck.position.z);
}
else if(thisTransform.name=="stormeffect")
{
    thisTransform.position= new Vector3(trPlayerTruck.position.x,0,trPlayerTruck.position.z);
}
else
{
    thisTransform.position= new Vector3(trPlayerTruck.position.x,trPlayerTruck.position.y+5,trPlayerTruck.position.z);
}
}
}
