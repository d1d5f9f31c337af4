/*
 * Runs the same extend-and-retract beam cycle as InstrTractorCtrl, with sound when it pulls back:
 * at the reset it fades out activateSource through its SoundFader and plays retractSource. While
 * active it pushes overlapping rigidbodies along the line from the player to the object and
 * applies the opposite force, scaled by counterForceMultiplier, to the player's rigidbody.
 */
using UnityEngine;

public class TractorBeamController : MonoBehaviour {

	private float backwardsSpeed;
	public float forwardsSpeed;
	public float acceleration;
	private float suckMultiplier;
	public GameObject player;
	public float forceMultiplier;
	public float counterForceMultiplier;
	public AudioSource activateSource;
	public AudioSource retractSource;

	// Use this for initialization
	private void Start () {
		backwardsSpeed = 0;
		transform.localPosition = new Vector3 (0, 0, 2.0f);
		// Start runs only on the first activation, so later activations begin from z 2, where the
		// reset in FixedUpdate leaves the beam.
		gameObject.SetActive (false);
	}
	
	private void FixedUpdate () {
		transform.localPosition += new Vector3 (0, 0, forwardsSpeed);
		transform.localPosition += new Vector3 (0, 0, -backwardsSpeed);
		backwardsSpeed += acceleration;
		if (transform.localPosition.z < 1.5) {
			transform.localPosition = new Vector3 (0, 0, 2.0f);
			backwardsSpeed = 0;
			// activateSource must carry a SoundFader component or this line fails.
			activateSource.GetComponent<SoundFader>().fadeOut();
			retractSource.Play();
			gameObject.SetActive (false);
		}
	}

		private void OnTriggerStay(Collider other){
			
			
			if (other.attachedRigidbody == null)
				return;
			
			// Because the force scales with the offset, an object twice as far from the player
			// gets twice the force.
			var force = (other.transform.position - player.transform.position) * forceMultiplier;
			var counterForce = -force * counterForceMultiplier;
			
			other.attachedRigidbody.AddForce (force);
			player.GetComponent<Rigidbody> ().AddForce (counterForce);
			
			
		}
}
