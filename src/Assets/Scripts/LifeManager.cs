/*
 * Shows hero health as up to ten toggle icons. Start builds the list, sets the maximum for the
 * selected hero and trims the list to that size before switching every icon off. getReady then
 * lights the icons one at a time every 0.2 s. life and LIFE_MAX are static, so health carries
 * between levels. It resets to the hero's maximum only on the starting level or after it reaches
 * zero. decreaseLife and increceLife keep the lit icons equal to the first life entries.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LifeManager : MonoBehaviour 
{
	public static LifeManager lifeMngr;
	public static int lifeNextLevel = 5;

	[Header("Heroes Max Life")]
	[Range(1, 10)]public int archerLife;
	[Range(1, 10)]public int mageLife;
	[Range(1, 10)]public int knightLife;

	public static int LIFE_MAX;
	public static int life;
	private Hero hero;
	
	[Space(20)]
	public List<Toggle> lifeList;
	public Toggle LifeToggle1;
	public Toggle LifeToggle2;
	public Toggle LifeToggle3;
	public Toggle LifeToggle4;
	public Toggle LifeToggle5;
	public Toggle LifeToggle6;
	public Toggle LifeToggle7;
	public Toggle LifeToggle8;
	public Toggle LifeToggle9;
	public Toggle LifeToggle10;

	/// <summary>
	/// Count of icons lit so far by fillLife; getReady resets it to 0 before each refill.
	/// </summary>
	private int lifesOn = 0;
	private int initLevel = WarcherGame.LEVEL_1;

	public void getReady()
	{
		lifesOn = 0;
		setLifeForHeroType();
		InvokeRepeating("fillLife", 0, 0.2f);
		Utils.DebugLog("Fill Life");
	}

	public void fillLife()
	{
		// Example with life 3: calls light indices 0 and 1, and the third call cancels the repeat
		// and then lights index 2. With life 0 the first call cancels and lights nothing.
		if(lifesOn >= life-1)
		{
			if(hero.isReviving)
			{
				hero.dismissCoronyaAfterRevive();
			}

			CancelInvoke("fillLife");
		}

		if(lifesOn < life)
		{
			SoundEffects.Instance.playHeroLifeFill();
			lifeList[lifesOn].GetComponent<Toggle>().isOn = true;
			lifesOn++;
		}
	}

	public void turnOffLife()
	{
		// Must run after setListMaxLife has trimmed the list, because the loop indexes up to
		// LIFE_MAX.
		for (int i = 0; i < LIFE_MAX; i++)
		{
			lifeList[i].GetComponent<Toggle>().isOn = false;
		}
	}

	void Awake () 
	{
		lifeMngr = this;
	}

	// Use this for initialization
	void Start () 
	{
		lifeList = new List<Toggle>();
		initLevel = WarcherGame.initLevel;

		// Order matters: the list must exist before setListMaxLife trims it to the LIFE_MAX set
		// just before.
		fillLifeList();
		setLifeForHeroType();
		setListMaxLife();
		turnOffLife();
		
		GameObject heroBody = GameObject.FindWithTag("Hero");
		hero = heroBody.GetComponent<Hero>();
	}

	public void fillLifeList()
	{
		lifeList.Add(LifeToggle1);
		lifeList.Add(LifeToggle2);
		lifeList.Add(LifeToggle3);
		lifeList.Add(LifeToggle4);
		lifeList.Add(LifeToggle5);
		lifeList.Add(LifeToggle6);
		lifeList.Add(LifeToggle7);
		lifeList.Add(LifeToggle8);
		lifeList.Add(LifeToggle9);
		lifeList.Add(LifeToggle10);
	}
	
	public void setListMaxLife()//Turns off the life bars outside the UI
	{
		// Walks from the end so RemoveAt does not shift indices still to visit. Example: with
		// LIFE_MAX 4, indices 9 to 4 are hidden by zero scale and removed, leaving 4 icons.
		for (int i = lifeList.Count-1; i >= LIFE_MAX; i--)
		{
			lifeList[i].GetComponent<RectTransform>().localScale = new Vector3(0, 0, 0);
			lifeList.RemoveAt(i);
		}
	}

	public void setLifeForHeroType()
	{
		int _heroType = WarcherGame.characterSelected;

		switch (_heroType)
		{
			case WarcherGame.ARCHER: //Archer
				setForArcher();
				break;
			case WarcherGame.WIZARD: //Mague
				setForMague();
				break;
			case WarcherGame.KNIGHT: //Knight
				setForKnight();
				break;
		}
	}

	public void setForArcher()
	{
		// The maximum is reset only on the run's starting level or after death, so health carried
		// from a previous level is kept otherwise.
		if(WarcherGame.currentLevel == initLevel || life == 0) 
		{
			LIFE_MAX = life = archerLife;
		}
	}

	public void setForMague()
	{
		if(WarcherGame.currentLevel == initLevel || life == 0) 
		{
			LIFE_MAX = life = mageLife;
		}
	}

	public void setForKnight()
	{
		if(WarcherGame.currentLevel == initLevel || life == 0) 
		{
			LIFE_MAX = life = knightLife;
		}
	}

	//Called by Hero.deathPress()
	public void decreaseLife()
	{
		if(Coronya.Instance.isPresentingBoss)
		{
			return;
		}
		
		if(TestConfigLoader.testConf.heroImmortal)
		{
			return;
		}

		if(life <= 0)
		{
			return;
		}

		if(hero.isImmune)
		{
			return;
		}

		// The icon at life-1 is the last lit one, so health is removed from the end of the row.
		lifeList[life-1].GetComponent<Toggle>().isOn = false;
		life--;
	}

	public void increceLife()
	{
		if(life >= LIFE_MAX)
		{
			return;
		}

		lifeList[life].GetComponent<Toggle>().isOn = true;
		life++;
	}

	public void giveFullLife() //Called by revive by ghoul and when the User reaches 'lifeNextLevel'
	{
		// Already full: nothing to relight.
		if(life >= LIFE_MAX)
		{
			return;
		}

		for (int i = 0; i < LIFE_MAX; i++)
		{
			lifeList[i].GetComponent<Toggle>().isOn = true;
		}

		life = LIFE_MAX;
	}
}
