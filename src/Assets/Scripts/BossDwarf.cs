/*
 * Runs a dwarf boss that paces between two x limits and, on a repeating timer, either jumps and
 * slams down or sends a dust wave along the ground. FixedUpdate tracks ground contact, lands
 * jumps, clears the hit and immunity timers and drives walking. Coroutines started by name chain
 * the attack phases: the dust attack ends in finishGroundAttak and the jump in endMeteorAttack,
 * each restarting prepareAttack. canBleed is set true only in the stun after a jump lands, when
 * the trigger takes its gem shape; at other times OnTriggerEnter2D reflects projectiles, and
 * doDamage counts life down to fury and death.
 */
using UnityEngine;
using System.Collections;

public class BossDwarf : MonoBehaviour
{
    /// <summary>
    /// Set in Awake for global access; a later instance replaces it.
    /// </summary>
    public static BossDwarf bossDwarf;

    private Hero hero;
    /// <summary>
    /// walk overwrites this with plus or minus 2.5 on every step it runs.
    /// </summary>
    private float speed = -1.5f;

    /// <summary>
    /// Replaced in Start by BossLifeManager's max life.
    /// </summary>
    private int Life = 12;
	[Header("Fury Mode")]
	public int lifesToFury = 4;
    [Space (20)]
    public float attackTime = 5;
    public float attackTimeFury = 2;
    [Space (20)]
    public Transform shakeDust;

    public bool isPreparingGrndAttk;
    public bool isWalking;
    public bool isPresenting;
    public bool isPreparing;
    /// <summary>
    /// Set 0.7 s after the jump impulse, so the ground check right after take-off, while the dwarf
    /// still touches the ground, does not count as a landing.
    /// </summary>
    public bool isJumping;

    /// <summary>
    /// 1 walks right at 2.5 and 0 walks left at -2.5; the default 0 means left until
    /// checkWalkLimits changes it.
    /// </summary>
    private float direction;
    Vector2 force;

    private bool isImmune;
    /// <summary>
    /// True only from stunned until stunnedEnd, or until FixedUpdate clears it when walking
    /// resumes.
    /// </summary>
    private bool canBleed;
    private bool isDead;

    public bool hitted;
    private float lastHitTime;
    public float hitTime = 0.2f;
    public float  immuneTime = 0.5f;
    public Sprite sprHit;

    private bool isGrounded;
    Transform groundDetector;
    /// <summary>
    /// While the dwarf is open, arrows, spells and weapons count as hits only when their y is above
    /// this transform's y.
    /// </summary>
    public Transform gemLimit;
    public Transform chest;

    /// <summary>
    /// Tween duration of the dust wave in the hitGround coroutine.
    /// </summary>
    public float shakeDustTimeToEnd;

    void Awake()
    {
        bossDwarf = this;
    }

    // Use this for initialization
    void Start()
    {
        GameObject heroObj = GameObject.FindWithTag("Hero");
        hero = heroObj.GetComponent<Hero>();

        Life = BossLifeManager.Instance.getMaxLife();

        // Replaces the Inspector value with the child named shakeDust1 and hides it until a ground
        // attack.
        shakeDust = transform.Find("shakeDust1");
        shakeDust.gameObject.SetActive(false);

        setColliderReflect();

        groundDetector = transform.Find("GroundDetectorDwarf");
    }

    void FixedUpdate()
    {
        // A line from the dwarf to its detector child, tested against the Terrain layer only.
        isGrounded = Physics2D.Linecast(transform.position, groundDetector.position, 1 << LayerMask.NameToLayer("Terrain"));

        if (!isGrounded)
        {
            // The falling animation starts only once upward speed is gone, so a rising jump keeps
            // the jump animation.
            if (GetComponent<Rigidbody2D>().velocity.y <= 0)
            {
                GetComponent<Animator>().Play("BossDwarfFalling");
            }
        }

        if ((isGrounded)&&(isJumping))
        {
            isJumping = false;
            shakeWorld();
        }

        if (hitted && (Time.time > lastHitTime + hitTime))
        {
            stopHit();
        }

        if ((isImmune) && (Time.time > lastHitTime + immuneTime))
        {
            isImmune = false;
        }

        // Walking forces canBleed off every physics step. When not walking, horizontal speed is
        // zeroed but vertical speed is kept, so jumps and falls still act.
        if (isWalking)
        {
            canBleed = false;
            walk();
        }
        else
        {
            StopWalking();
        }
    }

