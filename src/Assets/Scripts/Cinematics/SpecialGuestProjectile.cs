/*
 * Moves a projectile right at a constant speed. It hides itself after 8 seconds, or on its first
 * contact with an Enemy-tagged collider, which it hits with type 2 on an Enemy or 1 on a Boss.
 */
using UnityEngine;

public class SpecialGuestProjectile : MonoBehaviour {

	public float speed;
	private float disappearTime = 8;

	void OnEnable () {
		// Every enable schedules its own timer, so a reused instance gets a fresh 8-second life.
		Invoke ("Delete", disappearTime);
	}
	void Update () {
		move ();
	}

	public void move(){
		Vector2 myVelocity = new Vector2 (speed, 0);
		GetComponent<Rigidbody2D>().velocity = myVelocity;
	}
	public void Delete(){
		this.gameObject.SetActive (false);
		// This drops any pending timer when the projectile is hidden early by a hit.
		CancelInvoke ("Delete");
	}

	void OnTriggerEnter2D (Collider2D _col) {
		if (_col.gameObject.tag == "Enemy") {
			if (_col.GetComponent<Enemy> ()) {
				_col.GetComponent<Enemy> ().checkEnemyHitType (2);
			}
			if (_col.GetComponent<Boss> ()) {
				_col.GetComponent<Boss> ().checkBossHitType (1);
			}
			Delete ();
		}
	}
}
