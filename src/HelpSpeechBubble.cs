/*
 * Creates a UI bubble from a prefab and, each frame after movement, pins it to this object's
 * screen position plus a pixel offset. The bubble is hidden when it strays past fixed limits on
 * the canvas. Start needs objects tagged as the main camera and the UI canvas. Destroying this
 * object also destroys its bubble.
 */
using UnityEngine;

public class HelpSpeechBubble : MonoBehaviour {

	public GameObject bubblePrefab;					// the bubble gameobject that gets created
	Camera mainCamera;
	GameObject theBubble;
	Canvas UICanvas;
	Vector3 screenPos;
	Vector3 offset;
	public float Xoffset;
	public float Yoffset;
	float bubbleXlimits = 350f;
	float bubbleYLimits = 230f;
	RectTransform getRect;

	// Use this for initialization
	void Start () {
		GameObject mainCam_obj = GameObject.FindWithTag ("MainCamera");
		mainCamera = mainCam_obj.GetComponent <Camera>();

		GameObject UI_canvas_obj = GameObject.FindWithTag ("UICanvas");
		UICanvas = UI_canvas_obj.GetComponent < Canvas>();

		offset = new Vector3(Xoffset,Yoffset,0f);

		screenPos = mainCamera.WorldToScreenPoint (this.gameObject.transform.position); 
		theBubble = Instantiate (bubblePrefab,screenPos + offset,Quaternion.identity) as GameObject;

		theBubble.transform.SetParent (UICanvas.transform);

		getRect = theBubble.GetComponent <RectTransform> ();
	}

	// Update is called once per frame
	void LateUpdate () {
		offset = new Vector3(Xoffset,Yoffset,0f);

		screenPos = mainCamera.WorldToScreenPoint (this.gameObject.transform.position);
		theBubble.transform.position = screenPos + offset;

		// localPosition is measured from the canvas, so the bubble hides when it is more than 350
		// from the centre horizontally or more than 230 vertically.
		if (Mathf.Abs(getRect.localPosition.x) > bubbleXlimits) {
			theBubble.SetActive (false);

		} else if (Mathf.Abs(getRect.localPosition.y) > bubbleYLimits) {
			theBubble.SetActive (false);
		} else {
			theBubble.SetActive (true);
			}
}

	void OnDestroy()
	{
		Destroy (theBubble);
}
}
