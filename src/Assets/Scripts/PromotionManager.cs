/*
 * Shows a purchase promotion popup in the main menu, localizes its labels, starts the purchase and
 * grants the rewards. promoType is static and reset to -1 in Start, so showPromotion does nothing
 * until setPromoType is called after that. Showing also pushes PROMO onto MainMenuBackSys, whose
 * back handler calls exit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class PromotionManager : MonoBehaviour {

	public static PromotionManager Instance;

	[Header("Labels")]
	public  Text titleLabel;
	public  Text subtitleLabel;
	public Text arcadeLabel;
	public Text wizardLabel;
	public Text spLabel;
	public Text spLabel2;
	public Text exitLabel;
	public Text buyLabel;

	[Header("Items")]
	public Canvas canvas;
	public Text iapLabel;

	[Header("Set A")]
	public List<GameObject> setA;
	[Header("Set B")]
	public List<GameObject> setB;

	private string promotionIapId = "buyerpromo1";
	private string promotionIapId2 = "buyerpromo1";

	/// <summary>
	/// TYPE_A and TYPE_B are public instance fields compared against this static value, where -1
	/// means no promotion.
	/// </summary>
	static int promoType;
	public int TYPE_A = 0;
	public int TYPE_B = 1;

	private SmartLocalization.LanguageManager languageManager;
	private string lang;

	public int spAmount;
	public int spAmount2;

	public void setPromoType(int _type){
		promoType = _type;
	}

	// Use this for initialization
	void Awake () {
		Instance = this;
		canvas.enabled = false;
	}

	// Use this for initialization
	void Start () {
		lang = LocalizationManager.Instance.getCurrentLang();

		languageManager = SmartLocalization.LanguageManager.Instance;
		languageManager.ChangeLanguage(lang);

		setPromoType(-1);
	}

	public void showPromotion(){
		if( promoType == -1 ){
			return;
		}
		if( DataManager.Instance.getData( DataManager.DONT_SHOW_PROMO ) == 1 ){
			return;
		}
		int _showTimes = DataManager.Instance.getData( DataManager.SHOW_PROMO_TIMES );
		// Past the limit the promotion is flagged off for later calls, but this call still goes on
		// and shows it once more.
		if( _showTimes > WarcherGame.TIMES_TO_SHOW_PROMO ){
			DataManager.Instance.setData( DataManager.DONT_SHOW_PROMO, 1 );
		}
		// A stored count below 1 never shows the popup and is never raised here, so the count must
		// already be at least 1. Example: a count of 1 shows the popup and stores 2.
		if(  _showTimes < 1 ){
			return;
		}
		DataManager.Instance.setData( DataManager.SHOW_PROMO_TIMES, _showTimes + 1 );
		canvas.enabled = true;
		// The price always comes from promotionIapId, and set B is shown for every type.
		iapLabel.text = Purchaser.Instance.getLocalizedPrice (promotionIapId);
		
		activateSetA (false);
		activateSetB (true);

		MainMenuBackSys.Instance.addMenu (MainMenuBackSys.PROMO);

		localize ();
	}

	public void hidePromotion(){
		canvas.enabled = false;
	}

	public void buy(){
		if( promoType == TYPE_A ){
			Purchaser.Instance.BuyConsumable (promotionIapId2);
		}else{
			Purchaser.Instance.BuyConsumable (promotionIapId);
		}
	}

	/// <summary>
	/// The Wizard flag is set for every type. Type A adds spAmount2 soul points; any other type
	/// also sets ArcadeMode and adds spAmount. Labels and unlockables are then refreshed, and the
	/// promotion is switched off for good.
	/// </summary>
	public void unlockPromotion(){
		DataManager.Instance.setData( "Wizard", 1);

		if (promoType == TYPE_A) {
			int _sp = DataManager.Instance.getData (DataManager.SOUL_POINTS);
			DataManager.Instance.setData (DataManager.SOUL_POINTS, _sp + spAmount2);
		} else {
			DataManager.Instance.setData ( "ArcadeMode", 1);
			int _sp = DataManager.Instance.getData (DataManager.SOUL_POINTS);
			DataManager.Instance.setData (DataManager.SOUL_POINTS, _sp + spAmount);
		}
		BestScoreMainMenu.Instance.setSpLabel();
		Unlockables.Instance.fillData();
		DataManager.Instance.setData (DataManager.DONT_SHOW_PROMO, 1);
		hidePromotion();
	}

	public void exit(){
		hidePromotion();
	}

	public void localize () {

		titleLabel.text = languageManager.GetTextValue ("Promotion.Title");

		subtitleLabel.text = languageManager.GetTextValue("Promotion.Subtitle")  +
							" " + languageManager.GetTextValue ("Unlock.Button") +
							":";

		arcadeLabel.text =  "+" + languageManager.GetTextValue ("MM.Main.ArcadeBttn");
		wizardLabel.text =  "+" + languageManager.GetTextValue ("Market.Wizard.Name");
		spLabel2.text = "+ " + spAmount2 + " SP";
		spLabel.text = "+ " + spAmount + " SP";
		exitLabel.text = languageManager.GetTextValue ("Shop.BttnExit");
		buyLabel.text = languageManager.GetTextValue ("Shop.BttnBuy");
	}

	public void activateSetA(bool _activate){
		foreach (GameObject element in setA) {
			element.SetActive(_activate);
		}
	}
	public void activateSetB(bool _activate){
		foreach (GameObject element in setB) {
			element.SetActive(_activate);
		}
	}
	
}
