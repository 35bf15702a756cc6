// The scenes before and around the game: "Logos", "Intro", "MenuScene", "Story", "Credits".
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public static partial class Scenes {

	// What the inspector wires to a tap, by the host's call text ("Type.method [args]"): the control that sends it
	// (a tap on a locked Button does nothing, a tap on a Toggle flips it) and the control's other onClick entries.
	public static Dictionary<string, Selectable> Controls = new Dictionary<string, Selectable> ();
	/// <summary>
	/// Extra call texts that a tap also sends, keyed by the tap's call text and mapped to the
	/// second call. Example: "UIManagerScript.ShowChooseButtons 1" becomes key
	/// "UIManagerScript.ShowChooseButtons" and value "MainMenuBackSys.addMenu 1", because Substring
	/// cuts off the last two characters. This split only works for one-digit arguments.
	/// </summary>
	public static Dictionary<string, string> Also = new Dictionary<string, string> ();

	// Each named field of c set to a new object holding a T, under p.
	static void Fill<T>(Component c, Transform p, string fields) where T : Component {
		// Names are split on single spaces, and each one must be a public instance field of c's
		// type, or GetField returns null and SetValue throws. Each new object takes its field's
		// name.
		foreach (string f in fields.Split (' ')) c.GetType ().GetField (f).SetValue (c, Add<T> (f, p));
	}

	// A UI button under p that sends cmd.
	static Button Bttn(string name, Transform p, string cmd){
		// The Image gives the button a graphic. The entry in Controls replaces any control stored
		// earlier under the same cmd, and the lookup further down relies on that entry.
		Button b = Add<Button> (name, p);
		b.gameObject.AddComponent<Image> ();
		Controls [cmd] = b;
		return b;
	}

	// A Toggle that sends cmd whenever it changes.
	static void Listen(Toggle t, string cmd, Action call){
		Controls [cmd] = t;
		// The new on/off value is dropped, so call runs on every change in either direction.
		t.onValueChanged.AddListener (on => call ());
	}

	// The settings panel's four toggles (menu and pause menu) call their handlers.
	static void Listen(SettingsWarcher sw){
		Listen (sw.musicT, "SettingsWarcher.musicToggle", sw.musicToggle);
		Listen (sw.sfxT, "SettingsWarcher.sfxToggle", sw.sfxToggle);
		Listen (sw.tutorialT, "SettingsWarcher.activateTutorial", sw.activateTutorial);
		Listen (sw.scrBttnT, "SettingsWarcher.screenButtonsToggle", sw.screenButtonsToggle);
	}

	// The camera (with its shake), LocalizationManager and SoundEffects (blank clips) each of these scenes holds.
	static void MenuBase(){
		// CameraShake sits on the camera and sets CameraShake.camShk in its Awake. Logos, Intro,
		// MenuScene, Story and Credits each go through MenuBase, so each of them gets the shake.
		Add<Camera> ("Main Camera", null, "MainCamera").gameObject.AddComponent<CameraShake> ();
		Add<LocalizationManager> ("LocalizationManager");
		StandIn.Wire (Add<SoundEffects> ("SoundEffects"));
	}

	static void Achievements(){
		AchievementManager a = Add<AchievementManager> ("AchievementManager");
		a.achievementPopup = Obj ("AchievementPopup");
		a.achievementText = Add<Text> ("achievementText", a.achievementPopup.transform);
		// The popup is hidden only after its text child is attached, so the text is hidden along
		// with it.
		a.achievementPopup.SetActive (false);
	}

	static partial void Logos(){
		MenuBase ();
		SplashScreen s = Add<SplashScreen> ("SplashScreen");
		s.logoImage = Add<Image> ("Logo");
		s.logoImage.sprite = StandIn.Asset<Sprite> ("closedEyeLogo");
		s.loadingCanvas = Add<Canvas> ("LoadingCanvas");
		s.loadingTx = Add<Text> ("loadingTx", s.loadingCanvas.transform);
		StandIn.Wire (s);
	}

	static partial void Intro(){
		MenuBase ();
		IntroManager m = Add<IntroManager> ("IntroManager");
		m.textFadeTime = 1f;
		m.imgFadeTime = 1f;
		m.blinkTime = 0.5f;
		m.coronya = Obj ("Coronya");
		m.coronya.transform.position = new Vector3 (-8, 4, 0);
		m.storyPos = Obj ("StoryPos").transform;
		m.storyPos.position = new Vector3 (0, 3, 0);
		m.leavePos = Obj ("LeavePos").transform;
		m.leavePos.position = new Vector3 (9, 6, 0);
		m.storyTextCanvas = Add<Canvas> ("StoryTextCanvas");
		// Alpha 0 makes the story text start out invisible.
		m.storyTextCanvas.gameObject.AddComponent<CanvasGroup> ().alpha = 0;
		m.storyText = Add<Text> ("storyText", m.storyTextCanvas.transform);
		// One Text object serves as both skipBttnText and skipText.
		m.skipBttnText = m.skipText = Add<Text> ("skipText", Obj ("SkipButton").transform);
		m.loadingCanvas = Add<Canvas> ("LoadingCanvas");
		m.loadingTx = Add<Text> ("loadingTx", m.loadingCanvas.transform);
		// the pictures the phases fade in and out
		foreach (var f in typeof(IntroManager).GetFields ())
			if (f.FieldType == typeof(GameObject) && f.GetValue (m) == null) {
				// Only GameObject fields that are still null get a picture. So coronya, set above,
				// is kept, and the door fields, which hold Transforms, are left alone. Each
				// picture starts fully transparent and carries an IntroImage.
				SpriteRenderer r = Add<SpriteRenderer> (f.Name);
				r.color = new Color (1, 1, 1, 0);
				r.gameObject.AddComponent<IntroImage> ();
				// Pictures whose field name contains "Army" also get a Rigidbody2D.
				if (f.Name.Contains ("Army")) r.gameObject.AddComponent<Rigidbody2D> ();
				f.SetValue (m, r.gameObject);
			}
		// archerObj and kinaObj exist only after the loop above, so these two lines must come
		// after it.
		m.archerObj.transform.position = new Vector3 (-3, -2, 0);
		m.kinaObj.transform.position = new Vector3 (3, -2, 0);
		// the magic doors take the heroes away: the closing door's clip calls teleportHero
		foreach (string d in new[] { "magicDoorArch", "magicDoorWiz", "magicDoorKina" }) {
			// Each door gets its own Animator and a MagicDoor marked as an intro door, and is
			// stored in the IntroManager field of the same name.
			GameObject door = StandIn.Prefab ("MagicDoor");
			door.AddComponent<Animator> ();
			door.AddComponent<MagicDoor> ().isIntroDoor = true;
			typeof(IntroManager).GetField (d).SetValue (m, door.transform);
		}
		StandIn.OnAnimation ("MagicDoor", "MagicDoorClose", 1f, "teleportHero");
		// The music and guiSound fields get AudioSources under IntroManager's own object.
		Fill<AudioSource> (m, m.transform, "music guiSound");
		// the narration: the menu follows when it ends
		PhraseLoader p = Add<PhraseLoader> ("Narration");
		p.gameObject.AddComponent<AudioSource> ();
		p.Intro = StandIn.Clip ("Intro", 50f);
	}

	// Created in the order the scripts' Start must run: PromotionManager before GameCenter (which may set the promotion),
	// LocalizationMainMenu before SoundTest, StoriesMenu and UIManagerScript (which use its texts).
	static partial void MenuScene(){
		MenuBase ();
		// The EventSystem lets the menu's UI controls receive input.
		Add<EventSystem> ("EventSystem");
		Achievements ();
		Unlocks ();
		Add<LevelUpBackground> ("LevelUpBackground").gameObject.AddComponent<SpriteRenderer> ();

		// billing: the SP bags' buttons live in the market; here they only take the prices
		Purchaser pu = Add<Purchaser> ("Purchaser");
		GameObject bags = Obj ("IAP Buttons", pu.transform);
		// The parent is deactivated before the three MarketItems are created under it, so they
		// stay out of sight. Only their Android ids are set here.
		bags.SetActive (false);
		Fill<MarketItem> (pu, bags.transform, "smallSPBagBttn middleSPBagBttn bigSPBagBttn");
		pu.smallSPBagBttn.iapId_Android = "smallsp1";
		pu.middleSPBagBttn.iapId_Android = "middlesp1";
		pu.bigSPBagBttn.iapId_Android = "bigsp1";

		PromotionManager pr = Add<PromotionManager> ("PromotionCanvas");
		pr.canvas = pr.gameObject.AddComponent<Canvas> ();
		Fill<Text> (pr, pr.transform, "titleLabel subtitleLabel arcadeLabel wizardLabel spLabel spLabel2 exitLabel buyLabel iapLabel");
		// setA holds spLabel2 and setB holds arcadeLabel and spLabel. The other labels belong to
		// neither set.
		pr.setA = new List<GameObject> { pr.spLabel2.gameObject };
		pr.setB = new List<GameObject> { pr.arcadeLabel.gameObject, pr.spLabel.gameObject };
		pr.spAmount = 2000;
		pr.spAmount2 = 1000;

		GameCenter gc = Add<GameCenter> ("GameCenter");
		gc.googlePlayLoginPopup = Add<Canvas> ("GoogleLoginPopup").gameObject;
		gc.googlePlayLoginPopup.SetActive (false);
		gc.googlePlayBttn = Add<Image> ("GooglePlayButton").gameObject;
		// These are twenty achievement names. The space after CompleteLevel8 keeps it apart from
		// CompleteBossRush when the two strings are joined.
		gc.achList = new List<string> (("CompleteLevel1 CompleteLevel2 CompleteLevel3 CompleteLevel4 CompleteLevel5 CompleteLevel6 CompleteLevel7 CompleteLevel8 " +
			"CompleteBossRush CompleteArcadeWaves UnlockSoundTest ReadIntroStory CastSS UsePotions UseElvishPotions Combo Flawless FlawlessTower SoulOrb SSLevel3").Split (' '));
		StandIn.Wire (gc);

		// the menu's panels
		Canvas start = Add<Canvas> ("StartButtons"), modes = Add<Canvas> ("ChooseModeButtons"), vault = Add<Canvas> ("VaultButtons"),
			settings = Add<Canvas> ("SettingsCanvas"), leave = Add<Canvas> ("LeaveMenu"), overlay = Add<Canvas> ("Overlay");
		// The overlay starts transparent, and this same CanvasGroup becomes ui.fadeCanvasGroup
		// further down.
		overlay.gameObject.AddComponent<CanvasGroup> ().alpha = 0;
		Transform arcade = Bttn ("ArcadeButton", modes.transform, "UIManagerScript.StartGame 2").transform;
		Transform boss = Bttn ("BossRushButton", modes.transform, "UIManagerScript.StartGame 3").transform;
		Transform sndTest = Bttn ("SoundTestButton", vault.transform, "SoundTest.showSndTestCanvas").transform;
		foreach (Transform b in new[] { arcade, boss, sndTest }) {
			Obj ("Padlock Over", b);
			// Each locked button gets a padlock child and a LockedItem identifier, picked by
			// reference: arcade gives "ArcadeMode", boss gives "BossRushMode" and the sound test
			// button gives "SoundTest".
			b.gameObject.AddComponent<LockedItem> ().identifier = b == arcade ? "ArcadeMode" : b == boss ? "BossRushMode" : "SoundTest";
		}
		// the panels' buttons also keep the back key's stack
		foreach (string e in "UIManagerScript.ShowChooseButtons 1|UIManagerScript.ShowVaultButtons 2|StoriesMenu.showStoriesPopup 3|SoundTest.showSndTestCanvas 4|UIManagerScript.ShowSettings 5".Split ('|'))
			Also [e.Substring (0, e.Length - 2)] = "MainMenuBackSys.addMenu" + e.Substring (e.Length - 2);
		// These keys are stored whole, argument included (as in "UIManagerScript.AskToLeave 0").
		// Each of these taps also pops the back key's stack.
		foreach (string e in ("UIManagerScript.AskToLeave 0|UIManagerScript.CloseSettings|StoriesMenu.hideStoriesPopup|SoundTest.hideSndTestCanvas|PromotionManager.exit|" +
			"GameCenter.loginToGoogle|GameCenter.noLoginToGoogle|RateThisGame.rateGame|RateThisGame.noRateGame|RateThisGame.rateGameLater").Split ('|'))
			Also [e] = "MainMenuBackSys.popMenu";

		LocalizationMainMenu lm = Add<LocalizationMainMenu> ("LocalizationMainMenu");
		Fill<Text> (lm, start.transform, "startBttn marketBttn vaultBttn");
		Fill<Text> (lm, modes.transform, "subTitlePanel storyBttn");
		// The arcade and boss rush labels sit under their buttons rather than directly under the
		// modes panel, so they are added one at a time.
		lm.arcadeBttn = Add<Text> ("arcadeBttn", arcade);
		lm.bossBttn = Add<Text> ("bossBttn", boss);
		Fill<Text> (lm, vault.transform, "subTitleVaultPanel achievementBttn leaderboardsBttn storiesBttn creditsBttn moreGamesBttn");
		lm.soundTestBttn = Add<Text> ("soundTestBttn", sndTest);
		Fill<Text> (lm, settings.transform, "settingsTitle musicTitle sfxTitle tutoTitle langTitle backtBttn scrBttnTitle");
		Fill<Text> (lm, leave.transform, "leaveDesc yesBttn noBttn");
		Fill<Text> (lm, gc.googlePlayLoginPopup.transform, "googlePlayLogin googlePlayLoginYes googlePlayLoginNo");
		Fill<Text> (lm, overlay.transform, "scoreLabel");

		SettingsWarcher sw = Add<SettingsWarcher> ("SettingsWarcher");
		Fill<Toggle> (sw, settings.transform, "musicT sfxT tutorialT scrBttnT");
		// Music, SFX and tutorial start on, and the screen-buttons toggle stays off. This runs
		// before Listen below, so setting these values calls no handler.
		sw.musicT.isOn = sw.sfxT.isOn = sw.tutorialT.isOn = true;
		Fill<Text> (sw, settings.transform, "musicText sfxText tutoText scrBttnText langBttn");
		// The localization and the settings panel share these Text objects, so whichever writes
		// last decides what is shown.
		lm.langBttn = sw.langBttn;
		lm.musicTextToggle = sw.musicText;
		lm.sfxTextToggle = sw.sfxText;
		lm.tutoTextToggle = sw.tutoText;
		Listen (sw);

		MusicManager mm = Add<MusicManager> ("MusicManager");
		Fill<AudioSource> (mm, mm.transform, "levelMusic levelMusicArcade MainMenuMusic bossLevelMusic statsSong guiSound guiSoundItem shopSound");
		// MusicManager and UIManagerScript hold the same music toggle as the settings panel.
		mm.musicT = sw.musicT;
		mm.sfxT = sw.sfxT;
		StandIn.Wire (mm);

		SoundTest st = Add<SoundTest> ("SoundTest");
		st.gameObject.AddComponent<AudioSource> ();
		st.sndTestCanvas = Add<Canvas> ("SoundTestCanvas");
		Fill<Text> (st, st.sndTestCanvas.transform, "sndTestCanvasTitleTx songNameTx songNumTx sfxTitleTx sfxNumTx exitBttnTx");
		lm.sndTestExit = st.exitBttnTx;
		lm.sndTestSFX = st.sfxTitleTx;
		st.songBttnPlay = Add<Image> ("songBttnPlay", st.sndTestCanvas.transform);
		st.songList = new List<AudioClip> ();
		// Eighteen songs, Song1 to Song18, in list order.
		for (int i = 1; i <= 18; i++) st.songList.Add (StandIn.Clip ("Song" + i, 0));
		st.localization = lm;
		StandIn.Wire (st);

		StoriesMenu sm = Add<StoriesMenu> ("StoriesMenu");
		sm.localization = lm;
		sm.popupCanvas = Add<Canvas> ("StoriesPopup");
		Fill<Text> (sm, sm.popupCanvas.transform, "titleText currStorySelText readBttnTx exitBttnTx");
		Fill<Image> (sm, sm.popupCanvas.transform, "cursor panelParent");
		// the books: the main story is free, the others are bought in the market
		string[] books = "MainStory ArcherStory WizardStory KnightStory FairyStory SellerStory WitchStory".Split (' ');
		for (int i = 0; i < books.Length; i++) {
			// Story numbers start at 1: MainStory sends "StoriesMenu.setSelectedStory 1" and
			// WitchStory sends 7. Only the books after the first get a StoryButton carrying their
			// name.
			Button b = Bttn (books [i], sm.panelParent.transform, "StoriesMenu.setSelectedStory " + (i + 1));
			if (i > 0) b.gameObject.AddComponent<StoryButton> ().identifier = books [i];
		}
		// The lookup key must match the call text built above exactly. The cast holds because Bttn
		// stores the Button itself.
		sm.initButton = (Button)Controls ["StoriesMenu.setSelectedStory 1"];

		RateThisGame rt = Add<RateThisGame> ("RateCanvas");
		rt.gameObject.AddComponent<Canvas> ();
		Fill<Text> (rt, rt.transform, "titleLabel yesLabel noLabel laterLabel");

		Add<MainMenuBackSys> ("MainMenuBackSys");
		Text sp = Add<Text> ("bestScoreNumbers", overlay.transform);
		// The same Text shows the best score through BestScoreMainMenu and is also handed to
		// ui.bestScoreNumbers further down.
		sp.gameObject.AddComponent<BestScoreMainMenu> ();

		UIManagerScript ui = Add<UIManagerScript> ("UIManager");
		ui.StartButtons = start;
		ui.ChooseModeButtons = modes;
		ui.VaultButtons = vault;
		ui.SettingsCanvas = settings;
		ui.LeaveMenu = leave;
		ui.MarketMenu = Add<Canvas> ("MarketMenu");
		ui.CreditsMenu = Add<Canvas> ("CreditsMenu");
		// The leave menu is not part of canvasMM.
		ui.canvasMM = new List<GameObject> { start.gameObject, modes.gameObject, vault.gameObject, settings.gameObject, overlay.gameObject };
		ui.loadingCanvas = Add<Canvas> ("LoadingCanvas").gameObject;
		// The loading text is created while its canvas is still active, and the canvas is hidden
		// afterwards.
		lm.loadingTx = Add<Text> ("loadingTx", ui.loadingCanvas.transform);
		ui.loadingCanvas.SetActive (false);
		ui.loadingCoronya = Obj ("LoadingCoronya");
		ui.loadingCoronya.SetActive (false);
		ui.musicT = sw.musicT;
		ui.tutoToggle = sw.tutorialT;
		ui.music = mm.MainMenuMusic;
		ui.guiSound = mm.guiSound;
		ui.starButtonsPanel = Obj ("StartButtonsPanel", start.transform).AddComponent<RectTransform> ();
		// The start panel begins at x = -12, away from StartButtonsPos.
		ui.starButtonsPanel.position = new Vector3 (-12, 0, 0);
		ui.starButtonsPos = Obj ("StartButtonsPos").AddComponent<RectTransform> ();
		ui.mainTitle = Add<Image> ("MainTitle").rectTransform;
		// The main title starts fully transparent.
		ui.mainTitle.GetComponent<Image> ().color = new Color (1, 1, 1, 0);
		ui.bestScoreLabel = lm.scoreLabel;
		ui.bestScoreNumbers = sp;
		ui.fadeCanvasGroup = overlay.GetComponent<CanvasGroup> ();
		ui.localization = lm;
		Fill<Image> (ui, overlay.transform, "gameModeTitle vaultTitle settingsButon twitterButon facebookButon");
		Fill<Text> (ui, overlay.transform, "bribeRioLabel");
		StandIn.Wire (ui);
		// The start button's label object is the default selection for menu navigation.
		Add<MenuNavigation> ("MenuNavigation").defaultButton = lm.startBttn.gameObject;
	}

	static partial void Story(){
		MenuBase ();
		Achievements ();
		StoriesManager s = Add<StoriesManager> ("StoriesManager");
		Canvas c = Add<Canvas> ("StoryCanvas");
		Fill<Text> (s, c.transform, "titleTx storyTx exitBttnTx");
		s.charImg = Add<Image> ("charImg", c.transform);
		s.loadingCanvas = Add<Canvas> ("LoadingCanvas").gameObject;
		// loadingTx and loadingLabel both sit on the loading canvas.
		Fill<Text> (s, s.loadingCanvas.transform, "loadingTx loadingLabel");
		Fill<AudioSource> (s, s.transform, "music guiSound");
		StandIn.Wire (s);
	}

	static partial void Credits(){
		MenuBase ();
		// global:: is needed because this class's Credits method hides the Credits type by name.
		global::Credits c = Add<global::Credits> ("Credits");
		c.speed = 0.5f;
		c.blinkTime = 0.5f;
		Canvas cv = Add<Canvas> ("CreditsCanvas");
		c.panelCredits = Add<Image> ("panelCredits", cv.transform);
		c.panelCredits.gameObject.AddComponent<Rigidbody2D> ();
		foreach (string id in "Title Design Programming Art Music Thanks End".Split (' ')) {
			// Each credits label's identifier equals its object name, from Title to End.
			Add<Text> (id, c.panelCredits.transform).gameObject.AddComponent<CreditsLabel> ().identifier = id;
		}
		c.skipText = Add<Text> ("skipText", cv.transform);
		Fill<AudioSource> (c, c.transform, "music guiSound");
	}
}
