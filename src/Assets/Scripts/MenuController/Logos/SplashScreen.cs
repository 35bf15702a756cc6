/*
 * Shows the splash logo, then loads the "Intro" scene. Start applies the saved SFX setting, hides
 * the loading canvas, starts the timed chain and localizes the loading text. After 1 second the
 * chain plays the splash sound and swaps in openEyeLogo. After 2 more seconds it starts an async
 * load, and it shows the loading canvas instead of the logo until the load finishes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using SmartLocalization;
using UnityEngine.UI;

public class SplashScreen : MonoBehaviour {

	private GUITexture logo;

	public  Sprite  		 openEyeLogo;
	public	Image			 logoImage;
	public  Canvas 			 loadingCanvas;
	public 	Text 			 loadingTx;

	private LanguageManager 	languageManager; 

	void Start () {
		checkSoundOptions ();
		this.loadingCanvas.enabled = false;
		StartCoroutine ("showOpenEyeLogo");
		init ();
	}

	public void init(){
		languageManager = LanguageManager.Instance;
		// The language is switched before GetTextValue, so "GUI.Loading" comes back in the current
		// language.
		languageManager.ChangeLanguage (LocalizationManager.Instance.getCurrentLang());

		loadingTx.text 	 = languageManager.GetTextValue ("GUI.Loading");
	}
	public void checkSoundOptions(){
		DataManager.Instance.initSFXData ();
		// A stored state of 1 enables effects, and any other value disables them.
		if (DataManager.Instance.getSFXState () == 1) {
			SoundEffects.Instance.setSFXActive (true);

		} else {
			SoundEffects.Instance.setSFXActive (false);
		}
	}

	public IEnumerator showOpenEyeLogo()
	{	
		yield return new WaitForSeconds (1f);

		SoundEffects.Instance.Splash ();
		logoImage.sprite = openEyeLogo;

		StartCoroutine ("keepLooking");
	}

	public IEnumerator keepLooking()
	{
		yield return new WaitForSeconds (2f);
		StartCoroutine ("LoadMainMenu");
	}

	public IEnumerator LoadMainMenu() 
	{
		AsyncOperation async = SceneManager.LoadSceneAsync("Intro"); 
		// Each pass yields one frame, and the UI toggles are reapplied until the scene load
		// reports done.
		while (!async.isDone) 
		{
			logoImage.enabled = false;
			this.loadingCanvas.enabled = true;
			yield return 0;
		}
	}

}
