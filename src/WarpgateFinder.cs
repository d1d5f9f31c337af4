/*
 * Watches this object's distance from the world origin against two radii taken from
 * GameController.areaRadius. Past warnRadius it shows a warning and a falling signal percentage.
 * Past lostRadius it starts the lost audio and a flicker of the minimap parts. After 7 seconds
 * outside while moving further out, it calls triggerLost. Update sets gettingLost and LateUpdate
 * uses it for the flicker.
 */
using UnityEngine;
using UnityEngine.UI;


public class WarpgateFinder : MonoBehaviour {
	private float distanceMeas;
	private float lastDistance;
	public Text warningText;
	public Text signalText;
	public GameObject playerBoundary;
	public Image indicator2;
	public MeshRenderer grid;
	public MeshRenderer warningCircle;
	public GameObject warningBorderMinimap;
	private float playAreaRadius;
	private float signalMsgLength;
	private float returnTime;
	public GameController gc;
	private float warnRadius;
	private float slope;
	private float constant;
	private float lostRadius;
	private float outOfBoundsTime;
	private bool gettingLost;
	public SoundFader lostAudioSource;
	private float toggleNextTime;
	public float flickerLength;
	public float warnMultip;

	// Use this for initialization
	void Start () {
		signalMsgLength = 2.0f;
		returnTime = 0;
		signalText.text = string.Empty;
		warningText.text = string.Empty;
		
		playAreaRadius = gc.areaRadius;
		lostRadius = playAreaRadius;
		// warnMultip is expected to be below 1 so that warnRadius sits inside lostRadius; equal
		// radii would make the divisions below divide by zero.
		warnRadius = playAreaRadius * warnMultip;
		
		Vector3 borderScale = warningBorderMinimap.transform.localScale;
		// The minimap border is scaled by lostRadius relative to 100; for example, a radius of 200
		// doubles it.
		warningBorderMinimap.transform.localScale = (lostRadius / 100) * borderScale;
		slope = -1 / (lostRadius - warnRadius);
		// Together these map distance to signal strength as (lostRadius - d) / (lostRadius -
		// warnRadius): 1 at warnRadius and 0 at lostRadius.
		constant = lostRadius / (lostRadius - warnRadius);
	}

	void LateUpdate(){
		// While lost, each of the three parts is redrawn visible or hidden at random,
		// independently, once every flickerLength seconds.
		if (gettingLost == true && Time.time > toggleNextTime) {
			indicator2.enabled = randomizeVisib();
			grid.enabled = randomizeVisib();
			warningCircle.enabled = randomizeVisib();

			
			toggleNextTime = Time.time + flickerLength;
		} else if (gettingLost == false) {
			indicator2.enabled = true;
			grid.enabled = true;
			warningCircle.enabled = true;
			
		}
	
	
	
	}

	private bool randomizeVisib(){
		// The integer Range excludes its maximum, so tf is 0 or 1 with even odds.
		int tf = Random.Range (0, 2);
		if (tf == 0) {
			return false;
		} else {
			return true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (gc.gameOver == false) {
			distanceMeas = transform.position.magnitude;
			
			
			
			if (distanceMeas > lostRadius && gettingLost == false) {
				outOfBoundsTime = Time.time;
				gettingLost =true;
				lostAudioSource.startPlaying();
			} else if(distanceMeas < lostRadius && gettingLost == true){
				gettingLost = false;
				lostAudioSource.fadeOut(1.0f);
				
			}
			
			// This check repeats every frame while the conditions hold, so triggerLost may be
			// called more than once.
			if (gettingLost == true && Time.time > outOfBoundsTime + 7.0f && distanceMeas > lastDistance){
				gc.triggerLost();
			}
			
			
			if (distanceMeas > warnRadius) {
				warningText.text = "You are venturing too far. Get closer to the warp gate!";
				float signalStr = slope * distanceMeas + constant;
				if (signalStr < 0) {
					signalStr = 0;
				}
				// The strength is rounded up to the next 10%. With warnRadius 80 and lostRadius
				// 100, a distance of 91 gives 0.45, and the ceiling of 4.5 times 10 shows 50%.
				signalText.text = "Warp gate signal strength: " + (Mathf.Ceil(signalStr * 10) * 10).ToString("f0") + "%";
				returnTime = Time.time;
			} else {
				
				warningText.text = string.Empty;
				// After coming back inside, 100% shows for signalMsgLength seconds. The Time.time
				// test keeps it hidden in the first 2 seconds of play, when returnTime is still 0.
				if (returnTime + signalMsgLength > Time.time && Time.time > signalMsgLength) {
					signalText.text = "Warp gate signal strength: 100%";
				} else {
					signalText.text = string.Empty;
				}
			}
			
		}
		// This runs even after game over, when distanceMeas is no longer updated, so it keeps the
		// last measured value.
		lastDistance = distanceMeas;
	}
}
