/*
 * Drives an enemy that sinks under a spawned balloon object, then runs along the ground after it
 * lands, and dies when hit. Each frame Update checks for terrain and finishes a pending hit after
 * hitTime. It also turns a balloon hit into an enemy hit and, unless the shop is open, moves the
 * enemy by its current state. Landing alive starts the run, and landing dead drops a soul and loot
 * once. OnEnable resets this state so the object can be reused.
 */
using UnityEngine;

public class BalloonDropEnemy : MonoBehaviour {
	
	public GameObject ballons;
	private GameObject balls;
	private Transform ballonsInitPos;
	private bool goCrazy = false;

	public float speed = 1.5f;
	public float runSpeed = -8.0f;
	public bool isDead;
	public bool canDie;
	public bool deadTrigger = true;
	public bool isGrounded;
	public bool immune;
	private bool stopFall = false;
	public Sprite hitSpr;
	public float hitTime = 0.1f;
	bool isRunningAway; // checked to stop and then start flipping the zombie
	private Transform groundDetector;
	public bool hitted;
	private float lastHitTime;

	private GameObject ingameShop;

	private bool soulCaught = false;
	private bool soulDropped = false;
	


	void Start () {
		// The balloon is a copy of the assigned object, made once; later activations reuse the
		// same copy.
		balls = Instantiate(ballons);
		ballonsInitPos = ballons.transform;
		groundDetector = transform.Find("GroundDetectorBallon");
	}
	
	void OnEnable () {

		ingameShop = GameObject.FindWithTag("IngameShop");

		// On the first activation OnEnable runs before Start, so balls is still null and this
		// reset is skipped.
		if (balls){
			// The start point is the assigned object's transform, not the copy's, so each reuse
			// starts from the same place.
			balls.transform.position = ballonsInitPos.transform.position;
			balls.SetActive(true);
			balls.GetComponent<BalloonDrop>().ballonsHit = false;
		}
		goCrazy = false;
		isDead = false;
		canDie = false;
		isGrounded = false;
		deadTrigger = true;

		soulCaught = false;
		soulDropped = false;

		// With gravity at zero, fall() controls the descent; afterHit turns gravity back on for a
		// death in mid-air.
		GetComponent<Rigidbody2D>().gravityScale = 0;
		stopFall = false;
		GetComponent<BoxCollider2D>().enabled = true;
	}

	private void Update() {
		if (!enabled)
			return;

		isGrounded = Physics2D.Linecast(transform.position, groundDetector.position, 1 << LayerMask.NameToLayer("Terrain"));

		if (hitted && Time.time > lastHitTime + hitTime)
		{
			afterHit();
		}

		// hitEnemy clears ballonsHit, so one balloon hit leads to only one call.
		if (balls.GetComponent<BalloonDrop>().ballonsHit)
		{
			hitEnemy(1);
		}

		if (ingameShop.GetComponent<IngameShop>().isShopOpen) {

			GetComponent<Rigidbody2D>().velocity = Vector2.zero;	

		}
		else{
			if (!goCrazy){
				followEnemy();
			}else{
				balls.GetComponent<BalloonDrop>().playAnim();
			}

			if (isGrounded){
				if (isDead){
					GetComponent<Animator>().SetTrigger("GroundedAfterD");
					
					if (!soulDropped){
						SoulDropPool.soulDropPool.dropSoul(transform.position);
						GetComponent<EnemyLoot>().giveLoot();
						soulDropped = true;
					}


				}else{
					// Landing alive switches to running for the rest of this life; only OnEnable
					// clears goCrazy.
					goCrazy = true;
				}
			}

			if (goCrazy){
				run();
			}else{
				fall();
			}

		}


	}
	
	public void followEnemy(){
		Vector2 pos = transform.position;	
		pos.y += 0.7f;
		balls.transform.position = pos;
	}
	
	
	public void fall(){
		if(!enabled){
			return;
		}	
		
		if (stopFall){
			return;
		}
		// Horizontal velocity is kept and the descent is a constant -speed, for example 1.5 units
		// per second with the default.
		Vector2 vel = new Vector2(GetComponent<Rigidbody2D>().velocity.x, -speed);

		GetComponent<Rigidbody2D>().velocity = vel;	
	}


	
	public void run(){
		if(!enabled){
			return;
		}	
		if (isDead){
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			return;
		}
		
		// if the level is beat, reverse direction and flip the game object
		if (LevelManager.Instance.isBossDefeated && !isRunningAway) {
			// This reverses and speeds up the run once: the default -8 becomes 11.2, and
			// isRunningAway stops it from flipping again on later frames.
			runSpeed *= -1.4f;
			FlipSprite();
			isRunningAway = true;
		}
		
		Vector2 vel = new Vector2(runSpeed, GetComponent<Rigidbody2D>().velocity.y);
		GetComponent<Rigidbody2D>().velocity = vel;		
	}

	public void FlipSprite() {
		Vector3 newScale = transform.localScale;
		newScale.x *= -1;
		transform.localScale = newScale;
	}

	
	public void kill(){
		gameObject.SetActive(false);
		EnemyCreator.EnemiesDestroyed++;
	}

	
	public void hitEnemy(float _value){
		hitted = true;
		lastHitTime = Time.time;
		SoundEffects.Instance.PlayDamage();
		GetComponent<BoxCollider2D>().enabled = false;
		GetComponent<Animator>().enabled = false;
	
		// A balloon hit only clears the flag, while a direct hit shows hitSpr and plays the
		// balloon animation; either way the enemy is now dead.
		if (balls.GetComponent<BalloonDrop>().ballonsHit){
			balls.GetComponent<BalloonDrop>().ballonsHit = false;	
		}else{
			GetComponent<SpriteRenderer>().sprite = hitSpr;	
			balls.GetComponent<BalloonDrop>().playAnim();
		}
		isDead = true;
	}

	private void afterHit(){
		GetComponent<Animator>().enabled = true;
		hitted = false;

		if (soulCaught){
			SoundEffects.Instance.playSoulCaught();
		}

		if (isGrounded){
			GetComponent<Animator>().SetTrigger("DeadGround");

		}else{
			// stopFall ends the fixed descent, so the body drops under gravity until Update sees
			// it grounded and dead.
			stopFall = true;
		
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			GetComponent<Rigidbody2D>().gravityScale = 1;
			GetComponent<Animator>().SetTrigger("DeadAir");
		}

	}
}
