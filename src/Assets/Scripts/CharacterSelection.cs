using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Controls the character selection screen: hero choice, lock display, outfit panel, sound setup,
/// debug level pick and scene loading.
/// </summary>
public class CharacterSelection : MonoBehaviour {

    //set instance
    public static CharacterSelection Instance;
    //canvas
    [Header ("Canvas")]
    public Canvas tutoImages;
    public Canvas characterSel;
    public Canvas loadingCanvas;
    public Canvas backCanvas;
	public Canvas backgroundCanvas;
    public GameObject marketPopup;
	//outfit info		
	[Header ("Outfit")]
	public Canvas outfitCanvas;
	public Image currOutfitImg;
	CharSelOutfit outfitScpt;
	public Button changeOutfBttn;
    //cursor
    [Header ("Cursor")]
    public Transform cursor;
    public Transform item1;
    public Transform item2;
	public Transform item3;
    //texts and buttons section
    [Header ("Description Panel")]
    public Button playButton;
    public Text nameText;
    public Text descText;
    //hero buttons images
    [Header ("Hero Buttons")]
    public GameObject archer;
    public GameObject mage;
	public GameObject knight;

    //music setup
    [Header ("Music/SFX")]
    public AudioSource music;
    public AudioSource guiSound;
    public AudioSource guiSoundItem;
    //is music on or off
    int isMusicOn;
    //is sfx on or off
    int isSFXOn;
    //level sel panel
    public Canvas levelSelCanvas;
    public Slider levelSelSlider;
    public Text levelSelText;
    //unlock status
    private bool unlocksChecked;

    private void Awake()
	{
		//set instance
		Instance = this;
	}


    // Use this for initialization
    void Start ()
    {
		// always start redescorating the characters if it was changed
		WarcherGame.currentOutfitArcher = WarcherGame.OUTFIT_DEF;
		WarcherGame.currentOutfitWizard = WarcherGame.OUTFIT_DEF;
		WarcherGame.currentOutfitKnight = WarcherGame.OUTFIT_DEF;
		// Requires a scene object named exactly "OutfitScript" with a CharSelOutfit component;
		// otherwise GetComponent is called on null.
		outfitScpt = GameObject.Find ("OutfitScript").GetComponent<CharSelOutfit> ();
        checkSoundOptions();
        loadingCanvas.enabled = false;
        LocalizationSelect.Instance.init();
        //level sel canvas disabled
        levelSelCanvas.enabled = false;
		//hide outfit selecter
		outfitCanvas.enabled = false;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Unlockables.Instance may not exist yet in the first frames. The flag makes the initial
        // selection and lock animations run only once, on the first frame it exists.
        if (Unlockables.Instance && !unlocksChecked)
        {
            unlocksChecked = true;
            //select archer
            selectCharacter(WarcherGame.ARCHER);

            //check mage lock status
            if (!Unlockables.Instance.checkLockStatus("Wizard"))
            {
                mage.GetComponent<Animator>().Play("lock");
            }

            //check knight lock status
			if (!Unlockables.Instance.checkLockStatus("Knight"))
            {
                knight.GetComponent<Animator>().Play("lock");
            }
        }
        
           
        //level sel text label
        if (levelSelSlider.value <= 0)
        {
            levelSelText.text = "Level: Undefined";
        }
        else
            levelSelText.text = "Level: " + levelSelSlider.value.ToString();
    }

    //check option setup
    public void checkSoundOptions()
    {
        // Only 1 counts as on; any other stored value mutes music and SFX.
        if (DataManager.Instance.getMusicState() == 1)
        {
            music.mute = false;
        }
        else
        { music.mute = true; }

        if (DataManager.Instance.getSFXState() == 1)
        {
            guiSound.volume = 1.0F;
            guiSoundItem.volume = 1.0F;
        }
        else
        {
            guiSound.volume = 0F;
            guiSoundItem.volume = 0.0F;
        }
    }
		

    //show tutotial
    public void showTuto ()
    {
        characterSel.enabled = false;
        if (WarcherGame.characterSelected == WarcherGame.ARCHER) {
            tutoImages.enabled = true;
        }
    }

	//set character oufit sel
	public void setSelectOutfit(Sprite _sprite){
		currOutfitImg.overrideSprite = _sprite;
	}

	//open outfits
	public void openOutfits(){
		outfitCanvas.enabled = true;
		outfitScpt.setHeroSelOutfit ();
	}

	//hide outfits
	public void hideOutfits(){
		outfitCanvas.enabled = false;
	}

	//can play
	public void blockPlay (bool _block){
		// Blocks both buttons together, so a locked hero can neither change outfit nor start.
		changeOutfBttn.interactable = !_block;
		playButton.interactable = !_block;
	}

