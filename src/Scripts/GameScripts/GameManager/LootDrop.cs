using UnityEngine;

// A coin, score bubble or treasure that GoldDrop drops: collected by itself a short time after it shows, it gives its
// gold (or its score) and goes back to its pool.
public class LootDrop : MonoBehaviour {

	public int gold;
	public int score;
	public float collectTime = 1f;

	void OnEnable () {
		Invoke ("collect", collectTime);
	}

	void OnDisable () {
		CancelInvoke ("collect");
	}

	void collect () {
		if (gold > 0) {
			GoldManager.Instance.addGold (gold);
			SoundEffects.Instance.playGoldDrop ();
		} else {
			ScoreManager.Instance.increaseScore (score);
			SoundEffects.Instance.playScoreDrop ();
		}
		gameObject.SetActive (false);
	}
}
