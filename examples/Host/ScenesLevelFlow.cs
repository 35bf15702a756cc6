// The Level's flow (pause, game over and revive, level end, Boss Rush, developer keys): the buttons of the pause menu,
// leave popup, results and revive dialog, the screen fade's clip, the Soul Points multipliers, GameCenter and Test.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {

	static void LevelFlow(){
		// the pause menu's and results' buttons; those of the menus also keep the back key's stack
		PauseManager pm = StandIn.All<PauseManager> () [0];
		Transform pause = pm.pauseMenu.transform, leave = pm.leavePopupCanvas.transform;
		BttnAlso ("ContinueButton", pause, "PauseManager.ClosePauseMenu", "IngameBackSys.popMenu");
		BttnAlso ("RetryButton", pause, "PauseManager.showLeavePopup 1", "IngameBackSys.addMenu 3");
		BttnAlso ("MainMenuButton", pause, "PauseManager.showLeavePopup 2", "IngameBackSys.addMenu 3");
		BttnAlso ("SettingsButton", pause, "PauseManager.ShowSettings", "IngameBackSys.addMenu 2");
		BttnAlso ("BackButton", pm.SettingsCanvas.transform, "PauseManager.CloseSettings", "IngameBackSys.popMenu");
		Bttn ("YesButton", leave, "PauseManager.leavePopup");
		BttnAlso ("NoButton", leave, "PauseManager.hideLeavePopup", "IngameBackSys.popMenu");
		Bttn ("SkipButton", pm.resultScr.transform, "PauseManager.skipResultScreen");
		Bttn ("RetryButtonGO", pm.gameOverButtons.transform, "PauseManager.RetryLevel");
		Bttn ("MainMenuButtonGO", pm.gameOverButtons.transform, "PauseManager.ExitToMainMenu");

		// the dialog that offers a revive (or a mercenary) for a video or Soul Points, hidden until asked for
		AdvertisementManager ad = StandIn.All<AdvertisementManager> () [0];
		ad.adDialogCanvas = Add<Canvas> ("AdDialog", ad.transform);
		ad.adDialogCanvas.enabled = false;
		Transform d = ad.adDialogCanvas.transform;
		ad.videoBttn = Bttn ("VideoButton", d, "AdvertisementManager.selectVideo");
		ad.spBttn = Bttn ("SPButton", d, "AdvertisementManager.selectSP");
		Bttn ("CloseButton", d, "AdvertisementManager.closeDialog");
		ad.spCostText = Add<Text> ("spCostText", ad.spBttn.transform);
		ad.messageText = Add<Text> ("messageText", d);

		// the fade to black at a level's end: its clip ends by loading the next level
		StandIn.OnAnimation (StandIn.All<ScreenFade> () [0].gameObject, "ScreenFade", 1f, "loadNextLevel");

		SoulPointsManager sp = StandIn.All<SoulPointsManager> () [0];
		sp.spMultLvl1 = 1;
		sp.spMultLvl2 = 1.1f;
		sp.spMultLvl3 = 1.2f;
		sp.spMultLvl4 = 1.3f;
		sp.spMultLvl5 = 1.4f;
		sp.spMultLvl6 = 1.5f;
		sp.spMultLvl7 = 1.6f;
		sp.spMultLvl8 = 1.7f;
		sp.spMultArcade = 1.2f;

		// leaderboards (Boss Rush time, arcade waves) and the developer keys
		Add<GameCenter> ("GameCenter");
		Add<Test> ("Test");
	}
}
