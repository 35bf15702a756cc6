/*
 * Runs a soul strike meter shown as a UI slider. Gems add to it through increaseBar. When the
 * slider reaches its max, it hides, the selected character's level rises by one up to a cap, and
 * SoulStrike.haveSoulStrike is set. Each cap is raised once from unlock status, on the first
 * Update in which Unlockables.Instance exists. Other scripts reach the bar through the static
 * instance set in Awake.
 */
using UnityEngine;


using UnityEngine.UI;

public class SoulStrikeBar : MonoBehaviour {

	public static SoulStrikeBar instance;

	public Slider ssBar;
	public Canvas ssBarCanvas;
	public GameObject ssBarBackground;

	public GameObject projectilePool;
	public GameObject summonAttackPool;
	
	// Position to Drop SS Gems
	public Image gemsDropPos;

	public Vector2 pos;

	bool ssLevelChecked;

	void Awake(){

		instance = this;
	}
	
	// Update is called once per frame
	void Update () {

		if ( (!ssLevelChecked) && Unlockables.Instance) {

			checkSSLevelStatus ();
			ssLevelChecked = true;
		}
	}

	public void checkSSLevelStatus(){

		if (WarcherGame.characterSelected == WarcherGame.ARCHER) {

			// The SS3 check runs second, so when both are unlocked the cap ends at 3, not 2.
			if (Unlockables.Instance.checkLockStatus ("ArcherSS2")) {
				WarcherGame.ARCHER_SS_MAX_LEVEL = 2;
			}
			if (Unlockables.Instance.checkLockStatus ("ArcherSS3")) {
				WarcherGame.ARCHER_SS_MAX_LEVEL = 3;
			}
		} else if (WarcherGame.characterSelected == WarcherGame.WIZARD) {

			if (Unlockables.Instance.checkLockStatus ("WizardSS2")) {
				WarcherGame.WIZARD_SS_MAX_LEVEL = 2;
			}
			if (Unlockables.Instance.checkLockStatus ("WizardSS3")) {
				WarcherGame.WIZARD_SS_MAX_LEVEL = 3;
			}
		} else if (WarcherGame.characterSelected == WarcherGame.KNIGHT) {

			if (Unlockables.Instance.checkLockStatus ("KnightSS2")) {
				WarcherGame.KNIGHT_SS_MAX_LEVEL = 2;
			}
			if (Unlockables.Instance.checkLockStatus ("KnightSS3")) {
				WarcherGame.KNIGHT_SS_MAX_LEVEL = 3;
			}
		}
	}

	public void increaseBar(int _val){

		// checkBarValue must run after the add, so a gem that fills the bar triggers the strike on
		// this same call.
		ssBar.value += _val;
		checkBarValue ();
		ssBarBackground.GetComponent<Animator>().Play("SSBarBlink");
	}

	public void checkBarValue(){

		// The haveSoulStrike test keeps a full bar from granting a second strike while one is
		// still held.
		if (ssBar.value >= ssBar.maxValue && !SoulStrike.haveSoulStrike) {

			ssBar.value = 0;
			ssBar.gameObject.SetActive (false);
			checkSSLevel ();
			SoulStrike.haveSoulStrike = true;

		    PopupMessage.popupMsg.showPopup (8);
		}
	}

	public void resetBar(){

		// Shows the slider again, since checkBarValue hid it when it filled.
		ssBar.gameObject.SetActive (true);
		ssBar.value = 0;
	}

	public void checkSSLevel(){

		if (WarcherGame.characterSelected == WarcherGame.ARCHER) {

			// The level grows by one per full bar and stops at the cap: with level 2 and cap 3,
			// this bar gives 3 and the next one leaves it at 3.
			if (WarcherGame.ARCHER_SS_LEVEL < WarcherGame.ARCHER_SS_MAX_LEVEL) {
				WarcherGame.ARCHER_SS_LEVEL++;
			}

			// The pool prefab is spawned at the bar's own position and rotation.
			Instantiate (projectilePool, this.transform.position, this.transform.rotation);

		} else if (WarcherGame.characterSelected == WarcherGame.WIZARD) {

			if (WarcherGame.WIZARD_SS_LEVEL < WarcherGame.WIZARD_SS_MAX_LEVEL) {				
				WarcherGame.WIZARD_SS_LEVEL++;
			}

			Wizard.wiz.currentSummonId = WarcherGame.WIZARD_SS_LEVEL; // 1,2,3 (LV1 to LV3)

			Instantiate (summonAttackPool, this.transform.position, this.transform.rotation);

		} else if (WarcherGame.characterSelected == WarcherGame.KNIGHT) {

			if (WarcherGame.KNIGHT_SS_LEVEL < WarcherGame.KNIGHT_SS_MAX_LEVEL) {
				WarcherGame.KNIGHT_SS_LEVEL++;
			}
		}
	}
}