    //set selected character gui
    public void selectCharacter(int _hero)
    {
        //unselect all buttons
        archer.GetComponent<Animator>().Play("idle");
        if (Unlockables.Instance.checkLockStatus("Wizard")) { mage.GetComponent<Animator>().Play("idle"); }
		if (Unlockables.Instance.checkLockStatus("Knight")) { knight.GetComponent<Animator>().Play("idle");  }
		// Clears any block left by a locked hero selected earlier; the locked branches set it
		// again.
		blockPlay (false);
        //set character sel
        switch (_hero)
        {
            case WarcherGame.ARCHER:
                //select archer
                WarcherGame.characterSelected = WarcherGame.ARCHER;
                cursor.transform.localPosition = item1.transform.localPosition;
                canPlay(true);
                setText(_hero);
                //play animation
                archer.GetComponent<Animator>().Play("selected");
                break;
            case WarcherGame.WIZARD:
                //select mage
                WarcherGame.characterSelected = WarcherGame.WIZARD;
                cursor.transform.localPosition = item2.transform.localPosition;
                setText(_hero);
                //play animation
                if (Unlockables.Instance.checkLockStatus("Wizard"))
                {
                    mage.GetComponent<Animator>().Play("selected");
                }
                else
                {
					blockPlay (true);
                    mage.GetComponent<Animator>().Play("lock");
                }
                break;
            case WarcherGame.KNIGHT:
                //select knight
				WarcherGame.characterSelected = WarcherGame.KNIGHT;
                cursor.transform.localPosition = item3.transform.localPosition;
                setText(_hero);
                //play animation
                if (Unlockables.Instance.checkLockStatus("Knight"))
                {
                    knight.GetComponent<Animator>().Play("selected");
                }
                else
                {
					blockPlay (true);
                    knight.GetComponent<Animator>().Play("lock");
                }
                break;
        }
        //set big character
        BigHeroImage.Instance.changeHero(_hero);
        //set attr
        StatsImage.Instance.changeStats();
		//set current outfit anim
		CharSelOutfit.Instance.changeOutOutfitAnim();
    }

    //hide tutorial
    public void hideTuto()
    {
        tutoImages.enabled = false;
        characterSel.enabled = true;
    }

    //loadlevel
    IEnumerator loadLevel(string _scene)
    {
        characterSel.enabled = false;
        backCanvas.enabled = false;
		backgroundCanvas.enabled = false;
        AsyncOperation async = SceneManager.LoadSceneAsync(_scene);
        while (!async.isDone)
        {
            loadingCanvas.enabled = true;
            // Waits one frame per loop. The loading canvas is re-enabled each frame until the new
            // scene takes over.
            yield return 0;
        }
    }

    //start the game
    public void startGame()
    {
        backCanvas.enabled = false;
        // Loading starts before the rate check, so the early return below never stops the scene
        // change.
        StartCoroutine(loadLevel(GameScenes.INGAME_S));
        //hide market popup
        marketPopup.SetActive(false);
        // The play count only grows while the "don't show rate" flag is not 1.
        if (DataManager.Instance.getData(DataManager.DONT_SHOW_RATE) == 1)
        {
            return;
        }
        //increase times played count
        int nTimes = DataManager.Instance.getData(DataManager.PLAY_TIMES);
        DataManager.Instance.setData(DataManager.PLAY_TIMES, nTimes + 1);

    }

    //can play
    public void canPlay(bool _can)
    {
        if (_can)
        {
            playButton.interactable = true;
        }
        else
        { playButton.interactable = false; }
    }


    //set info text
    public void setText(int _character)
    {
        switch (_character)
        {
            case WarcherGame.ARCHER:
                LocalizationSelect.Instance.setLanguageArcher();
                break;
            case WarcherGame.WIZARD:
                LocalizationSelect.Instance.setLanguageWizard();
                break;
            case WarcherGame.KNIGHT:
                LocalizationSelect.Instance.setLanguageKnight();
                break;
        }
    }

    //click back
    public void back()
    {
        WarcherGame.showAnimIntro = false;
        StartCoroutine(loadLevel(GameScenes.MAIN_MENU_S));
    }

    //click delayed by past func
    public void play()
    {
        startGame();
    }

    //show level sel panel
    public void showLevelSelPanel()
    {
        //invert state
        levelSelCanvas.enabled = !levelSelCanvas.enabled;
    }

    //apply level selected
    public void applyLevelSel()
    {
        if (levelSelSlider.value <= 0)
        {
            WarcherGame.currentLevel = WarcherGame.LEVEL_1;
        }
        else
        {
            // The cast drops the fraction, e.g. a slider value of 3.7 gives level 3. Debug mode is
            // set only for values above zero.
            WarcherGame.currentLevel = (int)levelSelSlider.value;
            //set initlevel to null init at first
            WarcherGame.initLevel = (int)levelSelSlider.value;
            //set debug lvl mode
            WarcherGame.isDebugMode = 1;
        }
        //hide sel level
        levelSelCanvas.enabled = false;
    }
}
