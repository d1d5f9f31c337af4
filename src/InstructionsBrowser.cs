/*
 * Shows a 1-based sequence of instruction pages, each with a matching 3D object in instr3D, except
 * page 5, which has none. Arrow keys or NextPage step through the pages. Space on the last page,
 * or ReturnToMenu, goes back to the title screen and the high score, and hides the instructions.
 * ChangePage is the one place that sets which page, 3D object and navigation buttons are visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstructionsBrowser : MonoBehaviour {
	public GameObject titleScreen;
	public GameObject fwdButton;
	public GameObject returnButton;
	public GameObject bckButton;
	public GameObject tutSurvivor;
	public GameObject hiScore;
	public AudioSource menuChoose;
	public AudioSource menuValidate;
	public GameObject[] pages = new GameObject[0]; 
	public GameObject[] instr3D = new GameObject[0]; 
	public GameObject instrParent;
	/// <summary>
	/// Holds a 1-based page number: page n shows pages[n - 1].
	/// </summary>
	private int currentPage = 1;
	
	// Use this for initialization
	void Start () {
		ChangePage(1);
	}
	
	// Update is called once per frame
	void Update () {
		// Space is ignored on every page except the last, and the right and left keys are limited
		// to pages 1 through pages.Length.
		if (Input.GetKeyDown ("space") && currentPage == pages.Length) {
			ReturnToMenu();
			
		} else if (Input.GetKeyDown ("right") && currentPage < pages.Length) {
			NextPage ();
			
		} else if (Input.GetKeyDown ("left") && currentPage > 1) {
			menuChoose.Play ();
			ChangePage (currentPage - 1);
			
		}
	}
	
	public void NextPage(){
		menuChoose.Play ();
		ChangePage (currentPage + 1);
	}

	public void ReturnToMenu(){
		menuValidate.Play ();
		// The browser is reset to page 1 before it hides itself, so it opens on the first page the
		// next time it is shown.
		ChangePage (1);
		titleScreen.SetActive(true);
		hiScore.SetActive(true);
		instrParent.SetActive(false);
		gameObject.SetActive(false);
	}
	
	private void ChangePage(int pageNumber){
		
		// instr3D needs an entry at every page index except 4, because index 4 (page 5) is skipped
		// here and below.
		for (int i = 0; i < pages.Length ; i ++){
			pages[i].SetActive(false);
			if (i != 4){
				instr3D[i].SetActive(false);
			}
		}
		
		pages [pageNumber - 1].SetActive (true);
		
		if (pageNumber != 5) {
			instr3D[pageNumber - 1].SetActive (true);
		}
		
		// tutSurvivor is switched on for page 1 and never switched off here.
		if (pageNumber == 1){
			bckButton.SetActive(false);
			tutSurvivor.SetActive(true);
		} else if (pageNumber > 1){
			bckButton.SetActive(true);
		}
		
		// The return button replaces the forward button only on the last page; with one page, page
		// 1 shows the return button and no back button.
		if (pageNumber == pages.Length){
			returnButton.SetActive(true);
			fwdButton.SetActive(false);
		} else if (pageNumber < pages.Length){
			fwdButton.SetActive(true);
			returnButton.SetActive(false);
		}
		
		currentPage = pageNumber;
	}
}
