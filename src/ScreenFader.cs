using UnityEngine;
using UnityEngine.UI;

public class ScreenFader : MonoBehaviour {
	
	public float fadeSpeed;
	public int endState = 1;
	public Canvas guiCanvas;
	public GameObject minimap;
	public GameObject player;
	private GameController gc;
	//Fade from 1 to 0; 1 black, 0 visible
	private float alpha;
	public SoundFader music;

	//Fade in on start
	void Start () {
		//Start with black
		alpha = 1f;
		GetComponent<Renderer> ().material.color = new Color (0,0,0, alpha);
		//Turn off Canvas
		guiCanvas.enabled = false;
		minimap.SetActive(false);
		gc = GameController.getTheGameController ();
	}

	/// <summary>
	/// endState 0 idle, 1 fade in, 2 fade out on loss, 3 fade out on win then load the title
	/// screen.
	/// </summary>
	void Update () {

		//Inactive on Screen, no Script
		if (endState == 0) {
			return;
		
		} else if (endState == 1) {//Fade from Black to visible on Game-Start

			alpha -= fadeSpeed;
			GetComponent<Renderer> ().material.color = new Color (0,0,0, alpha);

			//Deactivate, if alpha = 0 (black screen not shown)
			if (alpha <= 0f) {
				
				//Turn on Canvas
				guiCanvas.enabled = true;
				minimap.SetActive(true);

				// The game timer starts only once the screen is fully visible.
				gc.startTime = Time.time;
				gc.timerStarted = true;

				//keine Sicht auf schwarzes Chassis
				GetComponent<Renderer> ().enabled = false;
				if (OptionsBrowser.musicEnabled) {
					music.startPlaying ();
				}
				endState = 0;

				// Disabling the object stops Update, so this branch runs to completion once.
				gameObject.SetActive(false);
			}

		} else if (endState == 2) {//Fade to black on lost Game

			//Fade-Out of Music on Lost
			music.fadeOut();
				
			alpha += fadeSpeed;

			GetComponent<Renderer> ().material.color = new Color (0,0,0, alpha);

			//deactivate Player, end Fade
			if (alpha >= 1f) {
				player.SetActive (false);
				endState = 0;
			}
			
		} else if (endState == 3 ){ //Fade to black and end at won Game 

			//Fade-Out of Music on Won
			music.fadeOut();

			alpha += fadeSpeed;

			GetComponent<Renderer> ().material.color = new Color (0,0,0, alpha);

			//Return to Main Menu
			if (alpha >= 1f) {

				// Keeps reloading every frame until the scene switches.
				Application.LoadLevel ("TitleScreen");

			}
		}
	}

	//Called by GameController when Player lost game.
	public void FadeBlackLost(){

		//Show Blackscreen
		GetComponent<Renderer> ().enabled = true;
		alpha = 0f;
		endState = 2;
	}

	//Called by GameController when Player win the game.
	public void FadeBlackEnd(){
		guiCanvas.enabled = false;

		//Display black screen
		GetComponent<Renderer> ().enabled = true;
		alpha = 0f;
		endState = 3;
	}
}
