/*
 * Runs an in-game upgrade shop with six slots for the archer, mage or knight. Start parses the XML
 * in shopTexts into a list of name, cost and description entries, and restores the static upgrade
 * levels from the character's current equipment. It then selects slot 1. Selecting a slot turns
 * the slot number and its static level into a 1-based entry index (checkUpgradeLvl), and setText
 * shows that entry's localized text. buy charges the entry's cost, marks the slot sold, and
 * activateItem matches the stored name key to apply the item. Upgrade levels and max flags are
 * static, so they carry over between shop instances until resetStore clears them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using System;

public class IngameShop : MonoBehaviour {
	
	private Hero hero;
	public Canvas IngameShopCanvas;
	public Canvas comingSoonCanvas;
	public Transform cursor;
	
	public bool isPotionLock;
	
	public Transform item1;
	public Transform item2;
	public Transform item3;
	public Transform item4;
	public Transform item5;
	public Transform item6;
	
	public GameObject title;
	public GameObject description;
	public GameObject gold;
	public Text buyBttn;
	public Text exitBttn;
	
	/// <summary>
	/// 1-based index into upgrades chosen by checkUpgradeLvl; stays -1 until the first selection.
	/// </summary>
	int currentItemSelected = -1;
	/// <summary>
	/// Selected slot, 1 to 6; 0 means nothing buyable is selected, so buy and showNotEnoughMoney
	/// return early.
	/// </summary>
	int currentPositionSelected;

	/// <summary>
	/// Holds the raw XML name key of the shown entry, not the localized title; activateItem
	/// compares this key to decide what a purchase does.
	/// </summary>
	string titleText = string.Empty;
	string costText = "0";
	string descriptionText = string.Empty;
		
	Dictionary<string,string> obj;
	/// <summary>
	/// Filled in XML document order, so the nth Upgrade element becomes entry index n used by
	/// checkUpgradeLvl.
	/// </summary>
	List<Dictionary<string,string>> upgrades = new List<Dictionary<string, string>>();
	
	/// <summary>
	/// Tier levels for slots 1 to 4: level 1 offers the first item of a tier, and each purchase
	/// raises it. Slots 1 and 2 go up to 4, and slot 3 goes up to 3.
	/// </summary>
	public static int currentUpgradeLevel_1 = 1;
	public static int currentUpgradeLevel_2 = 1;
	public static int currentUpgradeLevel_3 = 1;
	public static int currentUpgradeLevel_4 = 1;
	
	public TextAsset shopTexts; 
	
	public GameObject soldImage1;
	public GameObject soldImage2;
	public GameObject soldImage3;
	public GameObject soldImage4;
	public GameObject soldImage5;
	public GameObject soldImage6;
	
	public Sprite upgrade1b;
	public Sprite upgrade1c;
	public Sprite upgrade1d;
	
	public Sprite upgrade2b;
	public Sprite upgrade2c;
	public Sprite upgrade2d;
	
	public Sprite upgrade3b;
	public Sprite upgrade3c;
	
	public Sprite ssUpgradeB;
	public Sprite ssUpgradeC;
	
	public Button Tier1;
	public Button Tier2;
	public Button Tier3;
	public Button Tier4;
	public Button Tier5;
	public Button Tier6;
	
	/// <summary>
	/// Set when the last item of a tier is owned; checkMaxItems then keeps that slot marked sold
	/// every time the shop opens.
	/// </summary>
	public static bool tier1Max, tier2Max, tier3Max, tier4Max;
	
	public bool isShopOpen;
	
	public GameObject projectilePool;
	public GameObject summonAttackPool;
	public GameObject miniSummonShotter;
	public GameObject miniSummonHealer;
	public GameObject miniSummonPacMan;
	private LanguageManager languageManager;
	/// <summary>
	/// Middle part of localization keys, for example "Archer."; setSelectedItem sets it to null for
	/// slots 4 to 6 so those keys have no class part.
	/// </summary>
	string heroStr;

	// Use this for initialization
	void Start () {

		// The hero is looked up by tag once here, and the AfterReady methods and soul catcher
		// purchases later use it.
		GameObject hr = GameObject.FindWithTag ("Hero");
		hero = hr.GetComponent<Hero> ();

		// Restores the static tier levels from the equipment ids already stored in WarcherGame, so
		// the shop resumes at the right tier.
		if (WarcherGame.characterSelected == WarcherGame.ARCHER) {
						checkArcherShop ();
				}
		
		if (WarcherGame.characterSelected == WarcherGame.WIZARD) {
						checkMageShop ();
				}
		
		if (WarcherGame.characterSelected == WarcherGame.KNIGHT) {
						checkKnightShop ();
				}

		// Must run before setSelectedItem, because setText indexes the upgrades list this call
		// fills.
		getTextData ();
		
		turnOffSoldImages ();
		
		currentPositionSelected = 1;
		
		setSprites ();
		setSelectedItem (currentPositionSelected);
		setHeroStr ();
	}

	/// <summary>
	/// Puts every tier back to its first item and clears the max flags; sprites and sold marks
	/// update on the next setSprites or ShowIngameShop.
	/// </summary>
	public void resetStore() {

		currentUpgradeLevel_1 = 1;
		currentUpgradeLevel_2 = 1;
		currentUpgradeLevel_3 = 1;
		currentUpgradeLevel_4 = 1;

		tier1Max = false;
		tier2Max = false;
		tier3Max = false;
		tier4Max = false;
	}

	public void setHeroStr() {
		if (WarcherGame.characterSelected == WarcherGame.ARCHER) {
			heroStr = "Archer.";
		} else if (WarcherGame.characterSelected == WarcherGame.WIZARD){
			heroStr = "Mage.";
		} else if (WarcherGame.characterSelected == WarcherGame.KNIGHT){
			heroStr = "Knight.";
		}
	}

	public void hideShop(bool _hide){
		if (_hide) {
			IngameShopCanvas.enabled = false;
		} else {
			IngameShopCanvas.enabled = true;
		}
	}
		
	/// <summary>
	/// Reads the entry at _itemNum - 1 and shows its localized title and description; the raw cost
	/// string is shown as the gold value without lookup.
	/// </summary>
	public void setText(int _itemNum){
		this.languageManager = LanguageManager.Instance;
		Text textTitle = title.GetComponent<Text>();
		Text textDescription = description.GetComponent<Text>();
		Text textGold = gold.GetComponent<Text>();

		buyBttn.text = languageManager.GetTextValue ("Shop.BttnBuy");
		exitBttn.text = languageManager.GetTextValue ("Shop.BttnExit");

		// TryGetValue writes null when an entry lacks a field; a null costText later parses to a
		// cost of 0 in buy.
		upgrades[_itemNum-1].TryGetValue("name",out titleText);
		upgrades[_itemNum-1].TryGetValue("cost",out costText );
		upgrades[_itemNum-1].TryGetValue("description",out descriptionText );
		
		// Example: with heroStr "Mage." and name "ItemA2_Name" the key is "Shop.Mage.ItemA2_Name";
		// with heroStr null it becomes "Shop.ItemA2_Name".
		textTitle.text = languageManager.GetTextValue("Shop."+heroStr+titleText);
		textGold.text = costText;
		textDescription.text = languageManager.GetTextValue("Shop."+heroStr+ descriptionText);
		// Resets the red colour that showNotEnoughMoney may have left.
		textDescription.color = Color.white;
	}
	
	/// <summary>
	/// Blanks the labels with single spaces after a slot is marked sold.
	/// </summary>
	public void clearText(){
		Text textTitle = title.GetComponent<Text>();
		Text textDescription = description.GetComponent<Text>();
		Text textGold = gold.GetComponent<Text>();
		
		textTitle.text = " ";
		textGold.text = " ";
		textDescription.text = " ";
		textDescription.color = Color.white;
	}
	
	/// <summary>
	/// Levels 2 to 4 swap in the art for the next item of each tier; any other level clears
	/// overrideSprite so the button's base sprite shows.
	/// </summary>
	public void setSprites(){
		
		if (currentUpgradeLevel_1 == 2) {
			Tier1.image.overrideSprite = upgrade1b;
		} else if (currentUpgradeLevel_1 == 3) {
			Tier1.image.overrideSprite = upgrade1c;
		} else if (currentUpgradeLevel_1 == 4){
			Tier1.image.overrideSprite = upgrade1d;
		} else {
			Tier1.image.overrideSprite = null;
		}	
		
		if (currentUpgradeLevel_2 == 2) {
			Tier2.image.overrideSprite = upgrade2b;
		} else if (currentUpgradeLevel_2 == 3) {
			Tier2.image.overrideSprite = upgrade2c;
		} else if (currentUpgradeLevel_2 == 4){
			Tier2.image.overrideSprite = upgrade2d;
		} else {
			Tier2.image.overrideSprite = null;
		}
		
		if (currentUpgradeLevel_3 == 2) {
			Tier3.image.overrideSprite = upgrade3b;
		} else if (currentUpgradeLevel_3 == 3) {
			Tier3.image.overrideSprite = upgrade3c;
		} else {
			Tier3.image.overrideSprite = null;
		}
		
		if (currentUpgradeLevel_4 == 2) {
			Tier4.image.overrideSprite = ssUpgradeB;
		} else if (currentUpgradeLevel_4 == 3) {
			Tier4.image.overrideSprite = ssUpgradeC;
		} else {
			Tier4.image.overrideSprite = null;
		}
				
	}

	/// <summary>
	/// For the archer, tiers 1 and 2 both read currentArrowId, so at most one of the two levels is
	/// restored from it. Example: ARROW_LIGHT gives level 4 plus tier1Max, and checkMaxItems then
	/// marks slot 1 sold.
	/// </summary>
	public void checkArcherShop(){

		if(WarcherGame.currentArrowId == WarcherGame.ARROW_FIRE){
			currentUpgradeLevel_1 = 3;
		} else if(WarcherGame.currentArrowId == WarcherGame.ARROW_BIG3){
			currentUpgradeLevel_1 = 4;
		} else if(WarcherGame.currentArrowId == WarcherGame.ARROW_LIGHT){
			tier1Max = true;
			currentUpgradeLevel_1 = 4;
		} else if(WarcherGame.currentArrowId == WarcherGame.ARROW_BIG2){
			currentUpgradeLevel_1 = 2;
		}
		
		if(WarcherGame.currentArrowId == WarcherGame.ARROW_EXP){
			currentUpgradeLevel_2 = 3;
		} else if(WarcherGame.currentArrowId == WarcherGame.ARROW_DANCE){
			currentUpgradeLevel_2 = 4;
		} else if(WarcherGame.currentArrowId == WarcherGame.ARROW_DOUBLE){
			tier2Max = true;
			currentUpgradeLevel_2 = 4;

		} else if(WarcherGame.currentArrowId == WarcherGame.ARROW_LUCK3){
			currentUpgradeLevel_2 = 2;
		}
		
		// CAPE_YELLOW and CAPE_GREEN both give level 3; only the green cape sets tier3Max, which
		// tells the final cape apart from the one before it.
		if(WarcherGame.currentCapeId == WarcherGame.CAPE_RED){
			currentUpgradeLevel_3 = 2;
		} else if(WarcherGame.currentCapeId == WarcherGame.CAPE_YELLOW){
			currentUpgradeLevel_3 = 3;
		} else if(WarcherGame.currentCapeId == WarcherGame.CAPE_GREEN){
			currentUpgradeLevel_3 = 3;
			tier3Max = true;
		}		
		
	}

	public void checkArcherShopAfterReady(){
		hero.setSoulCatcherOrbs ();
	}
	
	/// <summary>
	/// Same mapping for the mage, using currentSpellId for both spell tiers; the mini summon tier
	/// is restored separately in checkMageShopAfterReady.
	/// </summary>
	public void checkMageShop(){
		
		if (WarcherGame.currentSpellId == WarcherGame.SPELL_BIG) {
			currentUpgradeLevel_1 = 2;
		} else if (WarcherGame.currentSpellId == WarcherGame.SPELL_WAVE) {
			currentUpgradeLevel_1 = 3;
		} else if (WarcherGame.currentSpellId == WarcherGame.SPELL_BLACK_HOLE) {
			currentUpgradeLevel_1 = 4;
		} else if (WarcherGame.currentSpellId == WarcherGame.SPELL_CROSS) {
			tier1Max = true;
			currentUpgradeLevel_1 = 4;
		}

		if(WarcherGame.currentSpellId == WarcherGame.SPELL_TORNADO){
			currentUpgradeLevel_2 = 2;
		} else if(WarcherGame.currentSpellId == WarcherGame.SPELL_DOUBLE){
			currentUpgradeLevel_2 = 3;
		} else if(WarcherGame.currentSpellId == WarcherGame.SPELL_BUBBLE){
			currentUpgradeLevel_2 = 4;
		} else if(WarcherGame.currentSpellId == WarcherGame.SPELL_ENERGY){
			tier2Max = true;
			currentUpgradeLevel_2 = 4;
		}
	}
	
	/// <summary>
	/// Respawns the mage's owned mini summon by instantiating the prefab that matches
	/// currentMiniSummonId, sets the tier 3 level to match, and then refreshes the soul catcher
	/// orbs.
	/// </summary>
	public void checkMageShopAfterReady(){
		
		if (WarcherGame.currentMiniSummonId == WarcherGame.MIN_SUMM_SHOOTER) {
			Instantiate(miniSummonShotter);
			MiniSummonShooter.miniSShooter.GetComponent<Animator>().Play("msShooterSummon");
			currentUpgradeLevel_3 = 2;
			SoundEffects.Instance.playMiniSummonShow();
		} else if (WarcherGame.currentMiniSummonId == WarcherGame.MIN_SUMM_HEALER) {
			Instantiate(miniSummonHealer);
			currentUpgradeLevel_3 = 3;
			SoundEffects.Instance.playMiniSummonShow();
		} else if (WarcherGame.currentMiniSummonId == WarcherGame.MIN_SUMM_EATER) {
			Instantiate(miniSummonPacMan);
			tier3Max = true;
			currentUpgradeLevel_3 = 3;
			SoundEffects.Instance.playMiniSummonShow();
		}

		hero.setSoulCatcherOrbs ();
	}
	
	/// <summary>
	/// Same mapping for the knight: weapon ids drive tiers 1 and 2, and shield ids drive tier 3.
	/// </summary>
	public void checkKnightShop(){
	

	
		if (WarcherGame.currentWeaponId == WarcherGame.WEAPON_AXE) {
			currentUpgradeLevel_1 = 2;
		} else if (WarcherGame.currentWeaponId == WarcherGame.WEAPON_SPEAR) {
			currentUpgradeLevel_1 = 3;
		} else if (WarcherGame.currentWeaponId == WarcherGame.WEAPON_SHOVEL) {
			currentUpgradeLevel_1 = 4;
		} else if (WarcherGame.currentWeaponId == WarcherGame.WEAPON_LONG_SWORD) {
			tier1Max = true;
			currentUpgradeLevel_1 = 4;
		}
		
		if(WarcherGame.currentWeaponId == WarcherGame.WEAPON_SCIMITAR){
			currentUpgradeLevel_2 = 2;
		} else if(WarcherGame.currentWeaponId == WarcherGame.WEAPON_HALBERD){
			currentUpgradeLevel_2 = 3;
		} else if(WarcherGame.currentWeaponId == WarcherGame.WEAPON_DOUBLE_AXE){
			currentUpgradeLevel_2 = 4;
		} else if(WarcherGame.currentWeaponId == WarcherGame.WEAPON_KATANA){
			tier2Max = true;
			currentUpgradeLevel_2 = 4; 

		}
	
		if(WarcherGame.currentShieldId == WarcherGame.SHIELD_WOODEN){
			currentUpgradeLevel_3 = 2;
		} else if(WarcherGame.currentShieldId == WarcherGame.SHIELD_STEEL){
			currentUpgradeLevel_3 = 3;
		} else if(WarcherGame.currentShieldId == WarcherGame.SHIELD_IMPERIAL){
			tier3Max = true;
			currentUpgradeLevel_3 = 3; 
		}
	
	}
	
	
	
	
	public void checkKnightShopAfterReady(){




		hero.setSoulCatcherOrbs ();
	}
	
	/// <summary>
	/// Clears every sold overlay and shows every slot button again; ShowIngameShop calls this
	/// first, so a slot bought earlier becomes selectable again unless checkMaxItems marks it sold.
	/// </summary>
	public void turnOffSoldImages(){

		soldImage1.SetActive (false);
		soldImage2.SetActive (false);
		soldImage3.SetActive (false);
		soldImage4.SetActive (false);
		soldImage5.SetActive (false);
		soldImage6.SetActive (false);

		Tier1.image.enabled = true;
		Tier2.image.enabled = true;
		Tier3.image.enabled = true;
		Tier4.image.enabled = true;
		Tier5.image.enabled = true;
		Tier6.image.enabled = true;
	}
	
	/// <summary>
	/// Shows the sold overlay and hides the button image for slots 1 to 6; any other number only
	/// clears the text.
	/// </summary>
	public void turnOnSoldImages(int _soldNumber){

		switch (_soldNumber) {
		case 1:
			soldImage1.SetActive(true);
			Tier1.image.enabled = false;
		break;
		case 2:
			soldImage2.SetActive(true);
			Tier2.image.enabled = false;
		break;
		case 3:
			soldImage3.SetActive(true);
			Tier3.image.enabled = false;
		break;
		case 4:
			soldImage4.SetActive(true);
			Tier4.image.enabled = false;
		break;
		case 5:
			soldImage5.SetActive(true);
			Tier5.image.enabled = false;
		break;
		case 6:
			soldImage6.SetActive(true);
			Tier6.image.enabled = false;
		break;
		
		}

		clearText ();

	}
	
	/// <summary>
	/// Hides the canvas as the component loads, so the shop stays hidden until ShowIngameShop.
	/// </summary>
	void Awake(){
		this.IngameShopCanvas.enabled = false;
	}

	/// <summary>
	/// Position 0 means the slot was just bought or is sold out, so nothing is charged.
	/// </summary>
	public void buy(){
		if (currentPositionSelected == 0) {
			return;
		}
		int cost = 0;
		// A cost string that is not an integer leaves cost at 0.
		int.TryParse (costText, out cost);

		// Example: 120 gold against a cost of 100 passes this check, removes 100 and adds 100 to
		// goldSpent; 90 gold fails and shows the red message.
		if(GoldManager.Gold>=cost){
			//CASH
			GoldManager.Instance.removeGold(cost);
			GoldManager.Instance.goldSpent += cost;
			turnOnSoldImages(currentPositionSelected);
			hideCursor();
			// Zeroing the position after a purchase blocks a second buy of the same slot until
			// another slot is selected.
			currentPositionSelected = 0;
			SoundEffects.Instance.PlayItemBuy();
			// Runs last, while titleText still holds the bought entry's name key.
			activateItem();

		} else{
			showNotEnoughMoney();
			SoundEffects.Instance.PlayItemError();
		}

	}
	
	public void activateItem(){
		
		if(WarcherGame.characterSelected == WarcherGame.ARCHER){
			activateItemArcher();
		} else if(WarcherGame.characterSelected == WarcherGame.WIZARD){
			activateItemMage();
		} else if(WarcherGame.characterSelected == WarcherGame.KNIGHT){
			activateItemKnight();
		}
		
	}
	
	public void activateItemKnight(){
		// Each weapon purchase updates currentWeaponId before changeWeapon, so the knight picks up
		// the new id.
		string itemString = titleText;
		
		//A+ Weapon
		if (itemString.Equals ("ItemA1_Name")) {//1
			WarcherGame.currentWeaponId = WarcherGame.WEAPON_AXE;
			currentUpgradeLevel_1 = 2;
			Knight.knight.changeWeapon();
		} else if (itemString.Equals ("ItemA2_Name")) {//2
			WarcherGame.currentWeaponId = WarcherGame.WEAPON_SPEAR;
			currentUpgradeLevel_1 = 3;
			Knight.knight.changeWeapon();
		} else if (itemString.Equals ("ItemA3_Name")) {//3
			WarcherGame.currentWeaponId = WarcherGame.WEAPON_SHOVEL;
			currentUpgradeLevel_1 = 4;
			Knight.knight.changeWeapon();
		} else if (itemString.Equals ("ItemA4_Name")) {//4
			WarcherGame.currentWeaponId = WarcherGame.WEAPON_LONG_SWORD;
			currentUpgradeLevel_1 = 4;
			Knight.knight.changeWeapon();
			tier1Max = true;
		}
		//B+ Weapon
		if (itemString.Equals ("ItemB1_Name")) {//5
			WarcherGame.currentWeaponId = WarcherGame.WEAPON_SCIMITAR;
			currentUpgradeLevel_2 = 2;
			Knight.knight.changeWeapon();
		} else if (itemString.Equals ("ItemB2_Name")) {//6
			WarcherGame.currentWeaponId = WarcherGame.WEAPON_HALBERD;
			currentUpgradeLevel_2 = 3;
			Knight.knight.changeWeapon();
		} else if (itemString.Equals ("ItemB3_Name")) {//7
			WarcherGame.currentWeaponId = WarcherGame.WEAPON_DOUBLE_AXE;
			currentUpgradeLevel_2 = 4;
			Knight.knight.changeWeapon();
		} else if (itemString.Equals ("ItemB4_Name")) {//8
			WarcherGame.currentWeaponId = WarcherGame.WEAPON_KATANA;
			currentUpgradeLevel_2 = 4;
			Knight.knight.changeWeapon();
			tier2Max = true;
		}
		//C+ Shield
		if (itemString.Equals ("ItemC1_Name")) {//9
			WarcherGame.currentShieldId = WarcherGame.SHIELD_WOODEN;
			Knight.knight.activateSield();
			currentUpgradeLevel_3 = 2;
		} if (itemString.Equals ("ItemC2_Name")) {//10
			WarcherGame.currentShieldId = WarcherGame.SHIELD_STEEL;
			Knight.knight.activateSield();
			currentUpgradeLevel_3 = 3;
		} if (itemString.Equals ("ItemC3_Name")) {//11
			WarcherGame.currentShieldId = WarcherGame.SHIELD_IMPERIAL;
			Knight.knight.activateSield();
			currentUpgradeLevel_3 = 3;
			tier3Max = true;
		}
		////Potion
		checkPotion (itemString);

		
		if (itemString.Equals ("SoulCatcher_Name")) {//14
			hero.activateSoulCatcher();
		} 
	}
	
	public void activateItemMage(){
		string itemString = titleText;
		//A+ Spell
		if (itemString.Equals ("ItemA1_Name")) {//1
			WarcherGame.currentSpellId = WarcherGame.SPELL_BIG;
			currentUpgradeLevel_1 = 2;
		} else if (itemString.Equals ("ItemA2_Name")) {//2
			WarcherGame.currentSpellId = WarcherGame.SPELL_WAVE;
			currentUpgradeLevel_1 = 3;
		} else if (itemString.Equals ("ItemA3_Name")) {//3
			WarcherGame.currentSpellId = WarcherGame.SPELL_BLACK_HOLE;
			currentUpgradeLevel_1 = 4;
		} else if (itemString.Equals ("ItemA4_Name")) {//4
			WarcherGame.currentSpellId = WarcherGame.SPELL_CROSS;
			currentUpgradeLevel_1 = 4;
			tier1Max = true;
		}
		//B+ Spell
		if (itemString.Equals ("ItemB1_Name")) {//5
			WarcherGame.currentSpellId = WarcherGame.SPELL_TORNADO;
			currentUpgradeLevel_2 = 2;
		} else if (itemString.Equals ("ItemB2_Name")) {//6
			WarcherGame.currentSpellId = WarcherGame.SPELL_DOUBLE;
			currentUpgradeLevel_2 = 3;
		} else if (itemString.Equals ("ItemB3_Name")) {//7
			WarcherGame.currentSpellId = WarcherGame.SPELL_BUBBLE;
			currentUpgradeLevel_2 = 4;
		} else if (itemString.Equals ("ItemB4_Name")) {//8
			WarcherGame.currentSpellId = WarcherGame.SPELL_ENERGY;
			currentUpgradeLevel_2 = 4;
			tier2Max = true;
		}
		//C+ Mini Summon

		if (itemString.Equals ("ItemC1_Name")) {//9
			Instantiate(miniSummonShotter);

			currentUpgradeLevel_3 = 2;
			SoundEffects.Instance.playMiniSummonShow();
			WarcherGame.currentMiniSummonId = WarcherGame.MIN_SUMM_SHOOTER;
		} if (itemString.Equals ("ItemC2_Name")) {//10
			// The tier order offers C2 only at level 2, which the shooter purchase or a restored
			// shooter sets, so the shooter is dismissed before the healer appears.
			MiniSummonShooter.miniSShooter.dismiss();
			Instantiate(miniSummonHealer);
			currentUpgradeLevel_3 = 3;
			SoundEffects.Instance.playMiniSummonShow();
			WarcherGame.currentMiniSummonId = WarcherGame.MIN_SUMM_HEALER;
		} if (itemString.Equals ("ItemC3_Name")) {//11
			MiniSummonHealer.miniSHealer.dismiss();
			Instantiate(miniSummonPacMan);
			currentUpgradeLevel_3 = 3;
			SoundEffects.Instance.playMiniSummonShow();
			tier3Max = true;
			WarcherGame.currentMiniSummonId = WarcherGame.MIN_SUMM_EATER;
		} 
		////Potion
		checkPotion (itemString);


		if (itemString.Equals ("SoulCatcher_Name")) {//14
			hero.activateSoulCatcher();
		} 
		// Runs after every mage purchase, potions included, so the spell pool always matches
		// currentSpellId.
		SpellPool.spPool.changeSpellType(WarcherGame.currentSpellId);

	}
	
	/// <summary>
	/// The archer's A, B and C checks form one else-if chain, so a name key triggers at most one
	/// arrow or cape change.
	/// </summary>
	public void activateItemArcher(){	

		
		string itemString = titleText;
		//A+ Arrow
		if(itemString.Equals("ItemA1_Name")){ 
			WarcherGame.currentArrowId = WarcherGame.ARROW_BIG2;
			currentUpgradeLevel_1 = 2;
		} else if(itemString.Equals("ItemA2_Name")){ 
			WarcherGame.currentArrowId = WarcherGame.ARROW_FIRE;
			currentUpgradeLevel_1 = 3;
		} else if(itemString.Equals("ItemA3_Name")){ 
			WarcherGame.currentArrowId = WarcherGame.ARROW_BIG3;
			currentUpgradeLevel_1 = 4;
		} else if(itemString.Equals("ItemA4_Name")){ //4
			WarcherGame.currentArrowId = WarcherGame.ARROW_LIGHT;
			currentUpgradeLevel_1 = 4;
			tier1Max = true;
		}
		//B+ Arrow
		else if(itemString.Equals("ItemB1_Name")){ //5
			WarcherGame.currentArrowId = WarcherGame.ARROW_LUCK3;
			currentUpgradeLevel_2 = 2;
			// Besides changing the arrow, buying B1 sets luck to 40; the yellow and green capes
			// set it to 50 and 70.
			LuckManager.Instance.setLuck(40);
		} else if(itemString.Equals("ItemB2_Name")){ 
			WarcherGame.currentArrowId = WarcherGame.ARROW_EXP;
			currentUpgradeLevel_2 = 3;
		} else if(itemString.Equals("ItemB3_Name")){ 
			WarcherGame.currentArrowId = WarcherGame.ARROW_DANCE;
			currentUpgradeLevel_2 = 4;
		} else if(itemString.Equals("ItemB4_Name")){//8 
			WarcherGame.currentArrowId = WarcherGame.ARROW_DOUBLE;
			currentUpgradeLevel_2 = 4;
			tier2Max = true;
		}
		//C+ Cape

		else if(itemString.Equals("ItemC1_Name")){ 
			ArcherCapes.archerCapes.setActiveCape(WarcherGame.CAPE_RED);
			currentUpgradeLevel_3 = 2;
			WarcherGame.currentCapeId = WarcherGame.CAPE_RED;
		} else if(itemString.Equals("ItemC2_Name")){ 
			ArcherCapes.archerCapes.setActiveCape(WarcherGame.CAPE_YELLOW);
			LuckManager.Instance.setLuck(50);
			currentUpgradeLevel_3 = 3;
			WarcherGame.currentCapeId = WarcherGame.CAPE_YELLOW;
		} else if(itemString.Equals("ItemC3_Name")){ //11	
			ArcherCapes.archerCapes.setActiveCape(WarcherGame.CAPE_GREEN);
			currentUpgradeLevel_3 = 3;
			LuckManager.Instance.setLuck(70);
			WarcherGame.currentCapeId = WarcherGame.CAPE_GREEN;
			tier3Max = true;
		} 

		//Soul Catcher
		if (itemString.Equals ("SoulCatcher_Name")) {//12
			hero.activateSoulCatcher();
		} 
		////Potion
		checkPotion (itemString);
		// Both arrow holders are refreshed after any archer purchase so they stay in step with
		// currentArrowId.
		ArrowPool.arrPool.changeArrowType(WarcherGame.currentArrowId);
		ArrowsPos.arPos.changeArrowType(WarcherGame.currentArrowId);		
	}
	
	public void checkPotionLock(){
	}

	/// <summary>
	/// "Potion_Name" restores some life and "Potion_NameB" restores full life; each one adds to its
	/// own achievement counter.
	/// </summary>
	public void checkPotion (string _currentSelected) {
		if (_currentSelected.Equals("Potion_Name")){ //13
			LifeManager.lifeMngr.increceLife();
			AchievementManager.Instance.addPropertyVal(AchievementManager.ACH_USE_POTIONS, 1);
		}  else if (_currentSelected.Equals("Potion_NameB")){ //13B
			LifeManager.lifeMngr.giveFullLife();
			AchievementManager.Instance.addPropertyVal(AchievementManager.ACH_USE_ELV_POTION, 1);
		}
	}
	
	/// <summary>
	/// Runs each time the shop opens, after turnOffSoldImages, to mark sold the tiers whose last
	/// item is owned. Slot 4 counts as sold while any soul catcher orb is active.
	/// </summary>
	public void checkMaxItems(){
		if (tier1Max) {
			turnOnSoldImages (1);
			hideCursor();
			// setStartItem, called next in ShowIngameShop, picks a new slot after this position is
			// cleared.
			currentPositionSelected = 0;
		}
		if (tier2Max) {
			turnOnSoldImages (2);
			hideCursor();
			currentPositionSelected = 0;
		}
		if (tier3Max) {
			turnOnSoldImages (3);
			hideCursor();
			currentPositionSelected = 0;
		}

		if (SoulCatcherManager.Instance.getActiveOrbs() > 0) {
			turnOnSoldImages (4);
			hideCursor();
			currentPositionSelected = 0;
		}
	}
	
	/// <summary>
	/// Moves the cursor far outside the slot layout, so no slot looks selected.
	/// </summary>
	public void hideCursor(){
		cursor.transform.localPosition = new Vector2 (-500, -500);
	}
	
	/// <summary>
	/// Uses LocalizationIngame for this text, not the LanguageManager used by setText.
	/// </summary>
	public void showNotEnoughMoney(){
		if (currentPositionSelected == 0) {
			return;
		}
		Text textDescription = description.GetComponent<Text>();
		textDescription.text = LocalizationIngame.Instance.getValue("Shop.NoMoney");
		textDescription.color = Color.red;
	}

	public void tapSelectedItem(int _currentSelected){
		SoundEffects.Instance.PlayTtemSelect();
		setSelectedItem(_currentSelected);
	}
	
	//Cursor Selected Methods---------------->>
	public void setSelectedItem(int _currentSelected){
		// Resets heroStr for slots 1 to 3; slots 4 to 6 set it back to null below because their
		// keys are shared by all classes.
		setHeroStr ();

		switch (_currentSelected) {
			case 1:
			cursor.transform.localPosition = item1.transform.localPosition;
			currentPositionSelected = 1;
			break;
			case 2:
			cursor.transform.localPosition = item2.transform.localPosition;
			currentPositionSelected = 2;
			break;
			case 3:
			cursor.transform.localPosition = item3.transform.localPosition;
			currentPositionSelected = 3;
			break;
			case 4:
			cursor.transform.localPosition = item4.transform.localPosition;
			currentPositionSelected = 4;
			heroStr = null;
			break;
			case 5:
			cursor.transform.localPosition = item5.transform.localPosition;
			currentPositionSelected = 5;
			heroStr = null;
			break;
			case 6:
			cursor.transform.localPosition = item6.transform.localPosition;
			currentPositionSelected = 6;
			heroStr = null;
			break;
		}
		// Example: slot 2 at level 3 gives entry 7, so setText shows upgrades[6].
		setText (checkUpgradeLvl(currentPositionSelected));
	}
	//<<---------- Cursor Selected Methods 
	
	public int checkUpgradeLvl(int _position){
		
		// Slots 1 to 3 map level L to entry L, 4 + L and 8 + L. Slot 4 gives 12 only at level 1.
		// Slots 5 and 6 always give 15 and 16. If no branch matches, the previous selection is
		// returned unchanged.
		switch (_position) {
		case 1: 
			if(currentUpgradeLevel_1 == 1){//first is selceced
				currentItemSelected = 1;
			}
			if(currentUpgradeLevel_1 == 2){
				currentItemSelected = 2;				
			} 
			if(currentUpgradeLevel_1 == 3){
				currentItemSelected = 3;
			} 
			if(currentUpgradeLevel_1 == 4){
				currentItemSelected = 4;
			}
			break;
		case 2: 
			if(currentUpgradeLevel_2 == 1){
				currentItemSelected = 5;
			}
			if(currentUpgradeLevel_2 == 2){
				currentItemSelected = 6;
			}	
			if(currentUpgradeLevel_2 == 3){
				currentItemSelected = 7;
			}	
			if(currentUpgradeLevel_2 == 4){
				currentItemSelected = 8;
			}	
			break;
		case 3: 
			if(currentUpgradeLevel_3 == 1){
				currentItemSelected = 9;
			}
			if(currentUpgradeLevel_3 == 2){
				currentItemSelected = 10;
			}
			if(currentUpgradeLevel_3 == 3){
				// Returning here has the same effect as the break below; both give 11.
				return currentItemSelected = 11;
			}
			break;
		case 4:
			if(currentUpgradeLevel_4 == 1){
				currentItemSelected = 12;
			}
			break;
			//pots
		case 5:
			currentItemSelected = 15;
			break;
		case 6:
			currentItemSelected = 16;
			break;
		}
		
		return currentItemSelected;
	}
	
	/// <summary>
	/// Switches music and menu state, and turns off on-screen button control while the shop is
	/// open.
	/// </summary>
	public void ShowIngameShop(){
		MusicManager.musicMngr.playShopSong();

		LevelManager.Instance.setCurrentMenu(LevelManager.SHOP_MENU);
		
		if (WarcherGame.currentControlType == WarcherGame.BUTTON_CONTROL) {
			ButtonControl.Instance.activateButtonControl(false);
		}
		
		isShopOpen = true;

		// The order matters: sold marks are cleared, the tier sprites are refreshed, max tiers are
		// marked sold again, and only then is the first unsold slot selected.
		turnOffSoldImages();
		setSprites ();
		IngameShopCanvas.enabled = true;

		checkPotionLock ();
		checkMaxItems ();
		setStartItem ();
		IngameBackSys.Instance.addMenu(IngameBackSys.SHOP);
	}

	/// <summary>
	/// Selects the lowest slot whose sold overlay is inactive; if all six are sold, the selection
	/// and text stay unchanged.
	/// </summary>
	public void setStartItem() {
		if (!soldImage1.activeInHierarchy) {
			setSelectedItem(1);
		} else if (!soldImage2.activeInHierarchy) {
			setSelectedItem(2);
		} else if (!soldImage3.activeInHierarchy) {
			setSelectedItem(3);
		} else if (!soldImage4.activeInHierarchy) {
			setSelectedItem(4);
		} else if (!soldImage5.activeInHierarchy) {
			setSelectedItem(5);
		} else if (!soldImage6.activeInHierarchy) {
			setSelectedItem(6);
		}
	}
	
	/// <summary>
	/// Undoes ShowIngameShop's menu, music and control changes and plays the seller's exit.
	/// </summary>
	public void CloseIngameShop(){
		LevelManager.Instance.setCurrentMenu(LevelManager.NO_MENU);
		MusicManager.musicMngr.stopShopSong();
		Seller.seller.playExit();
		IngameShopCanvas.enabled = false;
		
		if (WarcherGame.currentControlType == WarcherGame.BUTTON_CONTROL) {
			ButtonControl.Instance.activateButtonControl(true);
		}
		
		isShopOpen = false;
	}
	
	/// <summary>
	/// Opens the shop two seconds after this is started as a coroutine.
	/// </summary>
	private IEnumerator ShowIngameShopTimer()
	{
		yield return new WaitForSeconds(2);
		ShowIngameShop();
	}

	/// <summary>
	/// Each Upgrade element becomes one dictionary of its name, cost and description children;
	/// other children are ignored. A repeated child name in one element makes Dictionary.Add throw.
	/// </summary>
	public void getTextData(){
		XmlDocument document = new XmlDocument();
		// With no resolver, the parser fetches no external DTDs or entities referenced by the XML.
		document.XmlResolver = null;
		document.LoadXml(shopTexts.text);
		XmlNodeList upgradeNodeList = document.GetElementsByTagName("Upgrade");
		
		foreach (XmlNode node in upgradeNodeList){
			XmlNodeList childnode = node.ChildNodes;
			
			obj = new Dictionary<string, string>();
			foreach (XmlNode innode in childnode){
				if(innode.Name == "name"){
					obj.Add("name", innode.InnerText);
				}
				if(innode.Name == "cost"){
					obj.Add("cost", innode.InnerText);
				}
				if(innode.Name == "description"){
					obj.Add("description", innode.InnerText);
				}
			}
			// Calling this again would append a second copy of every entry instead of replacing
			// the list.
			upgrades.Add(obj);
			
		}
	}
}
