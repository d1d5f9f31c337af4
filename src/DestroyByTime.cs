using UnityEngine;

public class DestroyByTime : MonoBehaviour {

	public float lifetime;

	// Use this for initialization
	void Start () {
		// Destroys the object after the given number of seconds; zero destroys it at the end of
		// the frame.
		Destroy (gameObject, lifetime);
	}

}
