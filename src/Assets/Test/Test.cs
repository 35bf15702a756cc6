/*
 * Debug hotkeys: T shows the soul strike achievement popup, Y adds 100 to the combo count and R
 * deletes all PlayerPrefs. The static test is set in Awake.
 */
using UnityEngine;

public class Test : MonoBehaviour {
	
	public static Test test = null;

	void Awake () {
		test = this;
	}

	public void prueba()
	{
		AchievementManager.Instance.showPopup (AchievementManager.ACH_USE_SS);
	}

	public void prueba2()
	{
		ComboManager.ComboCount = ComboManager.ComboCount + 100;		
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.T)) {
			prueba ();
		}
		if (Input.GetKeyDown (KeyCode.Y)) {
			prueba2 ();
		}
		if (Input.GetKeyDown (KeyCode.R)) {
			PlayerPrefs.DeleteAll ();
		}
	}
}
