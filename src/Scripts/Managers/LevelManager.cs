/*
 * Holds per-level state for gameplay. At start it hides the result and end-of-level canvases, then
 * routes the back action to whichever menu is open. It also counts waves and carries the flags
 * other components read, such as level end, boss time and blocked controls. onBackPressed closes
 * the right menu only if currentMenu is kept current through setCurrentMenu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class LevelManager : MonoBehaviour {
    public static LevelManager Instance;

    /// <summary>
    /// Menu ids used by setCurrentMenu and onBackPressed. currentMenu starts at NO_MENU, so the
    /// first back press opens the pause menu.
    /// </summary>
    public const int NO_MENU = 0;
    public const int PAUSE_MENU = 1;
    public const int SETTINGS_MENU = 2;
    public const int SHOP_MENU = 3;
    public const int LEAVE_MENU = 4;

    /// <summary>
    /// Starts at 1 and rises by one on each WaveEnded call. After two ended waves, getCurrentWave
    /// returns 3.
    /// </summary>
    int WaveCount = 1;
    public Canvas resultScr;
    public Canvas gameOverText;
    public Canvas gameOverButtons;
    public Canvas bossEndTx;
    public Text bossEndLabel;

    public bool isLevelEnd;
    public bool isDialogOn;
    public bool isSaghotDefeated;
    public bool isGameCompleted;
    bool isBossTime;
    public bool isBossDefeated;
    public bool isControlBlocked;
    public static int CurrentWave;
    int currentMenu;
    private GameObject ingameShop;

    public PauseBtn btnPause;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Caps rendering at 60 frames per second for the level.
        Application.targetFrameRate = 60;
        AchievementManager.Instance.initAchievements();
        // Looked up by tag only once, here. Back presses in SHOP_MENU need this object to carry an
        // IngameShop component.
        ingameShop = GameObject.FindWithTag("IngameShop");
        DataManager.Instance.setTutorialSSViewedOff();
        isLevelEnd = false;
        resultScr.enabled = false;
        gameOverText.enabled = false;
        gameOverButtons.enabled = false;
        bossEndTx.enabled = false;
        ScreenFade.screenFade.playFadeOut();
        // Only a stored value of 0 is raised to 1. Any other value is left as it is.
        if (DataManager.Instance.getData(DataManager.SHOW_PROMO_TIMES) == 0) {
            DataManager.Instance.setData(DataManager.SHOW_PROMO_TIMES, 1);
        }
    }

    void Update()
    {
    }

    public void onBackPressed()
    {
        // An id that matches no case, such as a value set outside these constants, makes the back
        // press do nothing.
        switch (currentMenu)
        {
            case NO_MENU:
                PauseManager.pauseMngr.showPauseMnu();
                break;
            case PAUSE_MENU:
                PauseManager.pauseMngr.ClosePauseMenu();
                break;
            case SETTINGS_MENU:
                PauseManager.pauseMngr.CloseSettings();
                break;
            case LEAVE_MENU:
                PauseManager.pauseMngr.hideLeavePopup();
                break;
            case SHOP_MENU:
                ingameShop.GetComponent<IngameShop>().CloseIngameShop();
                break;
        }
    }

    public void setCurrentMenu(int _menu)
    {
        currentMenu = _menu;
    }

    public void ShowResultScreen()
    {
    }

    public void showDropChest()
    {
        StartCoroutine("showTowerProtText");
    }
    public IEnumerator showTowerProtText()
    {
        // Waits 1.7 seconds before showing the protected text and playing the fanfare.
        yield return new WaitForSeconds(1.7f);
        bossEndTx.enabled = true;
        bossEndLabel.text = LocalizationIngame.Instance.getEndText("Protected");
        SoundEffects.Instance.playFanfareSound();
    }
    public void showTowerDefendedTx()
    {
        isLevelEnd = true;
        PauseManager.pauseMngr.levelEnd();
    }
    public void hideTowerDefTx()
    {
        PopupMessage.popupMsg.hideTowerProtected();
    }
    public void showMoreLvlComming()
    {
        bossEndTx.enabled = true;
        bossEndLabel.text = "More levels coming soon!!";
    }
    public void CloseResultScreen()
    {
        resultScr.enabled = false;
    }
    public bool BossTime()
    {
        return isBossTime;
    }
    public void setBossTime(bool _value)
    {
        isBossTime = true;
        EnemyCreator.enCrt.bossOnScene = true;
    }
    public void WaveEnded()
    {
        WaveCount++;
    }
    public int getCurrentWave()
    {
        return WaveCount;
    }
}
