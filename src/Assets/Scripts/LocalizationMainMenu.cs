/*
 * Localizes the main menu through the SmartLocalization LanguageManager: buttons, the vault panel,
 * settings, the leave and Google Play login popups, sound test exit and loading text. Awake only
 * publishes Instance. Start resolves the saved language through LocalizationManager, switches the
 * LanguageManager to it and fills every label with setLanguage. settingsLangChange steps the
 * language through the same seven-language cycle used in game, saves the choice through
 * DataManager and refills the labels. Other scripts can fetch any key through getLocalizedText
 * once Start has run.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class LocalizationMainMenu : MonoBehaviour {
    
    /// <summary>
    /// Set in Awake, before Start has loaded the language, so callers in the same frame can reach
    /// the object before its labels are filled.
    /// </summary>
    public static LocalizationMainMenu Instance;

    public Text subTitlePanel;
    public Text subTitleVaultPanel;

    [Header("Start Buttons")]
    public Text startBttn;
    public Text marketBttn;
    public Text vaultBttn;

    [Header("Game Mode Buttons")]
    public Text storyBttn;
    public Text arcadeBttn;
    public Text bossBttn;

    [Header("Buttons Vault")]
    public Text achievementBttn;
    public Text leaderboardsBttn;
    public Text soundTestBttn;
    public Text storiesBttn;
    public Text creditsBttn;
    public Text moreGamesBttn;


    [Header("Settings Screen")]
    public Text settingsTitle;
    public Text musicTitle;
    public Text sfxTitle;
    public Text tutoTitle;
    public Text langTitle;
    public Text langBttn;
    public Text backtBttn;
    public Text musicTextToggle;
    public Text sfxTextToggle;
    public Text tutoTextToggle;
    public Text scrBttnTitle;



    [Header("Leave Popup")]
    public Text leaveDesc;
    public Text yesBttn;
    public Text noBttn;

    [Header("Leave Popup")]
    public Text sndTestSFX;
    public Text sndTestExit;

    [Header("Google Login Popup")]
    public Text googlePlayLogin;
    public Text googlePlayLoginYes;
    public Text googlePlayLoginNo;

    [Space(20)]
    public Text scoreLabel;

    public Text loadingTx;

	/// <summary>
	/// Stays null until Start, so every method that reads it needs Start to have run.
	/// </summary>
	LanguageManager languageManager;
	string lang;

	// Use this for initialization
	void Awake () {
        Instance = this;
    }
	

    void Start () {
        // Besides returning a culture code, getCurrentLang syncs WarcherGame.currentLanguage with
        // the saved value, which settingsLangChange depends on.
        lang = LocalizationManager.Instance.getCurrentLang();
        languageManager = LanguageManager.Instance;
        languageManager.ChangeLanguage(lang);

        setLanguage();
    }

    /// <summary>
    /// Throws a NullReferenceException if called before Start has assigned languageManager.
    /// </summary>
    public string getLocalizedText(string _identifier) {
        return languageManager.GetTextValue(_identifier);    
    }

    /// <summary>
    /// Removes the OnChangeLanguage handler from the event. HasInstance is checked so that
    /// LanguageManager.Instance is only touched while a manager exists.
    /// </summary>
    void OnDestroy() {
        if (LanguageManager.HasInstance) {
            LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
        }
    }

    //Responds to the change language event from LanguageManager
    void OnChangeLanguage(LanguageManager thisLanguageManager) {
    }

    /// <summary>
    /// Advances English, Spanish, Portuguese, French, German, Chinese, traditional Chinese, then
    /// back to English. The new value is stored in WarcherGame.currentLanguage and saved through
    /// DataManager. An unmatched currentLanguage changes nothing, but the labels are still
    /// rewritten.
    /// </summary>
    public void settingsLangChange() {
        if(WarcherGame.currentLanguage == WarcherGame.ENGLISH) {
            languageManager.ChangeLanguage(LocalizationManager.spanish);
            WarcherGame.currentLanguage = WarcherGame.SPANISH;
            DataManager.Instance.setLanguage(WarcherGame.SPANISH);
        }
        else if(WarcherGame.currentLanguage == WarcherGame.SPANISH) {
            WarcherGame.currentLanguage = WarcherGame.PORTUGUESE;
            DataManager.Instance.setLanguage(WarcherGame.PORTUGUESE);
            languageManager.ChangeLanguage(LocalizationManager.portuguese);
        }
        else if( WarcherGame.currentLanguage == WarcherGame.PORTUGUESE) {
            WarcherGame.currentLanguage = WarcherGame.FRENCH;
            DataManager.Instance.setLanguage(WarcherGame.FRENCH);
            languageManager.ChangeLanguage(LocalizationManager.french); 
        }
        else if(WarcherGame.currentLanguage == WarcherGame.FRENCH) {
            WarcherGame.currentLanguage = WarcherGame.GERMAN;
            DataManager.Instance.setLanguage(WarcherGame.GERMAN);
            languageManager.ChangeLanguage(LocalizationManager.german);
        }
        else if(WarcherGame.currentLanguage == WarcherGame.GERMAN) {
            WarcherGame.currentLanguage = WarcherGame.CHINESE;
            DataManager.Instance.setLanguage(WarcherGame.CHINESE);
            languageManager.ChangeLanguage(LocalizationManager.chinese);
        }
        else if(WarcherGame.currentLanguage == WarcherGame.CHINESE) {
            WarcherGame.currentLanguage = WarcherGame.CHINESE_TR;
            DataManager.Instance.setLanguage(WarcherGame.CHINESE_TR);
            languageManager.ChangeLanguage(LocalizationManager.chineseTr);
        }
        else if(WarcherGame.currentLanguage == WarcherGame.CHINESE_TR) {
            WarcherGame.currentLanguage = WarcherGame.ENGLISH;
            DataManager.Instance.setLanguage(WarcherGame.ENGLISH);
            languageManager.ChangeLanguage(LocalizationManager.english);
        }

        setLanguage();
        SettingsWarcher.Instance.refreshToggleLang();
    }

    /// <summary>
    /// Rewrites only the panel selected by _mode: TitleLang.GameMode updates the game-mode subtitle
    /// and TitleLang.Vault the vault subtitle; any other value does nothing.
    /// </summary>
    public void setSubTitleLang (int _mode) {
        if(_mode == TitleLang.GameMode) { // GameMode
            subTitlePanel.text = languageManager.GetTextValue("MM.Main.SubTitleGameMode");
        }
        else if (_mode == TitleLang.Vault) { // Sub Title Vault
            subTitleVaultPanel.text = languageManager.GetTextValue("MM.Main.SubTitleVault");
        }
    }

    /// <summary>
    /// Rewrites every localized label from the current LanguageManager language. scoreLabel,
    /// sndTestSFX and the toggle Text fields are not written here; the method ends by calling
    /// SettingsWarcher.Instance.refreshToggleLang.
    /// </summary>
    public void setLanguage() {

        startBttn.text = languageManager.GetTextValue("MM.Main.StartBttn");
        marketBttn.text = languageManager.GetTextValue("MM.Main.MarketBttn");
        vaultBttn.text = languageManager.GetTextValue("MM.Main.VaultBttn");

        storyBttn.text = languageManager.GetTextValue("MM.Main.StoryBttn");
        arcadeBttn.text = languageManager.GetTextValue("MM.Main.ArcadeBttn");
        bossBttn.text = languageManager.GetTextValue("MM.Main.BossBttn");

        soundTestBttn.text = languageManager.GetTextValue("MM.Main.SoundTBttn");
        achievementBttn.text = languageManager.GetTextValue("MM.Main.AchievementsBttn");
        leaderboardsBttn.text = languageManager.GetTextValue("MM.Main.LeadBttn");
        storiesBttn.text = languageManager.GetTextValue("MM.Main.StoriesBttn");
        creditsBttn.text = languageManager.GetTextValue("MM.Main.Credits");
        moreGamesBttn.text = languageManager.GetTextValue("MM.Main.MoreGames");

        settingsTitle.text = languageManager.GetTextValue("MM.Settings.Title");
        musicTitle.text = languageManager.GetTextValue("MM.Settings.Music");
        sfxTitle.text = languageManager.GetTextValue("MM.Settings.SFX");
        tutoTitle.text = languageManager.GetTextValue("MM.Settings.Tuto");
        langTitle.text = languageManager.GetTextValue("MM.Settings.LangTitle");
        langBttn.text = languageManager.GetTextValue("MM.Settings.LangBttn");
        backtBttn.text = languageManager.GetTextValue("MM.Settings.BackBttn");
        scrBttnTitle.text = languageManager.GetTextValue("MM.Settings.ScrBttn");

        leaveDesc.text = languageManager.GetTextValue("MM.Leave.Title");
        yesBttn.text = languageManager.GetTextValue("MM.Leave.YesBttn");
        noBttn.text = languageManager.GetTextValue("MM.Leave.NoBttn");


        subTitlePanel.text = languageManager.GetTextValue("MM.Main.SubTitleGameMode");
        subTitleVaultPanel.text = languageManager.GetTextValue("MM.Main.SubTitleVault");

        loadingTx.text = languageManager.GetTextValue("GUI.Loading");

        // The sound test exit button reuses the shop's exit key.
        sndTestExit.text = languageManager.GetTextValue("Shop.BttnExit");

        googlePlayLogin.text = languageManager.GetTextValue("Social.LoginToGoogle");
        // The login popup reuses the leave popup's Yes and No keys, so both popups always show the
        // same words.
        googlePlayLoginYes.text = languageManager.GetTextValue("MM.Leave.YesBttn");
        googlePlayLoginNo.text = languageManager.GetTextValue("MM.Leave.NoBttn");

        SettingsWarcher.Instance.refreshToggleLang();
    }
}
