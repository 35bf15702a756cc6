/*
 * Controls a crow that flies left, may stop to caw and then escape up and to the left. How it
 * reacts to hits depends on isCrowForRain. A rain crow dies from any projectile, uses it up, and
 * hurts the hero on contact. Any other crow only plays a dodge once and gets a timed Delete call.
 * A death goes through a short hit pause, where hitEnemy shows hitSpr and FixedUpdate then calls
 * stopHit to play the death animation and drop loot and a soul.
 */
using UnityEngine;

public class EnemyCrow : MonoBehaviour {
	
	private float speed = 4.0f;
	public bool isCrowForRain;
	private Hero hero;
	
	public bool escape;
	public bool cawing;
	public bool isDead;
	public float disappearTime = 30.0f;
	public float disappearDeadTime = 0.3f;
	public float hitTime = 0.1f; 
	private bool hitted;
	public Sprite hitSpr;
	private float lastHitTime;

	private bool leaving;

	private bool soulCaught = false;


	void Awake(){
	}



	void Start() {
			GameObject heroObj = GameObject.FindWithTag("Hero");
			hero = heroObj.GetComponent<Hero>();
	}
	void OnEnable () {
		escape = false;
		hitted = false;
		isDead = false;
		soulCaught = false;
		// This lookup returns the crow's own collider, turned back on here after a past death
		// turned it off.
		GetComponent<Collider2D>().transform.GetComponent<Collider2D>().enabled = true;

		if (!isCrowForRain){
			// Only crows that are not rain crows get the timed Delete call, and OnDisable cancels
			// it.
			Invoke("Delete", disappearTime);
		}
	}
	
	void FixedUpdate () {

		if (!enabled){
			return;
		}
		
		if (hitted && Time.time > lastHitTime + hitTime)
		{
			stopHit();
		}

		if (cawing || isDead){
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		}else{
			if (escape){
				
				// With the fixed speed of 4 the escape velocity is (-4, 4), a climb at 45 degrees.
				Vector2 vel = new Vector2(-speed, speed);			
				GetComponent<Rigidbody2D>().velocity = vel;
			}else{
				Vector2 vel = new Vector2(-speed, GetComponent<Rigidbody2D>().velocity.y);			
				GetComponent<Rigidbody2D>().velocity = vel;
			}
		}
	}

	private void stopHit(){
		hitted = false;
		if (!GetComponent<Animator>().enabled){
			GetComponent<Animator>().enabled = true;
		}
		GetComponent<Collider2D>().transform.GetComponent<Collider2D>().enabled = false;
		GetComponent<Animator>().Play("crowDeadHit");

		// Rain crows give no normal loot, but they still drop a soul or play the caught sound.
		if (!isCrowForRain){
			GetComponent<EnemyLoot>().giveLoot();
		}

		if ( !soulCaught ){
			SoulDropPool.soulDropPool.dropSoul(transform.position);
		}else
		{	
			SoundEffects.Instance.playSoulCaught();
		}
	}
	
	public void dodge(){
		
		if (isCrowForRain){
			hitted = true;
			hitEnemy();
		}else{
			// leaving makes the dodge play only once per crow.
			if (!leaving){
				leaving = true;
				GetComponent<Animator>().Play("crowDodge1");
			}
		}
	}
	
	public void hitEnemy(){
		isDead = true;
		hitted = true;
		GetComponent<Collider2D>().transform.GetComponent<Collider2D>().enabled = false;
		lastHitTime = Time.time;
		SoundEffects.Instance.PlayDamage();
		
		if (GetComponent<Animator>().enabled){
			GetComponent<Animator>().enabled = false;
			GetComponent<SpriteRenderer>().sprite = hitSpr;
		}
		
	}

	public void caw(){
		cawing = true;
		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		GetComponent<Animator>().Play("crowWtfBro");
	}

	public void playCawSound(){
		SoundEffects.Instance.playCrowSound();
	}

	public void run(){
		cawing = false;
		escape = true;
		GetComponent<Animator>().Play("crow1");
	}
	
	void OnTriggerEnter2D(Collider2D _col) {

		// Once hit, the crow ignores every further contact, including the left wall, until
		// OnEnable resets hitted.
		if (hitted)
		{
			return;
		}


		if (_col.gameObject.tag == "IgnoreArr")
		{
			return;
		}

		if(_col.gameObject.tag == "Arrow")
		{
			Arrow _arrow = _col.gameObject.GetComponent<Arrow>();
			if (isCrowForRain){
				// A rain crow deletes a reflected arrow and is not hit by it.
				if (_arrow.arrowReflected){
					_arrow.Delete();
					return;
				}
				_arrow.afterHit();
			}
			dodge();
		}
		else if(_col.gameObject.tag == "ArrowRain")
		{
			if (isCrowForRain){
				if (!_col.gameObject.GetComponent<MovementArrowRain>().dontRemove){
					_col.gameObject.SetActive(false);
				}
			}
			dodge();
		}
		else if(_col.gameObject.tag == "ArrowEffect")
		{
			if (isCrowForRain){
				Arrow _arrow = _col.gameObject.GetComponent<Arrow>();
				_arrow.afterHit();
			}
			dodge();
		}
		else if(_col.gameObject.tag == "Spell")
		{
			if (isCrowForRain){
				Spell _spell = _col.gameObject.GetComponent<Spell>();
				_spell.afterHit();
			}
			dodge();
		}
		else if(_col.gameObject.tag == "Weapon")
		{
			if (isCrowForRain){
				if (_col.gameObject.GetComponent<Power>()){
					Power _amulet = _col.gameObject.GetComponent<Power>();
					_amulet.deleteAfterAnim();
				}
			}
			dodge();
		}
		else if (_col.gameObject.tag == "LeftWall")
		{
			kill();
		}
		else if(_col.gameObject.tag == "SoulCatcherOrb")
		{
			// A caught soul skips the hit pause: the crow is removed at once and the orb is used
			// up.
			soulCaught = true;
			kill();
			_col.gameObject.SetActive(false);
			SoulCatcherManager.Instance.enemySoulCatched();
			SoulCatcherManager.Instance.useOrb();
			return;
		}
		else if(_col.gameObject.tag == "Hero"){
			if (isCrowForRain){
				hero.hitHero();
				LifeManager.lifeMngr.decreaseLife();
			}
		}
		
		
	}

	void OnDisable () {
		CancelInvoke();
	}
	
	public void kill(){
		// Rain crows are only deactivated, so they can be reused; other crows are destroyed.
		if (isCrowForRain){
			gameObject.SetActive(false);
		}else{
			Destroy(gameObject);
		}
	}
}
