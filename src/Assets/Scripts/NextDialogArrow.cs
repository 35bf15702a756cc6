/*
 * Blinks the attached Image every 0.6 seconds by toggling its enabled flag from a repeating
 * invoke; the first call hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class NextDialogArrow : MonoBehaviour {

	private bool active;

	// Use this for initialization
	void Start () {
		InvokeRepeating ("blink", 0.0f, 0.6f);
		active = false;
	}

	public void blink() {
		GetComponent<Image> ().enabled = active;
		active = !active;
	}
}
