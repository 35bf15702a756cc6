// The "Level" scene's play: each level's enemies in the pools and the special ones, the clips loot and gems need, the seller
// and the in-level shop, each hero's Soul Strike, the Soul Catcher orbs, the mercenaries and their popup.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {

	// The enemies of each story level (14 a pool) and of arcade (26, easiest first: a wave draws from the first enemyTypes*2+1),
	// a letter each: a, b zombies; d, e diggers; j jumper; m mad man; l balloon; s shielded; t troll; f bat.
	static readonly string[] LV_ENEMIES = {
		"aabadabaabdaab", "aabljabaljabab", "abmeabmdabemab", "absatabsabtsab",
		"ajmlfajmlfajml", "desabdesmabdes", "flajfmslafjmsl", "tmsjdeflabtmsj",
		"aabababdajdlbjmesfladjmtes"
	};

	static partial void LevelEnemyPools(EnemyPoolLoader loader){
		EnemyPool first = loader.storyPoolLvl1.GetComponent<EnemyPool> ();
		var kinds = new Dictionary<char, GameObject> {
			{ 'a', first.enemy1 }, { 'b', first.enemy3 },
			{ 'd', Digger ("DiggerA", 1) }, { 'e', Digger ("DiggerB", 2) },
			{ 'j', Foe (Pf ("Jumper", null), 1, 10, typeof(EnemyStartPosition), typeof(Advance), typeof(Jumper)) },
			{ 'm', Foe (Pf ("MadMan", null), 1, 30, typeof(EnemyStartPosition), typeof(Advance), typeof(MadManEnemy)) },
			{ 'l', Balloon () }, { 's', Shielded () }, { 't', Troll () }, { 'f', Bat () }
		};
		kinds ['m'].GetComponent<MadManEnemy> ().hitPoints = 3;
		GameObject[] pools = { loader.storyPoolLvl1, loader.storyPoolLvl2, loader.storyPoolLvl3, loader.storyPoolLvl4,
			loader.storyPoolLvl5, loader.storyPoolLvl6, loader.storyPoolLvl7, loader.storyPoolLvl8, loader.arcadePool };
		for (int i = 0; i < pools.Length; i++)
			for (int n = 0; n < LV_ENEMIES [i].Length; n++) Set (pools [i].GetComponent<EnemyPool> (), "enemy" + (n + 1), kinds [LV_ENEMIES [i] [n]]);
		LevelSpecialEnemies (StandIn.All<EnemyCreator> (true) [0]);
		// the ground the enemies walk on, below the tower's
		GameObject g = Obj ("EnemyGround", null, "Ground");
		g.layer = LayerMask.NameToLayer ("Terrain");
		g.transform.position = new Vector3 (0, -1, 0);
		Box (g, 20, 1, false);
	}

	// An enemy (tag Enemy, a trigger box) of hp hits giving loot score, XP and combo; more: its other scripts.
	static GameObject Foe(GameObject g, float hp, int loot, params Type[] more){
		g.tag = "Enemy";
		foreach (Type t in new[] { typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(Enemy), typeof(EnemyLoot) }) g.AddComponent (t);
		foreach (Type t in more) g.AddComponent (t);
		Box (g, 1, 1.8f, true);
		g.GetComponent<Enemy> ().hitPoints = hp;
		EnemyLoot l = g.GetComponent<EnemyLoot> ();
		l.scoreValue = l.xpValue = l.comboValue = loot;
		return g;
	}

	static EnemyStartPosition From(GameObject g){
		EnemyStartPosition p = g.GetComponent<EnemyStartPosition> ();
		p.isWalker = false;
		return p;
	}

	// A zombie digging up: the ground's mound (GroundRemover) shows it after its clip, and it walks once on the ground.
	static GameObject Digger(string name, int type){
		GameObject g = Pf (name, null, typeof(Animator), typeof(GroundRemover), typeof(EnemyStartPosition));
		g.GetComponent<GroundRemover> ().zombieType = type;
		From (g).isDigger = true;
		GameObject z = Foe (Obj (type == 1 ? "zombieA1" : "zombieB1", g.transform), 1, 20, typeof(Advance), typeof(Digger));
		z.GetComponent<Digger> ().hitPoints = 2;
		At ("GroundDetectorDigger", 0, -0.8f, z.transform);
		z.SetActive (false);
		StandIn.OnAnimation (z.name, "dead", 0.5f, "kill");
		return g;
	}

	static GameObject Balloon(){
		GameObject g = Foe (Pf ("Balloon", null), 1, 10, typeof(EnemyStartPosition), typeof(BalloonDropEnemy));
		From (g).isBallons = true;
		At ("GroundDetectorBallon", 0, -1, g.transform);
		GameObject b = Pf ("Ballons", null, typeof(SpriteRenderer), typeof(Animator), typeof(BalloonDrop));
		Box (b, 1, 1, true);
		g.GetComponent<BalloonDropEnemy> ().ballons = b;
		StandIn.OnAnimation ("Balloon", "GroundedAfterD", 0.5f, "kill");
		StandIn.OnAnimation ("Balloon", "DeadGround", 0.5f, "kill");
		return g;
	}

	static GameObject Shielded(){
		GameObject g = Foe (Pf ("ShieldZombie", null), 2, 20, typeof(EnemyStartPosition), typeof(Advance));
		Enemy e = g.GetComponent<Enemy> ();
		e.haveShield = true;
		e.enemyShieldObj = Pf ("EnemyShield", null, typeof(SpriteRenderer), typeof(EnemyShield)).transform;
		return g;
	}

	// The troll walks in with a rock on its back (touching the hero costs a heart), stops and yells.
	static GameObject Troll(){
		GameObject g = Foe (Pf ("Troll", null), 4, 40, typeof(EnemyStartPosition), typeof(Movement), typeof(Troll1));
		Movement m = g.GetComponent<Movement> ();
		m.changeStartPos = false;
		m.moveSpeed = 1;
		GameObject r = Go<TrollRock> ("TrollRock", g.transform, null, typeof(SpriteRenderer), typeof(Rigidbody2D)).gameObject;
		r.transform.localPosition = new Vector3 (0.6f, 1, 0);
		Box (r, 0.8f, 0.8f, true);
		return g;
	}

	static GameObject Bat(){
		GameObject g = Foe (Pf ("Bat", null), 1, 10, typeof(EnemyStartPosition), typeof(Movement));
		From (g).isFlying = true;
		Movement m = g.GetComponent<Movement> ();
		m.changeStartPos = false;
		m.bounceY = true;
		m.moveSpeed = 2;
		return g;
	}

	// The bit runner and the crow (now and then after hero level 2) and the cameos (after level 3).
	static void LevelSpecialEnemies(EnemyCreator ec){
		GameObject br = Pf ("BitRunner", "Enemy", typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(EnemyBitRunner), typeof(EnemyLoot));
		br.transform.position = new Vector3 (9.5f, 0, 0);
		Box (br, 1, 1, true);
		EnemyBitRunner r = br.GetComponent<EnemyBitRunner> ();
		r.delay = 0.5f;
		r.repeatTime = 1.5f;
		r.xForce = -100;
		EnemyLoot l = br.GetComponent<EnemyLoot> ();
		l.scoreValue = l.xpValue = l.comboValue = 50;
		At ("GroundDetectorBitRunner", 0, -0.8f, br.transform);
		StandIn.OnAnimation ("BitRunner", "dead", 0.5f, "kill");
		ec.bitRunner = br;
		GameObject crow = Pf ("Crow", "Enemy", typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(EnemyCrow), typeof(EnemyLoot));
		crow.transform.position = new Vector3 (9.5f, 5, 0);
		Box (crow, 1, 0.8f, true);
		StandIn.OnAnimation ("Crow", "crowDodge1", 0.5f, "caw");
		StandIn.OnAnimation ("Crow", "crowWtfBro", 0.2f, "playCawSound");
		StandIn.OnAnimation ("Crow", "crowWtfBro", 1f, "run");
		StandIn.OnAnimation ("Crow", "crowDeadHit", 0.5f, "kill");
		ec.crowEnemy = crow;
		ec.zoe = Guest ("Zoe", true);
		ec.oldWoman = Guest ("OldWoman", false);
		GameObject t = Pf ("Tomasa", null, typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(Tomasa));
		t.transform.position = new Vector3 (-9.5f, 0.3f, 0);
		StandIn.OnAnimation ("Tomasa", "TomasaWow", 0.3f, "playBark");
		StandIn.OnAnimation ("Tomasa", "TomasaWow", 1.5f, "stopBarking");
		ec.tomasa = t;
		ec.specialGuest = WarcherGame.currentLevel % 2 == 1 ? ec.zoe : ec.tomasa;
	}

	// A cameo that walks in from the left, does its act (Zoe throws at the enemies) and leaves.
	static GameObject Guest(string name, bool thrower){
		GameObject g = Pf (name, null, typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(SpecialGuest));
		g.transform.position = new Vector3 (-9.5f, 0.3f, 0);
		SpecialGuest s = g.GetComponent<SpecialGuest> ();
		s.charName = name;
		s.canThrow = thrower;
		s.throwPos = At ("throwPos", 0.5f, 0.5f, g.transform);
		GameObject p = s.projectile = Pf (name + "Projectile", null, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(SpecialGuestProjectile));
		Box (p, 0.5f, 0.5f, true);
		p.GetComponent<SpecialGuestProjectile> ().speed = 6;
		StandIn.OnAnimation (name, name + "_action", 0.5f, "doAction");
		StandIn.OnAnimation (name, name + "_action", 1.5f, "stopAction");
		return g;
	}

	// --- the seller and the in-level shop ---

	static partial void LevelShop(IngameShop shop){
		Transform c = shop.IngameShopCanvas.transform;
		for (int i = 1; i <= 6; i++) {
			Transform it = At ("item" + i, 150 * i, 300, c);
			Set (shop, "item" + i, it);
			Set (shop, "Tier" + i, Bttn ("Tier" + i, it, "IngameShop.tapSelectedItem " + i));
			GameObject sold = Go<Image> ("soldImage" + i, it).gameObject;
			Add<Text> ("sold", sold.transform).text = "SOLD";
			Set (shop, "soldImage" + i, sold);
		}
		shop.cursor = Obj ("cursor", c).transform;
		Bttn ("BuyButton", c, "IngameShop.buy");
		Bttn ("ExitButton", c, "IngameShop.CloseIngameShop");
		// the wizard's allies
		GameObject ms = Ally ("MiniSummonShooter", typeof(ThrowerObjectPool), typeof(MiniSummonShooter));
		ThrowerObjectPool tp = ms.GetComponent<ThrowerObjectPool> ();
		tp.objList = new List<GameObject> ();
		tp.objToThrow = Pf ("MiniSpell", null, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(SummonSpell));
		Box (tp.objToThrow, 0.4f, 0.4f, true);
		StandIn.OnAnimation ("MiniSummonShooter", "msShooterAttack", 0.4f, "Delete");
		shop.miniSummonShotter = ms;
		GameObject mh = Ally ("MiniSummonHealer", typeof(MiniSummonHealer));
		Obj ("msHealerPower1", mh.transform);
		Obj ("life+1", mh.transform);
		StandIn.OnAnimation ("MiniSummonHealer", "msHealerHeal", 0.6f, "increaseLife");
		StandIn.OnAnimation ("MiniSummonHealer", "msHealerHeal", 1.2f, "returnToPos");
		shop.miniSummonHealer = mh;
		shop.miniSummonPacMan = Ally ("MiniSummonPacMan", typeof(MiniSummonPacman));
		Box (shop.miniSummonPacMan, 0.5f, 0.5f, true);
		// the seller's clips: hit, he opens the shop; leaving, he flies back to his start
		StandIn.OnAnimation ("Seller", "SellerBallonHit", 1f, "sell");
		StandIn.OnAnimation ("Seller", "SellerExit1", 2f, "goToStartPosition");
	}

	static GameObject Ally(string name, params Type[] comps){
		GameObject g = Pf (name, null, typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D));
		foreach (Type t in comps) g.AddComponent (t);
		return g;
	}

	// --- Soul Strike, Soul Catcher, mercenaries ---

	static void LevelPlay(){
		SoulStrike ss = StandIn.All<SoulStrike> (true) [0];
		ss.soulStrikeReadyC = Add<Canvas> ("SoulStrikeReady", lvHud);
		ss.soulSReadyImg = Go<Image> ("soulSReadyImg", ss.soulStrikeReadyC.transform, null, typeof(Animator));
		Bttn ("SoulStrikeButton", ss.soulStrikeReadyC.transform, "SoulStrikeButton.activateSoulStrike").gameObject.AddComponent<SoulStrikeButton> ();
		// its hint, hidden until Soul Strike is first ready
		ss.tutoCanvas = Add<Canvas> ("SSTutoCanvas", lvHud).gameObject;
		ss.tutoCanvas.SetActive (false);
		// a gem shot breaks, flies to the bar and fills it
		StandIn.OnAnimation ("SSGem", "SoulStrikeGemBreak", 0.3f, "gotoSSBar");
		StandIn.OnAnimation ("SSGem", "SoulStrikeGemBallAbsorb", 0.3f, "giveGem");
		// the archer's rain (its arrows, lances or forks pooled each time the bar fills)
		GameObject rain = Pf ("ArrowRain", null, typeof(ArcherSSRain));
		rain.transform.position = new Vector3 (-15, 9, 0);
		ArcherSSRain ar = rain.GetComponent<ArcherSSRain> ();
		ar.arrowRainTimer = 3;
		ar.lanceRainTimer = 4;
		ar.forkRainTimer = 5;
		ss.arrowRain = rain.transform;
		SoulStrikeBar bar = StandIn.All<SoulStrikeBar> (true) [0];
		ArrowSoulStrikePool ap = (bar.projectilePool = Pf ("ArrowSSPool", null, typeof(ArrowSoulStrikePool))).GetComponent<ArrowSoulStrikePool> ();
		ap.totalProjectiles = 60;
		ap.projectileObjArrow = RainArrow ("RainArrow", false);
		ap.projectileObjLance = RainArrow ("RainLance", true);
		ap.projectileObjFork = RainArrow ("RainFork", true);
		// the wizard's summons and the marks they leave on each enemy
		SummonAttackPool sp = (bar.summonAttackPool = Pf ("SummonAttackPool", null, typeof(SummonAttackPool))).GetComponent<SummonAttackPool> ();
		sp.attackEffect = Mark ("JaghonAttack");
		sp.attackEffectGharia = Mark ("GhariaAttack");
		sp.attackEffectDeath = Mark ("DeathAttack");
		ss.summonJaghon = Summon ("SummonJaghon", typeof(SummonJaghon), "BlackBackground", 1, "SummonJaghonAppear", "SummonJaghonBlink", "SummonJaghonDisappear");
		ss.summonGharia = Summon ("SummonGharia", typeof(SummonGharia), "darkStageGharia", 2, "summonGhariaAppear", "SummonGhariaBlink", "summonGhariaDisappear");
		Obj ("life+1", ss.summonGharia);
		StandIn.OnAnimation ("SummonGharia", "SummonGhariaBlink", 0.5f, "increaseLife");
		ss.summonDeath = Summon ("SummonDeath", typeof(SummonDeath), "darkStageDeath", 3, "summonDeathAppear", "summonDeathBlink", "summonDeathDisappear");
		// the knight's blades: the scimitar's clip strikes and ends, the axe falls off the screen, the katana comes back
		ss.scimitarSummon = Blade ("ScimitarSS", typeof(SoulStrikeScimitar));
		StandIn.OnAnimation ("ScimitarSS", "", 1f, "killAfterAnim");
		ss.axeSummon = Blade ("AxeSS", typeof(AxeSS));
		ss.katanaSummon = Blade ("KatanaSS", typeof(KatanaSS));
		// three orbs turn around each hero once the Soul Catcher is bought
		foreach (GameObject h in lvHeroes) {
			Transform sc = h.GetComponent<Hero> ().soulCatcher.transform;
			for (int i = 1; i <= 3; i++) {
				GameObject o = Go<SoulCatcherOrb> ("Orb" + i, sc, "SoulCatcherOrb", typeof(SpriteRenderer)).gameObject;
				o.transform.localPosition = new Vector3 (i - 2, i == 2 ? 1 : -0.5f, 0);
				Box (o, 0.4f, 0.4f, true);
				Set (sc.GetComponent<SoulCatcher> (), "orb" + i, o);
			}
		}
		LevelMercenaries (StandIn.All<MercenaryManager> (true) [0]);
	}

	static GameObject RainArrow(string name, bool pierce){
		GameObject g = Pf (name, "ArrowRain", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(MovementArrowRain));
		Box (g, 0.2f, 0.8f, true);
		g.GetComponent<MovementArrowRain> ().dontRemove = pierce;
		return g;
	}

	static GameObject Mark(string name){
		GameObject g = Pf (name, null, typeof(SpriteRenderer), typeof(Animator), typeof(SummonAttackEffect));
		StandIn.OnAnimation (name, "", 0.5f, "deactivate");
		return g;
	}

	// A summon over a darkened stage: the dark's clip calls it, it appears, blinks (striking every enemy), fades, the dark goes.
	static Transform Summon(string name, Type t, string dark, int n, string appear, string blink, string gone){
		GameObject g = Pf (name, null, typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), t);
		g.transform.position = new Vector3 (0, 5, 0);
		Go<BlackBackground> (dark, g.transform, null, typeof(SpriteRenderer), typeof(Animator));
		StandIn.OnAnimation (dark, "", 0.3f, "startSummon", n);
		StandIn.OnAnimation (dark, "darkBackgroundDisappear", 0.3f, "endSummon", n);
		StandIn.OnAnimation (name, appear, 0.5f, "attackAnimation");
		StandIn.OnAnimation (name, blink, 0.3f, "attack");
		StandIn.OnAnimation (name, blink, 0.8f, "disappear");
		StandIn.OnAnimation (name, gone, 0.4f, "disappearBackground");
		return g.transform;
	}

	static Transform Blade(string name, Type t){
		GameObject g = Pf (name, null, typeof(SpriteRenderer), typeof(Animator), t);
		g.transform.position = new Vector3 (-3, 4, 0);
		Box (g, 1.5f, 1.5f, true);
		if (t != typeof(SoulStrikeScimitar)) Set (g.GetComponent (t), "attackTime", 1.5f);
		StandIn.OnAnimation (name, "", 0.4f, "searchEnemies");
		return g.transform;
	}

	// The popup (A is chosen first; B and C until bought show their Unlock button), the SP-or-video payment, the three allies.
	static void LevelMercenaries(MercenaryManager mm){
		mm.hireCostA = 50;
		mm.hireCostB = 80;
		mm.hireCostC = 100;
		mm.limitLeft = At ("MercLimitLeft", -4, 0.3f);
		mm.limitRight = At ("MercLimitRight", 8, 0.3f);
		mm.limitTopRight = At ("MercLimitTopRight", 8, 6);
		Transform p = (mm.mercenaryPopupCanvas = Add<Canvas> ("MercenaryPopup", mm.transform)).transform;
		Kids<Text> (mm, p, "popupTitle mercName mercDesc selectBttnLabel exitBttnLabel unlockBttnLabel");
		mm.selectButton = Bttn ("SelectButton", p, "MercenaryManager.setMercenary");
		Bttn ("ExitButton", p, "MercenaryManager.closePopup");
		mm.mercenaryInitData = mm.GetComponentInChildren<MercenarySelectButton> ();
		for (int i = 2; i <= 3; i++) {
			MercenarySelectButton b = Add<MercenarySelectButton> (i == 2 ? "MercenaryB" : "MercenaryC", mm.transform);
			b.name = b.gameObject.name;
			b.num = i;
		}
		// in the popup, a locked one's Unlock button opens the market popup (as the scene holds it) on it in the units shop
		MarketPopup (null, out _);
		for (int i = 0; i < 3; i++) {
			Transform merc = mm.transform.Find ("Mercenary" + LETTERS [i]);
			merc.SetParent (p, false);
			Button u = BttnAlso ("UnlockButton", merc, "MarketPopupButton.callMarketPopup", "IngameBackSys.addMenu 8");
			MarketPopupButton mp = u.gameObject.AddComponent<MarketPopupButton> ();
			mp.shopSelected = MarketPopupButton.ShopsEn.ShopUnits;
			mp.shopUnitElements = (MarketPopupButton.ShopUnitsElements)i;
			Set (mm, "unlockBttnMerc" + LETTERS [i], u.gameObject);
		}
		mm.merc_Assassin = Merc ("Assassin", typeof(MercenaryAssassin));
		MercenaryAssassin a = mm.merc_Assassin.GetComponent<MercenaryAssassin> ();
		a.enemiesToKill = 3;
		a.restTime = 2;
		a.movementSpeed = 2;
		GameObject elf = mm.merc_Elf = Merc ("Elf", typeof(MercenaryElf));
		MercenaryElf e = elf.GetComponent<MercenaryElf> ();
		e.restTime = 2;
		e.arrow = Missile ("ElfArrow", elf, typeof(MercenaryElfArrow));
		e.arrow.GetComponent<MercenaryElfArrow> ().speed = 8;
		e.arrowInitPos = At ("arrowInitPos", 0.5f, 0.3f, elf.transform);
		StandIn.OnAnimation ("Elf", "Attack", 0.5f, "endAttack");
		GameObject mino = mm.merc_Mino = Merc ("Mino", typeof(MercenaryMino));
		MercenaryMino m = mino.GetComponent<MercenaryMino> ();
		m.restTime = 2;
		m.axe = Missile ("MinoAxe", mino, typeof(MercenaryMinoAxe));
		m.axe.GetComponent<MercenaryMinoAxe> ().movementSpeed_X = m.axe.GetComponent<MercenaryMinoAxe> ().movementSpeed_Y = 6;
		m.axeInitPos = At ("axeInitPos", 0.5f, 0.5f, mino.transform);
		StandIn.OnAnimation ("Mino", "Throw", 0.5f, "endAttack");
	}

	static GameObject Merc(string name, Type t){
		GameObject g = Pf (name, "Mercenary", typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), t);
		g.transform.position = new Vector3 (-3.5f, 0.3f, 0);
		Box (g, 1, 1.6f, true);
		return g;
	}

	static GameObject Missile(string name, GameObject owner, Type t){
		GameObject g = Go<SpriteRenderer> (name, owner.transform, null, typeof(Rigidbody2D), t).gameObject;
		Box (g, 0.6f, 0.3f, true);
		return g;
	}
}
