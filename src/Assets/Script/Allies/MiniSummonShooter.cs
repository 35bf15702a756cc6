/*
 * A floating ally that stays at the wizard's summon point and throws projectiles. Start places it
 * and begins two timers: bobbing flips every 0.6 seconds, and attack runs after 3 seconds and then
 * every 5. attack does nothing while the in-game shop is open. Otherwise it plays the attack
 * animation and takes an object from ThrowerObjectPool, activating it at the summon's position.
 */
using UnityEngine;

public class MiniSummonShooter : MonoBehaviour {

	public static MiniSummonShooter miniSShooter; //Singleton 

	private Hero hero;
	private GameObject ingameShop;
	public bool isDead;
	private Transform thisTransform;

	private Vector2 velocity;

	private float speedY = 0.2f;

	void Awake(){
		thisTransform = transform;
		miniSShooter = this;
	}

	// Use this for initialization
	void Start () {
		thisTransform.position = Wizard.wiz.getMiniSumPos();

		InvokeRepeating ("changeDirection", 0, 0.6f);

		GameObject heroOBJ = GameObject.FindWithTag ("Hero");
		hero = heroOBJ.GetComponent<Hero> ();

		ingameShop = GameObject.FindWithTag ("IngameShop");

		InvokeRepeating ("attack", 3.0f, 5.0f);

	}



	void FixedUpdate(){
		// Movement runs before the death check and is never skipped, so the summon keeps following
		// even on the step the hero dies.
		if (isOnPlace() == true) {
			levitate ();
		} else {
			followMage();
		}
		//If is dead stay on
		if (hero.isDead == true || hero.isDefeated == true) {
			// isDead ensures the summon animation plays only once after the hero falls.
			if (isDead == false) {
				isDead = true;
				GetComponent<Animator> ().Play ("msShooterSummon");
			}
		}
	}
	
	public void changeDirection(){
		speedY *= -1;
	}

	public void attack() {
		if (ingameShop.GetComponent<IngameShop> ().isShopOpen) {
			return;
		}
		GetComponent<Animator> ().Play ("msShooterAttack");
		GameObject throwerThrowable = GetComponent<ThrowerObjectPool> ().getPooledObj ();
		throwerThrowable.SetActive (true);
		throwerThrowable.transform.position = transform.position;
	}

	public void levitate(){
		Vector2 speedLeft = new Vector2 (GetComponent<Rigidbody2D>().velocity.x, speedY);
		GetComponent<Rigidbody2D> ().velocity = speedLeft;
	}

	//CHECK IF IS ON PLACE
	public bool isOnPlace(){
		Vector2 pos = Wizard.wiz.getMiniSumPos();
		// The 0.2 tolerance decides between bobbing in place and flying back toward the summon
		// point.
		if (Utils.isCloseToPos (transform.position, pos, 0.2f)) {
			return true;
		}
		return false;
	}

	// FOLLOW
	public void followMage(){
		transform.position += (Wizard.wiz.getMiniSumPos() - transform.position).normalized * 3 * Time.deltaTime;	
	}

	public void Delete(){
		if (hero.isDead == true || hero.isDefeated == true) {
			Destroy (gameObject);
		}
	}

	// DISMISS SUMMON
	public void dismiss(){
		Destroy (gameObject);
	}

}
