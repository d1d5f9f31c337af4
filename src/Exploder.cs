/*
 * When the player's collider enters this trigger, pushes every rigidbody within explosionRadius
 * away, spawns the explosion effect, destroys the parent object and deals 30 damage through the
 * player controller found in Start.
 */
using UnityEngine;

public class Exploder : MonoBehaviour {
	public float explosionForce;
	public float explosionRadius;
	public GameObject explosion;

	PlayerController pc;

	void Start ()
	{
		pc = PlayerController.getThePlayerController ();
	}

	void Explode ()
	{
		Collider[] colliders = Physics.OverlapSphere (transform.position,explosionRadius);
		foreach (Collider hit in colliders) {
			if (hit.attachedRigidbody == null)
				continue;
			// With an upward modifier of 0 and Impulse mode, each body gets an instant push that
			// is weaker the farther it is from the centre.
			hit.attachedRigidbody.AddExplosionForce (explosionForce, transform.position, explosionRadius, 0.0F, ForceMode.Impulse);
		}
		Instantiate (explosion, transform.position, Quaternion.identity);
		Destroy (transform.parent.gameObject);
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "PlayerCollider") 
		{
			Explode ();
			pc.takeDamage (30);
		}
	}
}
