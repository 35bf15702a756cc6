using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// J30–J31: a story level's boss, reached as a run reaches it (the hero ready, LvLManager at level 10) and fought with the
// archer's arrows. Contacts come as the host delivers them; where the stand-in has no physics (a diving boss leaving the screen,
// an orb flying at the hero) the test moves the object as its flight would.
public class BossJobsTests : GameTest {

	// each level's boss shots (the dwarf has none: its stomp hits a grounded hero)
	static readonly string[][] SHOTS = { new[] { "BossTrollRock" }, new[] { "BatFire" }, new[] { "CalabBone" }, new string[0], new[] { "SpiderWeb" },
		new[] { "CrowFeather", "CrowRain" }, new[] { "DragonBigFire", "DragonFireBall" }, new[] { "BossOtyleaOrb", "BossOtyleaStar", "BossOtyleaRain" } };

	/// <summary>
	/// Steps the game 0.1 s at a time until done holds or max seconds pass, then fails if it still
	/// doesn't; max 60 allows 600 steps.
	/// </summary>
	static void Until(Func<bool> done, float max = 60){
		for (float t = 0; t < max && !done (); t += 0.1f) StandIn.Run (0.1f);
		Assert.True (done ());
	}

	static int Pips(){ return BossLifeManager.Instance.lifeList.Count (t => t.isOn); }

	// The story level entered with the archer, its start played, then the run reaches the boss level.
	static Hero Reach(int level){
		WarcherGame.characterSelected = WarcherGame.ARCHER;
		WarcherGame.currentLevel = WarcherGame.initLevel = level;
		WarcherGame.currentMode = WarcherGame.STORY_MODE;
		WarcherGame.currentControlType = WarcherGame.TOUCH_CONTROL;
		WarcherGame.currentBoss = LifeManager.life = 0;
		DataManager.Instance.setTutorialOff ();
		Load ("Level");
		Hero h = StandIn.All<Hero> ().Single ();
		Until (() => !h.isGettingReady);
		// Level 9 plus 100 XP puts LvLManager at 10, the boss level, and this happens only after
		// the hero is ready.
		LvLManager.currentLvL = 9;
		LvLManager.Instance.increaseXp (100);
		return h;
	}

	static Hero Fight(int level){
		Hero h = Reach (level);
		// The boss music starts only once the entrance is over and the hero is ready again (see
		// J30), so the fight is on.
		Until (() => MusicManager.musicMngr.bossLevelMusic.isPlaying);
		return h;
	}

	// A pooled arrow touching the boss (above the dwarf's and left of the dragon's gem limit).
	static Arrow Shoot(GameObject boss){
		// All(true) includes inactive objects. First throws when every pooled arrow is active, so
		// callers put each arrow back after use.
		Arrow a = StandIn.All<Arrow> (true).First (x => !x.gameObject.activeSelf);
		a.gameObject.SetActive (true);
		a.transform.position = new Vector3 (3, 3.5f, 0);
		StandIn.Trigger (boss, a.gameObject);
		return a;
	}

	[Fact]
	public void J30_BossEntrance(){
		Hero h = Reach (1);
		StandIn.Run (0.5f);
		Assert.Equal ("Careful! A powerful enemy is coming!", DialogManager.Instance.dialogTextUp.text);
		Assert.True (LevelManager.Instance.BossTime ());
		// Boss time has begun, but the troll appears only later, within 4 s.
		Assert.True (BossTroll.bossTroll == null);
		Until (() => BossTroll.bossTroll != null, 4);
		Assert.Equal (0, Pips ());
		// The bar fills from 0 to the troll's 6 pips during its entrance.
		Until (() => Pips () == 6, 10);
		Assert.True (Coronya.Instance.isGivingFullCombo);
		Until (() => DialogManager.Instance.dialogTextUp.text == "Take this, hero!", 5);
		Until (() => ComboManager.Instance.isBossFight && h.isGettingReady, 5);
		// No rocks come while the hero is getting ready; they start once it is.
		Assert.False (BossTroll.bossTroll.IsInvoking ("setRock"));
		Until (() => !h.isGettingReady, 5);
		Assert.True (BossTroll.bossTroll.IsInvoking ("setRock"));
		Assert.True (MusicManager.musicMngr.bossLevelMusic.isPlaying);
		Assert.False (LevelManager.Instance.isControlBlocked);
		Assert.Empty (StandIn.Errors);
	}

