/*
 * Drives the hero choice, market and redeem screens as button clicks would. A command such as
 * "Market.clickShop ShopButton2" names a type, a public method and its arguments, and Call finds
 * an enabled MonoBehaviour of that type by reflection and invokes the method. Tap first refuses a
 * command whose registered control is not interactable, which is how the tests see locked buttons.
 * The SP property reads and writes the soul-point balance in DataManager, so a test sets a balance
 * before loading a scene and reads it after a purchase. Real-money buys succeed only while
 * UnityPurchasing.standInPays is set.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using SmartLocalization;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// J10–J14: the hero choice and the market, through the host's scene builders.
public class MarketJobsTests : GameTest {

	static int SP {
		get { return DataManager.Instance.getData (DataManager.SOUL_POINTS); }
		set { DataManager.Instance.setData (DataManager.SOUL_POINTS, value); }
	}

	// A tap as the host delivers it: nothing on a locked control, else the call, the control's other onClick entries, a frame.
	static bool Tap(string cmd){
		// A command with no registered control, or a null one, is still called. Only a control
		// that exists and is not interactable makes Tap return false without calling anything.
		if (Scenes.Controls.TryGetValue (cmd, out Selectable c) && c != null && !c.interactable) return false;
		Call (cmd);
		// Scenes.Also gives a second command the same click runs, then one frame lets
		// Update-driven changes apply.
		if (Scenes.Also.TryGetValue (cmd, out string also)) Call (also);
		StandIn.Step (1f / 60);
		return true;
	}
	static void Call(string cmd){
		string[] w = cmd.Split (' ');
		// The split is at the last dot of the first word: "Market.clickShop ShopButton2" gives
		// type "Market", method "clickShop" and one argument.
		int d = w [0].LastIndexOf ('.');
		// First throws if no enabled MonoBehaviour of that type name exists. The method is then
		// chosen by name and argument count, so overloads with the same count cannot be told
		// apart.
		MonoBehaviour t = StandIn.All<MonoBehaviour> ().First (m => m.GetType ().Name == w [0].Substring (0, d) && m.enabled);
		MethodInfo mi = t.GetType ().GetMethods ().First (m => m.Name == w [0].Substring (d + 1) && m.GetParameters ().Length == w.Length - 1);
		// Each word is converted by parameter type. An int is parsed, a GameObject is found by
		// name, and any other type is that component on the object of that name. For example,
		// "CharSelOutfit.selectOutfit 2" passes the int 2.
		mi.Invoke (t, mi.GetParameters ().Select ((p, i) => p.ParameterType == typeof(int) ? int.Parse (w [i + 1])
			: p.ParameterType == typeof(GameObject) ? GameObject.Find (w [i + 1]) : (object)GameObject.Find (w [i + 1]).GetComponent (p.ParameterType)).ToArray ());
	}

	// In the market: a seller's stall tapped, then one of the items it shows.
	static void Shop(int seller, int item){
		// The stall button is named ShopButton plus the seller number, and 1 s lets the stall
		// open. selectShopItem is called directly, so it has no lock check and no frame.
		Assert.True (Tap ("Market.clickShop ShopButton" + seller));
		StandIn.Run (1);
		Market.Instance.selectShopItem (item);
	}

	static void Redeem(string code){
		CodeRedeemer.Instance.inputField.text = code;
		Tap ("CodeRedeemer.redeem");
	}

	[Fact]
	public void J10_ChooseHeroAndOutfitThenPlay(){
		Load ("CharacterSelection");
		// Escape in the character selection leads back to MenuScene within 0.2 s.
		StandIn.Key (KeyCode.Escape);
		StandIn.Run (0.2f);
		Assert.Equal ("MenuScene", SceneManager.GetActiveScene ().name);

		SP = 1000;
		// Marking the wizard's outfit A as owned lets outfit 2 be picked later (play then ends
		// with OUTFIT_A), while outfit 3 stays locked.
		DataManager.Instance.setData ("WizardOutfitA", 1);
		Load ("CharacterSelection");
		Assert.Equal ("Range", LocalizationSelect.Instance.rangeLabel.text);
		CharacterSelection cs = CharacterSelection.Instance;
		// The Wizard (2) starts locked: its animator is in "lock", and play and the outfits button
		// are not interactable.
		Tap ("CharacterSelection.selectCharacter 2");
		Assert.Equal ("lock", StandIn.StateOf (cs.mage.GetComponent<Animator> ()));
		Assert.False (Tap ("CharacterSelection.play"));
		Assert.False (Tap ("CharacterSelection.openOutfits"));
		// bought in the market the Unlock button opens, then chosen
		Tap ("MarketPopupButton.callMarketPopup");
		// Buying in the popup with 1000 SP unlocks the Wizard. After the popup closes, its
		// animator is in "selected" and play opens.
		Assert.True (Tap ("Market.buy"));
		Tap ("Market.closeMarketPopup");
		Assert.Equal ("selected", StandIn.StateOf (cs.mage.GetComponent<Animator> ()));
		Assert.True (Tap ("CharacterSelection.openOutfits"));
		Assert.False (Tap ("CharSelOutfit.selectOutfit 3"));
		Assert.True (Tap ("CharSelOutfit.selectOutfit 2"));
		Tap ("CharSelOutfit.changeOutfit");
		Tap ("CharacterSelection.hideOutfits");
		Assert.Empty (StandIn.Errors);
		Assert.True (Tap ("CharacterSelection.play"));
		StandIn.Run (0.2f);
		Assert.Equal ("Level", SceneManager.GetActiveScene ().name);
		Assert.Equal (WarcherGame.WIZARD, WarcherGame.characterSelected);
		Assert.Equal (WarcherGame.OUTFIT_A, WarcherGame.currentOutfitWizard);
		// Pressing play counts PLAY_TIMES from 0 to 1.
		Assert.Equal (1, DataManager.Instance.getData (DataManager.PLAY_TIMES));
	}

	[Fact]
	public void J11_BuyUnlockableWithSoulPoints(){
		// Worked balance: 500 SP minus the Wizard's price leaves 100, shown zero-padded as
		// "00100". A second buy returns false because the buy control is locked once the item is
		// owned.
		SP = 500;
		Load ("Market");
		StandIn.Run (1.1f);
		Shop (2, 0);
		Assert.Equal ("Wizard", Market.Instance.itemNameLabel.text);
		Assert.True (Tap ("Market.buy"));
		Assert.Equal (100, SP);
		Assert.Equal ("00100", Market.Instance.soulPointLabelIn.text);
		Assert.True (GameObject.Find ("Wizard").GetComponent<MarketItem> ().checkImg.gameObject.activeSelf);
		Assert.False (Tap ("Market.buy"));
		// the Knight costs more than what is left
		Market.Instance.selectShopItem (1);
		Assert.True (Tap ("Market.buy"));
		Assert.Equal (100, SP);
		Assert.Equal (Color.red, Market.Instance.itemDescLabel.color);
		Assert.Equal ("You can't afford this!", Market.Instance.itemDescLabel.text);
		Assert.Equal ("Get SP", Market.Instance.getSpButtonTxt.text);
		Assert.True (Market.Instance.getSpButton.gameObject.activeSelf);
		Tap ("Market.closeMarketPopup");
		Assert.Empty (StandIn.Errors);

		// Back in the selection, play is interactable for the bought Wizard and not for the
		// Knight.
		Load ("CharacterSelection");
		Tap ("CharacterSelection.selectCharacter 2");
		Assert.True (CharacterSelection.Instance.playButton.interactable);
		Tap ("CharacterSelection.selectCharacter 3");
		Assert.False (CharacterSelection.Instance.playButton.interactable);
	}

	[Fact]
	public void SoulStrike3NeedsSoulStrike2First(){
		// At stall 5, item 1 needs item 0 first, so the first buy changes nothing. After item 0
		// (250) is bought, item 1 (500) goes through: 2000 - 250 - 500 = 1250.
		SP = 2000;
		Load ("Market");
		Shop (5, 1);
		Tap ("Market.buy");
		Assert.Equal ("You need Lance Rain first!", Market.Instance.itemDescLabel.text);
		Assert.Equal (2000, SP);
		Market.Instance.selectShopItem (0);
		Tap ("Market.buy");
		Market.Instance.selectShopItem (1);
		Tap ("Market.buy");
		Assert.Equal (2000 - 250 - 500, SP);
		Assert.True (Unlockables.Instance.checkLockStatus ("ArcherSS3"));
	}

	[Fact]
	public void J12_BuySoulPointsWithMoney(){
		SP = 100;
		Load ("Market");
		Shop (2, 0);
		Tap ("Market.buy");
		// From the not-enough-SP path the SP shop opens. Buying the Big SP Bag without payment
		// leaves 100, and with payment adds 10000 for 10100.
		Assert.True (Tap ("Market.clickopenNotEnoughtSpShop"));
		Market.Instance.selectShopItem (2);
		Assert.Equal ("Big SP Bag", Market.Instance.itemNameLabel.text);
		Assert.True (Tap ("Market.buy"));
		Assert.Equal (100, SP);
		UnityPurchasing.standInPays = true;
		// The finally turns payment off again so no later buy in this run is paid by accident.
		try { Tap ("Market.buy"); } finally { UnityPurchasing.standInPays = false; }
		Assert.Equal (10100, SP);
		Assert.Equal ("10100", Market.Instance.soulPointLabelIn.text);
	}

	[Fact]
	public void BoughtSoulPointsStopAtTheCap(){
		// 95000 plus the bag bought at stall 4 goes past the cap, so the balance ends exactly at
		// MAX_SOUL_POINT instead of the sum.
		SP = 95000;
		Load ("Market");
		Shop (4, 2);
		UnityPurchasing.standInPays = true;
		try { Tap ("Market.buy"); } finally { UnityPurchasing.standInPays = false; }
		Assert.Equal (WarcherGame.MAX_SOUL_POINT, SP);
	}

	[Fact]
	public void J13_RedeemPromoCode(){
		Load ("Market");
		Tap ("CodeRedeemer.showMenu");
		CodeRedeemer cr = CodeRedeemer.Instance;
		// A valid SP code adds 500 and updates both labels. The same code again, an unknown one,
		// an empty one and OLDCODE each give "Invalid code", and the balance stays 500, so a code
		// pays only once.
		Redeem ("WARCHER500");
		Assert.Equal (500, SP);
		Assert.Equal ("500 SP received!", cr.submitLabel.text);
		Assert.Equal ("00500", cr.spLabelIn.text);
		Assert.Equal ("00500", cr.spLabelOut.text);
		foreach (string code in new[] { "WARCHER500", "NOSUCHCODE", "", "OLDCODE" }) {
			// The label is cleared before each try so that "Invalid code" must come from that very
			// call.
			cr.submitLabel.text = "";
			Redeem (code);
			Assert.Equal ("Invalid code", cr.submitLabel.text);
		}
		Assert.Equal (500, SP);
		// the Outfit code unlocks its outfit
		Redeem ("KnightOutfitA");
		Assert.Equal ("Knight Outfit A unlocked!", cr.submitLabel.text);
		DataManager.Instance.setData ("Knight", 1);
		Load ("CharacterSelection");
		Tap ("CharacterSelection.selectCharacter 3");
		Assert.True (Tap ("CharacterSelection.openOutfits"));
		Assert.True (Tap ("CharSelOutfit.selectOutfit 2"));
		Assert.False (Tap ("CharSelOutfit.selectOutfit 3"));
		Assert.Empty (StandIn.Errors);
	}

	// A dated code works through its last day, whatever the device's date format.
	[Fact]
	public void RedeemCodeWorksUntilItsDate(){
		Load ("Market");
		DateTime today = DateTime.Today;
		// Today, tomorrow and next 1 January are accepted. Yesterday and last 31 December are
		// refused.
		var dates = new[] { (today, true), (today.AddDays (1), true), (new DateTime (today.Year + 1, 1, 1), true),
			(today.AddDays (-1), false), (new DateTime (today.Year - 1, 12, 31), false) };
		CultureInfo culture = CultureInfo.CurrentCulture;
		// Dates are written dd/MM/yyyy in the invariant culture while the current culture is
		// de-DE, so checkDate must read them the same way whatever the device's format. The old
		// culture is restored in finally.
		CultureInfo.CurrentCulture = new CultureInfo ("de-DE");
		try {
			for (int i = 0; i < dates.Length; i++) {
				int before = SP;
				string date = dates [i].Item1.ToString ("dd/MM/yyyy", CultureInfo.InvariantCulture);
				// Each date gets its own code ("DATED" + i) so one redemption does not block the
				// next. An SP code of tier 1 adds 100.
				CodeRedeemer.Instance.checkDate (new Item { code = "DATED" + i, date = date, type = "SP", tier = 1 });
				Assert.True (dates [i].Item2 == (SP == before + 100), date);
			}
		} finally { CultureInfo.CurrentCulture = culture; }
	}

	[Fact]
	public void J14_UnlockFromElsewhere(){
		Load ("CharacterSelection");
		Tap ("CharacterSelection.selectCharacter 3");
		// The Knight's popup button opens the market at Xavier's stall, showing the Knight with an
		// Unlock button.
		StandIn.All<MarketPopupButton> ().First (b => b.shopHeroeElements == MarketPopupButton.ShopHeroesElements.Knight).callMarketPopup ();
		StandIn.Step (1f / 60);
		Assert.True (Market.Instance.marketPopup.enabled);
		Assert.Equal ("Xavier", MarketSellers.Instance.sellerNameLabel.text);
		Assert.Equal ("Knight", Market.Instance.itemNameLabel.text);
		Assert.Equal ("Unlock", Market.Instance.buyBttnText.text);
		// in a level, a locked mercenary's Unlock opens the units shop on it
		WarcherGame.characterSelected = WarcherGame.ARCHER;
		WarcherGame.currentLevel = 2;
		WarcherGame.currentMode = WarcherGame.STORY_MODE;
		Load ("Level");
		// In a level 2 run, the test waits up to 30 s for the mercenary popup. Choosing mercenary
		// 2 and its Unlock opens the market on "Elf Archer".
		for (int i = 0; i < 30 && !MercenaryManager.Instance.isPopupActive; i++) StandIn.Run (1);
		MercenaryManager.Instance.selectMercenary (StandIn.All<MercenarySelectButton> ().Single (b => b.num == 2));
		Assert.True (Tap ("MarketPopupButton.callMarketPopup"));
		Assert.True (Market.Instance.marketPopup.enabled);
		Assert.Equal ("Elf Archer", Market.Instance.itemNameLabel.text);
		Assert.Empty (StandIn.Errors);
	}

	// Every item the market sells has its name and description, and each sold for SP unlocks something the game reads.
	[Fact]
	public void EveryMarketItemHasItsTextsAndUnlock(){
		Load ("Market");
		foreach (MarketItem it in StandIn.All<MarketItem> ()) {
			// Every item needs a Name and a Desc text. SP packs need an amount above 0, and other
			// items need a cost above 0 and an entry in Unlockables.itemsDic. The item name is the
			// assert message, so a failure names the item.
			Assert.NotNull (LanguageManager.Instance.GetTextValue ("Market." + it.itemName + ".Name"));
			Assert.NotNull (LanguageManager.Instance.GetTextValue ("Market." + it.itemName + ".Desc"));
			Assert.True (it.isSP ? it.amount > 0 : it.cost > 0 && Unlockables.Instance.itemsDic.ContainsKey (it.itemName), it.itemName);
		}
		Assert.Equal (41, StandIn.All<MarketItem> ().Count);
	}
}
