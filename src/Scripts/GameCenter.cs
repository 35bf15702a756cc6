/*
 * Connects the main menu to Google Play Games through Unity's Social API. Start activates the
 * platform and restores a remembered sign-in, and the login popup and toggle button drive sign-in
 * and sign-out, saving the choice through DataManager. Once signed in, reportGameCenterInfo loads
 * the account's unlocked achievements, re-reports locally completed ones the account lacks, and
 * submits the best boss-rush time and arcade wave as leaderboard scores. Achievement progress goes
 * out as a 0–100 percentage under an Android id looked up from the internal name, and unknown
 * names map to "undefined". A successful sign-in also requests player stats and picks a promotion
 * type from them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using GooglePlayGames.BasicApi;


public class GameCenter : MonoBehaviour {

	/// <summary>
	/// Set in Awake. Other scripts reach the component through this field, so only the last
	/// GameCenter awakened is visible.
	/// </summary>
	public static GameCenter Instance;
	public string leaderBossRushId = "bossRushTime";
	public string leaderArcadeId = "leaderWaves";

	/// <summary>
	/// Leaderboard ids that reportGameCenterInfo passes to reportLeaderScore for the boss-rush time
	/// and the arcade waves.
	/// </summary>
	public string android_leaderBossRushId = "CgkI2qyh18QbEAIQGA";
	public string android_leaderArcadeId = "CgkI2qyh18QbEAIQAg";

	[Header("Google Play Stuff")]
	public GameObject googlePlayLoginPopup;
	public GameObject googlePlayBttn;
	public Sprite gPlayLogged;
	public Sprite gPlayNotLogged;

	/// <summary>
	/// Achievement ids the signed-in account already has. They are filled by the reportAchievements
	/// callback and checked by compareGameCenterAch to avoid re-reporting.
	/// </summary>
	private List<string> unlockedAchList = new List<string>();

	/// <summary>
	/// Internal achievement names. Each is looked up in DataManager, where 1 marks it completed,
	/// and mapped through getAndroidAchId before reporting.
	/// </summary>
	public List<string> achList = new List<string>();

	void Awake() {
		Instance = this;
	}

	public void showLoginPopup() {
		googlePlayLoginPopup.SetActive(true);
		// Registers the popup with MainMenuBackSys as the GOOGLE_LOGIN menu while it is open.
		MainMenuBackSys.Instance.addMenu(MainMenuBackSys.GOOGLE_LOGIN);
	}

	public void hideLoginPopup() {
		googlePlayLoginPopup.SetActive(false);
	}

	public void loginToGoogle() {
		checkAuthentication();
	}

	public void noLoginToGoogle() {
		// Stores the refusal, so FadeToBlack in UIManagerScript no longer shows this popup on
		// later visits to the menu.
		DataManager.Instance.setData(DataManager.DONT_SHOW_LOGIN_POPUP, 1);
		hideLoginPopup();
	}

	public void setButtonLogIn (){
		googlePlayBttn.GetComponent<Image>().overrideSprite = gPlayLogged;
		// Start reads this stored flag to attempt sign-in automatically on the next launch.
		DataManager.Instance.setData(DataManager.IS_LOGGED_TO_GOOGLE, 1);
	}

	public void setButtonLogOut (){
		googlePlayBttn.GetComponent<Image>().overrideSprite = gPlayNotLogged;
		DataManager.Instance.setData(DataManager.IS_LOGGED_TO_GOOGLE, 0);
	}

	/// <summary>
	/// Acts as a toggle: it signs in when the local user isn't authenticated, and otherwise signs
	/// out of Play Games and clears the stored flag.
	/// </summary>
	public void googlePlayButtonPress(){
		if (!Social.localUser.authenticated) {
			checkAuthentication();
		}else{
			GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
			setButtonLogOut();
		}
	}

	// Use this for initialization
	void Start () {		
		// Play Games is only set up in the main menu scene; in every other scene Start returns
		// before touching the platform or the button.
		if(SceneManager.GetActiveScene().name != GameScenes.MAIN_MENU_S){
			return;
		}else{
			googlePlayBttn.SetActive(true);			
		}
		Debug.Log("Checking Loging to platform");

		GooglePlayGames.BasicApi.PlayGamesClientConfiguration config =
		        new PlayGamesClientConfiguration.Builder().Build();
		    GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);

		    GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
		    // Activate makes Play Games the platform behind Unity's Social calls, so it has to run
		    // before checkAuthentication and every Social call below.
		    GooglePlayGames.PlayGamesPlatform.Activate();
		// Only users with the stored logged-in flag are signed in automatically; everyone else
		// waits for the popup or the button.
		if(DataManager.Instance.getData(DataManager.IS_LOGGED_TO_GOOGLE) == 1){
			checkAuthentication();
		}

		// The button sprite reflects whatever authentication state is known at this moment.
		if(Social.localUser.authenticated){
			setButtonLogIn();
		}else{
			setButtonLogOut();
		}
	}

    public void reportAchievements() {
    	if(!Social.localUser.authenticated){
    		return;
    	}
	    // Appends each loaded id to unlockedAchList. An empty result adds nothing.
	    Social.LoadAchievements(achievements => {
	        if (achievements.Length > 0) {
	            foreach (var achievement in achievements) {
	            	unlockedAchList.Add(achievement.id);
	            }
	        }
	    });
    }

	public bool checkAuthentication() {
		// Hides the popup whichever path started sign-in; the null check lets this run where no
		// popup is assigned.
		if(googlePlayLoginPopup) {
			googlePlayLoginPopup.SetActive(false);
		}
		bool result = false;
		// When already signed in, returns true right away without authenticating again.
		if(Social.localUser.authenticated) { 
			return true;
		}
		Social.localUser.Authenticate ((bool succes) => {
			result = succes; 
			if(result) {
				// A successful sign-in also suppresses the login popup from then on.
				DataManager.Instance.setData(DataManager.DONT_SHOW_LOGIN_POPUP, 1);
				setButtonLogIn();
				// Player stats are requested only in the main menu scene.
				if(SceneManager.GetActiveScene().name.Contains(GameScenes.MAIN_MENU_S)) {
					((PlayGamesLocalUser)Social.localUser).GetStats (((rc, stats) => 
			        {
				        Debug.Log(stats.NumberOfPurchases + " Number of purchases"); 
				        // A positive response code takes the TYPE_A path without reading the
				        // stats.
				        if(rc > 0){ // ERROR
				        	Debug.Log("Promo Test 3"); 
				        	PromotionManager.Instance.setPromoType(PromotionManager.Instance.TYPE_A);
				        }else{
				        	if(stats.HasSpendPercentile()){
				        		// Players above the 0.7 spend percentile get TYPE_B. Lower
				        		// percentiles, and stats without a percentile, get TYPE_A.
				        		if(stats.SpendPercentile > 0.7){
						        	Debug.Log("Promo Test 1"); 
						        	PromotionManager.Instance.setPromoType(PromotionManager.Instance.TYPE_B);
					        	}else{
					        		Debug.Log("Promo Test 2"); 
					        		PromotionManager.Instance.setPromoType(PromotionManager.Instance.TYPE_A);
					        	}
				        	}else{
				        		Debug.Log("Promo Test 3"); 
				        		PromotionManager.Instance.setPromoType(PromotionManager.Instance.TYPE_A);
				        	}
				        }
			        }
			        ));
				}
			}
		});
		return result;
	}

    /// <summary>
    /// Returns early until the user is authenticated and leaves gameCenterReported false, so
    /// UIManagerScript.Update calls this again the next frame.
    /// </summary>
    public void reportGameCenterInfo() {
    	if(!Social.localUser.authenticated) {
            return;
        }
		reportAchievements();
	    compareGameCenterAch();

	    // The boss-rush time is counted in hundredths of a second: 2 min 5 s 30 gives 2*6000 +
	    // 5*100 + 30 = 12530.
	    int bossRushTime = DataManager.Instance.getData(DataManager.BOSH_RUSH_MIN)*60*100
	    		+ DataManager.Instance.getData(DataManager.BOSH_RUSH_SEC)*100
	    		+ DataManager.Instance.getData(DataManager.BOSH_RUSH_HUN);

	    // Scores of zero or less are not submitted.
	    if(bossRushTime > 0) {
	    	reportLeaderScore(bossRushTime, android_leaderBossRushId);
	    }

	    int arcadeMaxWaves = DataManager.Instance.getData(DataManager.MAX_WAVE);
	    if(arcadeMaxWaves > 0) {
	    	reportLeaderScore(arcadeMaxWaves, android_leaderArcadeId);
	    }
	    // Set after the reports are sent, which stops the per-frame retry in
	    // UIManagerScript.Update.
	    WarcherGame.gameCenterReported = true;
    }

    public void reportAchievement(string _name, int _val, int _maxVal) {
    	// Guards the division in getAchPercent against a zero or negative maximum.
    	if(_maxVal <= 0){
    		return;
    	}
		float achPercent = getAchPercent(_val, _maxVal);
		// Reports only when signed in, when the DataManager value under _name is still 0, and when
		// the percentage is above 0. For example, 3 of 4 reports 75.
		if(Social.localUser.authenticated &&
    		DataManager.Instance.getData(_name) == 0 &&
		  	achPercent > 0){
	        Social.ReportProgress(getAndroidAchId(_name), achPercent, result => {
				string msg = result ? "Reported achievement" : "Failed to report achievement";
				});
    	}
    }

    public void showAchievementsUI(){
        Social.ShowAchievementsUI(); // Android
    }

    public void showLeadersUI(int _type) {
	    Social.ShowLeaderboardUI ();
    }

    public void reportLeaderScore(long _score, string _id) {
    	if(Social.localUser.authenticated){
    		Social.ReportScore(_score, _id, (bool success) => {
				string msg = success ? "Reported score successfully" : "Failed to report score";
			});
    	}
    }

    /// <summary>
    /// Calls the iOS Game Center platform directly and ignores its result.
    /// </summary>
    public void resetAchievements() {
    	UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ResetAllAchievements((bool resetResult) => {
    	});
    }

    /// <summary>
    /// Maps an internal achievement name to its iOS id by exact, case-sensitive comparison. Any
    /// other name returns "undefined".
    /// </summary>
    public string getIphoneAchId(string _name) {
    	if(_name.Equals("CompleteLevel1")){
    		return "achBaiart";
    	}
    	if(_name.Equals("CompleteLevel2")){
    		return "achMaroke";
    	}
    	if(_name.Equals("CompleteLevel3")){
    		return "achGhlem";
    	}
    	if(_name.Equals("CompleteLevel4")){
    		return "achStorne";
    	}
    	if(_name.Equals("CompleteLevel5")){
    		return "achTalany";
    	}
    	if(_name.Equals("CompleteLevel6")){
    		return "achEletell";
    	}
    	if(_name.Equals("CompleteLevel7")){
    		return "achNebun";
    	}
    	if(_name.Equals("CompleteLevel8")){
    		return "achStory";
    	}
    	if(_name.Equals("CompleteBossRush")){
    		return "achBRush";
    	}
    	if(_name.Equals("CompleteArcadeWaves")){
    		return "achArcade";
    	}
    	if(_name.Equals("UnlockSoundTest")){
    		return "achSong";
    	}
    	if(_name.Equals("ReadIntroStory")){
    		return "achRead";
    	}
    	if(_name.Equals("CastSS")){
    		return "achSS6";
    	}
    	if(_name.Equals("UsePotions")){
    		return "achPotion";
    	}
    	if(_name.Equals("UseElvishPotions")){
    		return "achEPotion";
    	}
    	if(_name.Equals("Combo")){
    		return "achCombo";
    	}
    	if(_name.Equals("Flawless")){
    		return "achBFlawless";
    	}
    	if(_name.Equals("FlawlessTower")){
    		return "achTPerfect";
    	}
    	if(_name.Equals("SoulOrb")){
    		return "achOrbs";
    	}
    	if(_name.Equals("SSLevel3")){
    		return "ach3SS";
    	}
    	return "undefined";
    }

    /// <summary>
    /// Maps the same internal names as getIphoneAchId to Play Games ids. getAchName reverses the
    /// iOS mapping, not this one.
    /// </summary>
    public string getAndroidAchId(string _name) {
    	if(_name.Equals("CompleteLevel1")){
    		return "CgkI2qyh18QbEAIQBA";
    	}
    	if(_name.Equals("CompleteLevel2")){
    		return "CgkI2qyh18QbEAIQBQ";
    	}
    	if(_name.Equals("CompleteLevel3")){
    		return "CgkI2qyh18QbEAIQBg";
    	}
    	if(_name.Equals("CompleteLevel4")){
    		return "CgkI2qyh18QbEAIQBw";
    	}
    	if(_name.Equals("CompleteLevel5")){
    		return "CgkI2qyh18QbEAIQCA";
    	}
    	if(_name.Equals("CompleteLevel6")){
    		return "CgkI2qyh18QbEAIQCQ";
    	}
    	if(_name.Equals("CompleteLevel7")){
    		return "CgkI2qyh18QbEAIQCg";
    	}
    	if(_name.Equals("CompleteLevel8")){
    		return "CgkI2qyh18QbEAIQCw";
    	}
    	if(_name.Equals("CompleteBossRush")){
    		return "CgkI2qyh18QbEAIQDA";
    	}
    	if(_name.Equals("CompleteArcadeWaves")){
    		return "CgkI2qyh18QbEAIQDQ";
    	}
    	if(_name.Equals("UnlockSoundTest")){
    		return "CgkI2qyh18QbEAIQDg";
    	}
    	if(_name.Equals("ReadIntroStory")){
    		return "CgkI2qyh18QbEAIQDw";
    	}
    	if(_name.Equals("CastSS")){
    		return "CgkI2qyh18QbEAIQEg";
    	}
    	if(_name.Equals("UsePotions")){
    		return "CgkI2qyh18QbEAIQEA";
    	}
    	if(_name.Equals("UseElvishPotions")){
    		return "CgkI2qyh18QbEAIQEQ";
    	}
    	if(_name.Equals("Combo")){
    		return "CgkI2qyh18QbEAIQEw";
    	}
    	if(_name.Equals("Flawless")){
    		return "CgkI2qyh18QbEAIQFA";
    	}
    	if(_name.Equals("FlawlessTower")){
    		return "CgkI2qyh18QbEAIQFQ";
    	}
    	if(_name.Equals("SoulOrb")){
    		return "CgkI2qyh18QbEAIQFg";
    	}
    	if(_name.Equals("SSLevel3")){
    		return "CgkI2qyh18QbEAIQFw";
    	}

    	return "undefined";
    }

    /// <summary>
    /// Inverse of getIphoneAchId: turns an iOS id back into the internal name, or returns
    /// "undefined" when the id isn't listed.
    /// </summary>
    public string getAchName(string _name) {
    	if(_name.Equals("achBaiart")){
    		return "CompleteLevel1";
    	}
    	if(_name.Equals("achMaroke")){
    		return "CompleteLevel2";
    	}
    	if(_name.Equals("achGhlem")){
    		return "CompleteLevel3";
    	}
    	if(_name.Equals("achStorne")){
    		return "CompleteLevel4";
    	}
    	if(_name.Equals("achTalany")){
    		return "CompleteLevel5";
    	}
    	if(_name.Equals("achEletell")){
    		return "CompleteLevel6";
    	}
    	if(_name.Equals("achNebun")){
    		return "CompleteLevel7";
    	}
    	if(_name.Equals("achStory")){
    		return "CompleteLevel8";
    	}
    	if(_name.Equals("achBRush")){
    		return "CompleteBossRush";
    	}
    	if(_name.Equals("achArcade")){
    		return "CompleteArcadeWaves";
    	}
    	if(_name.Equals("achSong")){
    		return "UnlockSoundTest";
    	}
    	if(_name.Equals("achRead")){
    		return "ReadIntroStory";
    	}
    	if(_name.Equals("achSS6")){
    		return "CastSS";
    	}
    	if(_name.Equals("achPotion")){
    		return "UsePotions";
    	}
    	if(_name.Equals("achEPotion")){
    		return "UseElvishPotions";
    	}
    	if(_name.Equals("achCombo")){
    		return "Combo";
    	}
    	if(_name.Equals("achBFlawless")){
    		return "Flawless";
    	}
    	if(_name.Equals("achTPerfect")){
    		return "FlawlessTower";
    	}
    	if(_name.Equals("achOrbs")){
    		return "SoulOrb";
    	}
    	if(_name.Equals("ach3SS")){
    		return "SSLevel3";
    	}
    	return "undefined";
    }

    /// <summary>
    /// Integer percentage rounded down: 3 of 4 gives 300/4 = 75, and 1 of 3 gives 33. A current
    /// value above the total gives more than 100.
    /// </summary>
    public long getAchPercent(int _currVal, int _totalVal) {
    	return _currVal*100/_totalVal;
    }

    public void compareGameCenterAch() {
    	// Works only in the main menu. For each locally completed entry in achList that the
    	// account lacks, it reports 100% progress.
    	if(!SceneManager.GetActiveScene().name.Contains(GameScenes.MAIN_MENU_S)) {
    		return;
    	}
    	int index = 0;
    	foreach (var item in achList) {
    		index ++;
    		// Entries whose DataManager value isn't 1 are passed over.
    		if(DataManager.Instance.getData(item) != 1) {
    		}else{
    			// The check uses the Android id because unlockedAchList holds the ids returned by
    			// Social.LoadAchievements.
    			if(unlockedAchList.Contains(getAndroidAchId(item))) {
    				continue;
    			}else {
					if(Social.localUser.authenticated){
				        Social.ReportProgress(getAndroidAchId(item), 100, result => {
							string msg = result ? "Reported achievement" : "Failed to report achievement";
							});
			    	}
    			}
    		}
    	}
    }
}
