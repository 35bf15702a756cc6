/*
 * Creates 4 hidden copies of objToThrow in Start. getPooledObj returns the first inactive copy, or
 * null when all four are active.
 */
using System.Collections.Generic;
using UnityEngine;

public class ThrowerObjectPool : MonoBehaviour {

	public 		GameObject 			objToThrow;
	public 	List< GameObject >		objList;

	private 	int 				totObjs = 4;

	void Start () {
		fillList ();
	}
	private void fillList(){
		for (int i = 0; i < totObjs; i++) {
			// Copies are added to objList, so the list has to exist before Start runs.
			GameObject GO = Instantiate(objToThrow);
			GO.SetActive(false);
			objList.Add(GO);
		}
	}

	public GameObject getPooledObj(){
		for (int i = 0; i < objList.Count; i++) {
			if (!objList[i].activeInHierarchy) {
				return objList[i];
			}
		}
		return null;
	}
}
