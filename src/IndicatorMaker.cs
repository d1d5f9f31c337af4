using UnityEngine;

public class IndicatorMaker : MonoBehaviour {

	public GameObject indicator;

	// Use this for initialization
	void Start () {
		GameObject wi = GameObject.FindWithTag ("WarpIndicator");
		Transform wiXF = wi.GetComponent<Transform> ();
		// The indicator is created once, at the position of the first object tagged WarpIndicator.
		Instantiate (indicator, wiXF.position, Quaternion.identity);
	}

}
