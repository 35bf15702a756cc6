/*
 * Runs the first-level touch tutorial and the Soul Strike tutorial through the tutoCanvas overlay
 * and Coronya phase calls, and exposes itself through the static tut field. checkTuto uses the
 * saved tutorial setting, level, control type, mode and retry flag to decide whether to start the
 * tutorial, show a boss warning or let enemies spawn. The main tutorial steps through
 * tutorialPhase: click moves 1 to 2 and shows the swipe-up hint, swipeDown moves 2 to 3, and
 * closeTuto at 3 ends it. skip closes whichever tutorial is open.
 */
using UnityEngine;
using UnityEngine.UI;

	public class Tutorial : MonoBehaviour {

	public static Tutorial tut;
	
	private Hero hero;
	
	//Overall
	public Canvas tutoCanvas;
	public Image tutoHand;
	
	//Swipes
	public Image swipeUpImg;
	public Image swipeDownImg;
	public Image swipeDiagonal;
	
	//Soul Strike
	public bool isSSTutoActive;
	
	//Toggle
	public Toggle tutoToggle;
	
	//Text
	public Text tutoText;	
	
	//Buttons
	public Image skipBtn;	
	public Image okBtnImg;
	public Button okBtn;

	private GameObject ingameShop;
	
	//Tutorial
	private int tutorialPhase = 1;
	public bool isTutoActive;
	public bool tutoViewed;
	
	void Awake() {
		tut = this;
		
		swipeDownImg.enabled = false;
		swipeUpImg.enabled = false;
		swipeDiagonal.enabled = false;
		isTutoActive = false;
		tutoCanvas.enabled = false;
		okBtnImg.enabled = false;
		// The OK button is hidden by zero scale; soulStrike and closeSStuto swap it with the skip
		// button the same way.
		okBtn.GetComponent<RectTransform>().localScale = new Vector3(0.0f,0.0f,0.0f);
	}

	// Use this for initialization
	void Start () {
		GameObject heroGO = GameObject.FindWithTag("Hero");
		hero = heroGO.GetComponent<Hero>();
		ingameShop = GameObject.FindWithTag("IngameShop");
		
		if(DataManager.Instance.getTutorialState() == 1) {
			tutoToggle.isOn = true;
		} else {
			tutoToggle.isOn = false;
		}
	}
	
	public void checkTuto() {
		
		DataManager.Instance.initTutorialData();
		
		//CHECK TUTORIAL.
		if(DataManager.Instance.getTutorialState() == 1) {
			tutoToggle.isOn = true;
			
			// A retried level never starts the tutorial, only the boss warning or enemy spawning.
			if(!PauseManager.isLevelRetry) {	
				if(WarcherGame.currentLevel == WarcherGame.LEVEL_1) {
					
					//If it's touch controls.
					if(WarcherGame.currentControlType == WarcherGame.TOUCH_CONTROL) {
						SoundEffects.Instance.playCoronyaSound();
						Coronya.Instance.tutoPhase(1);
						tutoCanvas.enabled = true;
						isTutoActive = true;
					} else if(WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE) {
					
						// With the tutorial setting on, the boss warning is skipped once
						// tutoViewed is set; with the setting off the warning always plays.
						if(!tutoViewed) {
							Coronya.Instance.bossWarning();
						}
					} else {
						EnemyCreator.SpawnEnemies = true;
					}
				} else if(WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE) {
					
						if(!tutoViewed) {
							Coronya.Instance.bossWarning();
						}
				} else {
					EnemyCreator.SpawnEnemies = true;
				}
			} else {
				if(WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE) {
					
						if(!tutoViewed) {
							Coronya.Instance.bossWarning();
						}
				} else {
					EnemyCreator.SpawnEnemies = true;
				}
			}
		} else {
			if(WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE) {
				Coronya.Instance.bossWarning();
			} else {
				EnemyCreator.SpawnEnemies = true;
			
				GetComponent<Animator>().enabled = false;
				
				isTutoActive = false;
				
				tutoToggle.isOn = false;
			}
		}
		
		
	}
	
	public void soulStrike() {
		
		isSSTutoActive = true;
		
		Coronya.Instance.tutoPhase(5);
		
		GetComponent<Animator>().enabled = true;
		// The in-game shop is hidden while the Soul Strike hint shows and is unhidden in
		// closeSStuto.
		ingameShop.GetComponent<IngameShop>().hideShop(true);
		
		tutoCanvas.enabled = true;
		swipeDiagonal.enabled = true;
		
		okBtnImg.enabled = true;
		
		skipBtn.GetComponent<RectTransform>().localScale = new Vector3(0.0f,0.0f,0.0f);
		okBtn.GetComponent<RectTransform>().localScale = new Vector3(1.0f,1.0f,1.0f);
		
		okBtnImg.GetComponent<Animator>().Play("OkBtn");
		
		tutoHand.GetComponent<Animator>().Play("TutoSoulStrike");
		
		swipeUpImg.enabled = false;
		swipeDownImg.enabled = false;
		
		tutoText.text = "Swipe diagonal to call Soul Strike!";
	}
	
	public void closeSStuto() {
		
		isSSTutoActive = false;
		
		Coronya.Instance.tutoPhase(6);
		
		ingameShop.GetComponent<IngameShop>().hideShop(false);
		
		okBtn.GetComponent<RectTransform>().localScale = new Vector3(0.0f,0.0f,0.0f);
		skipBtn.GetComponent<RectTransform>().localScale = new Vector3(1.0f,1.0f,1.0f);
		
		okBtnImg.enabled = false;
		skipBtn.enabled = true;
		
		okBtnImg.GetComponent<Animator>().Play("SkipBtn");
		
		// That Soul Strike was viewed is saved on close, including when skip closes it.
		DataManager.Instance.setTutorialSSViewedOn();
		
		tutoCanvas.enabled = false;
	}
	
	public void click() {
		if(!isTutoActive) {
			return;
		}
		if(tutorialPhase == 1) {
			tutorialPhase = 2;
			swipeUp();
		}	
	}
	
	public void swipeUp() {
		if(!isTutoActive) {
			return;
		}
		// swipeUp shows its hint only in phase 2 and does not advance the phase; swipeDown is what
		// moves on to 3.
		if(tutorialPhase == 2) {
			Coronya.Instance.tutoPhase(2);
			swipeUpImg.enabled = true;
			tutoHand.GetComponent<Animator>().Play("TutoSwipeUp");
		}
	}
	
	public void swipeDown() {
		if(!isTutoActive) {
			return;
		}
		if(tutorialPhase == 2) {
			Coronya.Instance.tutoPhase(3);
			swipeUpImg.enabled = false;
			swipeDownImg.enabled = true;
			tutoHand.GetComponent<Animator>().Play("TutoSwipeDown");
			tutorialPhase = 3;
			
		}
	}
	
	public void closeTuto() {
		
		// Unlike the other steps, this does not check isTutoActive, only that phase 3 was reached.
		if(tutorialPhase == 3) {
			Coronya.Instance.tutoPhase(4);
			tutoCanvas.enabled = false;
			
			isTutoActive = false;
		}
		
	}
	
	public void skip() {
		if(isSSTutoActive) {
			closeSStuto();
		} else {
			Coronya.Instance.tutoPhase(4);
			tutoCanvas.enabled = false;
			
			isTutoActive = false;
		}
	}
	
	public void heroJump() {
		// Has an effect only while the tutorial is active and in phase 2.
		swipeDown();
	}
	
	public void heroDown() {
		hero.moveDown();
	}
}