	[Theory]
	[InlineData(1)] [InlineData(2)] [InlineData(3)] [InlineData(4)] [InlineData(5)] [InlineData(6)] [InlineData(7)] [InlineData(8)]
	public void J31_BeatTheBoss(int level){
		Hero h = Fight (level);
		// it attacks: a shot of its own appears and touching the hero takes a heart (the dwarf's stomp hits a grounded hero)
		int hearts = LifeManager.life;
		// Names lose their (Clone) suffix so spawned shots match SHOTS. Level is 1-based, so level
		// 1 reads SHOTS[0].
		Func<Transform> shot = () => StandIn.All<Transform> ().FirstOrDefault (t => SHOTS [level - 1].Contains (t.name.Replace ("(Clone)", "")));
		// Either a shot appears or, for the dwarf with no shots, the stomp has already taken the
		// heart.
		Until (() => shot () != null || LifeManager.life < hearts, 30);
		StandIn.Step (1f / 60);
		// With no shot, the heart is already gone, so the count below holds in both cases.
		if (shot () != null) StandIn.Trigger (shot ().gameObject, h.gameObject);
		Assert.Equal (hearts - 1, LifeManager.life);
		// arrows until it falls: each takes one pip while it can bleed, else is reflected or does nothing
		int hits = 0, reflected = 0;
		// At most 400 arrows; a boss still standing by then fails the assert after the loop.
		for (int i = 0; i < 400 && !LevelManager.Instance.isBossDefeated; i++) {
			GameObject b = StandIn.All<Boss> ().Last ().gameObject;
			int before = Pips ();
			Arrow a = Shoot (b);
			// One arrow takes at most one pip and never adds one.
			Assert.InRange (before - Pips (), 0, 1);
			hits += before - Pips ();
			if (a.arrowReflected && before == Pips ()) reflected++;
			// Put back so that Shoot finds a free arrow next time.
			a.gameObject.SetActive (false);
			if (LevelManager.Instance.isBossDefeated) break;
			// Hearts are refilled before the last one goes, so the boss's shots can't end the run
			// mid-fight.
			if (LifeManager.life <= 1) LifeManager.lifeMngr.giveFullLife ();
			BossBigBat bat = b.GetComponent<BossBigBat> ();
			BossBigCrow crow = b.GetComponent<BossBigCrow> ();
			// A diving bat or crow is moved off the left edge, where its dive would carry it under
			// physics.
			if (bat && !bat.isFlyingIdle && !bat.isPresenting || crow && !crow.isFlyingIdle && !crow.isPresenting)
				b.transform.position = new Vector3 (-14, 5, 0);
			BossGiantSpider spider = b.GetComponent<BossGiantSpider> ();
			// Delivers the spider's contact with a trapped hero standing on the floor.
			if (spider && spider.isHeroTrapperd && h.isOnFloor) StandIn.Trigger (b, h.gameObject);
			foreach (OtyleaReturnAttack orb in StandIn.All<OtyleaReturnAttack> ())
				if (!orb.hitted) {
					// An orb not yet hit is put in front of the hero, shot back, then sent to the
					// boss's body: a boss named X(Clone) gives XBody.
					orb.transform.position = new Vector3 (-1, 3, 0);
					Arrow back = Shoot (orb.gameObject);
					back.gameObject.SetActive (false);
					StandIn.Trigger (orb.gameObject, GameObject.Find (b.name.Replace ("(Clone)", "Body")));
				}
			StandIn.Run (0.6f);
		}
		Assert.True (LevelManager.Instance.isBossDefeated);
		Assert.Equal (0, Pips ());
		// Every pip fell to an arrow, and hits counts each one.
		Assert.True (hits >= BossLifeManager.Instance.getMaxLife ());
		// Each boss must have reflected at least one arrow during the fight.
		Assert.True (reflected > 0);
		Until (() => GameObject.Find ("BossChest(Clone)") != null, 3);
		if (level < 8) {
			Until (() => LevelManager.Instance.bossEndTx.enabled, 3);
			Assert.Equal ("Tower defended!", LevelManager.Instance.bossEndLabel.text);
			// the banner's tap ends the level: Coronya takes the hero to the next one
			LevelManager.Instance.showTowerDefendedTx ();
			Until (() => WarcherGame.currentLevel == level + 1);
			Assert.Equal ("Level", SceneManager.GetActiveScene ().name);
		} else {
			// Saghot down: Otylea wakes, the last talk, then the game is complete
			Assert.True (LevelManager.Instance.isSaghotDefeated);
			string talk = LocalizationIngame.Instance.languageManager.GetTextValue ("Ingame.OtyleaLastTalk1");
			Until (() => DialogManager.Instance.dialogTextUp.text == talk, 5);
			// Up to 20 taps, 1.5 s apart, to go through the last talk.
			for (int i = 0; i < 20 && SceneManager.GetActiveScene ().name == "Level"; i++) {
				Coronya.Instance.dialogAction ();
				StandIn.Run (1.5f);
			}
			Until (() => SceneManager.GetActiveScene ().name == "Credits");
		}
		Assert.Empty (StandIn.Errors);
	}

