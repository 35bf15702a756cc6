/*
 * Drives a walking boss that paces between limit triggers and, every 5.2 seconds, stops to throw a
 * rock at the hero. While walking it uses a large collider that reflects hits. Standing still, it
 * uses a smaller collider and takes damage once setCanBleed opens the window, until walk or
 * throwRock closes it. At zero life it stops, fires the defeat trigger, moves its walk limits away
 * and calls Boss.bossDead.
 */
using UnityEngine;
using System.Collections;

public class BossTroll : MonoBehaviour {

	public static BossTroll bossTroll;

	private Hero hero;

	public Animator anim;

	/// <summary>
	/// Direction flag; CheckDirection keeps the scale sign matching it, with positive x scale
	/// meaning facing left.
	/// </summary>
	private bool FacingRight;

	private bool isWalking;

	public Transform WalkLimits;
	
    public bool hitted;
    public float hitTime = 0.2f;
    public float immuneTime = 0.5f;
    private float lastHitTime;


    public GameObject rock;
	/// <summary>
	/// Found as the "RockPoint" child in Awake; rocks spawn and aim from here.
	/// </summary>
	private Transform rockPos;
	private GameObject Rockobj;

    SpriteRenderer sprFace;
    public Sprite sprHit;
    public Sprite sprRoar;

    /// <summary>
    /// True from setRock until throwRock; it blocks FlipSprite so a limit hit during a throw
    /// doesn't mirror the troll.
    /// </summary>
    private bool settingRock;

    /// <summary>
    /// Walk speed; walk sets it from FacingRight, 1.5 to the right and -1.5 to the left.
    /// </summary>
    private float speed = -1.5f;
	private float ForceRockX;
	private float ForceRockY;
	/// <summary>
	/// Overwritten in Start with BossLifeManager's maximum.
	/// </summary>
	private int Life = 12;

    private bool isImmune;

    [Header("Fury Mode")]
    public int lifesToFury = 4;
    [Space(20)]
	public float attackTime = 5f;
	public float attackTimeFury = 2f;

	private bool isDead;
    /// <summary>
    /// Set only by setCanBleed; walk clears it every walking frame, and throwRock clears it too.
    /// </summary>
    private bool canBleed;

	public GameObject overlayHit;

	public Transform chest;



    void Awake () {

		bossTroll = this;
		anim = gameObject.GetComponent<Animator> ();

		rockPos = transform.Find ("RockPoint");
        

        sprFace = GetComponent<SpriteRenderer>();
    }

	void Start () {

		GameObject objHero = GameObject.FindWithTag ("Hero");
		hero = objHero.GetComponent <Hero> ();

        Life = BossLifeManager.Instance.getMaxLife();
	}

	public void BossEnd()
	{
	}

    public bool isDefeated()
    {
		return isDead;
    }

    
	/// <summary>
	/// Applies one point of damage, ignored unless canBleed is true, the troll is alive and not
	/// immune. Shows overlayHit until stopHit and starts immunity.
	/// </summary>
	public void hitBoss ()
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

        overlayHit.SetActive(true);

        doDamage(1f);

