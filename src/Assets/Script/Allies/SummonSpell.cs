/*
 * A pooled projectile that flies right and damages the enemy or boss it touches. Each activation
 * runs OnEnable, which sets up the body, pushes it by xForce, schedules Delete after disappearTime
 * and re-enables the collider that afterHit turns off. A hit, passing x 3.5, or the timer each
 * deactivate it.
 */
using UnityEngine;

public class SummonSpell : MonoBehaviour {

	public Transform cmbParticles;
	public float disappearTime = 3.0f;

	public float hitPower = 1.0f;
	public float xForce = 5.0f;

	void OnEnable() {
		fire ();
		Invoke ("Delete", disappearTime);
		GetComponent<BoxCollider2D> ().enabled = true;
	}

	void OnTriggerEnter2D(Collider2D _col){
		if (_col.gameObject.tag == "Enemy") {
			if (_col.GetComponent<Enemy> ()) {
				_col.GetComponent<Enemy> ().checkEnemyHitType (1.0f);
			}
			// An object carrying both components takes both the flat 1.0 enemy hit and the boss
			// damage.
			if (_col.GetComponent<Boss> ()) {
				_col.GetComponent<Boss> ().checkBossHitType (BossesManager.Instance.ssDamage);
			}
			deleteAfterAnim ();
		}
	}

	void OnDisable() {
		// Cancelling here stops a Delete scheduled for an earlier flight from deactivating the
		// object after it has been reused.
		CancelInvoke ();
	}

	public void fire() {
		toStartPos ();
		GetComponent<Rigidbody2D> ().AddForce (new Vector2 (xForce, 0));
	}

	private void toStartPos () {
		GetComponent<Rigidbody2D> ().freezeRotation = true;
		GetComponent<Rigidbody2D> ().gravityScale = 0;
	}

	public void afterHit() {
		GetComponent<BoxCollider2D> ().enabled = false;
		Delete();
	}

	public void Delete(){
		GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		gameObject.SetActive (false);
	}

	void Update(){
		if(transform.position.x >= 3.5f){
			deleteAfterAnim();
		}
	}

	//DESABLE ARROW WHEN HIT
	public void deleteAfterAnim(){
		gameObject.SetActive (false);
	}
}
