/*
 * Plays a five-phase story intro and then loads the main menu. Each step starts a fade, a move or
 * a timed wait, and names as a string the method of this component to run when it ends, so the
 * story runs as one chain from Start to loadMainMenu. Story text fades through a CanvasGroup on
 * storyTextCanvas, and images fade through the OnColorUpdated receiver on each image object.
 * introPhases selects the localized text for each phase. Pressing Escape jumps straight to loading
 * at any point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SmartLocalization;


public class IntroManager : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so the most recently awakened manager replaces any earlier one.
    /// </summary>
    public static IntroManager Instance;

    /// <summary>
    /// The values 1 to 5 are cast to int and matched by setText, so they must stay in step with its
    /// cases.
    /// </summary>
    private enum PhasesEnum
    {
        Phase1 = 1,
        Phase2 = 2,
        Phase3 = 3,
        Phase4 = 4,
        Phase5 = 5
    }

    public enum coronyaPos
    {
        topPos = 1,
        exitPos = 2
    }

    /// <summary>
    /// textFadeTime is the duration in seconds of each story text fade in or out.
    /// </summary>
    [Header("Time")]
    public float textFadeTime;
    /// <summary>
    /// Duration of each image fade. showBoss1 and showTower1 overwrite it with 0.7, so from phase 3
    /// on, including the hero fades of phase 5, the inspector value no longer applies.
    /// </summary>
    public float imgFadeTime;

    [Header("Coronya")]
    public GameObject coronya;
    /// <summary>
    /// Coronya's arrival at storyPos starts the story. Her arrival at leavePos loads the main menu.
    /// </summary>
    public Transform storyPos;
    public Transform leavePos;

    [Header("Texts")]
    public Canvas storyTextCanvas;
    public Text storyText;
    public Text skipBttnText;

    [Header("Phase 1")]
    public GameObject fairyArmyObj;
    public GameObject wizardArmyObj;

    [Header("Phase 2")]
    public GameObject fallFairiesObj;
    public GameObject fallWizardsObj;

    [Header("Phase 3")]
    public GameObject bossShadowObj1;
    public GameObject bossShadowObj2;
    public GameObject bossShadowObj3;
    public GameObject bossShadowObj4;
    public GameObject bossShadowObj5;
    public GameObject bossShadowObj6;
    public GameObject bossShadowObj7;
    public GameObject bossShadowObj8;
    public GameObject bossShadowObjEnd;

    [Header("Phase 4")]
    public GameObject towerObj1;
    public GameObject towerObj2;
    public GameObject towerObj3;
    public GameObject towerObj4;
    public GameObject towerObj5;
    public GameObject towerObj6;
    public GameObject towerObj7;
    public GameObject towerObj8;

    [Header("Phase 5")]
    public GameObject archerObj;
    public GameObject wizardObj;
    public GameObject wizardWpObj;
    public GameObject kinaObj;
    /// <summary>
    /// Prefabs copied by callDoors, one placed over each of the archer, wizard and Kina images.
    /// </summary>
    public Transform magicDoorArch;
    public Transform magicDoorWiz;
    public Transform magicDoorKina;


    [Header("Music/SFX")]
    public AudioSource music;
    public AudioSource guiSound;

    [Space(20)]
    public Canvas loadingCanvas;
    public Text loadingTx;

    private string lang;
    public Text skipText;
    /// <summary>
    /// Seconds between toggles of the skip hint's visibility.
    /// </summary>
    public float blinkTime;

    /// <summary>
    /// Current story phase. Each start method sets it before calling setText.
    /// </summary>
    private PhasesEnum introPhases;
    private LanguageManager languageManager;
    /// <summary>
    /// Lets loadMainMenu start the scene load only once, even if Escape and Coronya's exit both
    /// call it.
    /// </summary>
    private bool isInstance = true;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Coronya's 2 second flight to storyPos starts the chain. startStory only runs when that
        // flight completes, after setLanguaje below has filled languageManager, which setText
        // needs.
        InvokeRepeating("skipBlink", 0f, blinkTime);
        loadingCanvas.gameObject.SetActive(false);

		checkSoundOptions ();

        introPhases = PhasesEnum.Phase1;
        moveCoronya(storyPos, 2f, false);
        setLanguaje();
    }

    void Update()
    {
        // Escape skips the intro. Repeated presses are ignored by the isInstance guard in
        // loadMainMenu.
        if (Input.GetKeyUp(KeyCode.Escape)) {
            loadMainMenu();
        }
    }

    /// <summary>
    /// Copies the game's current language into the localization LanguageManager and keeps a
    /// reference for setText and loadMainMenu. The skip button label is translated only once, here.
    /// </summary>
    public void setLanguaje()
    {
        lang = LocalizationManager.Instance.getCurrentLang();
        languageManager = LanguageManager.Instance;
        languageManager.ChangeLanguage(lang);
        skipBttnText.text = languageManager.GetTextValue("Ingame.Tutorial.SkipBttn");
    }

	public void checkSoundOptions ()
	{
		// Music data is initialized before the states are read. A state of 1 means on; any other
		// value mutes the music, or silences GUI sound and sound effects.
		DataManager.Instance.initMusicData();
		if (DataManager.Instance.getMusicState() == 1)
			music.mute = false;
		else
			music.mute = true;
		if (DataManager.Instance.getSFXState() == 1) {
			guiSound.volume = 1;
			SoundEffects.Instance.setSFXActive (true);
		} else {
			guiSound.volume = 0;
			SoundEffects.Instance.setSFXActive (false);
		}
	}
	
    public void fadeText(string _onComplete, bool _in)
    {//fade the story text in (True) or out (False)
        // The tween runs on the text canvas but sends its updates to changeAlpha on this object.
        // On completion it calls the method named by _onComplete here, so that name must match a
        // public method of this class. For example, a fade-in eases the alpha from 0 to 1 over
        // textFadeTime seconds.
        Hashtable ht = new Hashtable();
        ht.Add("from", (_in) ? 0 : 1);
        ht.Add("to", (_in) ? 1 : 0);
        ht.Add("time", textFadeTime);
        ht.Add("onupdatetarget", gameObject);
        ht.Add("onupdate", "changeAlpha");
        ht.Add("oncompletetarget", gameObject);
        ht.Add("oncomplete", _onComplete);
        ht.Add("easetype", iTween.EaseType.easeInOutSine);
        iTween.ValueTo(storyTextCanvas.gameObject, ht);
    }

    public void changeAlpha(float _val)
    {
        // Needs a CanvasGroup on storyTextCanvas. Its alpha shows or hides every text under that
        // canvas at once.
        storyTextCanvas.GetComponent<CanvasGroup>().alpha = _val;
    }

    public void fadeImg(GameObject _obj, string _onComplete, bool _in)
    {//fades the img taken as parameter
        // No onupdatetarget is given, so iTween sends OnColorUpdated to _obj itself, which must
        // have a component that receives it. With a null _onComplete nothing is chained. That is
        // how the fade-outs at the end of each phase run side by side, while only the text fade
        // moves the story on.
        Hashtable ht = new Hashtable();
        ht.Add("from", (_in) ? 0 : 1);
        ht.Add("to", (_in) ? 1 : 0);
        ht.Add("time", imgFadeTime);
        ht.Add("onupdate", "OnColorUpdated");
        if (_onComplete != null)
        {
            ht.Add("oncompletetarget", gameObject);
            ht.Add("oncomplete", _onComplete);
        }
        iTween.ValueTo(_obj, ht);
    }

    public void moveCoronya(Transform _pos, float _time, bool _isEnd)
    {
        Hashtable ht = new Hashtable();
        // Given a Transform, iTween moves Coronya to that transform's position over _time seconds.
        // On arrival it calls startStory, or loadMainMenu when _isEnd is true.
        ht.Add("position", _pos);
        ht.Add("time", _time);
        ht.Add("easetype", iTween.EaseType.easeInOutSine);
        if (!_isEnd)
        {
            ht.Add("oncompletetarget", gameObject);
            ht.Add("oncomplete", "startStory");
        }
        else
        {
            ht.Add("oncompletetarget", gameObject);
            ht.Add("oncomplete", "loadMainMenu");
        }
        iTween.MoveTo(coronya, ht);
    }

    public void startStory()
    {
        // The text is set in the same call that starts the fade-in, while the canvas alpha begins
        // at 0, so the old text never shows. When the fade-in completes, the chain shows the
        // wizard army, then the fairy army, then starts their clash.
        introPhases = PhasesEnum.Phase1;
        fadeText("showWizardArmy", true);
        setText((int)introPhases);
    }

    public void setText(int _phase)
    {
        // A value outside 1 to 5 matches no case and leaves the current text unchanged.
        switch (_phase)
        {
            case (int)PhasesEnum.Phase1:
                storyText.text = languageManager.GetTextValue("Intro.Phase1");
                break;
            case (int)PhasesEnum.Phase2:
                storyText.text = languageManager.GetTextValue("Intro.Phase2");
                break;
            case (int)PhasesEnum.Phase3:
                storyText.text = languageManager.GetTextValue("Intro.Phase3");
                break;
            case (int)PhasesEnum.Phase4:
                storyText.text = languageManager.GetTextValue("Intro.Phase4");
                break;
            case (int)PhasesEnum.Phase5:
                storyText.text = languageManager.GetTextValue("Intro.Phase5");
                break;
        }
    }

    /***** PHASE 1 *****/
    public void showFairyArmy()
    {
        fadeImg(fairyArmyObj, "collideArmies", true);
    }

    public void showWizardArmy()
    {
        fadeImg(wizardArmyObj, "showFairyArmy", true);
    }

    public void collideArmies()
    {
        // Only the horizontal velocity changes: fairies move right and wizards left at 0.5 units
        // per second, each keeping its vertical speed. During the 1.1 second wait in loadPhase2,
        // each army moves about 0.55 units if nothing else slows it.
        Vector2 velocityFair = new Vector2(0.5f, fairyArmyObj.GetComponent<Rigidbody2D>().velocity.y);
        Vector2 velocityWizar = new Vector2(-0.5f, wizardArmyObj.GetComponent<Rigidbody2D>().velocity.y);
        fairyArmyObj.GetComponent<Rigidbody2D>().velocity = velocityFair;
        wizardArmyObj.GetComponent<Rigidbody2D>().velocity = velocityWizar;

        StartCoroutine(loadPhase2());
    }
    /***** END PHASE 1 *****/

    /***** PHASE 2 *****/
    public IEnumerator loadPhase2()
    {
        // The armies keep moving during this wait. Their fades and the text fade-out then start
        // together, and only the text fade's completion starts phase 2.
        yield return new WaitForSeconds(1.1f);
        fadeImg(fairyArmyObj, null, false);
        fadeImg(wizardArmyObj, null, false);
        fadeText("startPhase2", false);
    }

    public void startPhase2()
    {
        introPhases = PhasesEnum.Phase2;
        setText((int)introPhases);
        fadeText("showFallenFairies", true);
    }

    public void showFallenFairies()
    {
        fadeImg(fallFairiesObj, "showFallenWizard", true);
    }

    public void showFallenWizard()
    {
        fadeImg(fallWizardsObj, "waitEndPhase2", true);
    }

    public void waitEndPhase2()
    {
        // Named as the completion callback of the fallen wizards' fade-in. It starts the 2 second
        // hold that ends phase 2.
        StartCoroutine(endPhase2());
    }

    public IEnumerator endPhase2()
    {
        yield return new WaitForSeconds(2f);
        fadeImg(fallFairiesObj, null, false);
        fadeImg(fallWizardsObj, null, false);
        fadeText("startPhase3", false);
    }
    /***** END PHASE 2 *****/

    /***** PHASE 3 *****/
    public void startPhase3()
    {
        introPhases = PhasesEnum.Phase3;
        setText((int)introPhases);
        fadeText("showBoss1", true);
    }

    public void showBoss1()
    {
        // From here imgFadeTime stays at 0.7. The eight shadows and the final one therefore appear
        // one after another at 0.7 s each: 6.3 s of fades, plus the 0.4 s pause in eyesWait.
        imgFadeTime = 0.7f;
        fadeImg(bossShadowObj1, "showBoss2", true);
    }

    public void showBoss2()
    {
        fadeImg(bossShadowObj2, "showBoss3", true);
    }

    public void showBoss3()
    {
        fadeImg(bossShadowObj3, "showBoss4", true);
    }

    public void showBoss4()
    {
        fadeImg(bossShadowObj4, "showBoss5", true);
    }

    public void showBoss5()
    {
        fadeImg(bossShadowObj5, "showBoss6", true);
    }

    public void showBoss6()
    {
        fadeImg(bossShadowObj6, "showBoss7", true);
    }

    public void showBoss7()
    {
        fadeImg(bossShadowObj7, "showBoss8", true);
    }

    public void showBoss8()
    {
        fadeImg(bossShadowObj8, "eyesWait", true);
    }

    public void eyesWait()
    {
        // A 0.4 second pause before the last shadow fades in.
        Invoke("showBossEnd", 0.4f);
    }

    public void showBossEnd()
    {
        fadeImg(bossShadowObjEnd, "waitEndPhase3", true);
    }

    public void waitEndPhase3()
    {
        StartCoroutine(endPhase3());
    }

    public IEnumerator endPhase3()
    {
        // After a 2 second hold, all nine shadows fade out together. Only the text fade-out leads
        // on to phase 4.
        yield return new WaitForSeconds(2f);
        fadeImg(bossShadowObj1, null, false);
        fadeImg(bossShadowObj2, null, false);
        fadeImg(bossShadowObj3, null, false);
        fadeImg(bossShadowObj4, null, false);
        fadeImg(bossShadowObj5, null, false);
        fadeImg(bossShadowObj6, null, false);
        fadeImg(bossShadowObj7, null, false);
        fadeImg(bossShadowObj8, null, false);
        fadeImg(bossShadowObjEnd, null, false);
        fadeText("startPhase4", false);
    }
    /***** END PHASE 3 *****/

    /***** PHASE 4 *****/
    public void startPhase4()
    {
        introPhases = PhasesEnum.Phase4;
        setText((int)introPhases);
        fadeText("showTower1", true);
    }

    public void showTower1()
    {
        // The eight towers appear one after another at 0.7 s each, 5.6 s in all, before the 2
        // second hold in endPhase4.
        imgFadeTime = 0.7f;
        fadeImg(towerObj1, "showTower2", true);
    }

    public void showTower2()
    {
        fadeImg(towerObj2, "showTower3", true);
    }

    public void showTower3()
    {
        fadeImg(towerObj3, "showTower4", true);
    }

    public void showTower4()
    {
        fadeImg(towerObj4, "showTower5", true);
    }

    public void showTower5()
    {
        fadeImg(towerObj5, "showTower6", true);
    }

    public void showTower6()
    {
        fadeImg(towerObj6, "showTower7", true);
    }

    public void showTower7()
    {
        fadeImg(towerObj7, "showTower8", true);
    }

    public void showTower8()
    {
        fadeImg(towerObj8, "waitEndPhase4", true);
    }

    public void waitEndPhase4()
    {
        StartCoroutine(endPhase4());
    }

    public IEnumerator endPhase4()
    {
        yield return new WaitForSeconds(2f);
        fadeImg(towerObj1, null, false);
        fadeImg(towerObj2, null, false);
        fadeImg(towerObj3, null, false);
        fadeImg(towerObj4, null, false);
        fadeImg(towerObj5, null, false);
        fadeImg(towerObj6, null, false);
        fadeImg(towerObj7, null, false);
        fadeImg(towerObj8, null, false);
        fadeText("startPhase5", false);
    }
    /***** END PHASE 4 *****/

    /***** PHASE 5 *****/
    public void startPhase5()
    {
        // endPhase4 left the text canvas at alpha 0, and no fade-in is started here. The phase 5
        // text stays hidden until showFinalText sets the alpha to 1.
        introPhases = PhasesEnum.Phase5;
        setText((int)introPhases);
        showHeroes();
    }

    public void showHeroes()
    {
        // All four hero images fade in together. Only Kina's fade carries a completion callback,
        // so the chain continues from it.
        fadeImg(archerObj, null, true);
        fadeImg(wizardObj, null, true);
        fadeImg(wizardWpObj, null, true);
        fadeImg(kinaObj, "heroesWait", true);
    }

    public void heroesWait()
    {
        // After the heroes appear, a first tower hit with sound and camera shake comes 2 s later
        // and a second 0.5 s after that. The music is muted 0.5 s later, the text shows 0.6 s
        // later, and the doors appear 1 s after that: 4.6 s in all.
        Invoke("playTowerDmg", 2f);
    }

    public void playTowerDmg()
    {
		SoundEffects.Instance.PlayTowerDamage ();
        CameraShake.camShk.start2Shake();
        Invoke("playTowerDmg2", 0.5f);
    }

    public void playTowerDmg2()
    {
        SoundEffects.Instance.PlayTowerDamage();
        CameraShake.camShk.start2Shake();
        Invoke("stopMusic", 0.5f);
    }
    public void stopMusic()
    {
        music.mute = true;
        Invoke("showFinalText", 0.6f);
    }

    public void showFinalText()
    {
        storyTextCanvas.GetComponent<CanvasGroup>().alpha = 1f;
        Invoke("callDoors", 1f);
    }

    public void callDoors()
    {
        // Each door prefab is copied, placed at its hero's x and y with z fixed at -1, and set
        // playing MagicDoorClose. wizardWpObj gets no door of its own.
        Transform door1 = Instantiate(magicDoorArch);
        Transform door2 = Instantiate(magicDoorWiz);
        Transform door3 = Instantiate(magicDoorKina);

        door1.transform.position = new Vector3(archerObj.transform.position.x, archerObj.transform.position.y, -1);
        door2.transform.position = new Vector3(wizardObj.transform.position.x, wizardObj.transform.position.y, -1);
        door3.transform.position = new Vector3(kinaObj.transform.position.x, kinaObj.transform.position.y, -1);

        door1.GetComponent<Animator>().Play("MagicDoorClose");
        door2.GetComponent<Animator>().Play("MagicDoorClose");
        door3.GetComponent<Animator>().Play("MagicDoorClose");
    }

    public void hideHeroes()
    {
        // Hides all four hero objects. Half a second later Coronya flies to leavePos in 0.5 s, and
        // her arrival loads the main menu.
        archerObj.SetActive(false);
        wizardObj.SetActive(false);
        wizardWpObj.SetActive(false);
        kinaObj.SetActive(false);
        Invoke("coronyaLeave", 0.5f);
    }

    public void coronyaLeave()
    {
        moveCoronya(leavePos, 0.5f, true);
    }
    /***** END PHASE 5 *****/

    public void loadMainMenu()
    {
		// The loading text is rewritten on every call, but the rest runs only the first time. It
		// hides the story text, starts the asynchronous load, shifts the main camera 100 units
		// along each axis and shows the loading canvas.
		loadingTx.text = languageManager.GetTextValue("GUI.Loading");
		if (isInstance) {
			WarcherGame.showAnimIntro = true;
			storyTextCanvas.GetComponent<CanvasGroup> ().alpha = 0f;
			StartCoroutine ("LoadMainMenu");
			isInstance = false;

			WarcherGame.showAnimIntro = true;
			Camera.main.gameObject.transform.position += new Vector3 (100f, 100f, 100f);
			loadingCanvas.gameObject.SetActive(true);
		}
    }

    public IEnumerator LoadMainMenu()
    {
        // Checks once per frame until the main menu scene has finished loading. It does nothing
        // else while waiting.
        AsyncOperation async = SceneManager.LoadSceneAsync(GameScenes.MAIN_MENU_S);
        while (!async.isDone)
        {
            yield return 0;
        }
    }

    public void skipBlink()
    {
        // Flips the skip hint between fully transparent and opaque on each InvokeRepeating tick.
        // Any alpha below 1 counts as hidden and becomes opaque on the next tick. For example,
        // with blinkTime 0.5 the hint shows for 0.5 s, hides for 0.5 s, and repeats.
        if (skipText.color.a >= 1f)
            skipText.color = new Color(255f, 255f, 255f, 0f);
        else
            skipText.color = new Color(255f, 255f, 255f, 255f);
    }
}