    public void prepareGroundAttack()
    {
        GetComponent<Animator>().Play("BossDwarfPrepareGrndAttk");
        StartCoroutine("hitGround");
    }

    /// <summary>
    /// Same dust wave as shakeDustAttack, but after 3 s, with shakeDustTimeToEnd as the tween time
    /// and no sound; prepareGroundAttack starts it.
    /// </summary>
    public IEnumerator hitGround()
    {
        yield return new WaitForSeconds(3);
        GetComponent<Animator>().Play("BossDwarfHitGrnd");
        shakeDust.transform.localPosition = new Vector3(-3, -0.6f, 0);
        shakeDust.gameObject.SetActive(true);
        shakeDust.GetComponent<Animator>().Play("ShakeDust1");
        Vector3 temp = shakeDust.transform.position;
        // Target is 12 world units left of the dust's start, which is local (-3, -0.6) relative to
        // the dwarf.
        temp.x -= 12;
        iTween.MoveTo(shakeDust.gameObject, temp, shakeDustTimeToEnd);
        StartCoroutine("finishGroundAttak");
    }

    /// <summary>
    /// Turns right at or below x 1.5 and left at or above x 5; between the limits, the current
    /// direction is kept. At x 3 heading left, it keeps going until 1.5.
    /// </summary>
    public void checkWalkLimits()
    {
        if(this.transform.position.x <= 1.5f)
        {
            direction = 1;
        }
        else if ((this.transform.position.x >= 5))
        {
            direction = 0;
        }
    }
	
    void walk()
    {
        GetComponent<Animator>().Play("BossDwarfWalk");
        checkWalkLimits();
        if (direction == 1)
        {
            speed = 2.5f;
        }
        else if (direction == 0)
        {
            speed = -2.5f;
        }
        // Keeps vertical velocity so gravity and jumps still act while walking.
        Vector2 movement = new Vector2(speed, GetComponent<Rigidbody2D>().velocity.y);
        GetComponent<Rigidbody2D>().velocity = movement;
    }

    void StopWalking()
    {
        isWalking = false;
        Vector2 movement = new Vector2(0, GetComponent<Rigidbody2D>().velocity.y);
        GetComponent<Rigidbody2D>().velocity = movement;
    }

    /// <summary>
    /// Entrance: walks for 2.5 s, then setReady stops, plays the ground strike, shakes the camera
    /// and signals BossLifeManager.
    /// </summary>
    public void doPresentation()
    {
        isPresenting = true;
        isWalking = true;
        StartCoroutine(setReady());
    }

    /// <summary>
    /// Begins walking left and starts the attack timer.
    /// </summary>
    public void StartFight()
    {
        isPresenting = false;
        StartCoroutine("prepareAttack");
        isWalking = true;
        direction = 0;
    }

    /// <summary>
    /// After attackTime (5 s, or 2 s in fury), stops walking and rolls 1 to 100: 1 to 60 prepares a
    /// jump and 61 to 100 a dust wave. setColliderGem is overridden at once by setColliderReflect,
    /// so the box ends shielded.
    /// </summary>
    public IEnumerator prepareAttack()
    {
        yield return new WaitForSeconds(attackTime);
        setColliderGem();
        StopWalking();
        isPreparing = true;
        setColliderReflect();
        if (Random.Range(1, 101) <= 60)
        {
            GetComponent<Animator>().Play("BossDwarfPrepJump");
            StartCoroutine("meteorAttack");
        }
        else
        {
            GetComponent<Animator>().Play("BossDwarfPrepareGrndAttk");
            StartCoroutine("shakeDustAttack");
        }
    }

    /// <summary>
    /// After 2 s, pushes the body up with a force of 750 on y, then arms landing detection through
    /// setJumping.
    /// </summary>
    public IEnumerator meteorAttack()
    {
        yield return new WaitForSeconds(2);
        GetComponent<Animator>().Play("BossDwarfJump");
        SoundEffects.Instance.PlayTrollRock();
        force = new Vector2(0, 750);
        GetComponent<Rigidbody2D>().AddForce(force);
        StartCoroutine("setJumping");
    } 

    public IEnumerator setJumping()
    {
        yield return new WaitForSeconds(0.7f);
        isJumping = true;
    }

    /// <summary>
    /// Landing: a hero on the ground at that moment is hit and loses a life, while an airborne hero
    /// is spared; the stun window follows.
    /// </summary>
    public void shakeWorld()
    {
        CameraShake.camShk.start2Shake();
        if (hero.isGrounded)
        {
            hero.hitHero();
            LifeManager.lifeMngr.decreaseLife();
        }
        SoundEffects.Instance.PlayBossLand();
        StartCoroutine("stunned");
    }

