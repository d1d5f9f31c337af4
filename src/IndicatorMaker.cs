using UnityEngine;

public class IndicatorMaker : MonoBehaviour {

	public GameObject indicator;

	// Use this for initialization
	void Start () {
		GameObject wi = GameObject.FindWithTag ("WarpIndicator");
		// The indicator is created once, at the position of the first object tagged WarpIndicator.
		Instantiate (indicator, wi.transform.position, Quaternion.identity);
	}

}
