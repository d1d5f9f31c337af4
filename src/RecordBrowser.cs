/*
 * Runs a two-row confirm menu. Row 0 returns to the options screen without change. Row 1 first
 * writes 0 to the "HighScore" player preference and updates the scoreboard text. Both rows
 * reactivate optns and hide this menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecordBrowser : MonoBehaviour {
	public GameObject optns;
	public GameObject selector;
	public GameObject scoreBoard;
	private int selectorState;
	public Vector3 selectorMove;
	public AudioSource menuChoose;
	public AudioSource menuValidate;
	
	// Update is called once per frame
	void Update () {
		// The state only moves between 0 and 1, so the selector cannot pass either row.
		if (Input.GetKeyDown ("down") && selectorState == 0) {
			selectorState = 1;
			selector.transform.position = selector.transform.position - selectorMove;
			menuChoose.Play ();
		} else if (Input.GetKeyDown ("up") && selectorState == 1) {
			selectorState = 0;
			selector.transform.position = selector.transform.position + selectorMove;
			menuChoose.Play ();
		} else if (Input.GetKeyDown ("space")|| Input.GetKeyDown ("return")|| Input.GetKeyDown ("enter")) {
			pushBtn (selectorState);
		}
	}
	
	public void pushBtn (int btnNumber){
		menuValidate.Play ();
		switch (btnNumber) {
		case 0:
			break;
		case 1:
			PlayerPrefs.SetInt ("HighScore", 0);
			// The text is set directly because the stored value was just set to 0.
			scoreBoard.GetComponent<Text>().text = "Personal record: 0";
			break;
		}
		optns.SetActive(true);
		gameObject.SetActive(false);
	}
}
