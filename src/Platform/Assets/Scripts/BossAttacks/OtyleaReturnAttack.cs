/*
 * The real orb of the boss's return attack, sent at the hero by a push. A player arrow, spell or
 * weapon that hits it left of x = -0.5 sends it back to the boss through an iTween move. On
 * reaching the boss it is thrown at the hero again, faster each time, until its boss contacts
 * reach the boss's retTimes. At that point the boss is stunned and open to damage. Every boss
 * callback goes to Saghot or BossOtylea, chosen by WarcherGame.currentBoss.
 */
using UnityEngine;

public class OtyleaReturnAttack : MonoBehaviour
{
	private Hero hero;
	private int returnedTimes;
	private float timeToRet = 4f;
	public float attkSpeed = 25f;
	public GameObject sprHit;
	public bool hitted;
	private float lastHitTime = 0f;
	public float hitTime = 0.2f;
	private bool isReturning = false;
	private Transform myTransform;

	void Awake()
	{
		myTransform = transform;
	}
	
	void Start ()
	{
		GameObject heroObj = GameObject.FindWithTag("Hero");
		hero = heroObj.GetComponent<Hero>();
		sprHit.SetActive(false);
	}

	/// <summary>
	/// Pooled orbs are reused, so a tween left over from an earlier throw is stopped here and the
	/// per-throw counters and speeds are reset.
	/// </summary>
	void OnEnable()
	{
		iTween.Stop(gameObject);
		isReturning = false;
		returnedTimes = 0;
		attkSpeed = 25f;
		timeToRet = 4f;
		sprHit.SetActive(false);
	}

	void Update ()
	{
		if (hitted && Time.time > lastHitTime + hitTime)
		{
			stopHit();
		}
		// The large animation plays only while the orb is heading toward the hero, not while it is
		// flying back.
		if (!isReturning)
		{
			if (myTransform.position.x < -0.5f)
			{
				GetComponent<Animator>().Play("OtyleaReturnAttkBig");
			}
		}
	}

	public void stopHit()
	{
		hitted = false;
		sprHit.SetActive(false);
	}

	void OnTriggerEnter2D (Collider2D _col)
	{
		// Reaching the left wall means the hero let the orb pass, so the boss is told the attack
		// ended and can pick its next one.
		if (_col.gameObject.tag == "LeftWall")
		{
			deactivate();
			if (WarcherGame.currentBoss == WarcherGame.BOSS_SAGHOT) Saghot.Instance.returnAttkEnd(); else BossOtylea.Instance.returnAttkEnd();
		}
		if (_col.gameObject.tag == "Hero")
		{
			hero.hitHero();
			if (WarcherGame.currentBoss == WarcherGame.BOSS_SAGHOT) Saghot.Instance.returnAttkEnd(); else BossOtylea.Instance.returnAttkEnd();
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			GetComponent<Animator>().Play("OtyleaReturnAttkDead");
			CancelInvoke("deactivate");
			deactivate();
		}
		else if (_col.gameObject.tag == "Arrow" || _col.gameObject.tag == "Spell" || _col.gameObject.tag == "Weapon")
		{
			if (!isReturning)
			{
				if (myTransform.position.x < -0.5f)
				{
					hitted = true;
					sprHit.SetActive(true);
					lastHitTime = Time.time;
					returnToOtylea();
					isReturning = true;
					SoundEffects.Instance.PlayReturnAttk();
				}
			}
		}
		// Every boss contact is counted. With retTimes 3, the first two contacts of a returning
		// orb rethrow it, and the third stuns the boss.
		if (_col.gameObject.tag == "BOSS")
		{
			returnedTimes++;
			if (returnedTimes >= (WarcherGame.currentBoss == WarcherGame.BOSS_SAGHOT ? Saghot.Instance.retTimes : BossOtylea.Instance.retTimes))
			{
				if (WarcherGame.currentBoss == WarcherGame.BOSS_SAGHOT) Saghot.Instance.setCanBleed(true); else BossOtylea.Instance.setCanBleed(true);
				if (WarcherGame.currentBoss == WarcherGame.BOSS_SAGHOT) Saghot.Instance.hitBossRet(); else BossOtylea.Instance.hitBossRet();
				GetComponent<Rigidbody2D>().velocity = Vector2.zero;
				GetComponent<Animator>().Play("OtyleaReturnAttkDead");
				CancelInvoke("deactivate");
			}
			else if (isReturning)
			{
				SoundEffects.Instance.PlayReturnAttk();
				isReturning = false;
				GetComponent<Animator>().Play("OtyleaReturnAttk");
				if (WarcherGame.currentBoss == WarcherGame.BOSS_SAGHOT) Saghot.Instance.playRetAnim(); else BossOtylea.Instance.playRetAnim();
				// Each rethrow makes the exchange faster. attkSpeed goes 25, 33, 41 and the return
				// time goes 4, 3, 2 seconds.
				attkSpeed = attkSpeed + 8f;
				timeToRet = timeToRet -1f;
				// The return tween is stopped and the velocity cleared first, so the new push
				// starts from rest and is not overridden by MoveTo.
				iTween.Stop(gameObject);
				GetComponent<Rigidbody2D>().velocity = Vector2.zero;
				throwToHero();
			}
		}
	}

	public void returnToOtylea()
	{
		hitted = true;
		lastHitTime = Time.time;
		sprHit.SetActive(true);
		iTween.Stop(gameObject);
		// The target is the boss's position at the moment of the hit, reached over timeToRet
		// seconds. The orb does not follow the boss if it moves.
		iTween.MoveTo(gameObject, WarcherGame.currentBoss == WarcherGame.BOSS_SAGHOT ? Saghot.Instance.transform.position : BossOtylea.Instance.transform.position, timeToRet);
	}

	public void throwToHero()
	{
		Vector2 direction = (hero.transform.position - transform.position).normalized;
		GetComponent<Rigidbody2D>().AddForce(direction * attkSpeed);
	}

	public void throwRandom()
	{

	}

	/// <summary>
	/// Clears any tween and velocity before hiding, so the next enable starts from rest.
	/// </summary>
	public void deactivate()
	{
		iTween.Stop(gameObject);
		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		gameObject.SetActive(false);
	}
}
