/*
 * A projectile that moves horizontally at speed each frame while isActive. It hits any
 * Enemy-tagged collider that has an Enemy component, using hit type 2, and switches itself off
 * once no camera renders it.
 */
using UnityEngine;

public class MercenaryElfArrow : MonoBehaviour {

	public float speed;
	private Vector2 movement;

	private Rigidbody2D myRigidBody;

	public bool isActive;

	void Awake () {
		myRigidBody = GetComponent<Rigidbody2D>();
	}

	void Update () {
		if (!isActive) {
			return;
		}

		move();
	}

	void OnTriggerEnter2D (Collider2D _col) {
		// The arrow is not deactivated on a hit, so one flight can strike several enemies.
		if (_col.gameObject.tag == "Enemy") {
			if (!(_col.GetComponent<Enemy>())) {
				return;
			}

			_col.GetComponent<Enemy>().checkEnemyHitType(2);
		}
	}

	public void move () {
		movement = new Vector2(speed, myRigidBody.velocity.y);
		myRigidBody.velocity = movement;
	}

	void OnBecameInvisible () {
		isActive = false;
		myRigidBody.velocity = Vector2.zero;
        gameObject.SetActive (false);
	}
	
}
