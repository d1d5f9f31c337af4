/*
 * Appends the saved high score, or 0 if none is stored, to this object's Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class HiScoreGetter : MonoBehaviour {

	void Start () {
		int gotScore = PlayerPrefs.GetInt ("HighScore", 0);
		GetComponent<Text> ().text += gotScore;
	}
	
}
