/*
 * Drives a settings panel in which each toggle handler reads its UI Toggle, sets the matching
 * label to a localized On or Off string, applies the effect to audio or controls and records the
 * choice through DataManager. Awake caches the singleton and LanguageManager before Start, and
 * every label update depends on that cached manager. Start prepares the screen-button data, then
 * after half a second restores GUI sound volume if the stored SFX state is 1. refreshToggleLang
 * only relabels, while changeLang steps the language around a fixed cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class SettingsWarcher : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake with no duplicate check, so the last instance to wake is the one held.
	/// </summary>
	public static SettingsWarcher Instance;
	public int isMusicOn;
	public int isSFXOn;
	public Toggle musicT;
	public Toggle sfxT;
	public Toggle tutorialT;
	public Toggle scrBttnT;
	public Text musicText;
	public Text sfxText;
	public Text tutoText;
	public Text scrBttnText;
	public Text langBttn;
	/// <summary>
	/// Cached in Awake; every label lookup uses only the "MM.Settings.On_Bttn" and
	/// "MM.Settings.Off_Bttn" keys through it.
	/// </summary>
	LanguageManager languageManager;

	void Awake(){
		Instance = this;
		languageManager = LanguageManager.Instance;
	}

	void Start () {
		DataManager.Instance.initScrBttnData ();
		StartCoroutine (activateGuiSound ());
	}
	/// <summary>
	/// Syncs the label and toggle to the stored ScrBttnOn value without applying the control type;
	/// any value other than 1, for example 0 or 2, counts as off.
	/// </summary>
	public void checkScrBttnLabels(){
		if (DataManager.Instance.getData (DataManager.ScrBttnOn) == 1) {
			scrBttnText.text = languageManager.GetTextValue ("MM.Settings.On_Bttn");
			scrBttnT.isOn = true;
		} else {
			scrBttnText.text = languageManager.GetTextValue ("MM.Settings.Off_Bttn");
			scrBttnT.isOn = false;
		}
	}
	/// <summary>
	/// Unlike checkScrBttnLabels, both branches end in screenButtonsToggle, so the control type,
	/// the stored value and ButtonControl all follow the stored setting too.
	/// </summary>
	public void checkControlsType(){
		if (DataManager.Instance.getData (DataManager.ScrBttnOn) == 1) {
			scrBttnT.isOn = true;
			screenButtonsToggle ();
		} else {
			scrBttnT.isOn = false;
			screenButtonsToggle ();
		}
	}
	public void screenButtonsToggle(){
		if (scrBttnT.isOn) {
			scrBttnText.text = languageManager.GetTextValue ("MM.Settings.On_Bttn");
			WarcherGame.currentControlType = WarcherGame.BUTTON_CONTROL;
			DataManager.Instance.setData (DataManager.ScrBttnOn, 1);
			// ButtonControl may not exist in the current scene, so it is checked before use.
			if (ButtonControl.Instance) {
				ButtonControl.Instance.activateButtonControl (true);
			}
		} else {
			scrBttnText.text = languageManager.GetTextValue ("MM.Settings.Off_Bttn");
			WarcherGame.currentControlType = WarcherGame.TOUCH_CONTROL;
			DataManager.Instance.setData (DataManager.ScrBttnOn, 0);
			if (ButtonControl.Instance) {
				ButtonControl.Instance.activateButtonControl (false);
			}
		}
	}
	public void musicToggle(){
		if (musicT.isOn) {
			musicText.text = languageManager.GetTextValue ("MM.Settings.On_Bttn");
			// While paused the music stays audible at 0.15 rather than full volume 1.
			if (PauseManager.isGamePaused) {
				MusicManager.musicMngr.currentLevelMusic.volume = 0.15f;
			} else {
				MusicManager.musicMngr.currentLevelMusic.volume = 1f;
			}
			// Play is called only when stopped, because calling it on a playing AudioSource
			// restarts the clip.
			if (!MusicManager.musicMngr.currentLevelMusic.isPlaying) {
				MusicManager.musicMngr.currentLevelMusic.Play ();
			}
			DataManager.Instance.setMusicOn ();
		} else {
			musicText.text = languageManager.GetTextValue ("MM.Settings.Off_Bttn");
			// Off mutes by volume instead of stopping, so the sources keep playing silently.
			MusicManager.musicMngr.currentLevelMusic.volume = 0f;
			MusicManager.musicMngr.statsSong.volume = 0f;
			MusicManager.musicMngr.shopSound.volume = 0f;
			DataManager.Instance.setMusicOff ();
		}
	}
	public void sfxToggle(){
		if (sfxT.isOn) {
			sfxText.text = languageManager.GetTextValue ("MM.Settings.On_Bttn");
			SoundEffects.Instance.setSFXActive (true);
			MusicManager.musicMngr.guiSound.volume = 1f;
			// guiSoundItem can be unassigned, hence the null check in both branches.
			if (MusicManager.musicMngr.guiSoundItem) {
				MusicManager.musicMngr.guiSoundItem.volume = 1f;
			}
			DataManager.Instance.setSFXOn ();
		} else {
			sfxText.text = languageManager.GetTextValue ("MM.Settings.Off_Bttn");
			SoundEffects.Instance.setSFXActive (false);
			MusicManager.musicMngr.guiSound.volume = 0f;
			if (MusicManager.musicMngr.guiSoundItem) {
				MusicManager.musicMngr.guiSoundItem.volume = 0f;
			}
			DataManager.Instance.setSFXOff ();
		}
	}
	/// <summary>
	/// Only raises volume when the stored SFX state is exactly 1; any other state leaves the GUI
	/// volumes as they are.
	/// </summary>
	public IEnumerator activateGuiSound(){
		yield return new WaitForSeconds (0.5f);
		if (DataManager.Instance.getSFXState () == 1) {
			MusicManager.musicMngr.guiSound.volume = 1f;
			if (MusicManager.musicMngr.guiSoundItem) {
				MusicManager.musicMngr.guiSoundItem.volume = 1f;
			}
		}
	}
	/// <summary>
	/// Relabels the toggles from their current isOn state without storing anything; the
	/// screen-button label instead comes from the stored value via checkScrBttnLabels.
	/// </summary>
	public void refreshToggleLang(){
		if (musicT.isOn) {
			musicText.text = languageManager.GetTextValue ("MM.Settings.On_Bttn");
		} else {
			musicText.text = languageManager.GetTextValue ("MM.Settings.Off_Bttn");
		}
		if (sfxT.isOn) {
			sfxText.text = languageManager.GetTextValue ("MM.Settings.On_Bttn");
		} else {
			sfxText.text = languageManager.GetTextValue ("MM.Settings.Off_Bttn");
		}
		if (tutorialT.isOn) {
			tutoText.text = languageManager.GetTextValue ("MM.Settings.On_Bttn");
		} else {
			tutoText.text = languageManager.GetTextValue ("MM.Settings.Off_Bttn");
		}
		checkScrBttnLabels ();
	}
	/// <summary>
	/// Stores the tutorial choice in DataManager; it has no other effect here.
	/// </summary>
	public void activateTutorial(){

		if (tutorialT.isOn) {
			tutoText.text = languageManager.GetTextValue ("MM.Settings.On_Bttn");
			DataManager.Instance.setTutorialOn ();
		} else {
			tutoText.text = languageManager.GetTextValue ("MM.Settings.Off_Bttn");
			DataManager.Instance.setTutorialOff ();
		}
	}
	///<summmary>
	/// Método que realiza el cambio de lenguaje.
	///</summary>
	public void changeLang(){
		// Cycles English, Spanish, Portuguese, French, German, Chinese, Chinese traditional, then
		// back to English; if the current language matches none of these, nothing changes. The new
		// language is stored before setLangChange is called in every branch except Spanish, and
		// only there is the button label set after that call.
		if(WarcherGame.currentLanguage == WarcherGame.ENGLISH){//Si el lenguaje actual es inglés
			DataManager.Instance.setLanguage (WarcherGame.SPANISH);
			LocalizationIngame.Instance.setLangChange ();
			langBttn.text="Español";
		}else if(WarcherGame.currentLanguage == WarcherGame.SPANISH){//Si el lenguaje actual es español
			DataManager.Instance.setLanguage (WarcherGame.PORTUGUESE);
			langBttn.text="Português";
			LocalizationIngame.Instance.setLangChange ();
		}else if(WarcherGame.currentLanguage == WarcherGame.PORTUGUESE){//Si el lenguaje actual es portugués
			DataManager.Instance.setLanguage (WarcherGame.FRENCH);
			langBttn.text="French";
			LocalizationIngame.Instance.setLangChange ();
		}else if(WarcherGame.currentLanguage == WarcherGame.FRENCH){//Si el lenguaje actual es francés
			DataManager.Instance.setLanguage (WarcherGame.GERMAN);
			langBttn.text="German";
			LocalizationIngame.Instance.setLangChange ();
		}else if(WarcherGame.currentLanguage == WarcherGame.GERMAN){//Si el lenguaje actual es alemán
			DataManager.Instance.setLanguage (WarcherGame.CHINESE);
			langBttn.text="Ch Simple";
			LocalizationIngame.Instance.setLangChange ();
		}else if(WarcherGame.currentLanguage == WarcherGame.CHINESE){//Si el lenguaje actual es chino simplificado
			DataManager.Instance.setLanguage (WarcherGame.CHINESE_TR);
			langBttn.text="Ch Trad";
			LocalizationIngame.Instance.setLangChange ();
		}else if(WarcherGame.currentLanguage == WarcherGame.CHINESE_TR){//Si el lenguaje actual es chino tradicional
			DataManager.Instance.setLanguage (WarcherGame.ENGLISH);
			langBttn.text="English";
			LocalizationIngame.Instance.setLangChange ();
		}
	}
}
