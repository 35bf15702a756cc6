/*
 * Handles the Escape key on the character selection screen through a list of open menu codes whose
 * last entry is the menu on top. Awake seeds the list with NO_MENU, other code pushes codes
 * through addMenu, and onBackPressed reads the top entry, closes that menu and usually pops it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CharSelBackSys : MonoBehaviour {

	public const int NO_MENU = 0;
	public const int OUTFIT = 1;
	public const int MARKET_HEROES = 2;
	public const int IAP_MENU = 3;

	public static CharSelBackSys Instance; 

	public int currentMenu;
	public List<int> menuStack;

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
			CharacterSelection.Instance.back();
			popMenu ();
			break;
		case OUTFIT:
			CharacterSelection.Instance.hideOutfits();
			popMenu ();
			break;
		// The two market codes are not popped here; currentMenu is read again at the end so it
		// follows whatever the close call left on the stack.
		case MARKET_HEROES:
			Market.Instance.closeMarketPopup ();
			break;
		case IAP_MENU:
			Market.Instance.closeMarketPopup ();
			break;
		}
		currentMenu = getCurrentMenu ();
	}
	
}
