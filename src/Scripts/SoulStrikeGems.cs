/*
 * Keeps a pool of totalGems inactive gem copies built in Start. Each checkGemDrop rolls a percent
 * chance to activate a free gem at the given position.
 */
using System.Collections.Generic;

using UnityEngine;


public class SoulStrikeGems : MonoBehaviour {

	public static SoulStrikeGems Instance;

	public int dropPercent;

	public GameObject ssGem;

	List<GameObject> gemList;

	public int totalGems;
	
	public bool isGemActive;

	// Use this for initialization
	void Start () {

		gemList = new List<GameObject> ();
		fillList ();
	}

	void Awake(){

		Instance = this;
	}

	public void checkGemDrop(Vector2 _pos){

		// The roll is 1 to 100, so with dropPercent 25, rolls 1 to 25 drop a gem; 0 never drops.
		int rnd = Random.Range (1, 101);

		if (rnd <= dropPercent) {

			GameObject _obj = getPooledGem ();

			if (_obj != null) {

				_obj.SetActive (true);
				_obj.transform.position = _pos;

				isGemActive = true;
			}
		}
	}

	public void fillList(){

		for (int i = 0; i < totalGems; i++) {

			GameObject gem = Instantiate(ssGem);
			gem.SetActive (false);

			gemList.Add (gem);
		}
	}

	public GameObject getPooledGem(){

		for (int i = 0; i < gemList.Count; i++) {

			if (!gemList [i].activeInHierarchy) {
				
				return gemList [i];
			}
		}

		// Null when every gem is active, so that drop is skipped.
		return null;
	}
}
