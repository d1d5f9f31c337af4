/*
 * Each physics step, places this object under its parent at a height of -1.
 */
using UnityEngine;


public class HaloPlacer : MonoBehaviour {
	
	float offsetY=-1;

	void FixedUpdate () {
		transform.position = new Vector3 (transform.parent.position.x, offsetY, transform.parent.position.z);
	}
}
