using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class GameController : MonoBehaviour
{

	public Text scoreText,
				timerText,
				gameOverText,
				escapeText,
				warpText,
				signalText,
				hiScoreNote,
				spawnWaitDebug,
				explosiveChanceDebug;

	/// <summary>
	/// Used to turn the score text white again 1.5 seconds after a rescue.
	/// </summary>
	float rescuedTime;	// the time you recently rescued someone.
			
	public bool warpOpen;				// warp gate is closed until a certain time passes.
	public bool gameOver;				// will be toggled if the player dies or escapes
	public GameObject playerBoundary;	//the player boundary sphere
	public GameObject objectBoundary;	// the object boundary sphere

	public float areaRadius;			// radius representing the size of the play area
	public float startWait;				// time in seconds the game waits before spawning hazards.

	public float timeLimit;				// total time limit in seconds for the player's progress before the warp opens...
	public float openWarpTime;

	float timer;
	public float startTime;		// starting time of each level
	public bool timerStarted;

	public float spawnWaitStart;			// in seconds, the time between each wave of hazards. Important later in
										// the 'UpdateSpawnWait() script, which is used to increase the difficulty over time
	float spawnWait;			// final value for spawn pause, between waves of hazards...
	public float minSpawnWait;

	public int startSpawnObjCount;
	public float startSpawnMinDist;
	public float startSpawnMaxDist;

	Vector3 spawnValues;		// Values for where the spawned object appears on screen	
	Vector3 spawnPosition;

	public float radialSpawnConeAngle;
	float radialSpawnDistance;

	int score;

	public float podChance, 
				personChance;	
	public float explosiveChanceMax;		// max chance for explosive spawn
	public float exploChanceStart;			// starting numerical chance for explosive spawn
	public float intenseTime;				// the run time before the main game experience happens
	private float explosiveChance;				// general chance for an explosive spawn at a given moment

	float spawnWaitSlope;
	float exploChanceSlope;

	public GameObject escapePod,
						person,
						smallJunk,
						midJunk,
						bigJunk,
						explosive;
					
	GameObject type;

	GameObject newObject;

	public GameObject openGateParticles;
	public GameObject finalExplosion;


	public SoundFader lostAudioSource;


	public GameObject[] deactOnGameOver = new GameObject[5]; // objects that will be deactivated on game over
	public GameObject minimap;		
								
	[SerializeField]
	float gcAngle;
	float gcRadialAngle;
	float warpMessageDuration = 7.0f; 
	public GameObject fadeToBlack;
	public static float minimapRange = 85f; //radius representing the minimap's visible range.

	public int GetScore()
	{
		return score;
	}


	void Start ()
	{
		fadeToBlack.SetActive(true);
		warpOpen = false;	
		gameOver = false;
		spawnWait = spawnWaitStart;
		gameOverText.text = string.Empty;
		escapeText.text = string.Empty;
		warpText.text = string.Empty;
		hiScoreNote.text = string.Empty;
		timer = timeLimit;
		// The spawn wait falls linearly from spawnWaitStart to minSpawnWait over timeLimit minus
		// intenseTime seconds. For example, with a start of 4, a minimum of 1, a limit of 300 and
		// an intenseTime of 60, the slope is -3/240 = -0.0125 per second. A timeLimit equal to
		// intenseTime divides by zero.
		spawnWaitSlope = (-1)*((spawnWaitStart - minSpawnWait) / ((timeLimit - intenseTime)));		// helps determine the agenda's spawn interval
		// The explosive chance rises linearly from exploChanceStart toward explosiveChanceMax over
		// the same span.
		exploChanceSlope = (-1)*(exploChanceStart - explosiveChanceMax)/((timeLimit - intenseTime));	// helps determine the agenda's explosive chance
		// The starting objects use explosiveChance before it has been updated, so it is still zero
		// here and none of them are explosive.
		SpawnStartObjects (startSpawnObjCount, startSpawnMinDist, startSpawnMaxDist);
		setPlayAreaSize (areaRadius);
		StartCoroutine (SpawnWaves ());
	}

	void SpawnStartObjects(int objectCount, float minDist, float maxDist)
	{
		for (int i = objectCount; i > 0; i--) 
		{
			SpawnObject (randomizeType(), Random.Range(0,360), Random.Range(minDist,maxDist));
		}
	}

	void setPlayAreaSize(float rad)
	{
		SphereCollider playColS = playerBoundary.GetComponent<SphereCollider> ();
		// The player boundary sits 100 units beyond the play area, and objects are destroyed 50
		// units beyond it.
		playColS.radius = areaRadius + 100f;
		SphereCollider obColS = objectBoundary.GetComponent <SphereCollider> ();
		obColS.radius = rad + 50f;
		// Radial spawns appear on the object boundary's radius.
		radialSpawnDistance = areaRadius + 50f;
	}



	IEnumerator SpawnWaves ()
	{
		yield return new WaitForSeconds (startWait);

		while (!gameOver) 
		{

			float radialSpawnDirection = Random.Range (0, 360);		// define the initial angle for all spawn scripts/cases.

			// The object is spawned first and the wait comes after, so the first wave appears as
			// soon as startWait ends.
			SpawnObjectRadial (radialSpawnDirection,radialSpawnDistance,radialSpawnConeAngle);
			yield return new WaitForSeconds (spawnWait);

			// the agendas
			explosiveChance = UpdateExploChance(timer);
			spawnWait = UpdateSpawnWait(timer);
		}
	}

	void Update()
	{
		// The first press starts the fade, and a second press while the fader is active loads the
		// title screen.
		if ((gameOver) & Input.GetKeyDown ("r"))
		{
			if (fadeToBlack.activeSelf)
			{
				Application.LoadLevel ("TitleScreen");
				return;
			}
			else
			{
				fadeToBlack.SetActive (true);
				fadeToBlack.GetComponent<ScreenFader> ().FadeBlackEnd ();
			}
		}

		explosiveChanceDebug.text = "explosiveChance = " + explosiveChance.ToString("f1");
		spawnWaitDebug.text = "spawnWait = " + spawnWait.ToString ("f1");


		//change the score color back to white
		if (Time.time > (rescuedTime + 1.5f)) {
			scoreText.color = Color.white;
		}


		if ((timerStarted) & (timer > 0))
		{
			// The timer counts down from timeLimit, measured from startTime.
			timer = (timeLimit - Time.time) + startTime;
			timerText.text = "TIME: " + timer.ToString ("f0");
		} 

		else if (timer <= 0)
		{
			// Once the timer reaches zero it stays there, since the countdown branch above needs a
			// positive timer.
			finalExplosion.SetActive (true);
		}
		// Each message is shown only during a 7-second window after its threshold is crossed; the
		// warp branch takes priority.
		if ((timer < openWarpTime) & (timer > (openWarpTime - warpMessageDuration)))
		{
			warpText.text = "The warp gate is now open for you. Evacuate quickly.";
			// warpOpen is never set back to false here, so the gate stays open.
			warpOpen = true;
			openGateParticles.SetActive (true);
		}
		else if ((timer < 30) & (timer > (30-warpMessageDuration)))
		{
			warpText.text = "30 seconds remaining. Evacuate immediately!";
		}
		else
		{
			warpText.text = string.Empty;
		}


	}
		

	GameObject randomizeType()
	{
		// dist is an integer from 1 to 100, so the chances work as percentage bands. For example,
		// with pod 20 and person 30, values 1 to 19 give a pod and 20 to 49 give a person.
		// Whatever falls outside all the bands becomes junk.
		int dist = Random.Range (1, 101);
		if (dist < podChance) {
			type = escapePod;
		}
		else if (dist < (podChance + personChance)) {
			type = person;
		}
		else if (dist < (podChance + personChance + explosiveChance)) {
			type = explosive;
		}
		else {
			//choose 1 of 3 junk types
			int subdist = Random.Range (1, 4);
			if (subdist == 1) {
				type = smallJunk;
			}
			else if (subdist == 2) {
				type = midJunk;
			}
			else {
				type = bigJunk;
			}
			
		}
		return type;
	}


	void SpawnObject(GameObject objectType, float angle, float distance)
	{
		newObject = Instantiate (objectType, PolarToCartesian(angle,distance), Quaternion.identity) as GameObject;
		RandomRotator rr = newObject.GetComponent<RandomRotator> ();
		// Every spawned prefab needs a RandomRotator component, or this line throws.
		rr.randomizeSpeed = true;
		rr.directionAngle = Random.Range (0, 360);
	}
		
	void SpawnObjectRadial (float angle, float distance, float coneAngle)
	{
		spawnValues = PolarToCartesian (angle, distance);
		// The direction points back across the circle toward the centre, with a random spread of
		// up to half the cone angle to either side.
		gcRadialAngle = angle - 180f;	//opposite side of the circle (towards the center
		gcRadialAngle += 0.5f * coneAngle;	// shift to the other edge of the cone.
		gcRadialAngle -= Random.Range (0f, coneAngle+1f);	//choose a direction from the cone.
		newObject = Instantiate (randomizeType(), spawnValues, Quaternion.identity) as GameObject;
		RandomRotator rr = newObject.GetComponent<RandomRotator> ();
		rr.randomizeSpeed = true;
		rr.directionAngle = gcRadialAngle;
	}

	void triggerGameOver(bool escapeSuccess)
	{
		// The record is saved only when the player escapes, and only if the score is higher than
		// the stored one.
		if (HighscoreBeat() & escapeSuccess)
		{
			PlayerPrefs.SetInt ("HighScore", score);
			PlayerPrefs.Save ();
			hiScoreNote.text ="A new personal record!";
		}
		else if (HighscoreBeat() & !escapeSuccess)
		{
			hiScoreNote.text ="Your record wasn't saved because you died. \n You must evacuate safely to save your personal record.";
		}

		warpText.enabled = false;
		//deactivate things when the game ends (like minimaps)
		for (int i = 0; i < deactOnGameOver.Length; i++) {
			
			// Every slot in the array must be filled, or game over throws.
			deactOnGameOver[i].SetActive (false);
		}
		// The wave loop checks gameOver, so it stops after its current wait finishes.
		gameOver = true;
		StopCoroutine (SpawnWaves());
	}

	public void triggerDeath()
	{
		triggerGameOver (false);
		gameOverText.text ="IT'S OVER";
		escapeText.text = "Press 'R' to restart.";
	}

	public void triggerLost()
	{
		//was too deep in space. Player lost 
		triggerGameOver (false);
		signalText.text = "Warp gate signal strength: 0%";
		gameOverText.text ="You got lost in space";
		escapeText.text = "Press 'R' to restart.";
		lostAudioSource.fadeOut (3f);
		fadeToBlack.SetActive (true);
		fadeToBlack.GetComponent<ScreenFader> ().FadeBlackLost ();
	}

	public void triggerEscape()
	{
		triggerGameOver (true);

		gameOverText.text ="You escaped!";
		escapeText.text = "You rescued " + score	 + " people! \n Press 'R' to restart.";

	}

	bool HighscoreBeat()
	{
		if ( score > PlayerPrefs.GetInt ("HighScore", 0))
		{
			return true;
		}
		return false;
	}

	public void AddScore(int newScoreValue)
	{
		score += newScoreValue;
		UpdateScore ();
	}

	void UpdateScore()
	{
		rescuedTime = Time.time;
		scoreText.text = "Survivors rescued: " + score;
		//change score text color to green.
		scoreText.color = Color.green;
	}


	float UpdateSpawnWait (float timeInput)
	{
		// The value is clamped from below so the wait never drops under minSpawnWait.
		float testValue = (spawnWaitSlope * (timeLimit - timeInput)) + spawnWaitStart;
		if (testValue <= minSpawnWait) {
			testValue = minSpawnWait;
		}
		return testValue;
	}

	float UpdateExploChance(float timeInput)
	{
		// The value is clamped to the range from 0 to explosiveChanceMax.
		float testValue = (exploChanceSlope * (timeLimit - timeInput)) + exploChanceStart;
		if (testValue < 0f) {
			testValue = 0f;
		} else if (testValue >= explosiveChanceMax) {
			testValue = explosiveChanceMax;
		}
		return testValue;
	}

	public static GameController getTheGameController()
	{
		GameObject gameControllerObject = GameObject.FindWithTag ("GameController");
		GameController gameController = gameControllerObject.GetComponent <GameController>();
		if (gameController == null)
		{
			Debug.Log ("Couldn't find 'GameController' script!");
		}
		return gameController;
	}
		
	// the returned Vector3 will have an elevation of zero
	public Vector3 PolarToCartesian (float angle, float distance)
	{
		// 0 degrees points along +x and 90 degrees along +z, with y kept at zero.
		float xVal = (distance) * (Mathf.Cos (angle * Mathf.Deg2Rad));
		float zVal = (distance) * (Mathf.Sin (angle * Mathf.Deg2Rad));
		return new Vector3 (xVal, 0.0f, zVal);
	}

}
