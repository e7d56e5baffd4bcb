/*
 * Jitters an object each frame by setting its local z to a random value between 0.36 and 0.4.
 * Local x and y stay as they are, and the jitter stops while the game is paused or over.
 */
using UnityEngine;
using System;

public class objectshake : MonoBehaviour {
 
Vector3 localPos;

void Start () {
}

void Update () {
if(carscript.blnPause || carscript.isGameOver)
{
    return;
}
    localPos= transform.localPosition;
    localPos.z=UnityEngine.Random.Range(0.36f,0.4f);
    transform.localPosition=localPos;

}
}