	[Theory]
	[InlineData(1, typeof(BossTroll), "trollLife")] [InlineData(2, typeof(BossBigBat), "batLife")]
	[InlineData(3, typeof(BossCalabHead), "calabLife")] [InlineData(4, typeof(BossDwarf), "dwarfLife")]
	[InlineData(5, typeof(BossGiantSpider), "spiderLife")] [InlineData(6, typeof(BossBigCrow), "crowLife")]
	[InlineData(7, typeof(BossDragon), "dragonLife")] [InlineData(8, typeof(BossOtylea), "otyleaLife")]
	public void EachLevelHasItsBoss(int level, Type boss, string life){
		WarcherGame.currentLevel = level;
		WarcherGame.currentMode = WarcherGame.STORY_MODE;
		WarcherGame.characterSelected = WarcherGame.ARCHER;
		Load ("Level");
		// The field is looked up by name: if the life field is renamed, GetField returns null and
		// GetValue throws.
		Assert.Equal (typeof(BossLifeManager).GetField (life).GetValue (BossLifeManager.Instance), BossLifeManager.Instance.getMaxLife ());
		BossPresentationText.bossText.checkBossLevel ();
		StandIn.Step (1f / 60);
		Assert.NotNull (StandIn.All<Boss> ().Single ().gameObject.GetComponent (boss));
	}

	// J25: a summon hit past the life left kills the boss once: its life stops at 0 (each step below 0 ran the death again)
	[Theory]
	[InlineData(1, typeof(BossTroll))] [InlineData(2, typeof(BossBigBat))] [InlineData(3, typeof(BossCalabHead))] [InlineData(7, typeof(BossGiantCalab))]
	[InlineData(4, typeof(BossDwarf))] [InlineData(5, typeof(BossGiantSpider))] [InlineData(6, typeof(BossBigCrow))]
	[InlineData(7, typeof(BossDragon))] [InlineData(8, typeof(BossOtylea))] [InlineData(8, typeof(Saghot))]
	public void SummonHitPastItsLifeKillsTheBossOnce(int level, Type boss){
		WarcherGame.currentLevel = level;
		WarcherGame.currentMode = WarcherGame.STORY_MODE;
		WarcherGame.characterSelected = WarcherGame.ARCHER;
		Load ("Level");
		BossPresentationText.bossText.checkBossLevel ();
		if (boss == typeof(Saghot)) BossPresentationText.bossText.summonSaghot ();
		if (boss == typeof(BossGiantCalab)) {	// no level builds it: put by hand where the bar has its 12 lives
			GameObject g = new GameObject ("BossGiantCalab");
			foreach (Type t in new[] { typeof(Animator), typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D), boss }) g.AddComponent (t);
			new GameObject ("GiantCalabHand1").transform.parent = g.transform;
		}
		StandIn.Step (1f / 60);
		MonoBehaviour b = StandIn.All<MonoBehaviour> ().Single (c => c.GetType () == boss);
		// Set so the boss can take the hit at once, whatever its phase.
		boss.GetField ("canBleed", BindingFlags.NonPublic | BindingFlags.Instance).SetValue (b, true);
		// 40 is past the life any of these bosses has left; the check is that Life stops at 0, not
		// below.
		boss.GetMethod ("hitBossWithSummon").Invoke (b, new object[] { 40 });
		Assert.Equal (0, boss.GetField ("Life", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (b));
		Assert.Empty (StandIn.Errors);
	}

