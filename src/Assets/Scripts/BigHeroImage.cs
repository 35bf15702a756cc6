/*
 * Shows the selected hero's large picture through the Image's overrideSprite. The wizard and
 * knight get their locked pictures while Unlockables reports them locked, and any other hero
 * number leaves the picture unchanged. refreshAfterUnlock reselects a pending hero through
 * CharacterSelection.
 */
using UnityEngine;
using UnityEngine.UI;

public class BigHeroImage : MonoBehaviour {

	public static BigHeroImage Instance;

	/// <summary>
	/// 0 means no hero is waiting to be refreshed.
	/// </summary>
	public int heroToRefresh = 0;

	[Header("Image")]
	public Image currentHeroImg;
	public Sprite archerImg;
	public Sprite wizardImg;
	public Sprite kinaImg;
	public Sprite wizardLockedImg;
	public Sprite kinaLockedImg;

	void Awake(){
		Instance = this;
	}

	public void changeHero(int _hero){
		switch (_hero) {
		case WarcherGame.ARCHER:
			currentHeroImg.overrideSprite = archerImg;
			break;
		case WarcherGame.WIZARD:
			// checkLockStatus returning true selects the unlocked picture.
			if (Unlockables.Instance.checkLockStatus("Wizard")) {
				currentHeroImg.overrideSprite = wizardImg;
			} else {
				currentHeroImg.overrideSprite = wizardLockedImg;
			}
			break;
		case WarcherGame.KNIGHT:
			if (Unlockables.Instance.checkLockStatus("Knight")) {
				currentHeroImg.overrideSprite = kinaImg;
			} else {
				currentHeroImg.overrideSprite = kinaLockedImg;
			}
			break;
		}
	}

	// a hero just bought in the market popup: select it again so it shows unlocked
	public void refreshAfterUnlock(){
		// Resetting the field to 0 after reselecting makes a repeated call do nothing.
		if (heroToRefresh == 0) {
			return;
		}
		CharacterSelection.Instance.selectCharacter(heroToRefresh);
		heroToRefresh = 0;
	}
}
