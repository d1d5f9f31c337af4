/*
 * Each physics step, turns this object to face the fixed world point (0, -15, 0).
 */
using UnityEngine;

public class PointAtTarget : MonoBehaviour {

	void FixedUpdate () {
		transform.LookAt (new Vector3 (0f, -15f, 0f));
	}
}