	// J25: a rain crow a Soul Catcher orb caught, back from the crow's pool and shot, drops its soul
	[Fact]
	public void ReusedRainCrowDropsItsSoul(){
		Hero h = Fight (6);
		h.activateSoulCatcher ();
		StandIn.Run (0.1f);
		EnemyCrow c = StandIn.All<EnemyCrow> (true).First (x => x.isCrowForRain && !x.gameObject.activeSelf);
		c.gameObject.SetActive (true);
		// An orb catching the crow sends it back to its pool, inactive.
		StandIn.Trigger (c.gameObject, GameObject.Find ("Orb1"));
		Assert.False (c.gameObject.activeSelf);
		// Reactivated as the pool would reuse it.
		c.gameObject.SetActive (true);
		int souls = StandIn.All<Soul> ().Count;
		Shoot (c.gameObject).gameObject.SetActive (false);
		StandIn.Run (0.3f);
		Assert.Equal (souls + 1, StandIn.All<Soul> ().Count);
		Assert.Empty (StandIn.Errors);
	}

	[Fact]
	public void BossBleedsOnlyWhileVulnerable(){
		Fight (1);
		GameObject troll = BossTroll.bossTroll.gameObject;
		// Walking at first, the troll reflects and keeps all 6 pips.
		Assert.True (Shoot (troll).arrowReflected);
		Assert.Equal (6, Pips ());
		// after a rock it stands open: one pip a hit, none while it is still immune
		Until (() => StandIn.All<TrollRock> ().Any (), 6);
		StandIn.Run (0.5f);
		Assert.False (Shoot (troll).arrowReflected);
		Assert.Equal (5, Pips ());
		Shoot (troll);
		// Right after a hit it is immune, so this arrow takes no pip.
		Assert.Equal (5, Pips ());
		StandIn.Run (0.6f);
		Shoot (troll);
		Assert.Equal (4, Pips ());
		// walking again, it reflects
		StandIn.Run (2);
		Assert.True (Shoot (troll).arrowReflected);
		Assert.Equal (4, Pips ());
	}

	[Fact]
	public void DragonStompStunsUntilTheHeroIsOnTheFloor(){
		Hero h = Fight (7);
		BossDragon d = BossDragon.Instance;
		// Its own attack coroutines are stopped so only the forced stomp plays.
		d.StopAllCoroutines ();
		d.GetComponent<Animator> ().Play ("DragonPawUp");
		// Up to 120 frames (2 s) for the stomp to stun the hero.
		for (int i = 0; i < 120 && !LevelManager.Instance.isControlBlocked; i++) StandIn.Step (1f / 60);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("Platform"));
		// the hero stands on the floor: the platforms come back and the dragon breathes fire again
		StandIn.Step (1f / 60);
		Assert.False (LevelManager.Instance.isControlBlocked);
		Assert.True (h.isOnFloor);
		Assert.Equal (3, GameObject.FindGameObjectsWithTag ("Platform").Length);
		Until (() => StandIn.All<DragonBigFire> ().Any () || StandIn.All<DragonFireBall> ().Any (), 2);
	}
}
