using UnityEngine;

public class SpaceStationRotator : MonoBehaviour {

	private Rigidbody rb;
	public float explosiveForce;
	private Vector3 explosionLocation;
	public GameController gc;
	private Quaternion rotationAmount;
	public GameObject returnSpot;
	public AudioSource exploSound;
	
	void Start () {
		rb = GetComponent<Rigidbody> ();
		transform.rotation = Random.rotation;
		rb.angularVelocity = Random.onUnitSphere * 0.1f;
		explosionLocation = new Vector3 (transform.position.x, 0f, transform.position.z);
	}

	void OnTriggerEnter(Collider other){
		// Refreshed each hit because the station may have moved since Start.
		explosionLocation = new Vector3 (transform.position.x, 0f, transform.position.z);
		//Add Rigidbody, workaround for return-Station mesh count problem
		if (other.tag == "WarpGate" & other.attachedRigidbody == null) {
			other.gameObject.AddComponent<Rigidbody> ();
			Rigidbody otherRb = other.attachedRigidbody;
			otherRb.useGravity = false;
			otherRb.mass = 10f;
			otherRb.angularDrag = 0f;
			otherRb.constraints = RigidbodyConstraints.FreezePositionY;
			// After the body is added, execution falls through and the gate also receives the
			// blast.
			returnSpot.SetActive (false);

		//check if player in area, then explode
		} else if (other.tag == "PlayerCollider") {
			gc.triggerDeath ();
			exploSound.Play ();
		} else {
			//other item can be junk or the invisible warp Gate
			//Check for Rigidbody, because the DropOff point has only a trigger without a body
			if (other.attachedRigidbody == null || other.tag == "SSremains") {
				// Bodiless triggers and station remains are excluded from the blast.
				return;
			}
		}

		//debris explodes from station middle
		other.attachedRigidbody.AddExplosionForce (explosiveForce, explosionLocation, 
			GetComponent<SphereCollider> ().radius, 0.0f, ForceMode.Impulse);
	}
}
