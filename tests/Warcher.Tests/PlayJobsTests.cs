using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J21–J26: fighting through a level entered fresh; contacts (what physics would bring) delivered as the host does.
public class PlayJobsTests : GameTest {

	/// <summary>
	/// Equipment ids are statics that outlive a test and Enter leaves them alone. A test sets its
	/// own after this and before Enter.
	/// </summary>
	public PlayJobsTests(){
		WarcherGame.currentArrowId = WarcherGame.ARROW_DEFA;
		WarcherGame.currentShieldId = WarcherGame.currentCapeId = WarcherGame.currentMiniSummonId = 0;
	}

	// A fresh run (as the menu leaves it: the statics a new game resets), the tutorial off, then "Level" (until the hero is ready).
	static Hero Enter(int hero, int level = 1, int mode = WarcherGame.STORY_MODE, bool ready = true){
		WarcherGame.characterSelected = hero;
		WarcherGame.currentLevel = WarcherGame.initLevel = level;
		WarcherGame.currentMode = mode;
		WarcherGame.currentControlType = WarcherGame.TOUCH_CONTROL;
		WarcherGame.currentSpellId = WarcherGame.SPELL_DEFA;
		WarcherGame.currentWeaponId = WarcherGame.WEAPON_DEFA;
		WarcherGame.ARCHER_SS_LEVEL = WarcherGame.WIZARD_SS_LEVEL = WarcherGame.KNIGHT_SS_LEVEL = WarcherGame.currentMercenary = 0;
		LifeManager.life = GoldManager.Gold = ScoreManager.Score = LvLManager.currentXP = 0;
		// Each enemy reaching the wall takes one block: 15 becomes 14.
		ResistManager.res = 15;
		LvLManager.currentLvL = 1;
		ComboManager.ComboCount = 0;
		EnemyCreator.EnemiesKilled = EnemyCreator.EnemiesCreated = EnemyCreator.EnemiesEscaped = EnemyCreator.EnemiesKilledArcade = 0;
		EnemyCreator.SpawnEnemies = SoulStrike.haveSoulStrike = PauseManager.isLevelRetry = WarcherGame.reviveAdvertisementUsed = false;
		IngameShop.currentUpgradeLevel_1 = IngameShop.currentUpgradeLevel_2 = IngameShop.currentUpgradeLevel_3 = 1;
		PauseManager.canShowGameOver = true;
		// The tutorial would otherwise hold the level before the waves.
		DataManager.Instance.setTutorialOff ();
		Load ("Level");
		Hero h = StandIn.All<Hero> ().Single ();
		// Waits up to 20 seconds for the hero to be ready. Passing ready false returns at once, to
		// watch the entrance.
		for (int i = 0; i < 20 && ready && h.isGettingReady; i++) StandIn.Run (1);
		return h;
	}

	// What the hero hits with: a new arrow or spell (a tap), or the knight's weapon.
	static GameObject Shot(Hero h){
		StandIn.Touch (640, 360);
		StandIn.Run (3f / 60);
		// The knight has no projectile, so its weapon child does the hitting.
		if (h.GetComponent<Knight> ()) return h.transform.Find ("WeaponDefa").gameObject;
		return StandIn.All<Arrow> ().Select (a => a.gameObject).Concat (StandIn.All<Spell> ().Select (s => s.gameObject)).Last ();
	}

	// Hit the enemy until it dies (as arrows or the weapon would reach it).
	static void Kill(Hero h, Enemy e){
		int hits = EnemyCreator.EnemiesKilled;
		// Stops on death or deactivation, or after four more kills of any enemy. A hit that never
		// kills cannot loop forever.
		while (e.gameObject.activeInHierarchy && !e.isDead && EnemyCreator.EnemiesKilled < hits + 4) {
			StandIn.Trigger (e.gameObject, Shot (h));
			StandIn.Run (0.3f);
		}
	}

