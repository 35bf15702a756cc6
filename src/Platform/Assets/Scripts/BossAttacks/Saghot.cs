/*
 * Controls the Saghot boss fight: its entrance, vertical idle flight, a repeating random attack
 * choice, damage and death. Each attack ends through a callback (returnAttkEnd, stopRain,
 * endPentagram or endStun) that restarts prepareAttack and clears isAttacking. This gives a loop
 * of a 4.5 second wait, then an attack, then the callback. isFlyingIdle gates movement during
 * attacks. Damage lands only while canBleed is set, which the return attack's stun opens and
 * endStun closes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Saghot : MonoBehaviour
{
	public static Saghot Instance;
	private float speedX;
	private float speedY = 1.5f;
	public float throwSpeed = -1.5f;
	public float stunTime;
	[Header("Movement")]
	public float speed = -1.5f;
	[Header("Fury Mode")]
	public int lifesToFury = 4;
	[Header("Attacks")]
	public int retTimes;
	[Space(20)]
	public bool isPreparingGrndAttk;
	public bool isPresenting;
	public bool isPreparing;
	public bool isFlyingIdle = false;
	[Space(20)]
	public float attackTime = 5f;
	public float attackTimeFury = 2f;
	public float timeBetweenAttks;
	private bool isAttacking;
	public bool isFlying = true;
	private bool isImmune;
	private bool canBleed;
	/// <summary>
	/// Replaced in Start by the maximum from BossLifeManager.
	/// </summary>
	private int Life = 12;
	private bool isDead;
	public bool hitted;
	private float lastHitTime = 0f;
	public Sprite sprHit;
	public float hitTime = 0.2f;
	public float immuneTime = 0.5f;
	public GameObject objToThrow;
	public List<GameObject> objList;  //lista con los proyectiles pooled
	/// <summary>
	/// Size of the pool of real return-attack orbs, built in Start.
	/// </summary>
	private int totObjs = 12; //numero maximo de objetos
	private Vector3 bonePos;
	public Transform chest;
	private bool isFirstHit = true;
	private GameObject objInst;
	public Transform firePos;
	public Transform firePosCone;
	public GameObject channelingStar;
	public UnityEngine.UI.Image otyleaPanelUp;
	public UnityEngine.UI.Text otyleaTextUp;
	private Transform groundDetector;
	public GameObject fakeOrb;
	private GameObject fakeOrbA;
	private GameObject fakeOrbB;
	/// <summary>
	/// Holds the real orb and the two decoys of the current volley, reshuffled on each
	/// startVolleyBall.
	/// </summary>
	public List<GameObject> returnAttkList;

	void Awake()
	{
		Instance = this;
	}
	
	// Use this for initialization
	void Start ()
	{
		SoundEffects.Instance.PlaySaghotSum();
		fillList();
		// Life is taken from BossLifeManager so the boss starts at that manager's maximum.
		Life = BossLifeManager.Instance.getMaxLife();
		channelingStar.SetActive(false);
		returnAttkList = new List<GameObject>();
		// The two decoys are created once here and reused for every volley.
		fakeOrbA = Instantiate(fakeOrb);
		fakeOrbA.SetActive(false);
		fakeOrbB = Instantiate(fakeOrb);
		fakeOrbB.SetActive(false);
	}

	public void setPos()
	{
		transform.position = BossOtylea.Instance.transform.position + new Vector3(0,2f,0);
	}

	void Update ()
	{
		if (isDead)
		{
			return;
		}
		// Both timers count from lastHitTime. With hitTime 0.2 and immuneTime 0.5, the hit sprite
		// ends before immunity does.
		if (hitted && Time.time > lastHitTime + hitTime)
		{
			stopHit();
		}
		if (isImmune && Time.time > lastHitTime + immuneTime)
		{
			isImmune = false;
		}
		flyIdle();
	}

	public void callSaghot()
	{
		GetComponent<Rigidbody2D>().gravityScale = 0;
		GetComponent<BoxCollider2D>().enabled = false;
		GetComponent<Animator>().Play("BossOtyleaOnFloor");
		BossPresentationText.bossText.summonSaghot();
	}

	/// <summary>
	/// Called by the return orb after enough returns. It opens the damage window, and endStun
	/// closes it stunTime seconds later.
	/// </summary>
	public void hitBossRet()
	{
		GetComponent<Animator>().Play("BossSaghotReturnAttkHit");
		canBleed = true;
		StartCoroutine(endStun());
	}

	/// <summary>
	/// Disabling the Animator keeps the hit sprite on screen until stopHit turns it back on. Each
	/// accepted hit costs 1 life and starts 0.5 seconds of immunity.
	/// </summary>
	public void hitBoss()
	{
		if (!canBleed)
		{
			return;
		}
		if (isDead)
		{
			return;
		}
		if (isImmune)
		{
			return;
		}
		SoundEffects.Instance.PlayDamage2();
		hitted = true;
		lastHitTime = Time.time;
		if (GetComponent<Animator>().enabled)
		{
			GetComponent<Animator>().enabled = false;
			GetComponent<SpriteRenderer>().sprite = sprHit;
		}
		doDamage(1);
		isImmune = true;
	}

	/// <summary>
	/// Applies _damage single points, stopping as soon as the boss dies. With _damage 3 and Life 2,
	/// two points land. This path sets no immunity and keeps the Animator running.
	/// </summary>
	public void hitBossWithSummon(int _damage)
	{
		if (!canBleed)
		{
			return;
		}
		if (isDead)
		{
			return;
		}
		if (isImmune)
		{
			return;
		}
		SoundEffects.Instance.PlayDamage2();
		hitted = true;
		lastHitTime = Time.time;
		for (int i = 0; i < _damage && !isDead; i++)
		{
			doDamage(1);
		}
	}

	public void setCanBleed(bool _value)
	{
		canBleed = _value;
	}

	public void stopHit()
	{
		if (isDead)
		{
			return;
		}
		hitted = false;
		if (!GetComponent<Animator>().enabled)
		{
			GetComponent<Animator>().enabled = true;
			if (isFirstHit)
			{
				isFirstHit = false;
			}
		}
	}

	/// <summary>
	/// After the stun the damage window closes, idle flight resumes and the next attack is
	/// scheduled. isAttacking can be cleared after the StartCoroutine call because prepareAttack
	/// first waits 4.5 seconds.
	/// </summary>
	public IEnumerator endStun()
	{
		yield return new WaitForSeconds(stunTime);
		if (!isDead)
		{
			canBleed = false;
			isFirstHit = true;
			isFlyingIdle = true;
			GetComponent<Animator>().Play("BossSaghotIdle");
			StartCoroutine(prepareAttack());
			isAttacking = false;
		}
	}

	public void doDamage(float _hitPower)
	{
		// BossLifeManager receives the life value from before this hit's reduction.
		BossLifeManager.Instance.decreaseLife(Life);
		Life = Life - (int)_hitPower;
		if (Life <= 0)
		{
			if (WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE)
			{
				BossRushTime.Instance.checkBestTime();
				PopupMessage.popupMsg.showPopup(9);
				AchievementManager.Instance.addPropertyVal(AchievementManager.ACH_BOSS_RUSH, 1);
			}
			else if (WarcherGame.currentMode == WarcherGame.STORY_MODE)
			{
				AchievementManager.Instance.unlockLevelAchievement();
			}
			isDead = true;
			LevelManager.Instance.isBossDefeated = true;
			SoundEffects.Instance.playBossDead();
			GetComponent<BoxCollider2D>().enabled = false;
			WarcherGame.currentBoss = 0;
			LevelManager.Instance.isSaghotDefeated = true;
			// hitBoss may have turned the Animator off for the hit sprite, and stopHit returns
			// early once isDead is set. It is turned back on here so the death animation can play.
			GetComponent<Animator>().enabled = true;
			GetComponent<Animator>().Play("BossSaghotDead");
			MusicManager.musicMngr.fadeOutMusic();
		}
	}

	public void fall()
	{
		GetComponent<Rigidbody2D>().gravityScale = 1;
		GetComponent<BoxCollider2D>().isTrigger = false;
	}

	public void dropChest()
	{
		Transform heroChest = Instantiate(chest);
		heroChest.transform.position = transform.position;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Outside boss rush mode, defeating Saghot wakes BossOtylea.
	/// </summary>
	public void defeated()
	{
		if (WarcherGame.currentMode != WarcherGame.BOSS_RUSH_MODE)
		{
			BossOtylea.Instance.wakeUp();
		}
	}

	public void doPresentation()
	{
		isPresenting = true;
		flyToPos();
		BossLifeManager.Instance.setBossLife(WarcherGame.BOSS_SAGHOT);
		StartCoroutine(setReady());
	}

	public IEnumerator setReady()
	{
		yield return new WaitForSeconds(1.5f);
		GetComponent<Rigidbody2D>().velocity = Vector3.zero;
		isFlying = false;
		BossLifeManager.Instance.getReady();
	}

	public void flyToPos()
	{
		// The entrance flight runs only when BigBatLocations.batLoc is set.
		if (BigBatLocations.batLoc)
		{
			iTween.MoveTo(gameObject, new Vector2(3.7f, 3f), 4f);
		}
	}

	public void flyIdle()
	{
		if (!isFlyingIdle)
		{
			return;
		}
		checkWalkLimits();
		// speedX starts at zero and is only ever negated, so idle flight is purely vertical.
		Vector2 direction = new Vector2(-speedX, speedY);
		GetComponent<Rigidbody2D>().velocity = direction;
	}

	/// <summary>
	/// The turn-around points are y 2 and y 4. With speed -1.5, at or below 2 the vertical speed
	/// becomes 1.5 (up), and at or above 4 it becomes -1.5 (down).
	/// </summary>
	public void checkWalkLimits()
	{
		if (transform.position.y <= 2f)
		{
			speedY = -speed;
		}
		else if (transform.position.y >= 4f)
		{
			speedY = speed;
		}
	}

	public void changeDirectionY()
	{
		speedY = speedY * -1f;
	}

	public void changeDirectionX()
	{
		speedX = speedX * -1f;
	}

	public void activateDialog()
	{
		GetComponent<Animator>().Play("BossOtyleaTalk");
		LevelManager.Instance.isControlBlocked = true;
		DialogManager.Instance.activatePanel(DialogManager.Instance.PANEL_UP, "So you are the one causing troubles!", 0f, DialogManager.Instance.CHAR_OTYLEA);
		StartCoroutine("StartFight");
	}

	public void StartFight()
	{
		MusicManager.musicMngr.playBossMusic();
		LevelManager.Instance.isControlBlocked = false;
		isFlyingIdle = true;
		isPresenting = false;
		StartCoroutine("prepareAttack");
		isFlying = true;
	}

	/// <summary>
	/// percent is 1 to 100. Values 1–65 pick the return attack (65%), 66–80 the rain (15%) and
	/// 81–100 the cone (20%); for example, 72 calls callRain. isAttacking is set first so a second
	/// pending prepareAttack does nothing.
	/// </summary>
	public IEnumerator prepareAttack()
	{
		yield return new WaitForSeconds(4.5f);
		if (!isDead)
		{
			if (!isAttacking)
			{
				int percent = Random.Range(1, 101);
				isAttacking = true;
				if (percent <= 65)
				{
					returnAttack();
				}
				else if (percent <= 80)
				{
					callRain();
				}
				else if (percent <= 100)
				{
					prepareConeAttk();
				}
			}
		}
	}


	/// <summary>
	/// Stops idle flight and holds the boss still while the return-attack animation plays. The orbs
	/// are launched by startVolleyBall.
	/// </summary>
	public void returnAttack()
	{
		GetComponent<Animator>().Play("BossSaghotReturnAttk");
		isFlyingIdle = false;
		GetComponent<Rigidbody2D>().velocity = Vector3.zero;
	}

	public void returnAttkEnd()
	{
		if (isDead)
		{
			return;
		}
		isFlyingIdle = true;
		GetComponent<Animator>().Play("BossSaghotIdle");
		StartCoroutine(prepareAttack());
		isAttacking = false;
	}

	public void playRetAnim()
	{
		GetComponent<Animator>().Play("BossSaghotReturnAttkQuick");
	}

	public void prepareConeAttk()
	{
		isFlyingIdle = false;
		GetComponent<Rigidbody2D>().velocity = Vector3.zero;
		GetComponent<Animator>().Play("BossSaghotPenta");
	}

	public void summonPentagram()
	{
		channelingStar.SetActive(true);
	}

	/// <summary>
	/// Runs 2.5 seconds after the cone is fired, then returns the boss to idle flight and schedules
	/// the next attack.
	/// </summary>
	public IEnumerator endPentagram()
	{
		yield return new WaitForSeconds(2.5f);
		StartCoroutine("prepareAttack");
		GetComponent<Animator>().Play("BossSaghotIdle");
		isFlyingIdle = true;		
		isAttacking = false;
	}

	/// <summary>
	/// Hides the channeling star, fires the cone through the BossWitch component at firePosCone,
	/// and starts the end-of-pentagram timer.
	/// </summary>
	public void shootConeInit()
	{
		channelingStar.SetActive(false);
		GetComponent<BossWitch>().shootCone(firePosCone.transform.position);
		StartCoroutine(endPentagram());
	}

	/// <summary>
	/// BossWitchRain's stopRain calls back into stopRain here after 4 seconds when Saghot is the
	/// current boss.
	/// </summary>
	public void callRain()
	{
		GetComponent<Animator>().Play("BossSaghotRain");
		GetComponent<BossWitchRain>().startRain();
		isFlyingIdle = false;
		GetComponent<Rigidbody2D>().velocity = Vector3.zero;
		SoundEffects.Instance.PlayOtyleaPumpRain();
	}

	public void stopRain()
	{
		if (isDead)
		{
			return;
		}
		GetComponent<Animator>().Play("BossSaghotIdle");
		StartCoroutine(prepareAttack());
		isFlyingIdle = true;
		isAttacking = false;
	}

	/// <summary>
	/// One real pooled orb and two decoys start at firePos. Shuffling the list randomizes which one
	/// gets the straight push (-25, 0), the upward one (-25, 7) or the downward one (-25, -7).
	/// </summary>
	public void startVolleyBall()
	{
		SoundEffects.Instance.PlayReturnAttk();
		objInst = getPooledObj();
		objInst.transform.position = firePos.transform.position;
		objInst.SetActive(true);
		fakeOrbA.transform.position = firePos.transform.position;
		fakeOrbA.SetActive(true);
		fakeOrbB.transform.position = firePos.transform.position;
		fakeOrbB.SetActive(true);
		returnAttkList.Clear();
		returnAttkList.Add(objInst);
		returnAttkList.Add(fakeOrbA);
		returnAttkList.Add(fakeOrbB);
		returnAttkList.Shuffle();
		returnAttkList[0].GetComponent<Rigidbody2D>().AddForce(new Vector2(-25, 0));
		returnAttkList[1].GetComponent<Rigidbody2D>().AddForce(new Vector2(-25, 7));
		returnAttkList[2].GetComponent<Rigidbody2D>().AddForce(new Vector2(-25, -7));
	}

	private void fillList()
	{
		for (int i = 0; i < totObjs; i++)
		{
			GameObject pooledProjectile = Instantiate(objToThrow);
			pooledProjectile.SetActive(false);
			objList.Add(pooledProjectile);
		}
	}

	/// <summary>
	/// Returns the first inactive orb, or null when all 12 are active.
	/// </summary>
	public GameObject getPooledObj()
	{
		for (int i = 0; i < objList.Count; i++)
		{
			if (!objList[i].activeInHierarchy)
			{
				return objList[i];
			}
		}
		return null;
	}

	public void setColliderGem()
	{

	}

	public void setColliderReflect()
	{

	}

	/// <summary>
	/// Any projectile that touches the boss either bounces off or deals damage, decided by
	/// canBleed. With the test flag set, any trigger contact deals 11 damage first.
	/// </summary>
	void OnTriggerEnter2D(Collider2D _col)
	{
		if (TestConfigLoader.testConf.killBossOneShoot)
		{
			doDamage(11);
		}
		if (_col.gameObject.tag == "Arrow")
		{
			Arrow arrowCode = _col.gameObject.GetComponent<Arrow>();
			if (!canBleed)
			{
				setColliderReflect();
				arrowCode.reflectArrow();
				SoundEffects.Instance.playBossReflect();
			}
			else
			{
				setColliderGem();
				hitBoss();
				_col.gameObject.SetActive(false);
			}
		}
		if (_col.gameObject.tag == "ArrowRain")
		{
			if (!canBleed)
			{
				setColliderReflect();
			}
			else
			{
				setColliderGem();
				hitBoss();
				// Rain arrows marked dontRemove stay active after hitting, so one arrow can keep
				// dealing damage.
				if (!_col.gameObject.GetComponent<MovementArrowRain>().dontRemove)
				{
					_col.gameObject.SetActive(false);
				}
			}
		}
		// Spell and SpellBeam form one if/else chain, so an object is handled as at most one of
		// the two.
		if (_col.gameObject.tag == "Spell")
		{
			Spell spellCode = _col.gameObject.GetComponent<Spell>();
			if (!canBleed)
			{
				setColliderReflect();
				spellCode.afterHit();
				SoundEffects.Instance.playBossReflect();
			}
			else
			{
				setColliderGem();
				hitBoss();
				spellCode.afterHit();
			}
		}
		else if (_col.gameObject.tag == "SpellBeam")
		{
			if (!canBleed)
			{
				setColliderReflect();
			}
			else
			{
				setColliderGem();
				hitBoss();
			}
		}
		if (_col.gameObject.tag == "Weapon")
		{
			if (!canBleed)
			{
				setColliderReflect();
				SoundEffects.Instance.playBossReflect();
			}
			else
			{
				setColliderGem();
				hitBoss();
			}
		}
		if (_col.gameObject.tag == "TrollLimit")
		{
			Utils.DebugLog("TROLL LIMIT");
		}
	}
}
