/*
 * Pulls this body and the tagged Player toward each other with an inverse-square force while they
 * are closer than maxDistance.
 */
using UnityEngine;

public class InstrAttractor : MonoBehaviour {

	private GameObject player;
	private Rigidbody playerRb;
	private GameController gc;

	public float suckMultiplier;
	private Vector3 suckForce;
	public float maxDistance;

	void Start () {

		player = GameObject.FindWithTag("Player");
		playerRb = player.GetComponent<Rigidbody> ();
	}

	void FixedUpdate () {
		//Gravitaionberechnung
		Vector3 distancePlayerSun = player.transform.position - gameObject.transform.position;
		float magnitude = distancePlayerSun.magnitude;

		if (magnitude < maxDistance) {
			// Force points from this object toward the player. For example, suckMultiplier 100 at
			// distance 5 gives a magnitude of 4, applied equally and oppositely to both bodies.
			suckForce = Vector3.Normalize (distancePlayerSun) * suckMultiplier / Mathf.Pow (magnitude, 2f);

			GetComponent<Rigidbody> ().AddForce (suckForce);
			playerRb.AddForce (-suckForce);
		}
	}
}
