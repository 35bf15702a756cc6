/*
 * Shows a story button as locked or unlocked based on Unlockables. Update waits until
 * Unlockables.Instance exists, then calls checkStatus once, so any later change needs another
 * checkStatus call.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class StoryButton : MonoBehaviour {
	[Header("Properties")]
	public String identifier;
	[Header("Lock")]
	public Sprite unlockImg;
	public bool unlocked;

	Boolean itemChecked;

	// Use this for initialization
	void Start () {
		this.GetComponent<Image> ().overrideSprite = unlockImg;
	}
	
	// Update is called once per frame
	void Update () {
		// To avoid errors using UnityScriptExecutionOrder :3
		if ( (!itemChecked) && Unlockables.Instance ) {
			checkStatus ();
			itemChecked = true;
		}
	}

	public void checkStatus() {
		if ( Unlockables.Instance.checkLockStatus (identifier) ) {
			unlocked = true;
			GetComponent<Button>().interactable = true;
			this.GetComponent<Image> ().overrideSprite = unlockImg;
		} else {
			unlocked = false;
			GetComponent<Button>().interactable = false;
			// Clearing the override lets the Image fall back to its own sprite.
			this.GetComponent<Image> ().overrideSprite = null;
		}
	}

}
