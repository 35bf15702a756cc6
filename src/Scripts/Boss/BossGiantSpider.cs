/*
 * Runs the giant spider fight as a timed loop. It patrols between x 1.5 and 5, and after
 * attackTime it stops to prepare, becomes vulnerable, and fires either four direct webs or two
 * platform webs before it goes back to patrol. Coroutines and InvokeRepeating chain these phases
 * through prepareWeb, startShooting or startShootingMultiWeb, shoot and stopMultiWeb. FixedUpdate
 * applies movement from the isWalking, isReturning and isHeroTrapperd flags. While the hero is
 * trapped and on the floor, the spider cancels its attacks and charges left, and touching the hero
 * hurts them and clears the trap. Webs come from a pool of twelve objects created in Start, and
 * each point of damage turns off one of BossLifeManager's toggles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossGiantSpider : MonoBehaviour {
	public static BossGiantSpider bossGS;
	Hero hero;
	[Header ("Fury Mode")]
	public int lifesToFury = 4;
	[Space(20)]
	public bool isHeroTrapperd;
	public bool isAttacking, isPreparing, isWalking, isShooting, isPresenting, isReturning;

	[Space(20)]
	public float attackTime = 5f;
	public float attackTimeFury = 2f;
	public bool hitted;
	public float hitTime = 0.2f;
	float lastHitTime;
	public Sprite sprHit;
	public float immuneTime = 0.5f;
	bool isImmune;
	bool canBleed;
	bool isDead;

	/// <summary>
	/// Replaced in Start by BossLifeManager's max life, so this count and the toggles start equal.
	/// </summary>
	int Life = 12;
	public GameObject spiderWeb;
	Transform spiderWebPos;
	float speed = -1.5f;
	/// <summary>
	/// 1 moves right and 0 moves left; checkWalkLimits flips it at the patrol edges.
	/// </summary>
	float direction;

	public GameObject objToThrow;
	public List<GameObject> objList;
	/// <summary>
	/// Pool size; getPooledObj returns null once all twelve are active.
	/// </summary>
	int totObjs = 12;
	int shootsDone = 0;
	public GameObject platform1;
	public GameObject platform2, platform3;
	GameObject[] platform;
	/// <summary>
	/// One slot per platform lane: 1 sends a web to that lane, 0 leaves it free.
	/// </summary>
	int[] platformShoots;

	public Transform chest;

	void Awake(){
		bossGS = this;
		// Webs spawn at this child's position.
		spiderWebPos = transform.Find ("SpiderWebPoint");
	}
	// Use this for initialization
	void Start () {
		GameObject heroObj = GameObject.FindWithTag ("Hero");
		hero = heroObj.GetComponent<Hero>();
		// Relies on BossLifeManager's Awake having already picked the max life for the current
		// level.
		Life = BossLifeManager.Instance.getMaxLife ();
		fillList ();
		setColliderReflect ();
		// Three lanes, matching directionPlat values 1 to 3 set in startShootingMultiWeb.
		platformShoots = new int[3];
	}

	void FixedUpdate(){
		// StopCoroutine by name only stops coroutines started by name, which is how
		// startShootingMultiWeb and stopMultiWeb are launched.
		if (isDead) {
			CancelInvoke ("shoot");
			StopCoroutine ("startShootingMultiWeb");
			StopCoroutine ("stopMultiWeb");
			return;
		}
		// The charge takes priority: attacks are cancelled, the spider cannot be hurt, and the hit
		// and immunity timers below are skipped until the charge ends.
		if (hero.isOnFloor && isHeroTrapperd) {
			canBleed = false;
			isAttacking = true;
			CancelInvoke ("shoot");
			StopCoroutine ("startShootingMultiWeb");
			StopCoroutine ("stopMultiWeb");
			walkToHero ();
			return;
		}


		if (hitted && Time.time > lastHitTime + hitTime) {
			stopHit ();
		}

		if (isImmune && Time.time > lastHitTime + immuneTime) {
			isImmune = false;
		}
		// Returning overrides patrol; returnToPos clears isReturning itself on arrival.
		if (isReturning) {
			returnToPos ();
			return;
		}
		if (isWalking) {
			canBleed = false;
			walk ();
		} else {
			StopWalking ();
		}
	}

	public void activatePlatform(bool _isActive){
		if (platform == null) {
			// FindGameObjectsWithTag returns only active objects, so the cache holds the platforms
			// that are active on the first call, and every later call reuses it.
			platform = GameObject.FindGameObjectsWithTag ("Platform");
		}
		for(int i = 0; i < platform.Length; i++){
			if(_isActive){
				platform [i].SetActive (true);
			}else{
				platform [i].SetActive (false);
			}
		}
	}

	private void fillList(){
		for(int i = 0; i < totObjs; i++){
			GameObject obj = Instantiate (objToThrow);
			obj.SetActive (false);
			objList.Add (obj);
		}
	}

	public GameObject getPooledObj(){
		for(int i = 0; i < objList.Count; i++){
			// Hands out the first web that is not active in the scene.
			if(!objList[i].activeInHierarchy){
				return objList[i];
			}
		}
		return null;
	}

	public void checkWalkLimits(){
		// Between the limits direction keeps its last value, so the spider sweeps back and forth
		// between x 1.5 and 5.
		if (transform.position.x <= 1.5f) {
			direction = 1;
		}else if(transform.position.x >= 5){
			direction = 0;
		}
	}

	public void returnToPos(){
		isAttacking = false;
		GetComponent<Animator>().Play("B_GiantSpiderWalk");
		speed = 6f;
		// The arrival window is x 4.5 to 5; at 6 units per second with the default 0.02 s physics
		// step the spider moves 0.12 per step, less than the window. On arrival it heads left and
		// restarts the prepareWeb cycle.
		if(this.transform.position.x >= 4.5)
		{
			if(this.transform.position.x <= 5)
			{
				isReturning = false;
				isWalking = true;
				direction = 0;
				StartCoroutine ("prepareWeb");
				shootsDone = 0;
			}
		}
		// Still applied on the arrival step; walk sets the patrol speed on the next FixedUpdate.
		Vector2 vel = new Vector2(speed, GetComponent<Rigidbody2D>().velocity.y);
		GetComponent<Rigidbody2D>().velocity = vel;
	}

	private void walkToHero(){
		if(!GetComponent<Animator>().enabled)
		{
			GetComponent<Animator>().enabled = true;
		}
		setColliderReflect ();
		GetComponent<Animator>().Play("B_GiantSpiderWalk");
		speed = -6f;
		// Past x -3.5, returnToPos sets speed to 6, so the velocity below pushes right on this
		// step; isReturning is not set here, so the charge resumes on the next step while the trap
		// flag holds.
		if(this.transform.position.x <= -3.5)
		{
			returnToPos ();
		}
		Vector2 vel = new Vector2(speed, GetComponent<Rigidbody2D>().velocity.y);
		GetComponent<Rigidbody2D>().velocity = vel;
	}

	private void walk(){
		GetComponent<Animator>().Play("B_GiantSpiderWalk");
		checkWalkLimits();
		if (direction == 1) {
			speed = 3f;
		} else if (direction == 0) {
			speed = -3f;
		}
		Vector2 vel = new Vector2(speed, GetComponent<Rigidbody2D>().velocity.y);
		GetComponent<Rigidbody2D>().velocity = vel;
	}

	private void StopWalking(){
		isWalking = false;
		Vector2 vel = new Vector2(0, GetComponent<Rigidbody2D>().velocity.y);
		GetComponent<Rigidbody2D>().velocity = vel;
	}

	public IEnumerator startShooting(){
		yield return new WaitForSeconds (0.6f);
		StopWalking ();
		isPreparing = false;
		// The first shot fires at once and then every 0.8 s: shots at 0, 0.8, 1.6 and 2.4 s, and
		// the fifth call at 3.2 s ends the burst.
		InvokeRepeating ("shoot", 0f, 0.8f);
	}

	public IEnumerator startShootingMultiWeb(){
		yield return new WaitForSeconds (0.6f);
		setColliderGem ();
		// Integer Random.Range excludes the max, so freeSpace is 0, 1 or 2; e.g. 1 sends webs to
		// platforms 1 and 3 and leaves 2 clear.
		int freeSpace = Random.Range (0, platformShoots.Length);
		for(int i = 0; i < platformShoots.Length; i++){
			if(i == freeSpace){
				platformShoots[i] = 0;
			}else{
				platformShoots[i] = 1;
			}
		}
		for(int i = 0; i < platformShoots.Length; i++){
			if (platformShoots [i] == 1) {
				spiderWeb = getPooledObj ();
				spiderWeb.transform.position = spiderWebPos.transform.position;
				spiderWeb.GetComponent<SpiderWeb> ().isDirectDir = false;
				// SpiderWeb numbers lanes from 1.
				spiderWeb.GetComponent<SpiderWeb> ().directionPlat = i + 1;
				spiderWeb.SetActive (true);
			}
		}
		SoundEffects.Instance.PlayBossThrow ();
		StopWalking ();
		isPreparing = false;
		// The spider stays vulnerable until stopMultiWeb runs 2.5 s later.
		StartCoroutine ("stopMultiWeb");
	}

	public IEnumerator stopMultiWeb(){
		yield return new WaitForSeconds (2.5f);
		setColliderReflect ();
		isWalking = true;
		shootsDone = 0;
		StartCoroutine ("prepareWeb");
		canBleed = false;
	}

	public void shoot(){
		if(isDead) return;

		// Checked before firing, so each burst is four webs.
		if (shootsDone >= 4) {
			setColliderReflect ();
			shootsDone = 0;
			CancelInvoke ("shoot");
			isWalking = true;
			StartCoroutine ("prepareWeb");
			// Closes the vulnerable window that prepareWeb opened.
			canBleed = false;
		} else {
			setColliderGem ();
			shootsDone++;
			spiderWeb = getPooledObj ();
			spiderWeb.transform.position = spiderWebPos.transform.position;
			spiderWeb.GetComponent<SpiderWeb> ().isDirectDir = true;
			spiderWeb.SetActive (true);
			SoundEffects.Instance.PlayBossThrow ();
		}

	}

	public void bite(){

	}

	public IEnumerator prepareWeb(){
		// The wait length is read when the wait begins, so entering fury shortens the next cycle,
		// not one already waiting.
		yield return new WaitForSeconds (attackTime);
		setColliderGem ();
		this.GetComponent<Animator>().Play("B_GiantSpiderPrepare");
		StopWalking ();
		canBleed = true;
		isPreparing = true;
		// Random.Range(1, 101) yields 1 to 100, so values 1 to 24 pick the multi-web, a 24%
		// chance.
		if (Random.Range (1, 101) < 25) {
			StartCoroutine ("startShootingMultiWeb");
		} else {
			StartCoroutine ("startShooting");
		}
	}

	public void StartFight(){
		isPresenting = false;
		// BossLifeManager.checkBossLevel calls this for level 5; it starts the first patrol pause
		// with the spider heading left.
		StartCoroutine ("prepareWeb");
		isWalking = true;
		direction = 0;
	}
	
	public void doPresentation(){
		isPresenting = true;
		isWalking = true;
		StartCoroutine (setReady ());
	}
	
	public IEnumerator setReady(){
		// After two seconds of walking in, the presentation animation plays and BossLifeManager
		// starts filling the life bar.
		yield return new WaitForSeconds (2f);
		isWalking = false;
		this.GetComponent<Animator>().Play("B_GiantSpiderPresentation");
		BossLifeManager.Instance.getReady ();
	}

	public void dropChest(){
		Transform go = Instantiate (chest);
		go.position = transform.position;
	}


	public void ShowResultScreen(){
		LevelManager.Instance.ShowResultScreen();
	}

	public void doDamage(float _hitPower){
		
		// Passes Life before subtracting, so the toggle for the current top point goes off; one
		// toggle goes off per call whatever _hitPower is.
		BossLifeManager.Instance.decreaseLife (Life);
		Life -= (int)_hitPower;

		if (Life <= lifesToFury) {
			attackTime = attackTimeFury;
		}
		if (Life <= 0) {
			// On death the trap is released and hero controls are unblocked. The animator is
			// re-enabled because a hit may have disabled it, and the Defeated trigger needs it
			// running.
			isDead = true;
			isHeroTrapperd = false;
			LevelManager.Instance.isControlBlocked = false;
			GetComponent<Animator>().enabled = true;
			GetComponent<Animator>().SetTrigger("Defeated");

			GetComponent<Boss> ().bossDead ();
		}
	}

	public bool getDead(){
		return isDead;
	}

	public void setColliderGem(){
		GetComponent<BoxCollider2D> ().offset = new Vector2 (-0.6076498f, -0.389775f);
		GetComponent<BoxCollider2D> ().size = new Vector2 (1.354085f, 1.730894f);
	}

	public void setColliderReflect(){
		GetComponent<BoxCollider2D>().offset = new Vector2 (-0.09548759f, -0.08246684f);
		GetComponent<BoxCollider2D>().size = new Vector2 (2.986067f, 1.84546f);
	}

	public void hitBoss(){
		if(!canBleed) return;
		if(isDead) return;
		if(isImmune) return;
		SoundEffects.Instance.PlayDamage2 ();
		hitted = true;
		lastHitTime = Time.time;

		if (GetComponent<Animator>().enabled) {
			GetComponent<Animator>().enabled = false;
			GetComponent<SpriteRenderer>().sprite = sprHit;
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
		// Applies damage one point per step until dead; unlike hitBoss, it leaves isImmune
		// unchanged and keeps the animator running.
		for (int i = 0; i < _damage && !isDead; i++) {
			doDamage (1);
		}
	}

	public void setReturn(){
		isReturning = true;
	}

	public void stopHit(){
		hitted = false;

		// Goes back to the prepare state, since hits only land while canBleed is true, from
		// prepareWeb until the attack ends.
		if (!GetComponent<Animator>().enabled) {
			GetComponent<Animator>().enabled = true;
			GetComponent<Animator>().Play("B_GiantSpiderPrepare");
		}
	}

	void OnTriggerEnter2D(Collider2D _col){
		// With the test flag on, any trigger contact deals 11 damage before the tag checks.
		if(TestConfigLoader.testConf.killBossOneShoot){
			doDamage(11);
		}
		// Contact with the hero hurts them, takes a player life and ends the trap.
		if(_col.gameObject.tag == "Hero"){
			hero.hitHero ();
			LifeManager.lifeMngr.decreaseLife();
			isHeroTrapperd = false;
			GetComponent<Animator>().Play("B_GiantSpiderAttack");
		}

		if (_col.gameObject.tag == "Arrow") {
			Arrow arrow = _col.gameObject.GetComponent<Arrow>();
			// Outside the vulnerable window arrows bounce back; inside it they are deactivated
			// even when immunity drops the damage.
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
		}else if(_col.gameObject.tag == "SpellBeam")
		{
			if(!canBleed){
				setColliderReflect();
			}else{
				setColliderGem();
				hitBoss();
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

		// Only logged.
		if (_col.gameObject.tag == "TrollLimit") {
			Utils.DebugLog ("TROLL LIMIT");
		}
	}
}
