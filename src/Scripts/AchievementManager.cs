using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class AchievementManager : MonoBehaviour {

	public static AchievementManager Instance;

	// Achievements fed by a counted property (property name = achievement name, as GameCenter knows them)
	public const string ACH_READ = "ReadIntroStory";
	public const string ACH_SOUND_TEST = "UnlockSoundTest";
	public const string ACH_USE_POTIONS = "UsePotions";
	public const string ACH_USE_ELV_POTION = "UseElvishPotions";
	public const string ACH_USE_SOUL_ORB = "SoulOrb";
	public const string ACH_USE_SS = "CastSS";
	public const string ACH_USE_SS3 = "SSLevel3";
	public const string ACH_COMBO = "Combo";
	public const string ACH_BOSS_RUSH = "CompleteBossRush";

	// Combo multiplier from which ComboManager counts ACH_COMBO
	public int comboNum = 50;

	[Header("Popup")]
	public GameObject achievementPopup;
	public Text achievementText;
	public float popupTime = 2.5f;

	// Value each property needs to unlock its achievement
	private Dictionary<string, int> thresholds = new Dictionary<string, int> {
		{ACH_READ, 1},
		{ACH_SOUND_TEST, 1},
		{ACH_USE_POTIONS, 5},
		{ACH_USE_ELV_POTION, 5},
		{ACH_USE_SOUL_ORB, 10},
		{ACH_USE_SS, 6},
		{ACH_USE_SS3, 1},
		{ACH_COMBO, 100},
		{ACH_BOSS_RUSH, 1}
	};

	// Counts kept from finished levels (saved) and counts of the level being played
	private Dictionary<string, int> savedValues = new Dictionary<string, int>();
	private Dictionary<string, int> levelValues = new Dictionary<string, int>();

	void Awake(){
		Instance = this;
	}

	public void initAchievements(){
		savedValues.Clear();
		levelValues.Clear();
		foreach (string property in thresholds.Keys) {
			savedValues[property] = DataManager.Instance.getData(property + "Count");
		}
	}

	public void addPropertyVal(string _property, int _value){
		if (!thresholds.ContainsKey(_property) || DataManager.Instance.getData(_property) == 1) {
			return;
		}
		levelValues[_property] = getLevelValue(_property) + _value;

		if (getSavedValue(_property) + getLevelValue(_property) >= thresholds[_property]) {
			unlockAchievement(_property);
		}
	}

	// A finished level keeps its counts
	public void carryValues(){
		foreach (KeyValuePair<string, int> level in levelValues) {
			savedValues[level.Key] = getSavedValue(level.Key) + level.Value;
			DataManager.Instance.setData(level.Key + "Count", savedValues[level.Key]);
		}
		levelValues.Clear();
	}

	// A retried or left level drops its counts
	public void resetValues(){
		levelValues.Clear();
	}

	// Story mode: Saghot defeated, every level of this run is completed
	public void unlockLevelAchievement(){
		for (int level = WarcherGame.initLevel; level <= WarcherGame.currentLevel; level++) {
			unlockAchievement("CompleteLevel" + level);
		}
	}

	void unlockAchievement(string _achName){
		if (DataManager.Instance.getData(_achName) == 1) {
			return;
		}
		DataManager.Instance.setData(_achName, 1);
		showPopup(_achName);
	}

	public void showPopup(string _achName){
		achievementText.text = _achName;
		achievementPopup.SetActive(true);
		if (SoundEffects.Instance) {
			SoundEffects.Instance.PlayAchievement();
		}
		StopCoroutine("hidePopup");
		StartCoroutine("hidePopup");
	}

	IEnumerator hidePopup(){
		yield return new WaitForSeconds(popupTime);
		achievementPopup.SetActive(false);
	}

	int getSavedValue(string _property){
		return savedValues.ContainsKey(_property) ? savedValues[_property] : DataManager.Instance.getData(_property + "Count");
	}

	int getLevelValue(string _property){
		return levelValues.ContainsKey(_property) ? levelValues[_property] : 0;
	}
}
