/*
 * Wraps the sibling AudioSource with play and a linear fade-out. fadeOut ramps the volume from its
 * starting level to zero over fadeLength seconds, then stops playback and restores that volume.
 * startPlaying cancels any running fade before playing.
 */
using UnityEngine;

public class SoundFader : MonoBehaviour {


	public float fadeLength;
	private float endVolume;
	private float startVol;
	private bool isFading;

	private AudioSource audioSource;

	private float startTime;

	void Start () {
		endVolume = 0f;

		audioSource = GetComponent<AudioSource> ();
		startVol = audioSource.volume;
	
	}
	
	// Update is called once per frame
	void Update () {

		if (isFading) {
			// For example, with startVol 0.8 and fadeLength 2, one second in gives 0.8 + (0 - 0.8)
			// * 0.5 = 0.4.
			audioSource.volume = startVol + (endVolume - startVol) * ((Time.time - startTime) / fadeLength);

			if (Time.time > startTime + fadeLength) {
				audioSource.Stop ();
				audioSource.volume = startVol;
				isFading = false;
			}
		}

	}

	public void startPlaying() {
		if (isFading) {
			isFading = false;
			audioSource.volume = startVol;
		}
		audioSource.Play ();
	}

	public void fadeOut() {
		// A second call during a fade does not restart it or change its length.
		if (!isFading) {
			isFading = true;
			startTime = Time.time;
		}
	}
	public void fadeOut(float length) {
		if (!isFading) {
			isFading = true;
			startTime = Time.time;
			fadeLength = length;
		}
	}

}
