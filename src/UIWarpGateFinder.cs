using UnityEngine;

public class UIWarpGateFinder : MonoBehaviour {
	public float warpIndLimit;
	public GameObject player;

	// Update is called once per frame
	void Update () {
		// The angle of the player's x-z position from the origin rotates the arrow in screen z.
		float angle = Mathf.Atan2 (player.transform.position.x, player.transform.position.z) * Mathf.Rad2Deg;
		transform.rotation = Quaternion.Euler (0, 0, -angle);
	}
}
