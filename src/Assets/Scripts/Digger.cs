/*
 * Controls a digging enemy that loses hit points per hit, shows a hit sprite briefly, then plays a
 * damage-stage or death animation. Update checks for terrain and lets the Advance component move
 * it only once grounded. It also finishes a hit after hitTime and freezes physics while the shop
 * is open.
 */
using UnityEngine;

public class Digger : MonoBehaviour {

	public float hitPoints;
	private float hp;

	private Transform groundDetector;
	private bool isGrounded;

	public Sprite sptAir;
	public Sprite sptHit;
	public Sprite sptAirHit;

	public bool isDead;
	public bool jumping;
	public bool canDie;
	public bool immune;
	public bool hitted;
	public float hitTime = 0.1f;
	private float lastHitTime;
	public Animator anim;
	
	private GameObject ingameShop;
	private bool hittedToAnim;
	private bool soulCaught = false;
	
	public bool getGrounded(){
		return isGrounded;
	}

	void Start () {
		anim = gameObject.GetComponent<Animator>();
		groundDetector = transform.Find("GroundDetectorDigger");
		ingameShop = GameObject.FindWithTag("IngameShop");
	}

	void OnEnable () {
		// Hit points are restored on each activation, and Advance stays off until the digger
		// lands.
		hp = hitPoints;
		hittedToAnim = false;

		if (GetComponent<Advance>()){
			GetComponent<Advance>().enabled = false;
		}
		GetComponent<BoxCollider2D>().enabled = true;
		isDead = false;
		canDie = false;
		jumping = false;
		soulCaught = false;
	}
	
	private void Update() {

		isGrounded = Physics2D.Linecast(transform.position, groundDetector.position, 1 << LayerMask.NameToLayer("Terrain"));

		if (isGrounded){
			GetComponent<Advance>().enabled = true;
		}

		if (!isGrounded){
			onAir();
		}else{
			onGround();
		}

		if (hitted && Time.time > lastHitTime + hitTime)
		{
			afterHit();
		}


		if (ingameShop.GetComponent<IngameShop>().isShopOpen)
		{
			GetComponent<Rigidbody2D>().isKinematic = true;
		}
		else
		{	
			GetComponent<Rigidbody2D>().isKinematic = false;
		}
	}



	public void onAir(){
	}

	public void onGround(){
		if (isDead){
			GetComponent<Animator>().Play("dead");
		
		}
		else{
			// After the first hit, walk is no longer forced each frame, so the damage-stage
			// animations are not overwritten.
			if (!hittedToAnim){
				GetComponent<Animator>().Play("walk");
			}
		}
	}

	public void exitToSurface(){
		// This upward push is used when the digger comes out of the ground, as GroundRemover does
		// right after activating it.
		Vector2 force = new Vector2(0, 250);
		GetComponent<Rigidbody2D>().AddForce(force);
	}





	public void hitEnemy(float _value){
		hittedToAnim = true;
		hp-=_value;
		hitted = true;
		SoundEffects.Instance.PlayDamage();
		lastHitTime = Time.time;
		// The collider and animator stay off during the hit pause, so the hit sprite shows and no
		// second hit lands before afterHit.
		GetComponent<BoxCollider2D>().enabled = false;
		GetComponent<Animator>().enabled = false;

		if (isGrounded){
			GetComponent<SpriteRenderer>().sprite = sptHit;	
		}else{
			GetComponent<SpriteRenderer>().sprite = sptAirHit;	
		}
	}

	public bool getDeadStatus(){
		return isDead;
	}
	
	private void afterHit(){
		GetComponent<Animator>().enabled = true;
		hitted = false;
		GetComponent<BoxCollider2D>().enabled = true;
		// Example: hitPoints 3 and one hit of 1 leave hp at 2 and play deadState2; a single hit of
		// 3 goes straight to the death branch below.
		if (hp == 2){
			GetComponent<Animator>().Play("deadState2");
		}else if (hp == 1){
			GetComponent<Animator>().Play("deadState1");
		}

		if (hp <= 0) {
			isDead = true;
			GetComponent<EnemyLoot>().giveLoot();
			GetComponent<BoxCollider2D>().enabled = false;

			if ( !soulCaught ){
				SoulDropPool.soulDropPool.dropSoul(transform.position);
			}else
			{	
				SoundEffects.Instance.playSoulCaught();
			}

			if (isGrounded){
				GetComponent<Animator>().SetTrigger("Dead");
			}
		}
		
	}
	
	public void kill(){
		gameObject.SetActive(false);
		EnemyCreator.EnemiesDestroyed++;
	}

}
