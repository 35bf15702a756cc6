/*
 * Keeps a static reference to the last awakened instance. showLoading moves the main camera one
 * unit along each axis.
 */
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour {
	public static Loading Instance;

	Canvas loadingCanvas;

	void Awake() {
		Instance = this;
	}

	void Start(){
		loadingCanvas = GetComponent<Canvas> ();
	}

	public void showLoading(){
		Camera.main.gameObject.transform.Translate (1f, 1f, 1f);
	}
}
