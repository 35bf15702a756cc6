/*
 * Drives the giant calab boss: it walks in, roars, then stands still and trades hits with the hero
 * until its life runs out. Start finds the hero and the hand child and runs a four-second
 * presentation that hands off to BossLifeManager.getReady. StartFight later re-enables the
 * animator and plays the hand's attack, and the hand's attack method calls hitGround to shake the
 * camera and hurt a grounded hero. Trigger contacts send projectiles to a reflect path, or to
 * hitBoss once setCanBleed has been called, and hitBoss sets the hit and immunity timers that
 * Update clears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossGiantCalab : MonoBehaviour {
	/// <summary>
	/// Set in Awake so the hand's attack method can reach this boss; it holds the most recently
	/// awoken instance.
	/// </summary>
	public static BossGiantCalab bossGiantCalab;
	Hero hero;

	bool isWalking = true;
	public Animator anim;
	public bool hitted;
	public float hitTime = 0.2f;
	float lastHitTime;
	SpriteRenderer sprFace;
	public Sprite sprHit;
	public Sprite sprRoar;
	public float immuneTime = 0.5f;
	bool isImmune;
	bool canBleed;
	bool isDead;
	float speed = -1.5f;
	public Transform chest;
	/// <summary>
	/// Fixed at 12 here; doDamage lowers it by the integer part of the hit power.
	/// </summary>
	int Life = 12;
	public Transform bossHand;
	void Awake(){
		bossGiantCalab = this;
		anim = gameObject.GetComponent<Animator>();
		sprFace = GetComponent<SpriteRenderer>();
	}
	// Use this for initialization
	void Start () {
		
		GameObject heroObj = GameObject.FindWithTag ("Hero");
		hero = heroObj.GetComponent<Hero>();
		// Replaces any inspector value with the child named GiantCalabHand1, whose Animator
		// setReady and StartFight drive.
		bossHand = this.transform.Find ("GiantCalabHand1");
		doPresentation ();
	}

	public void advance(int _direction){
		speed = -0.5f;
		// Keeps the current vertical velocity so gravity still applies; speed is forced to -0.5,
		// so the boss drifts left at half a unit per second.
		Vector2 vel = new Vector2(speed, GetComponent<Rigidbody2D>().velocity.y);
		GetComponent<Rigidbody2D>().velocity = vel;
	}

	public void stop(){
	}

	public void hitGround(){
		SoundEffects.Instance.playBossGCalabGrnHit ();
		CameraShake.camShk.start2Shake();
		// Only a grounded hero is hurt, so being in the air when the slam lands avoids the damage.
		if (hero.isGrounded) {
			hero.hitHero ();
		}
	}

	public void BossEnd(){
	}

	public bool isDefeated(){
		return isDead;
	}

	public void hitBoss(){
		// canBleed starts false and only setCanBleed raises it here, so hits before that are
		// dropped; after a landed hit, isImmune blocks further hits for immuneTime.
		if(!canBleed) return;
		if(isDead) return;
		if(isImmune) return;
		SoundEffects.Instance.PlayDamage2 ();
		hitted = true;
		lastHitTime = Time.time;
		// Freezing the animator keeps the hit sprite visible; stopHit re-enables it once hitTime
		// has passed.
		if (anim.enabled) {
			anim.enabled = false;
			sprFace.sprite = sprHit;
		}

		doDamage (1);
		isImmune = true;
	}

	public void hitBossWithSummon(int _damage){
		if(!canBleed) return;
		if(isDead) return;
		if(isImmune) return;
		SoundEffects.Instance.PlayDamage2 ();
		hitted = true;
		lastHitTime = Time.time;

		if (anim.enabled) {
			anim.enabled = false;
			sprFace.sprite = sprHit;
		}
		// Applies damage one point at a time and stops once dead, e.g. _damage 3 against Life 2
		// runs two steps.
		for (int i = 0; i < _damage && !isDead; i++) {
			doDamage (1);
		}
		isImmune = true;
	}

	public void setCanBleed(){
		canBleed = true;
	}

	public void stopHit(){
		hitted = false;

		if (!anim.enabled) {
			anim.enabled = true;
		}
	}

	// Update is called once per frame
	void Update () {
		// With the defaults, the hit pose ends after 0.2 s and invulnerability after 0.5 s, both
		// counted from lastHitTime.
		if(hitted && Time.time > lastHitTime+hitTime){
			stopHit();
		}

		if(isImmune && Time.time > lastHitTime+immuneTime){
			isImmune = false;
		}

		// Runs every frame, so the collider is reset each frame: the large reflect box while
		// walking, the small gem box once setReady stops the walk, overriding shapes set in
		// OnTriggerEnter2D.
		if (isWalking) {
			advance (0);
			setColliderReflect();
		} else {
			StopWalking ();
			setColliderGem();
		}
	}

	public void doDamageFlash(){

	}

	public void dropChest(){
		Transform go = Instantiate (chest);
		go.position = transform.position;
	}

	public void ShowResultScreen(){
		LevelManager.Instance.ShowResultScreen();
	}

	public void doDamage(float _hitPower){
		// Passes Life before subtracting, so the toggle for the current top point goes off: Life
		// 12 clears toggle index 11, then Life becomes 11. One toggle is cleared per call whatever
		// _hitPower is.
		BossLifeManager.Instance.decreaseLife (Life);
		Life -= (int)_hitPower;
		doDamageFlash ();

		if (Life <= 0) {
			isDead = true;
			Vector3 scale = transform.localScale;
			// Turns a mirrored boss back to positive x scale before the defeat animation plays.
			if(scale.x < 0){
				scale.x = scale.x*-1;
				transform.localScale = scale;
			}
			StopWalking();

			anim.SetTrigger("Defeated");

			// With the collider off, no further trigger hits arrive after death.
			GetComponent<Collider2D>().enabled = false;

			LevelManager.Instance.showDropChest ();
		}
		Utils.DebugLog (Life.ToString());
	}

	public void setColliderGem(){
		GetComponent<BoxCollider2D> ().offset = new Vector2 (-0.08397388f, -0.7978172f);
		GetComponent<BoxCollider2D> ().size = new Vector2 (0.4719626f, 0.6627855f);
	}

	public void setColliderReflect(){
		GetComponent<BoxCollider2D>().offset = new Vector2 (0.3155875f, -0.5238342f);
		GetComponent<BoxCollider2D>().size = new Vector2 (1.796224f, 2.69484f);
	}

	void OnTriggerEnter2D(Collider2D _col){
		if (_col.gameObject.tag == "Arrow") {
			Utils.DebugLog ("TROLL HIT");
			Arrow arrow = _col.gameObject.GetComponent<Arrow>();
			// Before setCanBleed the arrow bounces back; afterwards it is deactivated even when
			// immunity makes hitBoss ignore it.
			if(!canBleed){
				setColliderReflect();
				arrow.reflectArrow();
				SoundEffects.Instance.playBossReflect();
			}else{
				setColliderGem();
				hitBoss();
				_col.gameObject.SetActive (false);
			}
		}

		if (_col.gameObject.tag == "ArrowRain") {
			if(!canBleed){
				setColliderReflect();
			}else{
				setColliderGem();
				hitBoss();
				// Rain arrows flagged dontRemove stay active after hitting.
				if(!_col.gameObject.GetComponent<MovementArrowRain>().dontRemove){
					_col.gameObject.SetActive (false);
				}
			}
		}

		if (_col.gameObject.tag == "Spell") {
			Spell spell = _col.gameObject.GetComponent<Spell>();
			if(!canBleed){
				setColliderReflect();
				spell.afterHit();
				SoundEffects.Instance.playBossReflect();
			}else{
				setColliderGem();
				hitBoss();
				spell.afterHit();
			}
		}

		if (_col.gameObject.tag == "Weapon") {
			if(!canBleed){
				setColliderReflect();
				SoundEffects.Instance.playBossReflect();
			}else{
				setColliderGem();
				hitBoss();
			}
		}
	}

	private void walk(){
		canBleed = false;
		anim.SetBool ("isWalking", true);
		speed = -1.5f;
		Vector2 vel = new Vector2(speed, GetComponent<Rigidbody2D>().velocity.y);
		GetComponent<Rigidbody2D>().velocity = vel;
	}

	private void StopWalking(){
		isWalking = false;
		Vector2 vel = new Vector2(0, GetComponent<Rigidbody2D>().velocity.y);
		GetComponent<Rigidbody2D>().velocity = vel;
	}

	public void setWalking(){
		isWalking = true;
	}

	/* PLAY BOSS PRESENTATION */

	public void doPresentation(){
		isWalking = true;
		StartCoroutine (setReady ());
	}

	public IEnumerator setReady(){
		// After four seconds the roar sprite replaces the animation and the hand is raised;
		// getReady then fills the life bar.
		yield return new WaitForSeconds (4f);
		if (anim.enabled) {
			anim.enabled = false;
			sprFace.sprite = sprRoar;
			bossHand.GetComponent<Animator>().Play("BossGiantCalabHandUp");
		}
		
		isWalking = false;
		BossLifeManager.Instance.getReady ();
	}

	public void StartFight(){
		if(!anim.enabled){
			anim.enabled = true;
		}
		bossHand.GetComponent<Animator>().Play("BossGiantCalabHandAttack");
	}

	public void decresseLife(){

	}
}
