/*
 * Drives the main menu. It switches which canvases are enabled for the start, game-mode, vault,
 * settings, credits and leave menus, loads other scenes behind a loading screen, and picks one of
 * three entrances in Start. The animated entrance is a timed coroutine chain (title, camera shake,
 * sliding buttons, overlay fade) that ends by offering the rate, promotion and Google login
 * popups. Returning from stories opens the vault with the stories popup, and otherwise the title
 * appears at once. Each frame it retries the GameCenter report until that succeeds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using FyberPlugin;

public class UIManagerScript : MonoBehaviour {

	public static UIManagerScript Instance;

	[Header("Canvas")]
    public Canvas SettingsCanvas;
    public Canvas StartButtons;
    public Canvas ChooseModeButtons;
    public Canvas VaultButtons;
    public Canvas MarketMenu;
    public Canvas LeaveMenu;
    public Canvas CreditsMenu;
    /// <summary>
    /// Static, so the last menu name survives scene loads. Each Show method updates it.
    /// </summary>
    public static string CurrentMenu = "MainMenu";
  	public GameObject loadingCanvas;
  	public GameObject loadingCoronya;

	[Header("Music")]
	public Toggle musicT;
	public AudioSource music;
	private int isMusicOn;
	private int isSFXOn;
	public Toggle tutoToggle;
	public AudioSource guiSound;

	[Header("Animated Intro")]
	public RectTransform starButtonsPanel;
	public RectTransform mainTitle;
	public Image gameModeTitle;
	public Image vaultTitle;
	public GameObject mainPanelFade;

	[Header("Overlay")]
	public Text bestScoreLabel;
	public Text bestScoreNumbers;
	public GameObject backButon;
	public Image settingsButon;
	public Image twitterButon;
	public Image facebookButon;
	public Text bribeRioLabel;
	public RectTransform starButtonsPos;
	public CanvasGroup fadeCanvasGroup;
	public LocalizationMainMenu localization;
	/// <summary>
	/// ShowLoading deactivates every entry before a scene load.
	/// </summary>
	public List<GameObject> canvasMM;

    /// <summary>
    /// False while the animated intro runs. FadeToBlack sets it true at the end of that intro, and
    /// the non-animated paths set it true at once.
    /// </summary>
    public bool entranceAnimationDone;

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
    	AchievementManager.Instance.initAchievements();
        SettingsCanvas.enabled = false;
        StartButtons.enabled = true;
        ChooseModeButtons.enabled = false;
        VaultButtons.enabled = false;
        LeaveMenu.enabled = false;
        CreditsMenu.enabled = false;
        gameModeTitle.GetComponent<Image>().color = new Color(255, 255, 255, 255);
        gameModeTitle.gameObject.SetActive(false);
        vaultTitle.gameObject.SetActive(false);
  		checkTuto();
  		// showAnimIntro takes priority when both flags are set.
  		if(WarcherGame.showAnimIntro){
  			entranceAnimationDone = false;
  			StartCoroutine("showTitle");
  		}else if(WarcherGame.backFromStories){
			showTitleOnStories();
			// Registers the vault and then the stories view with MainMenuBackSys, matching the
			// screens that showTitleOnStories opens.
			MainMenuBackSys.Instance.addMenu(MainMenuBackSys.VAULT);
			MainMenuBackSys.Instance.addMenu(MainMenuBackSys.STORIES);
  		}else{
  			showTitleNormal();
  		}
		string appId = "YOUR_APP_ID";        // enter your app id
        string securityToken = "YOUR_SECURITY_TOKEN"; // enter your security token

        // The returned Settings object is kept in the static field at the end of the class.
        settings = Fyber.With(appId)
			            .WithSecurityToken(securityToken)
			            .Start();
    }

    void Update() {
    	// While not signed in, reportGameCenterInfo returns without setting gameCenterReported, so
    	// this call repeats every frame until sign-in succeeds.
    	if(!WarcherGame.gameCenterReported){
	   		GameCenter.Instance.reportGameCenterInfo();
	   	}
    }

    public void checkTuto() {
		// Tutorial data is initialized before its state is copied into the toggle.
		DataManager.Instance.initTutorialData();
    	if(DataManager.Instance.getTutorialState() == 1){
			tutoToggle.isOn = true;
		}else{
			tutoToggle.isOn = false;
		}
    }

    public void activateTutorial() {
    	if(tutoToggle.isOn){
	    	// Writes straight to PlayerPrefs under "TutorialActive" rather than going through
	    	// DataManager.
	    	PlayerPrefs.SetInt("TutorialActive", 1);
	    }else{
	    	PlayerPrefs.SetInt("TutorialActive", 0);
	    }
    }

    public void ShowChooseButtons()
    {
    	// Alpha 0 hides the main title while the game-mode sub-title is shown; ShowStartButtons
    	// restores it.
    	mainTitle.GetComponent<Image>().color = new Color(255, 255, 255, 0);
    	gameModeTitle.gameObject.SetActive(true);
    	localization.setSubTitleLang(TitleLang.GameMode);
        StartButtons.enabled = false;
        ChooseModeButtons.enabled = true;
		CurrentMenu = "ChooseModeMenu";
    }

    public void ShowVaultButtons()
    {
    	mainTitle.GetComponent<Image>().color = new Color(255, 255, 255, 0);
    	vaultTitle.gameObject.SetActive(true);
    	localization.setSubTitleLang(TitleLang.Vault);
        StartButtons.enabled = false;
        VaultButtons.enabled = true;
		CurrentMenu = "VaultMenu";
    }

    public void ShowStartButtons()
    {
    	mainTitle.GetComponent<Image>().color = new Color(255, 255, 255, 255);
    	gameModeTitle.gameObject.SetActive(false);
    	vaultTitle.gameObject.SetActive(false);
        ChooseModeButtons.enabled = false;
        StartButtons.enabled = true;
        VaultButtons.enabled = false;
		CurrentMenu = "MainMenu";
    }

    public void StartGame(int _type)
    {
        // An unknown type leaves currentMode unchanged but still loads character select.
        if(_type == WarcherGame.STORY_MODE){
        	WarcherGame.currentMode = WarcherGame.STORY_MODE;
        }else if(_type == WarcherGame.ARCADE_MODE){
        	WarcherGame.currentMode = WarcherGame.ARCADE_MODE;
        }else if(_type == WarcherGame.BOSS_RUSH_MODE){
        	WarcherGame.currentMode = WarcherGame.BOSS_RUSH_MODE;
        }
        StartCoroutine(LoadSceneAsync(GameScenes.CHAR_SEL_S));
    }

    public void loadMarket() {
    	StartCoroutine(LoadSceneAsync(GameScenes.MARKET_S));
    }

    public void loadCredits() {
    	StartCoroutine(LoadSceneAsync("Credits"));
    }

    public IEnumerator LoadSceneAsync(string _scene) {
    	// Hides the menu canvases and shows the loading screen before the load begins.
    	ShowLoading();
        AsyncOperation async = SceneManager.LoadSceneAsync(_scene);
        while (!async.isDone) {
            yield return 0;
        }
	}

    public void ShowLoading() {
    	foreach (GameObject cMM in canvasMM){
			cMM.SetActive(false);
		}
    	loadingCoronya.SetActive(true);
    	loadingCanvas.SetActive(true);
    }

    public void ShowSettings()
    {
    	MusicManager.musicMngr.checkSFX();
        // Toggles the settings canvas. The SFX state is checked before the canvas opens and the
        // control type after.
        SettingsCanvas.enabled = !SettingsCanvas.enabled;
        SettingsWarcher.Instance.checkControlsType();
    }

    public void CloseSettings()
    {
        SettingsCanvas.enabled = false;
    }

    public void ShowMarket()
    {
        MarketMenu.enabled = true;
    }

    public void AskToLeave(int answer)
    {
        //Yes - No
        if (answer == 1)
        {
            Application.Quit();
        }
        else
        {
            LeaveMenu.enabled = false;
        }
    }

    public void ToggleCredits()
    {
        CreditsMenu.enabled = !CreditsMenu.enabled;
    }

    public void onBackPressed(){
    }

    public void openFacebook(){
		Application.OpenURL("https://www.facebook.com/ExampleStudio?fref=ts");    	
    }

    public void openTwitter(){
		Application.OpenURL("https://twitter.com/ExampleStudio");    	
    }
    public void openMoreGames(){
    	Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");	
    }

    public void showTitleOnStories() {
		entranceAnimationDone = true;
		// Clears the flag so later main menu loads take the normal path.
		WarcherGame.backFromStories = false;
    	showTitleNormal();
    	ShowVaultButtons();
    	StoriesMenu.Instance.showStoriesPopup();
    }

    public void showTitleNormal() {
    	entranceAnimationDone = true;
    	mainPanelFade.SetActive(false);
    	mainTitle.GetComponent<Image>().color = new Color(255, 255, 255, 255);
    	// A duration of 0 snaps the buttons to starButtonsPos instead of animating them.
    	iTween.MoveTo(starButtonsPanel.gameObject, starButtonsPos.position, 0);
    	// Setting alpha directly skips FadeToBlack, so this path never triggers the rate,
    	// promotion or login popups.
    	fadeCanvasGroup.alpha = 1;
    }

    public IEnumerator showTitle() {
    	// Intro timeline: title, slash sound and shake at 2.5 s, shake stops 0.2 s later, buttons
    	// start sliding at 3.0 s, and the overlay fade starts at 3.5 s.
    	yield return new WaitForSeconds(2.5f);
    	mainPanelFade.SetActive(false);
    	LevelUpBackground.lvlUpBack.activate();
    	mainTitle.GetComponent<Image>().color = new Color(255, 255, 255, 255);
    	// These coroutines are started by name, so renaming any of them breaks the chain.
    	StartCoroutine("showStartButtons");
    	CameraShake.camShk.start2Shake();
    	StartCoroutine("stopShake");
    	SoundEffects.Instance.playMainTitleSlash();
    }

    public IEnumerator showStartButtons() {
    	yield return new WaitForSeconds(0.5f);
    	iTween.MoveTo(starButtonsPanel.gameObject, starButtonsPos.position, 0.5f);
    	StartCoroutine("showOverlay");
    }

    public IEnumerator stopShake() {
    	yield return new WaitForSeconds(0.2f);
    	CameraShake.camShk.enabled = false;
    }

    public IEnumerator showOverlay() {
    	yield return new WaitForSeconds(0.5f);
    	StartCoroutine(FadeToBlack(5));
    }

    public IEnumerator FadeToBlack(float speed){
    	// At speed 5, alpha rises by about 5 per second, so a fade from 0 takes roughly 0.2 s.
    	while (fadeCanvasGroup.alpha < 1) {
    		fadeCanvasGroup.alpha += speed * Time.deltaTime;
    		yield return null;
    	}
    	entranceAnimationDone = true;
    	RateThisGame.Instance.checkPopup();
    	PromotionManager.Instance.showPromotion();
    	// The login popup appears only while DONT_SHOW_LOGIN_POPUP is 0; declining it or signing
    	// in sets the value to 1.
    	if(DataManager.Instance.getData(DataManager.DONT_SHOW_LOGIN_POPUP) == 0) {
    		GameCenter.Instance.showLoginPopup();
    	}
    }

    private static FyberPlugin.Settings settings;
}
