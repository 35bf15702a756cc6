/*
 * A walking mercenary that patrols between the manager's left and right limits, hits each enemy it
 * touches, and rests after a set number of kills. FixedUpdate freezes it while the in-game shop is
 * open or the hero is dead or defeated. On the first physics step after that ends, it resets the
 * kill count and reactivates. Each attack is a short coroutine that either returns it to walking
 * or sends it to rest for restTime seconds before setActive.
 */
using UnityEngine;
using System.Collections;

public class MercenaryAssassin : MonoBehaviour {

	[Header("Behavior Variables")]
	public int enemiesToKill;
	public float restTime;

	public float movementSpeed;

	public float attackCooldown;
	private float lastAttackTime;

	private float speed;
	private int enemiesKilled;

	private bool isAttacking;
	private bool isActive;

	/// <summary>
	/// Starts true and is cleared while play is paused, so the resume branch in FixedUpdate runs
	/// once when play continues.
	/// </summary>
	private bool blockMenuClosed = true;

	private Vector2 movement;
	private Rigidbody2D myRigidBody;
	private Transform myTransform;
	public Animator myAnimator;

	private GameObject ingameShop;
	private Hero hero;

	void Awake () {
		myRigidBody = GetComponent<Rigidbody2D>();
		myTransform = GetComponent<Transform>();
	}

	void Start () {
		speed = movementSpeed;
		// Replaces any Animator assigned in the Inspector with the one on this object.
		myAnimator = GetComponent<Animator>();

		ingameShop = GameObject.FindWithTag("IngameShop");
		GameObject heroPiv = GameObject.FindWithTag("Hero");
		hero = heroPiv.GetComponent<Hero>();
	}

	void FixedUpdate () {

		if (ingameShop.GetComponent<IngameShop>().isShopOpen || hero.isDead || hero.isDefeated) {
			myRigidBody.velocity = Vector2.zero;
			blockMenuClosed = false;
			isActive = false;
			isAttacking = false;
			myAnimator.Play("Rest");
			return;
		}
		else {
			if (!blockMenuClosed) {
				blockMenuClosed = true;
				enemiesKilled = 0;
				// Uses Invoke instead of a direct call, so setActive runs later rather than inside
				// this physics step.
				Invoke("setActive",0f);
			}
		}

		if (!isActive || isAttacking) {
			myRigidBody.velocity = Vector2.zero;
			return;
		}

		// At the right limit speed is set leftward and at the left limit rightward; the sprite is
		// mirrored each time one of these checks passes.
		if (myTransform.position.x >= MercenaryManager.Instance.limitRight.position.x) {
			speed = -movementSpeed;
			FlipSprite();
		}

		if (myTransform.position.x <= MercenaryManager.Instance.limitLeft.position.x) {
			speed = movementSpeed;
			FlipSprite();
		}
		
		move();
	}

	public void move () {    
		// Only the horizontal velocity is driven; the vertical velocity is carried over, so
		// gravity still acts.
		movement = new Vector2(speed, myRigidBody.velocity.y);
		myRigidBody.velocity = movement;
	}

	public void changeDirection () {
		movementSpeed = movementSpeed * -1;
	}

	public void FlipSprite () {
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;
	}

	void OnTriggerEnter2D (Collider2D _col) {
		if (!isActive) {
			return;
		}

		if (isAttacking) {
			return;
		}

		if (_col.gameObject.tag == "Enemy") {
			// Enemy-tagged objects that have no Enemy component are ignored and do not count as
			// kills.
			if (!(_col.GetComponent<Enemy>())) {
				return;
			}
			// Hit type 2 is the same value passed by the elf's arrow and the minotaur's axe.
			_col.GetComponent<Enemy>().checkEnemyHitType(2);

			myAnimator.Play("Attack");
			// isAttacking blocks further hits and holds the mercenary still in FixedUpdate until
			// endAttack clears it 0.2 seconds later.
			isAttacking = true;
			enemiesKilled ++;

			SoundEffects.Instance.PlayMercAssassinHit();

			StartCoroutine(endAttack());
		}
	}

	public void attack () {
		isAttacking = true;
	}

	public IEnumerator endAttack () {
		yield return new WaitForSeconds(0.2f);

		// With enemiesToKill set to 3, the third hit sends it to rest and resets the count;
		// setActive fires restTime seconds later and starts it walking again.
		if (enemiesKilled >= enemiesToKill) {
			enemiesKilled = 0;
			isActive = false;
			myAnimator.Play("Rest");

			Invoke("setActive",restTime);
		}
		else {
			myAnimator.Play("Walk");
		}

		isAttacking = false;
	}

	public void setActive () {
        myAnimator.Play("Walk");
		isActive = true;
	}

	public void nextLevel () {
		// Called from MercenaryManager.dismissMercenary.
		myAnimator.Play("Exit");
		isActive = true;
	}
}
