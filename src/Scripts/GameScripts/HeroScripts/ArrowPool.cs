/*
 * Keeps a pool of inactive arrows built from the prefab that matches WarcherGame.currentArrowId.
 * Start resets that id to the default arrow on level 1 and fills the pool. changeArrowType
 * destroys idle arrows, stores the new id, refills the pool and then has ArrowPoolEffects rebuild
 * for the same type. getPooledArrow hands out the first inactive arrow, or null when all are in
 * use.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArrowPool : MonoBehaviour {
	public static ArrowPool arrPool;
	public GameObject arrow;
	public GameObject arrowBigA;
	public GameObject arrowBigB;
	public GameObject arrowBigC;
	public GameObject arrowLuckA;
	public GameObject arrowLuckB;
	public GameObject arrowLuckC;
	public GameObject arrowDance;
	public GameObject arrowLight;
	public GameObject arrowDouble;
	public GameObject arrowFire;
	public GameObject arrowExp;

	public List<GameObject> arrowList;

	/// <summary>
	/// Pool size for most arrow types; the double arrow gets twice this.
	/// </summary>
	public int totArrowsDef = 5;
	private int totArrows = 5;

	private void Awake() {
		arrPool = this;
	}

	// Use this for initialization
	private void Start() {
		arrowList = new List<GameObject>();
		totArrows = totArrowsDef;
		if (WarcherGame.currentLevel == WarcherGame.LEVEL_1) {
			WarcherGame.currentArrowId = WarcherGame.ARROW_DEFA;
		}
		fillList();
	}

	private void OnDestroy() {
		arrPool = null;
	}

	private void fillList() {
		// totArrows is reset inside the loop before the next bound check. With totArrowsDef 5, a
		// double arrow pool gets 10 instances and any other type gets 5, even right after a double
		// pool has set it to 10.
		for (int i = 0; i < totArrows; i++) {
			totArrows = totArrowsDef;
			GameObject newArrow;
			if (WarcherGame.currentArrowId == WarcherGame.ARROW_FIRE) {
				newArrow = Instantiate(arrowFire);
			} else if (WarcherGame.currentArrowId == WarcherGame.ARROW_EXP) {
				newArrow = Instantiate(arrowExp);
			} else if (WarcherGame.currentArrowId == WarcherGame.ARROW_BIG1) {
				newArrow = Instantiate(arrowBigA);
			} else if (WarcherGame.currentArrowId == WarcherGame.ARROW_BIG2) {
				newArrow = Instantiate(arrowBigB);
			} else if (WarcherGame.currentArrowId == WarcherGame.ARROW_BIG3) {
				newArrow = Instantiate(arrowBigC);
			} else if (WarcherGame.currentArrowId == WarcherGame.ARROW_LUCK1) {
				newArrow = Instantiate(arrowLuckA);
			} else if (WarcherGame.currentArrowId == WarcherGame.ARROW_LUCK2) {
				newArrow = Instantiate(arrowLuckB);
			} else if (WarcherGame.currentArrowId == WarcherGame.ARROW_LUCK3) {
				newArrow = Instantiate(arrowLuckC);
			} else if (WarcherGame.currentArrowId == WarcherGame.ARROW_DANCE) {
				newArrow = Instantiate(arrowDance);
			} else if (WarcherGame.currentArrowId == WarcherGame.ARROW_LIGHT) {
				newArrow = Instantiate(arrowLight);
			} else if (WarcherGame.currentArrowId == WarcherGame.ARROW_DOUBLE) {
				totArrows = 2 * totArrowsDef;
				newArrow = Instantiate(arrowDouble);
			} else {
				newArrow = Instantiate(arrow);
			}

			newArrow.SetActive(false);
			arrowList.Add(newArrow);
		}
	}

	private void clearList() {
		// Only idle arrows are destroyed; arrows still active stay in the scene but drop out of
		// the list.
		foreach (GameObject ari in arrowList) {
			if (!ari.activeInHierarchy) {
				Destroy(ari);
			}
		}
		arrowList.Clear();
	}

	public void changeArrowType(int _arrowType) {
		clearList();
		// The id must be stored before fillList, which reads it to choose the prefab.
		WarcherGame.currentArrowId = _arrowType;
		fillList();
		ArrowPoolEffects.arrowPoolEffect.changeArrowType(_arrowType);
	}

	public GameObject getPooledArrow() {
		for (int i = 0; i < arrowList.Count; i++) {
			if (!arrowList[i].activeInHierarchy) {
				return arrowList[i];
			}
		}

		return null;
	}
}
