/*
 * Gives other code one static Instance through which to show or hide the pause, settings and
 * market menu objects. Each menu is switched by toggling its SetActive state. The show and hide
 * methods for a menu only flip that object and touch no other menu.
 */
using UnityEngine;

public class IngameMenuManager : MonoBehaviour 
{
	public static IngameMenuManager Instance;

	[Header("Menus")]
	public GameObject pauseMenu;
	public GameObject settingsMenu;
	public GameObject tutoMenu;
	public GameObject marketMenu;
	
	[Header("Event System")]
	public GameObject eventSystem;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		activateEventSystem(false);
	}

	public void activateEventSystem(bool _activate)
	{
	}

	//Market
	public void showMarket()
	{
		marketMenu.SetActive(true);
	}
	
	public void hideMarket()
	{
		marketMenu.SetActive(false);
	}

	//Pause
	public void showPauseMenu()
	{
		pauseMenu.SetActive(true);
	}
	
	public void hidePauseMenu()
	{
		pauseMenu.SetActive(false);
	}

	//Settings
	public void showSettingsMenu()
	{
		settingsMenu.SetActive(true);
	}
	
	public void hideSettingsMenu()
	{
		settingsMenu.SetActive(false);
	}
}
