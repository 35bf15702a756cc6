using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using Xunit;

// J27–J29, J32, J33: pause, game over and revive, a level's end, Boss Rush and the developer keys, in a level entered as the
// character selection leaves it (the Archer, 4 hearts); then the rules they rest on.
public class FlowJobsTests : GameTest {

	static PauseManager Pm { get { return PauseManager.pauseMngr; } }
	/// <summary>
	/// Soul points the save holds, read each time.
	/// </summary>
	static int SP { get { return DataManager.Instance.getData (DataManager.SOUL_POINTS); } }

	// A run at that level with full hearts and nothing earned, the tutorial off; "Level" loaded.
	static Hero Enter(int level = 1, int mode = WarcherGame.STORY_MODE){
		WarcherGame.characterSelected = WarcherGame.ARCHER;
		WarcherGame.currentMode = mode;
		WarcherGame.currentLevel = level;
		// initLevel stays 1 whatever level is entered: J27 expects leaving to put currentLevel
		// back to 1.
		WarcherGame.initLevel = 1;
		// Static run state, set here so no earlier test's values carry into this one.
		WarcherGame.reviveAdvertisementUsed = PauseManager.isGamePaused = false;
		PauseManager.canShowGameOver = true;
		LifeManager.life = LifeManager.LIFE_MAX = 4;
		ScoreManager.Score = GoldManager.Gold = GoldManager.goldEarnedTotal = SoulStrike.ssUsedTotal = 0;
		EnemyCreator.EnemiesKilled = EnemyCreator.EnemiesEscaped = 0;
		DataManager.Instance.setTutorialOff ();
		Load ("Level");
		return StandIn.All<Hero> ().Single ();
	}

	// Until Coronya has brought the hero, it is ready and no longer immune.
	static void Ready(Hero h){
		for (int i = 0; i < 20 && (h.isGettingReady || LevelManager.Instance.isDialogOn); i++) StandIn.Run (1);
		StandIn.Run (1.5f);
	}

	// Enemies hit the hero (once its last hit's immunity is over) until its hearts are gone.
	static void Die(Hero h){
		// 1.5 s between hits lets each land after the last one's immunity; 12 tries cover the
		// archer's 4 hearts with room to spare.
		for (int i = 0; i < 12 && LifeManager.life > 0; i++) { StandIn.Run (1.5f); h.hitHero (); }
	}

	/// <summary>
	/// Up to 30 s (300 × 0.1 s). Unlike the boss tests' Until it doesn't assert, so callers check
	/// afterwards.
	/// </summary>
	static void Until(System.Func<bool> done){
		for (int i = 0; i < 300 && !done (); i++) StandIn.Run (0.1f);
	}

	[Fact]
	public void J27_PauseResumeRetryQuit(){
		Ready (Enter ());
		AudioSource music = MusicManager.musicMngr.currentLevelMusic;
		// the pause button (top centre of the screen), the back key, the app going to the background
		System.Action[] pause = { () => StandIn.Touch (640, 590), () => StandIn.Key (KeyCode.Escape), () => StandIn.Pause (true) };
		foreach (System.Action p in pause) {
			p ();
			StandIn.Run (0.5f);
			Assert.True (Pm.pauseMenu.enabled);
			Assert.Equal (0, Time.timeScale);
			// Pausing turns the level music down to 0.15, and resuming restores 1.
			Assert.Equal (0.15f, music.volume);
			Pm.ClosePauseMenu ();
			IngameBackSys.Instance.popMenu ();
			StandIn.Run (0.5f);
			Assert.False (Pm.pauseMenu.enabled);
			Assert.Equal (1, Time.timeScale);
			Assert.Equal (1, music.volume);
		}
		// Option 1 retries and option 2 quits to the menu; either way the run starts over.
		foreach (int option in new[] { 1, 2 }) {
			ScoreManager.Instance.increaseScore (120);
			GoldManager.Instance.addGold (30);
			LifeManager.lifeMngr.decreaseLife ();
			// Set to 3 to show that leaving puts the level back to 1.
			WarcherGame.currentLevel = 3;
			StandIn.Key (KeyCode.Escape);
			StandIn.Run (0.5f);
			Pm.showLeavePopup (option);
			Pm.leavePopup ();
			Assert.Equal (1, WarcherGame.currentLevel);
			Assert.Equal (0, ScoreManager.Score + GoldManager.Gold);
			Assert.Equal (LifeManager.LIFE_MAX, LifeManager.life);
			StandIn.Step (1f / 60);
			Assert.Equal (option == 1 ? "Level" : "MenuScene", SceneManager.GetActiveScene ().name);
			if (option == 1) Ready (StandIn.All<Hero> ().Single ());
		}
	}

