/*
 * Fades an enemy out and back in on a loop, and lets it be hit only while it is mostly visible.
 */
using UnityEngine;
using System.Collections;

public class Disappear : MonoBehaviour {


	void OnEnable () {
		Color enemyColor = GetComponent<Renderer>().material.color;
		iTween.FadeTo(gameObject, 1, 0.1f);
		GetComponent<Renderer>().material.color = enemyColor;
		StartCoroutine("disappear");
	}

	public IEnumerator appear(){
		yield return new WaitForSeconds(1.5f);

		StartCoroutine("disappear");

		GetComponent<BoxCollider2D>().enabled = true;
		iTween.FadeTo(gameObject, 1, 0.8f);
	}

	public IEnumerator disappear(){

		// The fade-out takes 0.8 s and appear waits 1.5 s from here, so the enemy stays hidden for
		// about 0.7 s before it fades back in.
		yield return new WaitForSeconds(1.5f);	

		GetComponent<BoxCollider2D>().enabled = false;
		iTween.FadeTo(gameObject, 0, 0.8f);
		StartCoroutine("appear");
	}

	void Update () {
		if (GetComponent<Enemy>() && GetComponent<Enemy>().isDead){
			GetComponent<BoxCollider2D>().enabled = false;
			return;
		}

		// This runs every frame and overrides the collider switches in the coroutines: alpha at or
		// below 0.1 means no hits.
		if (GetComponent<Renderer>().material.color.a <= 0.1f){
			GetComponent<BoxCollider2D>().enabled = false;
		}else{
			GetComponent<BoxCollider2D>().enabled = true;
		}
	}
}
