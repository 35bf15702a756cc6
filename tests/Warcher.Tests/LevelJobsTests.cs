/*
 * Drives the "Level" scene for each hero through touches, swipes and contacts. Each test starts
 * from the base reset, then the constructor sets default gear. Enter resets the static run
 * counters, picks the hero and level and loads the scene. Ready waits for Coronya's get-ready to
 * end, and Spawned switches enemy spawning on, which Enter leaves off. Touch and swipe coordinates
 * are screen pixels, and the frames run after each one let the game's Update read the input.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J15–J20: a level entered as the character selection leaves it, driven by taps, keys, swipes and contacts.
public class LevelJobsTests : GameTest {

	/// <summary>
	/// The base GameTest constructor runs first (fresh StandIn, English, scenes registered). This
	/// one then puts every gear id back to its default, so a test that wants other gear sets it
	/// after construction, as J20 does with the wooden shield.
	/// </summary>
	public LevelJobsTests(){
		WarcherGame.currentArrowId = WarcherGame.ARROW_DEFA;
		WarcherGame.currentSpellId = WarcherGame.SPELL_DEFA;
		WarcherGame.currentWeaponId = WarcherGame.WEAPON_DEFA;
		WarcherGame.currentShieldId = WarcherGame.currentCapeId = 0;
	}

	// The run state a fresh game has, the hero chosen, then "Level" loaded.
	static Hero Enter(int hero, int level = 1){
		WarcherGame.characterSelected = hero;
		WarcherGame.currentLevel = WarcherGame.initLevel = level;
		WarcherGame.currentMode = WarcherGame.STORY_MODE;
		WarcherGame.currentControlType = WarcherGame.TOUCH_CONTROL;
		// These values are statics, so they are zeroed here to make each Enter start like a new
		// game rather than with the previous load's life, gold or score.
		LifeManager.life = GoldManager.Gold = ScoreManager.Score = 0;
		// With SpawnEnemies false, no enemy comes until the tutorial ends or Spawned turns
		// spawning on.
		EnemyCreator.SpawnEnemies = SoulStrike.haveSoulStrike = SoulStrike.ssTutoUsed = PauseManager.isLevelRetry = false;
		Load ("Level");
		// Single fails unless exactly one Hero exists, so every test also checks that the loader
		// kept only the chosen hero.
		return StandIn.All<Hero> ().Single ();
	}

	// Until Coronya has brought the hero and its get-ready clip has ended.
	static void Ready(Hero h){
		// Polls in 1-second steps for up to 20 seconds. The assert fails the test if the hero is
		// still getting ready after that.
		for (int i = 0; i < 20 && h.isGettingReady; i++) StandIn.Run (1);
		Assert.False (h.isGettingReady);
	}

	/// <summary>
	/// A touch at (640, 360) followed by three 1/60 s frames, which is enough for the hero to
	/// react.
	/// </summary>
	static void Tap(){ StandIn.Touch (640, 360); StandIn.Run (3f / 60); }

	/// <summary>
	/// Runs 1.5 s with spawning on. First throws if no enemy has appeared by then.
	/// </summary>
	static Enemy Spawned(){
		EnemyCreator.SpawnEnemies = true;
		StandIn.Run (1.5f);
		return StandIn.All<Enemy> ().First ();
	}

	/// <summary>
	/// Counts the HUD toggles that are switched on. The block bar and the heart bar are both lists
	/// of toggles.
	/// </summary>
	static int On(System.Collections.Generic.List<Toggle> l){ return l.Count (t => t.isOn); }

	[Fact]
	public void J15_StartLevel(){
		// The three arrays run in parallel by hero id - 1: Archer wears archerSpr1b with 4 hearts,
		// Wizard wizard1b with 3, Knight knight1b with 5.
		string[] names = { "Archer", "Wizard", "Knight" }, outfits = { "archerSpr1b", "wizard1b", "knight1b" };
		int[] hearts = { 4, 3, 5 };
		for (int i = 0; i < 3; i++) {
			// Each hero gets a fresh StandIn so the previous hero's scene objects and singletons
			// do not count in the asserts.
			StandIn.Reset ();
			DataManager.Instance.setTutorialOff ();
			WarcherGame.currentOutfitArcher = WarcherGame.currentOutfitWizard = WarcherGame.currentOutfitKnight = WarcherGame.OUTFIT_B;
			Hero h = Enter (i + 1);
			Assert.Equal (names [i], h.name);
			Assert.Equal ("Baiart", PauseManager.pauseMngr.levelNameTx.text);
			Assert.True (PauseManager.pauseMngr.LevelName.enabled);
			StandIn.Run (1);
			Assert.Equal (outfits [i], h.GetComponent<SpriteRenderer> ().material.mainTexture.name);
			Sprite skin = h.GetComponent<SpriteRenderer> ().sprite;
			// Running one more frame must keep the same sprite, so the chosen outfit is not
			// swapped back after it is applied.
			StandIn.Step (1f / 60);
			Assert.Same (skin, h.GetComponent<SpriteRenderer> ().sprite);
			// After 1 s the block bar is still filling (2 to 14 of 15 on) and no hearts show.
			// After 2.5 s more, all 15 blocks and the hero's full hearts are on.
			Assert.InRange (On (ResistManager.Instance.blockList), 2, 14);
			Assert.Equal (0, On (LifeManager.lifeMngr.lifeList));
			StandIn.Run (2.5f);
			Assert.Equal (15, On (ResistManager.Instance.blockList));
			Assert.Equal (hearts [i], On (LifeManager.lifeMngr.lifeList));
			Assert.Equal ("Tower", LocalizationIngame.Instance.topBarTower.text);
			Assert.Equal ("Stage 01", StageLabel.stageL.GetComponent<Text> ().text);
			Assert.Equal ("0050", GoldManager.Instance.GetComponent<Text> ().text);
			// No enemy exists before the hero is ready, even with the tutorial off. Two seconds
			// after Ready, enemies have spawned.
			Assert.Empty (StandIn.All<Enemy> ());
			Ready (h);
			Assert.False (LevelManager.Instance.isControlBlocked);
			StandIn.Run (2);
			Assert.NotEmpty (StandIn.All<Enemy> ());
			Assert.Empty (StandIn.Errors);
		}
	}

	[Fact]
	public void J16_TutorialOnLevel1(){
		// The tutorial is not turned off here, so level 1 runs it: a tap, then a swipe up, then a
		// swipe down. Each step's text replaces the last.
		Hero h = Enter (WarcherGame.ARCHER);
		Ready (h);
		Text say = DialogManager.Instance.dialogTextUp;
		Assert.True (Tutorial.tut.isTutoActive);
		Assert.Equal ("Tap the screen to attack!", say.text);
		Tap ();
		Assert.Equal ("Swipe up to jump to the upper platform!", say.text);
		StandIn.Swipe (640, 300, 640, 500);
		StandIn.Run (4f / 60);
		Assert.Equal ("Swipe down to drop back down!", say.text);
		StandIn.Swipe (640, 500, 640, 300);
		StandIn.Run (4f / 60);
		Assert.False (Tutorial.tut.isTutoActive);
		Assert.False (Tutorial.tut.tutoCanvas.enabled);
		// Ending the tutorial is what switches spawning on.
		Assert.True (EnemyCreator.SpawnEnemies);
		// the first time Soul Strike is ready, its hint shows
		Assert.False (SoulStrike.soulStrk.tutoCanvas.activeSelf);
		// Filling the Soul Strike bar to 100 and waiting 1.2 s shows the hint canvas.
		SoulStrikeBar.instance.increaseBar (100);
		StandIn.Run (1.2f);
		Assert.True (SoulStrike.soulStrk.tutoCanvas.activeSelf);
		// skip ends the tutorial at once
		h = Enter (WarcherGame.ARCHER);
		Ready (h);
		Tutorial.tut.skip ();
		Assert.False (Tutorial.tut.isTutoActive);
		Assert.True (EnemyCreator.SpawnEnemies);
		Assert.Empty (StandIn.Errors);
	}

	[Fact]
	public void J17_ControlTheHero(){
		DataManager.Instance.setTutorialOff ();
		Hero h = Enter (WarcherGame.ARCHER);
		Ready (h);
		Tap ();
		// One tap makes exactly one arrow.
		Assert.Single (StandIn.All<Arrow> ());
		StandIn.Run (1);
		// swipe up: the jump force; the landing (no physics here) put on the upper platform
		StandIn.Swipe (640, 300, 640, 500);
		StandIn.Run (4f / 60);
		Rigidbody2D body = h.GetComponent<Rigidbody2D> ();
		Assert.True (body.velocity.y > 0);
		// Nothing here simulates physics, so the test stops the jump and places the hero on the
		// upper platform itself. One frame later the hero counts as grounded.
		body.velocity = Vector2.zero;
		h.transform.position = new Vector3 (-5.2f, 5.3f, -2);
		StandIn.Run (1f / 60);
		Assert.True (h.isGrounded);
		// swipe down: the platform under the hero lets it through
		StandIn.Swipe (640, 500, 640, 300);
		StandIn.Run (4f / 60);
		Assert.True (h.goDown);
		GameObject plat = GameObject.Find ("PlatformCollider1");
		// With goDown set, a stay contact with PlatformCollider1 disables that platform's
		// collider, and the hero is no longer grounded.
		StandIn.CollideStay (h.gameObject, plat);
		StandIn.Run (1f / 60);
		Assert.False (plat.GetComponent<BoxCollider2D> ().enabled);
		Assert.False (h.isGrounded);
		// with the on-screen buttons chosen, they move and shoot
		DataManager.Instance.setData (DataManager.ScrBttnOn, 1);
		h = Enter (WarcherGame.ARCHER);
		Ready (h);
		Assert.Equal (WarcherGame.BUTTON_CONTROL, WarcherGame.currentControlType);
		Assert.True (ButtonControl.Instance.moveButtons.gameObject.activeSelf);
		// The touch at (60, 230) lands on a move button and gives an upward velocity. The touch at
		// (1200, 300) is the shoot button and makes one arrow.
		StandIn.Touch (60, 230);
		StandIn.Run (3f / 60);
		Assert.True (h.GetComponent<Rigidbody2D> ().velocity.y > 0);
		StandIn.Touch (1200, 300);
		StandIn.Run (3f / 60);
		Assert.Single (StandIn.All<Arrow> ());
		// the Wizard has no Shooter: the shoot button casts as a tap does
		h = Enter (WarcherGame.WIZARD);
		Ready (h);
		StandIn.Touch (1200, 300);
		StandIn.Run (3f / 60);
		Assert.Single (StandIn.All<Spell> ());
		Assert.Empty (StandIn.Errors);
	}

	[Fact]
	public void J18_FightAsArcher(){
		DataManager.Instance.setTutorialOff ();
		Hero h = Enter (WarcherGame.ARCHER);
		Ready (h);
		Enemy e = Spawned ();
		Tap ();
		Arrow a = StandIn.All<Arrow> ().Single ();
		Assert.Equal ("Arrow(Clone)", a.name);
		// The arrow starts at the hero's x. Its x velocity equals xForce × 0.02 to 3 decimals, so
		// an xForce of 500 would give 10.
		Assert.Equal (h.transform.position.x, a.transform.position.x);
		Assert.Equal (Shooter.shtr.xForce * 0.02f, a.GetComponent<Rigidbody2D> ().velocity.x, 3);
		Assert.True (Shooter.shtr.xForce > 0);
		// A trigger between enemy and arrow marks the enemy hit and returns the arrow to its pool,
		// inactive, at once.
		StandIn.Trigger (e.gameObject, a.gameObject);
		Assert.True (e.hitted);
		Assert.False (a.gameObject.activeSelf);
		Assert.Empty (StandIn.Errors);
	}

	[Fact]
	public void J19_FightAsWizard(){
		DataManager.Instance.setTutorialOff ();
		Hero h = Enter (WarcherGame.WIZARD);
		Ready (h);
		Enemy e = Spawned ();
		Tap ();
		Spell s = StandIn.All<Spell> ().Single ();
		Assert.Equal ("Spell(Clone)", s.name);
		// The spell starts at the wizard's magic source x, not the hero's. Unlike the arrow, it
		// goes inactive only after 0.3 s.
		Assert.Equal (Wizard.wiz.getMagicSourcePos ().x, s.transform.position.x);
		Assert.True (s.GetComponent<Rigidbody2D> ().velocity.x > 0);
		StandIn.Trigger (e.gameObject, s.gameObject);
		Assert.True (e.hitted);
		StandIn.Run (0.3f);
		Assert.False (s.gameObject.activeSelf);
		// the killer beam (bought in the shop): its own spells pooled; a tap fires it, then it waits its delay
		SpellPool.spPool.changeSpellType (WarcherGame.SPELL_BEAM);
		Assert.Equal ("SpellBeam(Clone)", SpellPool.spPool.getPooledSpell ().name);
		StandIn.Run (0.5f);
		Tap ();
		Assert.True (SpellKillerBeam.killerBeam.isDelay);
		Assert.Empty (StandIn.Errors);
	}

	[Fact]
	public void J20_FightAsKnight(){
		DataManager.Instance.setTutorialOff ();
		WarcherGame.currentShieldId = WarcherGame.SHIELD_WOODEN;
		Hero h = Enter (WarcherGame.KNIGHT);
		Ready (h);
		Enemy e = Spawned ();
		GameObject weapon = Knight.knight.weapons [0];
		// The weapon's collider is off between attacks. A touch turns it on for the swing, the hit
		// kills the enemy so the score equals that enemy's scoreValue, and 0.3 s later the
		// collider is off again.
		Assert.False (weapon.GetComponent<BoxCollider2D> ().enabled);
		StandIn.Touch (640, 360);
		StandIn.Step (1f / 60);
		Assert.True (weapon.GetComponent<BoxCollider2D> ().enabled);
		StandIn.Trigger (e.gameObject, weapon);
		StandIn.Run (0.3f);
		Assert.Equal (e.GetComponent<EnemyLoot> ().scoreValue, ScoreManager.Score);
		Assert.False (weapon.GetComponent<BoxCollider2D> ().enabled);
		// the shield takes the next enemy's hit, then it is gone
		StandIn.Run (2);
		Enemy e2 = StandIn.All<Enemy> ().First ();
		StandIn.Trigger (e2.gameObject, h.gameObject);
		// The Knight has 5 hearts. The wooden shield takes the first hit (life stays 5) and its
		// object goes inactive, so the second hit takes a heart: 5 → 4.
		Assert.Equal (5, LifeManager.life);
		Assert.False (Knight.knight.shields [0].activeSelf);
		StandIn.Trigger (e2.gameObject, h.gameObject);
		Assert.Equal (4, LifeManager.life);
		Assert.Empty (StandIn.Errors);
	}

	[Fact]
	public void HeroLoader_keeps_only_the_chosen_hero_with_its_hearts(){
		int[] hearts = { 4, 3, 5 };
		for (int hero = 1; hero <= 3; hero++) {
			StandIn.Reset ();
			Hero h = Enter (hero);
			// Exactly one of the three hero singletons is set, matching the id (1 Archer, 2
			// Wizard, 3 Knight), and LIFE_MAX is that hero's heart count.
			Assert.Equal (hero == 1, Archer.arch != null);
			Assert.Equal (hero == 2, Wizard.wiz != null);
			Assert.Equal (hero == 3, Knight.knight != null);
			Assert.Equal (hearts [hero - 1], LifeManager.LIFE_MAX);
		}
	}

	[Fact]
	public void Hit_hero_is_immune_for_a_while(){
		DataManager.Instance.setTutorialOff ();
		Hero h = Enter (WarcherGame.ARCHER);
		Ready (h);
		Enemy e = Spawned ();
		// Two contacts in a row take one heart, 4 → 3, because the first makes the hero immune.
		// While immune it blinks via spriteBkink.
		StandIn.Trigger (e.gameObject, h.gameObject);
		StandIn.Trigger (e.gameObject, h.gameObject);
		Assert.Equal (3, LifeManager.life);
		StandIn.Run (0.5f);
		Assert.True (h.IsInvoking ("spriteBkink"));
		// After immuneTime more seconds, immunity and blinking have stopped, so the next contact
		// counts again: 3 → 2.
		StandIn.Run (h.immuneTime);
		Assert.False (h.isImmune);
		Assert.False (h.IsInvoking ("spriteBkink"));
		StandIn.Trigger (e.gameObject, h.gameObject);
		Assert.Equal (2, LifeManager.life);
	}

	[Fact]
	public void Arrow_spell_and_weapon_come_by_id(){
		// Each id is set before Enter because the pools and the Knight's weapons are built from it
		// at load: every pooled arrow is an ArrowFire clone, every spell a SpellBig clone, and Axe
		// is the only active weapon.
		WarcherGame.currentArrowId = WarcherGame.ARROW_FIRE;
		Enter (WarcherGame.ARCHER, 2);
		Assert.All (ArrowPool.arrPool.arrowList, a => Assert.Equal ("ArrowFire(Clone)", a.name));
		WarcherGame.currentSpellId = WarcherGame.SPELL_BIG;
		Enter (WarcherGame.WIZARD, 2);
		Assert.All (SpellPool.spPool.spellList, s => Assert.Equal ("SpellBig(Clone)", s.name));
		WarcherGame.currentWeaponId = WarcherGame.WEAPON_AXE;
		Enter (WarcherGame.KNIGHT, 2);
		Assert.Equal (new[] { "Axe" }, Knight.knight.weapons.Where (w => w.activeSelf).Select (w => w.name));
	}
}