	[Fact]
	public void J28_GameOverReviveResults(){
		// A large saved total, so the SP this run earns reaches MAX_SOUL_POINT.
		DataManager.Instance.setData (DataManager.SOUL_POINTS, 99990);
		Hero h = Enter ();
		Ready (h);
		ScoreManager.Instance.increaseScore (1000);
		Die (h);
		AdvertisementManager ad = AdvertisementManager.Instance;
		Until (() => ad.adDialogCanvas.enabled);
		Assert.True (ad.adDialogCanvas.enabled);
		// The revive costs 500 SP.
		Assert.Equal ("500", ad.spCostText.text);
		Assert.False (Pm.resultScr.enabled);
		ad.selectVideo ();
		StandIn.Run (6);
		Assert.False (ad.adDialogCanvas.enabled);
		Assert.False (h.isDead);
		Assert.Equal (4, LifeManager.life);
		Assert.Equal (4, LifeManager.lifeMngr.lifeList.Count (t => t.isOn));
		// dying again: no second offer, the results one line at a time, the SP earned saved (capped)
		Die (h);
		Assert.False (ad.adDialogCanvas.enabled);
		Until (() => Pm.resultScr.enabled);
		Assert.Equal ("1000", Pm.scoreLabel1.text);
		// Results appear a line at a time: the SP line is still empty here and filled 2.1 s later.
		Assert.Equal ("", Pm.scoreLabel6.text);
		StandIn.Run (2.1f);
		Assert.True (int.Parse (Pm.scoreLabel6.text) > 10);
		Assert.Equal (WarcherGame.MAX_SOUL_POINT, SP);
		Pm.skipResultScreen ();
		Assert.True (Pm.gameOverButtons.enabled);
		Pm.ExitToMainMenu ();
		StandIn.Step (1f / 60);
		Assert.Equal ("MenuScene", SceneManager.GetActiveScene ().name);

		// the tower destroyed: straight to the results, then Retry
		Ready (Enter ());
		// 15 hits is the tower's full resist, as ResistManager.res is 15 after the retry.
		for (int i = 0; i < 15; i++) ResistManager.Instance.damageTower (1);
		Until (() => Pm.resultScr.enabled);
		Assert.False (AdvertisementManager.Instance.adDialogCanvas.enabled);
		Until (() => Pm.gameOverButtons.enabled);
		Pm.RetryLevel ();
		StandIn.Step (1f / 60);
		Assert.Equal (15, ResistManager.res);
		Assert.Equal ("Level", SceneManager.GetActiveScene ().name);
	}

	// The hero falls (hearts) or is defeated (tower) once: a clip played after it isn't forced back each frame.
	[Theory]
	[InlineData (false, "archerDeath1")]
	[InlineData (true, "archerDefeated")]
	public void J28_HeroFallsOnce(bool tower, string clip){
		Hero h = Enter ();
		Ready (h);
		if (tower) for (int i = 0; i < 15; i++) ResistManager.Instance.damageTower (1);
		else Die (h);
		StandIn.Run (0.5f);
		Assert.Equal (clip, StandIn.StateOf (h.anim));
		// Once the hero has fallen, another clip must hold; a death clip forced each frame would
		// put it back.
		h.playAnim ("archerIdle1");
		StandIn.Step (1f / 60);
		Assert.Equal ("archerIdle1", StandIn.StateOf (h.anim));
	}

