using UnityEngine;
using System.Collections.Generic;

public class CargoCollector:MonoBehaviour {
	public bool collectedWTractor;	// bool to check if cargo was collected with tractor beam

	/// <summary>
	/// Maps a cargo tag to the points it is worth; a damaged pod scores nothing.
	/// </summary>
	static Dictionary<string, int> scoreValues = new Dictionary<string, int>
	{
		//direct score value in dictionary
		{"CargoPerson", 1},
		{"CargoWoman", 1},
		{"CargoCaptain", 2},
		{"CargoPod", 1},
		{"CargoPodwDamage", 0},
		{"CargoPodPlusOne", 2}
	};

	void OnTriggerEnter(Collider other)
	{
		//check if the other object is the player.
		switch (other.tag) 
		{
		// The last trigger entered decides the flag, so a later hull contact overrides a
		// tractor-beam contact.
		case "PlayerCollider":
			collectedWTractor = false;
			break;
		case "TractorBeam":
			collectedWTractor = true;
			break;
		}
	}

}
