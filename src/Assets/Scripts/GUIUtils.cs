/*
 * Places a UI element on a canvas over the screen position of this component's own object.
 */
using UnityEngine;

public class GUIUtils : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void getGUIScreenPos(GameObject _gui, GameObject _canvas) {
		RectTransform rectGUI = _gui.GetComponent<RectTransform>();
		RectTransform rectCanvas = _canvas.GetComponent<RectTransform>();
		Vector2 screenPos = Camera.main.WorldToViewportPoint(transform.position);
		// Viewport 0..1 is mapped to canvas-centred units, e.g. x 0.75 on an 800-wide canvas gives
		// 0.75*800-400 = 200.
		Vector2 convertedGUI = new Vector2(screenPos.x * rectCanvas.sizeDelta.x - rectCanvas.sizeDelta.x * 0.5f, screenPos.y * rectCanvas.sizeDelta.y - rectCanvas.sizeDelta.y*0.5f);
		rectGUI.anchoredPosition = convertedGUI;
	}
}
