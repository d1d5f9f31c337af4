using UnityEngine;

public class PlayerBoundary : MonoBehaviour {
	void OnTriggerExit (Collider other)
		//triggered when player leave the central area of the scene...
	{
		if (other.tag == "PlayerCollider")
		{
			// Leaving the player boundary immediately ends the game as lost.
			GameController.getTheGameController ().triggerLost ();
		   
		}
	}

}
