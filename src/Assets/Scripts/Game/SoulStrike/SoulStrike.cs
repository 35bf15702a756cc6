/*
 * Runs the hero's soul strike, which is available while the static haveSoulStrike flag is set.
 * While the flag is on, Update shows the ready canvas, plays the ready animation for the current
 * hero and its level or summon, and may start a one-time tutorial on level 1.
 * ActivateCurrentSoulStrk, the button handler, counts the use, puts the hero into its soul-strike
 * state, spawns that hero's prefab and clears the flag. The spawned strike object later calls
 * setStopSS, which clears isActive and returns the hero to idle.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SoulStrike : MonoBehaviour {
	
	private Hero hero;
	
	public static bool ActivateArrowsRain;//should Arrows rain activate
	/// <summary>
	/// A static readiness flag that ActivateCurrentSoulStrk clears when a strike fires.
	/// </summary>
	public static bool haveSoulStrike;
	/// <summary>
	/// Read each frame by strike objects such as ArcherSSRain; checkHeroSoulStrike sets it and
	/// setStopSS clears it.
	/// </summary>
	public bool isActive;
	public Transform currentSSPref;
	public Canvas soulStrikeReadyC;
	public Image soulSReadyImg;

	//SS By Hero
	public Transform arrowRain;
	public Transform summonJaghon;
	public Transform summonGharia;
	public Transform summonDeath;
	public Transform scimitarSummon;
	public Transform axeSummon;
	public Transform katanaSummon;

	private int SSused;//usedCount on current battle
	public static int ssUsedTotal;//for the game
	[Header("SS Tuto")]
	public RectTransform tapHerePos;
	public RectTransform ovalPos;
	public GameObject tutoHollow;
	public GameObject tutoCanvas;//canvas on ssActivated event
	public static bool ssTutoUsed;
	
	/// <summary>
	/// A static handle set in Awake, which the strike objects use to call setStopSS.
	/// </summary>
	public static SoulStrike soulStrk = null;
	void Awake()
	{
		soulStrk=this;
	}


	void Start () 
	{
		GameObject player=GameObject.FindWithTag("Hero");
		hero=player.GetComponent<Hero>();
		// Places the tutorial oval over the tap-here marker.
		ovalPos.position=tapHerePos.position;
	}

	public void Update()
	{
		if(haveSoulStrike)
		{
			soulStrikeReadyC.enabled=true;
			// The tutorial shows only on level 1, not after a retry, with tutorial state 1, and
			// only while ssTutoUsed is unset. Until the coroutine sets ssTutoUsed a second later,
			// a new coroutine starts every frame, and each one rechecks haveSoulStrike.
			if(!PauseManager.isLevelRetry && DataManager.Instance.getTutorialState()==1 && WarcherGame.currentLevel==WarcherGame.LEVEL_1 && !ssTutoUsed)
			{
				StartCoroutine(showSsOpaqueTuto());
			}
			if(WarcherGame.characterSelected==WarcherGame.ARCHER)
			{
				if(WarcherGame.ARCHER_SS_LEVEL==1)
				{
					soulSReadyImg.GetComponent<Animator>().Play("SoulStrikeReady");
				}if(WarcherGame.ARCHER_SS_LEVEL==2)
				{
					soulSReadyImg.GetComponent<Animator>().Play("SoulStrikeReadyLance");
				}if(WarcherGame.ARCHER_SS_LEVEL==3)
				{
					soulSReadyImg.GetComponent<Animator>().Play("SoulStrikeReadyFork");
				}
			}else if(WarcherGame.characterSelected==WarcherGame.WIZARD)
			{
				if(Wizard.wiz.currentSummonId==1)
				{
					soulSReadyImg.GetComponent<Animator>().Play("SoulStrikeReadyMage");
				}else if(Wizard.wiz.currentSummonId==2)
				{
					soulSReadyImg.GetComponent<Animator>().Play("SoulStrikeReadyMageGharia");
				}else if(Wizard.wiz.currentSummonId==3)
				{
					soulSReadyImg.GetComponent<Animator>().Play("SoulStrikeReadyMageDeath");
				}
			}else if(WarcherGame.characterSelected==WarcherGame.KNIGHT)
			{
				if(WarcherGame.KNIGHT_SS_LEVEL==1)
				{
					soulSReadyImg.GetComponent<Animator>().Play("SoulStrikeReadyKnight1");
				}else if(WarcherGame.KNIGHT_SS_LEVEL==2)
				{
					soulSReadyImg.GetComponent<Animator>().Play("SoulStrikeReadyKnight2");
				}else if(WarcherGame.KNIGHT_SS_LEVEL==3)
				{
					soulSReadyImg.GetComponent<Animator>().Play("SoulStrikeReadyKnight3");
				}
			}
		}else{
			soulStrikeReadyC.enabled=false;
		}
	}

	public IEnumerator showSsOpaqueTuto()
	{
		yield return new WaitForSeconds(1);
		// If the strike was fired during the wait, the tutorial is not shown.
		if(!haveSoulStrike)
			yield break;
		ssTutoUsed=true;
		tutoCanvas.SetActive(true);		
	
		StartCoroutine(hideSsOpaqueTuto());
	}

	public IEnumerator hideSsOpaqueTuto()
	{
		yield return new WaitForSeconds(6);
		tutoCanvas.SetActive(false);
	}

	public void resetCount()
	{
		SSused=0;
		ssUsedTotal=0;
	}
	
	//press button
	public void ActivateCurrentSoulStrk()
	{
		// Hides the tutorial first, so a tap dismisses it even when the guards below block the
		// strike.
		if(tutoCanvas.activeInHierarchy)
			tutoCanvas.SetActive(false);
		// The guards stop on three cases: no strike ready, controls blocked by LevelManager, or
		// the soul-strike tutorial running. In each case nothing is counted and the flag stays as
		// it was.
		if(!haveSoulStrike)
		{
			return;
		}
		if(LevelManager.Instance.isControlBlocked)
			return;
		if(Tutorial.tut.isSSTutoActive)
			return;
		SSused++;
		ssUsedTotal++;
		hero.isDoingSS=true;
		hero.setIdle();
		hero.activateSoulStrike();
		Utils.DebugLog("SOUL STRIKE!!!");
		// haveSoulStrike is cleared only after the prefab is spawned, so Update hides the ready
		// canvas from the next frame on.
		checkHeroSoulStrike();
		haveSoulStrike=false;
	}


	//SS Summon By Character
	public void checkHeroSoulStrike()
	{
		if(WarcherGame.characterSelected==WarcherGame.ARCHER)
		{
			currentSSPref=Instantiate(arrowRain);
			isActive=true;
			SoundEffects.Instance.PlayArrowRain();
		}else if(WarcherGame.characterSelected==WarcherGame.WIZARD)
		{			
			// Wizard summon ids 1 to 3 pick the summon; any other id spawns nothing and leaves
			// isActive and currentSSPref unchanged.
			if(Wizard.wiz.currentSummonId==1)
			{
				currentSSPref=Instantiate(summonJaghon);
				isActive=true;
			}
			if(Wizard.wiz.currentSummonId==2)
			{
				currentSSPref=Instantiate(summonGharia);
				isActive=true;
			}
			if(Wizard.wiz.currentSummonId==3)
			{
				currentSSPref=Instantiate(summonDeath);
				isActive=true;
			}
		}else if(WarcherGame.characterSelected==WarcherGame.KNIGHT)
		{			
			// The knight prefab follows KNIGHT_SS_LEVEL: 1 gives the scimitar, 2 the axe and 3 the
			// katana, each with the same sound.
			if(WarcherGame.KNIGHT_SS_LEVEL==1)
			{
				currentSSPref=Instantiate(scimitarSummon);
				isActive=true;
				SoundEffects.Instance.playKinaSSSound();
			}else if(WarcherGame.KNIGHT_SS_LEVEL==2)
			{
				currentSSPref=Instantiate(axeSummon);
				isActive=true;
				SoundEffects.Instance.playKinaSSSound();
			}else if(WarcherGame.KNIGHT_SS_LEVEL==3)
			{
				currentSSPref=Instantiate(katanaSummon);
				isActive=true;
				SoundEffects.Instance.playKinaSSSound();
			}
		}
	}
	
	public int getSSused()
	{
		return SSused;
	}

	//finish SS
	public void setStopSS()
	{
		// Called when a strike finishes, for example by ArcherSSRain.Stop, AxeSS and KatanaSS.
		isActive=false;
		hero.isDoingSS=false;
		hero.setIdle();
	}

	public void activateSSImageReady()
	{
	}
}
