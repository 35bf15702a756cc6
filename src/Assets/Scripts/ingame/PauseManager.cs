/*
 * Runs the in-game pause, game-over, result-screen and leave-popup flow, and resets or advances
 * the run-wide static state that many other managers read. Each frame Update applies a pending
 * delayed pause toggle, maps the static isGamePaused flag to the pause menu and Time.timeScale,
 * and sets IsGameOver from LifeManager.life and ResistManager.res. The first game-over frame,
 * latched by canShowGameOver, stops music, shows the game-over text and schedules either a revive
 * ad popup or the result screen. The result screen reveals one stat every half second through
 * showScores, then leads by timer, or early through skipResultScreen, to credits, the next level
 * or the game-over buttons. resetLevel restores the full run state before a scene load, while
 * prepareNextLevel clears only part of it and moves to the next level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PauseManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the latest awoken instance; showLevelName and other scripts reach this
    /// manager through it.
    /// </summary>
    public static PauseManager pauseMngr;
    private Hero hero;

    public Canvas pauseMenu;
    public Canvas gameOverText;
    public Canvas SettingsCanvas;
    public Canvas LevelName;
    public Text levelNameTx;
    public Canvas resultScr;
    public Canvas gameOverButtons;
    public Canvas leavePopupCanvas;
    public Text scoreLabel1;
    public Text scoreLabel2;
    public Text scoreLabel3;
    public Text scoreLabel4;
    public Text scoreLabel5;
    public Text scoreLabel6;
    public Text scoreLabel7;
    public Image soulEarnedImage;
    public Text gameOverTitle;
    public Text gameOverDesc;
    public AudioSource music;
    /// <summary>
    /// Which stat showScores reveals next; it starts at 1, goes up by one on every call and is not
    /// reset in this class.
    /// </summary>
    private int scoreLabel = 1;
    /// <summary>
    /// Seconds between showPauseMnu and the actual pause toggle; Start replaces the Inspector value
    /// with 0.1.
    /// </summary>
    public float delayTime = 0.2f;
    public Sprite spriteHowToSS;

    /// <summary>
    /// Compared against leaveOption in leavePopup; any other stored value closes the popup without
    /// retrying or leaving.
    /// </summary>
    private int RETRY_OPTION = 1;
    private int MAIN_MENU_OPTION = 2;

    /// <summary>
    /// These flags are static, so they keep their values across SceneManager.LoadScene; the next
    /// scene reads them as left here.
    /// </summary>
    public static bool isLevelRetry = false;
    public static bool isGamePaused = false;
    public static bool IsGameOver = false;
    public static bool isGamePausedByLvlUp = false;
    /// <summary>
    /// Written only by calculateSoulPoints and read by calculateFinalScore, so that method must run
    /// first or the final score uses the previous value (0 at start).
    /// </summary>
    private float soulPointsValue;
    public static bool canShowGameOver = true;

    public static bool isRetry = false;

    /// <summary>
    /// Delay state for showPauseMnu: startDelay arms it, startDelayTime is the frame time when
    /// armed, and acumTime collects frame times until the toggle fires.
    /// </summary>
    private bool startDelay;
    private float startDelayTime;
    private float acumTime;
    
    private int leaveOption;
    public Text leaveText;

    public PauseBtn btnPause;

    /// <summary>
    /// Becomes true only when showScores has revealed the last stat; skipResultScreen ignores calls
    /// before then.
    /// </summary>
    public bool canSkipResultScr = false; 

    void Awake()
    {
        pauseMngr = this;
    }

    // Use this for initialization
    void Start()
    {
        // Requires an object tagged Hero in the scene; resetLevel and prepareNextLevel later call
        // setDead on this reference.
        GameObject hero_go = GameObject.FindWithTag("Hero");
        hero = hero_go.GetComponent<Hero>();
        // All overlays start hidden except the level-name banner, which showLevelName then fills
        // and animates.
        pauseMenu.enabled = false;
        gameOverText.enabled = false;
        SettingsCanvas.enabled = false;
        LevelName.enabled = true;
        leavePopupCanvas.enabled = false;
        delayTime = 0.1f;

        showLevelName();
        canSkipResultScr = false;
    }

    // Update is called once per frame
    void Update()
    {
        if ( startDelay )
        {
            // Example: armed on a 0.016 s frame with delayTime 0.1, the toggle fires once acumTime
            // passes 0.116, about eight frames at 60 fps.
            acumTime = acumTime + Time.deltaTime;
            if ( (acumTime - startDelayTime) > delayTime)
            {
                startDelay = false;
                acumTime = 0;
                // TogglePauseGame runs while timeScale is still 1, so the delay runs on
                // unscaled-by-pause time; the block below then applies the pause.
                TogglePauseGame();
            }
        }
        
        // Runs every frame, so any code that sets isGamePaused directly, such as SkipTutoImage,
        // changes the menu and timeScale on the next frame.
        if ( isGamePaused )
        {
            pauseMenu.enabled = true;            
            Time.timeScale = 0;            
        }
        else
        {
            pauseMenu.enabled = false;            
            Time.timeScale = 1;
        }

        // Game over is recomputed every frame from the two static counters: hero life or tower
        // resistance at zero or below.
        if ((LifeManager.life <= 0) || (ResistManager.res <= 0))
        {
            IsGameOver = true;
        }
        else
        {
            IsGameOver = false;
        }

        // canShowGameOver latches this block to a single run; resetLevel and prepareNextLevel set
        // it back to true.
        if ( IsGameOver && canShowGameOver )
        {

            // Music is touched only when the stored music state equals 1.
            if (DataManager.Instance.getMusicState() == 1)
            {
                MusicManager.musicMngr.currentLevelMusic.Stop();
                MusicManager.musicMngr.currentLevelMusic.mute = true;
                MusicManager.musicMngr.bossLevelMusic.mute = true;
            }
            
            SoundEffects.Instance.PlayGameOver();
            checkGameOverText();

            
            // Story mode with the hero dead and the revive ad unused opens the ad popup; every
            // other case, including a destroyed tower in story mode, gets the result screen after
            // 4.1 s.
            if ( WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE )
            {
                StartCoroutine(showResultScreen(4.1f));
            }
            else if (WarcherGame.currentMode == WarcherGame.STORY_MODE)
            {
                if (LifeManager.life <= 0)
                {
                    if (!WarcherGame.reviveAdvertisementUsed)
                    {
                        AdvertisementManager.Instance.isAdOptionActive = true;
                        StartCoroutine(showAdPopup(4.1f));                       
                    }
                    else
                    {
                        StartCoroutine(showResultScreen(4.1f));                        
                    }
                }
                else
                {
                    StartCoroutine(showResultScreen(4.1f));                    
                }
            }
            else
            {
                StartCoroutine(showResultScreen(4.1f));
            }

            canShowGameOver = false;
        }
    }

    /// <summary>
    /// Unity calls this with true when the application is paused; the pause menu opens only if the
    /// pause button is enabled, and is registered with the back-button system.
    /// </summary>
    private void OnApplicationPause(bool _bool)
    {
        if (_bool)
        {
            if (btnPause.btnEnabled)
            {
                showPauseMnu();
                IngameBackSys.Instance.addMenu(IngameBackSys.PAUSE);
            }            
        }
    }

    /// <summary>
    /// The title stays hidden while a revive is still possible. The hero is checked before the
    /// tower, so the hero text wins if both counters hit zero, and only a hero death requests a
    /// rewarded video.
    /// </summary>
    public void checkGameOverText()
    {
        if (!WarcherGame.reviveAdvertisementUsed)
        {
            gameOverTitle.enabled = false;
        }
        else
        {
            gameOverTitle.enabled = true;
        }

        gameOverText.enabled = true;

        if (LifeManager.life <= 0)
        {
            gameOverDesc.text = LocalizationIngame.Instance.getEndText("Hero");
            
            if (!WarcherGame.reviveAdvertisementUsed)
            {
                AdvertisementManager.Instance.requestRewardedVid();
                AdvertisementManager.Instance.stopRequestingVideo = false;
            }            
        }
        else if (ResistManager.res <= 0)
        {
            gameOverDesc.text = LocalizationIngame.Instance.getEndText("Tower");
        }
    }

    /// <summary>
    /// A level value outside LEVEL_1 to LEVEL_8 leaves levelNameTx unchanged.
    /// </summary>
    public void setLevelName(int _level)
    {
        switch (_level)
        {
            case WarcherGame.LEVEL_1:
                levelNameTx.text = LocalizationIngame.Instance.getValue("LevelName.Baiart");
                break;
            case WarcherGame.LEVEL_2:
                levelNameTx.text = LocalizationIngame.Instance.getValue("LevelName.Maroke");
                break;
            case WarcherGame.LEVEL_3:
                levelNameTx.text = LocalizationIngame.Instance.getValue("LevelName.Ghlem");
                break;
            case WarcherGame.LEVEL_4:
                levelNameTx.text = LocalizationIngame.Instance.getValue("LevelName.Storne");
                break;
            case WarcherGame.LEVEL_5:
                levelNameTx.text = LocalizationIngame.Instance.getValue("LevelName.Talany");
                break;
            case WarcherGame.LEVEL_6:
                levelNameTx.text = LocalizationIngame.Instance.getValue("LevelName.Eletell");
                break;
            case WarcherGame.LEVEL_7:
                levelNameTx.text = LocalizationIngame.Instance.getValue("LevelName.Nebum");
                break;
            case WarcherGame.LEVEL_8:
                levelNameTx.text = LocalizationIngame.Instance.getValue("LevelName.Deadrock");
                break;
        }
    }

    public void showLevelName()
    {
        LevelName.enabled = true;
        levelNameTx.GetComponent<Animator>().enabled = true;
        pauseMngr.setLevelName(WarcherGame.currentLevel);
    }

    public void fillTowerLife()
    {
    }

    public void fillHeroLife()
    {

    }

    //BUTTON FUNCTION
    public void ClosePauseMenu()
    {        
        IngameMenuManager.Instance.activateEventSystem(false);

        pauseMenu.enabled = false;
        LevelManager.Instance.setCurrentMenu(LevelManager.NO_MENU);

        TogglePauseGame();

        if (DataManager.Instance.getMusicState() == 1)
        {
            if (LevelManager.Instance.BossTime())
            {
                MusicManager.musicMngr.bossLevelMusic.volume = 1;
            }
            else
            {
                MusicManager.musicMngr.currentLevelMusic.volume = 1;
            }
        }
    }

    //Pause menu on scene button function
    public void showPauseMnu()
    {
        IngameMenuManager.Instance.activateEventSystem(true);

        if (DataManager.Instance.getMusicState() == 1)
        {
            if (LevelManager.Instance.BossTime())
            {
                MusicManager.musicMngr.bossLevelMusic.volume = 0.15f;
            }
            else
            {
                MusicManager.musicMngr.currentLevelMusic.volume = 0.15f;
            }
        }

        LevelManager.Instance.setCurrentMenu(LevelManager.PAUSE_MENU);
        startDelayTime = Time.deltaTime;
        startDelay = true;
    }

    /// <summary>
    /// Flips rather than sets, so calls must be paired; two toggles in a row leave the state
    /// unchanged.
    /// </summary>
    public void TogglePauseGame()
    {
        isGamePaused = !isGamePaused;
    }

    //BUTTONS FUNCTIONS
    public void showLeavePopup(int _option)
    {
        leaveOption = _option;
        leavePopupCanvas.enabled = true;
        LocalizationIngame.Instance.setLeaveText();
        
        LevelManager.Instance.setCurrentMenu(LevelManager.LEAVE_MENU);
    }

    public void hideLeavePopup()
    {
        leavePopupCanvas.enabled = false;
        LevelManager.Instance.setCurrentMenu(LevelManager.PAUSE_MENU);
    }

    //BUTTONS FUNCTIONS
    public void leavePopup()
    {
        // hideLeavePopup sets PAUSE_MENU, which the next line replaces with NO_MENU before any
        // retry or exit.
        hideLeavePopup();

        LevelManager.Instance.setCurrentMenu(LevelManager.NO_MENU);

        if ( leaveOption == RETRY_OPTION )
        {
            LevelManager.Instance.setCurrentMenu(LevelManager.NO_MENU);
            RetryLevel();
        }
        else if(leaveOption == MAIN_MENU_OPTION)
        {
            LevelManager.Instance.setCurrentMenu(LevelManager.NO_MENU);
            ExitToMainMenu();
        }
    }

    //Normal Retry Button
    public void RetryLevel()
    {
        isLevelRetry = true;

        resetLevel();

        // Arcade mode also clears EnemyCreator's arcade state before the scene changes.
        if (WarcherGame.currentMode == WarcherGame.ARCADE_MODE)
        {
            EnemyCreator.enCrt.resetArcade();
        }

        SceneManager.LoadScene(GameScenes.INGAME_S);
    }

    public void ExitToMainMenu()
    {
        isLevelRetry = false;

        resetLevel();

        if (WarcherGame.currentMode == WarcherGame.ARCADE_MODE)
        {
            EnemyCreator.enCrt.resetArcade();
        }

        SceneManager.LoadScene(GameScenes.MAIN_MENU_S);
    }

    /// <summary>
    /// Restores every run-wide static to its starting value: level, score, gold, XP, hero life at
    /// LIFE_MAX, tower resistance at 15, equipment ids, shop tiers, kill counters, boss flags and
    /// the revive-ad flag. It also clears canShowGameOver's latch.
    /// </summary>
    public void resetLevel()
    {
        WarcherGame.currentLevel = WarcherGame.LEVEL_1;

        isGamePaused = false;
        IsGameOver = false;

        ScoreManager.Score = 0;
        LvLManager.currentLvL = 1;
        LvLManager.currentXP = 0;
        GoldManager.Gold = 0;
        GoldManager.goldEarnedTotal = 0;

        LifeManager.life = LifeManager.LIFE_MAX;

        // 15 matches the full resistance that ResistManager fills and caps at.
        ResistManager.res = 15;
        SoulStrike.soulStrk.resetCount();

        LevelManager.Instance.isControlBlocked = false;
        LevelManager.Instance.setBossTime(false);
        SoulCatcherManager.Instance.resetCount();

        ComboManager.Instance.resetCombo();
        EnemyCreator.SpawnEnemies = false;

        pauseMenu.enabled = false;
        gameOverText.enabled = false;

        DataManager.Instance.setTutorialSSViewedOff();

        hero.setDead(false);
        canShowGameOver = true;

        WarcherGame.currentCapeId = 0;
        WarcherGame.currentMiniSummonId = 0;
        WarcherGame.currentShieldId = 0;

        WarcherGame.ARCHER_SS_LEVEL = 0;
        WarcherGame.WIZARD_SS_LEVEL = 0;
        WarcherGame.KNIGHT_SS_LEVEL = 0;

        WarcherGame.currentArrowId = WarcherGame.ARROW_DEFA;
        WarcherGame.currentSpellId = WarcherGame.SPELL_DEFA;
        WarcherGame.currentWeaponId = WarcherGame.WEAPON_DEFA;

        SoulStrike.haveSoulStrike = false;

        IngameShop.tier1Max = false;
        IngameShop.tier2Max = false;
        IngameShop.tier3Max = false;
        IngameShop.tier4Max = false;

        IngameShop.currentUpgradeLevel_1 = 1;
        IngameShop.currentUpgradeLevel_2 = 1;
        IngameShop.currentUpgradeLevel_3 = 1;
        IngameShop.currentUpgradeLevel_4 = 1;

        Seller.seller.resetLevelToShow();
        WarcherGame.initLevel = WarcherGame.LEVEL_1;

        EnemyCreator.EnemiesKilled = 0;
        EnemyCreator.EnemiesEscaped = 0;
        EnemyCreator.EnemiesCreated = 0;
        EnemyCreator.EnemiesDestroyed = 0;

        SoulCatcherManager.Instance.setActiveOrbs(0);

        LevelManager.Instance.isSaghotDefeated = false;
        LevelManager.Instance.isGameCompleted = false;

        WarcherGame.currentBoss = 0;

        AchievementManager.Instance.resetValues();

        WarcherGame.reviveAdvertisementUsed = false;
        LevelManager.Instance.isBossDefeated = false;
        WarcherGame.currentMercenary = 0;

        SoulStrike.ssTutoUsed = false;
    }

    /// <summary>
    /// Unlike resetLevel, this keeps score, gold, character level, hero life, tower resistance and
    /// shop upgrades; it clears XP and combo, increments currentLevel and carries achievement
    /// values instead of resetting them.
    /// </summary>
    public void prepareNextLevel()
    {
        if ( WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE )
        {
            // In boss rush the elapsed time is saved before moving on.
            BossRushTime.Instance.saveTimeNextLevel();
        }

        isGamePaused = false;
        IsGameOver = false;

        LvLManager.currentXP = 0;

        LevelManager.Instance.isControlBlocked = false;

        ComboManager.Instance.resetCombo();
        EnemyCreator.SpawnEnemies = false;

        pauseMenu.enabled = false;
        gameOverText.enabled = false;
        hero.setDead(false);
        canShowGameOver = true;

        WarcherGame.currentLevel++;

        SoulStrike.haveSoulStrike = false;
        Seller.seller.resetLevelToShow();

        AchievementManager.Instance.carryValues();
        LevelManager.Instance.isBossDefeated = false;
    }

    /// <summary>
    /// Three outcomes: past the last level, boss rush shows the game-over buttons after 0.7 s and
    /// other modes show results; a dead or defeated hero gets results after 4.1 s; otherwise the
    /// next level starts after 5 s with no result screen.
    /// </summary>
    public void levelEnd()
    {
        if (WarcherGame.currentLevel >= WarcherGame.currentMaxLevel )
        {
            if (WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE)
            {
                StartCoroutine(showGameOverBtns(0.7f));
            }
            else
            {
                StartCoroutine(showResultScreen(0.7f));
            }
        }
        else if ( hero.isDead || hero.isDefeated )
        {
            StartCoroutine(showResultScreen(4.1f));
        }
        else
        {
            StartCoroutine(coronyaNextLevel());
        }
    }

    /// <summary>
    /// After the wait, hides both defeat popups and opens the revive ad dialog, passing 500 as its
    /// last argument.
    /// </summary>
    public System.Collections.IEnumerator showAdPopup(float _time)
    {
        yield return new WaitForSeconds(_time);

        PopupMessage.popupMsg.towerDestroyed.gameObject.SetActive(false);
        PopupMessage.popupMsg.heroDefeated.gameObject.SetActive(false);

        AdvertisementManager.Instance.showAdDialog(AdvertisementManager.TYPE_REVIVE, AdvertisementManager.TYPE_AD_VIDEO, AdvertisementManager.TYPE_SP, 500);
    }

    //Result screen buttons
    public void skipResultScreen()
    {
        if (!canSkipResultScr)
            return;

        canSkipResultScr = false;

        StopCoroutine("loadCredits");
        StopCoroutine("coronyaNextLevel");
        StopCoroutine("showGameOverBtns");

        if (WarcherGame.currentLevel >= WarcherGame.currentMaxLevel && LevelManager.Instance.isSaghotDefeated)
        {
            loadCreditsFunc();
        }
        else if( LevelManager.Instance.isLevelEnd)
        {
            coronyaNextLevelFunc();            
        }
        else
        {            
            showGameOverBtnsFunc();
        }
    }

    /// <summary>
    /// After the wait, starts the stat reveal at 0 s then every 0.5 s; stats land at 0, 0.5, 1.0,
    /// 1.5 and 2.0 s, when skipping becomes allowed. It then picks credits after 9 s if the last
    /// level is done and Saghot is defeated, the next level after 5 s if the level ended, and
    /// otherwise the game-over buttons after 9.1 s.
    /// </summary>
    public System.Collections.IEnumerator showResultScreen( float _time )
    {
        yield return new WaitForSeconds(_time);

        IngameBackSys.Instance.addMenu(IngameBackSys.RESULT_SCREEN);

        if (LevelManager.Instance.isLevelEnd)
        {
            LevelManager.Instance.hideTowerDefTx();
        }

        if (DataManager.Instance.getMusicState() == 1)
        {
            MusicManager.musicMngr.playStatsSong();
        }

        // showScores is invoked by name and stops itself with CancelInvoke once it reaches its
        // last case.
        InvokeRepeating("showScores", 0f, 0.5f);
        gameOverText.enabled = false;
        resultScr.enabled = true;

        if (WarcherGame.currentLevel >= WarcherGame.currentMaxLevel && LevelManager.Instance.isSaghotDefeated)
        {
            StartCoroutine("loadCredits");
        }
        else if ( LevelManager.Instance.isLevelEnd )
        {
            StartCoroutine("coronyaNextLevel");
        }
        else
        {
            StartCoroutine("showGameOverBtns", 9.1f);
        }

        PopupMessage.popupMsg.towerDestroyed.gameObject.SetActive(false);
        PopupMessage.popupMsg.heroDefeated.gameObject.SetActive(false);
        
        if ( WarcherGame.currentMode == WarcherGame.ARCADE_MODE )
        {
            // In arcade mode the wave count is reported to the arcade leaderboard and stored under
            // MAX_WAVE.
            GameCenter.Instance.reportLeaderScore(EnemyCreator.enCrt.getWaveCount(), GameCenter.Instance.android_leaderArcadeId);
            DataManager.Instance.setData(DataManager.MAX_WAVE, EnemyCreator.enCrt.getWaveCount());
        }
    }

    public System.Collections.IEnumerator loadCredits()
    {
        yield return new WaitForSeconds(9f);
        loadCreditsFunc();
    }

    /// <summary>
    /// Resets all run state before loading the credits scene, so nothing from the finished run
    /// carries over.
    /// </summary>
    public void loadCreditsFunc()
    {
        resetLevel();
        SceneManager.LoadScene("Credits");
    }

    public System.Collections.IEnumerator coronyaNextLevel()
    {
        yield return new WaitForSeconds(5f);
        coronyaNextLevelFunc();
    }

    /// <summary>
    /// Hides the result screen on every call, even when the guard below returns early.
    /// </summary>
    public void coronyaNextLevelFunc()
    {
        resultScr.enabled = false;

        // to prevent multiple calls
        if (Coronya.Instance.isGoingToNextLvl)
        {
            return;
        }

        Coronya.Instance.goToNextLevel();
    }

    public System.Collections.IEnumerator showGameOverBtns(float _time)
    {
        yield return new WaitForSeconds(_time);

        showGameOverBtnsFunc();
    }

    /// <summary>
    /// Leaves only the game-over buttons visible.
    /// </summary>
    public void showGameOverBtnsFunc()
    {
        gameOverText.enabled = false;
        resultScr.enabled = false;
        gameOverButtons.enabled = true;
    }

    public void showEndLevelButtons()
    {
        gameOverButtons.enabled = true;
    }

    //BUTTON FUNCTION
    public void ShowSettings()
    {
        MusicManager.musicMngr.checkSFX();
        SettingsCanvas.enabled = true;
        SettingsWarcher.Instance.checkScrBttnLabels();

        LevelManager.Instance.setCurrentMenu(LevelManager.SETTINGS_MENU);
    }    

    //BUTTON FUNCTION
    public void CloseSettings()
    {
        SettingsCanvas.enabled = false;
        LevelManager.Instance.setCurrentMenu(LevelManager.PAUSE_MENU);
    }

    /// <summary>
    /// Only closes settings if they are open; in any other state the back press does nothing here.
    /// </summary>
    public void onBackPressed()
    {
        if( SettingsCanvas.enabled )
        {
            CloseSettings();
        }
        else
        {
            return;
        }
    }
    
    /// <summary>
    /// Clears the flag directly; Update restores timeScale 1 and hides the pause menu on the next
    /// frame.
    /// </summary>
    public void SkipTutoImage()
    {
        isGamePaused = false;
    }

    /// <summary>
    /// Cases 1 to 4 each write one stat in yellow. Case 5 computes soul points through
    /// SoulPointsManager, shows them in scoreLabel6 in their default colour, adds them to the
    /// stored total capped at MAX_SOUL_POINT, then stops the repeat and allows skipping. Example:
    /// 40 earned plus 100 stored saves 140 if under the cap.
    /// </summary>
    public void showScores()
    {
        switch (scoreLabel)
        {
            case 1:
                setResultLabel(scoreLabel1, ScoreManager.Score, true);
                break;
            case 2:
                setResultLabel(scoreLabel2, GoldManager.goldEarnedTotal, true);
                break;
            case 3:
                setResultLabel(scoreLabel3, SoulStrike.ssUsedTotal, true);
                break;
            case 4:
                setResultLabel(scoreLabel4, EnemyCreator.enCrt.getEnemiesStopped(), true);
                break;
            case 5:
                SoundEffects.Instance.PlayFinalStatsSP();
                int soulPointsEarned = SoulPointsManager.Instance.calculateSoulPoints();
                setResultLabel(scoreLabel6, soulPointsEarned, false);

                soulEarnedImage.GetComponent<Animator>().enabled = true;

                int totalSoulPoints = soulPointsEarned + DataManager.Instance.getData(DataManager.SOUL_POINTS);

                if ( totalSoulPoints > WarcherGame.MAX_SOUL_POINT )
                {
                    totalSoulPoints = WarcherGame.MAX_SOUL_POINT;                    
                }

                DataManager.Instance.setData(DataManager.SOUL_POINTS, totalSoulPoints);

                CancelInvoke("showScores");
                canSkipResultScr = true;
                break;
        }

        scoreLabel++;
    }

    /// <summary>
    /// Every label written here also plays the stats sound, whether or not it is recoloured.
    /// </summary>
    public void setResultLabel(Text _label, int _value, bool _changeColor)
    {
        _label.text = _value.ToString();

        if (_changeColor)
        {
            _label.color = Color.yellow;
        }

        SoundEffects.Instance.PlayStatsValue();
    }

    /// <summary>
    /// Example: Score 1000 with soulPointsValue 14 gives 1000 + 32.2 = 1032.2, rounded to 1032.
    /// </summary>
    public int calculateFinalScore()
    {
        int finalScore = Mathf.RoundToInt(ScoreManager.Score + (soulPointsValue * 2.3f));
        
        return finalScore;
    }

    /// <summary>
    /// Example: Score 1000, 3 soul strikes, 40 kills and 10 souls caught give (100 + 6 + 40 + 10) ×
    /// 0.35 = 54.6, returned as 55. Unlike SoulPointsManager's version, this uses EnemiesKilled and
    /// applies no level multiplier or cap.
    /// </summary>
    public int calculateSoulPoints()
    {
        soulPointsValue = ((ScoreManager.Score * 0.10f) + (SoulStrike.ssUsedTotal * 2) + (EnemyCreator.EnemiesKilled) + SoulCatcherManager.Instance.getSoulCatched()) * 0.35f;

        return Mathf.RoundToInt(soulPointsValue);
    }

    /// <summary>
    /// Writes only on a strictly higher score, so a tie keeps the stored best.
    /// </summary>
    public void checkBestScore( int _finalScore )
    {
        int bestScr = DataManager.Instance.getBestScore();

        if ( _finalScore > bestScr )
        {
            DataManager.Instance.setBestScore(_finalScore);
        }
    }
}