	[Fact]
	public void J29_FinishLevel(){
		Hero h = Enter ();
		Ready (h);
		h.hitHero ();
		ScoreManager.Instance.increaseScore (300);
		GoldManager.Instance.addGold (30);
		LevelManager.Instance.showTowerDefendedTx ();
		Until (() => WarcherGame.currentLevel == 2);
		Assert.Equal ("Level", SceneManager.GetActiveScene ().name);
		StandIn.Step (1f / 60);
		StandIn.Run (6);
		// Maroke is level 2's name, shown after its intro.
		Assert.Equal ("Maroke", Pm.levelNameTx.text);
		Assert.Equal (300, ScoreManager.Score);
		// 80 = the 50 gold a run starts with (see J15) + the 30 added.
		Assert.Equal (80, GoldManager.Gold);
		// 3 hearts: the one lost to the hit carries over.
		Assert.Equal (3, LifeManager.lifeMngr.lifeList.Count (t => t.isOn));

		// the last level, Saghot defeated: the results, then the credits with the run reset
		Enter (8);
		LevelManager.Instance.isSaghotDefeated = true;
		LevelManager.Instance.showTowerDefendedTx ();
		StandIn.Run (1);
		Assert.True (Pm.resultScr.enabled);
		Until (() => SceneManager.GetActiveScene ().name == "Credits");
		Assert.Equal ("Credits", SceneManager.GetActiveScene ().name);
		Assert.Equal (1, WarcherGame.currentLevel);
	}

	[Fact]
	public void J32_BossRush(){
		LocalUser player = new LocalUser ();
		// An authenticated local user, so the best time reaches Social.reportedScores; it is put
		// back at the end.
		player.Authenticate (null);
		Social.localUser = player;
		Social.reportedScores.Clear ();
		Enter (1, WarcherGame.BOSS_RUSH_MODE);
		StandIn.Run (3);
		Assert.Equal ("--:--:--", BossRushTime.Instance.bestTimeLabel.text);
		// the language button: the next language, on the button and on the timers' titles
		SettingsWarcher.Instance.changeLang ();
		Assert.Equal ("Español", SettingsWarcher.Instance.langBttn.text);
		Assert.Equal ("Tiempo", LocalizationIngame.Instance.bossRushTime.text);
		Assert.Equal ("Tiempo", BossRushTime.Instance.timeLabel.transform.parent.GetComponent<UnityEngine.UI.Text> ().text);
		// After 3 s the label reads 00:03:, that is minutes:seconds:hundredths.
		Assert.StartsWith ("00:03:", BossRushTime.Instance.timeLabel.text);
		LevelManager.Instance.showTowerDefendedTx ();
		Until (() => WarcherGame.currentLevel == 2);
		StandIn.Step (1f / 60);
		StandIn.Run (1.5f);
		Assert.InRange (WarcherGame.bossRushTime, 10, 20);
		// The time carried from level 1 plus the 1.5 s run since then; for example, 12.3 s carried
		// gives 13.
		int carried = (int)(WarcherGame.bossRushTime + 1.5f);
		Assert.StartsWith ("00:" + carried + ":", BossRushTime.Instance.timeLabel.text);
		// the last boss falls: the time is the new best, saved, shown and reported
		BossRushTime.Instance.checkBestTime ();
		string best = BossRushTime.Instance.timeLabel.text;
		Assert.Equal (best, BossRushTime.Instance.bestTimeLabel.text);
		Assert.Equal (carried, DataManager.Instance.getData (DataManager.BOSH_RUSH_SEC));
		// Reported in hundredths: a label "00:13:45" gives convertTime(0, 13, 45) = 1345.
		Assert.Equal (BossRushTime.Instance.convertTime (0, carried, int.Parse (best.Substring (6))), Social.reportedScores [GameCenter.Instance.android_leaderBossRushId]);
		Social.localUser = new LocalUser ();
	}

	// Saghot down in Boss Rush: the hero's popup flies in, and once there it is sent off (waking Otylea) once
	[Fact]
	public void BossRushEndPopupLeavesOnce(){
		Enter (8, WarcherGame.BOSS_RUSH_MODE);
		Until (() => MercenaryManager.Instance.mercenaryPopupCanvas.enabled);
		MercenaryManager.Instance.closePopup ();
		Until (() => BossOtylea.Instance != null);
		PopupMessage.popupMsg.showPopup (9);
		StandIn.Run (0.6f);
		// Once the popup is in place, its departure is scheduled.
		Assert.True (PopupMessage.popupMsg.IsInvoking ("hideBossRushEnd"));
		StandIn.Run (3);
		// 3 s later it has run and is not scheduled again.
		Assert.False (PopupMessage.popupMsg.IsInvoking ("hideBossRushEnd"));
		Assert.Empty (StandIn.Errors);
	}

