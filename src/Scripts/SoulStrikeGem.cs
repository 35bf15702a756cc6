/*
 * Drives one pooled gem. When enabled, it turns its collider on and schedules deleteGem after
 * dissapearTime. When struck, it shows a hit sprite, and after hitTime seconds it restores the
 * animator and plays the break animation. gotoSSBar tweens it toward the bar's drop point, and
 * Update calls absorbGem once it is within 0.5 units. giveGem adds value to the bar and
 * deactivates the gem, clearing the pool's isGemActive flag.
 */
using UnityEngine;

public class SoulStrikeGem : MonoBehaviour {

	public float dissapearTime;

	public int value;

	bool isGivingGem;

	public Sprite hitSpr;
	
	public bool hitted;
	public float hitTime = 0.1f;

	float lastHitTime;
 
	private Animator myAnim;
	private Transform myTransform;
	private BoxCollider2D myCollider;

	void Awake(){

		myAnim = GetComponent<Animator> ();
		myTransform = GetComponent<Transform> ();
		myCollider = GetComponent<BoxCollider2D> ();
	}

	// Use this for initialization
	void OnEnable () {

		Invoke ("deleteGem", dissapearTime);
		myCollider.enabled = true;
	}
	
	// Update is called once per frame
	void Update () {

		// The hit sprite lasts at least hitTime: a gem struck at 10.0 with hitTime 0.1 breaks on
		// the first frame after 10.1.
		if (hitted && Time.time > lastHitTime + hitTime) {

			stopHit ();
		}

		if (isGivingGem) {

			if (Utils.isCloseToPos(myTransform.position, SoulStrikeBar.instance.gemsDropPos.transform.position, 0.5f)) {

				isGivingGem = false;
				absorbGem ();
			}
		}
	}

	public void hitGem(){

		hitted = true;
		// Disabling the collider stops another trigger from hitting the same gem again.
		transform.GetComponent<Collider2D> ().enabled = false;
		lastHitTime = Time.time;

		// Changing Animation by Sprite
		if (myAnim.enabled) {

			// The animator is switched off so it cannot overwrite the static hit sprite.
			myAnim.enabled = false;
			GetComponent<SpriteRenderer> ().sprite = hitSpr;
		}
	}

	void stopHit(){

		hitted = false;

		// Restart Animation
		if (myAnim.enabled == false) {
			myAnim.enabled = true;
		}

		breakGem ();
	}

	void OnTriggerEnter2D(Collider2D _col){

		// KNIGHT BREAK GEMS WITH HIS HALBERT
		if (WarcherGame.characterSelected == WarcherGame.KNIGHT &&
		          (_col.gameObject.tag == "Hero")) {

			hitGem ();
		}

		if(_col.gameObject.tag == "Arrow" ||
			_col.gameObject.tag == "Spell" ||
			_col.gameObject.tag == "Weapon"){

			hitGem ();

			if(_col.gameObject.GetComponent<Arrow>()){

				_col.gameObject.GetComponent<Arrow> ().afterHit ();
			}else if(_col.gameObject.GetComponent<Spell>()){

				_col.gameObject.GetComponent<Spell> ().afterHit ();
			}else if(_col.gameObject.GetComponent<Power>()){
				_col.gameObject.GetComponent<Power> ().deleteAfterAnim ();
			}
		}
	}

	public void breakGem(){

		SoundEffects.Instance.PlaySsGem ();

		myCollider.enabled = false;
		// Cancelling the timed deleteGem keeps the disappear timer from cutting the break
		// animation short.
		CancelInvoke ("deleteGem");

		myAnim.Play ("SoulStrikeGemBreak");
	}

	public void gotoSSBar(){

		isGivingGem = true;
	
		iTween.MoveTo (this.gameObject, iTween.Hash (
			"position", SoulStrikeBar.instance.gemsDropPos.transform.position,
			"delay", 0.1f
		));
	}

	public void absorbGem(){

		// Stops the tween so the gem stays at the drop point while it absorbs.
		iTween.Stop (this.gameObject);

		// Play the animation
		myAnim.Play("SoulStrikeGemBallAbsorb");
	}

	public void giveGem(){

		SoulStrikeBar.instance.increaseBar (value);	

		deleteGem ();
	}

	public void deleteGem(){

		// The pool keeps one shared flag, so deleting any gem clears it.
		SoulStrikeGems.Instance.isGemActive = false;		
		this.gameObject.SetActive (false);
	}
}
