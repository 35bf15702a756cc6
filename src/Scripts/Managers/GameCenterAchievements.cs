/*
 * Signs the local user in on start with Game Center's completion banner enabled, reports one fixed
 * achievement at full progress, and opens the achievements screen only when the user is signed in.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;

public class GameCenterAchievements : MonoBehaviour {
	// Use this for initialization
	private void Start() {
		GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
		Social.localUser.Authenticate(succes => {

		});
	}

	private void ReportAchievement() {
		Social.ReportProgress("Achievement01", 100.0f, result => {

		});
	}

	public void openGooglePlayAchievements() {
		if (Social.localUser.authenticated) {
			Social.ShowAchievementsUI();
		}
	}
}