	// A live enemy walking in (not one still digging out).
	static Enemy Walker(){
		// Diggers are skipped while they dig out, since they are not walking yet.
		System.Func<Enemy, bool> walks = e => e.GetComponent<Advance> () && !e.isDead && !e.GetComponent<Digger> ();
		// Waits up to 10 seconds. First throws if no walker came.
		for (int i = 0; i < 20 && !StandIn.All<Enemy> ().Any (walks); i++) StandIn.Run (0.5f);
		return StandIn.All<Enemy> ().First (walks);
	}

	[Fact]
	public void J21_DefendTheTowerAgainstStoryWaves(){
		Hero h = Enter (WarcherGame.ARCHER);
		Assert.True (EnemyCreator.SpawnEnemies);
		Enemy e = Walker ();
		// from the right edge, walking (by its body's velocity) to the tower
		Assert.Equal (9.5f, e.transform.position.x);
		StandIn.Run (0.1f);
		Assert.True (e.GetComponent<Rigidbody2D> ().velocity.x < 0);
		Kill (h, e);
		Assert.True (e.isDead);
		// Starting from zero, one kill adds the enemy's xpValue to both score and XP.
		int loot = e.GetComponent<EnemyLoot> ().xpValue;
		Assert.Equal (loot, ScoreManager.Score);
		Assert.Equal (loot, LvLManager.currentXP);
		Assert.Equal (1, ComboManager.Instance.comboMultiplier);
		Assert.True (ComboManager.ComboCount > 0);
		StandIn.Run (0.5f);
		Assert.False (e.gameObject.activeSelf);
		// one at the wall takes a block, one touching the hero a heart
		StandIn.Trigger (Walker ().gameObject, GameObject.Find ("LeftWall"));
		Assert.Equal (14, ResistManager.res);
		Assert.Equal (1, EnemyCreator.EnemiesEscaped);
		StandIn.Trigger (Walker ().gameObject, h.gameObject);
		Assert.Equal (3, LifeManager.life);
		// a shielded one (level 4) drops the shield it carries
		h = Enter (WarcherGame.KNIGHT, 4);
		StandIn.Run (1);
		MercenaryManager.Instance.closePopup ();
		Enemy s = null;
		for (int i = 0; i < 40 && s == null; i++, StandIn.Run (0.5f)) s = StandIn.All<Enemy> ().FirstOrDefault (x => x.haveShield && x.enemyShield != null);
		GameObject shield = s.enemyShield.gameObject;
		Kill (h, s);
		StandIn.Run (1);
		Assert.False (shield.activeSelf);
		// the troll walks in for its stop time from when it comes, then stops
		Troll1 t = null;
		for (int i = 0; i < 60 && t == null; i++, StandIn.Run (0.5f)) t = StandIn.All<Troll1> ().FirstOrDefault ();
		Assert.True (t.GetComponent<Movement> ().allowMove);
		// The troll walks for a set time from when it appears, then stops.
		StandIn.Run (8.5f);
		Assert.False (t.GetComponent<Movement> ().allowMove);
		Assert.Empty (StandIn.Errors);
	}

