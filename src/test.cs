/*
 * Draws a Change button that sets this object's material color, specular color and emission to the
 * fixed dark grey and black values prepared in Start.
 */
using UnityEngine;

public class test : MonoBehaviour {
	
	private Color effectColor;
	private Color effectSpecColor;
	private Color effectEmissionColor;

	// Use this for initialization
	void  Start (){
	
		effectColor = new Color(0.098f, 0.098f, 0.098f);
		effectSpecColor = new Color(0.196f, 0.196f, 0.196f);
		effectEmissionColor = new Color(0f, 0f, 0f);
	
	}
	
	// Update is called once per frame
	void  Update () {
	
	}
	
	 void OnGUI(){
	
		// Repeated presses reapply the same values.
		if(GUI.Button(new Rect(0, 0, 100, 100), "Change")){
				transform.renderer.material.SetColor("_Color", effectColor);
				transform.renderer.material.SetColor("_SpecColor", effectSpecColor);
				transform.renderer.material.SetColor("_Emission", effectEmissionColor);
		}
	 }
}
