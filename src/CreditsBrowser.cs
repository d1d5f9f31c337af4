/*
 * Credits panel that hides itself and shows the title and high-score objects again when space or
 * the Ok button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsBrowser : MonoBehaviour {

	public GameObject title;
	public GameObject hiScore;
	public AudioSource menuValidate;

	void Update () {

		if (Input.GetKeyDown ("space")) {
			ReturnToMenu ();
		}
	}
	//Return on pressing the Ok Button
	public void ReturnToMenu () {

		menuValidate.Play ();
		gameObject.SetActive(false);
		title.SetActive(true);
		hiScore.SetActive(true);
	}
}
