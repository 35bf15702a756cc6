/*
 * Big bat boss fight. After presenting, it drifts in a zigzag and every attackTime seconds picks
 * one of two attacks at random: a dive at the hero, during which it can be wounded, or a fire
 * throw from a pool of projectiles. Outside a dive, weapons hitting it are reflected or ignored. A
 * dive ends when the bat leaves the camera view, after which it reappears and the attack cycle
 * restarts. Life comes from BossLifeManager, and dropping to lifesToFury shortens the pause
 * between attacks; reaching zero triggers the shared Boss death sequence.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossBigBat : MonoBehaviour {

    public static BossBigBat bigBat;

    Hero hero;
    Vector2 direction;
    Vector2 initPos;

    [Space(20)]
    public bool isPreparingGrndAttk;
    public bool isPresenting = false;
    public bool isPreparing = false;
    public bool isFlyingIdle = false;
    bool isImmune;
    /// <summary>
    /// True only from the start of a dive until the bat goes off screen; every damage path checks
    /// it first.
    /// </summary>
    bool canBleed;
    bool isDead;

    public bool hitted = false;
    /// <summary>
    /// Shared timer for both the hit sprite and the immunity window, checked in FixedUpdate.
    /// </summary>
    float lastHitTime;
    public Sprite sprHit;

    [Header("Fly Attack")]
    public float prepareTime = 2f;
    public float flySpeed = 700;

    public GameObject objToThrow;
    public List<GameObject> objList;
    public Transform fireBallPos;
    private GameObject fireBall;

    [Header("Fury Mode")]
    public int lifesToFury = 4;

    [Space(20)]
    public float attackTime = 5;
    public float attackTimeFury = 2;

    float speedX = 1.5f;
    float speedY = 1.5f;

    public bool isFlying = true;
    int Life = 12;
    public float hitTime = 0.2f;
    public float immuneTime = 0.5f;

    //locations
    public Transform locationsPref;
    private Transform locationsObj;

    public Transform chest;

    private Transform myTransform;
    private Vector3 zPos;

    /// <summary>
    /// Size of the projectile pool, so at most 12 fireballs can be active at once.
    /// </summary>
    int totObjs = 12;
    
    void Awake()
    {
        bigBat = this;
    }

    void Start()
    {
        myTransform = GetComponent<Transform>();
        zPos = new Vector3(0, 0, 0);

        initPos = transform.position;

        fillList();

        Life = BossLifeManager.Instance.getMaxLife();

        setColliderReflect();

        GameObject heroGO = GameObject.FindWithTag("Hero");
        hero = heroGO.GetComponent<Hero>();

        // Flipping Y every 0.6 s and X every 0.2 s gives the idle zigzag path.
        InvokeRepeating("changeDirectionY", 0, 0.6f);
        InvokeRepeating("changeDirectionX", 0, 0.2f);
    }

    void FixedUpdate()
    {
        //forzar z
        zPos = myTransform.position;
        // Forces the boss to z = -1 every physics step, whatever moves it.
        zPos.z = -1;
        myTransform.position = zPos;

        if (isDead)
        {
            GetComponent<Rigidbody2D>().velocity = Vector3.zero;
            return;
        }

        // Example: a hit at time 10 shows the hit sprite until 10.2 and blocks further damage
        // until 10.5 with default hitTime and immuneTime.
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

    /// <summary>
    /// Tweens to the presentation point and, two seconds later, setReady stops the bat and hands
    /// over to BossLifeManager.getReady.
    /// </summary>
    public void doPresentation()
    {
        isPresenting = true;
        flyToPos();

        StartCoroutine(setReady());
    }

    public void StartFight()
    {
        isFlyingIdle = true;
        GetComponent<Animator>().Play("BossBigBatIdle");
        isPresenting = false;
        // Started by name, so StopAllCoroutines on death also ends it.
        StartCoroutine("prepareAttack");
        isFlying = true;
    }

    void StopFliying()
    {
        isFlying = false;
        Vector2 vel = new Vector2(0, GetComponent<Rigidbody2D>().velocity.y);
        GetComponent<Rigidbody2D>().velocity = vel;
    }

    /// <summary>
    /// Waits attackTime, then chooses with an even split: a dive, which opens the bat to damage and
    /// uses the smaller gem collider, or the throw animation. endFireAttk restarts this coroutine
    /// once a throw is done.
    /// </summary>
    public IEnumerator prepareAttack()
    {
        yield return new WaitForSeconds(attackTime);
        isPreparing = true;

        if(Random.Range(1,101) <= 50)
        {
            canBleed = true;
            setColliderGem();
            GetComponent<Animator>().Play("BossBigAttk");
            StartCoroutine("flyAttack");
        }
        else
        {
            GetComponent<Animator>().Play("BossBigBatThrowFire");
        }
    }

    /// <summary>
    /// Places the first inactive pooled projectile at fireBallPos and enables it; its own OnEnable
    /// aims it at the hero.
    /// </summary>
    public void throwFire()
    {
        SoundEffects.Instance.PlayBossThrow();
        fireBall = getPooledObj();
        fireBall.transform.position = fireBallPos.transform.position;
        fireBall.SetActive(true);
    }

    public void endFireAttk()
    {
        StartCoroutine("prepareAttack");
    }

    /// <summary>
    /// After prepareTime the idle drift stops and a single force of flySpeed is applied toward
    /// where the hero is at that moment, so the dive does not track later movement.
    /// </summary>
    public IEnumerator flyAttack()
    {
        yield return new WaitForSeconds(prepareTime);
        isFlyingIdle = false;
        GetComponent<Rigidbody2D>().velocity = Vector3.zero;
        direction = (hero.transform.position - transform.position).normalized;
        GetComponent<Rigidbody2D>().AddForce(direction * flySpeed);

        SoundEffects.Instance.PlayTrollRock();
    }

    /// <summary>
    /// Ends a dive: the bat can no longer be wounded, reappears at the after-attack point, tweens
    /// to one of two random return points and starts the next wait.
    /// </summary>
    void OnBecameInvisible()
    {
        canBleed = false;
        transform.position = initPos;
        isFlyingIdle = true;

        transform.position = BigBatLocations.batLoc.getAfterAttkPos();
        flyToPos(BigBatLocations.batLoc.getReturnPos());
        StartCoroutine("prepareAttack");
    }

    public IEnumerator setReady()
    {
        yield return new WaitForSeconds(2);
        GetComponent<Rigidbody2D>().velocity = Vector3.zero;
        isFlying = false;
        GetComponent<Animator>().Play("BossBigAttk");
        BossLifeManager.Instance.getReady();
    }

    /// <summary>
    /// Builds the pool once at start; objects go into the inspector-assigned objList.
    /// </summary>
    void fillList()
    {
        for (int i = 0; i < totObjs; i++)
        {
            GameObject go = Instantiate(objToThrow);
            go.SetActive(false);
            objList.Add(go);
        }
    }

    /// <summary>
    /// Returns the first inactive object in list order, or null if every pooled object is active.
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

    /// <summary>
    /// Collider shape used while the bat can be wounded; setColliderReflect is the shape used
    /// otherwise.
    /// </summary>
    public void setColliderGem()
    {
        GetComponent<BoxCollider2D>().offset = new Vector2(-0.03967667f, -0.2557044f);
        GetComponent<BoxCollider2D>().size = new Vector2(0.8423383f, 0.9725122f);
    }

    public void setColliderReflect()
    {
        GetComponent<BoxCollider2D>().offset = new Vector2(-0.03967619f, -0.1587131f);
        GetComponent<BoxCollider2D>().size = new Vector2(1.353747f, 1.307574f);
    }

    /// <summary>
    /// Ignores hits unless the bat is diving, alive and not immune. Disabling the Animator lets
    /// sprHit stay visible until stopHit turns it back on after hitTime.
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
        doDamage(1f);
        isImmune = true;
    }

    /// <summary>
    /// Applies _damage single points one by one and stops as soon as the boss dies, so the death
    /// sequence runs only once. Example: Life 3 and _damage 5 gives three calls. This path does not
    /// set isImmune.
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
            doDamage(1f);
        }
    }

    public void stopHit()
    {
        hitted = false;

        if (!GetComponent<Animator>().enabled)
        {
            GetComponent<Animator>().enabled = true;
        }
    }

    /// <summary>
    /// Passes Life to BossLifeManager before subtracting, then removes the hit power truncated to
    /// an int. At zero or below it stops all coroutines, re-enables the Animator in case a hit
    /// sprite disabled it, plays the death animation and calls Boss.bossDead.
    /// </summary>
    public void doDamage(float _hitPower)
    {
        BossLifeManager.Instance.decreaseLife(Life);
        Life -= (int)_hitPower;

        if (Life <= lifesToFury)
        {
            attackTime = attackTimeFury;
        }

        if (Life <= 0)
        {
            StopAllCoroutines();
            isDead = true;
            GetComponent<Animator>().enabled = true;
            GetComponent<Animator>().Play("BossBigDead");
            GetComponent<Boss>().bossDead();
        }

    }

    public void dropChest()
    {
        Transform cof = Instantiate(chest);
        cof.transform.position = new Vector2(0, 2);
    }

    /// <summary>
    /// Both overloads tween over three seconds and do nothing if no BigBatLocations exists in the
    /// scene.
    /// </summary>
    public void flyToPos()
    {
        GetComponent<Animator>().Play("BossBigBatIdle");
        if (BigBatLocations.batLoc)
        {
            iTween.MoveTo(gameObject, BigBatLocations.batLoc.getPresentationPos(), 3);
        }
    }

    public void flyToPos(Vector3 _pos)
    {
        GetComponent<Animator>().Play("BossBigBatIdle");
        if (BigBatLocations.batLoc)
        {
            iTween.MoveTo(gameObject, _pos, 3);
        }
    }


    /// <summary>
    /// Sets velocity directly each physics step while idle, so the zigzag overrides other forces
    /// until a dive clears isFlyingIdle.
    /// </summary>
    public void flyIdle()
    {
        if (!isFlyingIdle)
        {
            return;
        }

        Vector2 vel = new Vector2(-speedX, speedY);
        GetComponent<Rigidbody2D>().velocity = vel;
    }

    public void changeDirectionY()
    {
        speedY = speedY * -1;
    }

    public void changeDirectionX()
    {
        speedX = speedX * -1;
    }

    /// <summary>
    /// With the test setting killBossOneShoot, any trigger contact deals 11 damage before the tag
    /// checks run.
    /// </summary>
    void OnTriggerEnter2D(Collider2D _col)
    {
        if (TestConfigLoader.testConf.killBossOneShoot)
        {
            doDamage(11);
        }

        // Outside a dive arrows bounce back via reflectArrow; during a dive they wound the bat and
        // are deactivated.
        if (_col.gameObject.tag == "Arrow")
        {
            Arrow arrowSc = _col.gameObject.GetComponent<Arrow>();
            if (!canBleed)
            {
                setColliderReflect();
                arrowSc.reflectArrow();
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
                // Rain arrows marked dontRemove stay active after wounding the bat.
                if (!_col.gameObject.GetComponent<MovementArrowRain>().dontRemove)
                {
                    _col.gameObject.SetActive(false);
                }
            }
        }

        if (_col.gameObject.tag == "Spell")
        {
            Spell spellSc = _col.gameObject.GetComponent<Spell>();
            if (!canBleed)
            {
                setColliderReflect();
                // A spell is ended with afterHit whether it was reflected or it wounded the bat.
                spellSc.afterHit();
                SoundEffects.Instance.playBossReflect();
            }
            else
            {
                setColliderGem();
                hitBoss();
                spellSc.afterHit();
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

        // Touching the bat hurts the hero at any time, even while it is not diving.
        if (_col.gameObject.tag == "Hero")
        {
            hero.hitHero();
            LifeManager.lifeMngr.decreaseLife();
        }

        if (_col.gameObject.tag == "TrollLimit")
        {
			Utils.DebugLog("TROLL LIMIT");
        }
    }
}
