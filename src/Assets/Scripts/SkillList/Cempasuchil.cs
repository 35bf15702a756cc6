/*
 * A flower that falls once dropFlower enables gravity, and plays its grounded animation while it
 * stands on Terrain. On its first Enemy-tagged contact it damages the target and snaps to its
 * position. It then becomes a soul that floats up and sways from side to side.
 */
using UnityEngine;

public class Cempasuchil : MonoBehaviour {

	private bool 		isSoul;
	private Transform 	groundDetector;
	public 	bool 		isGrounded;

	private float 		speedX = 0.6f;

	void Start () {
		groundDetector = transform.Find ("GroundD");
	}

	void Update () {
		if (isSoul) {
			movementBubble ();
			return;
		}
		// This linecast runs from the object to its child "GroundD" and tests only the Terrain
		// layer bit.
		isGrounded = Physics2D.Linecast (transform.position, groundDetector.position, 1 << LayerMask.NameToLayer ("Terrain"));
		if (isGrounded) {
			GetComponent<Animator> ().Play ("summonDeathFlowerG");
		}
	}

	public void dropFlower(){
		GetComponent<Rigidbody2D> ().gravityScale = 1;
		GetComponent<Animator> ().Play ("summonDeathFlowerIdle");
	}

	void OnTriggerEnter2D (Collider2D _col) {
		// Once it is a soul, later triggers are ignored, so each flower hits only once.
		if (isSoul) {
			return;
		}
		if (_col.gameObject.tag == "Enemy") {
			if (_col.GetComponent<Enemy> ()) {
				_col.GetComponent<Enemy> ().checkEnemyHitType (2);
			}
			if (_col.GetComponent<Boss> ()) {
				_col.GetComponent<Boss> ().checkBossHitType (BossesManager.Instance.ssDamage);
			}
			transform.position = _col.transform.position;
			isSoul = true;
			activateBubbleUp ();
			GetComponent<Animator> ().Play ("summonDeathSoulT");
		}
	}

	public void movementBubble(){
		Vector2 myVelocity = new Vector2 (speedX, GetComponent<Rigidbody2D> ().velocity.y);
		GetComponent<Rigidbody2D> ().velocity = myVelocity;
	}
	public void activateBubbleUp(){
		// Every 0.2 seconds speedX flips between 0.6 and -0.6, which makes the soul sway.
		InvokeRepeating ("changeDirection", 0, 0.2f);
		// A negative gravity scale pulls the body upward slowly.
		GetComponent<Rigidbody2D> ().gravityScale = -0.2f;
	}
	public void changeDirection(){
		speedX = speedX * -1;
	}
	public void destroy(){
		Destroy (this.gameObject);
	}
}
