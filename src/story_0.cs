/*
 * Plays the truck's drive in the intro scene. Start caches the wheels, truck body, soldier and
 * truck text, then starts iTween moves on this object, the soldier and the text, and plays the
 * text's audio after two seconds. While blnStop is false, FixedUpdate shakes the body and spins
 * the four wheels on every physics step. iTween calls done when this object's move finishes; done
 * sets blnStop and switches to bgAudio. story_1 enables this component and sets blnStop to pause
 * and resume the shaking.
 */
using UnityEngine;
using System.Collections;

public class story_0 : MonoBehaviour
{
	Transform trTruck;
	Transform trSoldier;
	float translation;
	float carInitialSpeed;
	float fWheelSpeed;
	GameObject goWheelFL;
	GameObject goWheelFR;
	GameObject goWheelRL;
	GameObject goWheelRR;
    GameObject goTextMeshTruck;
    public AudioClip bgAudio;
    /// <summary>
    /// Static, so story_1 can halt and resume the jitter; cleared when the drive starts, so a true
    /// value left by the last run does not carry into the next.
    /// </summary>
    public static bool blnStop = false;
	// Use this for initialization
	IEnumerator Start ()
	{
        blnStop = false;
        goTextMeshTruck = GameObject.Find("1_playertruck/text_MT").gameObject;
        goWheelFL = GameObject.Find("FL").gameObject;
		goWheelFR = GameObject.Find("FR").gameObject;
		goWheelRL = GameObject.Find("RL").gameObject;
		goWheelRR = GameObject.Find("RR").gameObject;
		trTruck = GameObject.Find("1_playertruck/body").transform;
		trSoldier = GameObject.Find("1_soldier").transform;
		carInitialSpeed = 30f;
		fWheelSpeed = 5f;
		
        // When this 5-second move to z 25 completes, iTween calls done on this object, which is
        // what stops the shaking.
        iTween.MoveTo(gameObject,iTween.Hash("z", 25f, "time" , 5.0f, "easetype", iTween.EaseType.linear, "oncomplete", "done", "oncompletetarget", gameObject));
		iTween.MoveTo(trSoldier.gameObject,iTween.Hash("x", 2f, "time" , 5.0f, "easetype", iTween.EaseType.linear));
        // With islocal the text moves along x relative to its parent, so it slides with the truck.
        iTween.MoveTo(goTextMeshTruck, iTween.Hash("x", 1, "time" , 2.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        
        yield return new WaitForSeconds(2f);
        goTextMeshTruck.audio.Play();
        
    }
    void done()
    {
        blnStop = true;
        gameObject.audio.clip = bgAudio;
        gameObject.audio.Play();
    }
	void FixedUpdate ()
	{
        if(!blnStop)
        {
		Vector3 vecRand = trTruck.position;
		// Y is replaced rather than offset: each step it becomes a new random value between 0 and
		// 0.03, so the body shakes near its base height instead of drifting.
		vecRand.y = Random.Range(0f,0.03f);
		trTruck.position = vecRand;
		// The rotation is applied per fixed step, so the spin rate follows the physics rate: 5
		// degrees a step, 250 degrees a second at 50 steps a second.
		goWheelFL.transform.Rotate(-Vector3.forward * fWheelSpeed);
		goWheelFR.transform.Rotate(-Vector3.forward * fWheelSpeed);
		goWheelRL.transform.Rotate(-Vector3.forward * fWheelSpeed);
		goWheelRR.transform.Rotate(-Vector3.forward * fWheelSpeed);
        }
	}
}
