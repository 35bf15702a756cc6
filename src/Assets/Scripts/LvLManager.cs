/*
 * Tracks experience and hero level and shows the level label; all of it is disabled in boss-rush
 * mode. increaseXp adds XP and, on reaching nextLvlExp, levels the hero up and lets the seller
 * check whether to appear. In story mode every tenth level sets boss time and raises
 * checkBossCall. Update then calls the boss warning once the seller is not flying. currentLvL and
 * currentXP are static, so progress outlives this component.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LvLManager : MonoBehaviour 
{
	public static LvLManager Instance;
	public static int currentLvL = 1;
	
	private Hero hero;
	private Text text;
	public int nextLvlExp = 100;
	public int lvlFactor = 7;
	public Slider LvlSlider;
	public static int currentXP = 0;
	private bool shopChecked = false;
	private bool isActive = true;
	public bool checkBossCall = false;
	
	void Awake()
	{
		text = GetComponent<Text>();
		Instance = this;
	}

	// Use this for initialization
	void Start () 
	{
		if(WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE)
		{
			text.text = string.Empty;
			isActive = false;
		}
		else
		{
			isActive = true;
		}

		GameObject heroBody;
		heroBody = GameObject.FindWithTag("Hero");
		hero = heroBody.GetComponent<Hero>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!isActive)
		{
			return;
		}

		if(WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE)
		{
			return;
		}

		// shopChecked stays true afterwards, so the boss warning is raised only once while this
		// component exists.
		if(checkBossCall && !shopChecked && !Seller.seller.isFlying)
		{
			Coronya.Instance.bossWarning();
			shopChecked = true;
		}
	}
	
	//Called by: KillTrigger.OnControllerColliderHit(ControllerColliderHit hit), KillArrow.OnCollisionEnter(Collision collision)
	public void increaseXp(int _amount)
	{
		
		if(WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE)
		{
			return;
		}
		
		currentXP += _amount;
	
		if(currentXP >= nextLvlExp)
		{
			// XP beyond the threshold is discarded, and at most one level is gained per call.
			currentXP = 0;

			if(WarcherGame.currentMode == WarcherGame.ARCADE_MODE)
			{
				// Arcade thresholds grow with level, e.g. at level 2 the next threshold goes from
				// 100 to 106.
				nextLvlExp = nextLvlExp + (currentLvL * 3);
			}

			currentLvL ++;
			hero.LvLUp();
			Seller.seller.checkLevelToShow();

			if(WarcherGame.currentMode == WarcherGame.STORY_MODE)
			{
				// True at levels 10, 20, 30 and so on.
				if(currentLvL >= 10 && (currentLvL%10) == 0)
				{
					LevelManager.Instance.setBossTime(true);
					checkBossCall = true;
				}
			}
		}

		if(currentLvL < 10)
		{
			// Pads single-digit levels with a zero, e.g. level 7 shows as "07".
			text.text = LocalizationIngame.Instance.getLevelStr() + " 0" + currentLvL + "\n";
		}
		else
		{
			text.text = LocalizationIngame.Instance.getLevelStr() + " " + currentLvL + "\n";
		}
	}

	//Called by KillTrigger & KillArrow
	IEnumerator LevelUpPauseTimer()
	{
		yield return new WaitForSeconds(1f);
		UnPauseLevelUp();
	}


	
	public void UnPauseLevelUp()
	{
		// Restores normal time and clears the level-up pause flag.
		Time.timeScale = 1;
		PauseManager.isGamePausedByLvlUp = false;
	}

	public int getNextLvlExp()
	{
		return nextLvlExp;
	}

	public void levelUpAfterBoss()
	{
		if(WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE)
		{
			return;
		}

		if(WarcherGame.currentMode == WarcherGame.STORY_MODE)
		{
			// Tops XP up to exactly the threshold, so the next increaseXp call, even with 0,
			// triggers a level up.
			int difer = nextLvlExp-currentXP;
			currentXP += difer;
		}
	}
}
