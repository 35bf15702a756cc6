/*
 * Routes the Escape key in the market scene through a list of menu codes whose last entry is the
 * open menu, seeded with NO_MENU. From the base entry it loads the main menu; otherwise it closes
 * the redeem menu or the market popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class MarketBackSys : MonoBehaviour {

	public const int NO_MENU = 0;
	public const int REDEEM = 1;
	public const int MARKET = 2;
	public const int IAP_MENU = 3;

	public static MarketBackSys Instance; 

	public int currentMenu;
	public List<int> menuStack;
	public bool canPressBackKey = true;

	void Awake() {
		Instance = this;
		menuStack = new List<int>();
		addMenu (NO_MENU);
	}

	void Update() {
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
		switch (currentMenu) {
		case NO_MENU:
			Market.Instance.loadMainMenu();
			popMenu ();
			break;
		case REDEEM:
			CodeRedeemer.Instance.hideMenu ();
			popMenu ();
			break;
		case MARKET:
			// This public switch blocks Escape only while the market popup is on top, and the
			// entry is not popped here.
			if(!canPressBackKey){
				return;
			}
			Market.Instance.closeMarketPopup ();
			break;
		case IAP_MENU:
			Market.Instance.closeMarketPopup ();
			break;
		}
		currentMenu = getCurrentMenu ();
	}
	
}
