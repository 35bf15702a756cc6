/*
 * Every distortionTime seconds this turns off the enemy's collider and plays the teleport
 * animation; endDistortion turns it back on and starts the wait again. Once Enemy reports death,
 * the collider stays off and the cycle stops.
 */
using UnityEngine;
using System.Collections;

public class DisapearDistortion : MonoBehaviour {

	public float distortionTime;
	private Animator myAnimator;
	private Enemy enScript;
	private BoxCollider2D myCollider;

	void OnEnable () {
		StartCoroutine("playDistortion");
	}

	void Awake () {
		myAnimator = GetComponent<Animator>();
		enScript = GetComponent<Enemy>();
		myCollider = GetComponent<BoxCollider2D>();
	}

	public IEnumerator playDistortion(){

		yield return new WaitForSeconds(distortionTime);

		myCollider.enabled = false;
		myAnimator.Play("teleport");
	}

	public void endDistortion(){
		myCollider.enabled = true;
		StartCoroutine("playDistortion");
	}

	void Update () {

		if (enScript && enScript.isDead){
			myCollider.enabled = false;
			StopAllCoroutines();
			return;
		}



	}




}
