using UnityEngine;

public class GooglePlayManager : MonoBehaviour {
	private bool isConnectedToGooglePlayServices = false;

	// Use this for initialization
	private void Start() {
	}

	// Update is called once per frame
	private void Update() {
	}

	/// <summary>
	/// Returns the flag as it stands now. The sign-in result arrives later through the callback, so
	/// a call can return false before it completes.
	/// </summary>
	public bool connectToGooglePlayServices() {
		if (!isConnectedToGooglePlayServices) {
			Social.localUser.Authenticate(success => {
				isConnectedToGooglePlayServices = success;
			});
		}

		return isConnectedToGooglePlayServices;
	}
}
