/*
 * Runs the in-game tutorial as a phase machine held in the static tutorialPhase. Phase 1 waits for
 * the first cargo. Phase 2 keeps a speech bubble beside the player and shows an arrow until the
 * score rises. Phase 3 shows a follow-up message for showMsgLength seconds. Phases 4 and 5 show a
 * pod bubble at the pod's cargo-slot row for 2.5 seconds, if the first pickup was not a pod. Phase
 * 6 disables the object. IsCarryingPod both tests the three pod indicators and records which slot
 * is active.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class Tutorials : MonoBehaviour {
	public GameObject getMeBubble;
	public GameObject outThereBubble;
	public GameObject getUsBubble;
	public GameObject warpGateArrow;
	/// <summary>
	/// This field is static, so every instance and other classes share one phase value.
	/// </summary>
	public static int tutorialPhase;
	private float returnedTime;
	private float collectedTime;
	public float showMsgLength;
	private GameController gc;
	private GameObject playerObject;
	private Camera mainCamera;
	private ArrayList cargoListTut;
	public float backOffset;
	public float sideOffset;
	public float xOffset;
	public float yOffset;
	public GameObject podInd1;
	public GameObject podInd2;
	public GameObject podInd3;
	public GameObject person3Ind;
	private PlayerController pcScript;
	private int cargoSlot;
	private bool collectedPodFirst;
	private float podCollectTime;
	private Vector3 getUsBubblePosition;
	private int endPhase;
	public static bool collectingPod;

	
	// Use this for initialization
	void Start () {
		if (!OptionsBrowser.tutorialsEnabled) {
			// Deactivating here does not end this call, so the rest of the setup still runs.
			gameObject.SetActive (false);
		}
		
		gc = GameController.getTheGameController();
		GameObject cam = GameObject.FindWithTag("MainCamera");
		mainCamera = cam.GetComponent<Camera>();
		tutorialPhase = 1;
		playerObject = GameObject.FindWithTag("Player");
		pcScript = PlayerController.getThePlayerController();
		getMeBubble.SetActive(false);
		outThereBubble.SetActive(false);
		warpGateArrow.SetActive(false);
		getUsBubble.SetActive(false);
		
		getUsBubblePosition = getUsBubble.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		if (tutorialPhase == 6) {
			gameObject.SetActive(false);
			
		} else if (tutorialPhase == 1 && pcScript.cargoList.Count == 1) {
			warpGateArrow.SetActive(true);
			getMeBubble.SetActive(true);
			if (IsCarryingPod () == true) {
				Text txt = getMeBubble.transform.GetChild(0).GetComponent<Text>();
				txt.text = "Thank gods you came. Please get us to that <color=yellow>warp gate</color>!";
				// A pod taken first gets the warp-gate text now, and this flag skips the separate
				// pod bubble in phase 4.
				collectedPodFirst = true;
			}
			collectedTime = Time.time;
			tutorialPhase = 2;
			
		} else if (tutorialPhase == 2){
			PlaceGetMeBubble();
			// The bubble hides after 7 seconds, but the phase only advances when the score rises
			// above 0.
			if (Time.time > collectedTime + 7f){
				getMeBubble.SetActive(false);
			}
			if (gc.GetScore() > 0){
				returnedTime = Time.time;
				warpGateArrow.SetActive(false);
				getMeBubble.SetActive(false);
				outThereBubble.SetActive(true);
				tutorialPhase = 3;
			}
			
		}else if (tutorialPhase == 3 && Time.time - returnedTime > showMsgLength){
			// The bubbles are destroyed rather than hidden, so they cannot be shown again in this
			// scene.
			Destroy(outThereBubble);
			Destroy(getMeBubble);
			tutorialPhase = 4;
			
		} else if (tutorialPhase == 4 && IsCarryingPod() == true && collectedPodFirst == false){
			podCollectTime = Time.time;
			getUsBubble.SetActive(true);
			// Each cargo slot below the first moves the bubble down by 50 units; for example, slot
			// 3 sits 100 units lower. cargoSlot comes from the IsCarryingPod call in the condition
			// above.
			switch(cargoSlot){
			case 1:
				getUsBubble.transform.localPosition = getUsBubblePosition;
				break;
			case 2:
				getUsBubble.transform.localPosition = getUsBubblePosition + new Vector3(0,-50,0);
				break;
			case 3:
				getUsBubble.transform.localPosition = getUsBubblePosition + new Vector3(0,-100,0);
				break;
			}
			tutorialPhase = 5;
			
		} else if (tutorialPhase == 5 && Time.time > podCollectTime + 2.5f){
			getUsBubble.SetActive(false);
			tutorialPhase = 6;
		}
		
	}
	
	/// <summary>
	/// Checks the indicators in order 1, 2, 3, so the lowest active slot wins and is stored in
	/// cargoSlot as a side effect.
	/// </summary>
	private bool IsCarryingPod(){ 
		if (podInd1.activeSelf == true) {
			cargoSlot = 1;
			return true;
		} else if (podInd2.activeSelf == true) {
			cargoSlot = 2;
			return true;
		} else if (podInd3.activeSelf == true) {
			cargoSlot = 3;
			return true;
		} else {
			
			return false;
		}
	}
	
	
	private void PlaceGetMeBubble(){
		
		
		// The anchor is sideOffset to the side of the player and backOffset behind, in the
		// player's own frame. It is projected to screen pixels and then shifted by xOffset and
		// yOffset.
		Vector3 position = playerObject.transform.TransformPoint(sideOffset, 0f, -backOffset);
		Vector3 screenposition = mainCamera.WorldToScreenPoint(position);
		
		screenposition += new Vector3(xOffset,yOffset,0);
		getMeBubble.GetComponent<RectTransform>().position = screenposition;
	}
}
