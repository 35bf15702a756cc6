/*
 * Runs the story-reading scene. Start prepares achievements, applies the language and fixed
 * labels, fills the title, text and portrait for the story chosen in
 * WarcherGame.currentStoryToRead, and applies the saved music and sound settings. After 1.5 s it
 * credits the reading achievement. Escape or the exit button loads the main menu asynchronously
 * and sets flags that make the menu reopen the stories view without the intro.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SmartLocalization;

public class StoriesManager : MonoBehaviour {

	public static StoriesManager Instance;

	/// <summary>
	/// The order matches the integer in WarcherGame.currentStoryToRead, from MainStory at 0 through
	/// WitchStory at 6.
	/// </summary>
	private enum Stories{MainStory, ArcherStory, WizardStory, KinaStory, FairyStory, SellerStory, WitchStory};

	[Header("Texts")]
	public Text titleTx;
	public Text storyTx;
	public Text exitBttnTx;
	public Text loadingTx;
	[Header("Images")]
	public Image charImg;
	public Sprite mainStorySprt;
	public Sprite archerSprt;
	public Sprite wizardSprt;
	public Sprite kinaSprt;
	public Sprite fairySprt;
	public Sprite sellerSprt;
	public Sprite witchSprt;
	[Header("Loading")]
	public GameObject loadingCanvas;
	public Text loadingLabel;
	[Header("Music/SFX")]
	public AudioSource music;
	public AudioSource guiSound;

	private LanguageManager languageManager;
	private string lang;

	void Update () {
		// Escape behaves the same as pressing the exit button.
		if (Input.GetKeyUp(KeyCode.Escape)){
			buttonExitClick();
		}
	}

	void Start () {
		AchievementManager.Instance.initAchievements();
		// init has to run before setData, because it assigns the languageManager that every story
		// text lookup uses.
		init();
		setData();
		checkSoundOptions();
		StartCoroutine(checkAchStory());
	}

	public IEnumerator checkAchStory() {
		// The read achievement counts only after the scene has been open for 1.5 s.
		yield return new WaitForSeconds(1.5f);
		AchievementManager.Instance.addPropertyVal(AchievementManager.ACH_READ, 1);
	}

	void Awake(){
		Instance = this;
	}

	public void buttonExitClick() {
		// The coroutine is started by name, so renaming returnToMainMenu breaks this call.
		StartCoroutine("returnToMainMenu");
	}

	public void checkSoundOptions(){
		// A stored state of 1 means on. Any other value mutes the music or silences the GUI sound
		// and sound effects.
		if(DataManager.Instance.getMusicState() == 1){
			music.mute = false;
		}else{
			music.mute = true;
		}

		if(DataManager.Instance.getSFXState() == 1){
			guiSound.volume = 1;
			SoundEffects.Instance.setSFXActive(true);
		}else{
			guiSound.volume = 0;
			SoundEffects.Instance.setSFXActive(false);
		}
	}

	IEnumerator returnToMainMenu() {
		// UIManagerScript.Start reads these flags to skip the intro and reopen the vault with the
		// stories popup.
		WarcherGame.showAnimIntro = false;
        WarcherGame.backFromStories = true;

        AsyncOperation async = SceneManager.LoadSceneAsync(GameScenes.MAIN_MENU_S);

        while (!async.isDone) {
            // The loading canvas stays on from the first frame of the load until the scene
            // switches.
            loadingCanvas.SetActive(true);
            yield return 0;
        }
	}

	public void init () {
		loadingCanvas.SetActive(false);
		// The language comes from LocalizationManager and is applied to the SmartLocalization
		// LanguageManager before any text is looked up.
		lang = LocalizationManager.Instance.getCurrentLang();

		languageManager = LanguageManager.Instance;
		languageManager.ChangeLanguage (lang);
		loadingLabel.text = languageManager.GetTextValue("GUI.Loading");
		exitBttnTx.text = languageManager.GetTextValue("Shop.BttnExit");
		loadingTx.text = languageManager.GetTextValue("GUI.Loading");
	}

	public string getLocalizedText(string _identifier){
		return languageManager.GetTextValue(_identifier);
	}

	public void setData () {
		int selectedStory = WarcherGame.currentStoryToRead;
		// Values outside 0–6 match no case and leave the current title, text and portrait
		// unchanged.
		switch (selectedStory) {
			case (int)Stories.MainStory:
				charImg.overrideSprite = mainStorySprt;
				titleTx.text = languageManager.GetTextValue("Story.MainStory.Title");
				storyTx.text = languageManager.GetTextValue("Story.MainStory.Text");
				break;
			case (int)Stories.ArcherStory:
				charImg.overrideSprite = archerSprt;
				titleTx.text = languageManager.GetTextValue("Story.Archer.Title");
				storyTx.text = languageManager.GetTextValue("Story.Archer.Text");
				break;
			case (int)Stories.WizardStory:
				charImg.overrideSprite = wizardSprt;				
				titleTx.text = languageManager.GetTextValue("Story.Wizard.Title");
				storyTx.text = languageManager.GetTextValue("Story.Wizard.Text");
				break;
			case (int)Stories.KinaStory:
				charImg.overrideSprite = kinaSprt;

				titleTx.text = languageManager.GetTextValue("Story.Kina.Title");
				storyTx.text = languageManager.GetTextValue("Story.Kina.Text");
				break;
			case (int)Stories.FairyStory:
				charImg.overrideSprite = fairySprt;
	
				titleTx.text = languageManager.GetTextValue("Story.Fairy.Title");
				storyTx.text = languageManager.GetTextValue("Story.Fairy.Text");
				break;
			case (int)Stories.SellerStory:
				charImg.overrideSprite = sellerSprt;

				titleTx.text = languageManager.GetTextValue("Story.Seller.Title");
				storyTx.text = languageManager.GetTextValue("Story.Seller.Text");
				break;
			case (int)Stories.WitchStory:
				charImg.overrideSprite = witchSprt;

				titleTx.text = languageManager.GetTextValue("Story.Witch.Title");
				storyTx.text = languageManager.GetTextValue("Story.Witch.Text");
				break;
		}
	}
}
