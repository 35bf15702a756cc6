/*
 * Drives a hovering head boss that bobs between y 2 and 4, throws pooled bones on a fixed repeat
 * and fires a laser every laserTime seconds. Its weak spot moves: gemLocation picks one of three
 * collider shapes and animations. Each callAnimation method closes vulnerability for 1 s before
 * opening the next gem. During the laser canBleed is false and attacks are reflected.
 * BossCalabHeadLaser.endLaser calls deactivateLaser, which restores vulnerability and restarts the
 * laser timer. Damage is reported to BossLifeManager, and Update hides the hit overlays again
 * after hitTime.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossCalabHead : MonoBehaviour
{
	public static BossCalabHead Instance;

	/// <summary>
	/// Current vertical speed; flyIdle applies it, and checkWalkLimits sets its sign from the
	/// head's height.
	/// </summary>
	private float speedY = 1.5f;
	private Hero hero;

	private float speedX;
	private Vector2 direction;
	public float laserTime;
	public float bonesTime;
	private bool isFiringLaser = false;
	/// <summary>
	/// Found by name in Start; shown only while the laser fires.
	/// </summary>
	public Transform laser;

	[Header("Attacks")]

	public float throwSpeed = -1.5f;

	[Space(20f)]

	[Header("Movement")]

	public float speed = -1.5f;

	[Space(20f)]

	[Header("Fury Mode")]

	public int lifesToFury = 4;

	[Space (20f)]

	public float attackTime = 5f;
	public float attackTimeFury = 2f;
	public bool isPreparingGrndAttk = false;
	public bool isFlying = true;
	public bool isPresenting = false;

	public bool isPreparing = false;

	public bool isFlyingIdle = false;
	private bool isImmune = false;
	private bool canBleed;
	private bool isDead = false;
	private int Life = 12;
	public bool hitted = false;
	private float lastHitTime;
	public float hitTime = 0.2f;
	public GameObject sprHitEye, sprHitNose, sprHitMouth;
	public GameObject calabGlow;
	public float immuneTime = 0.5f;
	public GameObject objToThrow;
	public List<GameObject> objList;
	/// <summary>
	/// Which weak spot is open, 1, 2 or 3, matching setColliderGem and returnToGems; it starts at 1
	/// to match StartFight's first gem animation.
	/// </summary>
	private int gemLocation = 1;
	private int totObjs = 12;
	private Vector3 bonePos;
	public Transform chest;
	private GameObject objInst;

	public GameObject glow;
	public Sprite glowSprt1, glowSprt2;

	void Awake ()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		// The pool is filled before anything can throw, and the head keeps the large reflect
		// collider until StartFight opens the first gem.
		fillList ();
		Life = BossLifeManager.Instance.getMaxLife ();
		setColliderReflect ();
		GameObject heroObj = GameObject.FindWithTag ("Hero");
		hero = heroObj.GetComponent<Hero> ();

		// Expects a child named bossCalabRay, which activateLaser and deactivateLaser show and
		// hide.
		laser = transform.Find ("bossCalabRay");

		setGlowOpen ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (isDead) {
			GetComponent<Rigidbody2D> ().velocity = Vector3.zero;
			return;
		}

		// Hides the hit overlay once hitTime has passed since the last accepted hit.
		if (hitted && Time.time > lastHitTime + hitTime) {
			stopHit ();
		}

		if (isImmune && Time.time > lastHitTime + immuneTime) {
			isImmune = false;
		}

		flyIdle ();
	}

	public void doPresentation ()
	{
		isPresenting = true;
		flyToPos ();

		StartCoroutine (setReady ());
	}

	/// <summary>
	/// Ends the 4 s intro: stops motion and tells BossLifeManager the fight can begin.
	/// </summary>
	public IEnumerator setReady ()
	{
		yield return new WaitForSeconds (4f);
		GetComponent<Rigidbody2D> ().velocity = Vector3.zero;
		isFlying = false;
		BossLifeManager.Instance.getReady ();
	}

	/// <summary>
	/// Moves to a fixed point over 6 s, but only if BigBatLocations.batLoc exists.
	/// </summary>
	public void flyToPos ()
	{
		if (BigBatLocations.batLoc) {
			iTween.MoveTo (gameObject, (new Vector2 (3.7f, 3f)), 6f);
		}
	}

	public void flyIdle ()
	{
		if (isFlyingIdle == false) {
			return;
		}

		checkWalkLimits ();

		Vector2 vel = new Vector2 (-speedX, speedY);
		GetComponent<Rigidbody2D> ().velocity = vel;
	}

	/// <summary>
	/// Example with speed -1.5: at y 1.9 speedY becomes 1.5 and the head rises; at y 4.1 it becomes
	/// -1.5 and it sinks. Between 2 and 4 the last direction is kept.
	/// </summary>
	public void checkWalkLimits ()
	{
		if (transform.position.y <= 2f) {
			speedY = -speed;
		} else if (transform.position.y >= 4f) {
			speedY = speed;
		}
	}

	public void changeDirectionY ()
	{
		speedY = speedY * (-1);
	}

	public void changeDirectionX ()
	{
		speedX = speedX * (-1);
	}

	/// <summary>
	/// Opens the first weak spot at once and starts two separate timers: the laser wait, and a bone
	/// throw every bonesTime seconds starting after 1 s.
	/// </summary>
	public void StartFight ()
	{
		isFlyingIdle = true;
		isPresenting = false;

		StartCoroutine ("prepareAttack");
		isFlying = true;
		canBleed = true;
		setColliderGem (gemLocation);
		GetComponent<Animator> ().Play ("BossCalabHeadGemEyeR");
		InvokeRepeating ("throwBone", 1f, bonesTime);
	}

	/// <summary>
	/// Freezes the head and makes it invulnerable while the laser child is shown.
	/// </summary>
	public void activateLaser ()
	{
		setGlowOpen ();
		canBleed = false;
		isFiringLaser = true;
		laser.gameObject.SetActive (true);
		isFlyingIdle = false;
		GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		GetComponent<Animator> ().Play ("BossCalabHeadThrow");
	}

	/// <summary>
	/// Reopens the current gem and starts the next laserTime wait, so the laser repeats for the
	/// whole fight.
	/// </summary>
	public void deactivateLaser ()
	{
		canBleed = true;
		isFiringLaser = false;
		StartCoroutine ("prepareAttack");
		laser.gameObject.SetActive (false);
		isFlyingIdle = true;
		returnToGems ();
	}

	/// <summary>
	/// Skips throws while the boss is dead or firing, but the repeat keeps ticking.
	/// </summary>
	public void throwBone ()
	{
		if (isDead) {
			return;
		}
		if (isFiringLaser) {
			return;
		}
		objInst = getPooledObj ();
		objInst.SetActive (true);
		bonePos = transform.position;
		// Each bone spawns up to 1.9 units above or below the head and one unit further back on z,
		// with physics on and no gravity.
		bonePos.y += UnityEngine.Random.Range (-1.9f, 1.9f);
		bonePos.z += 1;
		objInst.transform.position = bonePos;
		objInst.GetComponent<EnemyProjectile> ().setLineRect ();
		objInst.GetComponent<Rigidbody2D> ().isKinematic = false;
		objInst.GetComponent<Rigidbody2D> ().gravityScale = 0f;
	}

	public IEnumerator prepareAttack ()
	{
		// The laser fires after the wait unless the boss has died in the meantime.
		yield return new WaitForSeconds (laserTime);
		if (!isDead) {
			Utils.DebugLog ("Hero percent healt: " + hero.getPercentLife ());
			isPreparing = true;
			activateLaser ();
		}
	}

	/// <summary>
	/// Each callAnimation method blocks hits, shows the open glow and opens the next gem 1 s later.
	/// This one leads to gem 1, callAnimationMouth to gem 3 and callAnimationNose to gem 2.
	/// </summary>
	public void callAnimationEye ()
	{
		canBleed = false;
		setGlowOpen ();
		StartCoroutine (callAnimationNoseCour ());
	}

	public void callAnimationMouth ()
	{
		canBleed = false;
		setGlowOpen ();
		StartCoroutine (callAnimationMouthCour ());
	}

	public void callAnimationNose ()
	{
		canBleed = false;
		setGlowOpen ();
		StartCoroutine (callAnimationEyeCour ());
	}

	public IEnumerator callAnimationEyeCour ()
	{
		yield return new WaitForSeconds (1f);
		canBleed = true;
		GetComponent<Animator> ().Play ("BossCalabHeadGemMouth");
		gemLocation = 2;
		setColliderGem (gemLocation);
	}

	public IEnumerator callAnimationMouthCour ()
	{
		yield return new WaitForSeconds (1f);
		canBleed = true;
		GetComponent<Animator> ().Play ("BossCalabHeadGemNose");
		gemLocation = 3;
		setColliderGem (gemLocation);
	}

	public IEnumerator callAnimationNoseCour ()
	{
		yield return new WaitForSeconds (1f);
		canBleed = true;
		GetComponent<Animator> ().Play ("BossCalabHeadGemEyeR");
		gemLocation = 1;
		setColliderGem (gemLocation);
	}

	public void setGlowOpen ()
	{
		glow.GetComponent<SpriteRenderer> ().sprite = glowSprt1;
	}

	public void setGlowClose ()
	{
		glow.GetComponent<SpriteRenderer> ().sprite = glowSprt2;
	}

	/// <summary>
	/// Restores the gem animation after the laser; a gemLocation other than 1, 2 or 3 plays
	/// nothing.
	/// </summary>
	public void returnToGems ()
	{
		switch (gemLocation) {
		case 1:
			GetComponent<Animator> ().Play ("BossCalabHeadGemEyeR");
			break;
		case 2:
			GetComponent<Animator> ().Play ("BossCalabHeadGemMouth");
			break;
		case 3:
			GetComponent<Animator> ().Play ("BossCalabHeadGemNose");
			break;
		}
	}

	private void StopFliying ()
	{
		isFlying = false;

		//Nullify the x velocity
		Vector2 vel = new Vector2 (0, GetComponent<Rigidbody2D> ().velocity.y);
		GetComponent<Rigidbody2D> ().velocity = vel;
	}

	/// <summary>
	/// Ignored unless the boss is vulnerable, alive and not immune. Shows one hit overlay chosen by
	/// gemLocation, which stopHit hides after hitTime; immunity lasts immuneTime from this hit.
	/// </summary>
	public void hitBoss ()
	{
		if (canBleed == false) {
			return;
		}

		if (isDead) {
			return;
		}

		if (isImmune) {
			return;
		}
		SoundEffects.Instance.PlayDamage2 ();
		hitted = true;
		lastHitTime = Time.time;
		switch (gemLocation) {
		case 3:
			sprHitEye.SetActive (true);
			break;
		case 1:
			sprHitMouth.SetActive (true);
			break;
		case 2:
			sprHitNose.SetActive (true);
			break;
		}

		doDamage (1f);
		isImmune = true;
	}

	/// <summary>
	/// Applies _damage points one at a time and stops at death. No overlay is shown and the
	/// immunity flag is left unchanged.
	/// </summary>
	public void hitBossWithSummon (int _damage)
	{
		if (canBleed == false) {
			return;
		}

		if (isDead) {
			return;
		}

		if (isImmune) {
			return;
		}
		SoundEffects.Instance.PlayDamage2 ();
		hitted = true;
		lastHitTime = Time.time;
		for (int i = 0; i < _damage && !isDead; i++) {
			doDamage (1f);
		}
	}

	public void stopHit ()
	{
		hitted = false;
		sprHitEye.SetActive (false);
		sprHitMouth.SetActive (false);
		sprHitNose.SetActive (false);
	}

	/// <summary>
	/// BossLifeManager gets the life before subtraction. On death the glow and all overlays are
	/// hidden. Every coroutine is stopped, including a pending laser or gem change.
	/// </summary>
	public void doDamage (float _hitPower)
	{
		BossLifeManager.Instance.decreaseLife (Life);
		Life -= ((int)_hitPower);
		if (Life <= lifesToFury) {
			attackTime = attackTimeFury;
		}

		if (Life <= 0) {
			calabGlow.SetActive (false);
			sprHitEye.SetActive (false);
			sprHitMouth.SetActive (false);
			sprHitNose.SetActive (false);

			StopAllCoroutines ();
			isDead = true;
			GetComponent<Animator> ().enabled = true;
			GetComponent<Animator> ().Play ("BossCalabHeadDead");
			GetComponent<Boss> ().bossDead ();
		}
	}

	public void dropChest ()
	{
		Transform ins = Instantiate<Transform> (chest);

		ins.transform.position = transform.position;
	}

	/// <summary>
	/// Creates the bone pool as inactive copies; an inactive bone counts as free.
	/// </summary>
	private void fillList ()
	{
		for (int i = 0; i < totObjs; i++) {
			GameObject c = Instantiate<GameObject> (objToThrow);
			c.SetActive (false);
			objList.Add (c);
		}
	}

	public GameObject getPooledObj ()
	{
		for (int i = 0; i < objList.Count; i++) {
			if (!objList [i].activeInHierarchy) {
				return objList [i];
			}
		}
		return null;
	}

	/// <summary>
	/// Shapes the collider to the gem for _type 1, 2 or 3; any other value leaves the collider as
	/// it is.
	/// </summary>
	public void setColliderGem (int _type)
	{
		switch (_type) {
		case 3:
			GetComponent<BoxCollider2D> ().offset = new Vector2 (-0.4743757f, 0.5869832f);
			GetComponent<BoxCollider2D> ().size = new Vector2 (0.7101161f, 0.9638128f);
			break;
		case 2:
			GetComponent<BoxCollider2D> ().offset = new Vector2 (-0.4554272f, -1.045984f);
			GetComponent<BoxCollider2D> ().size = new Vector2 (0.6722198f, 0.666399f);
			break;
		case 1:
			GetComponent<BoxCollider2D> ().offset = new Vector2 (-1.251176f, -0.4354095f);
			GetComponent<BoxCollider2D> ().size = new Vector2 (0.622175f, 0.8265507f);
			break;
		}
	}

	public void setColliderReflect ()
	{
		GetComponent<BoxCollider2D> ().offset = new Vector2 (-0.03967619f, -0.1587131f);
		GetComponent<BoxCollider2D> ().size = new Vector2 (1.353747f, 1.307574f);
	}

	void OnTriggerEnter2D (Collider2D _col)
	{
		// The test flag deals 11 damage on any trigger contact, before the tag checks.
		if (TestConfigLoader.testConf.killBossOneShoot) {
			doDamage (11f);
		}

		// While canBleed is false, attacks set the reflect collider and bounce off. When the boss
		// is vulnerable they try a hit without changing the collider, which keeps its current gem
		// shape.
		if (_col.gameObject.tag == "Arrow") {
			Arrow arrowColl = _col.gameObject.GetComponent<Arrow> ();
			if (canBleed == false) {
				setColliderReflect ();
				arrowColl.reflectArrow ();
				SoundEffects.Instance.playBossReflect ();
			} else {
				hitBoss ();
				_col.gameObject.SetActive (false);
			}
		}

		if (_col.gameObject.tag == "ArrowRain") {
			if (canBleed == false) {
				setColliderReflect ();
			} else {
				hitBoss ();
				if (_col.gameObject.GetComponent<MovementArrowRain> ().dontRemove == false) {
					_col.gameObject.SetActive (false);
				}
			}
		}

		if (_col.gameObject.tag == "Spell") {
			Spell spell = _col.gameObject.GetComponent<Spell> ();
			if (canBleed == false) {
				setColliderReflect ();
				spell.afterHit ();
				SoundEffects.Instance.playBossReflect ();
			} else {
				hitBoss ();
				spell.afterHit ();
			}
		} else if (_col.gameObject.tag == "SpellBeam") {
			if (canBleed == false) {
				setColliderReflect ();
			} else {
				hitBoss ();
			}
		}

		if (_col.gameObject.tag == "Weapon") {
			if (canBleed == false) {
				setColliderReflect ();
				SoundEffects.Instance.playBossReflect ();
			} else {
				hitBoss ();
			}
		}

		// Touching the head damages the hero through both the Hero component and the global
		// LifeManager.
		if (_col.gameObject.tag == "Hero") {
			hero.hitHero ();
			LifeManager.lifeMngr.decreaseLife ();
		}

		if (_col.gameObject.tag == "TrollLimit") {
			Utils.DebugLog ("TROLL LIMIT");
		}
		
	}
}
