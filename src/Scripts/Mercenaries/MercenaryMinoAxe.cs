/*
 * A boomerang-like projectile driven in FixedUpdate. It flies right until limitRight, then
 * straight up until limitTopRight's height, then gets a single push toward the minotaur. Touching
 * an enemy deals hit type 2. Touching the Mercenary-tagged minotaur while returning resets its
 * flight state and calls the minotaur's rest.
 */
using UnityEngine;

public class MercenaryMinoAxe : MonoBehaviour {

	private float speed_X;
	public float movementSpeed_X;

	private float speed_Y;
	public float movementSpeed_Y;

	private Vector2 movement;
	public bool isActive;

	public bool isReturning;
	public bool isGoingUp;

	private Transform myTransform;
	private Rigidbody2D myRigidBody;

	void Awake () {
		myRigidBody = GetComponent<Rigidbody2D>();
		myTransform = GetComponent<Transform>();
		// Starts in the outward phase, moving horizontally only.
		speed_X = movementSpeed_X;
		speed_Y = 0;
	}

	void FixedUpdate () {
		if (!isActive) {
			myRigidBody.velocity = Vector2.zero;
			return;
		}

		// The !isReturning check keeps an axe that is already returning from being sent upward
		// again if it crosses limitRight.
		if (myTransform.position.x >= MercenaryManager.Instance.limitRight.position.x && !isReturning) {
			isGoingUp = true;
			speed_X = 0;
			speed_Y = movementSpeed_Y;
		}

		// Velocity is zeroed before the push, so the return starts from rest instead of keeping
		// its upward speed.
		if (myTransform.position.y >= MercenaryManager.Instance.limitTopRight.position.y && isGoingUp) {
			myRigidBody.velocity = Vector2.zero;
			isReturning = true;
			isGoingUp = false;
			returnInDiagonal();
		}

		// During the return, velocity is no longer set each step, so the path comes from the
		// single push and gravity.
		if (!isReturning) {
			move ();
		}
	}

	void OnTriggerEnter2D (Collider2D _col) {
		if (_col.gameObject.tag == "Enemy") {
			if (!(_col.GetComponent<Enemy>())) {
				return;
			}
			
			_col.GetComponent<Enemy>().checkEnemyHitType(2);
		}
		else if (_col.gameObject.tag == "Mercenary" && isReturning) {
			isReturning = false;
			isGoingUp = false;
			speed_X = movementSpeed_X;
			speed_Y = 0;
			// Expects the Mercenary-tagged collider to carry a MercenaryMino component.
			_col.GetComponent<MercenaryMino>().rest();
		}
	}

	public void move () {
		movement = new Vector2(speed_X, speed_Y);
		myRigidBody.velocity = movement;
	}

	public void returnInDiagonal () {
		// Making the body non-kinematic lets AddForce act; the unit direction is scaled by 300,
		// e.g. (-0.6, -0.8) gives a force of (-180, -240).
		myRigidBody.isKinematic = false;
		Vector2 direction = (MercenaryMino.Instance.transform.position - myTransform.position).normalized;
		myRigidBody.AddForce(direction * 300);
	}

}
