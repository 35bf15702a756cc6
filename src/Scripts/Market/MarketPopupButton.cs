/*
 * A shop-item button that picks one shop and one of that shop's items in the Inspector. On Start
 * it sets its label to the localized unlock text. On click it turns the pair into two integers and
 * starts the market's shop coroutine with them. There is one item enum per shop, but only the one
 * that matches shopSelected is ever read.
 */
using UnityEngine;
using UnityEngine.UI;

using SmartLocalization;

public class MarketPopupButton : MonoBehaviour {

	public Text bttnLabel;

	/// <summary>
	/// callMarketPopup reads only the element field that matches shopSelected; the other element
	/// fields keep their values and are ignored.
	/// </summary>
	[Header("Select a Shop to open")]
	public ShopsEn shopSelected;

	[Header("Item selected when shop is open")]
	public ShopOutfitsElements shopOutfitElements;

	[Header("Item selected when shop is open")]
	public ShopHeroesElements shopHeroeElements;

	[Header("Item selected when shop is open")]
	public ShopStoriesElements shopStoryElements;

	[Header("Item selected when shop is open")]
	public ShopSoulPointsElements shopSoulPointElements;

	[Header("Item selected when shop is open")]
	public ShopSoulStrikesElements shopSoulStrikeElements;

	[Header("Item selected when shop is open")]
	public ShopUnitsElements shopUnitElements;

	private LanguageManager languageManager;
	private string lang;

    public enum ShopOutfitsElements {
        ArcherOutfitA = 0,
        ArcherOutfitB,
        ArcherOutfitC,
        WizardOutfitA,
        WizardOutfitB,
        WizardOutfitC,
        KnightOutfitA,
        KnightOutfitB,
        KnightOutfitC
    }

    public enum ShopHeroesElements {
        Wizard = 0,
        Knight,
        ArcadeMode,
        BossRushMode,
        SoundTest
    }

    public enum ShopStoriesElements {
        ArcherStory = 0,
        WizardStory,
        KnightStory,
        FairyStory,
        SellerStory,
        WitchStory
    }

    public enum ShopSoulPointsElements {
        SmallBag = 0,
        MiddleBag,
        BigBag
    }

    public enum ShopSoulStrikesElements {
        ArcherLanceRain = 0,
        ArcherForkRain,
        WizardAmazonSummon,
        WizardDeathSummon,
        KightAxeSlash,
        KnightKatanaSlash
    }

    public enum ShopUnitsElements {
        MercenaryA = 0,
        MercenaryB,
        MercenaryC
    }

    public enum ShopsEn {
        ShopOutfits = 0,
        ShopHeroes,
        ShopStories,
        ShopSoulPoints,
        ShopSoulStrikes,
        ShopUnits
    }

	void Start () {
		// The current language is read and applied to the LanguageManager before the label text is
		// fetched, so the label comes out in that language.
		lang = LocalizationManager.Instance.getCurrentLang();
        languageManager = LanguageManager.Instance;
		languageManager.ChangeLanguage(lang);

		bttnLabel.text = languageManager.GetTextValue("Unlock.Button");
	}

	void Update () {

	}

	public void callMarketPopup () {
        int shopItem = 0;

        // Each case casts the chosen item enum to its zero-based position; e.g. ShopStories with
        // WizardStory gives shopItem 1. A shop value with no case leaves shopItem at 0.
        switch (shopSelected) {
            case ShopsEn.ShopOutfits:
                shopItem = (int) shopOutfitElements;                
                break;
            case ShopsEn.ShopHeroes:
                shopItem = (int) shopHeroeElements;
                break;
            case ShopsEn.ShopStories:
                shopItem = (int)shopStoryElements;
                break;
            case ShopsEn.ShopSoulPoints:
                shopItem = (int)shopSoulPointElements;
                break;
            case ShopsEn.ShopSoulStrikes:
                shopItem = (int)shopSoulStrikeElements;
                break;
            case ShopsEn.ShopUnits:
                shopItem = (int)shopUnitElements;
                break;
        }   

        Utils.DebugLog ("Shop Selected: "+ (int)shopSelected + " Item Selected " + shopItem);

        // The shop index is passed one-based, so ShopOutfits (0) becomes 1 and ShopUnits (5)
        // becomes 6, while the item index stays zero-based. The coroutine runs on this button, so
        // it stops if this object is deactivated or destroyed.
        StartCoroutine(Market.Instance.callShop ((int)shopSelected + 1, shopItem));
	}

	public void localizeBttn () {

	}
}
