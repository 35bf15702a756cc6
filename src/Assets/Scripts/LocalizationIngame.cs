/*
 * Fills the in-game HUD, pause menu, settings, result screen and popup Text labels with strings
 * from the SmartLocalization LanguageManager. Awake publishes the singleton Instance and switches
 * the LanguageManager to the language that LocalizationManager reads from saved data. Start then
 * calls init, which writes every label through setLabelLang. setLangChange moves
 * WarcherGame.currentLanguage one step through a fixed seven-language cycle, saves it through
 * DataManager and rewrites the labels. The level, score and mode-prefix strings are cached for
 * other scripts to read through getters. setLabelLang also calls PauseManager.pauseMngr and
 * SettingsWarcher.Instance, so both must be set before it runs.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class LocalizationIngame : MonoBehaviour {

    /// <summary>
    /// Set in Awake with no duplicate check, so the most recently awakened copy is the one other
    /// scripts reach.
    /// </summary>
    public static LocalizationIngame Instance;

    /// <summary>
    /// Although public, it is overwritten in Awake with LanguageManager.Instance, so any inspector
    /// assignment is replaced.
    /// </summary>
    public LanguageManager languageManager;
    string lang;

	[Header("Top Bar")]
    public Text topBarTower;
    public Text topBarLife;
    public Text topBarLevel;
    public Text topBarStage;
    public Text topBarScore;
    public Text topBarCombo;
    public Text topBarBoss;

    /// <summary>
    /// Cached localized prefixes, written only by setLabelLang and read through getLevelStr,
    /// getScoreStr and getGameModeStr; they stay null until setLabelLang first runs.
    /// </summary>
    private string levelStr;
    private string scoreStr;
    /// <summary>
    /// Keeps its previous value if WarcherGame.currentMode matches none of the three modes checked
    /// in setLabelLang.
    /// </summary>
    private string gameModeStr;

    [Header("Boss Rush Timers")]
    public Text bossRushTime;
    public Text bossRushRecord;

    [Header("Tutorial")]
    public Text skipBttn;

    [Header("Result Screen")]
    public Text finalScore;
    public Text score;
    public Text goldEarned;
    public Text ssCasted;
    public Text enemiesStoped;
    public Text soulsCaught;
    public Text earned;

    [Header("Pause Menu")]
    public Text pauseTitle;
    public Text continueBttn;
    public Text retryBttn;
    public Text mainMenuBttn;
    public Text settingsBttn;


    [Header("Settings Screen")]
    public Text settingsTitle;
    public Text musicTitle;
    public Text sfxTitle;
    public Text tutoTitle;
    public Text scrBttnTitle;
    public Text scrBttnT;
    public Text langTitle;
    public Text langBttn;
    public Text backtBttn;
    public Text musicTextToggle;
    public Text sfxTextToggle;

    public Text tutoTextToggle;

    [Header("Leave Popup")]
    public Text leaveDesc;
    public Text yesBttn;
    public Text noBttn;

    [Header("Game Over Popup")]
    public Text retryBttnGO;
    public Text mmBttn;

    [Header("Coronya Dialogs")]
    public Text coronya;

    [Header("Boss Rush End")]
    public Text bossRushEnd;


	// Use this for initialization
	void Awake () {
        Instance = this;

        // getCurrentLang also writes WarcherGame.currentLanguage, which is the value setLangChange
        // later cycles from.
        lang = LocalizationManager.Instance.getCurrentLang();
        languageManager = LanguageManager.Instance;
        languageManager.ChangeLanguage(lang);

	}

    void Start () {
        init();
    }
	
    public void init() {
        
        setLabelLang();
        // The skip button is written only here and not in setLabelLang, so a later setLangChange
        // does not refresh it.
        skipBttn.text = languageManager.GetTextValue("Ingame.Tutorial.SkipBttn");

        setLabelLang();
    }

    /// <summary>
    /// Cycle order: English, Spanish, Portuguese, French, German, Chinese, traditional Chinese,
    /// then back to English. If currentLanguage matches no branch, the language is left unchanged
    /// but the labels are still rewritten.
    /// </summary>
    public void setLangChange() {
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

        setLabelLang();
    }

    public void setLabelLang() {
        
        // This runs before levelStr is refreshed below, so anything PauseManager reads from this
        // class during the call still holds the previous strings.
        PauseManager.pauseMngr.setLevelName(WarcherGame.currentLevel);
        

        topBarTower.text = languageManager.GetTextValue("Ingame.TopBar.Tower");
        topBarLife.text = languageManager.GetTextValue("Ingame.TopBar.Life");
        
        levelStr = languageManager.GetTextValue("Ingame.TopBar.Level");
        scoreStr = languageManager.GetTextValue("Ingame.TopBar.Score");

        // Only the mode prefix differs by mode: story mode uses the stage key, arcade the wave
        // key, boss rush the boss key.
        if(WarcherGame.currentMode == WarcherGame.STORY_MODE) {
            gameModeStr = languageManager.GetTextValue("Ingame.TopBar.StageNumber");
        }
        else if(WarcherGame.currentMode == WarcherGame.ARCADE_MODE) {
            gameModeStr = languageManager.GetTextValue("Ingame.TopBar.WaveNumber");
        }
        else if(WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE) {
            gameModeStr = languageManager.GetTextValue("Ingame.TopBar.BossNumber");
        }

        topBarCombo.text = languageManager.GetTextValue("Ingame.TopBar.Combo");
        topBarBoss.text = languageManager.GetTextValue("Ingame.TopBar.Boss");

        pauseTitle.text = languageManager.GetTextValue("Ingame.PauseMenu.Title");
        continueBttn.text = languageManager.GetTextValue("Ingame.PauseMenu.Continue");
        retryBttn.text = languageManager.GetTextValue("Ingame.PauseMenu.Retry");
        mainMenuBttn.text = languageManager.GetTextValue("Ingame.PauseMenu.MainMenu");
        settingsBttn.text = languageManager.GetTextValue("Ingame.PauseMenu.Settings");


        settingsTitle.text = languageManager.GetTextValue("MM.Settings.Title");
        musicTitle.text = languageManager.GetTextValue("MM.Settings.Music");
        sfxTitle.text = languageManager.GetTextValue("MM.Settings.SFX");
        tutoTitle.text = languageManager.GetTextValue("MM.Settings.Tuto");
        langTitle.text = languageManager.GetTextValue("MM.Settings.LangTitle");
        langBttn.text = languageManager.GetTextValue("MM.Settings.LangBttn");
        backtBttn.text = languageManager.GetTextValue("MM.Settings.BackBttn");
        scrBttnTitle.text = languageManager.GetTextValue("MM.Settings.ScrBttn");

        finalScore.text = languageManager.GetTextValue("ResultScreen.FinalScore");
        score.text = languageManager.GetTextValue("ResultScreen.Score");
        goldEarned.text = languageManager.GetTextValue("ResultScreen.GoldEarned");
        ssCasted.text = languageManager.GetTextValue("ResultScreen.SSCasted");
        enemiesStoped.text = languageManager.GetTextValue("ResultScreen.EnemiesStoped");
        earned.text = languageManager.GetTextValue("ResultScreen.Earned");


        // The game-over popup reuses the pause menu's Retry and MainMenu keys.
        retryBttnGO.text = languageManager.GetTextValue("Ingame.PauseMenu.Retry");
        mmBttn.text = languageManager.GetTextValue("Ingame.PauseMenu.MainMenu");

        // The boss rush timer labels are written only in boss rush mode; in other modes they keep
        // whatever text they already had.
        if(WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE) {
            bossRushTime.text = languageManager.GetTextValue("Ingame.BossRush.Time");
            bossRushRecord.text = languageManager.GetTextValue("Ingame.BossRush.Record");
        }

        // Unlike the timers above, the boss rush end text is written in every mode.
        bossRushEnd.text = languageManager.GetTextValue("Ingame.BossRush.End");

        // Refrescar el texto de los toggles
        SettingsWarcher.Instance.refreshToggleLang();
    }

    /// <summary>
    /// Returns the localized On or Off word for a toggle state; for example, true yields the value
    /// of MM.Settings.On_Bttn.
    /// </summary>
    public string ToggleButtonLang(bool _on) {
        string currentState;
        if (_on)
            currentState = languageManager.GetTextValue("MM.Settings.On_Bttn");
        else
            currentState = languageManager.GetTextValue("MM.Settings.Off_Bttn");

        return currentState;
    }

	// Update is called once per frame
	void Update () {
	    
	}

    /// <summary>
    /// Empty-bodied getters return the cached strings as they stood after the last setLabelLang
    /// call.
    /// </summary>
    public string getLevelStr()
    {
        return levelStr;
    }

    public string getScoreStr () {
        return scoreStr;
    }

    public string getGameModeStr () {
        return gameModeStr;
    }

    /// <summary>
    /// These popup texts are not set by setLabelLang, so they match the current language only after
    /// this method has been called.
    /// </summary>
    public void setLeaveText () {
        leaveDesc.text = languageManager.GetTextValue("MM.Leave.Title");
        yesBttn.text = languageManager.GetTextValue("MM.Leave.YesBttn");
        noBttn.text = languageManager.GetTextValue("MM.Leave.NoBttn");
    }

    /// <summary>
    /// The comparison is case-sensitive: "Hero" gives the hero-defeated text, "Tower" the
    /// tower-destroyed text, and any other value, including null, gives the tower-protected text.
    /// </summary>
    public string getEndText (string _type) {
        if(_type == "Hero") {
            return languageManager.GetTextValue("Ingame.HeroDefeated");
        }
        else if(_type == "Tower") {
            return languageManager.GetTextValue("Ingame.TowerDestroyed");
        }
        else {
            return languageManager.GetTextValue("Ingame.TowerProtected");
        }
    }

    /// <summary>
    /// Passes any key straight to the LanguageManager; it needs Awake to have run first, because
    /// languageManager is assigned there.
    /// </summary>
    public string getValue (string _key) {
        return languageManager.GetTextValue(_key);
    }
}
