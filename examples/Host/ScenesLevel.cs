// The "Level" scene: camera, managers, HUD, ground and platforms, Coronya and her door, the three heroes (HeroLoader keeps the
// chosen one) with their pools and prefabs, the enemy pools, the animation events the flow needs; the rest wired.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {

	// Hooks for the later Level builders (enemies, shop, bosses, ...): each runs in Level() after its part is built and
	// before the final wiring, so fields it leaves null are still wired.
	static partial void LevelEnemyPools(EnemyPoolLoader loader);
	/// <summary>
	/// LevelShop gets the IngameShop only once LevelManagers has given it its texts asset, canvas,
	/// labels and buttons. Like every partial method, a hook no part of the class gives a body to
	/// is a call that does nothing, so Level behaves the same with or without it.
	/// </summary>
	static partial void LevelShop(IngameShop shop);
	/// <summary>
	/// LevelBosses runs inside LevelManagers, right after BossPresentationText is added, so the
	/// HUD, heroes and enemy pools do not exist yet. At that point lvHud, lvHeroes and lvDialog are
	/// still null.
	/// </summary>
	static partial void LevelBosses(BossPresentationText bosses);
	/// <summary>
	/// LevelMore runs after LevelFlow and before LevelPlay and the Own pass, so everything the
	/// other builders made is in place.
	/// </summary>
	static partial void LevelMore();

	// Built parts the hooks may reach: the root of the HUD canvas and the three hero objects (Archer, Wizard, Knight).
	static Transform lvHud;
	/// <summary>
	/// Set by LevelHeroes in the order Archer, Wizard, Knight. It is null for hooks that run
	/// earlier, such as LevelShop and LevelBosses from LevelManagers.
	/// </summary>
	static GameObject[] lvHeroes;
	/// <summary>
	/// Set at the end of LevelHud and read by LevelCoronya for Coronya's panels, so LevelHud must
	/// run before LevelCoronya.
	/// </summary>
	static DialogManager lvDialog;

	/// <summary>
	/// The start point of every hero, and the base for its GroundDetector 1.2 below: (-5.2, 1.0).
	/// </summary>
	static readonly Vector3 HERO_POS = new Vector3 (-5.2f, 2.2f, -2f);

	/// <summary>
	/// The order matters. LevelHud must come before LevelCoronya, which uses lvDialog. The Own pass
	/// comes after every builder and hook, so it fills only the public engine-type fields they left
	/// null. LevelLinks comes last, so what it copies from PauseManager replaces whatever the Own
	/// pass put in those LevelManager fields.
	/// </summary>
	static partial void Level(){
		LevelManagers ();
		LevelHud ();
		LevelGround ();
		LevelCoronya ();
		LevelHeroes ();
		LevelEnemies ();
		LevelFlow ();
		LevelMore ();
		LevelPlay ();
		// Own is called once per component found, after all parts are built.
		foreach (MonoBehaviour m in StandIn.All<MonoBehaviour> (true)) Own (m);
		LevelLinks ();
	}

	// --- helpers ---

	static T Go<T>(string name, Transform p = null, string tag = null, params Type[] more) where T : Component {
		T c = Add<T> (name, p, tag);
		foreach (Type t in more) c.gameObject.AddComponent (t);
		return c;
	}

	// A prefab (outside the scene, cloned by Instantiate) holding these components.
	static GameObject Pf(string name, string tag, params Type[] comps){
		GameObject g = StandIn.Prefab (name);
		if (tag != null) g.tag = tag;
		foreach (Type t in comps) g.AddComponent (t);
		return g;
	}

	// A child holding a ParticleSystem (the trails prefabs look up by name).
	static void Fx(GameObject g, params string[] names){
		foreach (string n in names) Add<ParticleSystem> (n, g.transform);
	}

	// Gives each still-null engine-type field its own child (a UI control with an Image, a GameObject or control with an
	// Animator, as most of these scripts expect), then StandIn.Wire fills the game-type references, sprites and clips.
	static void Own(Component c){
		// Walks from the concrete type up to, but not including, MonoBehaviour. DeclaredOnly makes
		// each class in the chain give only its own fields, so none is visited twice. The caller
		// must pass a MonoBehaviour-derived component for the walk to stop, as Level does.
		for (Type t = c.GetType (); t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				Type ft = f.FieldType;
				bool go = ft == typeof(GameObject);
				// Only GameObject fields, and Component fields whose type comes from the same
				// assembly as Component, are filled here. Transform is skipped, since every object
				// already has one. Component types from other assemblies, such as the game's own
				// scripts, are left to StandIn.Wire.
				if (!go && (!typeof(Component).IsAssignableFrom (ft) || ft.Assembly != typeof(Component).Assembly || ft == typeof(Transform))) continue;
				// A field already holding a live object keeps it. Because the cast makes the
				// comparison use UnityEngine.Object's equality, a destroyed object counts as null.
				// Non-public fields are read but never filled.
				if (f.GetValue (c) as UnityEngine.Object != null || !f.IsPublic) continue;
				// The child is named after the field and parented under the component's object. A
				// GameObject field gets a bare object with an Animator.
				f.SetValue (c, Kid (go ? null : ft, f.Name, c.transform));
			}
		// Wire runs only after the engine-type fields are filled, so it sees the component with
		// its children in place.
		StandIn.Wire (c);
	}

	/// <summary>
	/// A null type means a GameObject field: the result is the object itself with an Animator.
	/// Otherwise the result is the component. Collider2D and Renderer are abstract, so
	/// BoxCollider2D and SpriteRenderer are added in their place. For example, a Button gets an
	/// Image and an Animator, a Text gets only an Animator, and a Camera gets neither.
	/// </summary>
	static object Kid(Type t, string name, Transform p){
		GameObject g = Obj (name, p);
		if (t == null) { g.AddComponent<Animator> (); return g; }
		Component v = g.AddComponent (t == typeof(Collider2D) ? typeof(BoxCollider2D) : t == typeof(Renderer) ? typeof(SpriteRenderer) : t);
		if (v is Selectable) g.AddComponent<Image> ();
		if (v is Graphic || v is Selectable) g.AddComponent<Animator> ();
		return v;
	}

	// Each named field of c set to its own UI child under p (as Own makes them).
	static void Kids<T>(Component c, Transform p, string fields) where T : Component {
		// Names are split on single spaces. Each must be a public field of c's runtime type,
		// because Set looks it up by name.
		foreach (string f in fields.Split (' ')) Set (c, f, Kid (typeof(T), f, p));
	}

	/// <summary>
	/// GetField with only a name finds public fields only. For any other name it returns null, and
	/// SetValue then throws, so a misspelt field name stops the scene build. The value must also be
	/// assignable to the field's type.
	/// </summary>
	static void Set(object o, string field, object v){ o.GetType ().GetField (field).SetValue (o, v); }

	// Toggles field1..n of c, children of p (tower blocks, hearts, boss pips).
	static void Toggles(Component c, string field, int n, Transform p){
		// Numbering starts at 1, so n = 12 makes LifeToggle1 to LifeToggle12. Each is a Toggle
		// with an Image on its own child of p.
		for (int i = 1; i <= n; i++) Set (c, field + i, Go<Toggle> (field + i, p, null, typeof(Image)));
	}

	/// <summary>
	/// The position is set after parenting, so it is a world position whatever the parent is. z is
	/// always 0.
	/// </summary>
	static Transform At(string name, float x, float y, Transform p = null){
		Transform t = Obj (name, p).transform;
		t.position = new Vector3 (x, y, 0);
		return t;
	}

	static BoxCollider2D Box(GameObject g, float w, float h, bool trigger){
		BoxCollider2D b = g.AddComponent<BoxCollider2D> ();
		b.size = new Vector2 (w, h);
		b.isTrigger = trigger;
		return b;
	}

	// --- managers ---

	static void LevelManagers(){
		// The MainCamera tag is what Camera.main looks up. CameraShake sits on the same object as
		// the camera.
		Camera cam = Go<Camera> ("Main Camera", null, "MainCamera", typeof(CameraShake));
		cam.transform.position = new Vector3 (0, 4, -10);
		StandIn.CameraSize (cam, 5.625f);
		Add<TestConfigLoader> ("TestConfigLoader");
		Add<LocalizationManager> ("LocalizationManager");
		Add<SoundEffects> ("SoundEffects");
		Achievements ();
		Add<AdvertisementManager> ("AdvertisementManager");
		Add<LevelManager> ("LevelManager");
		Add<IngameBackSys> ("IngameBackSys");
		Add<IngameMenuManager> ("IngameMenuManager");
		Go<ScreenFade> ("ScreenFade", null, null, typeof(Animator));
		Add<LootManager> ("LootManager");
		Add<LuckManager> ("LuckManager");
		Add<SoulCatcherManager> ("SoulCatcherManager");
		Add<SoulPointsManager> ("SoulPointsManager");
		Unlocks ();
		Go<LevelUpBackground> ("LevelUpBackground", null, null, typeof(SpriteRenderer));
		Go<OpaqueBackground> ("OpaqueBackground", null, null, typeof(SpriteRenderer));
		// the mercenary popup opens on the first one (level 2 on)
		MercenarySelectButton mb = Add<MercenarySelectButton> ("MercenaryA", Add<MercenaryManager> ("MercenaryManager").transform);
		mb.name = "MercenaryA";
		// The button's number comes from WarcherGame.MERCENARY_A. The button is a child of the
		// MercenaryManager object.
		mb.num = WarcherGame.MERCENARY_A;
		BossLifeManager bl = Add<BossLifeManager> ("BossLifeManager");
		// The arrays pair up by index: trollLife gets 6, batLife 8, and so on up to saghotLife 12.
		// The loop is bounded by the names, so lives must be at least as long.
		int[] lives = { 6, 8, 8, 10, 10, 10, 12, 12, 12 };
		string[] bosses = "trollLife batLife calabLife dwarfLife spiderLife crowLife dragonLife otyleaLife saghotLife".Split (' ');
		for (int i = 0; i < bosses.Length; i++) Set (bl, bosses [i], lives [i]);
		bl.bossLifeCanvas = Add<Canvas> ("BossLifeCanvas", bl.transform).gameObject;
		// Twelve pips under the boss life canvas, LifeToggle1 to LifeToggle12, the same as the
		// largest life in the table above.
		Toggles (bl, "LifeToggle", 12, bl.bossLifeCanvas.transform);
		BossPresentationText bp = Add<BossPresentationText> ("BossPresentationText");
		LevelBosses (bp);
		Add<EnemyCreator> ("EnemyCreator");
		SoulStrikeGems gems = Add<SoulStrikeGems> ("SoulStrikeGems");
		gems.dropPercent = 10;
		gems.totalGems = 3;
		// The gem is a prefab with physics, a collider and an Animator. Its disappear time and
		// value are set on that prefab's component, so each clone starts with them.
		gems.ssGem = Pf ("SSGem", "SSGem", typeof(SpriteRenderer), typeof(Animator), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(SoulStrikeGem));
		gems.ssGem.GetComponent<SoulStrikeGem> ().dissapearTime = 5;
		gems.ssGem.GetComponent<SoulStrikeGem> ().value = 20;
		// The soul prefab has no tag and no collider.
		Add<SoulDropPool> ("SoulDropPool").soulObj = Pf ("Soul", null, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(Soul));
		GoldDrop gd = Add<GoldDrop> ("GoldDrop");
		foreach (string f in "goldCoin silverCoin copperCoin scoreDrop treasureDrop".Split (' '))
			Set (gd, f, Pf (f, null, typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(LootDrop)));
		// The coin values go on the prefabs' LootDrop. Copper, silver and gold give 2, 5 and 10
		// gold, while the score and treasure drops give 100 and 500 score.
		gd.copperCoin.GetComponent<LootDrop> ().gold = 2;
		gd.silverCoin.GetComponent<LootDrop> ().gold = 5;
		gd.goldCoin.GetComponent<LootDrop> ().gold = 10;
		gd.scoreDrop.GetComponent<LootDrop> ().score = 100;
		gd.treasureDrop.GetComponent<LootDrop> ().score = 500;
		Add<SoulStrike> ("SoulStrike");
		Seller s = Go<Seller> ("Seller", null, null, typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D));
		s.transform.position = new Vector3 (9.7f, 6.25f, 0);
		// A 1.5 by 2 trigger, so the Seller is touched rather than collided with.
		Box (s.gameObject, 1.5f, 2, true);
		IngameShopLoader sl = Add<IngameShopLoader> ("IngameShopLoader");
		// Three empty objects under the loader, one per hero shop.
		foreach (string f in "archerShop wizardShop knightShop".Split (' ')) Set (sl, f, Obj (f, sl.transform));
		IngameShop shop = Add<IngameShop> ("IngameShop", null, "IngameShop");
		// Resources.Load gives null when there is no TextAsset named IngameShop, and then
		// shopTexts stays null.
		shop.shopTexts = Resources.Load ("IngameShop", typeof(TextAsset)) as TextAsset;
		shop.IngameShopCanvas = Add<Canvas> ("IngameShopCanvas", shop.transform);
		// title, description and gold hold GameObjects that carry a Text. The two buttons below
		// get Text components that each have their own Animator.
		foreach (string f in "title description gold".Split (' ')) Set (shop, f, Add<Text> (f, shop.IngameShopCanvas.transform).gameObject);
		Kids<Text> (shop, shop.IngameShopCanvas.transform, "buyBttn exitBttn");
		LevelShop (shop);
	}

	// --- HUD and menus ---

	static void LevelHud(){
		lvHud = Add<Canvas> ("HUD").transform;
		LocalizationIngame li = Add<LocalizationIngame> ("LocalizationIngame");
		// Each top-bar label is a Text with an Animator on its own child of the HUD canvas.
		Kids<Text> (li, lvHud, "topBarTower topBarLife topBarLevel topBarStage topBarScore topBarCombo topBarBoss");
		PauseManager pm = Add<PauseManager> ("PauseManager");
		// Each listed field gets its own Canvas child named after it. The lines below hang labels
		// under these canvases, so this loop must come first.
		foreach (string f in "pauseMenu gameOverText SettingsCanvas LevelName resultScr gameOverButtons leavePopupCanvas".Split (' '))
			Set (pm, f, Add<Canvas> (f, pm.transform));
		pm.levelNameTx = Go<Text> ("levelNameTx", pm.LevelName.transform, null, typeof(Animator));
		pm.soulEarnedImage = Go<Image> ("soulEarnedImage", pm.resultScr.transform, null, typeof(Animator));
		Kids<Text> (pm, pm.resultScr.transform, "scoreLabel1 scoreLabel2 scoreLabel3 scoreLabel4 scoreLabel5 scoreLabel6 scoreLabel7");
		Kids<Text> (pm, pm.gameOverText.transform, "gameOverTitle gameOverDesc");
		// The result-screen and menu labels belong to LocalizationIngame but sit under
		// PauseManager's canvases.
		Kids<Text> (li, pm.resultScr.transform, "finalScore score goldEarned ssCasted enemiesStoped soulsCaught earned");
		Kids<Text> (li, pm.pauseMenu.transform, "pauseTitle continueBttn retryBttn mainMenuBttn settingsBttn");
		Kids<Text> (li, pm.SettingsCanvas.transform, "settingsTitle musicTitle sfxTitle tutoTitle scrBttnTitle langTitle backtBttn");
		Kids<Text> (li, pm.leavePopupCanvas.transform, "leaveDesc yesBttn noBttn");
		Kids<Text> (li, pm.gameOverButtons.transform, "retryBttnGO mmBttn");
		SettingsWarcher sw = Add<SettingsWarcher> ("SettingsWarcher", pm.SettingsCanvas.transform);
		Kids<Toggle> (sw, sw.transform, "musicT sfxT tutorialT scrBttnT");
		Kids<Text> (sw, sw.transform, "musicText sfxText tutoText scrBttnText langBttn");
		// LocalizationIngame shares the settings labels rather than getting its own, so both
		// scripts write to the same Text objects.
		li.langBttn = sw.langBttn;
		li.musicTextToggle = sw.musicText;
		li.sfxTextToggle = sw.sfxText;
		li.tutoTextToggle = sw.tutoText;
		li.scrBttnT = sw.scrBttnText;
		Listen (sw);
		MusicManager mm = Add<MusicManager> ("MusicManager");
		// MusicManager reads the same two toggles the settings panel shows.
		mm.musicT = sw.musicT;
		mm.sfxT = sw.sfxT;
		PauseBtn pb = Add<PauseBtn> ("PauseBtn");
		Add<GUITexture> ("guiPause", pb.transform).pixelInset = new Rect (0, 0, 64, 64);
		BossRushTime br = Add<BossRushTime> ("BossRushTime", lvHud);
		// the titles, each holding its value label
		br.timeLabel = Add<Text> ("timeLabel", (li.bossRushTime = Add<Text> ("BossRushTimeTitle", lvHud)).transform);
		br.bestTimeLabel = Add<Text> ("bestTimeLabel", (li.bossRushRecord = Add<Text> ("BossRushRecordTitle", lvHud)).transform);
		// The stage, gold and level objects each carry their script and a Text on the same object.
		Add<StageLabel> ("StageLabel", lvHud).gameObject.AddComponent<Text> ();
		Add<GoldManager> ("Gold", lvHud).gameObject.AddComponent<Text> ();
		LvLManager lv = Add<LvLManager> ("LvL", lvHud);
		lv.gameObject.AddComponent<Text> ();
		lv.nextLvlExp = 100;
		lv.lvlFactor = 7;
		ScoreManager sc = Add<ScoreManager> ("ScoreManager", lvHud);
		sc.scoreLimit = 9999999;
		ResistManager rm = Add<ResistManager> ("ResistManager", lvHud);
		// The tower's fifteen pips, TLifeToggle1 to TLifeToggle15, sit under the ResistManager
		// object.
		Toggles (rm, "TLifeToggle", 15, rm.transform);
		LifeManager lm = Add<LifeManager> ("LifeManager", lvHud);
		// Starting lives per hero: archer 4, mage 3, knight 5, shown on ten heart toggles.
		lm.archerLife = 4;
		lm.mageLife = 3;
		lm.knightLife = 5;
		Toggles (lm, "LifeToggle", 10, lm.transform);
		ComboManager cm = Add<ComboManager> ("ComboManager", lvHud);
		cm.decreaseSpeedLvL1 = 0.1f;
		cm.decreaseSpeedLvL2 = 0.2f;
		cm.comboSliderA = Add<Slider> ("comboSliderA", cm.transform);
		// A slider's minimum defaults to 0, so bar A spans 0 to 100 and bar B picks up from 100 to
		// 200.
		cm.comboSliderA.maxValue = 100;
		cm.comboSliderB = Add<Slider> ("comboSliderB", cm.transform);
		cm.comboSliderB.minValue = 100;
		cm.comboSliderB.maxValue = 200;
		cm.comboNumber = Go<Text> ("comboNumber", cm.transform, null, typeof(Animator)).gameObject;
		SoulStrikeBar sb = Add<SoulStrikeBar> ("SoulStrikeBar", lvHud);
		sb.ssBar = Add<Slider> ("ssBar", sb.transform);
		sb.ssBar.maxValue = 100;
		Add<SoulStrikePopupIcon> ("SoulStrikePopupIcon", lvHud);
		PopupMessage pop = Add<PopupMessage> ("PopupMessage", lvHud);
		// labels wait off the screen; the reference points where they fly to lie apart
		string[] pts = "referencePos exitPosR exitPosL levelUpInitPos fullComboExitPosUp fullComboPos nextWavePos".Split (' ');
		// Read in pairs per name: referencePos is at (640, 500), exitPosR at (2000, 500), exitPosL
		// at (-800, 500) and nextWavePos at (640, 420). That is fourteen numbers for seven names.
		float[] xy = { 640, 500, 2000, 500, -800, 500, 640, -300, 640, 1200, 640, 560, 640, 420 };
		for (int i = 0; i < pts.Length; i++) Set (pop, pts [i], Pic (pts [i], pop.transform, xy [2 * i], xy [2 * i + 1]));
		// The labels start inactive at (3000, 3000).
		foreach (string f in "levelUp comboL1 nextWave ssReady currentHero towerProtected towerDestroyed heroDefeated".Split (' '))
			Set (pop, f, Pic (f, pop.transform, 3000, 3000, false));
		// bossRushEnd goes under the currentHero image, which the loop above must have made first.
		li.bossRushEnd = Add<Text> ("bossRushEnd", pop.currentHero.transform);
		Tutorial tu = Go<Tutorial> ("Tutorial", null, null, typeof(Animator));
		tu.tutoCanvas = Add<Canvas> ("tutoCanvas", tu.transform);
		Kids<Image> (tu, tu.tutoCanvas.transform, "tutoHand swipeUpImg swipeDownImg swipeDiagonal skipBtn okBtnImg");
		Kids<Text> (tu, tu.tutoCanvas.transform, "tutoText");
		// The skip label is a child of the skip image Kids made just above.
		li.skipBttn = Add<Text> ("skipBttn", tu.skipBtn.transform);
		// The tutorial reads the same toggle the settings panel shows.
		tu.tutoToggle = sw.tutorialT;
		DialogManager dm = Add<DialogManager> ("DialogManager");
		dm.dialogCanvas = Add<Canvas> ("dialogCanvas", dm.transform);
		Kids<Image> (dm, dm.dialogCanvas.transform, "dialogPanelUp dialogPanelDown arrowNext arrowNextDown");
		Kids<Text> (dm, dm.dialogPanelUp.transform, "dialogTitleUp dialogTextUp");
		Kids<Text> (dm, dm.dialogPanelDown.transform, "dialogTitleDown dialogTextDown");
		li.coronya = Add<Text> ("coronya", dm.dialogCanvas.transform);
		lvDialog = dm;
		// on-screen buttons (shown when chosen in the settings): GUITextures placed by their scripts' Start
		ButtonControl bc = Add<ButtonControl> ("ButtonControl");
		bc.moveButtons = Add<MoveButtons> ("MoveButtons", bc.transform);
		// Each GuiTex call gives every listed name its own GUITexture child of the same size.
		GuiTex (bc.moveButtons.transform, 120, 120, "guiCtrlArUp", "guiCtrlArDown");
		bc.shootButton = Add<ShootButton> ("ShootButton", bc.transform);
		GuiTex (bc.shootButton.transform, 120, 360, "guiBows");
		GuiTex (bc.shootButton.transform, 120, 72, "guiBows1", "guiBows2", "guiBows3", "guiBows4", "guiBows5");
		bc.soulStrikeButton = Add<SoulStrikeBtn> ("SoulStrikeBtn", bc.transform);
		GuiTex (bc.soulStrikeButton.transform, 100, 100, "guiSoulStrk");
		GuiTex (bc.soulStrikeButton.transform, 60, 60, "guiSoulStrkIco");
		Add<TouchControls> ("TouchControls");
	}

	/// <summary>
	/// Gives an Image with an Animator at the world point (x, y). When on is false, the object
	/// starts inactive.
	/// </summary>
	static Image Pic(string name, Transform p, float x, float y, bool on = true){
		Image i = Go<Image> (name, p, null, typeof(Animator));
		i.transform.position = new Vector3 (x, y, 0);
		i.gameObject.SetActive (on);
		return i;
	}

	static void GuiTex(Transform p, float w, float h, params string[] names){
		// The inset sets only the size. Its origin is left at (0, 0) for the scripts to move.
		foreach (string n in names) Add<GUITexture> (n, p).pixelInset = new Rect (0, 0, w, h);
	}

	// --- ground, platforms, tower ---

	static void LevelGround(){
		// The floor is tagged Ground and placed on the Terrain layer, as a solid 5 by 1 box at
		// (-5.5, 0.7).
		GameObject floor = Obj ("Terrain", null, "Ground");
		floor.layer = LayerMask.NameToLayer ("Terrain");
		floor.transform.position = new Vector3 (-5.5f, 0.7f, 0);
		Box (floor, 5, 1, false);
		// the upper platforms: a trigger on the Platform (lets the hero through going up) over its solid child
		for (int i = 1; i <= 2; i++) {
			Platform p = Add<Platform> ("Platform" + i, null, "Platform");
			// y is 1 + 3i, so Platform1 is at y 4 and Platform2 at y 7, both above the floor at x
			// -5.5.
			p.transform.position = new Vector3 (-5.5f, 1 + 3 * i, 0);
			// Each platform has a 5 by 1.2 trigger on itself and a thinner 5 by 0.4 solid child on
			// the Terrain layer.
			Box (p.gameObject, 5, 1.2f, true);
			GameObject c = Obj ("PlatformCollider" + i, p.transform);
			c.layer = LayerMask.NameToLayer ("Terrain");
			Box (c, 5, 0.4f, false);
		}
		// Box returns the collider, and its transform is the wall's own, so the wall is placed at
		// (-8.5, 3).
		Box (Obj ("LeftWall", null, "LeftWall"), 1, 12, true).transform.position = new Vector3 (-8.5f, 3, 0);
		Tower t = Go<Tower> ("Tower", null, null, typeof(SpriteRenderer), typeof(Animator));
		t.transform.position = new Vector3 (-8, 2, 0);
		// The tower's smoke and rock effects are particle objects under it, stored as GameObjects.
		foreach (string f in "smokeParticles1 rockParticles1 rockParticles2".Split (' ')) Set (t, f, Add<ParticleSystem> (f, t.transform).gameObject);
	}

	// --- Coronya, her door and the points she flies to ---

	static void LevelCoronya(){
		Coronya c = Go<Coronya> ("Coronya", null, null, typeof(SpriteRenderer), typeof(Animator));
		// Her start point is the first point of DropHeroPath. That path ends at (-4, 3.5), the
		// same point as dropHeroT below.
		c.transform.position = new Vector3 (10, 9, 0);
		iTweenPath.paths ["DropHeroPath"] = new[] { new Vector3 (10, 9, 0), new Vector3 (4, 7, 0), new Vector3 (-1, 5, 0), new Vector3 (-4, 3.5f, 0) };
		string[] pts = "dropHeroT pointUpT pointCenterT pointDownT pointUpRight bossPresPos textPoint1 textPoint2 textPoint3 textPoint4 tutoPoint1 towerHealPos".Split (' ');
		// Read in pairs per name. For example, tutoPoint1 is the eleventh name, so it takes the
		// twenty-first and twenty-second numbers: (-3, 6.5). The points are root objects, so these
		// are world coordinates.
		float[] xy = { -4, 3.5f, -2, 9, 0, 5, -3, 1, 11, 10, 2, 6, -2, 7, -2, 6, -2, 5, -2, 4, -3, 6.5f, -7, 5 };
		for (int i = 0; i < pts.Length; i++) Set (c, pts [i], At (pts [i], xy [2 * i], xy [2 * i + 1]));
		foreach (string f in "globeTxt globeExc".Split (' ')) Set (c, f, Obj (f, c.transform).transform);
		// her talk goes on the dialog panels
		c.coronyaCanvas = lvDialog.dialogCanvas;
		c.coronyaPanelUp = lvDialog.dialogPanelUp;
		c.coronyaTextUp = lvDialog.dialogTextUp;
		c.coronyaPanelDown = lvDialog.dialogPanelDown;
		c.coronyaTextDown = lvDialog.dialogTextDown;
		c.magicParticles = Add<ParticleSystem> ("magicParticles").gameObject;
		GameObject door = Pf ("MagicDoor", null, typeof(SpriteRenderer), typeof(Animator), typeof(MagicDoor));
		// Both door fields point at the same prefab.
		c.magicDoorObj = c.magicDoorOtyleaObj = door.transform;
		// The door clip events, in seconds into each clip: summonHero at 1 of the open clip, then
		// teleportHero at 0.8 and coronyaExit at 1.5 of the close clip.
		StandIn.OnAnimation ("MagicDoor", "MagicDoorOpen", 1f, "summonHero");
		StandIn.OnAnimation ("MagicDoor", "MagicDoorClose", 0.8f, "teleportHero");
		StandIn.OnAnimation ("MagicDoor", "MagicDoorClose", 1.5f, "coronyaExit");
	}

	// --- heroes, their pools and prefabs ---

	static void LevelHeroes(){
		HeroLoader hl = Add<HeroLoader> ("HeroLoader");
		// Each hero costs 50 gold. The jump force and gravity scale passed for each hero differ:
		// 850 and 5, 1050 and 2.5, 900 and 3.3.
		hl.archerGold = hl.mageGold = hl.kinaGold = 50;
		hl.archer = LvHero ("Archer", hl.transform, 850, 5, typeof(Archer), typeof(Shooter));
		hl.wizard = LvHero ("Wizard", hl.transform, 1050, 2.5f, typeof(Wizard), typeof(SpellsShooter));
		hl.knight = LvHero ("Knight", hl.transform, 900, 3.3f, typeof(Knight));
		lvHeroes = new[] { hl.archer, hl.wizard, hl.knight };
		LvArcher (hl.archer);
		LvWizard (hl.wizard);
		LvKnight (hl.knight);
	}

	static GameObject LvHero(string name, Transform p, float jump, float grav, params Type[] more){
		// Every hero is tagged Hero and carries a SpriteRenderer, Animator and HeroWeapon. The
		// extra types follow: Archer adds Shooter, Wizard adds SpellsShooter, and Knight adds only
		// Knight.
		Hero h = Go<Hero> (name, p, "Hero", typeof(SpriteRenderer), typeof(Animator), typeof(HeroWeapon));
		foreach (Type t in more) h.gameObject.AddComponent (t);
		h.transform.position = HERO_POS;
		h.gameObject.AddComponent<Rigidbody2D> ().gravityScale = grav;
		Box (h.gameObject, 0.8f, 1.6f, false);
		h.jumpForce = jump;
		h.immuneTime = 1.2f;
		h.immuneTimeAfterRevive = 3;
		// At sets a world position, so the detector sits 1.2 below the hero's start.
		At ("GroundDetector", HERO_POS.x, HERO_POS.y - 1.2f, h.transform);
		Add<Animator> ("LandEfct1", h.transform);
		h.soulCatcher = Add<SoulCatcher> ("SoulCatcher", h.transform).gameObject;
		h.LevelUpEffect = Add<Animator> ("LevelUpEffect", h.transform).gameObject;
		// the hero's get-ready clip ends by handing the controls over
		StandIn.OnAnimation (h.gameObject, "GetReady", 1.2f, "stopGettinReady");
		// All three heroes are left inactive once they are built.
		h.gameObject.SetActive (false);
		return h.gameObject;
	}

	static void LvArcher(GameObject a){
		ArcherCapes cape = Go<ArcherCapes> ("Cape", a.transform, null, typeof(SpriteRenderer));
		cape.healTime1 = 15;
		cape.healTime2 = 10;
		Obj ("heal", cape.transform);
		ArrowsPos ap = Go<ArrowsPos> ("ArrowsPos", a.transform, null, typeof(SpriteRenderer));
		ArrowPool pool = Add<ArrowPool> ("ArrowPool", a.transform);
		string[] ids = "arrow arrowFire arrowExp arrowBigA arrowBigB arrowBigC arrowLuckA arrowLuckB arrowLuckC arrowDance arrowDouble arrowLight".Split (' ');
		for (int i = 0; i < ids.Length; i++) {
			// The prefab name is the id with its first letter capitalised, so arrowFire makes
			// ArrowFire, tagged Arrow.
			GameObject g = Pf (char.ToUpper (ids [i] [0]) + ids [i].Substring (1), "Arrow", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(Arrow));
			Box (g, 0.8f, 0.2f, true);
			Fx (g, "ArrowTrailParticles", "ArrowTrailParticles2");
			Arrow ar = g.GetComponent<Arrow> ();
			// Ids count from 1 in list order, so arrow is 1 and arrowLight is 12. Only arrowBigA,
			// arrowBigB and arrowBigC (i = 3 to 5) hit harder, with powers 2, 3 and 4. Every other
			// arrow has power 1.
			ar.arrowTypeId = i + 1;
			ar.hitPower = i >= 3 && i <= 5 ? i - 1 : 1;
			Set (pool, ids [i], g);
			// Each id also gets an ArrowPosContainer child of ArrowsPos, stored in the field of
			// the same name.
			GameObject hold = Add<ArrowPosContainer> (ids [i], ap.transform).gameObject;
			Set (ap, ids [i], hold);
		}
		ArrowPoolEffects fx = Add<ArrowPoolEffects> ("ArrowPoolEffects", a.transform);
		fx.fireDrop = Effect ("FireDrop", typeof(EnergyExplosion));
		fx.explotionIns = Effect ("Explotion", typeof(EnergyExplosion), typeof(ExplotionScript));
		fx.lightningIns = Effect ("Lightning", typeof(LightningDrop));
	}

	// A hit effect an arrow or spell leaves (tag ArrowEffect), gone when its clip ends.
	static GameObject Effect(string name, params Type[] comps){
		// comps must not be empty, since comps[0] picks the end handler: KillOnAnimationEnd for
		// LightningDrop and killAfterAnim otherwise, registered at 0.6 seconds.
		GameObject g = Pf (name, "ArrowEffect", typeof(SpriteRenderer), typeof(Animator));
		Box (g, 1.5f, 1.5f, true);
		foreach (Type t in comps) g.AddComponent (t);
		StandIn.OnAnimation (name, "", 0.6f, comps [0] == typeof(LightningDrop) ? "KillOnAnimationEnd" : "killAfterAnim");
		return g;
	}

	static void LvWizard(GameObject w){
		// The same local point where KillerBeam is placed further down.
		Obj ("MagicSource", w.transform).transform.localPosition = new Vector3 (0.6f, 0.2f, 0);
		Add<Animator> ("MagicAtkSpark", w.transform);
		Obj ("MiniSummonPos", w.transform).transform.localPosition = new Vector3 (-1, 1, 0);
		SpellPool pool = Add<SpellPool> ("SpellPool", w.transform);
		SpellPoolEffect fx = Add<SpellPoolEffect> ("SpellPoolEffect", w.transform);
		// Every spell starts at xForce 500, and the lambda can override that. SpellBig goes to 400
		// with hit power 3, and SpellBubble goes to 300.
		pool.spell = LvSpell ("Spell", s => {});
		pool.spellBeam = LvSpell ("SpellBeam", s => {});
		pool.spellBig = LvSpell ("SpellBig", s => { s.hitPower = 3; s.xForce = 400; });
		pool.spellDoubleaA = LvSpell ("SpellDoubleA", s => s.isDoubleUp = true);
		// The second halves of the double and cross spells go in SpellPoolEffect, not SpellPool.
		fx.spellDoubleB = LvSpell ("SpellDoubleB", s => s.isDoubleDown = true);
		pool.spellCross = LvSpell ("SpellCross", s => {});
		fx.spellCrossA = LvSpell ("SpellCrossA", s => s.isCrossA = true);
		fx.spellCrossB = LvSpell ("SpellCrossB", s => s.isCrossB = true);
		fx.spellCrossC = LvSpell ("SpellCrossC", s => s.isCrossC = true);
		fx.spellCrossD = LvSpell ("SpellCrossD", s => s.isCrossD = true);
		pool.spellBlackHole = LvSpell ("SpellBlackHole", s => {});
		fx.spellBlackHole = Effect ("BlackHole", typeof(BlackHole));
		pool.spellBubble = LvSpell ("SpellBubble", s => { s.isBubble = true; s.xForce = 300; });
		// The bubble calls activateBubbleUp 0.3 seconds into its clip.
		StandIn.OnAnimation ("SpellBubble", "", 0.3f, "activateBubbleUp");
		pool.spellTornado = LvSpell ("SpellTornado", s => s.isTornado = true);
		pool.spellEnergy = LvSpell ("SpellEnergy", s => {});
		fx.spellEnergy = Effect ("EnergyExplosion", typeof(EnergyExplosion));
		// the wave goes through what it hits (tag SpellBeam: the enemy takes the hit without touching the spell)
		GameObject wave = Pf ("SpellWave", "SpellBeam", typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(SpellWave));
		Box (wave, 0.8f, 0.8f, true);
		Fx (wave, "ArrowTrailParticles");
		StandIn.OnAnimation ("SpellWave", "end", 0.25f, "deleteAfterAnim");
		pool.spellWave = wave;
		// the killer beam: laser parts laid from the magic source by SpellKillerBeam
		SpellKillerBeam kb = Add<SpellKillerBeam> ("KillerBeam", w.transform);
		kb.transform.localPosition = new Vector3 (0.6f, 0.2f, 0);
		foreach (string f in "laserStart laserMiddle laserEnd".Split (' ')) {
			// Each laser part is a 1 by 0.5 trigger prefab tagged SpellBeam.
			GameObject l = Pf (f, "SpellBeam", typeof(SpriteRenderer));
			Box (l, 1, 0.5f, true);
			Set (kb, f, l);
		}
	}

	static GameObject LvSpell(string name, Action<Spell> set){
		GameObject g = Pf (name, "Spell", typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(Spell));
		Box (g, 0.6f, 0.6f, true);
		Fx (g, "MagicTrailParticles", "MagicTrailParticles2");
		Spell s = g.GetComponent<Spell> ();
		s.xForce = 500;
		// set runs after the default xForce is applied, so anything it assigns wins.
		set (s);
		// Each spell calls deleteAfterAnim 0.25 seconds into its clip named end.
		StandIn.OnAnimation (name, "end", 0.25f, "deleteAfterAnim");
		return g;
	}

	static void LvKnight(GameObject k){
		Knight kn = k.GetComponent<Knight> ();
		string[] ws = "WeaponDefa Axe Spear Shovel LongSword Scimitar Halberd DoubleAxe Katana".Split (' ');
		// Nine weapons in list order. Each is a 1.2 by 0.4 trigger child at local (0.7, 0).
		kn.weapons = Array.ConvertAll (ws, n => LvWeapon (n, k.transform, 1.2f, 0.4f));
		// Shields are plain sprites with no tag or collider.
		kn.shields = Array.ConvertAll ("ShieldWooden ShieldSteel ShieldImperial".Split (' '), n => Go<SpriteRenderer> (n, k.transform).gameObject);
		kn.spikes = LvWeapon ("Spikes", k.transform, 0.8f, 0.3f);
		// The spikes are moved below the knight, replacing the (0.7, 0) offset LvWeapon gave them.
		kn.spikes.transform.localPosition = new Vector3 (0, -0.8f, 0);
		kn.power = Pf ("Power", "Weapon", typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(Power));
		Box (kn.power, 0.6f, 0.6f, true);
	}

	// A weapon the knight holds (tag Weapon: an enemy it touches takes the hit).
	static GameObject LvWeapon(string name, Transform p, float w, float h){
		// The weapon is a SpriteRenderer child tagged Weapon.
		GameObject g = Go<SpriteRenderer> (name, p, "Weapon").gameObject;
		g.transform.localPosition = new Vector3 (0.7f, 0, 0);
		Box (g, w, h, true);
		return g;
	}

	// --- enemies ---

	// Every pool (story levels 1-8, arcade) starts with the basic walkers; LevelEnemyPools puts each level's enemies in.
	static void LevelEnemies(){
		// ZombieA has 1 hit point and ZombieB has 2.
		GameObject a = Walker ("ZombieA", 1), b = Walker ("ZombieB", 2);
		EnemyPoolLoader l = Add<EnemyPoolLoader> ("EnemyPoolLoader");
		for (int i = 0; i <= 8; i++) {
			EnemyPool p = Add<EnemyPool> (i < 8 ? "StoryPoolLvl" + (i + 1) : "ArcadePool", l.transform);
			// Arcade (i = 8) is clamped to the same level value as StoryPoolLvl8 (i = 7).
			p.poolLevel = (EnemyPool.PoolLevelEnum)Math.Min (i, 7);
			// Slots enemy1 to enemy26 share the same two prefabs in every pool. Slots divisible by
			// 3 (3, 6, up to 24) get ZombieB, which makes 8 of them, and the other 18 get ZombieA.
			for (int n = 1; n <= 26; n++) Set (p, "enemy" + n, n % 3 == 0 ? b : a);
			// The loader's field for each pool holds the pool's GameObject, not the EnemyPool
			// component.
			Set (l, i < 8 ? "storyPoolLvl" + (i + 1) : "arcadePool", p.gameObject);
		}
		LevelEnemyPools (l);
	}

	// An enemy walking from the right edge to the tower along the ground.
	static GameObject Walker(string name, float hp){
		// Walkers are tagged Enemy and have a 1 by 1.8 trigger. EnemyStartPosition and Advance
		// drive the walk.
		GameObject g = Pf (name, "Enemy", typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(Enemy), typeof(EnemyStartPosition), typeof(Advance), typeof(EnemyLoot));
		Box (g, 1, 1.8f, true);
		g.GetComponent<Enemy> ().hitPoints = hp;
		EnemyLoot l = g.GetComponent<EnemyLoot> ();
		// The loot is ten times the hit points, with the cast dropping any fraction. For example,
		// ZombieB's 2 gives 20 score, xp and combo, and 1.5 would give 10.
		l.scoreValue = l.xpValue = l.comboValue = 10 * (int)hp;
		return g;
	}

	// --- references the scene shares ---

	static void LevelLinks(){
		// Takes the first of each manager, since LevelHud and LevelManagers each add one.
		PauseManager pm = StandIn.All<PauseManager> () [0];
		LevelManager lm = StandIn.All<LevelManager> () [0];
		lm.resultScr = pm.resultScr;
		lm.gameOverText = pm.gameOverText;
		lm.gameOverButtons = pm.gameOverButtons;
		// the "Tower defended!" banner's tap ends the level
		Bttn ("BossEndButton", lm.bossEndTx.transform, "LevelManager.showTowerDefendedTx");
	}
}
