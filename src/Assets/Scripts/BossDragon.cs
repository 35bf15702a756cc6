/*
 * Runs a dragon boss fight as a loop of timed coroutines, driven by physics steps and trigger
 * contacts. Start fills two pools of fire projectiles. During the entrance, FixedUpdate waits for
 * the dragon to land, and StartFight then begins prepareAttack, which either opens a high or low
 * attack (a big flame or a fireball volley) that endAttack closes and loops, or plays a paw
 * animation. When hitGround runs, a grounded hero is stunned until FixedUpdate sees them on the
 * floor again. The canBleed flag decides in OnTriggerEnter2D whether a projectile damages the
 * dragon or is reflected, and doDamage counts life down to fury and death.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossDragon : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts can reach the dragon; a later instance replaces it.
    /// </summary>
    public static BossDragon Instance;

    private Hero hero;
    /// <summary>
    /// True from hitGround catching a grounded hero until FixedUpdate sees hero.isOnFloor and
    /// releases them.
    /// </summary>
    private bool heroStunned = false;

    /// <summary>
    /// Start overwrites this with BossLifeManager's max life, so 12 only holds before Start runs.
    /// </summary>
    private int Life = 12;
	[Header("Fury Mode")]
	public int lifesToFury = 4;

    /// <summary>
    /// totObjsM sizes the fireball pool and totObjs the big-flame pool; both are filled once in
    /// fillList.
    /// </summary>
    private int totObjsM = 12;
    private int totObjs = 12;

    [Header("Attacks")]
    public float endAttkTime;
    /// <summary>
    /// Percent chance, rolled as 1 to 100, that prepareAttack opens an attack instead of the paw
    /// move; 30 means rolls 1 to 30 attack.
    /// </summary>
    public int bigFirePercent;
    public float fireBallTime;
    public int fireBallShots;

    [Space (20)]
    public float attackTime = 5;
    public float attackTimeFury = 2;

    [Space (20)]
    public bool isHeroTrapperd;
    public bool isAttacking;
    public bool isPreparing;
    public bool isWalking;
    public bool isShooting;
    public bool isReturning;
    /// <summary>
    /// Starts true, so FixedUpdate runs the landing entrance from the first physics step.
    /// </summary>
    private bool isPresenting = true;

    /// <summary>
    /// Set by hitBoss; FixedUpdate clears it and hides both overlays hitTime seconds after
    /// lastHitTime.
    /// </summary>
    public bool hitted;
    private float lastHitTime;
    public float hitTime = 0.2f;
    public Sprite sprHitUp;
    public Sprite sprHitDown;
    public GameObject overlapHitUp;
    public GameObject overlapHitDown;
    /// <summary>
    /// While the dragon is open, arrows, spells and weapons count as hits only when their x is less
    /// than this transform's x; the rest are reflected.
    /// </summary>
    public Transform gemLimit;

    public float immuneTime = 0.5f;
    private bool isImmune;

    /// <summary>
    /// True only while an attack is open, from prepareAttack's attack branch or the stun release
    /// until endAttack; while false, contacts are reflected and hitBoss does nothing.
    /// </summary>
    private bool canBleed;
    private bool isDead;

    /// <summary>
    /// Holds the fireball prefab until fillList copies it; throwFire then reuses the field for each
    /// pooled instance it fires, and bigFireAttack does the same with bigFire.
    /// </summary>
    public GameObject fireBall;
    public List<GameObject> objListM;
    int shootsDone;

    public GameObject bigFire;
    public List<GameObject> objList;

    public GameObject platform1;
    public GameObject platform2;
    public GameObject platform3;
    public GameObject cloudEffct1;
    public GameObject cloudEffct2;
    public GameObject cloudEffct3;
    public Transform chestDropPos;
    public Transform chest;
    /// <summary>
    /// Cached by activatePlatform on its first call.
    /// </summary>
    GameObject[] platform;
    int[] platformShoots;

    private bool isGrounded;
    Transform groundDetector;
    public bool attackUp;
    public Transform attackPosUp;
    public Transform attackPosDown;

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Assumes an object tagged Hero exists when Start runs.
        GameObject heroObj = GameObject.FindWithTag("Hero");
        hero = heroObj.GetComponent<Hero>();

        Life = BossLifeManager.Instance.getMaxLife();

        // Instantiates from the bigFire and fireBall prefab fields, so it must run before any
        // attack reassigns them.
        fillList();

        // This child's position is the far end of the ground line cast in FixedUpdate.
        groundDetector = transform.Find("GroundDetectorDragon");
    }

    void FixedUpdate()
    {
        // Casts a line from the dragon to the detector child against the Terrain layer only; 1 <<
        // layer selects that single layer. This runs before the death check, so isGrounded stays
        // current after death.
        isGrounded = Physics2D.Linecast(transform.position, groundDetector.position, 1 << LayerMask.NameToLayer("Terrain"));

        if (isDead)
        {
            return;
        }

        // Example: with hitTime 0.2 and immuneTime 0.5, a hit at 10.0 s removes the overlay after
        // 10.2 s and accepts new hits after 10.5 s.
        if (hitted && (Time.time > lastHitTime + hitTime))
        {
            stopHit();
        }

        if ((isImmune) && (Time.time > lastHitTime + immuneTime))
        {
            isImmune = false;
        }
        

        // The entrance lasts until the ground cast hits. Landing plays the low attack animation,
        // shakes the camera, notifies BossLifeManager and shows the landing clouds, only once
        // because isPresenting is cleared.
        if (isPresenting)
        {
            if (isGrounded)
            {
                GetComponent<Animator>().Play("DragonAttk2");
                isPresenting = false;
                CameraShake.camShk.start2Shake();
                BossLifeManager.Instance.getReady();
                landEffect();
            }
        }

        // Stun release: once the stunned hero is back on the floor, control and platforms return,
        // and the dragon opens a low attack that canBleed makes vulnerable and attackType
        // schedules to end.
        if ((heroStunned)&&(hero.isOnFloor))
        {
            heroStunned = false;
            LevelManager.Instance.isControlBlocked = false;
            activatePlatform(true);
            canBleed = true;
            GetComponent<Animator>().Play("DragonAttk2");
            attackUp = false;
            attackType();
        }
    }

    public void doPresentation()
    {
        isPresenting = true;
    }

    /// <summary>
    /// Waits 4 s, halts the body and tells BossLifeManager the fight can begin.
    /// </summary>
    public IEnumerator setReady()
    {
        yield return new WaitForSeconds(4);
        GetComponent<Rigidbody2D>().velocity = Vector3.zero;
        BossLifeManager.Instance.getReady();
    }

    public void StartFight()
    {
        isPresenting = false;
        // Coroutines here are started by name; StopAllCoroutines in doDamage ends this whole loop.
        StartCoroutine("prepareAttack");
        canBleed = false;
        GetComponent<Animator>().Play("DragonIdle");
    }

    /// <summary>
    /// Waits 1.3 s, then rolls 1 to 100. A roll at or below bigFirePercent opens a high or low
    /// attack with equal odds, each calling attackType. Otherwise the paw animation plays and
    /// nothing here schedules a follow-up, so the loop resumes only through a later hitGround call.
    /// </summary>
    public IEnumerator prepareAttack()
    {
        yield return new WaitForSeconds(1.3f);
        if (Random.Range(1, 101) <= bigFirePercent)
        {
            canBleed = true;
            if (Random.Range(1, 101) <= 50)
            {
                GetComponent<Animator>().Play("DragonAttk1");
                attackUp = true;
                attackType();
            }
            else
            {
                GetComponent<Animator>().Play("DragonAttk2");
                attackUp = false;
                attackType();
            }
        }
        else
        {
            GetComponent<Animator>().Play("DragonPawUp");
        }
    }

    /// <summary>
    /// Ground slam: a grounded hero is stunned, blocked from control and has the platforms switched
    /// off until FixedUpdate releases them. An airborne hero escapes, and the dragon goes straight
    /// back to prepareAttack while staying invulnerable.
    /// </summary>
    public void hitGround()
    {
        CameraShake.camShk.start2Shake();
        landEffect();

        if (hero.isGrounded)
        {
            heroStunned = true;
            LevelManager.Instance.isControlBlocked = true;
            activatePlatform(false);
        }
        else 
        {
            canBleed = false;
            GetComponent<Animator>().Play("DragonIdle");
            StartCoroutine("prepareAttack");
        }
    }

    /// <summary>
    /// The first call caches every active object tagged Platform. The cache matters because
    /// FindGameObjectsWithTag skips inactive objects, so a fresh search after switching them off
    /// would find nothing to switch back on.
    /// </summary>
    public void activatePlatform(bool _isActive)
    {
        if (platform == null)
        {
            platform = GameObject.FindGameObjectsWithTag("Platform");
        }
        foreach (GameObject platformItem in platform)
        {
            if (_isActive)
            {
                platformItem.SetActive(true);
            }
            else
            {
                platformItem.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Even odds between a fireball volley and a big flame, each with its own sound; either way
    /// endAttack closes the attack after endAttkTime.
    /// </summary>
    public void attackType()
    {
        if (Random.Range(1, 101) <= 50)
        {
            multiFireAttak();
            SoundEffects.Instance.PlayDragMultiFire();
        }
        else
        {
            bigFireAttack();
            SoundEffects.Instance.PlayDragBigFire();
        }
        StartCoroutine("endAttack"); 
    }

    /// <summary>
    /// Skipped once the dragon is dead; otherwise it closes the vulnerable window, hides the hit
    /// overlays and loops back into prepareAttack.
    /// </summary>
    public IEnumerator endAttack()
    {
        yield return new WaitForSeconds(endAttkTime);
        if (!isDead)
        {
            canBleed = false;
            GetComponent<Animator>().Play("DragonIdle");
            StartCoroutine("prepareAttack");
            overlapHitUp.SetActive(false);
            overlapHitDown.SetActive(false);
        }
    }

    public void bigFireAttack()
    {
        bigFire = getPooledObj();

        if (attackUp)
        {
            bigFire.transform.position = attackPosUp.transform.position;
        }
        else
        {
            bigFire.transform.position = attackPosDown.transform.position;
        }
        // Keeps the chosen spawn point's x and y but sets z to -5.
        Vector3 temp = bigFire.transform.position;
        temp.z = -5;
        bigFire.transform.position = temp;

        bigFire.SetActive(true);
        bigFire.GetComponent<DragonBigFire>().shoot();
    }

    public void multiFireAttak()
    {
        // Calls throwFire at once and then every fireBallTime seconds until throwFire cancels the
        // repeat.
        InvokeRepeating("throwFire", 0, fireBallTime);
    }

    public void throwFire()
    {
        // Counting before firing means the call that reaches fireBallShots still fires. With 3
        // shots, calls 1 and 2 fire; call 3 resets the counter, cancels the repeat and fires the
        // last ball.
        shootsDone+=1;
        if (shootsDone >= fireBallShots)
        {
            shootsDone = 0;
            CancelInvoke("throwFire");
        }

        fireBall = getPooledObjM();

        if (attackUp)
        {
            fireBall.transform.position = attackPosUp.transform.position;
        }
        else
        {
            fireBall.transform.position = attackPosDown.transform.position;
        }

        fireBall.SetActive(true);
        fireBall.GetComponent<DragonFireBall>().shoot();
    }

    /// <summary>
    /// A copy that is inactive in the hierarchy is what marks it free for getPooledObj and
    /// getPooledObjM.
    /// </summary>
    void fillList()
    {
        for (int i = 0; i < totObjs; i++)
        {
            GameObject obj = Instantiate(bigFire);
            obj.SetActive(false);
            objList.Add(obj);
        }

        for (int i = 0; i < totObjsM; i++)
        {
            GameObject obj = Instantiate(fireBall);
            obj.SetActive(false);
            objListM.Add(obj);
        }
    }

    /// <summary>
    /// Returns the first inactive copy in list order, or null when every copy is active; a copy
    /// becomes free again once something deactivates it.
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

    public GameObject getPooledObjM()
    {
        for (int i = 0; i < objListM.Count; i++)
        {
            if (!objListM[i].activeInHierarchy)
            {
                return objListM[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Shrinks the trigger to the exposed gem area, high or low depending on which attack is open;
    /// setColliderReflect restores the larger shielding box.
    /// </summary>
    public void setColliderGem()
    {
        if (attackUp)
        {
            GetComponent<BoxCollider2D>().offset = new Vector2(-6.968312f, 1.331217f);
            GetComponent<BoxCollider2D>().size = new Vector2(1.173346f, 1.718589f);
        }
        else
        {
            GetComponent<BoxCollider2D>().offset = new Vector2(-7.789864f, -1.232419f);
            GetComponent<BoxCollider2D>().size = new Vector2(1.153549f,1.302865f);
        }
    }

    public void setColliderReflect()
    {
        GetComponent<BoxCollider2D>().offset = new Vector2(-6.611977f, 0.7793865f);
        GetComponent<BoxCollider2D>().size = new Vector2(3.034209f, 2.359545f);
    }

    /// <summary>
    /// Ignored unless the dragon is open, alive and not immune. A counted hit shows the overlay for
    /// the current attack height, removes 1 life and starts the immuneTime window from lastHitTime.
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
        if (attackUp)
        {
            overlapHitUp.SetActive(true);
        }
        else
        {
            overlapHitDown.SetActive(true);
        }
        

        doDamage(1);

        isImmune = true;
    }

    /// <summary>
    /// Deals _damage single points in a row, stopping early if the dragon dies; unlike hitBoss, it
    /// shows no overlay and does not set isImmune.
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
        overlapHitUp.SetActive(false);
        overlapHitDown.SetActive(false); 
    }

	/// <summary>
	/// BossLifeManager receives Life before this hit is subtracted, and the cast truncates
	/// _hitPower, so 1.9 removes 1. With Life 12 and lifesToFury 4, fury applies from the hit that
	/// leaves 4. isDead is checked by hitBoss and hitBossWithSummon, not here.
	/// </summary>
	public void doDamage(float _hitPower)
    {
        BossLifeManager.Instance.decreaseLife(Life);
        Life -= (int)_hitPower;

		if(Life <= lifesToFury)
		{
			attackTime = attackTimeFury;
		}

		// Death stops every coroutine on this component, hides the overlays, re-enables the
		// Animator to play the death animation and hands over to Boss.bossDead.
		if(Life <= 0)
		{
            isDead = true;
            StopAllCoroutines();
            overlapHitUp.SetActive(false);
           overlapHitDown.SetActive(false);
            GetComponent<Animator>().enabled = true;
            GetComponent<Animator>().Play("DragonDead");
            GetComponent<Boss>().bossDead();
		}	
	}

    public void landEffect()
    {
        cloudEffct1.SetActive(true);
        cloudEffct2.SetActive(true);
        cloudEffct3.SetActive(true);
        SoundEffects.Instance.PlayBossLand();
    }

    public void dropChest()
    {
        Transform chestObj = Instantiate(chest);
        chestObj.transform.position = chestDropPos.transform.position;
    }

    void OnTriggerEnter2D(Collider2D _col)
    {
        // With the test flag set, every trigger contact of any tag deals 11 damage before the tag
        // checks.
        if (TestConfigLoader.testConf.killBossOneShoot)
        {
            doDamage(11f);
        }

        // Arrows: while closed, the box takes the reflect shape and the arrow bounces; while open,
        // only arrows left of gemLimit hit and are deactivated, and the rest bounce.
        if(_col.gameObject.tag == "Arrow")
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
                    if (_col.transform.position.x < gemLimit.transform.position.x)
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

        // ArrowRain hits whenever the dragon is open, without the gemLimit test, and is
        // deactivated unless its dontRemove flag is set; while closed, it is neither reflected nor
        // removed here.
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
                    
                    if (_col.gameObject.GetComponent<MovementArrowRain>().dontRemove == false)
                    {
                        _col.gameObject.SetActive(false);
                    }
                
            }
        }

        // Spells follow the arrow rule but call afterHit in every outcome. Because of the else-if,
        // SpellBeam is checked only when the tag is not Spell, and beams skip the gemLimit test.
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
                    if (_col.transform.position.x < gemLimit.transform.position.x)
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

        // Weapons follow the arrow rule; the Power component is optional, and when present,
        // deleteAfterAnim runs whether or not the hit counts.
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
                    if (_col.transform.position.x < gemLimit.transform.position.x)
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
