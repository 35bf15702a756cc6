/*
 * Keeps the game's saved settings and scores as integers in PlayerPrefs under string keys, through
 * one instance created on first use. The init methods write a default only when a key is missing,
 * so calling them before reading keeps earlier choices. Settings are stored as 1 for on and 0 for
 * off. Public key constants are meant for getData and setData; private ones are reached through
 * the named methods.
 */
using UnityEngine;

public class DataManager {

	private static DataManager instance;
	public static DataManager Instance {
		get {
			// The instance is created on the first access to Instance and reused after that.
			if (instance == null) {
				instance = new DataManager();
			}
			return instance;
		}
	}

	// Saved keys
	public const string SOUL_POINTS = "SoulPoints";
	public const string PLAY_TIMES = "PlayTimes";
	public const string DONT_SHOW_RATE = "DontShowRate";
	public const string DONT_SHOW_PROMO = "DontShowPromo";
	public const string SHOW_PROMO_TIMES = "ShowPromoTimes";
	public const string DONT_SHOW_LOGIN_POPUP = "DontShowLoginPopup";
	public const string IS_LOGGED_TO_GOOGLE = "IsLoggedToGoogle";
	public const string MAX_WAVE = "MaxWave";
	public const string BOSH_RUSH_MIN = "BossRushMin";
	public const string BOSH_RUSH_SEC = "BossRushSec";
	public const string BOSH_RUSH_HUN = "BossRushHun";
	public const string ScrBttnOn = "ScrBttnOn";

	private const string MUSIC = "MusicOn";
	private const string SFX = "SFXOn";
	private const string TUTORIAL = "TutorialActive";
	private const string TUTORIAL_SS = "TutorialSSViewed";
	private const string LANGUAGE = "Language";
	private const string BEST_SCORE = "BestScore";

	public int getData(string _key){
		// A key that was never saved reads as 0.
		return PlayerPrefs.GetInt(_key);
	}

	public void setData(string _key, int _value){
		PlayerPrefs.SetInt(_key, _value);
	}

	void initData(string _key, int _default){
		// An existing value, such as a player's earlier choice, is never overwritten.
		if (!PlayerPrefs.HasKey(_key)) {
			PlayerPrefs.SetInt(_key, _default);
		}
	}

	// MUSIC
	public void initMusicData(){
		initData(MUSIC, 1);
	}
	public int getMusicState(){
		return getData(MUSIC);
	}
	public void setMusicOn(){
		setData(MUSIC, 1);
	}
	public void setMusicOff(){
		setData(MUSIC, 0);
	}

	// SFX
	public void initSFXData(){
		initData(SFX, 1);
	}
	public int getSFXState(){
		return getData(SFX);
	}
	public void setSFXOn(){
		setData(SFX, 1);
	}
	public void setSFXOff(){
		setData(SFX, 0);
	}

	// TUTORIAL
	public void initTutorialData(){
		initData(TUTORIAL, 1);
	}
	public int getTutorialState(){
		return getData(TUTORIAL);
	}
	public void setTutorialOn(){
		setData(TUTORIAL, 1);
	}
	public void setTutorialOff(){
		setData(TUTORIAL, 0);
	}
	public void setTutorialSSViewedOn(){
		setData(TUTORIAL_SS, 1);
	}
	public void setTutorialSSViewedOff(){
		setData(TUTORIAL_SS, 0);
	}

	// SCREEN BUTTONS (off = touch control)
	public void initScrBttnData(){
		// The default of 0 leaves the screen buttons off, which means touch control.
		initData(ScrBttnOn, 0);
	}

	// LANGUAGE
	public void initLanguageData(){
		// The language defaults to WarcherGame.ENGLISH.
		initData(LANGUAGE, WarcherGame.ENGLISH);
	}
	public int getLanguage(){
		return getData(LANGUAGE);
	}
	public void setLanguage(int _language){
		setData(LANGUAGE, _language);
	}

	// BEST SCORE
	public int getBestScore(){
		// Before any score is saved this returns 0.
		return getData(BEST_SCORE);
	}
	public void setBestScore(int _score){
		setData(BEST_SCORE, _score);
	}
}
