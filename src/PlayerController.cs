/*
 * Player ship control: FixedUpdate turns arrow-key and horizontal input into thrust along the
 * ship's heading and yaw torque. It also measures per-step acceleration, so sudden jolts while
 * touching junk cost hull points. Trigger contacts with pod or person capsules fill a three-slot
 * cargo list, add pod mass and light HUD slots. While collidingWithGate is set, Update unloads the
 * cargo for score or, with the warp open and no cargo, runs a countdown to escape. Hull damage
 * updates a ten-bar life display and a percentage, and reaching zero reports death to the
 * GameController.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour {

	private Rigidbody rb;

	/// <summary>
	/// The values index audioSource, so the inspector array must list its sources in this order.
	/// </summary>
	enum Sounds {activateBeam, 
		returnSurvivor, 
		escape, 
		Simpact, 
		Mimpact, 
		Limpact, 
		collectSurvivor, 
		thrustAudio, 
		revAudio, 
		teleportSurvivor
	};
		
	/// <summary>
	/// Each bar stands for 5 hull points, so ten bars represent a full hull of 50.
	/// </summary>
	public Image[] lifeBar = new Image[10];
	public Text escapeText;
	public Text speedText;
	public float speedMultiplier;
	public float boostMultiplier;
	public float turnMultiplier;
	private float throttleInput;

	private GameObject frontEngines;
	private GameObject backEngines;

	private float shipRotationAngle;
	private float ejectAngle;
	private Vector3 directionVector;

	public float capsuleMass;
	private float beginningMass;
	private float warpEnterTime;
	public float warpWait;
	private bool escaping;

	private GameController gameController;

	public GameObject tractorBeam;

	public int playerHull;
	public float accelLimit;
	private Vector3 acceleration;
	private Vector3 lastVelocity;

	private float damageTakenTime;
	public Text damageText;

	public GameObject[] personArray = new GameObject[3];
	public GameObject[] podArray = new GameObject[3];
	public GameObject[] cargoPersonArray = new GameObject[3];
	public GameObject[] cargoPodArray = new GameObject[3];
	public GameObject[] cargoEmptyArray = new GameObject[3];
	public GameObject[] cargoSlotArray = new GameObject[3];
	public GameObject[] vortexSpot = new GameObject[3];
	/// <summary>
	/// Codes in pickup order, 1 for a person and 3 for a pod. Each code is also the score the item
	/// earns on unloading, and its list position picks the HUD slot.
	/// </summary>
	public List<int> cargoList = new List<int>();
	private GameObject newObject;
	public bool collidingWithGate;
	private RandomRotator rotatorScript;
	public GameObject escapePod;
	public GameObject person;

	private float collectTime;
	private float returnTime;
	private bool colorReset;
	private float pushBackMultiplier;
	private string cargoMessage;
	private Color slotStartColor;
	public GameObject vortexEffect;
	public GameObject warpGate;
	public AudioSource[] audioSource;
	private string collidingWJunk;
	public GameObject collectFX;

	void Start () {
		// The original slot color is captured so that highlights can later be restored.
		slotStartColor = cargoSlotArray [0].GetComponent<Image> ().color;

		gameController = GameController.getTheGameController ();

		frontEngines = GameObject.FindWithTag ("FrontEngines");
		backEngines = GameObject.FindWithTag ("BackEngines");
		damageText.text = "HULL: 100%";

		rb = GetComponent<Rigidbody> ();
		rb.maxAngularVelocity = 15f;
		// Unloading restores this base mass, removing the capsuleMass added for each pod.
		beginningMass = rb.mass;
		collidingWithGate = false;
		escaping = false;
		deactivateAllItems ();
	}

	/// <summary>
	/// Resets every slot to empty; UpdateCargoIndicators relies on this before lighting the filled
	/// slots.
	/// </summary>
	private void deactivateAllItems(){
		for (int i = 0; i < 3; i++) {
			cargoEmptyArray [i].SetActive (true);

			personArray [i].SetActive (false);
			cargoPersonArray [i].SetActive (false);
			
			podArray [i].SetActive (false);
			cargoPodArray[i].SetActive (false);
		}
	}

	private void UpdateCargoIndicators(){

		deactivateAllItems ();

		int j = 0;
		while (j < cargoList.Count) {

			//Image: 1 = person; 3 = pod
			if (cargoList [j] == 1) {
				cargoEmptyArray [j].SetActive (false);
				personArray [j].SetActive (true);
				cargoPersonArray [j].SetActive (true);
			} else if (cargoList [j] == 3) {
				cargoEmptyArray [j].SetActive (false);
				podArray [j].SetActive (true);
				cargoPodArray [j].SetActive (true);
			}
			j++;
		}
	}

	private void OnTriggerEnter(Collider other){
		// The cap of three keeps cargo indices within the three-slot arrays.
		if ((other.tag == "CollectPod" || other.tag == "CollectPerson") & cargoList.Count < 3 & !gameController.gameOver) {
			
			switch (other.tag){
				case "CollectPod":
					rb.mass += capsuleMass;
					cargoList.Add (3);
					break;
				case "CollectPerson":
					cargoList.Add (1);
					break;
			}
				
			//Destroy other capsule and its child
			Destroy (other.transform.parent.gameObject);
			collectTime = Time.time; 

			UpdateCargoIndicators ();
			//Green Space-Stripes
			cargoSlotArray [cargoList.Count - 1].GetComponent<Image> ().color = Color.green;
			colorReset = true;

			// other must carry a CargoCollector. Its flag chooses the teleport sound and effect
			// over the plain pickup sound.
			if (other.GetComponent<CargoCollector> ().collectedWTractor) {
				audioSource [(int)Sounds.teleportSurvivor].Play ();
				GameObject FX = Instantiate(collectFX,other.transform.position,Quaternion.identity) as GameObject;
				FX.transform.LookAt (transform, Vector3.up);
			} else {
				audioSource [(int)Sounds.collectSurvivor].Play ();
			}
		}	

		//Check for collision with junk
		if (other.tag == "SmallJunk" | other.tag == "MidJunk" | other.tag == "BigJunk") {
			// Remembers the last junk tag touched. FixedUpdate uses it to size impact damage, and
			// OnTriggerExit clears it.
			collidingWJunk = other.tag;
		}
	}

	void Update () {
		
		//reset Color after 0.5s
		if (colorReset & Time.time > returnTime + 1.5f & Time.time > collectTime+0.5f){
			for (int i = 0; i < 3; i++) {
				cargoSlotArray [i].GetComponent<Image> ().color = slotStartColor;
				colorReset = false;
			}
		}

		if (!gameController.gameOver) {
			if (Input.GetKeyDown ("up")) {
				audioSource [(int)Sounds.thrustAudio].GetComponent<SoundFader> ().startPlaying ();
			} else if (Input.GetKeyUp ("up")) {
				audioSource [(int)Sounds.thrustAudio].GetComponent<SoundFader> ().fadeOut ();
			}

			if (Input.GetKeyDown ("down")) {
				audioSource [(int)Sounds.revAudio].GetComponent<SoundFader> ().startPlaying ();
			} else if (Input.GetKeyUp ("down")) {
				audioSource [(int)Sounds.revAudio].GetComponent<SoundFader> ().fadeOut ();
			}
				
			//Activate Tractor-Beam on SPACE
			if (Input.GetKeyDown ("space") & !tractorBeam.activeSelf) {
				tractorBeam.SetActive (true);
				audioSource [(int)Sounds.activateBeam].GetComponent<SoundFader> ().startPlaying ();
			}


			//Loading and Escaping
			if (collidingWithGate) {
				// Cargo is unloaded first; the escape countdown only runs on frames when the hold
				// is empty and the warp is open.
				if (cargoList.Count > 0) { // Start of return-process

					audioSource[(int)Sounds.returnSurvivor].Play();
					//Cyan Space-Stripes
					for (int i = 0; i < 3; i++) {
						cargoSlotArray [i].GetComponent<Image> ().color = Color.cyan;
					}

					int loadScore = 0;
					for (int i = 0; i < cargoList.Count; i++) {
							
						//Vortex on person, add score
						GameObject FX = Instantiate (vortexEffect, personArray[i].transform.position, Quaternion.identity) as GameObject;
						FX.transform.parent = vortexSpot [i].transform;
						// Codes add up as score: two persons and a pod give 1 + 1 + 3 = 5.
						loadScore += cargoList [i];
							
						}
					cargoList.Clear ();
					rb.mass = beginningMass;
					gameController.AddScore (loadScore);
					UpdateCargoIndicators ();

					colorReset = true;
					returnTime = Time.time;

				} else if (escaping & gameController.warpOpen) {
					AudioSource clip = audioSource [(int)Sounds.escape];
					if (!clip.isPlaying) {
						clip.GetComponent<SoundFader> ().startPlaying ();
					}
					//Display countdown
					escapeText.text = "Escaping in " + (warpWait - Mathf.FloorToInt (Time.time - warpEnterTime)).ToString ("f0");

					//Warp-Out if enough time passed
					if (warpEnterTime + warpWait < Time.time) {
						gameController.triggerEscape ();
						gameObject.SetActive (false);
					}

				} else if (!escaping & gameController.warpOpen) {
					//Escaping = true, Timer start
					warpEnterTime = Time.time;
					escaping = true;
				}
			} else if (!collidingWithGate & gameController.warpOpen) {
				//Escaping reset (ship left Drop-Off Point)
				escapeText.text = string.Empty;
				escaping = false;
				audioSource [(int)Sounds.escape].GetComponent<SoundFader> ().fadeOut ();
			}
		}
			



	}

	//Check for collision with junk at Trigger-Exit
	private void OnTriggerExit(Collider other){
		if (other.tag == "SmallJunk" | other.tag == "MidJunk" | other.tag == "BigJunk") {
			collidingWJunk = string.Empty;
		}
	}

	/// <summary>
	/// Lowers the hull and shows the percentage in red. At zero it clamps the hull and reports
	/// death. FixedUpdate restores white and trims the bars 1.2 s later.
	/// </summary>
	public void takeDamage(int damage){

		ChangeDamageIndColor (Color.red);

		//Minus Life Points, set color to red
		playerHull -= damage;
		damageTakenTime = Time.time;
		// Percentage against lifeBar.Length * 5, with integer math. For example, hull 35 with ten
		// bars shows 35 * 100 / 50 = 70%.
		damageText.text = "HULL: " + playerHull * 100 / (lifeBar.Length * 5) + "%";
		damageText.color = Color.red;

		//Destroy ship if Life Points 0 or lower
		if (playerHull <= 0) {
			playerHull = 0;
			damageText.text = "HULL: 0%";

			gameController.triggerDeath ();

		}

		ChangeDamageIndColor (Color.white);

	}

	//Turn off life indicator bars if player looses health
	private void UpdateDamageIndicators(){

		// Disables bars from the top down to index playerHull / 5. For example, hull 35 disables
		// bars 9, 8 and 7, leaving bars 0 to 6 lit.
		for (int i = lifeBar.Length - 1; i >= playerHull / 5; i--) {
			lifeBar[i].enabled = false;
		}
	}

	//Change Health Bars
	private void ChangeDamageIndColor(Color changedColor){

		// Recolors only the bars still standing for the current hull.
		for(int i = 0; i < playerHull / 5; i++){
			lifeBar [i].color = changedColor;
		}
	}

	private void DebugPrintCargo(){
		for (int i = 0; i < cargoList.Count; i++) {
			cargoMessage = cargoMessage + cargoList [i] + ",";
		}
		cargoMessage = string.Empty;
	}

	//Movement and Acceleration Calculation
	void FixedUpdate () {	

		if (!gameController.gameOver) {
			
			// Velocity change per physics step; a sudden jump from a crash is what triggers damage
			// below.
			acceleration = (rb.velocity - lastVelocity) / Time.fixedDeltaTime;
			lastVelocity = rb.velocity;

			//Show Speed in Text
			float speed = rb.velocity.magnitude;
			speedText.text = "Speed: " + speed.ToString ("f0") + "m/s";

			//Add "DANGER" if ship is too fast
			if (speed > 30f) {
				speedText.text = "Speed: " + speed.ToString ("f0") + "m/s; DANGER";
			}

			//Change Health Bars
			if (Time.time > damageTakenTime + 1.2f) {
				damageText.color = Color.white;

				UpdateDamageIndicators ();
				ChangeDamageIndColor (Color.white);
			}

			throttleInput = 0f;

			//Increase speed on "up"
			if (Input.GetKey ("up")) {
				backEngines.SetActive (true);
				// Forward thrust is speedMultiplier * boostMultiplier, while braking uses
				// speedMultiplier alone; holding both keys applies the difference.
				throttleInput += speedMultiplier * boostMultiplier;
			} else {
				backEngines.SetActive (false);
			}

			//Brakes (not Reverse!) on "down"
			if (Input.GetKey ("down")) {
				frontEngines.SetActive (true);
				throttleInput -= speedMultiplier;
			} else {
				frontEngines.SetActive (false);
			}

			float rotationInput = Input.GetAxis ("Horizontal") * turnMultiplier;

			//get Direction
			shipRotationAngle = transform.eulerAngles.y;
			// Heading on the XZ plane from yaw alone: 0 degrees gives (0, 0, 1) and 90 degrees
			// gives (1, 0, 0).
			directionVector = new Vector3 (Mathf.Sin (Mathf.Deg2Rad * shipRotationAngle), 0f, Mathf.Cos (Mathf.Deg2Rad * shipRotationAngle));

			//Movement
			Vector3 movement = new Vector3 (throttleInput * directionVector.x, 0f, throttleInput * directionVector.z);
			rb.AddForce (movement);
			rb.AddTorque (Vector3.up * rotationInput, ForceMode.Force);

		
		} else if (gameController.gameOver) {
			frontEngines.SetActive (false);
			backEngines.SetActive (false);
			rb.angularDrag = 0f;
		}
		//Damage if accel too high
		if (acceleration.magnitude > accelLimit & Time.time > damageTakenTime + 0.3 & playerHull > 0) {

			switch (collidingWJunk) {
				case "SmallJunk":
					takeDamage (10);
					audioSource[(int)Sounds.Simpact].Play ();
					break;
				case "MidJunk":
					takeDamage (15);
					audioSource[(int)Sounds.Mimpact].Play ();
					break;
				case "BigJunk":
					takeDamage (20);
					audioSource[(int)Sounds.Limpact].Play ();
					break;
			}
		}
	}

	/// <summary>
	/// Finds the object tagged Player and returns its PlayerController.
	/// </summary>
	public static PlayerController getThePlayerController(){

		GameObject playerObject = GameObject.FindWithTag ("Player");
		PlayerController playerController = playerObject.GetComponent<PlayerController>();
		return playerController;
	}
}
