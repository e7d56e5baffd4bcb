/*
 * Makes a light flash like lightning. Every 4 seconds (first after 0.5 s) it plays the thunder
 * clip and, for 2 seconds, eases the light's intensity each frame toward random values between 0.1
 * and 2.5, then sets it to 0. While the component is disabled, the light holds 0.3.
 */
using UnityEngine;
using System;

public class lightflicker : MonoBehaviour {
 
private float time = 4F;
private float min = 0.1F;
private float max = 2.5F;
private float smoothTime = 10F;

private bool doFlicker = false;

private bool isDisabled=false;

public AudioSource auThunder;

void Start ()
{
    isDisabled=false;
    InvokeRepeating ("startFlicker",0.5F,time);
}

void startFlicker ()
{
    if(carscript.isGameOver || carscript.blnPause)
    { return; }
    if(isDisabled)
    { return;}
    auThunder.Play();
    doFlicker = true;
    // The flicker always lasts 2 seconds, which is shorter than the 4-second repeat, so bursts
    // never overlap.
    Invoke("stopFlicker",2F);
}

void  Update (){
    if(isDisabled)
    { return;}
    if(doFlicker){
        // Each frame moves intensity part of the way toward a fresh random target, by a factor of
        // deltaTime × 10. This gives a jittery but smoothed glow.
        light.intensity = Mathf.Lerp (light.intensity,UnityEngine.Random.Range (min,max), Time.deltaTime * smoothTime);
    }
}

void stopFlicker ()
{
    doFlicker = false;
    if(!isDisabled)
    {
        // Skipped when disabled, so the 0.3 set in OnDisable is kept.
        light.intensity = 0;
    }
}

void OnEnable ()
{ isDisabled=false;
    light.intensity = 0;
}

void OnDisable ()
{ isDisabled=true;
    light.intensity = 0.3f;
}

}
