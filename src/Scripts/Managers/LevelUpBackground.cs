/*
 * Flashes a sprite for 0.12 seconds. The sprite is hidden at start, shown by activate, and hidden
 * again by the hide coroutine. lvlUpBack points to the last awakened instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelUpBackground : MonoBehaviour {
	public static LevelUpBackground lvlUpBack;

	// Use this for initialization
	void Awake () {
		lvlUpBack = this;
	}

	void Start(){
		gameObject.GetComponent<SpriteRenderer>().enabled = false;
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void activate(){
		gameObject.GetComponent<SpriteRenderer>().enabled = true;
		StartCoroutine ("hide");
	}

	public IEnumerator hide(){
		yield return new WaitForSeconds(0.12f);
		gameObject.GetComponent<SpriteRenderer>().enabled = false;
	}
}
