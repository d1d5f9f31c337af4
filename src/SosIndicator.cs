/*
 * Marker that hovers above its parent at a fixed random height and shows only while the Player is
 * within the minimap range.
 */
using UnityEngine;

public class SosIndicator : MonoBehaviour {

	private float randomY;
	private MeshRenderer meshRenderer;

	private GameObject player;
	private float distanceLimit;

	void Start () {
		meshRenderer = GetComponent<MeshRenderer> ();
		meshRenderer.enabled = false;
		// Random.Range(0, 100) yields 0 to 99, so heights run from 5.0 to 14.9.
		randomY = (Random.Range (0, 100) + 50) * 0.1f;
		distanceLimit = GameController.minimapRange;

		player = GameObject.FindWithTag ("Player");
	}

	void Update () {
		if (Vector3.Distance (player.transform.position, gameObject.transform.position) > distanceLimit) {
			meshRenderer.enabled = false;
		} else {
			meshRenderer.enabled = true;
		}

		// Rotation and position are set every frame, so the parent's rotation and height do not
		// carry over to the marker.
		gameObject.transform.rotation = Quaternion.Euler (90f, 0, 0f);

		gameObject.transform.position = new Vector3 (transform.parent.position.x, randomY,
			transform.parent.position.z);
			
	}

}
