/*
 * Localizes the character selection screen: title, play, outfit and change buttons, the outfit
 * popup, stat labels, loading text and a game-mode caption. Start calls init, which re-reads the
 * saved language from LocalizationManager and applies it before writing the shared labels, and
 * then calls setStatsText. The three per-hero methods each call init again before filling that
 * hero's name and description, so choosing a hero also refreshes every shared label. Awake only
 * publishes Instance.
 */
using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;

public class LocalizationSelect : MonoBehaviour {

	public static LocalizationSelect Instance;

	[Header("Texts")]
	public Text charSelTitle;
	public Text charName;
	public Text charDesc;
	public Text playBttn;
	public Text playBttnText;
	public Text outfitBttnText;
    public Text changeBttnText;
    public Text loadingLabel;

    [Header("Stats Texts")]
    public Text rangeLabel;
    public Text agilityLabel;
    public Text lifeLabel;

     [Header("Stats Texts")]
    public Text changeBttnTextIn;
    public Text exitBttnText;
    public Text popupTitleText;

    [Header("Game Mode")]
    public Text gameModeLabel;

	/// <summary>
	/// Null until init runs, so setTitleLanguage, setStatsText and setGameModeText need init to
	/// have run first.
	/// </summary>
	LanguageManager languageManager;
	string lang;

	void Awake () {
		Instance = this;
	}
	
	// Use this for initialization
	void Start () {
        init();
        setStatsText();
	}

    public void init() {
        // getCurrentLang also syncs WarcherGame.currentLanguage with the saved value.
        lang = LocalizationManager.Instance.getCurrentLang();
        languageManager = LanguageManager.Instance;
        languageManager.ChangeLanguage(lang);

        setTitleLanguage();
        playBttnText.text = languageManager.GetTextValue("CharacterSel.PlayBttn");
        outfitBttnText.text = languageManager.GetTextValue("CharacterSel.OutfitBttn");
        changeBttnText.text = languageManager.GetTextValue("CharacterSel.ChangeBttn");
        loadingLabel.text = languageManager.GetTextValue("GUI.Loading");

        popupTitleText.text = languageManager.GetTextValue("CharacterSel.SelOutfitTitle");
        changeBttnTextIn.text = languageManager.GetTextValue("CharacterSel.ChangeBttn");
        exitBttnText.text = languageManager.GetTextValue("Shop.BttnExit");

        // Must come after languageManager is assigned above, because it reads localized strings.
        setGameModeText();
    }

    /// <summary>
    /// Removes OnChangeLanguage from the LanguageManager event, touching Instance only when
    /// HasInstance reports a manager.
    /// </summary>
    void OnDestroy() {
        if (LanguageManager.HasInstance) {
            LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
        }
    }

    //Responds to the change language event from LanguageManager
    void OnChangeLanguage(LanguageManager thisLanguageManager) {
    }

    public void setLangChange() {
    }

    // Depende la opcion setear el titulo
    public void setTitleLanguage () {
        charSelTitle.text = languageManager.GetTextValue("CharacterSel.Title");
    }

    // -------------------------------- ARCHER -----------------------------
    
    // Set language to Archer
    public void setLanguageArcher () {
        // init is called first because it is where languageManager is assigned; without it, the
        // lookups below would fail on the first selection.
        init();
        charName.text = languageManager.GetTextValue("CharacterSel.ArcherName");
        charDesc.text = languageManager.GetTextValue("CharacterSel.ArcherDesc");
    }

    // -------------------------------- WIZARD ------------------------------

    public void setLanguageWizard () {
        init();
        charName.text = languageManager.GetTextValue("CharacterSel.WizardName");
        charDesc.text = languageManager.GetTextValue("CharacterSel.WizardDesc");
    }

    // -------------------------------- KNIGHT ------------------------------

    public void setLanguageKnight () {
        init();
        charName.text = languageManager.GetTextValue("CharacterSel.KnightName");
        charDesc.text = languageManager.GetTextValue("CharacterSel.KnightDesc");
    }

    // Poner los textos de stats
    public void setStatsText () {
        // Called only from Start, so these stat labels are not refreshed when init runs again.
        rangeLabel.text = languageManager.GetTextValue("CharacterSel.Range");
        agilityLabel.text = languageManager.GetTextValue("CharacterSel.Agility");
        lifeLabel.text = languageManager.GetTextValue("CharacterSel.Life");
    }

 
    /// <summary>
    /// Builds "&lt;game mode subtitle&gt;: &lt;mode button text&gt;"; in story mode, for example,
    /// this is the SubTitleGameMode value, a colon and space, then the StoryBttn value. An unknown
    /// mode leaves the label unchanged.
    /// </summary>
    public void setGameModeText() {
        string modeMenu = languageManager.GetTextValue("MM.Main.SubTitleGameMode");

        if(WarcherGame.currentMode == WarcherGame.STORY_MODE) {
            gameModeLabel.text = modeMenu + ": " + languageManager.GetTextValue("MM.Main.StoryBttn");
        }
        else if(WarcherGame.currentMode == WarcherGame.ARCADE_MODE) {
            gameModeLabel.text = modeMenu + ": " + languageManager.GetTextValue("MM.Main.ArcadeBttn");
        }
        else if(WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE) {
            gameModeLabel.text = modeMenu + ": " + languageManager.GetTextValue("MM.Main.BossBttn");
        }
    }


}
