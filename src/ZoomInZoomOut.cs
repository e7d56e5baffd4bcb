using UnityEngine;

public class ZoomInZoomOut : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Clamp of constants, so halo strength is always 0.5.
		RenderSettings.haloStrength=Mathf.Clamp(0.5f, 0.2f, 0.7f);
	}
}
