/*
 * Plays the child "LandEfct1" landing animation when the Hero-tagged object collides with this
 * platform while not moving up.
 */
using UnityEngine;

public class SubPlatform : MonoBehaviour {

	private Hero hero;
	private Transform landEffect;


	void Awake () {
		landEffect = transform.Find ("LandEfct1");
	}
	void Start () {
		var heroGO = GameObject.FindWithTag ("Hero");
		hero = heroGO.GetComponent<Hero> ();
	}

	void OnCollisionEnter2D( Collision2D coll) {
		if(coll.gameObject.tag == "Hero"){
			// It reads the hero found in Start, and y <= 0 means falling or resting, so a hero
			// rising through the platform triggers nothing.
			if (hero.GetComponent<Rigidbody2D> ().velocity.y <= 0) {
				playLandEffect ();
			}
		}
	}		

	public void playLandEffect(){
		landEffect.GetComponent<Animator>().Play("LandEffect");
	}

}
