/*
 * On start, gives the body a random tumble and a one-time velocity push in the XZ plane,
 * optionally with a random speed and heading.
 */
using UnityEngine;

public class RandomRotator : MonoBehaviour {

	public bool randomizeSpeed;
	public bool randomizeDirection;
	public float tumble;

	public float speedMultiplier;
	private Rigidbody rb;

	public float directionAngle;
	private Vector3 directionVector;
	public float minSpeed;
	public float maxSpeed;

	void Start () {
		rb = GetComponent<Rigidbody> ();
		rb.angularVelocity += tumble*Random.insideUnitSphere;
		if (randomizeSpeed) {
			speedMultiplier = Random.Range (minSpeed, maxSpeed);
		}
		if (randomizeDirection) {
			// The integer overload yields whole degrees from 0 to 359.
			directionAngle = Random.Range (0, 360);
		}
		// The angle is measured from +X toward +Z, so 90 degrees gives (0, 0, 1);
		// getDirectionVector returns this heading.
		directionVector = new Vector3(Mathf.Cos(Mathf.Deg2Rad * directionAngle), 0f, Mathf.Sin(Mathf.Deg2Rad * directionAngle));
		Vector3 throttle = new Vector3 (directionVector.x * speedMultiplier, 0f, directionVector.z * speedMultiplier);
		rb.velocity += throttle;
	}

	public Vector3 getDirectionVector (){
		return directionVector;
	}
}
