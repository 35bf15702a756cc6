using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour {
	/// <summary>
	/// Static, so the value is shared by all instances and kept across scene loads.
	/// </summary>
	public static string CurrentMenu = "MainMenu";

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Empty, so calling it has no effect.
	/// </summary>
	public void onBackPressed() {
	}

}
