/*
 * Plays the mountainLightning animation every time seconds, the first play after one full
 * interval.
 */
using UnityEngine;

public class MountainLightning : MonoBehaviour {

	public float time;
	private Animator myAnim;

	void Start () {
		myAnim = GetComponent<Animator> ();
		InvokeRepeating ("playLight", time, time);
	}
	
	void playLight(){
		myAnim.Play ("mountainLightning");
	}
}