	[Fact]
	public void J22_Arcade(){
		// The arcade score is only sent to the leaderboard for a signed-in user.
		Social.localUser.Authenticate (null);
		Social.reportedScores.Clear ();
		Hero h = Enter (WarcherGame.KNIGHT, 1, WarcherGame.ARCADE_MODE);
		Text label = StageLabel.stageL.GetComponent<Text> ();
		Assert.Equal ("Wave 01", label.text);
		// Wave 1 makes 10 enemies and wave 2 makes 13.
		int[] sizes = { 10, 13 };
		for (int w = 0; w < 2; w++) {
			int made = 0;
			// Up to 6000 frames (100 seconds) per wave. Every 15 frames, every enemy takes a hit.
			for (int f = 0; f < 6000 && EnemyCreator.SpawnEnemies; f++) {
				StandIn.Step (1f / 60);
				made = System.Math.Max (made, EnemyCreator.EnemiesCreated);
				if (f % 15 == 0) foreach (Enemy e in StandIn.All<Enemy> ()) StandIn.Trigger (e.gameObject, Shot (h));
			}
			// the wave's last enemy made, Cipfried comes down and the label counts the next wave
			Assert.Equal (sizes [w], made);
			StandIn.Run (0.1f);
			// The wave's size plus 3 must be killed: 10 gives 13, and 13 gives 16.
			Assert.Equal (sizes [w] + 3, EnemyCreator.enCrt.enemiesToKill);
			Assert.Equal ("Wave 0" + (w + 2), label.text);
			StandIn.Run (2);
			// Spawning stays off after the wave until callNextWave.
			Assert.False (EnemyCreator.SpawnEnemies);
			EnemyCreator.enCrt.callNextWave ();
		}
		// game over: the wave reached is kept and sent to the leaderboard
		for (int i = 0; i < 5; i++) {
			StandIn.Trigger (Walker ().gameObject, h.gameObject);
			StandIn.Run (1.5f);
		}
		StandIn.Run (5);
		Assert.Equal (3, DataManager.Instance.getData (DataManager.MAX_WAVE));
		Assert.Equal (3, Social.reportedScores [GameCenter.Instance.android_leaderArcadeId]);
		Assert.Empty (StandIn.Errors);
	}
	[Fact]
	public void J23_LootComboScoreLevelUp(){
		Hero h = Enter (WarcherGame.KNIGHT);
		Text mult = ComboManager.Instance.comboMultiplierLabel;
		// three kills in a row: the bar fills by their combo and "x3!" shows
		StandIn.Run (8);
		// Eight seconds for enemies to come. The array is built before the kills change the list.
		foreach (Enemy e in StandIn.All<Enemy> ().Where (e => !e.GetComponent<Digger> ()).Take (3).ToArray ()) Kill (h, e);
		StandIn.Run (1f / 60);
		Assert.Equal ("x3!", mult.text);
		Assert.Equal (ComboManager.ComboCount, ComboManager.Instance.comboSliderA.value);
		Assert.True (ComboManager.ComboCount > 20);
		for (int i = 0; i < 20 && LvLManager.currentLvL == 1; i++) Kill (h, Walker ());
		// 100 XP: the LEVEL UP banner and hero level 2
		Assert.Equal (2, LvLManager.currentLvL);
		Assert.True (PopupMessage.popupMsg.levelUp.gameObject.activeSelf);
		Assert.Equal ("LV 02", LvLManager.Instance.GetComponent<Text> ().text.Trim ());
		Assert.True (ScoreManager.Score >= 100);
		Assert.Equal (ScoreManager.Score.ToString ("0000000"), ScoreManager.Instance.text.text);
		// the combo runs down when no kill comes
		float combo = ComboManager.ComboCount;
		StandIn.Run (1);
		Assert.True (ComboManager.ComboCount < combo);
		// a full bar gives the best luck, and so does the next level's bar above it
		ComboManager.ComboCount = 100;
		StandIn.Step (1f / 60);
		Assert.True (ComboManager.ComboCount > 100);
		Assert.Equal (50, ComboManager.Instance.comboLuckMultiplier);
		Assert.Empty (StandIn.Errors);
	}

