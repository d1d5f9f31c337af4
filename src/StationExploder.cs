/*
 * Runs a station explosion from its Start: it swaps the drop-off point's models, pushes each
 * fragment outward and flashes the camera background white. Invoke schedules background dimming
 * after one second and light dimming after three. Update then lowers both every frame, while
 * FixedUpdate grows the trigger sphere until it reaches maxRadius.
 */
using UnityEngine;

public class StationExploder : MonoBehaviour {

	public GameObject[] deactivatedObjects = new GameObject[5];
	public GameObject[] activatedObjects = new GameObject[5];
	public GameObject[] stationPieces = new GameObject[4];

	private GameController gc;

	public Light exploLight;
	public SphereCollider explosionWave;

	public float expansionSpeed;
	public float maxRadius;
	public Camera mainCamera;
	private float brightness = 1f;

	private bool startDimming;
	private bool dimBg;

	public float lightDimmingSpeed;
	public float bgDimmingSpeed;

	public float stationForceMultip;


	void Start () {
		//Change models of Drop-Off-Point
		for (int i = 0; i < activatedObjects.Length; i++) {
			
			activatedObjects [i].SetActive (true);
		}
		for (int i = 0; i < deactivatedObjects.Length; i++) {
			
			deactivatedObjects [i].SetActive (false);
		}

		//Put Rotational force to station fragments
		for (int i = 0; i < stationPieces.Length; i++) {
			
			// The impulse points away from this object's center, with magnitude
			// stationForceMultip.
			Vector3 fragForce = (stationPieces [i].transform.position - transform.position).normalized *
			                    stationForceMultip;
			stationPieces [i].GetComponent<Rigidbody>().AddForce (fragForce, ForceMode.Impulse);
		}
			
		mainCamera.backgroundColor = Color.white;
		//Start Countdown until Background is visible again.
		Invoke ("StartDimming", 3f);
		Invoke ("ChangeBg", 1f);

	
	}

	void Update () {

		//Dim expostion-hadron
		if (startDimming & exploLight.intensity > 0f) {
			exploLight.intensity -= lightDimmingSpeed;
		}
		//Dim background
		if (dimBg & mainCamera.backgroundColor.r > 0f) {
			// brightness starts at 1 to match the white flash, and dimming stops once the red
			// channel reaches 0 or below.
			brightness -= bgDimmingSpeed;
			mainCamera.backgroundColor = new Color (brightness, brightness, brightness, 1f);
		}
	}

	void FixedUpdate () {
		
		//Enlarge Explosion-Collider
		if (explosionWave.radius < maxRadius) {
			// The radius grows by expansionSpeed per physics step, so it can overshoot maxRadius
			// by less than one step.
			explosionWave.radius += expansionSpeed;
		}	
	}

	//Countdown until background visible again.
	void StartDimming () {
		
		startDimming = true;
	}


	//Countdown until background visible again.
	void ChangeBg () {

		dimBg = true;
	}

}
