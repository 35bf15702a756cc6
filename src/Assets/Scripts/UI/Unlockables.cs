/*
 * Builds itemsDic from the inspector items, keyed by name. Each item's unlocked flag is true when
 * DataManager holds 1 for it, or in testMode is taken from the inspector. Start saves MercenaryA
 * as 1 first, so that item always loads unlocked.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Unlockables : MonoBehaviour {
	public static Unlockables Instance;
	
	public bool testMode = false;
	
	[Serializable]
	public struct UnlockItem{
		public String name;
		public bool unlocked;
	}
	
	[Header("Unlockable Items")]
	public UnlockItem[] items;	
	public Dictionary<string, UnlockItem> itemsDic;
	private UnlockItem[] tempItem;


	void Awake () 
	{
		Instance = this;
	}
	void Start () 
	{
		DataManager.Instance.setData("MercenaryA", 1);
		itemsDic = new Dictionary<string, UnlockItem>();
		
		tempItem = new UnlockItem[1];
		
		fillData();
		
	}
	
	public void fillData(){
		itemsDic.Clear();
		for (int i = 0; i < items.Length; i++) 
		{
			// Dictionary.Add throws on a duplicate name; the single-slot tempItem buffer then
			// replaces the entry with the resolved flag.
			itemsDic.Add (items [i].name, items [i]);
			
			tempItem[0].name = items[i].name;
			
			if(!testMode) {
				tempItem[0].unlocked = (DataManager.Instance.getData(itemsDic[items[i].name].name) == 1) ? true:false;
			}
			else {
				tempItem[0].unlocked = items[i].unlocked;
			}
			itemsDic[itemsDic[items[i].name].name] = tempItem[0];
			
		}
	}

	public bool checkLockStatus(string _identifier)
	{	
		// Unknown names count as locked.
		if(itemsDic.ContainsKey(_identifier)) {
			return itemsDic [_identifier].unlocked;
		}
		
		Utils.DebugLog("Unlockables item not found");
		
		return false;
	}

	public void setUnlockedItems(){
		
	}
	
	private void getUnlokedItems(bool _variable) {
		DataManager.Instance.setData("Hola", Convert.ToInt32(_variable));
	}
	
	private bool getData(string _name) {
		// Any stored value other than 1 reads as false.
		return DataManager.Instance.getData(_name) == 1 ? true:false;
	}
}
