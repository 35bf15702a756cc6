/*
 * Drives the outfit picker on the character selection screen. For whichever hero
 * WarcherGame.characterSelected names, it dresses seven outfit buttons with unlocked or locked
 * sprites, tracks the highlighted outfit in outfitSelNum, and plays preview animations. The usual
 * path is setHeroSelOutfit, which loads the hero's saved outfit, then selectButton and animOutfit,
 * which move the cursor, clear the chosen button's override and record a per-hero preview
 * animation name. changeOutfit writes outfitSelNum back into WarcherGame and calls
 * changeOutOutfitAnim, which replays that recorded name on the large outfit image. The
 * button-dressing and preview methods dereference Unlockables.Instance, so it must be set before
 * they run.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Other scripts reach this component through the static Instance, which Awake overwrites, so the
/// last instance to wake is the one used.
/// </summary>
public class CharSelOutfit : MonoBehaviour
{
	//set instance
	public static CharSelOutfit Instance;
	//cursor
	public GameObject cursorOutfit;
	//archer sprites
	[Header("Archer Outfits")]
	public Sprite archerOutfDefa;
	/// <summary>
	/// Each A–F sprite pairs with the same-lettered Lock sprite below, and the hero setters show
	/// one or the other on the matching button depending on the unlock check.
	/// </summary>
	public Sprite archerOutfA;
	public Sprite archerOutfB;
	public Sprite archerOutfC;
	public Sprite archerOutfD;
	public Sprite archerOutfE;
	public Sprite archerOutfF;
	//archer lock sprites
	[Header("Archer Outfits Locked")]
	public Sprite archerOutfALock;
	public Sprite archerOutfBLock;
	public Sprite archerOutfCLock;
	public Sprite archerOutfDLock;
	public Sprite archerOutfELock;
	public Sprite archerOutfFLock;
	//wizard sprites
	[Header("Wizard Outfits")]
	public Sprite wizardOutfDefa;
	public Sprite wizardOutfA;
	public Sprite wizardOutfB;
	public Sprite wizardOutfC;
	public Sprite wizardOutfD;
	public Sprite wizardOutfE;
	public Sprite wizardOutfF;
	//wizard lock sprites
	[Header("Wizard Outfits Locked")]
	public Sprite wizardOutfALock;
	public Sprite wizardOutfBLock;
	public Sprite wizardOutfCLock;
	public Sprite wizardOutfDLock;
	public Sprite wizardOutfELock;
	public Sprite wizardOutfFLock;
	//kina sprites
	[Header("Kina Outfits")]
	public Sprite kinaOutfDefa;
	public Sprite kinaOutfA;
	public Sprite kinaOutfB;
	public Sprite kinaOutfC;
	public Sprite kinaOutfD;
	public Sprite kinaOutfE;
	public Sprite kinaOutfF;
	//kina lock sprites
	[Header("Kina Outfits Loked")]
	public Sprite kinaOutfALock;
	public Sprite kinaOutfBLock;
	public Sprite kinaOutfCLock;
	public Sprite kinaOutfDLock;
	public Sprite kinaOutfELock;
	public Sprite kinaOutfFLock;
	//outfit buttons
	[Header("Outfit Buttons")]
	public Button outfitBttnDef;
	/// <summary>
	/// Only A–F are toggled by setOutfitBttnsState, so the default button is never made
	/// non-interactable here.
	/// </summary>
	public Button outfitBttnA;
	public Button outfitBttnB;
	public Button outfitBttnC;
	public Button outfitBttnD;
	public Button outfitBttnE;
	public Button outfitBttnF;
	//outfit number
	private int outfitSelNum;
	//curr outfit selected animation name
	private string currOutfitSelAnimNameArcher = "ArcherOutfitDefPrev";
	private string currOutfitSelAnimNameWizard = "WizardOutfitDefPrev";
	private string currOutfitSelAnimNameKnigt = "KinaOutfitDefPrev";
	//lock sprites
	public Sprite wizardLockSprt;
	/// <summary>
	/// Pairs with wizardLockSprt: changeOutOutfitAnim shows it with the Animator disabled when the
	/// "Knight" unlock check fails.
	/// </summary>
	public Sprite kinaLockSprt;
	//curr outfit selected
	public Image currOutfitSelImg;

	void Awake ()
	{
		Instance = this;
	}

	// set hero sel outfit
	public void setHeroSelOutfit ()
	{
		// Starts at OUTFIT_DEF so an unrecognised hero still opens on the default outfit; each
		// branch re-dresses the buttons for that hero before reading its saved outfit.
		int currentOutfit = WarcherGame.OUTFIT_DEF;
		if (WarcherGame.characterSelected == WarcherGame.ARCHER) {
			setArcherOutfits ();
			currentOutfit = WarcherGame.currentOutfitArcher;
		} else if (WarcherGame.characterSelected == WarcherGame.WIZARD) {
			setWizardOutfits ();
			currentOutfit = WarcherGame.currentOutfitWizard;
		} else if (WarcherGame.characterSelected == WarcherGame.KNIGHT) {
			setKnightOutfits ();
			currentOutfit = WarcherGame.currentOutfitKnight;
		}

		// Must come before selectButton, because animOutfit reads outfitSelNum to pick which
		// button to clear and which animation to play.
		selectOutfit (currentOutfit);
		// If the saved value matches none of the seven constants, no button is selected and the
		// cursor stays where it was.
		if (currentOutfit == WarcherGame.OUTFIT_DEF) {
			selectButton (outfitBttnDef.gameObject);
		} else if (currentOutfit == WarcherGame.OUTFIT_A) {
			selectButton (outfitBttnA.gameObject);
		} else if (currentOutfit == WarcherGame.OUTFIT_B) {
			selectButton (outfitBttnB.gameObject);
		} else if (currentOutfit == WarcherGame.OUTFIT_C) {
			selectButton (outfitBttnC.gameObject);
		} else if (currentOutfit == WarcherGame.OUTFIT_D) {
			selectButton (outfitBttnD.gameObject);
		} else if (currentOutfit == WarcherGame.OUTFIT_E) {
			selectButton (outfitBttnE.gameObject);
		} else if (currentOutfit == WarcherGame.OUTFIT_F) {
			selectButton (outfitBttnF.gameObject);
		} 
	}

	//set outfit buttons state
	public void setOutfitBttnsState (bool _sA, bool _sB, bool _sC, bool _sD, bool _sE, bool _sF)
	{
		// Interactable follows the unlock flag, so a locked outfit can't be clicked; for example
		// (true,false,false,false,false,false) leaves only A clickable among A–F.
		outfitBttnA.interactable = _sA;
		outfitBttnB.interactable = _sB;
		outfitBttnC.interactable = _sC;
		outfitBttnD.interactable = _sD;
		outfitBttnE.interactable = _sE;
		outfitBttnF.interactable = _sF;
	}

	//set archer outifits
	public void setArcherOutfits ()
	{
		//img and name archer
		outfitBttnDef.GetComponent<Image> ().overrideSprite = archerOutfDefa;
		//set locked state
		bool staA = Unlockables.Instance.checkLockStatus ("ArcherOutfitA");
		// A true result is treated as unlocked, enabling the button and showing the normal sprite,
		// while false shows the Lock sprite; keys are hero prefix + "Outfit" + letter.
		bool staB = Unlockables.Instance.checkLockStatus ("ArcherOutfitB");
		bool staC = Unlockables.Instance.checkLockStatus ("ArcherOutfitC");
		bool staD = Unlockables.Instance.checkLockStatus ("ArcherOutfitD");
		bool staE = Unlockables.Instance.checkLockStatus ("ArcherOutfitE");
		bool staF = Unlockables.Instance.checkLockStatus ("ArcherOutfitF");
		//set button state
		setOutfitBttnsState (staA, staB, staC, staD, staE, staF);

		//set outfit A
		if (staA) {
			// Overrides set here stay until animOutfit clears the selected one to null, letting
			// that button's Animator drive its look.
			outfitBttnA.GetComponent<Image> ().overrideSprite = archerOutfA;
		} else {
			outfitBttnA.GetComponent<Image> ().overrideSprite = archerOutfALock;
		}
		//set outfit B
		if (staB) {
			outfitBttnB.GetComponent<Image> ().overrideSprite = archerOutfB;
		} else {
			outfitBttnB.GetComponent<Image> ().overrideSprite = archerOutfBLock;
		}
		//set outfit C
		if (staC) {
			outfitBttnC.GetComponent<Image> ().overrideSprite = archerOutfC;
		} else {
			outfitBttnC.GetComponent<Image> ().overrideSprite = archerOutfCLock;
		}
		//set outfit D
		if (staD) {
			outfitBttnD.GetComponent<Image> ().overrideSprite = archerOutfD;
		} else {
			outfitBttnD.GetComponent<Image> ().overrideSprite = archerOutfDLock;
		}
		//set outfit E
		if (staE) {
			outfitBttnE.GetComponent<Image> ().overrideSprite = archerOutfE;
		} else {
			outfitBttnE.GetComponent<Image> ().overrideSprite = archerOutfELock;
		}
		//set outfit F
		if (staF) {
			outfitBttnF.GetComponent<Image> ().overrideSprite = archerOutfF;
		} else {
			outfitBttnF.GetComponent<Image> ().overrideSprite = archerOutfFLock;
		}

	}

	//set wizard outfit
	public void setWizardOutfits ()
	{
		//img and name wizard
		outfitBttnDef.GetComponent<Image> ().overrideSprite = wizardOutfDefa;
		//locked state
		bool staA = Unlockables.Instance.checkLockStatus ("WizardOutfitA");		
		// Same key scheme with the "Wizard" prefix; each call resets every button's override,
		// including one animOutfit had cleared.
		bool staB = Unlockables.Instance.checkLockStatus ("WizardOutfitB");
		bool staC = Unlockables.Instance.checkLockStatus ("WizardOutfitC");
		bool staD = Unlockables.Instance.checkLockStatus ("WizardOutfitD");
		bool staE = Unlockables.Instance.checkLockStatus ("WizardOutfitE");
		bool staF = Unlockables.Instance.checkLockStatus ("WizardOutfitF");
		//set button state
		setOutfitBttnsState (staA, staB, staC, staD, staE, staF);

		//set outfit A
		if (staA) {
			outfitBttnA.GetComponent<Image> ().overrideSprite = wizardOutfA;
		} else {
			outfitBttnA.GetComponent<Image> ().overrideSprite = wizardOutfALock;
		}
		//set outfit B
		if (staB) {
			outfitBttnB.GetComponent<Image> ().overrideSprite = wizardOutfB;
		} else {
			outfitBttnB.GetComponent<Image> ().overrideSprite = wizardOutfBLock;
		}
		//set outfit C
		if (staC) {
			outfitBttnC.GetComponent<Image> ().overrideSprite = wizardOutfC;
		} else {
			outfitBttnC.GetComponent<Image> ().overrideSprite = wizardOutfCLock;
		}
		//set outfit D
		if (staD) {
			outfitBttnD.GetComponent<Image> ().overrideSprite = wizardOutfD;
		} else {
			outfitBttnD.GetComponent<Image> ().overrideSprite = wizardOutfDLock;
		}
		//set outfit E
		if (staE) {
			outfitBttnE.GetComponent<Image> ().overrideSprite = wizardOutfE;
		} else {
			outfitBttnE.GetComponent<Image> ().overrideSprite = wizardOutfELock;
		}
		//set outfit F
		if (staF) {
			outfitBttnF.GetComponent<Image> ().overrideSprite = wizardOutfF;
		} else {
			outfitBttnF.GetComponent<Image> ().overrideSprite = wizardOutfFLock;
		}

	}

	//set knightoutfit
	public void setKnightOutfits ()
	{
		//img and name kina
		outfitBttnDef.GetComponent<Image> ().overrideSprite = kinaOutfDefa;
		//lock states
		bool staA = Unlockables.Instance.checkLockStatus ("KnightOutfitA");
		// Unlock keys use "KnightOutfit" + letter, unlike the kina-named sprite fields, so they
		// must match the keys Unlockables stores.
		bool staB = Unlockables.Instance.checkLockStatus ("KnightOutfitB");
		bool staC = Unlockables.Instance.checkLockStatus ("KnightOutfitC");
		bool staD = Unlockables.Instance.checkLockStatus ("KnightOutfitD");
		bool staE = Unlockables.Instance.checkLockStatus ("KnightOutfitE");
		bool staF = Unlockables.Instance.checkLockStatus ("KnightOutfitF");
		//set button state
		setOutfitBttnsState (staA, staB, staC, staD, staE, staF);
		//set outfit A
		if (staA) {
			outfitBttnA.GetComponent<Image> ().overrideSprite = kinaOutfA;
		} else {
			outfitBttnA.GetComponent<Image> ().overrideSprite = kinaOutfALock;
		}
		//set outfit B
		if (staB) {
			outfitBttnB.GetComponent<Image> ().overrideSprite = kinaOutfB;
		} else {
			outfitBttnB.GetComponent<Image> ().overrideSprite = kinaOutfBLock;
		}
		//set outfit C
		if (staC) {
			outfitBttnC.GetComponent<Image> ().overrideSprite = kinaOutfC;
		} else {
			outfitBttnC.GetComponent<Image> ().overrideSprite = kinaOutfCLock;
		}
		//set outfit D
		if (staD) {
			outfitBttnD.GetComponent<Image> ().overrideSprite = kinaOutfD;
		} else {
			outfitBttnD.GetComponent<Image> ().overrideSprite = kinaOutfDLock;
		}
		//set outfit E
		if (staE) {
			outfitBttnE.GetComponent<Image> ().overrideSprite = kinaOutfE;
		} else {
			outfitBttnE.GetComponent<Image> ().overrideSprite = kinaOutfELock;
		}
		//set outfit F
		if (staF) {
			outfitBttnF.GetComponent<Image> ().overrideSprite = kinaOutfF;
		} else {
			outfitBttnF.GetComponent<Image> ().overrideSprite = kinaOutfFLock;
		}
	}

	//select outfit number
	public void selectOutfit (int _num)
	{
		// Only records the choice; nothing reaches WarcherGame until changeOutfit runs.
		outfitSelNum = _num;
		Utils.DebugLog ("selectOutfit " + _num);
	}

	//sel button
	public void selectButton (GameObject _bttn)
	{
		// Copies the world position, so the cursor lands on the button even if the two have
		// different parents.
		cursorOutfit.transform.position = _bttn.transform.position;
		animOutfit (_bttn);
	}

	//animate outfit
	public void animOutfit (GameObject _bttn)
	{
		// Fallbacks: if characterSelected matches no hero, no button setter runs and no stored
		// name changes, yet the button still plays an Archer animation.
		string _name = "Archer";
		string _OutfitNumber = "OutfitDef";
		//select the outift
		if (WarcherGame.characterSelected == WarcherGame.ARCHER) {
			_name = "Archer";
			// Re-dressing all buttons first restores the sprite of the previously selected button
			// before the new one is cleared below.
			setArcherOutfits ();
		} else if (WarcherGame.characterSelected == WarcherGame.WIZARD) {
			_name = "Wizard";
			setWizardOutfits ();
		} else if (WarcherGame.characterSelected == WarcherGame.KNIGHT) {
			_name = "Kina";
			setKnightOutfits (); 
		}

		// Clearing overrideSprite on the selected button only lets its Animator-driven sprite
		// show; for example OUTFIT_B gives "OutfitB" and clears button B. An unmatched number
		// keeps "OutfitDef" but clears nothing.
		switch (outfitSelNum) {
		case WarcherGame.OUTFIT_DEF:
			_OutfitNumber = "OutfitDef";
			outfitBttnDef.GetComponent<Image> ().overrideSprite = null;
			break;
		case WarcherGame.OUTFIT_A:
			_OutfitNumber = "OutfitA";
			outfitBttnA.GetComponent<Image> ().overrideSprite = null;
			break;
		case WarcherGame.OUTFIT_B:
			_OutfitNumber = "OutfitB";
			outfitBttnB.GetComponent<Image> ().overrideSprite = null;
			break;
		case WarcherGame.OUTFIT_C:
			_OutfitNumber = "OutfitC";
			outfitBttnC.GetComponent<Image> ().overrideSprite = null;
			break;
		case WarcherGame.OUTFIT_D:
			_OutfitNumber = "OutfitD";
			outfitBttnD.GetComponent<Image> ().overrideSprite = null;
			break;
		case WarcherGame.OUTFIT_E:
			_OutfitNumber = "OutfitE";
			outfitBttnE.GetComponent<Image> ().overrideSprite = null;
			break;
		case WarcherGame.OUTFIT_F:
			_OutfitNumber = "OutfitF";
			outfitBttnF.GetComponent<Image> ().overrideSprite = null;
			break;
		}
		//set animation name current outfit
		if (WarcherGame.characterSelected == WarcherGame.ARCHER) {
			// The stored name changes on every preview, not only when changeOutfit commits, so
			// changeOutOutfitAnim replays the last previewed outfit for that hero.
			currOutfitSelAnimNameArcher = _name + _OutfitNumber + "Prev";
		} else if (WarcherGame.characterSelected == WarcherGame.WIZARD) {
			currOutfitSelAnimNameWizard = _name + _OutfitNumber + "Prev";
		} else if (WarcherGame.characterSelected == WarcherGame.KNIGHT) {
			currOutfitSelAnimNameKnigt = _name + _OutfitNumber + "Prev";
		}
		//play anim
		_bttn.GetComponent<Animator> ().Play (_name + _OutfitNumber + "Prev");
		Utils.DebugLog ("animOutfit " + _name + _OutfitNumber);
	}

	//change outfit by selecting
	public void changeOutfit ()
	{
		//change outfit
		if (WarcherGame.characterSelected == WarcherGame.ARCHER) {
			// Commits the previewed number for the selected hero only; an unrecognised hero stores
			// nothing, but the large image is still refreshed.
			WarcherGame.currentOutfitArcher = outfitSelNum;
		} else if (WarcherGame.characterSelected == WarcherGame.WIZARD) {
			WarcherGame.currentOutfitWizard = outfitSelNum;
		} else if (WarcherGame.characterSelected == WarcherGame.KNIGHT) {
			WarcherGame.currentOutfitKnight = outfitSelNum;
		}
		//change outfit anim
		changeOutOutfitAnim ();
	}
	//change outfit animation
	public void changeOutOutfitAnim ()
	{
		// Re-enabling the Animator and clearing the override first undoes a lock sprite left by an
		// earlier call, for example after switching from a locked wizard to the archer.
		currOutfitSelImg.GetComponent<Animator> ().enabled = true;
		currOutfitSelImg.overrideSprite = null;
		// The archer has no hero lock check and always plays its stored animation.
		if (WarcherGame.characterSelected == WarcherGame.ARCHER) {
			currOutfitSelImg.GetComponent<Animator> ().Play (currOutfitSelAnimNameArcher);
		} else if (WarcherGame.characterSelected == WarcherGame.WIZARD) {
			// A failing hero check disables the Animator so it can't overwrite the static lock
			// sprite.
			if (Unlockables.Instance.checkLockStatus ("Wizard")) {
				currOutfitSelImg.GetComponent<Animator> ().Play (currOutfitSelAnimNameWizard);
			} else {
				currOutfitSelImg.GetComponent<Animator> ().enabled = false;
				currOutfitSelImg.overrideSprite = wizardLockSprt;
			}
		} else if (WarcherGame.characterSelected == WarcherGame.KNIGHT) {
			if (Unlockables.Instance.checkLockStatus ("Knight")) {
				currOutfitSelImg.GetComponent<Animator> ().Play (currOutfitSelAnimNameKnigt);
			} else {
				currOutfitSelImg.GetComponent<Animator> ().enabled = false;
				currOutfitSelImg.overrideSprite = kinaLockSprt;
			}
		}
	}
}
