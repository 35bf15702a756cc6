/*
 * Holds the game's scene names as static strings in one place.
 */
using UnityEngine;

public class GameScenes : MonoBehaviour 
{
	public static string MAIN_MENU_S   = "MenuScene";
	public static string INGAME_S      = "Level";
	public static string CHAR_SEL_S    = "CharacterSelection";
	public static string MARKET_S      = "Market";

}
