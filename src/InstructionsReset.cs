/*
 * Puts a rigidbody back at its starting position with zero velocity each time its object is
 * re-enabled.
 */
using UnityEngine;

public class InstructionsReset : MonoBehaviour {
	private Vector3 pos;
	private bool reset;

	// Use this for initialization
	void Start () {
		pos = transform.position;
		// Unity calls OnEnable before Start on the first activation, so this flag stays false
		// until pos has been captured, and that first OnEnable skips the reset.
		reset = true;
	}

	void OnEnable () {
		if (reset){
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			transform.position = pos;
		}
	}
}