	// Coins by combo level (copper, silver, gold) when luck blesses the kill; else a score bubble or nothing.
	[Fact]
	public void GoldDrop_CoinByComboLevelAndLuck(){
		Enter (WarcherGame.ARCHER);
		GoldDrop gd = GoldDrop.goldDrop;
		var kinds = new[] { gd.copperList, gd.silverList, gd.goldList, gd.scoreList };
		System.Func<int[]> dropped = () => kinds.Select (l => l.Count (c => c.activeSelf)).ToArray ();
		// Luck 100 makes every kill drop something, and luck -100 makes none drop.
		LuckManager.Instance.setLuck (100);
		for (int level = 1; level <= 3; level++) {
			ComboManager.Instance.comboLevel = level;
			int gold = GoldManager.Gold;
			for (int i = 0; i < 6; i++) gd.dropLoot (Vector2.zero);
			int[] now = dropped ();
			for (int k = 0; k < 3; k++) Assert.Equal (k == level - 1, now [k] > 0);
			// Six drops are split between the level's coin and score bubbles. No other coin
			// appears.
			Assert.Equal (6, now [level - 1] + now [3]);
			// a second on screen, each is collected: the coins' gold added, all back in their pools
			StandIn.Run (1);
			// Copper, silver and gold are worth 2, 5 and 10. For example, three silver coins add
			// 15.
			Assert.Equal (gold + now [level - 1] * new[] { 2, 5, 10 } [level - 1], GoldManager.Gold);
			Assert.Equal (GoldManager.Gold.ToString ("0000"), GoldManager.Instance.GetComponent<Text> ().text);
			Assert.Equal (new int[4], dropped ());
		}
		LuckManager.Instance.setLuck (-100);
		int[] before = dropped ();
		for (int i = 0; i < 6; i++) gd.dropLoot (Vector2.zero);
		Assert.Equal (before, dropped ());
	}

	[Fact]
	public void LvLManager_100XpAHeroLevel(){
		Enter (WarcherGame.ARCHER);
		// 99 XP is not enough. The 100th point gives level 2 and resets XP to 0.
		LvLManager.Instance.increaseXp (99);
		Assert.Equal (1, LvLManager.currentLvL);
		LvLManager.Instance.increaseXp (1);
		Assert.Equal (2, LvLManager.currentLvL);
		Assert.Equal (0, LvLManager.currentXP);
		LvLManager.Instance.increaseXp (100);
		Assert.Equal (3, LvLManager.currentLvL);
	}
	[Fact]
	public void J24_IngameShop(){
		// Set before Enter, which does not reset the arrow.
		WarcherGame.currentArrowId = WarcherGame.ARROW_BIG2;	// the big arrow bought at an earlier visit
		Hero h = Enter (WarcherGame.ARCHER);
		IngameShop shop = GameObject.FindWithTag ("IngameShop").GetComponent<IngameShop> ();
		// Losing a heart first (down to 3) gives the potion something to restore.
		StandIn.Trigger (Walker ().gameObject, h.gameObject);
		StandIn.Run (1.5f);
		Assert.Equal (3, LifeManager.life);
		// three hero levels on, the seller flies in; hit, he opens the archer's shop
		for (int i = 0; i < 3; i++) LvLManager.Instance.increaseXp (100);
		Assert.True (Seller.seller.canSell);
		StandIn.Trigger (Seller.seller.gameObject, Shot (h));
		Assert.True (LevelManager.Instance.isControlBlocked);
		StandIn.Run (1.2f);
		Assert.True (shop.IngameShopCanvas.enabled);
		Text title = shop.title.GetComponent<Text> (), desc = shop.description.GetComponent<Text> (), cost = shop.gold.GetComponent<Text> ();
		Assert.Equal ("Fire Arrow", title.text);
		Assert.Equal ("50", cost.text);
		// a potion (30 of the 50 gold): paid, SOLD, a heart back
		shop.tapSelectedItem (5);
		Assert.Equal ("Potion", title.text);
		// 50 - 30 = 20, so the shop opens with 50 gold.
		shop.buy ();
		Assert.Equal (20, GoldManager.Gold);
		Assert.True (shop.soldImage5.activeSelf);
		Assert.Equal (4, LifeManager.life);
		// too little gold for the fire arrow
		shop.tapSelectedItem (1);
		shop.buy ();
		Assert.Equal ("You can't afford this!", desc.text);
		Assert.Equal (20, GoldManager.Gold);
		Assert.False (shop.soldImage1.activeSelf);
		// 20 + 30 = 50, which pays the fire arrow exactly and leaves 0.
		GoldManager.Instance.addGold (30);
		shop.buy ();
		Assert.Equal (0, GoldManager.Gold);
		Assert.True (shop.soldImage1.activeSelf);
		// closing gives the control back; the next arrow shot burns
		shop.CloseIngameShop ();
		Assert.False (shop.isShopOpen);
		Assert.False (LevelManager.Instance.isControlBlocked);
		StandIn.Run (1);
		// The fire arrow replaces the big arrow for the next shot.
		Assert.Equal (WarcherGame.ARROW_FIRE, Shot (h).GetComponent<Arrow> ().arrowTypeId);
		Assert.Empty (StandIn.Errors);
	}

