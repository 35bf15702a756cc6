/*
 * Pools the hit effects for the current arrow type, rebuilds them when ArrowPool changes type, and
 * hands out the first inactive one through getPooledEffect.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArrowPoolEffects : MonoBehaviour {
	public static ArrowPoolEffects arrowPoolEffect;
	public GameObject fireDrop;
	public GameObject explotionIns;
	public GameObject lightningIns;

	public List<GameObject> effectList;

	public int totalEffects = 5;

	private void Awake() {
		arrowPoolEffect = this;
	}

	// Use this for initialization
	private void Start() {
		effectList = new List<GameObject>();

		// ArrowPool's Start makes the same reset, so the order in which the two Starts run does
		// not change the outcome.
		if (WarcherGame.currentLevel == WarcherGame.LEVEL_1) {
			WarcherGame.currentArrowId = WarcherGame.ARROW_DEFA;
		}

		fillList();
	}

	private void OnDestroy() {
		arrowPoolEffect = null;
	}

	private void fillList() {
		for (int i = 0; i < totalEffects; i++) {
			GameObject newEffect;

			// Only fire, explosion and lightning arrows have effects; for any other type the list
			// stays empty and getPooledEffect returns null.
			if (WarcherGame.currentArrowId == WarcherGame.ARROW_FIRE) {
				newEffect = Instantiate(fireDrop);
			} else if (WarcherGame.currentArrowId == WarcherGame.ARROW_EXP) {
				newEffect = Instantiate(explotionIns);
			} else if (WarcherGame.currentArrowId == WarcherGame.ARROW_LIGHT) {
				newEffect = Instantiate(lightningIns);
			} else {
				newEffect = null;
			}

			if (newEffect != null) {
				newEffect.SetActive(false);
				effectList.Add(newEffect);
			}
		}
	}

	/// <summary>
	/// Only idle effects are destroyed; active ones stay in the scene but leave the list.
	/// </summary>
	private void clearList() {
		foreach (GameObject eff in effectList) {
			if (!eff.activeInHierarchy) {
				Destroy(eff);
			}
		}
		effectList.Clear();
	}

	public void changeArrowType(int _arrowType) {
		clearList();
		WarcherGame.currentArrowId = _arrowType;
		fillList();
	}

	public GameObject getPooledEffect() {
		for (int i = 0; i < effectList.Count; i++) {
			if (!effectList[i].activeInHierarchy) {
				return effectList[i];
			}
		}

		return null;
	}

	// Update is called once per frame
	private void Update() {
	}
}