    /// <summary>
    /// 0.5 s after landing, canBleed and the gem box open the dwarf for 1.75 s until stunnedEnd.
    /// </summary>
    public IEnumerator stunned()
    {
        yield return new WaitForSeconds(0.5f);
        canBleed = true;
        setColliderGem();
        GetComponent<Animator>().Play("BossDwarfStun");
        StartCoroutine("stunnedEnd");
    }

    /// <summary>
    /// Skipped after death; otherwise it closes the window and re-enables the Animator, which a hit
    /// may have turned off, before playing the return animation.
    /// </summary>
    public IEnumerator stunnedEnd()
    {
        yield return new WaitForSeconds(1.75f);
        if (!isDead)
        {
            canBleed = false;
            setColliderReflect();
            GetComponent<Animator>().enabled = true;
            GetComponent<Animator>().Play("BossDwarfBack");
        }
    }

    /// <summary>
    /// Resumes walking and the attack timer after a jump.
    /// </summary>
    public void endMeteorAttack()
    {
        isWalking = true;
        StartCoroutine("prepareAttack");
    }

    /// <summary>
    /// After 1.5 s, plays the strike, resets the dust to local (-3, -0.6), moves it 12 units left
    /// over 5 s with iTween, and schedules finishGroundAttak.
    /// </summary>
    public IEnumerator shakeDustAttack()
    {
        yield return new WaitForSeconds(1.5f);
        GetComponent<Animator>().Play("BossDwarfHitGrnd");
        shakeDust.transform.localPosition = new Vector3(-3, -0.6f, 0);
        shakeDust.gameObject.SetActive(true);
        shakeDust.GetComponent<Animator>().Play("ShakeDust1");
        Vector3 temp = shakeDust.transform.position;
        temp.x -= 12;
        iTween.MoveTo(shakeDust.gameObject, temp, 5);
        StartCoroutine("finishGroundAttak");
        SoundEffects.Instance.PlayShakeDust();
    }

    /// <summary>
    /// Two seconds after the strike, walking resumes, the box is shielded, the attack loop restarts
    /// and the dust is reset to its idle animation and hidden.
    /// </summary>
    public IEnumerator finishGroundAttak()
    {
        yield return new WaitForSeconds(2);
        isWalking = true;
        setColliderReflect();
        StartCoroutine("prepareAttack");
        shakeDust.GetComponent<Animator>().Play("ShakeDust1Idle");
        shakeDust.gameObject.SetActive(false);
    }

    public IEnumerator setReady()
    {
        yield return new WaitForSeconds(2.5f);
        isWalking = false;
        GetComponent<Animator>().Play("BossDwarfHitGrnd");
        CameraShake.camShk.start2Shake();
        BossLifeManager.Instance.getReady();
    }

    /// <summary>
    /// Gem shape used during the stun; setColliderReflect is the shielded shape used at all other
    /// times.
    /// </summary>
    public void setColliderGem()
    {
        GetComponent<BoxCollider2D>().offset = new Vector2(-1.378872f, -0.8781507f);
        GetComponent<BoxCollider2D>().size = new Vector2(0.9856343f, 2.92866f);
    }

    public void setColliderReflect()
    {
        GetComponent<BoxCollider2D>().offset = new Vector2(-1.124327f, -1.429666f);
        GetComponent<BoxCollider2D>().size = new Vector2(0.5331061f, 1.82563f);
    }