	// The seller called (three hero levels on) while Coronya flies off: her flight and the LVL UP banner's go on.
	[Fact]
	public void J24_SellerCallStopsNoOtherTween(){
		Enter (WarcherGame.ARCHER, 1, WarcherGame.STORY_MODE, false);
		Coronya c = Coronya.Instance;
		// Up to 900 frames (15 seconds) for Coronya to start flying.
		for (int i = 0; i < 900 && StandIn.StateOf (c.GetComponent<Animator> ()) != "CoronyaFlying"; i++) StandIn.Step (1f / 60);
		StandIn.Run (0.5f);
		for (int i = 0; i < 3; i++) LvLManager.Instance.increaseXp (100);
		Assert.True (Seller.seller.isFlying);
		StandIn.Run (1);
		// Both tweens must still reach their targets after the seller is called.
		Assert.Equal (PopupMessage.popupMsg.fullComboPos.transform.position, PopupMessage.popupMsg.levelUp.transform.position);
		StandIn.Run (2);
		Assert.Equal (c.pointUpT.transform.position, c.transform.position);
		Assert.Empty (StandIn.Errors);
	}

	// The wizard's first upgrade: the big spell, cast from then on.
	[Fact]
	public void IngameShop_WizardFirstUpgradeIsTheBigSpell(){
		Enter (WarcherGame.WIZARD);
		IngameShop shop = GameObject.FindWithTag ("IngameShop").GetComponent<IngameShop> ();
		shop.ShowIngameShop ();
		Assert.Equal ("Big Spell", shop.title.GetComponent<Text> ().text);
		shop.buy ();
		Assert.Equal (WarcherGame.SPELL_BIG, WarcherGame.currentSpellId);
		// The big spell costs 30 of the 50 gold.
		Assert.Equal (20, GoldManager.Gold);
		shop.CloseIngameShop ();
		StandIn.Run (1);
		Assert.Equal ("SpellBig(Clone)", Shot (StandIn.All<Hero> ().Single ()).name);
		Assert.Empty (StandIn.Errors);
	}

