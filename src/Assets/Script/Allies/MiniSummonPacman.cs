/*
 * An ally that waits beside the wizard and then periodically flies right to catch an enemy. Seven
 * seconds after Start, and after each catch or interruption, searchEnemy sets isSearching and
 * widens the trigger box, and searching pushes the body right at speed 1.5. The first enemy the
 * wide box touches becomes enemyToEat; the box then shrinks and isHunting steers toward that
 * enemy. Touching an enemy while hunting, the target vanishing, an ArrowHit or the LeftWall each
 * reset the collider, stop the body and restart the seven-second wait.
 */
using UnityEngine;
using System.Collections;

public class MiniSummonPacman : MonoBehaviour {

	public bool isSearching;
	public bool isDead;
	public bool isReturning;
	public bool isHunting;
	private Hero hero;
	private Transform enemyToEat;

	private float speedY = 0.2f;
	private float speed = 1.5f;

	// Use this for initialization
	void Start () {
		InvokeRepeating ("changeDirection",0,0.6f);

		isSearching = false;
		isDead = false;
		isReturning = false;
		isHunting = false;

		GameObject heroOBJ = GameObject.FindWithTag ("Hero");
		hero = heroOBJ.GetComponent<Hero> ();

		StartCoroutine ("searchEnemy");
		this.transform.position = Wizard.wiz.getMiniSumPos();
	}
	
	void FixedUpdate () {
		//If is dead stay on
		if (hero.isDead == true || hero.isDefeated == true) {
			if (isDead == false) {
				isDead = true;
				GetComponent<Animator> ().Play ("msPacManSummon");
				return;
			}
		}

		// If the locked target is deactivated before it is reached, the hunt ends the same way as
		// a catch, but no damage is dealt.
		if (enemyToEat != null) {
			if (enemyToEat.gameObject.activeInHierarchy == false && isHunting == true) {
				setColliderToHunt ();
				returnToHero ();
				// Zeroing the velocity matters because searching drives the Rigidbody2D while
				// following moves the transform; without it, the body would keep drifting right.
				GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
				StartCoroutine ("searchEnemy");
			}
		}

		// returnToHero clears both searching and hunting, so after a reset control falls through
		// to the in-place check and followMage.
		if (isSearching == true) {
			searching ();
		} else if (isHunting == true) {
			followEnemy ();
		} else if (isOnPlace() == true) {
			levitate ();
		} else {
			followMage();
		}
	}

	public void returnToHero(){
		isReturning = true;
		isHunting = false;
		isSearching = false;
	}

	public IEnumerator searchEnemy(){
		yield return new WaitForSeconds (7);
		isSearching = true;
		setColliderToHunt ();
	}

	public void searching(){
		Vector2 speedLeft = new Vector2 (speed, 0);
		GetComponent<Rigidbody2D> ().velocity = speedLeft;
	}

	public void setColliderToHunt(){
		GetComponent<BoxCollider2D> ().offset = new Vector2 (0.03296167f,0.02197397f);
		GetComponent<BoxCollider2D> ().size = new Vector2 (3.702851f,2.681042f);
	}

	public void setColliderToEat(){
		GetComponent<BoxCollider2D> ().size = new Vector2 (0.5f,0.5f);
		GetComponent<BoxCollider2D> ().offset = new Vector2 (0f,0f);
	}

	void OnTriggerEnter2D(Collider2D _col){
		if (_col.gameObject.tag == "Enemy") {
			if (isSearching == true) {
				// The wide hunt box, about 3.7 by 2.7, detects the enemy; the 0.5 box used while
				// hunting needs near contact to count as the bite.
				enemyToEat = _col.GetComponent<Transform>();
				setColliderToEat ();
				isSearching = false;
				isHunting = true;

			}else if (isHunting == true) {
				// Any enemy touched with the small box counts, not only enemyToEat. Damage of 1.0
				// is applied only when that enemy has an Enemy component.
				setColliderToHunt ();
				returnToHero ();
				if (_col.GetComponent<Enemy> () == true) {
					_col.GetComponent<Enemy> ().checkEnemyHitType (1.0f);
				}
				GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
				StartCoroutine ("searchEnemy");
			}
		}

		if (_col.gameObject.tag == "ArrowHit") {
			setColliderToHunt ();
			returnToHero ();
			GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
			// Stopping before starting leaves a single pending searchEnemy, so the seven seconds
			// count again from this hit.
			StopCoroutine ("searchEnemy");
			StartCoroutine ("searchEnemy");
		}

		if (_col.gameObject.tag == "LeftWall") {
			setColliderToHunt ();
			returnToHero ();
			GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
			StopCoroutine ("searchEnemy");
			StartCoroutine ("searchEnemy");
		}
	}

	public void changeDirection(){
		speedY *= -1;
	}

	public void levitate(){
		Vector2 speedLeft = new Vector2 (GetComponent<Rigidbody2D>().velocity.x, speedY);
		GetComponent<Rigidbody2D> ().velocity = speedLeft;
	}

	//CHECK IF IS ON PLACE
	public bool isOnPlace(){
		Vector2 pos = Wizard.wiz.getMiniSumPos();
		if(transform.position.y < pos.y + 0.2f){
			// The box here is symmetric, 0.2 either way in both x and y.
			if (transform.position.y > pos.y - 0.2f) {
				if (transform.position.x < pos.x + 0.2f) {
					if (transform.position.x > pos.x - 0.2f) {
						return true;
					}
				}
			}
		}
		return false;
	}

	public void followMage(){
		GetComponent<Animator> ().Play ("msPacManIdle");
		transform.position += (Wizard.wiz.getMiniSumPos() - transform.position).normalized * 3 * Time.deltaTime;	
	}

	public void Delete(){
		if (hero.isDead == true || hero.isDefeated == true) {
			Destroy (gameObject);
		}
	}

	public void followEnemy(){
		GetComponent<Animator> ().Play ("msPacManEat");
		transform.position += (enemyToEat.transform.position - transform.position).normalized * 4 * Time.deltaTime;	
	}

	public void dismiss() {
		Destroy (gameObject);
	}

}
