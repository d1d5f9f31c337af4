/*
 * Keyboard-driven title menu: up and down move a highlight among four selector objects, and space
 * or enter activates the highlighted entry. Start hides the sub-panels and shows the black screen.
 * Choosing an entry shows its panel and deactivates this menu object, so this Update stops reading
 * keys until the menu is shown again. Entry 0 instead sets the black screen fader's end state and
 * fades out the music.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameStarter : MonoBehaviour {

	public GameObject instructions;
	public GameObject instr3D;
	public GameObject[] selectors = new GameObject[4];
	public GameObject blackScreen;
	public GameObject controls;
	public GameObject hiScore;
	public GameObject credits;
	public GameObject options;

	public SoundFader music;

	/// <summary>
	/// Index of the highlighted entry, from 0 to 3; it starts at 0.
	/// </summary>
	private int selectorState;
	public AudioSource menuChoose;
	public AudioSource menuValidate;

	void Start () {
		instr3D.SetActive (false);
		instructions.SetActive (false);
		credits.SetActive (false);
		options.SetActive (false);
		blackScreen.SetActive (true);
	}

	void Update () {

		// The bounds keep selectorState between 0 and 3, one per selector, so the highlight stops
		// at either end rather than wrapping.
		if (Input.GetKeyDown ("down") & selectorState < 3) {
			selectorState += 1;
			changeSelection (selectorState);

		} else if (Input.GetKeyDown ("up") & selectorState > 0) {
			selectorState -= 1;
			changeSelection (selectorState);

		} else if (Input.GetKeyDown ("space") | Input.GetKeyDown("return") | Input.GetKeyDown("enter")) {
			pushBtn (selectorState);
		}
	}

	public void changeSelection(int btnNumber) {
		menuChoose.Play ();
		selectorState = btnNumber;

		// All selectors are switched off before the chosen one is lit, so only one highlight shows
		// at a time.
		for (int i = 0; i < selectors.Length; i++) {
			selectors [i].SetActive (false);
		}
		selectors [btnNumber].SetActive (true);
	}

	public void pushBtn(int btnNumber) {

		menuValidate.Play ();

		switch (btnNumber) {
		case 0: 
			blackScreen.SetActive (true);
			blackScreen.GetComponent<ScreenFaderTitle> ().endState = 1;
			music.fadeOut ();
			gameObject.SetActive(false);
			break;
		case 1:		
			//Browse Instructions, descriptions and controls
			hiScore.SetActive (false);
			instructions.SetActive (true);
			instr3D.SetActive (true);
			gameObject.SetActive(false);
			break;
		case 2:
			options.SetActive(true);
			gameObject.SetActive(false);
			break;
		case 3:
			//Browse Credits
			hiScore.SetActive (false);
			credits.SetActive (true);
			gameObject.SetActive(false);
			break;
		}
	}
}
