// The hero choice and the market: "CharacterSelection" and "Market" (both hold the market popup with its six shops).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {

	// The six shops (ShopButton.number 1..6 = MarketPopupButton.ShopsEn + 1), their items "name:price" in the order the
	// Unlock buttons index them; the Soul Point bags (shop 4) hold the SP they give instead of a price.
	static readonly string[] SHOPS = {
		"ArcherOutfitA:150 ArcherOutfitB:150 ArcherOutfitC:150 WizardOutfitA:150 WizardOutfitB:150 WizardOutfitC:150 KnightOutfitA:150 KnightOutfitB:150 KnightOutfitC:150 " +
		"ArcherOutfitD:200 ArcherOutfitE:200 ArcherOutfitF:200 WizardOutfitD:200 WizardOutfitE:200 WizardOutfitF:200 KnightOutfitD:200 KnightOutfitE:200 KnightOutfitF:200",
		"Wizard:400 Knight:400 ArcadeMode:300 BossRushMode:300 SoundTest:100",
		"ArcherStory:50 WizardStory:50 KnightStory:50 FairyStory:50 SellerStory:50 WitchStory:50",
		"SmallBag:1000 MiddleBag:3000 BigBag:10000",
		"ArcherSS2:250 ArcherSS3:500 WizardSS2:250 WizardSS3:500 KnightSS2:250 KnightSS3:500",
		"MercenaryA:200 MercenaryB:300 MercenaryC:400" };
	/// <summary>
	/// These are indexed by the item's position in the bag shop: SmallBag takes "smallsp1", and
	/// BigBag takes "bigsp1".
	/// </summary>
	static readonly string[] BAG_IDS = { "smallsp1", "middlesp1", "bigsp1" };
	/// <summary>
	/// This maps the shop index 0..5 to the field suffixes A..F. For example, s=2 gives
	/// "shopItemsC", and in the town i=3 gives "shopBttnC".
	/// </summary>
	const string LETTERS = "ABCDEF";

	// Unlockables holding every item sold for Soul Points.
	static void Unlocks(){
		var l = new List<Unlockables.UnlockItem> ();
		// The bag shop (index 3) is skipped because its bags give SP rather than cost SP. The
		// names keep the SHOPS order, so the 18 outfits come first and "Wizard" lands at index 18,
		// for 38 items in all.
		for (int s = 0; s < SHOPS.Length; s++)
			if (s != 3) foreach (string e in SHOPS [s].Split (' ')) l.Add (new Unlockables.UnlockItem { name = e.Split (':') [0] });
		Add<Unlockables> ("Unlockables").items = l.ToArray ();
	}

	// A button whose onClick also sends a second call (the back key's menu stack).
	static Button BttnAlso(string name, Transform p, string cmd, string also){
		// The second call is recorded against the command string itself, before the button is
		// built.
		Also [cmd] = also;
		return Bttn (name, p, cmd);
	}

	/// <summary>
	/// Type.GetField(string) finds public fields only. A name with no such field returns null and
	/// the call throws, and a value of the wrong type also throws.
	/// </summary>
	static void SetField(object o, string field, object v){ o.GetType ().GetField (field).SetValue (o, v); }

	// The market popup: Market, the sellers, the items of the six shops and the billing for the bags. back: the scene's back button.
	static Market MarketPopup(Button back, out MarketSellers ms){
		Market m = Add<Market> ("Market");
		m.marketPopup = Add<Canvas> ("MarketPopup");
		Transform p = m.marketPopup.transform;
		m.mainPanel = Obj ("MainPanel", p);
		m.cursor = Add<Image> ("Cursor", p);
		m.firstItemPos = Obj ("FirstItemPos", p).transform;
		m.scrollR = Add<ScrollRect> ("ScrollRect", p);
		// Two arrows are made, and both scroll the same ScrollRect.
		foreach (bool up in new[] { true, false }) {
			MarketArrow a = Add<MarketArrow> (up ? "arrowUp" : "arrowDown", p);
			a.gameObject.AddComponent<Image> ();
			a.goUp = up;
			a.panelRect = m.scrollR;
			// The object's name is used as the field name, so Market needs public GameObject
			// fields called arrowUp and arrowDown.
			SetField (m, a.name, a.gameObject);
		}
		Fill<Text> (m, p, "soulPointLabelIn itemNameLabel itemDescLabel");
		m.buyBttn = Bttn ("BuyButton", p, "Market.buy");
		m.buyBttnText = Add<Text> ("buyBttnText", m.buyBttn.transform);
		m.exitBttnText = Add<Text> ("exitBttnText", Bttn ("ExitButton", p, "Market.closeMarketPopup").transform);
		m.getSpButton = Bttn ("GetSPButton", p, "Market.clickopenNotEnoughtSpShop");
		m.getSpButtonTxt = Add<Text> ("getSpButtonTxt", m.getSpButton.transform);
		// The GetSP button starts hidden.
		m.getSpButton.gameObject.SetActive (false);
		m.hero = Obj ("MarketHero");
		// CharacterSelection passes its own back button here, and Market passes the button that
		// loads the main menu.
		m.backBtn = back;

		// the shops' items wait in a hidden canvas until the popup shows them
		Canvas shops = Add<Canvas> ("Shops");
		// Disabling the canvas keeps the items from being drawn while they wait.
		shops.enabled = false;
		Purchaser pu = Add<Purchaser> ("Purchaser");
		for (int s = 0; s < SHOPS.Length; s++) {
			// For example, s=3 builds "ShopItemsD", which holds the bags.
			GameObject shop = Obj ("ShopItems" + LETTERS [s], shops.transform);
			SetField (m, "shopItems" + LETTERS [s], shop);
			string[] items = SHOPS [s].Split (' ');
			for (int i = 0; i < items.Length; i++) {
				string[] e = items [i].Split (':');
				MarketItem it = Add<MarketItem> (e [0], shop.transform);
				it.gameObject.AddComponent<Image> ();
				it.checkImg = Add<Image> ("checkImg", it.transform);
				it.costLabel = Add<Text> ("costLabel", it.transform);
				it.itemName = e [0];
				// The flags come from the item's name: "WizardSS3" sets isSS3 and isSSWizard, and
				// an outfit name matches none of the flags.
				it.isSS3 = e [0].EndsWith ("SS3");
				it.isSSArcher = e [0].StartsWith ("ArcherSS");
				it.isSSWizard = e [0].StartsWith ("WizardSS");
				it.isSSKina = e [0].StartsWith ("KnightSS");
				// For a bag, the number is the SP it gives. "MiddleBag:3000" gives amount 3000,
				// the id "middlesp1" for all three platforms, and Purchaser.middleSPBagBttn. This
				// needs exactly three bags, because a fourth would index past BAG_IDS.
				if (s == 3) {
					it.isSP = true;
					it.amount = int.Parse (e [1]);
					it.iapId = it.iapId_Android = it.iapId_Ios = BAG_IDS [i];
					SetField (pu, new[] { "smallSPBagBttn", "middleSPBagBttn", "bigSPBagBttn" } [i], it);
				} else it.cost = int.Parse (e [1]);
			}
		}

		// The sellers go out through ms so that Market can add the stall buttons to them, while
		// CharacterSelection discards them.
		ms = Add<MarketSellers> ("MarketSellers");
		ms.currentSeller = Add<Image> ("currentSeller", p);
		ms.currentSeller.gameObject.AddComponent<Animator> ();
		ms.sellerNameLabel = Add<Text> ("sellerNameLabel", p);
		return m;
	}

	static partial void CharacterSelection(){
		MenuBase ();
		Unlocks ();
		// Unity starts a scene's scripts in no set order: here the texts' Start comes before the selection's
		LocalizationSelect ls = Add<LocalizationSelect> ("LocalizationSelect");
		CharacterSelection cs = Add<CharacterSelection> ("CharacterSelection");
		Canvas sel = cs.characterSel = Add<Canvas> ("CharacterSelCanvas");
		cs.backCanvas = Add<Canvas> ("BackCanvas");
		Button back = Bttn ("BackButton", cs.backCanvas.transform, "CharacterSelection.back");
		cs.loadingCanvas = Add<Canvas> ("LoadingCanvas");
		cs.outfitCanvas = Add<Canvas> ("OutfitCanvas");
		cs.levelSelCanvas = Add<Canvas> ("LevelSelCanvas");
		cs.levelSelSlider = Add<Slider> ("LevelSelSlider", cs.levelSelCanvas.transform);
		cs.levelSelSlider.maxValue = 8;
		cs.levelSelText = Add<Text> ("levelSelText", cs.levelSelCanvas.transform);
		Bttn ("LevelSelButton", sel.transform, "CharacterSelection.showLevelSelPanel");
		Bttn ("ApplyLevelButton", cs.levelSelCanvas.transform, "CharacterSelection.applyLevelSel");
		cs.playButton = Bttn ("PlayButton", sel.transform, "CharacterSelection.play");
		// This pushes menu 1 onto the back-key stack, and OutfitExitButton pops it.
		cs.changeOutfBttn = BttnAlso ("OutfitButton", sel.transform, "CharacterSelection.openOutfits", "CharSelBackSys.addMenu 1");
		cs.cursor = Obj ("Cursor", sel.transform).transform;
		// the three heroes; the locked ones carry an Unlock button opening the market on them
		string[] heroes = { "archer", "mage", "knight" };
		for (int i = 0; i < 3; i++) {
			// The argument is 1-based: archer is 1, mage is 2 and knight is 3.
			Button h = Bttn (heroes [i], sel.transform, "CharacterSelection.selectCharacter " + (i + 1));
			h.gameObject.AddComponent<Animator> ();
			SetField (cs, heroes [i], h.gameObject);
			Transform pos = Obj ("item" + (i + 1), sel.transform).transform;
			// The slots sit at x = -300, 0 and 300, and they become the fields item1..item3.
			pos.localPosition = new Vector3 (-300 + 300 * i, 0, 0);
			SetField (cs, pos.name, pos);
			// The archer (i=0) is never locked, so it gets no Unlock button.
			if (i == 0) continue;
			// Every Unlock button sends the same command, so they all share the menu-2 push.
			Button u = BttnAlso ("UnlockButton", h.transform, "MarketPopupButton.callMarketPopup", "CharSelBackSys.addMenu 2");
			MarketPopupButton mp = u.gameObject.AddComponent<MarketPopupButton> ();
			mp.bttnLabel = Add<Text> ("bttnLabel", u.transform);
			mp.shopSelected = MarketPopupButton.ShopsEn.ShopHeroes;
			// i=1, the mage, opens the Wizard item, and i=2 opens the Knight item.
			mp.shopHeroeElements = i == 1 ? MarketPopupButton.ShopHeroesElements.Wizard : MarketPopupButton.ShopHeroesElements.Knight;
		}
		Fill<AudioSource> (cs, cs.transform, "music guiSound guiSoundItem");

		Fill<Text> (ls, sel.transform, "charSelTitle charName charDesc changeBttnText rangeLabel agilityLabel lifeLabel gameModeLabel");
		// CharacterSelection writes into the same Text objects that LocalizationSelect fills.
		cs.nameText = ls.charName;
		cs.descText = ls.charDesc;
		ls.playBttnText = Add<Text> ("playBttnText", cs.playButton.transform);
		ls.outfitBttnText = Add<Text> ("outfitBttnText", cs.changeOutfBttn.transform);
		ls.loadingLabel = Add<Text> ("loadingLabel", cs.loadingCanvas.transform);

		// the outfits: a button each (Def, A..F); locked ones can't be chosen
		Transform oc = cs.outfitCanvas.transform;
		CharSelOutfit o = Add<CharSelOutfit> ("OutfitScript");
		// The loop makes seven buttons: i=0 is "outfitBttnDef", and i=1..6 take A..F. For example,
		// i=3 gives "outfitBttnC" with selectOutfit 4. The second call passes the button's field
		// name.
		for (int i = 0; i < 7; i++) {
			string f = "outfitBttn" + (i == 0 ? "Def" : LETTERS [i - 1].ToString ());
			Button b = BttnAlso (f, oc, "CharSelOutfit.selectOutfit " + (i + 1), "CharSelOutfit.selectButton " + f);
			b.gameObject.AddComponent<Animator> ();
			SetField (o, f, b);
		}
		ls.changeBttnTextIn = Add<Text> ("changeBttnTextIn", Bttn ("ChangeButton", oc, "CharSelOutfit.changeOutfit").transform);
		ls.exitBttnText = Add<Text> ("exitBttnText", BttnAlso ("OutfitExitButton", oc, "CharacterSelection.hideOutfits", "CharSelBackSys.popMenu").transform);
		ls.popupTitleText = Add<Text> ("popupTitleText", oc);
		o.cursorOutfit = Obj ("cursorOutfit", oc);
		o.currOutfitSelImg = Add<Image> ("currOutfitSelImg", sel.transform);
		o.currOutfitSelImg.gameObject.AddComponent<Animator> ();
		StandIn.Wire (o);
		StandIn.Wire (ls);

		BigHeroImage bh = Add<BigHeroImage> ("BigHeroImage");
		bh.currentHeroImg = Add<Image> ("currentHeroImg", sel.transform);
		StandIn.Wire (bh);
		StandIn.Wire (Add<StatsImage> ("StatsImage"));
		Add<CharSelBackSys> ("CharSelBackSys");
		// Only the popup is needed here, so the sellers are discarded.
		Market m = MarketPopup (back, out _);
		// CharacterSelection keeps the popup's canvas object, not the Market component.
		cs.marketPopup = m.marketPopup.gameObject;
		StandIn.Wire (m);
		StandIn.Wire (cs);
	}

	static partial void Market(){
		MenuBase ();
		Unlocks ();
		Add<LocalizationMarket> ("LocalizationMarket");
		MarketSceneManager sm = Add<MarketSceneManager> ("MarketSceneManager");
		Canvas town = Add<Canvas> ("TownCanvas"), hud = Add<Canvas> ("HudCanvas");
		// Here the back button leaves for the main menu instead of backing out of the scene's
		// menus.
		Button back = Bttn ("BackButton", hud.transform, "Market.loadMainMenu");
		Market m = MarketPopup (back, out MarketSellers ms);
		// the six sellers' stalls: a button each (with its bobbing icon) and where the hero walks to
		for (int i = 1; i <= 6; i++) {
			char c = LETTERS [i - 1];
			Button b = BttnAlso ("ShopButton" + i, town.transform, "Market.clickShop ShopButton" + i, "MarketBackSys.addMenu 2");
			b.gameObject.AddComponent<ShopButton> ().number = i;
			Add<Image> ("Icon", b.transform).gameObject.AddComponent<MarketIcons> ();
			SetField (ms, "shopBttn" + c, b);
			Transform pos = Obj ("ShopPos" + c, town.transform).transform;
			// The stalls sit 2.5 units apart at y=1, from x=-5 (i=1) to x=7.5 (i=6).
			pos.position = new Vector3 (-7.5f + 2.5f * i, 1, 0);
			SetField (ms, "shopPos" + c, pos);
			Transform hp = Obj ("HeroPos" + c).transform;
			// The hero stands 2 units below its stall: i=1 gives (-5, -1, 0).
			hp.position = pos.position + new Vector3 (0, -2, 0);
			SetField (sm, "heroPos" + c, hp);
		}
		MarketSoulPointLabel sl = Add<MarketSoulPointLabel> ("SoulPoints", hud.transform);
		sl.gameObject.AddComponent<MarketSoulPoint> ();
		sl.spImage = Add<Image> ("spImage", sl.transform);
		sl.spLabel = Add<Text> ("spLabel", sl.transform);
		sm.loadingCanvas = Add<Canvas> ("LoadingCanvas").gameObject;
		sm.loadingTx = Add<Text> ("loadingTx", sm.loadingCanvas.transform);
		sm.loadingCoronya = Obj ("LoadingCoronya");
		// The loading canvas and its animated object stay hidden until a load starts.
		sm.loadingCanvas.SetActive (false);
		sm.loadingCoronya.SetActive (false);
		// These are the two canvases of the town view, TownCanvas and HudCanvas.
		sm.canvasMM = new List<GameObject> { town.gameObject, hud.gameObject };
		Fill<AudioSource> (sm, sm.transform, "music guiSound guiSoundItem");
		Add<MarketBackSys> ("MarketBackSys");

		// the promo codes: tiers 1..3 give 100, 500, 1000 SP
		CodeRedeemer cr = Add<CodeRedeemer> ("CodeRedeemer");
		cr.codeRedeemCanvas = Add<Canvas> ("CodeRedeemCanvas");
		Transform rc = cr.codeRedeemCanvas.transform;
		cr.inputField = Add<InputField> ("InputField", rc);
		// One Text serves both as the redeemer's code label and as the text the input field draws.
		cr.codeTextLabel = cr.inputField.textComponent = Add<Text> ("codeTextLabel", cr.inputField.transform);
		Fill<Text> (cr, rc, "titleLabel resultLabel submitLabel");
		cr.redeemBttnLabel = Add<Text> ("redeemBttnLabel", Bttn ("RedeemButton", rc, "CodeRedeemer.redeem").transform);
		// The redeem exit pops the menu that CodeButton pushes as menu 1.
		cr.exitBttn = Add<Text> ("exitBttn", BttnAlso ("RedeemExitButton", rc, "CodeRedeemer.hideMenu", "MarketBackSys.popMenu").transform);
		BttnAlso ("CodeButton", hud.transform, "CodeRedeemer.showMenu", "MarketBackSys.addMenu 1");
		cr.marketBackBttn = back.gameObject;
		cr.tier1Amount = 100;
		cr.tier2Amount = 500;
		cr.tier3Amount = 1000;
		// A redeemed code updates both SP labels: the one in the market popup and the one in the
		// HUD.
		cr.spLabelIn = m.soulPointLabelIn;
		cr.spLabelOut = sl.spLabel;
		StandIn.Wire (m);
		StandIn.Wire (sm);
	}
}
