/*
 * Once the game controller reports the warp open, pulls the player toward the world origin with an
 * inverse-square force while between the two radii, and applies drag inside the inner radius.
 * Trigger contacts with the player's collider set the player controller's gate flag.
 */
using System;
using UnityEngine;

public class PlayerCollisions : MonoBehaviour {

	PlayerController pc;
	GameController gc;
	Rigidbody playerRb;
	public GameObject player;

	public float suckMaxRadius;
	public float suckMultiplier;
	public float suckMinRadius;
	public float dragValue;
	Vector3 suckForce;

	// Use this for initialization
	void Start () {
		playerRb = player.GetComponent<Rigidbody> ();
		GameObject player_obj = GameObject.FindWithTag ("Player");
		gc = GameController.getTheGameController ();
		pc = player_obj.GetComponent <PlayerController>();
	}


	void FixedUpdate () {
		if (gc.warpOpen)
		{	//Suck...
			// Drag is reset to zero every step, so it applies only while the player is inside
			// suckMinRadius.
			playerRb.drag = 0f;
			if ((player.transform.position.magnitude > suckMinRadius) & (player.transform.position.magnitude < suckMaxRadius)) {
				Vector3 playerVec = player.transform.position;
				float playerDistance = playerVec.magnitude;
				// For example, a multiplier of 400 at distance 10 gives a force of 4 pointing away
				// from the origin, so it is negated below.
				suckForce = (Vector3.Normalize (playerVec) * suckMultiplier / Mathf.Pow (playerDistance, 2.0f));
				playerRb.AddForce (-suckForce);//subtracted because it is sucking us towards the void.
			} else if (player.transform.position.magnitude < suckMinRadius) {
				//slow down!!!
				playerRb.drag = dragValue;
			}
		}
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "PlayerCollider")
		{
			pc.collidingWithGate = true;
		}
	}

	void OnTriggerExit (Collider other)
	{
		if (other.tag == "PlayerCollider")
		{
			// not colliding with the gate...
			pc.collidingWithGate = false;
		}
	}

}
