/*
 * Keeps the in-game stage label current by rebuilding its text every frame from the localized
 * game-mode string plus the level or arcade wave number.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageLabel : MonoBehaviour {

	public static StageLabel stageL;
	private Text text;
	// Use this for initialization
	void Awake () {
		stageL = this;
	}
	
	// Update is called once per frame
	void Update () {
		// The Text is fetched every frame, which also makes it available to updateWaveNumber.
		text = GetComponent<  Text>();
		if(WarcherGame.currentMode == WarcherGame.STORY_MODE){
			text.text = LocalizationIngame.Instance.getGameModeStr() + " 0" + WarcherGame.currentLevel;
		}else if(WarcherGame.currentMode == WarcherGame.ARCADE_MODE){
			// Wave numbers under 10 get a leading zero: wave 7 shows " 07" and wave 12 shows "
			// 12".
			text.text = LocalizationIngame.Instance.getGameModeStr() + (EnemyCreator.enCrt.getWaveCount() < 10 ? " 0" : " ") + EnemyCreator.enCrt.getWaveCount();
		}else if(WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE){
			text.text = LocalizationIngame.Instance.getGameModeStr() + " 0" + WarcherGame.currentLevel;
		}
	}

	/// <summary>
	/// Depends on Update having fetched text at least once; before that, text is null.
	/// </summary>
	public void updateWaveNumber() {
		text.text = LocalizationIngame.Instance.getGameModeStr() + (EnemyCreator.enCrt.getWaveCount() < 10 ? " 0" : " ") + EnemyCreator.enCrt.getWaveCount();
	}
}