        isImmune = true;
    }

    /// <summary>
    /// Applies _damage points through one doDamage call each, stopping at death, with no immunity
    /// afterwards.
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

        overlayHit.SetActive(true);

        for (int i = 0;i<_damage && !isDead; i++)
        {
            doDamage(1f);
        }
       
    }

    public void setCanBleed()
    {
		canBleed = true;

	}

    public void stopHit()
    {
        hitted = false;
        overlayHit.SetActive(false);



    }

    /// <summary>
    /// A dead troll calls StopWalking every frame; that clears isWalking, so the else branch below
    /// keeps it still with the small collider.
    /// </summary>
    void Update () {

        if (isDead)
        {
            StopWalking();
        }

        // The overlay stays for hitTime and immunity for immuneTime, both counted from the last
        // hit.
        if (hitted && Time.time > lastHitTime + hitTime)
        {

            stopHit();

        }

        if (isImmune && Time.time > lastHitTime + immuneTime)
        {

            isImmune = false;

        }

    

        // The collider follows movement: the large reflect box while walking, the small gem box
        // while standing.
        if (isWalking) {
			walk ();

			setColliderReflect ();

		} else {
			StopWalking ();

			setColliderGem ();
		}

    }

    public void doDamageFlash()
    {
    }

	public void dropChest()
	{
		Transform chestInst = Instantiate(chest);
		chestInst.transform.position = this.transform.position;
	}

	public void ShowResultScreen () {
		LevelManager.Instance.ShowResultScreen();
	}

	public void doDamage (float _hitPower) {

		// decreaseLife receives Life before the subtraction.
		BossLifeManager.Instance.decreaseLife (Life);

		Life -= (int)_hitPower;

		doDamageFlash ();

		// Fury shortens attackTime, which setReady reads as its delay.
		if (Life <= lifesToFury) {
			attackTime = attackTimeFury;
		}


		if (Life <= 0) {

            isDead = true;

            Vector3 scale = transform.localScale;

            // Un-mirrors the sprite so the defeat animation plays with positive x scale.
            if (scale.x < 0)
            {
                scale.x *= -1;
                transform.localScale = scale;
            }

            StopWalking ();
			anim.SetTrigger ("Defeated");

            MusicManager.musicMngr.stopBossMusic();

            // Moving WalkLimits to (0, 9) takes the limit triggers out of the arena.
            WalkLimits.transform.position = new Vector2 (0f, 9f);

            GetComponent<Boss>().bossDead();

        }
	}

	/// <summary>
	/// Small box of about 0.74 by 1.07, set low on the body; the reflect box below is about 1.80 by
	/// 2.69.
	/// </summary>
	public void setColliderGem()
	{
		GetComponent<BoxCollider2D> ().offset = new Vector2(-0.08887148f, -0.836997f);
		GetComponent<BoxCollider2D> ().size = new Vector2(0.7364291f, 1.074179f);
	}

	public void setColliderReflect()
	{

		GetComponent<BoxCollider2D> ().offset = new Vector2(0.3155875f,-0.5238342f);
		GetComponent<BoxCollider2D> ().size = new Vector2(1.796224f,2.69484f);
	}

    void OnTriggerEnter2D (Collider2D _col) 
	{
        if (TestConfigLoader.testConf.killBossOneShoot)
        {
            doDamage(11f);
        }

        if (_col.gameObject.tag == "Arrow") {

            Utils.DebugLog("TROLL HIT");

            Arrow arrow = _col.gameObject.GetComponent<Arrow> ();

			if (!canBleed) {

				setColliderReflect ();
				arrow.reflectArrow ();
                SoundEffects.Instance.playBossReflect();
            }
            else
            {

                setColliderGem();

                hitBoss();
				_col.gameObject.SetActive (false);
			}
			
		}

		if (_col.gameObject.tag == "ArrowRain")
		{
			if (!canBleed)
			{

				setColliderReflect ();

			}
			else
			{
				setColliderGem ();

				hitBoss ();
				if (!_col.gameObject.GetComponent<MovementArrowRain>().dontRemove)
				{
					_col.gameObject.SetActive (false);
				}

			}

		}

		if (_col.gameObject.tag == "Spell")
		{
			Spell spell = _col.gameObject.GetComponent<Spell>();

			if (!canBleed)
			{
				setColliderReflect ();
				spell.afterHit();
				SoundEffects.Instance.playBossReflect ();

			}
			else
			{

				setColliderGem ();

				hitBoss ();
				spell.afterHit();
			}


		}
		else if (_col.gameObject.tag == "SpellBeam")
		{
			if (!canBleed)
			{
				setColliderReflect ();

			}
			else
			{
				setColliderGem ();

				hitBoss ();

			}

		}

        if (_col.gameObject.tag == "Weapon") {
			if (!canBleed) {
				
				setColliderReflect ();
                SoundEffects.Instance.playBossReflect();

            }
            else
            {

                setColliderGem();

                hitBoss ();
			}

		}

        // A limit reverses FacingRight and mirrors the sprite. While a throw is being set up, the
        // mirror is skipped but the direction still changes.
        if (_col.gameObject.tag == "TrollLimit") {
		    Utils.DebugLog("TROLL LIMIT");
			ChangeDirection ();
			FlipSprite ();
		
		}

    }

    public void ChangeDirection()
	{
		FacingRight = !FacingRight;
	}

	/// <summary>
	/// Makes the scale sign match FacingRight: positive x when facing left, negative when facing
	/// right.
	/// </summary>
	public void CheckDirection() {
		
		Vector3 scale = transform.localScale;

		if (scale.x < 0 && FacingRight == false) {
			scale.x *= -1;
			transform.localScale = scale;

		}

		if (scale.x > 0 && FacingRight == true) {
			scale.x *= -1;
			transform.localScale = scale;

		}

	}

	/// <summary>
	/// Runs every frame while walking. It closes the bleed window, sets the animator's isWalking
	/// bool, and sets x velocity to ±1.5 while keeping y, so gravity still acts.
	/// </summary>
	void walk()
	{

        canBleed = false;

		anim.SetBool ("isWalking", true);

		if (FacingRight) {
			speed = 1.5f;
		} else {
			speed = -1.5f;
		}

		Vector2 newPos = new Vector2(speed, this.GetComponent<Rigidbody2D> ().velocity.y);
		this.GetComponent<Rigidbody2D> ().velocity = newPos;

	}

	/// <summary>
	/// Clears isWalking and zeroes only the horizontal velocity.
	/// </summary>
	void StopWalking ()
	{
		isWalking = false;
		Vector2 newPos = new Vector2(0f, this.GetComponent<Rigidbody2D> ().velocity.y);
		this.GetComponent<Rigidbody2D>().velocity = newPos;
	}

	/// <summary>
	/// Random.Range(0, 3) yields 0, 1 or 2, so the troll heads right one time in three and left
	/// otherwise.
	/// </summary>
	public void setWalking() {

		isWalking = true;

		if (Random.Range (0, 3) == 1) {
			FacingRight = (true);
			CheckDirection (); 
			Utils.DebugLog ("setWalking 1"); 
		} else {
			FacingRight = ( false);
            CheckDirection ();
            Utils.DebugLog("setWalking 2"); 
		}




	}

	public void FlipSprite() {

        if (settingRock)
        {
            return;
        }

		Vector3 scale = transform.localScale;
		scale.x *= -1;
		transform.localScale = scale;

	}

    /// <summary>
    /// Repeated by InvokeRepeating from StartFight and skipped after death. It faces the troll
    /// left, stops it and fires the ThrowRock trigger; settingRock stays set until throwRock.
    /// </summary>
    public void setRock()
	{
        if (isDead)
        {
            return;
        }

        settingRock = true;


        FacingRight = false;
		CheckDirection ();
	    
		StopWalking ();

		Vector3 scale = transform.localScale;

		if (scale.x < 0) {
			scale.x *= -1;
			transform.localScale = scale;
		}
         
        anim.SetTrigger("ThrowRock");

        
    }

	/// <summary>
	/// Spawns a new rock at RockPoint, makes it dynamic and pushes it toward the hero with force 50
	/// along the normalized direction. It also closes the bleed window and hides the hit overlay.
	/// </summary>
	public void throwRock()
	{
        if (isDead)
        {
            return;
        }

        overlayHit.SetActive(false);

        canBleed = false;

        Rockobj = Instantiate (rock);
		Rockobj.transform.position = rockPos.transform.position;

        if (isDead)
        {
            return;
        }

        Rockobj.GetComponent<Rigidbody2D> ().isKinematic = false;

		Vector2 dir = (hero.transform.position - rockPos.transform.position).normalized;
		Rockobj.GetComponent<Rigidbody2D> ().AddForce (dir * 50);

        settingRock = false;
        SoundEffects.Instance.PlayTrollRock();
        
    }

	/// <summary>
	/// Sets the height to 1.1 and walks for attackTime seconds before setReady.
	/// </summary>
	public void doPresentation()
	{
        Vector2 newPos = transform.position;
        newPos.y = 1.1f;
        transform.position = newPos;

        isWalking = true;

		StartCoroutine(setReady());
    }

	/// <summary>
	/// Freezes on the roar sprite by disabling the Animator; StartFight re-enables it.
	/// </summary>
	public IEnumerator setReady() {
        yield return new WaitForSeconds (attackTime);

        if (anim.enabled)
        {
            anim.enabled = false;
            sprFace.sprite = sprRoar;
        }

		isWalking = false;

		BossLifeManager.Instance.getReady();


	}

	/// <summary>
	/// Moves the walk limits to (0, -0.09), resumes walking, and schedules setRock 3 s from now and
	/// every 5.2 s after.
	/// </summary>
	public void StartFight() {
        
        if (!anim.enabled)
        {
            anim.enabled = true;
        }
        

        Vector2 newPos = transform.position;
        newPos.y = 1.1f;
        newPos.x = 2.75f;

        Vector2 newWalkPos = WalkLimits.transform.position;
        newWalkPos.y = -0.09f;
        newWalkPos.x = 0f;
        WalkLimits.transform.position = newWalkPos;

        isWalking = true;
        InvokeRepeating ("setRock", 3f, 5.2f);
	}

	public void decresseLife () {
	}
}
