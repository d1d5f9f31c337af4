/*
 * Moves a beam out and back along its local z axis. Each physics step moves it out by
 * forwardsSpeed and back by a backwardsSpeed that keeps growing, until z falls below 1.5; then it
 * resets and switches itself off. While active, touching an object tagged CollectPerson or
 * CollectPod spawns collectFX facing the player. Any rigidbody inside the trigger is pushed along
 * the player-to-object line, and the player gets an opposite push.
 */
using UnityEngine;

public class InstrTractorCtrl : MonoBehaviour {

	private float backwardsSpeed;
	public float forwardsSpeed;
	public float acceleration;
	public GameObject player;
	public GameObject collectFX;
	public float forceMultiplier;
	public float counterForceMultiplier;

	// Use this for initialization
	private void Start () {
		backwardsSpeed = 0;
		transform.localPosition = new Vector3 (0, 0, 2.0f);
		gameObject.SetActive (false);
	}
	
	private void FixedUpdate () {
		transform.localPosition += new Vector3 (0, 0, forwardsSpeed);
		transform.localPosition += new Vector3 (0, 0, -backwardsSpeed);
		// The net move per step is forwardsSpeed minus backwardsSpeed. With 0.5 and an
		// acceleration of 0.1, z goes 2, 2.5, 2.9, 3.2, 3.4, 3.5, then shrinks back.
		backwardsSpeed += acceleration;
		// Since the beam starts at z 2, this reset only fires once the retraction has passed its
		// starting point.
		if (transform.localPosition.z < 1.5) {
			transform.localPosition = new Vector3 (0, 0, 2.0f);
			backwardsSpeed = 0;
			gameObject.SetActive (false);
		}
	}

	private void OnTriggerEnter(Collider other){
		if (other.tag == "CollectPerson" || other.tag == "CollectPod") {
			GameObject fx = Instantiate (collectFX, other.transform.position, Quaternion.identity) as GameObject;
			fx.transform.LookAt (player.transform, Vector3.up);
		}
	}

	private void OnTriggerStay(Collider other){

		if (other.attachedRigidbody == null)
			return;

		// The force grows with distance from the player, and the sign of forceMultiplier decides
		// whether the object is pushed away or pulled in.
		var force = (other.transform.position - player.transform.position) * forceMultiplier;
		var counterForce = -force * counterForceMultiplier;

		other.attachedRigidbody.AddForce (force);
		player.GetComponent<Rigidbody> ().AddForce (counterForce);


	}
}
