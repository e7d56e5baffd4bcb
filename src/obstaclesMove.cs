/*
 * Moves an object every frame at speed units per second along one of its own axes. MoveDirection
 * picks the axis as X, Y or Z, with an optional leading minus, in either letter case.
 */
using UnityEngine;
 
public class obstaclesMove : MonoBehaviour {

public float speed;
private float translation;
private Transform trObject;
public string MoveDirection;

void Start () 
{
    trObject= this.transform;
}
 
void Update () 
{
    // Multiplying by deltaTime makes the speed independent of frame rate.
    translation = Time.deltaTime* speed;
    if(MoveDirection=="X" || MoveDirection=="x")
    {
        // Translate without a Space argument moves in local space, so the movement follows the
        // object's rotation.
        trObject.Translate(translation, 0, 0);
    }
    else if(MoveDirection=="Y" || MoveDirection=="y")
    {
        trObject.Translate(0, translation, 0);
    }
    else if(MoveDirection=="Z" || MoveDirection=="z")
    {
        trObject.Translate(0, 0, translation);
    }
    else if(MoveDirection=="-X" || MoveDirection=="-x")
    {
        trObject.Translate(-translation, 0, 0);
    }
    else if(MoveDirection=="-Y" || MoveDirection=="-y")
    {
        trObject.Translate(0, -translation, 0);
    }
    else if(MoveDirection=="-Z" || MoveDirection=="-z")
    {
        // Any other MoveDirection value, including an empty one, leaves the object where it is.
        trObject.Translate(0, 0, -translation);
    }
}
}
