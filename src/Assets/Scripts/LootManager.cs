/*
 * Exposes score, XP and combo modifier values set in the inspector through a static Instance.
 */
using UnityEngine;

public class LootManager : MonoBehaviour 
{
	public static LootManager Instance;
	
	public int modifierScore;
	public int modifierXp;
	public int modifierCombo;
	
	void Awake()
	{
		Instance = this;
	}
		
	void Update()
	{
	
	}
}
