/*
 * Routes the Escape key during play to whichever in-game popup is on top of a list of menu codes,
 * where the last entry is the top. Awake seeds the list with NO_MENU, and popups push their code
 * through addMenu; PauseBtn, for example, pushes PAUSE when it opens the pause menu. onBackPressed
 * closes the top popup and usually pops it. While a tutorial runs, Escape only skips the tutorial.
 */
using System.Collections.Generic;
using UnityEngine;

public class IngameBackSys : MonoBehaviour {

	public const int NO_MENU = 0;
	public const int PAUSE = 1;
	public const int SETTINGS = 2;
	public const int LEAVE_GAME = 3;
	public const int RESULT_SCREEN = 4;
	public const int RETRY_MENU = 5;
	public const int MERCENARYS = 6;
	public const int REVIVE = 7;
	public const int MARKET = 8;
	public const int IAP_MENU = 9;
	public const int SHOP = 10;
	public const int TUTO = 11;
	public const int TUTO_SS = 12;

	public static IngameBackSys Instance; 

	public PauseBtn btnPause;
	/// <summary>
	/// Found by tag in Start, so the shop must exist with that tag when the scene starts; the SHOP
	/// case reads its IngameShop component.
	/// </summary>
	GameObject ingameShop;

	public int currentMenu;
	public List<int> menuStack;

	void Awake() {
		Instance = this;
		menuStack = new List<int>();
		addMenu (NO_MENU);
	}

	// Use this for initialization
	void Start () {
		ingameShop = GameObject.FindWithTag("IngameShop");
	}
	
	// Update is called once per frame
	void Update () {
		if ( Input.GetKeyUp( KeyCode.Escape ) ){
			this.onBackPressed();
		}
	}

	public void addMenu( int _menu ) {
		menuStack.Add (_menu);
	}

	public void popMenu() {
		menuStack.PopLast ();
	}

	public int getCurrentMenu() {
		return menuStack.Last ();
	}

	public void onBackPressed() {
		currentMenu = getCurrentMenu ();
		if ( Tutorial.tut.isTutoActive ) {
			Tutorial.tut.skip ();
		} else {
			switch (currentMenu) {
			case NO_MENU:
				// btnEnabled mirrors whether the pause button was visible, so Escape cannot open
				// the pause menu while that button is hidden.
				if (!btnPause.btnEnabled) {
					return;
				}
				// Opening pause pushes PAUSE instead of popping, so the next Escape closes it
				// again.
				PauseManager.pauseMngr.showPauseMnu ();
				this.addMenu (PAUSE);
				currentMenu = getCurrentMenu ();
				return;
			case PAUSE:
				PauseManager.pauseMngr.ClosePauseMenu ();
				popMenu ();
				break;
			case SETTINGS:
				PauseManager.pauseMngr.CloseSettings ();
				popMenu ();
				break;
			case LEAVE_GAME:
				PauseManager.pauseMngr.hideLeavePopup ();
				popMenu ();
				break;
			case RESULT_SCREEN:
				// Escape is ignored until the result screen allows skipping, and the entry stays
				// on the stack meanwhile.
				if (!PauseManager.pauseMngr.canSkipResultScr) {
					return;
				}
				PauseManager.pauseMngr.skipResultScreen ();
				popMenu ();
				break;
			// Escape does nothing on the retry menu, and TUTO and TUTO_SS have no case at all, so
			// those entries stay on top.
			case RETRY_MENU:
				break;
			case MERCENARYS:
				MercenaryManager.Instance.closePopup ();
				popMenu ();
				break;
			case REVIVE:
				AdvertisementManager.Instance.dialogResponce (false);
				AdvertisementManager.Instance.stopRequestingVideo = true;
				popMenu ();
				break;
			case MARKET:
				Market.Instance.closeMarketPopup ();
				break;
			case IAP_MENU:
				Market.Instance.closeMarketPopup ();
				break;
			case SHOP:
				ingameShop.GetComponent<IngameShop>().CloseIngameShop();
				popMenu ();
				break;
			}
			currentMenu = getCurrentMenu ();
		}
	}
}
