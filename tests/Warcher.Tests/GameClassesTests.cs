/*
 * Checks the game's persistence and unlock data without loading a scene. DataManager values go
 * through PlayerPrefs, and the init calls write a default only where nothing is stored yet.
 * AchievementManager counts a property within a level and stores it only when a threshold is
 * reached, showing its popup at that moment. resetValues and carryValues decide whether a level's
 * counts are kept. ItemContainer parses the redeem-code file that CodeRedeemer also reads.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules of the game's own save store, achievements and redeem-code data that the jobs rest on.
public class GameClassesTests : GameTest {

	[Fact]
	public void DataManagerDefaultsAndRoundTripThroughPlayerPrefs(){
		DataManager data = DataManager.Instance;
		// Before any init call the music state reads 0. The init calls then store 1 (on) for music
		// and SFX, 1 for the tutorial, English as the language and 0 for the on-screen buttons.
		Assert.Equal (0, data.getMusicState ());
		data.initMusicData (); data.initSFXData (); data.initTutorialData (); data.initLanguageData (); data.initScrBttnData ();
		Assert.Equal (1, data.getMusicState ());
		Assert.Equal (1, data.getSFXState ());
		Assert.Equal (1, PlayerPrefs.GetInt ("TutorialActive"));
		Assert.Equal (WarcherGame.ENGLISH, data.getLanguage ());
		Assert.Equal (0, data.getData (DataManager.ScrBttnOn));

		data.setMusicOff ();
		data.setLanguage (WarcherGame.GERMAN);
		// A second init after setMusicOff and setLanguage keeps 0 and German, so init does not
		// overwrite a value that is already stored.
		data.initMusicData ();
		data.initLanguageData ();
		Assert.Equal (0, data.getMusicState ());
		Assert.Equal (WarcherGame.GERMAN, data.getLanguage ());
		// getTutorialState reads the same "TutorialActive" key that initTutorialData wrote, so
		// setting the key by hand changes what it returns.
		PlayerPrefs.SetInt ("TutorialActive", 0);
		Assert.Equal (0, data.getTutorialState ());
	}

	[Fact]
	public void AchievementIsStoredAndShownAtItsThresholdAndNotBefore(){
		AchievementManager achievements = new GameObject ("AchievementManager").AddComponent<AchievementManager> ();
		StandIn.Wire (achievements);
		// The popup is hidden first so that the asserts below see it being turned on by the
		// threshold and not left on by its own setup.
		achievements.achievementPopup.SetActive (false);
		StandIn.Step (1f / 60);
		achievements.initAchievements ();

		// Worked count: four uses of 1 stay below the threshold, so nothing is stored and there is
		// no popup. The fifth use stores 1 and shows the property key as the popup text.
		for (int i = 0; i < 4; i++) achievements.addPropertyVal (AchievementManager.ACH_USE_POTIONS, 1);
		Assert.Equal (0, DataManager.Instance.getData (AchievementManager.ACH_USE_POTIONS));
		Assert.False (achievements.achievementPopup.activeSelf);

		achievements.addPropertyVal (AchievementManager.ACH_USE_POTIONS, 1);
		Assert.Equal (1, DataManager.Instance.getData (AchievementManager.ACH_USE_POTIONS));
		Assert.True (achievements.achievementPopup.activeSelf);
		Assert.Equal (AchievementManager.ACH_USE_POTIONS, achievements.achievementText.text);
	}

	[Fact]
	public void RetriedLevelDropsItsCountsAndFinishedLevelKeepsThem(){
		AchievementManager achievements = new GameObject ("AchievementManager").AddComponent<AchievementManager> ();
		StandIn.Wire (achievements);
		StandIn.Step (1f / 60);
		achievements.initAchievements ();

		for (int i = 0; i < 4; i++) achievements.addPropertyVal (AchievementManager.ACH_USE_POTIONS, 1);
		// resetValues drops the four uses counted so far, so one more use only makes one of the
		// five needed and the stored value stays 0.
		achievements.resetValues ();
		achievements.addPropertyVal (AchievementManager.ACH_USE_POTIONS, 1);
		Assert.Equal (0, DataManager.Instance.getData (AchievementManager.ACH_USE_POTIONS));

		for (int i = 0; i < 3; i++) achievements.addPropertyVal (AchievementManager.ACH_USE_POTIONS, 1);
		// carryValues keeps the count of four across initAchievements, so the next single use
		// reaches five and stores 1.
		achievements.carryValues ();
		achievements.initAchievements ();
		achievements.addPropertyVal (AchievementManager.ACH_USE_POTIONS, 1);
		Assert.Equal (1, DataManager.Instance.getData (AchievementManager.ACH_USE_POTIONS));
	}

	[Fact]
	public void ItemContainerReadsTheRedeemCodeFile(){
		// The file must hold at least one undated SP code with tier 1 to 3, one Outfit code and
		// one dated code, and every entry needs a code.
		ItemContainer codes = ItemContainer.Load (CodeRedeemer.path);
		Assert.NotEmpty (codes.items);
		Assert.All (codes.items, item => Assert.False (string.IsNullOrEmpty (item.code)));
		Assert.Contains (codes.items, item => item.type == "SP" && item.date == "No_Date" && item.tier >= 1 && item.tier <= 3);
		Assert.Contains (codes.items, item => item.type == "Outfit");
		Assert.Contains (codes.items, item => item.date != "No_Date");
	}
}
