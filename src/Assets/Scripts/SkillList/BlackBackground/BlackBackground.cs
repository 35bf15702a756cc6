/*
 * Relays summon start and end calls to one of three static summon instances by type code.
 */
using UnityEngine;


public class BlackBackground : MonoBehaviour {

	void Start () {
		
	}
	public void startSummon(int _type){
		// The codes are 1 for Jaghon, 2 for Gharia and 3 for Death, and any other value does
		// nothing.
		if (_type == 1) {
			SummonJaghon.summonJaghon.startAttack ();
		}else if (_type == 2) {
			SummonGharia.summonGharia.startAttack ();
		}else if (_type == 3) {
			SummonDeath.summonDeath.startAttack ();
		}
	}
	public void endSummon(int _type){
		if (_type == 1) {
			SummonJaghon.summonJaghon.summonEnd ();
		}else if (_type == 2) {
			SummonGharia.summonGharia.summonEnd ();
		}else if (_type == 3) {
			SummonDeath.summonDeath.summonEnd ();
		}
	}
	public void disappear(){
		GetComponent<Animator>().Play("darkBackgroundDisappear");
	}

	void Update () {
		
	}
}
