/*
 * Runs a hovering boss fight. After the presentation and dialog, StartFight starts a loop in which
 * prepareAttack waits six seconds and picks one of three attacks at random. The calls that end an
 * attack (returnAttkEnd, stopRain, shootCone, endStun) restart prepareAttack and clear
 * isAttacking. Hits only hurt while canBleed is true, which hitBossRet sets and endStun clears
 * after stunTime; outside that window hits are reflected. Once the dead body touches Terrain,
 * Update lands it through hitGround, which hands the fight to Saghot 1.5 seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class BossOtylea : MonoBehaviour {

	/// <summary>
	/// Set in Awake; the last instance to wake replaces it.
	/// </summary>
	public static BossOtylea Instance;

	private Hero hero;

	[Header("Attacks")]
	public int retTimes;

	public float timeBetweenAttks;
	[Space(20)]

	public bool isPreparingGrndAttk;
	private float speedX;
    /// <summary>
    /// Vertical hover speed, starting upward at 1.5; checkWalkLimits flips its sign at heights 2
    /// and 4.
    /// </summary>
    private float speedY = 1.5f;
	private Vector2 direction;
	/// <summary>
	/// Spawn position captured in Start; hide moves the boss back here.
	/// </summary>
	private Vector2 initPos;
    public float throwSpeed = -1.5f;
	public float stunTime;
	public bool isPresenting;
    public  bool isPreparing;

    [Header("Movement")]
    public float speed = -1.5f;
	public bool isFlyingIdle;
	private bool isAttacking = false;
    private bool isImmune;
    private bool canBleed;

    [Header("Fury Mode")]
    public int lifesToFury = 4;
    [Space(20)]
	public float attackTime = 5f;
	public float attackTimeFury = 2f;

	private bool isDead;
	public bool hitted;
	public float hitTime = 0.2f;
    public float immuneTime = 0.5f;
    private float lastHitTime;
    public Sprite sprHit;
    public bool isFlying = true;
    private bool isPossessed = true;
    /// <summary>
    /// Overwritten in Start with BossLifeManager's maximum, so the 12 only holds before Start.
    /// </summary>
    private int Life = 12;
    public GameObject objToThrow;
    public List<GameObject> objList;
    /// <summary>
    /// Size of the volley pool built by fillList.
    /// </summary>
    private int totObjs = 12;

    private Vector3 bonePos;
    public Transform chest;
    private GameObject objInst;
    public Transform firePos;
    public Transform firePosCone;

    public GameObject channelingStar;

    public Image otyleaPanelUp;
    public Text otyleaTextUp;

    private bool isFirstHit = true;

    private bool isGrounded;
    /// <summary>
    /// Child transform; Update linecasts from the boss to it against the Terrain layer to set
    /// isGrounded.
    /// </summary>
    private Transform groundDetector;

    void Awake () {
		Instance = this;
	}

	// Use this for initialization
	void Start () {

		initPos = transform.position;

		// The pool is filled here so getPooledObj has objects before the first volley.
		fillList();

        Life = BossLifeManager.Instance.getMaxLife();

        groundDetector = transform.Find("GroundDetectorOtylea");


        GameObject objHero = GameObject.FindWithTag("Hero");
        hero = objHero.GetComponent<Hero>();

        channelingStar.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {

        // isGrounded still holds the previous frame's linecast result, so landing reacts one frame
        // after contact.
        if (isDead && isGrounded)
        {

            // Clearing isPossessed inside hitGround makes this fire once; later grounded frames
            // only pin the body.
            if (isPossessed)
            {
                hitGround();
            }
           

            this.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
            Vector2 newBodyPos = transform.position;
            // Pins the body to a fixed floor height of -0.41 every frame.
            newBodyPos.y = -0.41f;
            transform.position = newBodyPos;
            GetComponent<Animator>().Play("BossOtyleaOnFloor");
        }

        // Shifting 1 by the layer index builds a mask that contains only the Terrain layer.
        isGrounded = Physics2D.Linecast(transform.position, groundDetector.position, 1 << LayerMask.NameToLayer("Terrain"));

        // A dead boss skips hit timers and hovering; death itself re-enables the Animator in
        // doDamage or endStun.
        if (isDead)
        {
            return;
        }

        // hitted lasts hitTime (0.2 s by default) after the last hit; stopHit then restores the
        // Animator that hitBoss disabled.
        if (hitted && Time.time > lastHitTime + hitTime)
        {

           
                stopHit();
           

        }

        // Immunity runs from the same lastHitTime for immuneTime (0.5 s), so it outlasts the hit
        // flash.
        if (isImmune && Time.time > lastHitTime + immuneTime)
        {

            isImmune = false;

        }

        flyIdle();
        
    }

    public void wakeUp()
    {
        GetComponent<Animator>().Play("BossOtyleaWakeUp");
    }

    public void startEndTalk()
    {
    }

    /// <summary>
    /// Lands the dead boss: it stops gravity, plays the landing sound and floor animation, and
    /// schedules callSaghot.
    /// </summary>
    public void hitGround()
    {
        this.GetComponent<Rigidbody2D>().gravityScale = 0f;

        StartCoroutine(callSaghot());

        SoundEffects.Instance.PlayOtyLand();

        isPossessed = false;

        GetComponent<Animator>().Play("BossOtyleaOnFloor");
    }

    public IEnumerator callSaghot()
    {
        // After 1.5 s, marks Saghot as the current boss and asks BossPresentationText to spawn and
        // present it.
        yield return new WaitForSeconds(1.5f);

        WarcherGame.currentBoss = WarcherGame.BOSS_SAGHOT;

        this.GetComponent<Rigidbody2D>().gravityScale = 0f;



        BossPresentationText.bossText.summonSaghot();
    }

	/// <summary>
	/// Opens the vulnerable window: canBleed stays true for stunTime seconds, until endStun closes
	/// it or finishes the death.
	/// </summary>
	public void hitBossRet()
	{
		GetComponent<Animator> ().Play ("BossOtyleaRecive");
        canBleed = true;


        StartCoroutine(endStun());
    }

	/// <summary>
	/// Applies one point of damage from a player hit. It is ignored outside the bleed window, after
	/// death or during immunity. Otherwise the Animator is paused on sprHit until stopHit, and
	/// immunity starts.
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
    /// Unlike hitBoss, this applies _damage points through one doDamage call each and stops as soon
    /// as one kills the boss. It sets no immunity and does not swap the sprite. Example: at Life 3
    /// with _damage 5, three calls run and the loop stops at 0.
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
       
        for (int i = 0;i<_damage && !isDead;i++)
        {
            doDamage(1f);
        }

    }

    public void setCanBleed(bool _value)
    {
        canBleed = _value;
    }

    /// <summary>
    /// Ends the hit flash. Re-enabling the Animator that hitBoss disabled resumes the current
    /// animation. A dead boss is left alone.
    /// </summary>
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
    /// Closes the bleed window after stunTime. If the boss is still alive, it returns to idle
    /// hovering and the attack loop restarts. If it is dead, the death animation is played again
    /// and the boss music stops.
    /// </summary>
    public IEnumerator endStun()
    {

        yield return new WaitForSeconds(stunTime);

        if (!isDead)
        {
            canBleed = false;
            isFirstHit = true;
            isFlyingIdle = true;

            GetComponent<Animator>().Play("BossOtyleaIdle");
            StartCoroutine(prepareAttack());
            isAttacking = false;
        }
        else
        {
           
            isDead = true;

            GetComponent<Animator>().enabled = true;

            GetComponent<Animator>().Play("BossOtyleaDead");
            MusicManager.musicMngr.stopBossMusic();
        }
    }

    public void doDamage(float _hitPower)
	{
        // decreaseLife receives Life before the subtraction. Example: at Life 5 a hit reports 5,
        // then Life becomes 4; with lifesToFury 4 that switches attackTime to attackTimeFury.
        BossLifeManager.Instance.decreaseLife(Life);

		Life -= (int)_hitPower;

		if (Life <= lifesToFury) {
			attackTime = attackTimeFury;
		}

		// Death at zero or below. The Animator is re-enabled because hitBoss may have disabled it
		// for the hit sprite.
		if (Life <= 0) {
			isDead = true;

            GetComponent<Animator>().enabled = true;

            GetComponent<Animator>().Play("BossOtyleaDead");
            MusicManager.musicMngr.stopBossMusic();
        }
	}

    /// <summary>
    /// Gives the boss gravity 0.4 so it drops until Update's ground check lands it.
    /// </summary>
    public void fall()
    {
        this.GetComponent<Rigidbody2D>().gravityScale = 0.4f;
    }

	public void hide()
	{
		this.transform.position = initPos;
		this.GetComponent<Rigidbody2D> ().gravityScale = 0f;
	}

	/// <summary>
	/// Spawns the chest where the boss stands, then deactivates this object, which also halts its
	/// Update and coroutines.
	/// </summary>
	public void dropChest()
	{
		Transform chestInst = Instantiate(chest);
		chestInst.transform.position = this.transform.position;

		this.gameObject.SetActive (false);
	}

    /// <summary>
    /// Flies to the arena; 3 s later setReady stops the body and tells BossLifeManager the boss is
    /// ready.
    /// </summary>
    public void doPresentation()
    {
		isPresenting = true;

        flyToPos();

        StartCoroutine(setReady());
	}

    public IEnumerator setReady()
    {
		yield return new WaitForSeconds (3f);

        if (isDead)
        {
            yield break;
        }

        this.GetComponent<Rigidbody2D>().velocity = Vector3.zero;

		isFlying = false;
        BossLifeManager.Instance.getReady();
    }

	public void flyToPos()
	{
		// The iTween move to (3.7, 3) over 4 s only runs when BigBatLocations.batLoc evaluates
		// true.
		if (BigBatLocations.batLoc) {
			iTween.MoveTo (this.gameObject, new Vector2 (3.7f, 3f), 4f);
		}
	}

	/// <summary>
	/// Called every Update. It sets velocity directly, so speedX and speedY fully decide the hover
	/// path.
	/// </summary>
	public void flyIdle()
	{
		if (!isFlyingIdle)
		{
			return;
		}

		checkWalkLimits ();
		Vector2 newPos = new Vector2(-speedX,speedY);
		this.GetComponent<Rigidbody2D> ().velocity = newPos;
	}

    /// <summary>
    /// Bounces vertically between heights 2 and 4. With speed -1.5, at y &lt;= 2 speedY becomes 1.5
    /// (up) and at y &gt;= 4 it becomes -1.5 (down); in between, the current direction holds.
    /// </summary>
    public void checkWalkLimits()
    {
        if (this.transform.position.y <= 2)
        {
            speedY = -speed;
        }
        else if (this.transform.position.y >= 4)
        {
            speedY = speed;
        }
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
	/// Shows the intro line on the upper panel and blocks player control; StartFight unblocks it.
	/// </summary>
	public void activateDialog()
	{
        GetComponent<Animator>().Play("BossOtyleaTalk");
        LevelManager.Instance.isControlBlocked = true;
        DialogManager.Instance.activatePanel(DialogManager.Instance.PANEL_UP, "So you are the one causing troubles!", 0f, DialogManager.Instance.CHAR_OTYLEA);
        StartCoroutine("StartFight");
    }

    /// <summary>
    /// Only phase 1 is handled. It switches to the after-battle song, shows the Coronya last-talk
    /// canvas and the first localized closing line, and blocks control. Other phases do nothing.
    /// </summary>
    public void endTalk(int _phase)
    {
        switch (_phase)
        {
            case 1:
                MusicManager.musicMngr.playAfterBattleSong();

                SoundEffects.Instance.PlayDialogBeep();

                Coronya.Instance.activateLastTalkCanvas();

                DialogManager.Instance.showNextArrow();
                LevelManager.Instance.isControlBlocked = true;
                DialogManager.Instance.activatePanel(DialogManager.Instance.PANEL_UP, LocalizationIngame.Instance.languageManager.GetTextValue("Ingame.OtyleaLastTalk1"), 0f, DialogManager.Instance.CHAR_OTYLEA);
                break;

        }
        
    }

    public void playWakeUpSound()
    {
        SoundEffects.Instance.PlayOtyWakeUp();
    }

    public void advanceTalk()
    {
    }

    /// <summary>
    /// Hands control back, starts hovering and the attack loop, and hides the dialog panels.
    /// </summary>
    public void StartFight()
    {
        GetComponent<Animator>().Play("BossOtyleaIdle");

        LevelManager.Instance.isControlBlocked = false;
        isFlyingIdle = true;
        isPresenting = false;
        

        StartCoroutine("prepareAttack");

        isFlying = true;

        DialogManager.Instance.hidePanels();
    }

    /// <summary>
    /// Waits a fixed 6 s, then starts one attack unless the boss is dead or an attack is already
    /// running.
    /// </summary>
    public IEnumerator prepareAttack ()
	{
        yield return new WaitForSeconds(6);

        if (isDead)
        {

            yield break;
        }

        if (!isDead && !isAttacking)
        {

            // Random.Range with int bounds excludes the max, so percent is 1 to 100: 1 to 65 gives
            // the return attack (65%), 66 to 80 rain (15%), 81 to 100 the cone (20%).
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

	/// <summary>
	/// Holds the boss in place with hovering off; returnAttkEnd restores hovering and schedules the
	/// next attack.
	/// </summary>
	public void returnAttack()
	{

		GetComponent<Animator> ().Play ("BossOtyleaReturnAttk");

        isFlyingIdle = false;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }

	public void returnAttkEnd()
	{

        if (isDead)
        {
            return;
        }

        isFlyingIdle = true;

        GetComponent<Animator>().Play("BossOtyleaIdle");

        StartCoroutine(prepareAttack());

        isAttacking = false;
    }

	public void playRetAnim()
	{
        if (isDead)
        {
            return;
        }

        GetComponent<Animator> ().Play ("BossOtyleaRetAnim");

	}

	/// <summary>
	/// Lights the channeling star. shootCone then fires BossWitch's three-star fan from firePosCone
	/// 3 s later.
	/// </summary>
	public void prepareConeAttk()
	{
        if (isDead)
        {
            return;
        }

        channelingStar.SetActive(true);

        GetComponent<Animator>().Play("BossOtyleaShootEm");

        StartCoroutine(shootCone());
    }

    public IEnumerator shootCone()
    {
        yield return new WaitForSeconds(3f);

        GetComponent<Animator>().Play("BossOtyleaThrowCone");

        channelingStar.SetActive(false);

        GetComponent<BossWitch>().shootCone(firePosCone.transform.position);

        StartCoroutine("prepareAttack");

        isAttacking = false;
    }

    /// <summary>
    /// The boss stays still while BossWitchRain runs; stopRain resumes hovering and schedules the
    /// next attack.
    /// </summary>
    public void callRain()
    {
        if (isDead)
        {
            return;
        }

        GetComponent<Animator>().Play("BossOtyleaSpellR");
        GetComponent<BossWitchRain>().startRain();

        isFlyingIdle = false;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        SoundEffects.Instance.PlayOtyleaPumpRain();
    }

    public void stopRain()
    {
        if (isDead)
        {
            return;
        }

        GetComponent<Animator>().Play("BossOtyleaIdle");

        StartCoroutine(prepareAttack());

        isFlyingIdle = true;
        isAttacking = false;
    }

    /// <summary>
    /// Throws one pooled object from firePos toward the hero's current position. The direction is
    /// normalized, so the force is 25 whatever the distance.
    /// </summary>
    public void startVolleyBall()
	{
        if (isDead)
        {
            return;
        }

        SoundEffects.Instance.PlayReturnAttk();

        Vector2 dir = (hero.transform.position - firePos.transform.position).normalized;

		objInst = getPooledObj ();
        objInst.transform.position = firePos.transform.position;
        objInst.SetActive(true);

        objInst.GetComponent<Rigidbody2D>().AddForce(dir * 25);
    }

    /// <summary>
    /// Appends totObjs inactive copies to objList, on top of whatever the list already holds.
    /// </summary>
    private void fillList()
    {
        for (int i = 0;i < totObjs; i++)
        {
            GameObject obj = Instantiate(objToThrow);

            

            obj.SetActive(false);
            objList.Add(obj);
        }

    }

    /// <summary>
    /// Returns the first inactive pooled object, or null when every one is active.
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
    /// Each tag branch checks canBleed. Outside the window, arrows and spells bounce with the
    /// reflect sound; inside it, hitBoss runs. The tag tests are separate ifs, so several can match
    /// one collider.
    /// </summary>
    void OnTriggerEnter2D (Collider2D _col)
	{
        // Test setting: 11 damage in a single doDamage call on every trigger entry, whatever the
        // tag.
        if (TestConfigLoader.testConf.killBossOneShoot)
        {
            doDamage(11f);
        }

        if (_col.gameObject.tag == "Arrow") {
            Arrow arrow = _col.gameObject.GetComponent<Arrow> ();

            if (!canBleed)
            {

                setColliderReflect();
                arrow.reflectArrow();
                SoundEffects.Instance.playBossReflect();

            }
            else
            {

                setColliderGem();

                hitBoss();
                // A landed arrow is consumed by deactivating it.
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
                // Rain arrows flagged dontRemove stay active after hitting.
                if (!_col.gameObject.GetComponent<MovementArrowRain>().dontRemove)
                {
                    _col.gameObject.SetActive(false);
                }

            }

        }


        if (_col.gameObject.tag == "Spell")
        {
            Spell spell = _col.gameObject.GetComponent<Spell>();

            if (!canBleed)
            {
                setColliderReflect();
                // Spells get afterHit whether they hurt or are reflected.
                spell.afterHit();
                SoundEffects.Instance.playBossReflect();

            }
            else
            {

                setColliderGem();

                hitBoss();
                spell.afterHit();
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

        if (_col.gameObject.tag == "Weapon") {
			if (!canBleed) {
				
                setColliderReflect();
                SoundEffects.Instance.playBossReflect();

            }
            else
            {
                setColliderGem();

                hitBoss ();
				
			}
		}

        if (_col.gameObject.tag == "TrollLimit")
        {
            // Here TrollLimit is only logged; the boss does not turn.
            Utils.DebugLog("TROLL LIMIT");
            
        }

    }

   
}