	// Five gems shot fill the bar; the ready popup; the cast strikes every enemy; for each hero.
	[Fact]
	public void J25_SoulStrikeAndSoulCatcher(){
		// Heroes 1 to 3 in turn, each expecting its own cast.
		string[] casts = { "ArrowRain(Clone)", "SummonJaghon(Clone)", "ScimitarSS(Clone)" };
		for (int hero = 1; hero <= 3; hero++) {
			StandIn.Reset ();
			Hero h = Enter (hero);
			Slider bar = SoulStrikeBar.instance.ssBar;
			// At 100 percent, every check drops a gem.
			SoulStrikeGems.Instance.dropPercent = 100;
			for (int g = 1; g <= 5; g++) {
				SoulStrikeGems.Instance.checkGemDrop (new Vector2 (2, 3));
				StandIn.Run (0.1f);
				StandIn.Trigger (StandIn.All<SoulStrikeGem> ().Single ().gameObject, Shot (h));
				StandIn.Run (1.5f);
				// Each gem adds 20 to the bar. The fifth fills it and is not checked by value.
				Assert.True (g == 5 || bar.value == 20 * g);
			}
			Assert.True (SoulStrike.haveSoulStrike);
			Assert.True (PopupMessage.popupMsg.ssReady.gameObject.activeSelf);
			Assert.True (SoulStrike.soulStrk.soulStrikeReadyC.enabled);
			StandIn.Run (3);
			Enemy[] foes = StandIn.All<Enemy> ().ToArray ();
			Assert.True (foes.Length >= 2);
			int killed = EnemyCreator.EnemiesKilled;
			// Spawning is stopped, so the kill count compares only the foes listed above.
			EnemyCreator.SpawnEnemies = false;
			StandIn.All<SoulStrikeButton> ().Single ().activateSoulStrike ();
			Assert.False (SoulStrike.haveSoulStrike);
			Assert.True (h.isDoingSS);
			Assert.NotNull (GameObject.Find (casts [hero - 1]));
			if (hero == 1) {
				// the rain falls on each of them
				StandIn.Run (0.2f);
				// The rain's contacts are delivered here. The other casts kill within 3 seconds on
				// their own.
				foreach (Enemy e in foes) StandIn.Trigger (e.gameObject, StandIn.All<MovementArrowRain> ().First ().gameObject);
			}
			StandIn.Run (hero == 1 ? 4 : 3);
			Assert.Equal (killed + foes.Length, EnemyCreator.EnemiesKilled);
			Assert.False (h.isDoingSS);
			Assert.Empty (StandIn.Errors);
		}
		// the Soul Catcher: each orb that an enemy touches catches it and is spent
		Hero k = StandIn.All<Hero> ().Single ();
		k.activateSoulCatcher ();
		EnemyCreator.SpawnEnemies = true;
		StandIn.Run (2);
		Enemy foe = Walker ();
		StandIn.Trigger (foe.gameObject, GameObject.Find ("Orb1"));
		StandIn.Run (0.2f);
		Assert.True (foe.isDead);
		Assert.Null (GameObject.Find ("Orb1"));
		// Of three orbs, the one that caught is destroyed, leaving two.
		Assert.Equal (2, SoulCatcherManager.Instance.getActiveOrbs ());
		Assert.Equal (1, SoulCatcherManager.Instance.getSoulCatched ());
		Assert.Empty (StandIn.Errors);
	}

