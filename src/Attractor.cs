/*
 * Each physics step, while the active player is nearer than maxDistance, pushes this body and the
 * player toward each other with equal and opposite inverse-square forces.
 */
using UnityEngine;
using System;

public class Attractor : MonoBehaviour {

	GameObject player;

	Rigidbody playerRb;

	public float suckMultiplier;

	Vector3 suckForce;

	public float maxDistance;

	void Start () {
		player = GameObject.FindWithTag ("Player");
		playerRb = player.GetComponent<Rigidbody> ();
	}
	
	void FixedUpdate ()
	{
		Vector3 playerVec = player.transform.position - this.gameObject.transform.position;
		float playerDistance = playerVec.magnitude;
		if ((playerDistance < maxDistance) & player.activeSelf) 
		{
			// For example, a multiplier of 100 at distance 5 gives a force of magnitude 4.
			suckForce = (Vector3.Normalize (playerVec) * suckMultiplier / Mathf.Pow (playerDistance, 2.0f));

			GetComponent <Rigidbody> ().AddForce (suckForce);
			playerRb.AddForce (-suckForce);
		}
	}

}