	[Fact]
	public void J33_DeveloperKeys(){
		Enter ();
		StandIn.Run (1);
		StandIn.Key (KeyCode.T);
		StandIn.Run (0.1f);
		Assert.True (AchievementManager.Instance.achievementPopup.activeSelf);
		// T grants the CastSS achievement, Y adds about 100 combo and R clears the saved prefs.
		Assert.Equal ("CastSS", AchievementManager.Instance.achievementText.text);
		float combo = ComboManager.ComboCount;
		StandIn.Key (KeyCode.Y);
		StandIn.Step (1f / 60);
		Assert.InRange (ComboManager.ComboCount - combo, 99, 100);
		Assert.NotEmpty (StandIn.Prefs);
		StandIn.Key (KeyCode.R);
		StandIn.Step (1f / 60);
		Assert.Empty (StandIn.Prefs);
	}

	// SP = round(round((score/10 + 2 SS + enemies stopped + souls caught) * 0.35 * level's multiplier * 1.5) * 0.55), at most MAX_SOUL_POINT.
	[Fact]
	public void Soul_points_follow_the_score_and_the_level_and_are_capped(){
		Enter (3);
		ScoreManager.Score = 1000;
		SoulStrike.ssUsedTotal = 5;
		EnemyCreator.EnemiesKilled = 20;
		EnemyCreator.EnemiesEscaped = 4;
		// 43 rests on level 3's multiplier.
		Assert.Equal (43, SoulPointsManager.Instance.calculateSoulPoints ());
		ScoreManager.Score = 9999999;
		// A huge score gives no more than the cap.
		Assert.Equal (WarcherGame.MAX_SOUL_POINT, SoulPointsManager.Instance.calculateSoulPoints ());
	}

	[Fact]
	public void Revive_costs_500_SP_and_is_offered_once(){
		// 499 is one short of the 500 cost.
		DataManager.Instance.setData (DataManager.SOUL_POINTS, 499);
		Hero h = Enter ();
		Ready (h);
		Die (h);
		AdvertisementManager ad = AdvertisementManager.Instance;
		Until (() => ad.adDialogCanvas.enabled);
		ad.selectSP ();
		// With too few SP, the dialog stays open.
		Assert.True (ad.adDialogCanvas.enabled);
		DataManager.Instance.setData (DataManager.SOUL_POINTS, 600);
		ad.selectSP ();
		StandIn.Run (6);
		// 600 - 500 = 100.
		Assert.Equal (100, SP);
		// Marked as used, and the next death brings no offer.
		Assert.True (WarcherGame.reviveAdvertisementUsed);
		Assert.Equal (4, LifeManager.life);
		Die (h);
		Assert.False (ad.adDialogCanvas.enabled);
		Until (() => Pm.resultScr.enabled);
		Assert.True (Pm.gameOverTitle.enabled);
	}

	// times in hundredths (mm*6000 + ss*100 + hh); a worse time keeps the saved best
	[Fact]
	public void Boss_rush_time_is_kept_in_hundredths_and_only_beaten_times_are_saved(){
		DataManager.Instance.setData (DataManager.BOSH_RUSH_SEC, 2);
		Social.reportedScores.Clear ();
		Enter (1, WarcherGame.BOSS_RUSH_MODE);
		// 1 min, 2 s and 3 hundredths give 6000 + 200 + 3 = 6203.
		Assert.Equal (6203, BossRushTime.Instance.convertTime (1, 2, 3));
		StandIn.Run (3);
		// The saved best is in seconds: 2 shows as 00:02:00.
		Assert.Equal ("00:02:00", BossRushTime.Instance.bestTimeLabel.text);
		// About 3 s is worse than the saved 2 s, so nothing is saved or reported.
		BossRushTime.Instance.checkBestTime ();
		Assert.Equal (2, DataManager.Instance.getData (DataManager.BOSH_RUSH_SEC));
		Assert.Empty (Social.reportedScores);
		// carried to the next level with its hundredths
		BossRushTime.Instance.saveTimeNextLevel ();
		// Carried in seconds: 3 plus the label's hundredths, so "00:03:45" gives 3.45.
		Assert.Equal (3 + int.Parse (BossRushTime.Instance.timeLabel.text.Substring (6)) / 100f, WarcherGame.bossRushTime, 4);
	}
}
