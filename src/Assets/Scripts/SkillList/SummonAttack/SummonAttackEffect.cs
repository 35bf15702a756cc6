/*
 * Lets a pooled summon hit effect hide itself, and that returns it to the pool as free.
 */
using UnityEngine;

public class SummonAttackEffect : MonoBehaviour {
	
	void Start () {
		
	}

	void Update () {
		
	}
	public void deactivate(){
        this.gameObject.SetActive (false);
	}
}
