/*
 * Pops a balloon once when a trigger tagged as an arrow, spell or weapon enters. It sets
 * ballonsHit, plays BallonsPop and deactivates the object popTime seconds later. OnEnable clears
 * popped, so a reused object can pop again.
 */
using UnityEngine;

public class BalloonDrop : MonoBehaviour {

	public bool ballonsHit;
	public float popTime = 0.5f;
	private bool popped;

	void OnEnable () {
		popped = false;
	}

	void OnTriggerEnter2D(Collider2D _col) {
		string colTag = _col.gameObject.tag;
		if (colTag == "Arrow" || colTag == "ArrowRain" || colTag == "ArrowEffect" ||
			colTag == "Spell" || colTag == "SpellBeam" || colTag == "Weapon") {
			if (popped){
				return;
			}
			ballonsHit = true;
			playAnim();
		}
	}

	public void playAnim(){
		if (popped){
			return;
		}
		popped = true;
		GetComponent<Animator>().Play("BallonsPop");
		Invoke("hide", popTime);
	}

	private void hide(){
		gameObject.SetActive(false);
	}
}
