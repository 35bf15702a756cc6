/*
 * Lets the hero jump up through a platform: entering this trigger while rising disables the
 * child's solid collider, and leaving the trigger re-enables it.
 */
using UnityEngine;

public class Platform : MonoBehaviour {

	Hero hero;
	Collider2D col;

	// Use this for initialization
	void Start () {
		
		GameObject heroObj = GameObject.FindWithTag ("Hero");
		hero = heroObj.GetComponent<Hero> ();

		// When more than one child has a Collider2D, the last one iterated is the one toggled.
		foreach (Transform child in transform) {
			if (child.gameObject.GetComponent<Collider2D> ()) {
				col = child.gameObject.GetComponent<Collider2D> ();
			}
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D _col){
		
		if (_col.gameObject.tag != "Hero") {
			return;
		}

		if (hero.GetComponent<Rigidbody2D> ().velocity.y <= 0) {
			return;
		}

		col.enabled = false;

	}

	void OnTriggerExit2D(Collider2D _col){
		
		if (_col.gameObject.tag != "Hero") {
			return;
		}

		col.enabled = true;

	}
}
