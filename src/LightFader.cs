using UnityEngine;

public class LightFader : MonoBehaviour {

	Light lightComponent;
	public float dimmingSpeed;
	public bool startDimming;

	// Use this for initialization
	void Start () {
		lightComponent = GetComponent<Light> ();
		startDimming = false;
	}
	
	// Update is called once per frame
	void Update () {
		if ((startDimming) & (lightComponent.intensity > 0f)) 
		{
			// Intensity drops by a fixed amount each frame, so the fade speed depends on frame
			// rate and can go slightly below zero.
			lightComponent.intensity -= dimmingSpeed;
		}
	}
}
