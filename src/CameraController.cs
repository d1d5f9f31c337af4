/*
 * Each frame, after all movement, sets the camera to its starting position moved by however far
 * the player has travelled since Start.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	public GameObject Player;
	private Vector3 offset;
	private Vector3 playerStartPoint;

	void Start ()
	{
		offset = transform.position;
		playerStartPoint = Player.transform.position;
	}

	// Update is called once per frame
	void LateUpdate () 
	{
		transform.position = Player.transform.position + offset - playerStartPoint;
	}
		
}