    /// <summary>
    /// Accepts a hit only while open, alive and not immune. The Animator is switched off with the
    /// hit sprite shown until stopHit, hitTime later, turns it back on with the stun animation. One
    /// life is removed and immunity runs for immuneTime from lastHitTime.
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
            this.GetComponent<SpriteRenderer>().sprite = sprHit;
        }

        doDamage(1);

        isImmune = true;
    }

    /// <summary>
    /// Applies _damage single points, stopping at death; it sets no immunity and does not swap the
    /// sprite.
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

    public void stopHit()
    {
        hitted = false;
        if (!GetComponent<Animator>().enabled)
        {
            GetComponent<Animator>().enabled = true;
            GetComponent<Animator>().Play("BossDwarfStun");
        }
    }

	/// <summary>
	/// BossLifeManager receives Life before the hit, and the cast truncates _hitPower. Example:
	/// with Life 5 and lifesToFury 4, one hit leaves 4 and switches attackTime to attackTimeFury.
	/// </summary>
	public void doDamage(float _hitPower)
    {
        BossLifeManager.Instance.decreaseLife(Life);
        Life -= (int)_hitPower;

		if(Life <= lifesToFury)
		{
			attackTime = attackTimeFury;
		}

		// Death re-enables the Animator, plays the death animation and calls Boss.bossDead;
		// running coroutines are not stopped here, which is why stunnedEnd checks isDead.
		if(Life <= 0)
		{
            isDead = true;
            GetComponent<Animator>().enabled = true;
            GetComponent<Animator>().Play("BossDwarfDead");
            GetComponent<Boss>().bossDead();
		}	
	}

    public void dropChest()
    {
        // The chest spawns at the dwarf's own position.
        Transform chestObj = Instantiate(chest);
        chestObj.transform.position = this.transform.position;
    }

    void OnTriggerEnter2D(Collider2D _col)
    {
        // With the test flag set, any trigger contact deals 11 damage before the tag checks.
        if (TestConfigLoader.testConf.killBossOneShoot)
        {
            doDamage(11f);
        }

        // Arrows: while shielded, they bounce; while open, only arrows above gemLimit count and
        // are deactivated, and lower ones bounce.
        if (_col.gameObject.tag == "Arrow")
        {
            Arrow arrow = _col.gameObject.GetComponent<Arrow>();
            if (!canBleed)
            {
                setColliderReflect();
                arrow.reflectArrow();
                SoundEffects.Instance.playBossReflect();
            }
            else
            {
                {
                    setColliderGem();
                    if (_col.transform.position.y > gemLimit.transform.position.y)
                    {
                        hitBoss();
                        _col.gameObject.SetActive(false);                       
                    }
                    else
                    {
                        arrow.reflectArrow();
                        SoundEffects.Instance.playBossReflect();
                    }
                }
            }
        }

        // ArrowRain counts whenever the dwarf is open, without the gemLimit test, and is
        // deactivated unless dontRemove is set.
        if (_col.gameObject.tag == "ArrowRain")
        {
            if (!canBleed)
            {
                setColliderReflect();
            }
            else
            {
                {
                    setColliderGem();
                    hitBoss();
                    if (!_col.gameObject.GetComponent<MovementArrowRain>().dontRemove)
                    {
                        _col.gameObject.SetActive(false);
                    }
                }
            }
        }

        // Spells follow the arrow rule but call afterHit in every outcome; SpellBeam is checked
        // only when the tag is not Spell and skips the gemLimit test.
        if (_col.gameObject.tag == "Spell")
        {
            Spell spell = _col.gameObject.GetComponent<Spell>();
            if (!canBleed)
            {
                setColliderReflect();
                spell.afterHit();
                SoundEffects.Instance.playBossReflect();
            }
            else
            {
                {
                    setColliderGem();
                    if (_col.transform.position.y > gemLimit.transform.position.y)
                    {
                        hitBoss();
                        _col.gameObject.SetActive(false);
                        spell.afterHit();
                    }
                    else
                    {
                        spell.afterHit();
                        SoundEffects.Instance.playBossReflect();
                    }
                }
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
                {
                    setColliderGem();
                    hitBoss();
                }
            }
        }

        // Weapons follow the arrow rule; an optional Power component gets deleteAfterAnim whether
        // or not the hit counts.
        if (_col.gameObject.tag == "Weapon")
        {
            if (!canBleed)
            {
                setColliderReflect();
                SoundEffects.Instance.playBossReflect();
                if (_col.GetComponent<Power>())
                {
                    _col.GetComponent<Power>().deleteAfterAnim();
                }
            }
            else
            {
                {
                    setColliderGem();
                    if (_col.transform.position.y > gemLimit.transform.position.y)
                    {
                        hitBoss();
                        _col.gameObject.SetActive(false);
                        if (_col.GetComponent<Power>())
                        {
                            _col.GetComponent<Power>().deleteAfterAnim();
                        }
                    }
                    else
                    {
                        if (_col.GetComponent<Power>())
                        {
                            _col.GetComponent<Power>().deleteAfterAnim();
                        }
                        SoundEffects.Instance.playBossReflect();
                    }
                }
            }
        }

        // Only logs the contact.
        if (_col.gameObject.tag == "TrollLimit")
        {
            Utils.DebugLog("TROLL LIMIT");
        }

    }
}
