/*
 * Counts the souls caught in the current battle and tracks how many catcher orbs remain.
 * activeOrbs is static, so its value is shared by every instance and outlives this component;
 * restartOrbs sets it to 3.
 */
using UnityEngine;

public class SoulCatcherManager : MonoBehaviour {

	public static SoulCatcherManager Instance;

	private int soulCatched;

	private static int activeOrbs;
	
	private bool haveSoulCatcher;

	private void Awake()
	{
		Instance=this;
	}

	public void resetCount()
	{
		soulCatched=0;
	}

	public void enemySoulCatched()
	{
		soulCatched++;
	}
	
	public int getSoulCatched()
	{
		return soulCatched;
	}

	public void restartOrbs()
	{
		activeOrbs=3;
	}

	public int getActiveOrbs()
	{
		return activeOrbs;
	}

	public void setActiveOrbs(int _val)
	{
		activeOrbs=_val;
	}
	
	public void useOrb()
	{
		// useOrb never goes below zero: at 0, or at a negative value stored by setActiveOrbs, it
		// stores 0.
		if(activeOrbs<=0)
		{
			activeOrbs=0;
		}else{
			activeOrbs--;
		}
	}
}
