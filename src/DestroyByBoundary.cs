/*
 * Destroys objects that leave this trigger, except the player and the warp gate; explosives also
 * destroy their parent.
 */
using UnityEngine;

public class DestroyByBoundary : MonoBehaviour
{
	void OnTriggerExit (Collider other)
	{
		if (other.tag == "PlayerCollider" | other.tag == "WarpGate")
		{
			return;
		}
		if (other.tag == "Explosive")
		{
			Destroy (other.transform.parent.gameObject);
		}
			
		Destroy (other.gameObject);
	}
}
