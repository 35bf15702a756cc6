/*
 * Empty component: Start and Update do nothing, so attaching it has no effect.
 */
using UnityEngine;

using SmartLocalization;
using UnityEngine.UI;

public class MarketSoulPoint : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}
		
}
