/*
 * Sets iconImage to the sprite for the selected character and that character's soul strike level.
 * Levels outside 1 to 3 leave the current sprite unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoulStrikePopupIcon : MonoBehaviour {

	/// <summary>
	/// Set in Awake so other scripts can call setIcon without holding a reference.
	/// </summary>
	public static SoulStrikePopupIcon Instance;

	// ARCHER ICONS
	[Header("Archer Icons")]
	public Sprite archerSsLvl1;
	public Sprite archerSsLvl2;
	public Sprite archerSsLvl3;

	// MAGE SUMMON ICONS
	[Header("Archer Icons")]
	public Sprite mageSsLvl1;
	public Sprite mageSsLvl2;
	public Sprite mageSsLvl3;

	// KNIGHT 
	[Header("Archer Icons")]
	public Sprite knightSsLvl1;
	public Sprite knightSsLvl2;
	public Sprite knightSsLvl3;

	/// <summary>
	/// The UI image whose sprite setIcon replaces.
	/// </summary>
	public Image iconImage;

	void Awake(){

		Instance = this;
	}

	public void setIcon () {

		if (WarcherGame.characterSelected == WarcherGame.ARCHER) {
			
			// For example, archer level 2 picks archerSsLvl2.
			switch (WarcherGame.ARCHER_SS_LEVEL){

			case 1: 

				iconImage.sprite = archerSsLvl1;

				break;
				
			case 2:
				
				iconImage.sprite = archerSsLvl2;

				break;
				
			case 3:				
	
				iconImage.sprite = archerSsLvl3;

				break;
			}			
 
		} else if(WarcherGame.characterSelected == WarcherGame.WIZARD){

			// The wizard uses the mage sprites, and its level is also the summon id that
			// SoulStrikeBar sets.
			switch (WarcherGame.WIZARD_SS_LEVEL){

			case 1: 
				
				iconImage.sprite = mageSsLvl1;

				break;
				
			case 2:
				
				iconImage.sprite = mageSsLvl2;

				break;
				
			case 3:				
				
				iconImage.sprite = mageSsLvl3;

				break;
			}

		} else if(WarcherGame.characterSelected == WarcherGame.KNIGHT){

			// The knight has no spawn step in SoulStrikeBar, but its level still selects an icon
			// here.
			switch (WarcherGame.KNIGHT_SS_LEVEL){

			case 1: 
				
				iconImage.sprite = knightSsLvl1;

				break;
				
			case 2:
				
				iconImage.sprite = knightSsLvl2;

				break;
				
			case 3:				
				
				iconImage.sprite = knightSsLvl3;

				break;
			}
		}
	}
}
