/*
 * Cargo pickup for the instructions demo: trigger contacts with pod or person capsules fill a
 * three-slot cargo list and light matching indicator icons. Each enable clears the cargo and
 * restarts the timer that activates the tractor beam once, after tractorBeamTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class InstrPlayerCtrl : MonoBehaviour {

	enum Sounds {escape, Simpact, Mimpact, Limpact, collectSurvivor, thrustAudio, revAudio, dead};

	private Rigidbody rb;

	public GameObject[] personArray = new GameObject[3];
	public GameObject[] podArray = new GameObject[3];
	public GameObject[] vortexSpot = new GameObject[3];
	public GameObject vortexEffect;
	/// <summary>
	/// Codes in pickup order, 1 for a person and 3 for a pod. A code's list index is the indicator
	/// slot it lights.
	/// </summary>
	public List<int> cargoList = new List<int> ();
	public GameObject tractorBeam;
	private bool firedTractor;
	public float tractorBeamTime;

	private float startTime;

	void OnEnable () {
		cargoList.Clear ();
		deactivateAllItems ();
		startTime = Time.time;
		firedTractor = false;
	}

	private void deactivateAllItems(){
		for (int i = 0; i < 3; i++) {
			
			personArray [i].SetActive (false);
			
			podArray [i].SetActive (false);
		}
	}

	private void UpdateCargoIndicators(){

		deactivateAllItems ();
		
		int j = 0;
		while (j < cargoList.Count) {

			//Image: 1 = person; 3 = pod
			if (cargoList [j] == 1) {
				personArray [j].SetActive (true);
			} else if (cargoList [j] == 3) {
				podArray [j].SetActive (true);
			}
			j++;
		}
	}

	void OnTriggerEnter(Collider other){
		// The cap of three keeps index j within the three-element icon arrays.
		if (cargoList.Count < 3) {
			if (other.tag == "CollectPod" || other.tag == "CollectPerson") {
				
				switch (other.tag) {
					case "CollectPod":
						cargoList.Add (3);
						break;
					case "CollectPerson":
						cargoList.Add (1);
						break;
				}
					
				//Deactivate other capsule
				other.gameObject.SetActive (false);

				UpdateCargoIndicators ();
			}
		}
	}

	void Update () {
		// firedTractor stops this check from activating the beam a second time within one enable.
		if (Time.time > startTime + tractorBeamTime & !tractorBeam.activeSelf & !firedTractor) {
			tractorBeam.SetActive (true);
			firedTractor = true;
		}
	}

	private void DebugPrintCargo(){
		for (int i = 0; i < cargoList.Count; i++) {
		}
	}
}
