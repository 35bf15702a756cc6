/*
 * Drives a flying crow boss through a loop of timed attacks. prepareAttack waits, then randomly
 * picks a crow rain, a dive at the hero or a feather throw, and each of these paths later starts
 * prepareAttack again. Hits only hurt while canBleed is set, which happens only when a crow rain
 * starts. Otherwise attacks bounce off, and the box collider switches between a small gem shape
 * and a larger reflect shape. Update runs the hit-flash and immunity timers and applies the idle
 * bobbing velocity. Feathers and rain crows come from two pools filled once in Start, and damage
 * is reported to BossLifeManager until death.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossBigCrow : MonoBehaviour
{
	/// <summary>
	/// Set in Awake so other scripts can reach the boss; a second instance in the scene would
	/// replace the first.
	/// </summary>
	public static BossBigCrow Instance;

	/// <summary>
	/// Vertical idle speed; changeDirectionY flips its sign every 1.6 s, so flyIdle moves the boss
	/// up and down.
	/// </summary>
	private float speedY = 1.5f;

	private Hero hero;

	private float speedX;
	private Vector2 direction;
	private Vector2 initPos;

	[Header("Crow Rain")]

	public float crowRCallTime = 2f;

	[Space(20f)]

	[Header("Fly Attack")]

	public float prepareTime = 2f;

	public float flySpeed = 700f;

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
	private bool isCalling = false;

	public bool hitted = false;
	/// <summary>
	/// Time of the last accepted hit. Both the end of the hit flash (hitTime) and the end of
	/// immunity (immuneTime) are measured from it. With the defaults the sprite flashes for 0.2 s
	/// and further hits are ignored for 0.5 s.
	/// </summary>
	private float lastHitTime;
	public float hitTime = 0.2f;
	public Sprite sprHit;
	private bool isImmune = false;
	public float immuneTime = 0.5f;
	private bool canBleed;
	/// <summary>
	/// Overwritten in Start with BossLifeManager's maximum, so the 12 here only matters before
	/// Start runs.
	/// </summary>
	private int Life = 12;
	/// <summary>
	/// Pool sizes for feathers and rain crows; one crow rain spawns two waves of four, using 8 of
	/// the 20 crows.
	/// </summary>
	private int totObjsF = 5;
	private int totObjs = 20;
	private bool isDead = false;

	public GameObject featherObj;
	public List<GameObject> objListF;
	public GameObject crowRainObj;
	public List<GameObject> objList;
	public Transform featherPos;
	private GameObject feather;
	/// <summary>
	/// One slot per platform; prepareCrowsRain marks the chosen platform with 0 and the rest with
	/// 1.
	/// </summary>
	int[] platformShoots;
	public GameObject crowR;
	private Vector3 platfSpace1, platfSpace2, platfSpace3, platfSpace4;
	/// <summary>
	/// Counts calls of callMiniCrows; reset to 0 when the waves end so the next crow rain starts
	/// fresh.
	/// </summary>
	private int miniCrowWaves;
	public Transform chest;

	void Awake ()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		initPos = transform.position;

		GameObject heroObj = GameObject.FindWithTag ("Hero");
		// Expects an object tagged Hero when Start runs; the cached Hero is used to aim the dive
		// and for contact damage.
		hero = heroObj.GetComponent<Hero> ();

		Life = BossLifeManager.Instance.getMaxLife ();

		platformShoots = new int[4];

		fillList ();

		// Spawn points for the four crows of each wave, at x 9.8 and y 0, 2, 4 and 6.
		platfSpace1 = new Vector3 (9.8f, 0f);
		platfSpace2 = new Vector3 (9.8f, 2f);
		platfSpace3 = new Vector3 (9.8f, 4f);
		platfSpace4 = new Vector3 (9.8f, 6f);

		// Starts the endless vertical bob, which keeps flipping through all phases; flyIdle only
		// applies it while isFlyingIdle is set.
		InvokeRepeating ("changeDirectionY", 0f, 1.6f);

		miniCrowWaves = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// After death the velocity is forced to zero every frame, and no timers or idle motion
		// run.
		if (isDead) {
			GetComponent<Rigidbody2D> ().velocity = Vector3.zero;
			return;
		}

		// Ends the hit flash once hitTime has passed; stopHit turns back on the animator that
		// hitBoss disabled.
		if (hitted && Time.time > lastHitTime + hitTime) {
			stopHit ();
		}

		if (isImmune && Time.time > lastHitTime + immuneTime) {
			isImmune = false;
		}

		flyIdle ();
	}

	/// <summary>
	/// Intro entry point: moves to the presentation spot, then after setReady's 2 s delay tells
	/// BossLifeManager the boss is ready.
	/// </summary>
	public void doPresentation ()
	{
		isPresenting = true;
		flyToPos ();

		StartCoroutine (setReady ());
	}

	/// <summary>
	/// Begins the attack loop; the first attack is picked after attackTime seconds.
	/// </summary>
	public void StartFight ()
	{
		isFlyingIdle = true;
		GetComponent<Animator> ().Play ("BossBigCrowIdle");
		isPresenting = false;

		StartCoroutine ("prepareAttack");
		isFlying = true;
	}

	private void StopFliying ()
	{
		isFlying = false;

		//Nullify the x velocity
		Vector2 vel = new Vector2 (0, GetComponent<Rigidbody2D> ().velocity.y);
		GetComponent<Rigidbody2D> ().velocity = vel;
	}

	public void setColliderGem ()
	{
		GetComponent<BoxCollider2D> ().offset = new Vector2 (-0.7991824f, -0.3944602f);
		GetComponent<BoxCollider2D> ().size = new Vector2 (0.6670676f, 0.9579058f);
	}

	public void setColliderReflect ()
	{
		GetComponent<BoxCollider2D> ().offset = new Vector2 (-0.1054037f, -0.1242514f);
		GetComponent<BoxCollider2D> ().size = new Vector2 (2.200684f, 2.462311f);
	}

	public IEnumerator prepareAttack ()
	{
		yield return new WaitForSeconds (attackTime);
		isPreparing = true;
		// The roll is 1 to 100: 1–60 starts a crow rain (60%), 61–70 a dive (10%), and 71–100 the
		// throw animation (30%). The throw branch does not restart this coroutine; the loop goes
		// on when throwFeather runs. attackTime is read on each cycle, so fury mode shortens every
		// wait after it starts.
		int percent = UnityEngine.Random.Range (1, 101);
		if (percent <= 60) {
			prepareCrowsRain ();
		} else if (percent <= 70) {
			setColliderGem ();
			GetComponent<Animator> ().Play ("BossBigPrepFly");
			StartCoroutine ("flyAttack");
		} else if (percent <= 100) {
			GetComponent<Animator> ().Play ("BossBigCrowThrow");
		}
	}

	/// <summary>
	/// Takes a free feather from the pool, places it at featherPos and activates it, then queues
	/// the next attack.
	/// </summary>
	public void throwFeather ()
	{
		SoundEffects.Instance.PlayBossThrow ();
		feather = getPooledObjF ();
		feather.transform.position = featherPos.transform.position;
		feather.SetActive (true);

		StartCoroutine ("prepareAttack");
	}

	/// <summary>
	/// After prepareTime the boss stops idling and is pushed toward the hero's position at that
	/// moment by a single force of flySpeed. It does not steer afterwards, and the loop resumes in
	/// OnBecameInvisible.
	/// </summary>
	public IEnumerator flyAttack ()
	{
		yield return new WaitForSeconds (prepareTime);
		GetComponent<Animator> ().Play ("BossBigCrowFlyAttack");
		isFlyingIdle = false;
		GetComponent<Rigidbody2D> ().velocity = Vector3.zero;
		direction = (hero.transform.position - transform.position).normalized;
		GetComponent<Rigidbody2D> ().AddForce (direction * flySpeed);
		Invoke ("attackSound", 0.3f);
	}

	public void attackSound ()
	{
		SoundEffects.Instance.PlayTrollRock ();
	}

	/// <summary>
	/// Opens the vulnerable window, which lasts until endCrowsRain; the small gem collider is set
	/// for the same span.
	/// </summary>
	public void prepareCrowsRain ()
	{
		canBleed = true;
		setColliderGem ();

		StartCoroutine ("crowsRain");
		GetComponent<Animator> ().Play ("BossBigCrowCall");
		SoundEffects.Instance.playCrowSound ();
		isCalling = true;
		// Picks one of the four platforms at random; the loops below mark it with 0 and fly the
		// boss to that platform's space position over 1 s.
		int pos = UnityEngine.Random.Range (0, platformShoots.Length);
		for (int i = 0; i < platformShoots.Length; i++) {
			if (i == pos) {
				platformShoots [i] = 0;
			} else {
				platformShoots [i] = 1;
			}
		}

		for (int j = 0; j < platformShoots.Length; j++) {
			if (platformShoots [j] == 0) {
				switch (j) {
				case 0:
					flyToPos (BigCrowLocations.Instance.getSpacePos (BigCrowLocations.Instance.PLAT1), 1f);
					break;
				case 1:
					flyToPos (BigCrowLocations.Instance.getSpacePos (BigCrowLocations.Instance.PLAT2), 1f);
					break;
				case 2:
					flyToPos (BigCrowLocations.Instance.getSpacePos (BigCrowLocations.Instance.PLAT3), 1f);
					break;
				case 3:
					flyToPos (BigCrowLocations.Instance.getSpacePos (BigCrowLocations.Instance.PLAT2), 1f);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Runs 1.5 s after the waves begin, so it overlaps them. It closes the vulnerable window,
	/// flies back to the presentation spot and starts the next attack wait.
	/// </summary>
	public IEnumerator endCrowsRain ()
	{
		yield return new WaitForSeconds (1.5f);
		canBleed = false;
		setColliderReflect ();

		flyToPos ();
		isCalling = false;
		StartCoroutine (prepareAttack ());
	}

	/// <summary>
	/// Timeline: the call animation plays, and crowRCallTime later (2 s by default) the waves start
	/// every 0.5 s and endCrowsRain is scheduled.
	/// </summary>
	public IEnumerator crowsRain ()
	{
		yield return new WaitForSeconds (crowRCallTime);
		StartCoroutine ("endCrowsRain");
		InvokeRepeating ("callMiniCrows", 0f, 0.5f);

	}

	/// <summary>
	/// InvokeRepeating calls this at 0, 0.5 and 1.0 s. The first two calls spawn four crows each;
	/// the third sees miniCrowWaves at 3, resets it and cancels the repeat.
	/// </summary>
	public void callMiniCrows ()
	{
		miniCrowWaves++;
		if (miniCrowWaves > 2) {
			miniCrowWaves = 0;
			CancelInvoke ("callMiniCrows");
			return;
		}

		for (int i = 0; i < 4; i++) {

			crowR = getPooledObj ();
			crowR.SetActive (true);
			switch (i) {
			case 0:
				crowR.transform.position = platfSpace1;
				break;
			case 1:
				crowR.transform.position = platfSpace2;
				break;
			case 2:
				crowR.transform.position = platfSpace3;
				break;
			case 3:
				crowR.transform.position = platfSpace4;
				break;
			}
		}
	}

	/// <summary>
	/// Runs when the boss leaves every camera's view, which is how a dive ends. Vulnerability is
	/// dropped and the boss is placed at BigBatLocations' after-attack position. It then flies back
	/// to the presentation spot and starts the next attack wait.
	/// </summary>
	void OnBecameInvisible ()
	{
		canBleed = false;
		transform.position = initPos;
		isFlyingIdle = true;
		transform.position = BigBatLocations.batLoc.getAfterAttkPos ();
		flyToPos ();
		StartCoroutine ("prepareAttack");
	}

	public IEnumerator setReady ()
	{
		yield return new WaitForSeconds (2f);
		GetComponent<Rigidbody2D> ().velocity = Vector3.zero;
		isFlying = false;
		GetComponent<Animator> ().Play ("BossBigCrowCall");
		BossLifeManager.Instance.getReady ();
	}

	/// <summary>
	/// Moves with iTween to _pos over _time seconds, but only when BigBatLocations.batLoc is
	/// present; otherwise only the idle animation plays.
	/// </summary>
	public void flyToPos (Vector3 _pos, float _time)
	{
		GetComponent<Animator> ().Play ("BossBigCrowIdle");
		if (BigBatLocations.batLoc) {
			iTween.MoveTo (gameObject, (_pos), _time);
		}
	}

	/// <summary>
	/// Returns to BigCrowLocations' presentation position over 3 s.
	/// </summary>
	public void flyToPos ()
	{
		GetComponent<Animator> ().Play ("BossBigCrowIdle");
		if (BigCrowLocations.Instance) {
			iTween.MoveTo (gameObject, BigCrowLocations.Instance.getPresentationPos (), 3f);
		}
	}

	/// <summary>
	/// Overrides the rigidbody velocity every frame while idling, so forces applied elsewhere have
	/// no lasting effect until isFlyingIdle is cleared. During a call the boss hovers in place.
	/// </summary>
	public void flyIdle ()
	{
		if (isFlyingIdle == false) {
			return;
		}

		if (isCalling) {
			GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		} else {
			Vector2 vel = new Vector2 (-speedX, speedY);
			GetComponent<Rigidbody2D> ().velocity = vel;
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

	public void dropChest ()
	{
		Transform ins = Instantiate<Transform> (chest);
		ins.transform.position = transform.position;
	}

	public void ShowResultScreen ()
	{
		LevelManager.Instance.ShowResultScreen ();
	}

	/// <summary>
	/// Builds both pools up front as inactive copies. An object counts as free while inactive, so
	/// deactivating it returns it to the pool.
	/// </summary>
	private void fillList ()
	{
		for (int i = 0; i < totObjs; i++) {
			GameObject c = Instantiate<GameObject> (crowRainObj);
			c.SetActive (false);
			objList.Add (c);
		}
		for (int i = 0; i < totObjsF; i++) {
			GameObject c = Instantiate<GameObject> (featherObj);
			c.SetActive (false);
			objListF.Add (c);
		}
	}

	/// <summary>
	/// Returns the first inactive feather, or null when all are in use.
	/// </summary>
	public GameObject getPooledObjF ()
	{
		for (int i = 0; i < objListF.Count; i++) {
			if (!objListF [i].activeInHierarchy) {
				return objListF [i];
			}
		}
		return null;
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
	/// Ignored unless the boss is vulnerable, alive and not immune. The animator is turned off so
	/// sprHit stays visible until stopHit turns it back on after hitTime; immunity starts after the
	/// damage is applied.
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

		if (GetComponent<Animator> ().enabled) {
			GetComponent<Animator> ().enabled = false;
			GetComponent<SpriteRenderer> ().sprite = sprHit;
		}


		doDamage (1f);
		isImmune = true;
	}

	/// <summary>
	/// Applies _damage points one at a time and stops once the boss dies, so the death handling in
	/// doDamage runs at most once. It sets the hit timer but leaves the animator, the sprite and
	/// the immunity flag alone.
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
		if (GetComponent<Animator> ().enabled == false) {
			GetComponent<Animator> ().enabled = true;
			GetComponent<Animator> ().Play ("BossDwarfStun");
		}
	}

	/// <summary>
	/// BossLifeManager receives Life before this hit is subtracted. Once Life drops to lifesToFury
	/// or below, attack waits use attackTimeFury; with 12 life and lifesToFury 4, fury starts on
	/// the eighth hit. At 0 or below all coroutines stop, then the death animation and
	/// Boss.bossDead run.
	/// </summary>
	public void doDamage (float _hitPower)
	{
		BossLifeManager.Instance.decreaseLife (Life);
		Life -= ((int)_hitPower);
		if (Life <= lifesToFury) {
			attackTime = attackTimeFury;
		}

		if (Life <= 0) {
			StopAllCoroutines ();
			isDead = true;
			GetComponent<Animator> ().enabled = true;
			GetComponent<Animator> ().Play ("BossBigCrowDead");
			GetComponent<Boss> ().bossDead ();
		}
	}

	void OnTriggerEnter2D (Collider2D _col)
	{
		// The test flag deals 11 damage on any trigger contact, before the tag checks.
		if (TestConfigLoader.testConf.killBossOneShoot) {
			doDamage (11f);
		}

		// Each attack tag follows one rule. While the boss is not vulnerable, the reflect collider
		// is set and the attack is bounced or absorbed. Otherwise the gem collider is set and one
		// hit is tried.
		if (_col.gameObject.tag == "Arrow") {
			Arrow arrowColl = _col.gameObject.GetComponent<Arrow> ();
			if (canBleed == false) {
				setColliderReflect ();
				arrowColl.reflectArrow ();
				SoundEffects.Instance.playBossReflect ();
			} else {
				setColliderGem ();
				hitBoss ();
				_col.gameObject.SetActive (false);
			}
		}

		if (_col.gameObject.tag == "ArrowRain") {
			if (canBleed == false) {
				setColliderReflect ();
			} else {
				setColliderGem ();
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
				setColliderGem ();
				hitBoss ();
				spell.afterHit ();
			}
		} else if (_col.gameObject.tag == "SpellBeam") {
			if (canBleed == false) {
				setColliderReflect ();
			} else {
				setColliderGem ();
				hitBoss ();
			}
		}

		if (_col.gameObject.tag == "Weapon") {
			if (canBleed == false) {
				setColliderReflect ();
				SoundEffects.Instance.playBossReflect ();
			} else {
				setColliderGem ();
				hitBoss ();
			}
		}

		// Touching the boss damages the hero through both the Hero component and the global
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
