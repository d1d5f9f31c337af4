/*
 * Fades a black overlay by changing its renderer's alpha by fadeSpeed each frame. With endState 0
 * it fades in from black, then shows the GUI, title screen and high score and turns itself off.
 * With endState 1 it hides the GUI, fades to black and loads "MainScene" once fully opaque.
 */
using UnityEngine;


public class ScreenFaderTitle : MonoBehaviour {
	public float fadeSpeed;
	private float alpha;
	public GameObject guiCanvas;
	public int endState; //0 = fade into reality
	public GameObject titleScreen;
	public GameObject hiScore;
	public AudioSource music;

	
	// Use this for initialization
	void Start () {
		if (OptionsBrowser.musicEnabled) {
			music.Play ();
		}
		alpha = 1;
		GetComponent<Renderer> ().material.color = new Color (0, 0, 0, alpha);
		guiCanvas.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		if (endState == 0) {
			// The fade steps once per frame, not by time: a fadeSpeed of 0.02 takes 50 frames to
			// clear.
			alpha -= fadeSpeed;
			GetComponent<Renderer> ().material.color = new Color (0, 0, 0, alpha);
			
			if (alpha <= 0) {
				guiCanvas.SetActive (true);
				titleScreen.SetActive(true);
				hiScore.SetActive(true);
				gameObject.SetActive (false);
			}
		}else if(endState == 1) {

			guiCanvas.SetActive(false);

			alpha += fadeSpeed	;
			GetComponent<Renderer>().material.color = new Color(0f,0f,0f,alpha);
			
			if(alpha >= 1){
				// LoadLevel is called on every frame once alpha reaches 1, until the scene change
				// takes effect.
				Application.LoadLevel("MainScene");
			}
		}
	}
}
