using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only holds a Toggle reference; Start and Update do nothing.
/// </summary>
public class MusicToggle : MonoBehaviour {

	public Toggle MusicToggleButton;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
