/*
 * Routes the Escape key in the main menu through a list of menu codes whose last entry is the
 * screen on top; Awake seeds the list with MAIN_MENU. Each back press closes the top screen
 * through its owner and then pops it. On the main menu itself it instead opens the leave prompt by
 * pushing LEAVE.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainMenuBackSys : MonoBehaviour {

	public const int MAIN_MENU = 0;
	public const int GAME_MODE = 1;
	public const int VAULT = 2;
	public const int STORIES = 3;
	public const int SOUND_TEST = 4;
	public const int SETTINGS = 5;
	public const int LEAVE = 6;
	public const int PROMO = 7;
	public const int GOOGLE_LOGIN = 8;
	public const int RATE = 9;

	public static MainMenuBackSys Instance; 

	public int currentMenu;
	public List<int> menuStack;

	void Awake() {
		Instance = this;
		menuStack = new List<int>();
		addMenu (MAIN_MENU);
	}

	void Update() {
		if ( Input.GetKeyUp( KeyCode.Escape ) ){
			this.onBackPressed();
		}
	}

	public void addMenu( int _menu ) {
		menuStack.Add (_menu);
		Debug.Log ("Menu Stack " + menuStack);
	}

	public void popMenu() {
		menuStack.PopLast ();
		Debug.Log ("Menu Stack " + menuStack);
	}

	public int getCurrentMenu() {
		Debug.Log ("getCurrentMenu " + menuStack.Last ());
		return menuStack.Last ();
	}

	public void onBackPressed() {
		currentMenu = getCurrentMenu ();
		switch (currentMenu) {
		case MAIN_MENU:
			// Ignored until the entrance animation has finished. After that the MAIN_MENU entry
			// stays at the bottom with LEAVE above it, so a second Escape hides the prompt again.
			if ( !UIManagerScript.Instance.entranceAnimationDone ){
				return;
			}
			UIManagerScript.Instance.LeaveMenu.enabled = true;
			addMenu( LEAVE );
			currentMenu = getCurrentMenu ();
			return;
		case GAME_MODE:
			UIManagerScript.Instance.ShowStartButtons ();
			break;
		case VAULT:
			UIManagerScript.Instance.ShowStartButtons ();
			break;
		case STORIES:
			StoriesMenu.Instance.hideStoriesPopup ();
			break;
		case SOUND_TEST:
			SoundTest.Instance.hideSndTestCanvas ();
			break;
		case SETTINGS:
			UIManagerScript.Instance.CloseSettings ();
			break;
		case LEAVE:
			UIManagerScript.Instance.LeaveMenu.enabled = false;
			break;
		case PROMO:
			PromotionManager.Instance.exit();
			break;
		case GOOGLE_LOGIN:
			GameCenter.Instance.noLoginToGoogle();
			break;
		case RATE:
			RateThisGame.Instance.rateGameLater();
			break;
		}
		// Every case other than MAIN_MENU reaches this pop, including codes that match no case.
		popMenu ();
		currentMenu = getCurrentMenu ();
	}
	
}
