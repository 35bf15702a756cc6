/*
 * Runs a two-stage combo meter. increseCombo raises the static ComboCount when called, and Update
 * drains it each frame. Update also checks the empty and full thresholds, moves to the second
 * slider with a higher ceiling, and sets the bar animation, multiplier label and luck bonus.
 * During a boss fight Update pins the meter at 200 on slider B at level 3 and skips the draining.
 * ComboCount is static, so its value outlives this component. comboLevel, comboMax and
 * activeComboSlider are shared state that Update, switchComboSlider and resetCombo must keep
 * consistent.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ComboManager : MonoBehaviour
{
	public static ComboManager Instance = null;

	private Hero hero;
	private Animator mComboBackAnim;
	private IngameShop mShop;
	private Animator mComboNumberAnim;
	private Text mComboNumberTx;
	
	/// <summary>
	/// Ceiling of the current stage: 100 on slider A, 200 after switching to slider B.
	/// </summary>
	private float comboMax = 100f;
	public float decreaseSpeedLvL1;
	public float decreaseSpeedLvL2;
	private float decreaseSpeed = 0.2f; //0.2f
	private bool haveFullCombo = false;
	public static float ComboCount = 0;
	
	public Image fillImageFirstBar;
	public Image fillImageSecondBar;
	
	public Sprite fullComboSprtGreen; //Level 1 => Green (100%)
	public Sprite fullComboSprtYellow; //Level 2 => Yellow (200%)

	public Image comboBarBackground;
	public Text comboMultiplierLabel;
	/// <summary>
	/// Kills counted in the current combo; the "xN!" label only appears from 3 upward.
	/// </summary>
	public int comboMultiplier = 0; //Combo pick counter
	public int higherCombo;
	/// <summary>
	/// Bonus read from ComboCount by checkLuck: 0 below 50, 30 from 50, 50 from 100.
	/// </summary>
	public int comboLuckMultiplier;//Combo to apply to a luck
	public int comboLevel = 1;
	public bool isBossFight = false;

	private GameObject ingameShop;

	public GameObject comboNumber;

	//Combo secuinceBar BHD
	public bool showingFCmbText = false; //indicates if the animation of FullCombo is playing
	public bool blockDecrease = false;
	private Slider activeComboSlider;
	public Slider comboSliderA;
	public Slider comboSliderB;

	void Awake () 
	{
		Instance = this;
		mComboBackAnim = comboBarBackground.GetComponent<Animator>();
		mComboNumberAnim = comboNumber.GetComponent<Animator>();
		mComboNumberTx = comboNumber.GetComponent<Text>();
	}

	// Use this for initialization
	void Start () 
	{
		GameObject heroBody;
		heroBody = GameObject.FindWithTag("Hero");
		hero = heroBody.GetComponent<Hero>();

		ingameShop = GameObject.FindWithTag("IngameShop");
		mShop = ingameShop.GetComponent<IngameShop>();

		activeComboSlider  = comboSliderA;

		decreaseSpeed = decreaseSpeedLvL1;
	}

	public Text fpsText;

	void Update()
	{
		if(TestConfigLoader.testConf.showDebug)
			fpsText.text = "fps: " + FPSDisplay.fpsDisplay.getFPS();

		if(isBossFight)
		{
			mComboBackAnim.Play("ComboBarFull");

			// Runs every frame, so the meter stays full for the whole boss fight and never drains.
			ComboCount = 200;
			activeComboSlider = comboSliderB;
			activeComboSlider.value = ComboCount;
			comboLevel = 3;
			haveFullCombo = true;
			hero.fullCombo();
			checkComboLabel();

			return;
		}

		//NO COMBO ------------------------------
		if(ComboCount <= activeComboSlider.minValue)
		{
			ComboCount = 0;
			comboMax = 100;
			activeComboSlider = comboSliderA;
			activeComboSlider.value = 0;
			comboSliderB.value = 0.0f;
			comboLevel = 1;
			comboMultiplier = 0;
			haveFullCombo = false;
			showingFCmbText = false;
			hero.stopFullCombo();
		}
		//FULL COMBO ----------------------------
		else if((ComboCount) >= comboMax)
		{
			activeComboSlider.value = comboMax;

			if(!showingFCmbText)
			{
				showingFCmbText = true;
				comboLevel ++;

				if(comboLevel == 2)
				{
					PopupMessage.popupMsg.showPopup(2); //x LEVEL - 2
				}
				else if(comboLevel == 3)
				{
					PopupMessage.popupMsg.showPopup(3); //x2 LEVEL - 3
				}

				switchComboSlider(comboLevel);
			}

			haveFullCombo = true;
			hero.fullCombo();
		}

		// comboBarBackground animations:
		if(haveFullCombo)
		{
			mComboBackAnim.Play("ComboBarFull");
		}
		else
		{
			mComboBackAnim.Play("ComboBarNormal");
		}

		// Runs after the threshold checks, so a meter that has just filled is drawn at comboMax
		// before that frame's drain is subtracted.
		decreaseCombo();
		checkComboLabel();
		checkLuck();
	}
	
	/// <summary>
	/// Subtracts a fixed amount each frame, not scaled by time. Level 3 uses decreaseSpeedLvL2 and
	/// lower levels use decreaseSpeedLvL1. Draining pauses while the shop is open or the game is
	/// paused. blockDecrease stops the subtraction but still redraws the slider.
	/// </summary>
	public void decreaseCombo ()//called by Update
	{
		if(ComboCount > 0 && !mShop.isShopOpen && !PauseManager.isGamePaused)
		{
			//-------------------
			if(comboLevel == 3)
			{
				decreaseSpeed = decreaseSpeedLvL2;
			}
			else
			{
				decreaseSpeed = decreaseSpeedLvL1;
			}
			//-------------------
			if(!blockDecrease)
			{
				ComboCount = ComboCount - decreaseSpeed;
			}

			activeComboSlider.value = ComboCount;
		}
	}

	public void checkComboLabel()
	{
		if(comboMultiplier >= 3)
		{
			showComboLabel();
		}
		else
		{
			hideComboLabel();
		}
	}

	public void checkLuck()
	{
		// Example: ComboCount 75 falls in the middle band, giving 30.
		if(ComboCount < 50)
		{
			comboLuckMultiplier = 0;
		}
		else if(ComboCount >= 50 && ComboCount < 100)
		{
			comboLuckMultiplier = 30;
		}
		else if(ComboCount >= 100)
		{
			comboLuckMultiplier = 50;
		}
	}

	public void switchComboSlider(int _comboLvl)
	{
		// Clamps the level before the switches below, so level styling never goes past level 3.
		if(comboLevel > 3)
		{
			comboLevel = 3;
		}

		switch (_comboLvl)
		{
			case 1:
				activeComboSlider     = comboSliderA;
				break;
			case 2:
				// Entering stage 2 places the meter at 130 on bar B, 70 below the new ceiling of
				// 200, rather than carrying over the full 100.
				ComboCount      = 200 - 70;
				comboMax        = 200;
				activeComboSlider    = comboSliderB;
				break;
			case 3: //This level never need to switch
				break;
		}

		if(comboMultiplier >= 3)
		{
			switch (comboLevel)
			{
				case 1:
					mComboNumberTx.fontSize = 30;
					mComboNumberAnim.Play("ComboMultLabel");
					break;
				case 2:
					mComboNumberTx.fontSize = 33;
					mComboNumberAnim.Play("ComboMultLabelLvl2");
					break;
				case 3:
					mComboNumberTx.fontSize = 36;
					mComboNumberAnim.Play("ComboMultLabelLvl3");
					break;
			}

			switch (comboLevel)
			{
				case 1:
					comboMultiplierLabel.color = Color.yellow;
					break;
				case 2:
					comboMultiplierLabel.color = Color.blue;
					break;
				case 3:
					comboMultiplierLabel.color = Color.red;
					break;
			}
		}
	}

	public void showComboLabel()
	{
		comboMultiplierLabel.text = "x"+comboMultiplier+"!";
		comboMultiplierLabel.GetComponent<Animator>().enabled = true;

		switch (comboLevel)
		{
			case 1:
				comboMultiplierLabel.color = Color.yellow;
				break;
			case 2:
				comboMultiplierLabel.color = Color.blue;
				break;
			case 3:
				comboMultiplierLabel.color = Color.red;
				break;
		}
	}

	public void hideComboLabel()
	{
		comboMultiplierLabel.text = string.Empty;
		comboMultiplierLabel.GetComponent<Animator>().enabled = false;
	}
	
	public void increseCombo(int _value)//called by KillTrigger & KillArrow
	{
		//se necesita este primer if por si se consigue un nuevo combo antes de esperar que el texto 'xN!' haya desaparecido
		//replay the animation of comboNumber
		if(comboMultiplierLabel.GetComponent<Animator>().enabled)
		{
			switch (comboLevel)
			{
				case 1:
					mComboNumberAnim.Play("ComboMultLabel");
					break;
				case 2:
					mComboNumberAnim.Play("ComboMultLabelLvl2");
					break;
				case 3:
					mComboNumberAnim.Play("ComboMultLabelLvl3");
					break;
			}
		}

		comboMultiplier ++;
		
		//New combo achievement
		if(comboMultiplier > higherCombo)
		{
			higherCombo = comboMultiplier;
		}
		
		if((ComboCount) >= comboMax)
		{
			// Once at the ceiling, a kill clamps the count instead of adding. Below it, _value is
			// added without a cap, so the count can overshoot and Update clamps the slider.
			ComboCount = comboMax;
		}
		else
		{
			ComboCount = ComboCount + _value;
		}

		// COMBO ACHIEVEMNT-----------------------
		if(comboMultiplier >= AchievementManager.Instance.comboNum)
		{
			AchievementManager.Instance.addPropertyVal(AchievementManager.ACH_COMBO, 100);
		}
		//----------------------------------------
	}
	
	/// <summary>
	/// Clears the bars and ceiling but leaves comboMultiplier and comboLevel for Update's
	/// empty-combo branch to reset.
	/// </summary>
	public void resetCombo() //called by Hero - normal death
	{
		isBossFight = false;
		haveFullCombo = false;
		ComboCount = 0;
		comboMax = 100;
		comboSliderA.value = ComboCount;
		comboSliderB.value = ComboCount;
	}
	
	/// <summary>
	/// Clears the full-combo flag after 2 seconds; Update sets it again if the meter is still at
	/// its ceiling.
	/// </summary>
	IEnumerator activateFullCombo()
	{
		yield return new WaitForSeconds(2);
		deactivateFullCombo();
	}

	public void deactivateFullCombo()
	{
		haveFullCombo = false;
	}
	
	public bool isFullCombo()
	{
		return haveFullCombo;
	}
}