	// A summon cast with no enemy on screen still ends: the strike stops, the wizard is free again, the summon is gone.
	[Theory]
	[InlineData (1, "SummonJaghon(Clone)")]
	[InlineData (2, "SummonGharia(Clone)")]
	[InlineData (3, "SummonDeath(Clone)")]
	public void J25_SummonWithNoEnemiesEnds(int id, string cast){
		Hero h = Enter (WarcherGame.WIZARD);
		EnemyCreator.SpawnEnemies = false;
		// No enemy is left for the summon to reach.
		foreach (Enemy e in StandIn.All<Enemy> ()) e.gameObject.SetActive (false);
		// The summon id and the soul strike level are set together to the same id.
		Wizard.wiz.currentSummonId = WarcherGame.WIZARD_SS_LEVEL = id;
		SoulStrike.haveSoulStrike = true;
		StandIn.All<SoulStrikeButton> ().Single ().activateSoulStrike ();
		Assert.NotNull (GameObject.Find (cast));
		StandIn.Run (3);
		Assert.False (h.isDoingSS);
		Assert.False (LevelManager.Instance.isControlBlocked);
		Assert.Null (GameObject.Find (cast));
		Assert.Empty (StandIn.Errors);
	}
	[Fact]
	public void J26_Mercenaries(){
		// 30 SP is less than the 50 SP hire.
		DataManager.Instance.setData (DataManager.SOUL_POINTS, 30);
		Hero h = Enter (WarcherGame.ARCHER, 2);
		StandIn.Run (1);
		MercenaryManager mm = MercenaryManager.Instance;
		AdvertisementManager ad = AdvertisementManager.Instance;
		Assert.True (mm.mercenaryPopupCanvas.enabled);
		Assert.Equal ("Assassin", mm.mercName.text);
		Assert.False (EnemyCreator.SpawnEnemies);
		// C not bought: it can't be hired
		mm.selectMercenary (StandIn.All<MercenarySelectButton> ().Single (b => b.num == 3));
		Assert.Equal ("Minotaur", mm.mercName.text);
		Assert.False (mm.selectButton.interactable);
		mm.selectMercenary (mm.mercenaryInitData);
		Assert.True (mm.selectButton.interactable);
		// 30 SP for a 50 SP hire: refused
		mm.setMercenary ();
		Assert.True (ad.adDialogCanvas.enabled);
		Assert.Equal ("50", ad.spCostText.text);
		ad.selectSP ();
		Assert.Equal ("You can't afford this!", ad.messageText.text);
		Assert.Equal (30, DataManager.Instance.getData (DataManager.SOUL_POINTS));
		Assert.Empty (StandIn.All<MercenaryAssassin> ());
		// with 80 SP: paid, the assassin comes in and strikes the enemies it meets
		DataManager.Instance.setData (DataManager.SOUL_POINTS, 80);
		ad.selectSP ();
		Assert.Equal (30, DataManager.Instance.getData (DataManager.SOUL_POINTS));
		Assert.False (mm.mercenaryPopupCanvas.enabled);
		Assert.Equal (WarcherGame.MERCENARY_A, WarcherGame.currentMercenary);
		MercenaryAssassin a = StandIn.All<MercenaryAssassin> ().Single ();
		Assert.True (EnemyCreator.SpawnEnemies);
		StandIn.Run (1);
		Enemy e = Walker ();
		StandIn.Run (0.1f);
		int killed = EnemyCreator.EnemiesKilled;
		StandIn.Trigger (a.gameObject, e.gameObject);
		Assert.Equal (killed + 1, EnemyCreator.EnemiesKilled);
		Assert.Equal ("Attack", StandIn.StateOf (a.GetComponent<Animator> ()));
		// the level's end: Coronya takes the hero through her door, the assassin leaves
		Coronya.Instance.goToNextLevel ();
		StandIn.Run (4);
		Assert.Equal ("Exit", StandIn.StateOf (a.GetComponent<Animator> ()));
		Assert.Empty (StandIn.Errors);
	}

	// Paid by a rewarded video (the ad stand-in plays it), SP untouched; the elf shoots.
	[Fact]
	public void J26_MercenaryByVideo(){
		DataManager.Instance.setData ("MercenaryB", 1);
		Enter (WarcherGame.KNIGHT, 3);
		StandIn.Run (1);
		MercenaryManager mm = MercenaryManager.Instance;
		mm.selectMercenary (StandIn.All<MercenarySelectButton> ().Single (b => b.num == 2));
		Assert.Equal ("Elf Archer", mm.mercName.text);
		mm.setMercenary ();
		AdvertisementManager.Instance.selectVideo ();
		StandIn.Run (1);
		// Soul points were never set in this test, so the video hire must leave them at 0.
		Assert.Equal (0, DataManager.Instance.getData (DataManager.SOUL_POINTS));
		MercenaryElf elf = StandIn.All<MercenaryElf> ().Single ();
		// After 2.5 seconds the elf has shot exactly one arrow.
		StandIn.Run (2.5f);
		MercenaryElfArrow arrow = StandIn.All<MercenaryElfArrow> ().Single ();
		Enemy e = Walker ();
		StandIn.Run (0.1f);
		int killed = EnemyCreator.EnemiesKilled;
		StandIn.Trigger (arrow.gameObject, e.gameObject);
		Assert.Equal (killed + 1, EnemyCreator.EnemiesKilled);
		Assert.Empty (StandIn.Errors);
	}
}
