/*
 * Drives the boot, intro, main menu and the scenes around it through StandIn, which loads scenes,
 * presses keys and advances time. Each check then reads visible text, canvases, PlayerPrefs values
 * and Social reports. Every fact starts from the constructor's reset of WarcherGame statics and
 * Social records, because those outlive scene loads and earlier facts. Menu, Key, Flip and Printed
 * wrap the common moves, and the exact Run durations matter because several checks fall on either
 * side of a timed change.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using Xunit;

// J1-J9: the boot, the main menu and the scenes around it, driven as the host drives them.
public class MenuJobsTests : GameTest {
	/// <summary>
	/// One frame at 60 frames per second; Key, Flip and Printed advance time in multiples of it.
	/// </summary>
	const float F = 1f / 60;

	/// <summary>
	/// Clears the statics an earlier fact may have set, so that no menu entrance, return to the
	/// stories popup, sign-in or recorded report leaks into the next fact.
	/// </summary>
	public MenuJobsTests(){
		WarcherGame.showAnimIntro = false;
		WarcherGame.backFromStories = false;
		WarcherGame.gameCenterReported = false;
		(Social.localUser as LocalUser)?.SetAuthenticated (false);
		Social.reportedProgress.Clear ();
		Social.reportedScores.Clear ();
	}

	static string Scene(){ return SceneManager.GetActiveScene ().name; }
	/// <summary>
	/// Advances two frames after the key, so the handler's effects, a scene load included, are in
	/// place before the next assert.
	/// </summary>
	static void Key(string k){ StandIn.Key (k); StandIn.Run (2 * F); }
	/// <summary>
	/// Setting isOn fires the toggle's change handler; the frame lets the labels and saved values
	/// follow.
	/// </summary>
	static void Flip(Toggle t){ t.isOn = !t.isOn; StandIn.Step (F); }
	/// <summary>
	/// Commands are keyed by the method and argument a button calls, such as
	/// "UIManagerScript.StartGame 2"; false here means that button is locked.
	/// </summary>
	static bool Unlocked(string cmd){ return Scenes.Controls [cmd].interactable; }

	// the menu after a start (with the animated title when showAnimIntro), its title in and its locks checked
	static UIManagerScript Menu(float seconds = 1.2f){
		Load ("MenuScene");
		// With showAnimIntro set, J1 shows the entrance still running at 2 s, so the default 1.2 s
		// returns mid-entrance; facts that wait for popups pass 5.
		StandIn.Run (seconds);
		return UIManagerScript.Instance;
	}

	/// <summary>
	/// Lets effects that only print, such as opening a URL, a quit prompt or a platform screen, be
	/// checked as text; finally restores the old writer even when the action throws.
	/// </summary>
	static string Printed(Action a){
		TextWriter old = Console.Out;
		var o = new StringWriter ();
		Console.SetOut (o);
		try { a (); StandIn.Step (F); } finally { Console.SetOut (old); }
		return o.ToString ();
	}

	[Fact]
	public void J1_StartTheGame(){
		Load ("Logos");
		SplashScreen s = StandIn.All<SplashScreen> () [0];
		Sprite closed = s.logoImage.sprite;
		// The closed-eye logo still shows at 0.9 s and the open one at 1.1 s, so the swap falls
		// between them.
		StandIn.Run (0.9f);
		Assert.Equal (closed, s.logoImage.sprite);
		StandIn.Run (0.2f);
		Assert.Equal (s.openEyeLogo, s.logoImage.sprite);
		Assert.Equal ("Loading...", s.loadingTx.text);
		StandIn.Run (2.1f);
		Assert.Equal ("Intro", Scene ());
		StandIn.Run (5);
		Assert.Equal ("For ages, the Soul Tower protected the kingdom.", IntroManager.Instance.storyText.text);
		StandIn.Run (30);
		Assert.Equal ("Now the hero must defend the tower and free the land!", IntroManager.Instance.storyText.text);
		// Capped at 900 frames (15 s), so a stuck intro fails on the scene assert below instead of
		// looping forever.
		for (int i = 0; i < 900 && Scene () == "Intro"; i++) StandIn.Step (F);
		Assert.Equal ("MenuScene", Scene ());
		// Arriving from the intro sets showAnimIntro, so the menu plays its entrance: not done at
		// 2 s, done by 4 s, with the star buttons at their target position.
		Assert.True (WarcherGame.showAnimIntro);
		UIManagerScript ui = UIManagerScript.Instance;
		StandIn.Run (2);
		Assert.False (ui.entranceAnimationDone);
		StandIn.Run (2);
		Assert.True (ui.entranceAnimationDone);
		Assert.Equal (ui.starButtonsPos.position, ui.starButtonsPanel.position);
		Assert.Equal ("Play", LocalizationMainMenu.Instance.startBttn.text);
		Assert.Equal ("Market", LocalizationMainMenu.Instance.marketBttn.text);
	}

	[Fact]
	public void J1_EscapeOrSkipLeavesTheIntro(){
		Load ("Intro");
		StandIn.Run (1);
		// Both ways out, the Escape key and SkipPhrase, go straight to MenuScene.
		Key ("Escape");
		Assert.Equal ("MenuScene", Scene ());
		Load ("Intro");
		StandIn.All<PhraseLoader> () [0].SkipPhrase ();
		StandIn.Step (F);
		Assert.Equal ("MenuScene", Scene ());
	}

	[Fact]
	public void J2_MenuNavigationAndBackKey(){
		PlayerPrefs.SetInt (DataManager.SOUL_POINTS, 42);
		UIManagerScript ui = Menu ();
		// Soul points show zero-padded to five digits: 42 becomes 00042.
		Assert.Equal ("00042", ui.bestScoreNumbers.text);
		Assert.False (Unlocked ("UIManagerScript.StartGame 2"));
		Assert.False (Unlocked ("SoundTest.showSndTestCanvas"));
		ui.ShowChooseButtons ();
		// addMenu records the open panel with MainMenuBackSys, and Escape unwinds that record:
		// mode choice back to start buttons, then the leave prompt, then closed.
		MainMenuBackSys.Instance.addMenu (1);
		Assert.True (ui.ChooseModeButtons.enabled);
		Assert.Equal ("Game Mode", LocalizationMainMenu.Instance.subTitlePanel.text);
		Key ("Escape");
		Assert.True (ui.StartButtons.enabled);
		Assert.False (ui.ChooseModeButtons.enabled);
		Key ("Escape");
		Assert.True (ui.LeaveMenu.enabled);
		// The quit answer is only seen through the console output it prints.
		Assert.Contains ("Quit", Printed (() => ui.AskToLeave (1)));
		Key ("Escape");
		Assert.False (ui.LeaveMenu.enabled);

		ui.StartGame (2);
		StandIn.Run (2 * F);
		Assert.Equal ("CharacterSelection", Scene ());
		Assert.Equal (WarcherGame.ARCADE_MODE, WarcherGame.currentMode);
		// A fresh Menu load brings the player back to the menu before opening the market.
		Menu ().loadMarket ();
		StandIn.Run (2 * F);
		Assert.Equal ("Market", Scene ());
	}

	[Fact]
	public void J2_BoughtModesUnlockTheirButtons(){
		// A mode's purchase flag is a PlayerPrefs int under its name; 1 under ArcadeMode unlocks
		// StartGame 2 and leaves StartGame 3 locked.
		PlayerPrefs.SetInt ("ArcadeMode", 1);
		Menu ();
		Assert.True (Unlocked ("UIManagerScript.StartGame 2"));
		Assert.False (Unlocked ("UIManagerScript.StartGame 3"));
	}

	[Fact]
	public void J3_SettingsAndLanguage(){
		UIManagerScript ui = Menu ();
		SettingsWarcher sw = SettingsWarcher.Instance;
		ui.ShowSettings ();
		Assert.True (ui.SettingsCanvas.enabled);
		Assert.Equal ("On", sw.musicText.text);
		// Music, effects and tutorial start on and go off; the screen-buttons toggle starts off
		// and goes on, which also switches control to buttons. Each choice is saved as 0 or 1 and
		// applied at once, so the music volume drops to 0.
		Flip (sw.musicT);
		Flip (sw.sfxT);
		Flip (sw.tutorialT);
		Flip (sw.scrBttnT);
		Assert.Equal (new[] { "Off", "Off", "Off", "On" }, new[] { sw.musicText.text, sw.sfxText.text, sw.tutoText.text, sw.scrBttnText.text });
		Assert.Equal (0f, MusicManager.musicMngr.currentLevelMusic.volume);
		Assert.False (SoundEffects.Instance.getSFXActive ());
		Assert.Equal (new[] { 0, 0, 0, 1 }, new[] { PlayerPrefs.GetInt ("MusicOn"), PlayerPrefs.GetInt ("SFXOn"), PlayerPrefs.GetInt ("TutorialActive"), PlayerPrefs.GetInt ("ScrBttnOn") });
		Assert.Equal (WarcherGame.BUTTON_CONTROL, WarcherGame.currentControlType);

		// One step from English goes to Spanish and relabels both the menu and the settings'
		// on/off texts.
		LocalizationMainMenu.Instance.settingsLangChange ();
		Assert.Equal ("Jugar", LocalizationMainMenu.Instance.startBttn.text);
		Assert.Equal ("No", sw.musicText.text);
		Assert.Equal ("Sí", sw.scrBttnText.text);

		// the next start reads it all back
		ui = Menu ();
		sw = SettingsWarcher.Instance;
		ui.ShowSettings ();
		Assert.Equal ("Jugar", LocalizationMainMenu.Instance.startBttn.text);
		Assert.Equal (new[] { "No", "No", "No", "Sí" }, new[] { sw.musicText.text, sw.sfxText.text, sw.tutoText.text, sw.scrBttnText.text });
		// The reload must restore the toggles' isOn state as well as their labels.
		Assert.False (sw.musicT.isOn || sw.sfxT.isOn || sw.tutorialT.isOn);
		Assert.True (MusicManager.musicMngr.currentLevelMusic.volume == 0);
	}

	[Fact]
	public void LanguageCyclesThroughAllSevenAndIsSaved(){
		Menu ();
		string[] seen = new string[7];
		// Each call moves on one language and saves its number; from English (1), seven calls give
		// 2 to 7 and then wrap to 1, so entries read like Jugar2 and end with Play1.
		for (int i = 0; i < 7; i++) {
			LocalizationMainMenu.Instance.settingsLangChange ();
			seen [i] = LocalizationMainMenu.Instance.startBttn.text + PlayerPrefs.GetInt ("Language");
		}
		Assert.Equal (new[] { "Jugar2", "Jogar3", "Jouer4", "Spielen5", "开始6", "開始7", "Play1" }, seen);
	}

	[Fact]
	public void J4_RateTheGamePopup(){
		// The login popup is turned off so it cannot be the canvas shown; PLAY_TIMES exactly at
		// the threshold, with the entrance on, brings the rate popup up within 5 s.
		PlayerPrefs.SetInt (DataManager.DONT_SHOW_LOGIN_POPUP, 1);
		PlayerPrefs.SetInt (DataManager.PLAY_TIMES, WarcherGame.TIMES_TO_SHOW_RATE_POPUP);
		WarcherGame.showAnimIntro = true;
		Menu (5);
		RateThisGame rate = RateThisGame.Instance;
		Assert.True (rate.GetComponent<Canvas> ().enabled);
		Assert.Equal ("Enjoying the game?\nPlease rate us!", rate.titleLabel.text);
		// Rating opens the store page, seen through the printed OpenURL, and closes the popup; the
		// next start shows it no more.
		Assert.Contains ("OpenURL https://play.google.com/store/apps/details?id=com.briberio.warcher", Printed (rate.rateGame));
		Assert.False (rate.GetComponent<Canvas> ().enabled);
		WarcherGame.showAnimIntro = true;
		Menu (5);
		Assert.False (RateThisGame.Instance.GetComponent<Canvas> ().enabled);
	}

	[Fact]
	public void RatePopupWaitsForThePlayCountAndLaterStartsItAgain(){
		PlayerPrefs.SetInt (DataManager.DONT_SHOW_LOGIN_POPUP, 1);
		// One play short of the threshold shows nothing; at the threshold it shows.
		PlayerPrefs.SetInt (DataManager.PLAY_TIMES, WarcherGame.TIMES_TO_SHOW_RATE_POPUP - 1);
		WarcherGame.showAnimIntro = true;
		Menu (5);
		Assert.False (RateThisGame.Instance.GetComponent<Canvas> ().enabled);
		PlayerPrefs.SetInt (DataManager.PLAY_TIMES, WarcherGame.TIMES_TO_SHOW_RATE_POPUP);
		WarcherGame.showAnimIntro = true;
		Menu (5);
		Assert.True (RateThisGame.Instance.GetComponent<Canvas> ().enabled);
		// Dismissing with Escape resets PLAY_TIMES to 0 and leaves DONT_SHOW_RATE at 0, so the
		// count starts over instead of stopping for good.
		Key ("Escape");
		Assert.False (RateThisGame.Instance.GetComponent<Canvas> ().enabled);
		Assert.Equal (0, PlayerPrefs.GetInt (DataManager.PLAY_TIMES));
		Assert.Equal (0, PlayerPrefs.GetInt (DataManager.DONT_SHOW_RATE));
	}

	[Fact]
	public void J5_FirstBuyerPromotion(){
		// The offer needs the login popup off, the signed-in flag and SHOW_PROMO_TIMES at 1.
		PlayerPrefs.SetInt (DataManager.DONT_SHOW_LOGIN_POPUP, 1);
		PlayerPrefs.SetInt (DataManager.IS_LOGGED_TO_GOOGLE, 1);
		PlayerPrefs.SetInt (DataManager.SHOW_PROMO_TIMES, 1);
		WarcherGame.showAnimIntro = true;
		Menu (5);
		PromotionManager pm = PromotionManager.Instance;
		Assert.True (pm.canvas.enabled);
		Assert.Equal ("Special Offer!", pm.titleLabel.text);
		// With standInPays false the purchase fails: no wizard, no soul points, and the offer
		// stays open.
		pm.buy ();
		StandIn.Step (F);
		Assert.Equal (0, PlayerPrefs.GetInt ("Wizard"));
		Assert.Equal (0, PlayerPrefs.GetInt (DataManager.SOUL_POINTS));
		Assert.True (pm.canvas.enabled);
		UnityPurchasing.standInPays = true;
		// finally clears the flag so a throwing buy cannot leave later purchases paid.
		try { pm.buy (); } finally { UnityPurchasing.standInPays = false; }
		StandIn.Step (F);
		Assert.Equal (1, PlayerPrefs.GetInt ("Wizard"));
		// A paid buy unlocks Wizard, credits spAmount2 soul points, shown as 01000, and closes the
		// offer for later starts.
		Assert.Equal (pm.spAmount2, PlayerPrefs.GetInt (DataManager.SOUL_POINTS));
		Assert.Equal ("01000", BestScoreMainMenu.Instance.GetComponent<Text> ().text);
		Assert.False (pm.canvas.enabled);
		WarcherGame.showAnimIntro = true;
		Menu (5);
		Assert.False (PromotionManager.Instance.canvas.enabled);
	}

	[Fact]
	public void J6_GooglePlaySignInAchievementsLeaderboards(){
		// The saved best wave of 12 and the CastSS flag are what signing in reports.
		PlayerPrefs.SetInt (DataManager.MAX_WAVE, 12);
		PlayerPrefs.SetInt ("CastSS", 1);
		WarcherGame.showAnimIntro = true;
		Menu (5);
		GameCenter gc = GameCenter.Instance;
		Assert.True (gc.googlePlayLoginPopup.activeSelf);
		// After login and popMenu, one frame closes the popup, saves the signed-in flag and
		// reports 12 to the arcade board and 100 percent for CastSS.
		gc.loginToGoogle ();
		MainMenuBackSys.Instance.popMenu ();
		StandIn.Step (F);
		Assert.False (gc.googlePlayLoginPopup.activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt (DataManager.IS_LOGGED_TO_GOOGLE));
		Assert.Equal (12, Social.reportedScores [gc.android_leaderArcadeId]);
		Assert.Equal (100, Social.reportedProgress [gc.getAndroidAchId ("CastSS")]);
		Assert.Contains ("achievements screen", Printed (gc.showAchievementsUI));
		Assert.Contains ("leaderboards screen", Printed (() => gc.showLeadersUI (1)));

		AchievementManager am = AchievementManager.Instance;
		// Five potion uses meet the UsePotions goal: its flag turns to 1, and the popup names it
		// until popupTime has passed.
		for (int i = 0; i < 5; i++) am.addPropertyVal (AchievementManager.ACH_USE_POTIONS, 1);
		Assert.Equal (1, PlayerPrefs.GetInt ("UsePotions"));
		Assert.True (am.achievementPopup.activeSelf);
		Assert.Equal ("UsePotions", am.achievementText.text);
		StandIn.Run (am.popupTime + 0.1f);
		Assert.False (am.achievementPopup.activeSelf);
	}

	[Fact]
	public void J7_ReadAStory(){
		// ArcherStory at 1 unlocks story 2; story 1 is open with no flag, and story 3 stays
		// locked.
		PlayerPrefs.SetInt ("ArcherStory", 1);
		UIManagerScript ui = Menu ();
		ui.ShowVaultButtons ();
		MainMenuBackSys.Instance.addMenu (2);
		StoriesMenu.Instance.showStoriesPopup ();
		MainMenuBackSys.Instance.addMenu (3);
		Assert.True (Unlocked ("StoriesMenu.setSelectedStory 1"));
		Assert.True (Unlocked ("StoriesMenu.setSelectedStory 2"));
		Assert.False (Unlocked ("StoriesMenu.setSelectedStory 3"));
		StoriesMenu.Instance.setSelectedStory (2);
		Assert.Equal ("\"The Archer's Oath\"", StoriesMenu.Instance.currStorySelText.text);
		// showStorySelected loads Story, which fills the title, the text and the archer's portrait
		// for the chosen number.
		StoriesMenu.Instance.showStorySelected ();
		StandIn.Run (2 * F);
		Assert.Equal ("Story", Scene ());
		StoriesManager sm = StoriesManager.Instance;
		Assert.Equal ("The Archer's Oath", sm.titleTx.text);
		Assert.StartsWith ("A hunter from the northern woods", sm.storyTx.text);
		Assert.Equal (sm.archerSprt, sm.charImg.overrideSprite);
		// Escape from Story returns to the menu with the vault buttons and stories popup open
		// again.
		Key ("Escape");
		StandIn.Run (2 * F);
		Assert.Equal ("MenuScene", Scene ());
		Assert.True (UIManagerScript.Instance.VaultButtons.enabled);
		Assert.True (StoriesMenu.Instance.popupCanvas.enabled);
		StoriesMenu.Instance.setSelectedStory (2);
		// Here Escape closes only the popup, leaving the vault buttons open.
		Key ("Escape");
		Assert.False (StoriesMenu.Instance.popupCanvas.enabled);
		Assert.True (UIManagerScript.Instance.VaultButtons.enabled);
		// reopened, the popup shows the main story selected, and that is the one read
		StoriesMenu.Instance.showStoriesPopup ();
		Assert.Equal ("\"The Last Tower\"", StoriesMenu.Instance.currStorySelText.text);
		StoriesMenu.Instance.showStorySelected ();
		Assert.Equal (0, WarcherGame.currentStoryToRead);
	}

	[Fact]
	public void J8_SoundTest(){
		PlayerPrefs.SetInt ("SoundTest", 1);
		Menu ();
		Assert.True (Unlocked ("SoundTest.showSndTestCanvas"));
		SoundTest st = SoundTest.Instance;
		AudioSource menuMusic = MusicManager.musicMngr.currentLevelMusic;
		// Opening the sound test stops the menu music; closing it with Escape starts that same
		// source again.
		st.showSndTestCanvas ();
		MainMenuBackSys.Instance.addMenu (4);
		Assert.True (st.sndTestCanvas.enabled);
		Assert.False (menuMusic.isPlaying);
		// Both lists wrap. Previous from the first song gives the last one, 18, and next returns
		// to 01; previous from the first effect gives the list's size.
		st.playPrevSong ();
		Assert.Equal ("18 Stories", st.songNumTx.text + " " + st.songNameTx.text);
		st.playNextSong ();
		Assert.Equal ("01 Endless Waves", st.songNumTx.text + " " + st.songNameTx.text);
		st.playPrevSFX ();
		Assert.Equal (SoundEffects.Instance.getListSize ().ToString (), st.sfxNumTx.text);
		st.playNextSFX ();
		Assert.Equal ("01", st.sfxNumTx.text);
		// Toggling the music inside the sound test sets its achievement flag to 1.
		st.toggleMusic ();
		Assert.Equal (1, PlayerPrefs.GetInt (AchievementManager.ACH_SOUND_TEST));
		Key ("Escape");
		Assert.False (st.sndTestCanvas.enabled);
		Assert.True (menuMusic.isPlaying);
	}

	[Fact]
	public void J9_Credits(){
		// Spanish saved before the menu loads makes the credits come up translated.
		PlayerPrefs.SetInt ("Language", WarcherGame.SPANISH);
		Menu ().loadCredits ();
		StandIn.Run (3 * F);
		Assert.Equal ("Credits", Scene ());
		global::Credits c = global::Credits.Instance;
		Assert.Equal ("Créditos", GameObject.Find ("Title").GetComponent<Text> ().text);
		Assert.Equal ("Saltar", c.skipText.text);
		// The credits panel scrolls by an upward body velocity equal to speed.
		Assert.Equal (c.speed, c.panelCredits.GetComponent<Rigidbody2D> ().velocity.y);
		Key ("Escape");
		Assert.Equal ("MenuScene", Scene ());
		// Leaving the credits sets showAnimIntro, so the menu plays its entrance again.
		Assert.True (WarcherGame.showAnimIntro);
	}

	[Fact]
	public void BackKeyUnwindsThePanelsInOrderAndWaitsForTheTitle(){
		PlayerPrefs.SetInt (DataManager.DONT_SHOW_LOGIN_POPUP, 1);
		WarcherGame.showAnimIntro = true;
		UIManagerScript ui = Menu (1);
		// At 1 s the entrance is still running, and Escape does nothing.
		Key ("Escape");
		Assert.False (ui.LeaveMenu.enabled);
		StandIn.Run (4);
		ui.ShowVaultButtons ();
		MainMenuBackSys.Instance.addMenu (2);
		StoriesMenu.Instance.showStoriesPopup ();
		MainMenuBackSys.Instance.addMenu (3);
		// Escape unwinds the newest panel first: the stories popup, then the vault buttons, and
		// only with none left does it open the leave prompt.
		Key ("Escape");
		Assert.False (StoriesMenu.Instance.popupCanvas.enabled);
		Assert.True (ui.VaultButtons.enabled);
		Key ("Escape");
		Assert.False (ui.VaultButtons.enabled);
		Assert.False (ui.LeaveMenu.enabled);
		Key ("Escape");
		Assert.True (ui.LeaveMenu.enabled);
	}
}
