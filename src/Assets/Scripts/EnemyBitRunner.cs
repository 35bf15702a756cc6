/*
 * Controls an enemy that jumps on a timer, dies from any single hit and then pays out special
 * loot. OnEnable starts the repeating jump, and OnDisable or kill stops it. Update checks for
 * terrain, finishes a pending hit after hitTime, picks the air or ground animation and freezes
 * physics while the shop is open. OnTriggerEnter2D sorts each contact by tag into a hit, an
 * ignored contact or leaving at the left wall.
 */
using UnityEngine;

public class EnemyBitRunner : MonoBehaviour {

	private Transform groundDetector;

	public float delay;
	public float repeatTime;
	public float xForce;
	public float yForce = 300.0f;

	public Sprite sptAir;
	public Sprite sptHit;
	public Sprite sptAirHit;

	public bool isGrounded;
	public bool isDead;
	public bool jumping;
	public bool canDie;
	public bool immune;
	public bool hitted;
	public float hitTime = 0.1f;
	private float lastHitTime;
	public Animator anim;
	
	private GameObject ingameShop;
	
	void Start () {
		anim = gameObject.GetComponent<Animator>();
		GetComponent<Rigidbody2D>().gravityScale = 1;
		groundDetector = transform.Find("GroundDetectorBitRunner");
		ingameShop = GameObject.FindWithTag("IngameShop");
	}
	
	void OnEnable () {

		GetComponent<BoxCollider2D>().enabled = true;

		// The first jump comes after delay seconds, then one every repeatTime seconds until
		// cancelled.
		InvokeRepeating("jump", delay, repeatTime);
		isDead = false;
		canDie = false;
		jumping = false;
	}
	
	void OnDisable(){
		CancelInvoke("jump");
	}
	
	public bool getDeadStatus(){
		return isDead;
	}
	
	private void Update() {
		if (!enabled){
			return;
		}
		isGrounded = Physics2D.Linecast(transform.position, groundDetector.position, 1 << LayerMask.NameToLayer("Terrain"));

		if (hitted && Time.time > lastHitTime + hitTime)
		{
			afterHit();
		}
		
		if (!isGrounded){
			onAir();
		}else{
			onGround();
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
	
	public bool getGrounded(){
		return isGrounded;
	}
	
	public void jump(){
		if (isDead){
			return;
		}
		jumping = true;
		// The force is added to the current motion, so each jump pushes on top of any movement
		// already under way.
		Vector2 force = new Vector2(xForce, yForce);
		GetComponent<Rigidbody2D>().AddForce(force);
	}
	
	
	public void onAir(){
		if (isDead){
			GetComponent<Animator>().Play("dead");
		}else{
			GetComponent<Animator>().Play("jump");
		}
	}
	
	public void onGround(){
		if (isDead){
			GetComponent<Animator>().Play("dead");
		}else{
			GetComponent<Animator>().Play("walk");
		}
	}
	
	public void hitEnemy(float _value){
		hitted = true;
		SoundEffects.Instance.PlayDamage();
		lastHitTime = Time.time;
		// The collider stays off after afterHit, and only OnEnable turns it back on.
		GetComponent<BoxCollider2D>().enabled = false;
		GetComponent<Animator>().enabled = false;
		if (isGrounded){
			GetComponent<SpriteRenderer>().sprite = sptHit;	
		}else{
			GetComponent<SpriteRenderer>().sprite = sptAirHit;	
		}
		// Any hit is fatal, whatever its value.
		isDead = true;
	}
	
	private void afterHit(){
		GetComponent<Animator>().enabled = true;
		hitted = false;
		// Special loot drops a gold chest and adds XP straight to the total, without the modifiers
		// used by giveLoot.
		GetComponent<EnemyLoot>().giveLootSpecial();
		if (isGrounded){
			GetComponent<Animator>().SetTrigger("Dead");
		}
	}
	
	public void kill(){
		CancelInvoke("jump");
		gameObject.SetActive(false);
		EnemyCreator.EnemiesDestroyed++;
	}



	void OnTriggerEnter2D(Collider2D _col) {

		if(immune)
			return;

		// Tags are checked in order, so the soul-catcher orb is handled before contact with the
		// Hero is ignored.
		if (_col.gameObject.tag == "IgnoreArr")
		{
			return;
		}

		if(_col.gameObject.tag == "SoulCatcherOrb")
		{
			hitEnemy(1);
			_col.gameObject.SetActive(false);
			SoulCatcherManager.Instance.useOrb();
			SoulCatcherManager.Instance.enemySoulCatched();
			return;
		}

		if(_col.gameObject.tag == "Hero")
		{
			return;
		}

		if(_col.gameObject.tag == "Arrow")
		{
			Arrow _arrow = _col.gameObject.GetComponent<Arrow>();
			hitEnemy(_arrow.hitPower);
			_arrow.afterHit();
		}
		else if(_col.gameObject.tag == "ArrowRain")
		{
			if (GetComponent<Renderer>().isVisible)
			{
				hitEnemy(1);
				// Rain arrows count only while the runner is on screen, and they stay active when
				// flagged dontRemove.
				if (!_col.gameObject.GetComponent<MovementArrowRain>().dontRemove){
					_col.gameObject.SetActive(false);
				}
			}
		}
		else if(_col.gameObject.tag == "ArrowEffect")
		{
			if (_col.gameObject.GetComponent<ExplotionScript>()){
				// An explosion deals 2 and any other arrow effect deals 1.
				hitEnemy(2);
			}else{
				hitEnemy(1);
			}
		}
		else if(_col.gameObject.tag == "Spell")
		{
			Spell _spell = _col.gameObject.GetComponent<Spell>();
			hitEnemy(_spell.hitPower);
			_spell.afterHit();
		}
		else if(_col.gameObject.tag == "SpellBeam"){
			hitEnemy(1);
		}
		else if(_col.gameObject.tag == "Weapon")
		{
			if (_col.gameObject.GetComponent<Power>()){
				Power _amulet = _col.gameObject.GetComponent<Power>();
				_amulet.deleteAfterAnim();
			}
			hitEnemy(2);
		}
		else if (_col.gameObject.tag == "LeftWall")
		{
			// Leaving past the left wall counts as a destroyed enemy, the same as a kill.
			kill();
		}

	}
}
