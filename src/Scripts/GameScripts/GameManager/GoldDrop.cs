/*
 * Spawns pooled coin and score pickups where enemies die or chests open. Start builds fixed-size
 * pools of inactive instances. Each drop method takes the first inactive instance from its pool,
 * activates it and moves it to the given position. dropLoot first runs a luck roll in isBlessed,
 * which combines LuckManager, ComboManager and LvLManager values, and then picks a score drop or a
 * coin tier by combo level. dropGoldChest hands out coins one at a time from three counters.
 */
using System.Collections.Generic;
using UnityEngine;

public class GoldDrop : MonoBehaviour {
	public static GoldDrop goldDrop;

	[Space(20f)]
	public GameObject goldCoin;

	public GameObject silverCoin;
	public GameObject copperCoin;
	public GameObject scoreDrop;
	public GameObject treasureDrop;

	[Header("Chest coins to drop")]
	public int copperCoins = 2;

	public int silverCoins = 2;
	public int goldCoins = 2;

	public List<GameObject> copperList;
	public List<GameObject> silverList;
	public List<GameObject> goldList;
	public List<GameObject> treasureList;
	public List<GameObject> scoreList;
	/// <summary>
	/// Number of each coin type and of score drops that fillList creates; treasure drops use a
	/// fixed 18 instead.
	/// </summary>
	public int totalIndDrops = 6;

	private void Awake() {
		goldDrop = this;
	}

	// Use this for initialization
	private void Start() {
		copperList = new List<GameObject>();
		silverList = new List<GameObject>();
		goldList = new List<GameObject>();
		scoreList = new List<GameObject>();
		treasureList = new List<GameObject>();
		fillList();
	}

	// Update is called once per frame
	private void Update() {
	}

	public void dropLoot(Vector2 _position) {
		// On the third kill in story mode level 1, a gold coin drops before the luck roll and
		// regardless of its result.
		if (EnemyCreator.EnemiesKilled == 3 && WarcherGame.currentMode == WarcherGame.STORY_MODE && WarcherGame.currentLevel == WarcherGame.LEVEL_1) {
			GameObject drop = getPooledGoldCoin();
			drop.SetActive(true);
			drop.transform.position = _position;
		}

		if (!isBlessed()) {
			return;
		}

		// Random.Range with int arguments excludes the upper bound, so the roll is 1 to 100 and a
		// blessed kill gives a score drop 30 percent of the time. Otherwise the coin tier follows
		// comboLevel 1, 2 or 3, and any other combo level drops nothing.
		if (Random.Range(1, 101) <= 30) {
			GameObject drop = getPooledScoreDrop();
			if (drop == null) return;
			drop.SetActive(true);
			drop.transform.position = _position;
		} else if (ComboManager.Instance.comboLevel == 1) {
			var drop = getPooledCopperCoin();
			if (drop == null) return;
			drop.SetActive(true);
			drop.transform.position = _position;
		} else if (ComboManager.Instance.comboLevel == 2) {
			var drop = getPooledSilverCoin();
			if (drop == null) return;
			drop.SetActive(true);
			drop.transform.position = _position;
		} else if (ComboManager.Instance.comboLevel == 3) {
			var drop = getPooledGoldCoin();
			if (drop == null) return;
			drop.SetActive(true);
			drop.transform.position = _position;
		}
	}

	/// <summary>
	/// Each call drops one coin, using up the copper counter first, then silver, then gold. With
	/// the defaults of 2 each, six calls give copper, copper, silver, silver, gold, gold, and later
	/// calls drop nothing because nothing in this class restores the counters.
	/// </summary>
	public void dropGoldChest(Vector3 _position) {
		_position.z -= 2.0f;

		if (copperCoins > 0) {
			copperCoins--;
			var drop = getPooledCopperCoin();
			drop.SetActive(true);
			drop.transform.position = _position;
		} else if (silverCoins > 0) {
			silverCoins--;
			var drop = getPooledSilverCoin();
			drop.SetActive(true);
			drop.transform.position = _position;
		} else if (goldCoins > 0) {
			goldCoins--;
			var drop = getPooledGoldCoin();
			drop.SetActive(true);
			drop.transform.position = _position;
		}
	}

	public void dropTreasureScore(Vector3 _position) {
		_position.z -= 2.0f;

		GameObject drop = getPooledTreasureDrop();
		drop.SetActive(true);
		drop.transform.position = _position;
	}

	/// <summary>
	/// While SoulStrike is active every roll succeeds. Otherwise luck, combo luck and twice the
	/// level are summed and capped at 100, and the 1 to 100 roll must not exceed that sum; for
	/// example luck 20, combo 10 and level 5 give 40, which is a 40 percent chance.
	/// </summary>
	public bool isBlessed() {//Luck
		if (SoulStrike.soulStrk.isActive) {
			return true;
		}

		int luckMeter = LuckManager.Instance.getLuck() + ComboManager.Instance.comboLuckMultiplier + LvLManager.currentLvL * 2;
		var roll = Random.Range(1, 101);

		if (luckMeter > 100) {
			luckMeter = 100;
		}

		if (roll <= luckMeter) {
			return true;
		}

		return false;
	}

	public void fillList() {
		for (int i = 0; i < totalIndDrops; i++) {
			var copCoin = Instantiate(copperCoin);
			copCoin.SetActive(false);
			copperList.Add(copCoin);

			var silCoin = Instantiate(silverCoin);
			silCoin.SetActive(false);
			silverList.Add(silCoin);

			var golCoin = Instantiate(goldCoin);
			golCoin.SetActive(false);
			goldList.Add(golCoin);

			var scoCoin = Instantiate(scoreDrop);
			scoCoin.SetActive(false);
			scoreList.Add(scoCoin);
		}

		for (int i = 0; i < 18; i++) {
			var trDrp = Instantiate(treasureDrop);
			trDrp.SetActive(false);
			treasureList.Add(trDrp);
		}
	}

	/// <summary>
	/// Pools never grow: once every instance is active this returns null, and the other getPooled
	/// methods work the same way.
	/// </summary>
	public GameObject getPooledCopperCoin() {
		for (int i = 0; i < copperList.Count; i++) {
			if (!copperList[i].activeInHierarchy) {
				return copperList[i];
			}
		}

		return null;
	}

	public GameObject getPooledSilverCoin() {
		for (int i = 0; i < silverList.Count; i++) {
			if (!silverList[i].activeInHierarchy) {
				return silverList[i];
			}
		}

		return null;
	}

	public GameObject getPooledGoldCoin() {
		for (int i = 0; i < goldList.Count; i++) {
			if (!goldList[i].activeInHierarchy) {
				return goldList[i];
			}
		}

		return null;
	}

	public GameObject getPooledScoreDrop() {
		for (int i = 0; i < scoreList.Count; i++) {
			if (!scoreList[i].activeInHierarchy) {
				return scoreList[i];
			}
		}

		return null;
	}

	public GameObject getPooledTreasureDrop() {
		for (int i = 0; i < treasureList.Count; i++) {
			if (!treasureList[i].activeInHierarchy) {
				return treasureList[i];
			}
		}

		return null;
	}
}
