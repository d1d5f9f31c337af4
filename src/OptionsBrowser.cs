/*
 * Runs the options menu as a four-row selector: 0 toggles music, 1 toggles tutorials, 2 opens the
 * record screen and 3 returns to the title. The static musicEnabled and tutorialsEnabled flags
 * hold the choices beyond this object; ScreenFaderTitle and Tutorials read them. Each toggle
 * graphic sits at its captured enabled position, or offset by togglerMove when the option is off.
 */
using UnityEngine;


public class OptionsBrowser : MonoBehaviour {
	public GameObject titleScreen;
	public GameObject selector;
	public GameObject selectorMusic;
	public GameObject selectorTut;
	public GameObject recordScreen;
	private int selectorState;
	public Vector3 selectorMove;
	public Vector3 togglerMove;
	public AudioSource music;
	public Vector3 enabledLocM;
	public Vector3 enabledLocT;
	/// <summary>
	/// These static fields keep their values between scene loads, so a choice made here still
	/// applies after the main scene starts.
	/// </summary>
	public static bool musicEnabled = true;
	public static bool tutorialsEnabled = true;
	public AudioSource menuChoose;
	public AudioSource menuValidate;
	
	// Use this for initialization
	void Start () {
		// The toggles' current positions are taken as the enabled positions, before any offset is
		// applied for a disabled option.
		enabledLocM = selectorMusic.transform.position;
		
		enabledLocT = selectorTut.transform.position;
		
		if (!musicEnabled){
			selectorMusic.transform.position = selectorMusic.transform.position + togglerMove;
		}
		if (!tutorialsEnabled){
			selectorTut.transform.position = selectorTut.transform.position + togglerMove;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The selector moves by one selectorMove per row and stays between row 0 and row 3.
		if (Input.GetKeyDown ("down") && selectorState < 3) {
			menuChoose.Play ();
			selectorState += 1;
			selector.transform.position = selector.transform.position - selectorMove;
		} else if (Input.GetKeyDown ("up") && selectorState > 0) {
			menuChoose.Play ();
			selectorState -= 1;
			selector.transform.position = selector.transform.position + selectorMove;
		} else if (Input.GetKeyDown ("space")|| Input.GetKeyDown ("return")|| Input.GetKeyDown ("enter")) {
			pushBtn (selectorState);
		} else if (Input.GetKeyDown ("return")|| Input.GetKeyDown ("return")|| Input.GetKeyDown ("enter")||
		           Input.GetKeyDown ("right")|| Input.GetKeyDown ("left")) {
			switch (selectorState) {
			case 0:
				pushBtn (selectorState);
				break;
			case 1:
				pushBtn (selectorState);
				break;
			}
		}
	}
	
	public void pushBtn (int btnNumber){
		menuValidate.Play ();
		switch (btnNumber) {
		case 0:
			toggleMusic();
			break;
		case 1:
			toggleTutorials();
			break;
		case 2:
			recordScreen.SetActive(true);
			gameObject.SetActive(false);
			break;
		// Going back to the title leaves selectorState and the selector where they are, so the
		// menu reopens on the same row.
		case 3:
			titleScreen.SetActive(true);
			gameObject.SetActive(false);
			break;
		}
	}
	
	private void toggleMusic(){
		if (!musicEnabled) {
			selectorMusic.transform.position = enabledLocM;
			musicEnabled = true;
			music.Play();
		} else if (musicEnabled) {
			// Positions come from the stored enabled location rather than from the current one, so
			// repeated toggling cannot make the offset drift.
			selectorMusic.transform.position = enabledLocM + togglerMove;
			musicEnabled = false;
			music.Stop();
		}
	}
	
	private void toggleTutorials(){
		if (!tutorialsEnabled) {
			selectorTut.transform.position = enabledLocT;
			tutorialsEnabled = true;
		} else if (tutorialsEnabled) {
			selectorTut.transform.position = enabledLocT + togglerMove;
			tutorialsEnabled = false;
		}
	}
}
