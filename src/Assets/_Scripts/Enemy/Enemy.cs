/*
 * Tracks one enemy's hit points and reacts to trigger contacts by sending each collider tag to a
 * handler that applies damage, hurts the hero or damages the tower. OnEnable resets the enemy
 * every time the pooled object is switched on. hitEnemy starts a short hit state: it disables the
 * collider, freezes the animator on hitSpr and subtracts damage. Update ends that state after
 * hitTime through stopHit, which calls kill, gives loot and drops a soul if hp has reached zero.
 * After kill, Update deactivates the object once disappearDeadTime has passed, so it can be
 * spawned again.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    /// <summary>
    /// Found by tag in Start; hitHero and getHeroPos read it.
    /// </summary>
    private Hero hero;
    /// <summary>
    /// Current hit points, refilled from hitPoints in OnEnable and lowered by hitEnemy; only
    /// stopHit tests it, so death is decided when the hit state ends, not when damage lands.
    /// </summary>
    private float hp;
    public float hitPoints = 1f;
    public Sprite hitSpr;
    /// <summary>
    /// True from hitEnemy until stopHit, the window in which the collider is off and the hit sprite
    /// shows.
    /// </summary>
    public bool hitted;
    private float lastHitTime;
    /// <summary>
    /// EnemyCreator reads this after spawning the enemy to set the delay before the next spawn.
    /// </summary>
    public float waitTime = 2f;
    private Animator anim;
    public float disappearTime = 30f;
    /// <summary>
    /// Example: killed at t=10.0 with 0.3 here, Update deactivates the object on the first frame
    /// after t=10.3.
    /// </summary>
    public float disappearDeadTime = 0.3f;
    /// <summary>
    /// Example: hit at t=5.0 with 0.1 here, stopHit runs on the first Update after t=5.1.
    /// </summary>
    public float hitTime = 0.1f;
    public bool immune;
    private SpriteRenderer sprFace;
    private float deadTime;
    public bool isDead;
    public bool haveShield;
    public Transform enemyShieldObj;
    public Transform enemyShield;
    /// <summary>
    /// False on the first activation, so the shield is created only when the object is enabled
    /// again; OnEnable then sets it to true.
    /// </summary>
    public bool created;
    private string colliderTag;
    /// <summary>
    /// Limits Weapon damage to one hit per activation; OnEnable clears it.
    /// </summary>
    private bool hitByWeapon;
    /// <summary>
    /// Computed once in Start from the main camera, so later camera movement does not change these
    /// planes.
    /// </summary>
    private Plane[] planes;
    private Renderer myRenderer;

    private void Awake()
    {
        anim = gameObject.GetComponent<Animator>();
        sprFace = GetComponent<SpriteRenderer>();
        myRenderer = GetComponent<Renderer>();
    }

    private void Start()
    {
        // Start runs once per object, so the hero reference and planes carry over when the pooled
        // enemy is enabled again.
        GameObject HeroObj = GameObject.FindWithTag("Hero");
        hero = HeroObj.GetComponent<Hero>();

        planes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
    }

    void OnEnable()
    {
        //Hit Points
        hp = hitPoints;
        isDead = false;
        // kill and hitEnemy switch the collider off, so a reused enemy needs it back on.
        transform.GetComponent<Collider2D>().enabled = true;

        //Shield
        if (haveShield && created) { enemyShield = Instantiate(enemyShieldObj); }
        created = true;

        //Trigger Weapon
        hitByWeapon = false;
    }

    void Update()
    {
        if (!enabled)
        {
            return;
        }

        //If it can have a shield that folows the enemy around
        #region Shield
        if (haveShield && enemyShield != null) { enemyShield.transform.position = transform.position; }
        #endregion

        //If the enemy is being hit then stop the hit and tell that the hit stoped
        #region Hit
        if (hitted && Time.time > lastHitTime + hitTime)
        {
            stopHit();
        }
        #endregion

        //When the enemy dies then disappear
        #region new
        if (isDead && Time.time > deadTime + disappearDeadTime)
        {
            Delete();
            isDead = false;
        }
        #endregion
    }

    void OnTriggerEnter2D(Collider2D _col)
    {
        #region avoidHit
        // In Unity's plane order index 1 is the right side of the view, and a negative distance
        // means the bounds centre is outside it, so enemies still off the right edge ignore all
        // triggers.
        if (planes[1].GetDistanceToPoint(myRenderer.bounds.center) < 0f)
            return;
        if (immune)
            return;
        colliderTag = _col.gameObject.tag;
        if (colliderTag == "IgnoreArr")
            return;
        #endregion
        #region Hits

        // Hit from super magic ball
        if (colliderTag == "SoulCatcherOrb")
        {
            soulCatcherHit(_col);
        }
        // Hit from hero
        else if (colliderTag == "Hero")
        {
            hitHero(_col);
        }
        //Hits from different arrows and arrow effect   
        else if (colliderTag == "Arrow")
        {
            arrowHit(_col);
        }
        else if (colliderTag == "ArrowRain")
        {
            arrowRainHit(_col);
        }
        else if (colliderTag == "ArrowEffect")
        {
            arrowEffectHit(_col);
        }
        //Wizard Hits
        else if (colliderTag == "Spell")
        {
            spellHit(_col);
        }
        else if (colliderTag == "SpellBeam")
        {
            // Beam and soul-strike hits carry no component to read power from, so fixed damage is
            // used: 1 for the beam, 2 for the soul strike.
            checkEnemyHitType(1f);
        }
        //Knight Hits
        else if (colliderTag == "Weapon")
        {            
            weaponHit(_col);          
        }
        else if (colliderTag == "SoulStrikeKnight")
        {
            checkEnemyHitType(2f);
        }
        //Hit used to take life from the tower
        else if (colliderTag == "LeftWall")
        {
            leftWallHit(_col);
        }
        #endregion
    }

    //Functions used by this class and the others

    //It is used when the Knight shield reflects the enemy
    public void shieldReflect()
    {
        // Clearing the velocity first makes the knock-back the same whatever speed the enemy had;
        // the force pushes it along +x.
        GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        GetComponent<Rigidbody2D>().AddForce(new Vector2(5000f, 0));
    }

    void OnDisable()
    {
        // Stops any pending Invoke calls on this component when the object is deactivated.
        CancelInvoke();
    }

    // Hit enemy
    public void hitEnemy(float _arrowPower)
    {
        hitted = true;
        // The collider stays off for the whole hit window, so overlapping projectiles cannot stack
        // damage until stopHit turns it back on.
        transform.GetComponent<Collider2D>().enabled = false;
        lastHitTime = Time.time;
        SoundEffects.Instance.PlayDamage();

        // Disabling the animator keeps it from overwriting the sprite, so hitSpr stays visible
        // until stopHit re-enables it.
        if (anim.enabled)
        {
            anim.enabled = false;
            sprFace.sprite = hitSpr;
        }

        // Example: hitPoints 1 and an arrow of power 1 leave hp at 0, so the enemy dies when the
        // hit window ends.
        hp -= _arrowPower;
    }

    // Kill enemy
    public void kill()
    {
        deadTime = Time.time;
        isDead = true;
        // Turning the collider off keeps the dying enemy from taking further hits or reaching the
        // wall during its death animation.
        transform.GetComponent<Collider2D>().enabled = false;
        playDeadAnim();
    }

    public bool getDeadStatus()
    {
        return isDead;
    }

    public void playDeadAnim()
    {
        // The animator may have been disabled by a hit, so it is turned back on before the Dead
        // trigger is set.
        anim.enabled = true;

        if (anim.isInitialized)
        {
            anim.SetTrigger("Dead");
        }

        // With haveShield set, enemyShield has to hold an object with an EnemyShield component.
        if (haveShield)
        {
            enemyShield.GetComponent<EnemyShield>().dropShield();
        }
    }

    private void stopHit()
    {
        hitted = false;

        if (!anim.enabled)
        {
            anim.enabled = true;
        }

        transform.GetComponent<Collider2D>().enabled = true;

        // Death is checked here, after the collider is back on, and kill then turns it off again.
        if (hp <= 0)
        {
            kill();
            GetComponent<EnemyLoot>().giveLoot();
            SoulDropPool.soulDropPool.dropSoul(transform.position);
        }
    }

    private void Delete()
    {
        gameObject.SetActive(false);
        EnemyCreator.EnemiesDestroyed++;
    }

    public void checkEnemyHitType(float _damage)
    {
        // The first matching specialised component takes the damage and the rest are skipped;
        // plain enemies fall through to hitEnemy.
        if (GetComponent<Digger>())
        {
            GetComponent<Digger>().hitEnemy(_damage);
        }
        else if (GetComponent<Jumper>())
        {
            GetComponent<Jumper>().hitEnemy(_damage);
        }
        else if (GetComponent<BalloonDropEnemy>())
        {
            GetComponent<BalloonDropEnemy>().hitEnemy(_damage);
        }
        else if (GetComponent<MadManEnemy>())
        {
            GetComponent<MadManEnemy>().hitEnemy(_damage);
        }
        else
        {
            hitEnemy(_damage);
        }

        // Counted on every hit routed through here, whether or not the hit is lethal.
        EnemyCreator.EnemiesKilled++;
    }

    public void arrowHit(Collider2D _col)
    {
        Arrow arrow = _col.gameObject.GetComponent<Arrow>();

        // A reflected arrow is removed without hurting the enemy.
        if (arrow.arrowReflected)
        {
            arrow.Delete();
            return;
        }
        
        checkEnemyHitType(arrow.hitPower);
        arrow.afterHit();
    }

    public void arrowRainHit(Collider2D _col)
    {
        // Rain arrows count only while the enemy is on screen; arrows marked dontRemove stay
        // active and can keep hitting.
        if (GetComponent<Renderer>().isVisible)
        {
            checkEnemyHitType(1f);

            if (!_col.gameObject.GetComponent<MovementArrowRain>().dontRemove)
            {
                _col.gameObject.SetActive(false);
            }
        }
    }

    public void hitHero(Collider2D _col)
    {
        // With the knight, a shield block knocks the enemy back, a hero in the air deals 2 damage,
        // and otherwise the hero is hurt; with any other character, contact always hurts the hero.
        if (WarcherGame.characterSelected == WarcherGame.KNIGHT)
        {
            if (hero.isDead || hero.isDead)
                return;

            if (_col.gameObject.GetComponent<Knight>().shieldBlock())
            {
                shieldReflect();
                _col.gameObject.GetComponent<Knight>().shieldHit();

            }
            else if (hero.isOnAir())
            {
                hitEnemy(2);
            }
            else
            {
                hero.hitHero();
                LifeManager.lifeMngr.decreaseLife();
            }
        }
        else
        {
            hero.hitHero();
            LifeManager.lifeMngr.decreaseLife();
        }

    }

    public void arrowEffectHit(Collider2D _col)
    {
        // An explosion does 2 damage, and any other arrow effect does 1.
        if (_col.gameObject.GetComponent<ExplotionScript>())
        {
            checkEnemyHitType(2f);
        }
        else
        {
            checkEnemyHitType(1f);
        }
    }

    public void spellHit(Collider2D _col)
    {
        Spell spell = _col.gameObject.GetComponent<Spell>();
        checkEnemyHitType(spell.hitPower);
        spell.afterHit();
    }

    public void weaponHit(Collider2D _col)
    {
        if (hitByWeapon)
        {
            return;
        }

        // Set before the damage so that later weapon contacts in this activation are ignored.
        hitByWeapon = true;
        //Power
        if (_col.gameObject.GetComponent<Power>())
        {
            Power power = _col.gameObject.GetComponent<Power>();
            // A Power attack object is told to delete itself after its animation, then the fixed 5
            // damage applies.
            power.deleteAfterAnim();
        }
		//End Power
		checkEnemyHitType(5f);
	}

    public void soulCatcherHit(Collider2D _col)
    {
        // The orb deals 1 damage and is used up; the soul-catch, orb-use and achievement counters
        // each advance by one.
        checkEnemyHitType(1f);
        _col.gameObject.SetActive(false);
        SoulCatcherManager.Instance.enemySoulCatched();
        SoulCatcherManager.Instance.useOrb();
        AchievementManager.Instance.addPropertyVal(AchievementManager.ACH_USE_SOUL_ORB, 1);
    }

	//Left Wall Hit
	public void leftWallHit(Collider2D _col)
	{
        // Reaching the wall kills the enemy without loot or a soul and takes 10 from the tower.
        kill();
        ResistManager.Instance.damageTower(10);
        SoundEffects.Instance.PlayTowerDamage();
        CameraShake.camShk.start2Shake();
        // Counted as both killed and escaped, so killed minus escaped in EnemyCreator nets zero
        // for this enemy.
        EnemyCreator.EnemiesKilled++;
        EnemyCreator.EnemiesEscaped++;
        Tower.tower.hit();
    }

    public Vector2 getHeroPos()
    {
        // The hero's Vector3 position converts implicitly, dropping z.
        return hero.transform.position;
    }
}
