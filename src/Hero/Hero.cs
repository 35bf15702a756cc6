/*
 * Acts as the shared front for whichever character is selected: most actions branch on
 * WarcherGame.characterSelected and forward to the Archer.arch, Wizard.wiz or Knight.knight
 * instance. Each frame Update checks ResistManager.res and LifeManager.life for defeat or death,
 * linecasts to the GroundDetector child to set isGrounded and isOnFloor, drives air and landing
 * animations, ends the hit pose, reapplies the outfit texture and expires immunity. Input runs
 * prepareAttack then attack, and the private preparedAtk flag links the two. State flags such as
 * isDead, isDefeated, isImmune, hitted and isReviving are checked by most methods, and
 * LevelManager.Instance.isControlBlocked gates input during get-ready, drink and victory phases.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Hero : MonoBehaviour {

	/// <summary>
	/// Found by the IngameShop tag in Start; stopGettinReady asks its IngameShop component for the
	/// per-character after-ready check.
	/// </summary>
	private GameObject ingameShop;
	/// <summary>
	/// Weapon pose on the same object, switched between idle, air and attack alongside the
	/// animator.
	/// </summary>
	private HeroWeapon hWeap;

	public GameObject soulCatcher;

	public Animator anim;
	public Sprite idle, attackSpr, air, hIdle, hAttack, hAir;

	/// <summary>
	/// Decremented by one on each accepted hit in hitHero; death is decided by LifeManager.life,
	/// not by this count.
	/// </summary>
	public int lives = 3;
	/// <summary>
	/// Added in moveUp right after velocity is zeroed, so every jump starts from rest with the same
	/// force.
	/// </summary>
	public float jumpForce = 550f;

	/// <summary>
	/// True from an accepted hit until stopHit; while set, animations use the h-prefixed variants
	/// and Update leaves the death check to stopHit.
	/// </summary>
	public bool hitted;
	public bool isImmune;

	/// <summary>
	/// Time.time of the last accepted hit; both windows count from it, e.g. with defaults a hit at
	/// 10.0 s ends the hit pose after 10.2 s and immunity after 10.5 s.
	/// </summary>
	private float lastHitTime;
	public float hitTime = 0.2f; 
	public float immuneTime = 0.5f;

	private SpriteRenderer sprFace;
	private Transform groundDetector;
	/// <summary>
	/// Set on every airborne frame; groundAfterAir acts only while it is set, so landing logic runs
	/// after an air phase and not on every grounded frame.
	/// </summary>
	private bool aired;
	/// <summary>
	/// Armed by moveDown; while set, OnCollisionStay2D disables the collider of a touched platform
	/// so the hero falls through it.
	/// </summary>
	public bool goDown;

	/// <summary>
	/// When a jump or drop is disallowed, the gesture returns the hero to idle instead, provided
	/// attacks are allowed.
	/// </summary>
	public bool canAttack = true, canJump = true, canGoDown = true;

	public Transform LvLUpParticles;
	public Transform LvLUpLabel;

	/// <summary>
	/// Set by prepareAttack and required by attack, so an attack fires only after a prepare; attack
	/// consumes it, and moveUp and moveDown clear it.
	/// </summary>
	private bool preparedAtk;

	public bool isPreparing;
	/// <summary>
	/// Starts true; while it is true Update does not clear isImmune, and stopGettinReady clears it.
	/// </summary>
	public bool isGettingReady = true;
	public bool isGrounded;
	public bool isAttacking;
	public bool isDrinking;
	public bool isDead, isDefeated, isVictory;
	public bool isFlawlessHero = true;
	public bool isFullCombo, isDoingSS, isReviving;
	public bool isOnFloor, isFalling;

	private Transform landEffect;

	public GameObject LevelUpEffect;

	public Material skinMaterial;

	/// <summary>
	/// Resources texture name for the current outfit; null means the default look and makes
	/// applyOutfit do nothing.
	/// </summary>
	private string currentOutfit;

	/// <summary>
	/// Sprite pivot used by applyOutfit; setOutfit centers it and setOutfitKina shifts it to (0.65,
	/// 0.47).
	/// </summary>
	private float outfitPivotX = 0.5f, outfitPivotY = 0.5f;

	public float immuneTimeAfterRevive;

	/// <summary>
	/// Components and child transforms are cached here so they exist before any Start; Update
	/// linecasts to GroundDetector on every frame.
	/// </summary>
	void Awake(){
		anim = gameObject.GetComponent<Animator>();
		groundDetector = transform.Find("GroundDetector");
		landEffect = transform.Find("LandEfct1");
		sprFace = GetComponent<SpriteRenderer>();
		hWeap = GetComponent<HeroWeapon>();
	}

	// Use this for initialization
	void Start () {

		// FindWithTag returns null when no object carries the tag.
		ingameShop = GameObject.FindWithTag("IngameShop");

		sprFace.sprite = idle;
		deactivateSoulCatcher();
		stopFullCombo();

		// Input stays blocked from the start until a get-ready phase ends in stopGettinReady.
		LevelManager.Instance.isControlBlocked = true;

		// Only picks the texture name; applyOutfit in Update does the sprite swap.
		setOutfit();

	}

	/// <summary>
	/// Moves the hero to the character's spot at y 14.5 and ends with gravityScale 0, so the hero
	/// stays there until summonHero sets the character's gravity again.
	/// </summary>
	public void hideHero(){
		
		Vector3 tmpPos = transform.position;
		if(WarcherGame.characterSelected == WarcherGame.ARCHER){
			tmpPos = new Vector3(-8f, 14.5f, -2f);
			GetComponent<Rigidbody2D>().gravityScale = 5f;
		}else if(WarcherGame.characterSelected == WarcherGame.WIZARD){
			tmpPos = new Vector3(-6f, 14.5f, -2f);
			GetComponent<Rigidbody2D>().gravityScale = 2.5f;
		}else if(WarcherGame.characterSelected == WarcherGame.KNIGHT){
			tmpPos = new Vector3(-4f, 14.5f, -2f);
			GetComponent<Rigidbody2D>().gravityScale = 3.3f;
		}
		transform.position = tmpPos;
		GetComponent<Rigidbody2D>().gravityScale = 0f;
		// An active mercenary is dismissed whenever the hero is hidden.
		if(WarcherGame.currentMercenary != 0){
			MercenaryManager.Instance.dismissMercenary();
		}
	}

	/// <summary>
	/// Places the hero at the character's spot at y 2.2 with its gravity scale: archer 5, wizard
	/// 2.5, knight 3.3.
	/// </summary>
	public void summonHero(){
		Vector3 tmpPos = transform.position;
		if(WarcherGame.characterSelected == WarcherGame.ARCHER){
			tmpPos = new Vector3(-5.2f, 2.2f, -2f);
			GetComponent<Rigidbody2D>().gravityScale = 5f;
		}else if(WarcherGame.characterSelected == WarcherGame.WIZARD){
			tmpPos = new Vector3(-5f, 2.2f, -2f);
			GetComponent<Rigidbody2D>().gravityScale = 2.5f;
		}else if(WarcherGame.characterSelected == WarcherGame.KNIGHT){
			tmpPos = new Vector3(-5f, 2.2f, -2f);
			GetComponent<Rigidbody2D>().gravityScale = 3.3f;
		}
		transform.position = tmpPos;
	}

	/// <summary>
	/// Plays GetReady with immunity on; Update holds the immunity until stopGettinReady clears
	/// isGettingReady and isImmune.
	/// </summary>
	public void heroGettingReady(){
		if(WarcherGame.characterSelected == WarcherGame.KNIGHT){
			setOutfit();
		}
		isGettingReady = true;
		anim.Play("GetReady");
		isImmune = true;
	}

	/// <summary>
	/// Same held immunity as heroGettingReady, but the knight switches to the alternate outfit and
	/// the archer capes go behind.
	/// </summary>
	public void heroCoronyaMagic(){
		isImmune = true;
		if(WarcherGame.characterSelected == WarcherGame.KNIGHT){
			setOutfitKina();
		}
		if(WarcherGame.characterSelected == WarcherGame.ARCHER){
			ArcherCapes.archerCapes.sendToBack();
		}
		isGettingReady = true;
		anim.Play("CoronyaMagic");
	}

	/// <summary>
	/// Ends a get-ready phase along one of two paths. If Coronya is granting a full combo, it
	/// unblocks control, starts the boss fight, music and boss time, and clears the Coronya flag so
	/// this path runs once. Otherwise it runs the character's shop check and control-type check,
	/// then on level 1 unblocks input and checks the tutorial, and on other levels opens the
	/// mercenary popup after 0.5 s.
	/// </summary>
	public void stopGettinReady(){

		if(Coronya.Instance.isGivingFullCombo){
			isImmune = false;

			isGettingReady = false;
			isDrinking = false;

			setIdle();

			LevelManager.Instance.isControlBlocked = false;

			Coronya.Instance.isGivingFullCombo = false;
			BossLifeManager.Instance.checkBossLevel();
			ComboManager.Instance.isBossFight = true;

			MusicManager.musicMngr.playBossMusic();

			LevelManager.Instance.setBossTime(true);
		}else{
			isImmune = false;
			//If shop, get the ready option from shop

			if(WarcherGame.characterSelected == WarcherGame.ARCHER){
				ingameShop.GetComponent<IngameShop>().checkArcherShopAfterReady();
			}else if(WarcherGame.characterSelected == WarcherGame.WIZARD){
				ingameShop.GetComponent<IngameShop>().checkMageShopAfterReady();
			}else if(WarcherGame.characterSelected == WarcherGame.KNIGHT){
				ingameShop.GetComponent<IngameShop>().checkKnightShopAfterReady();
			}

			isGettingReady = false;
			setIdle();
			SettingsWarcher.Instance.checkControlsType();

			if(WarcherGame.currentLevel == WarcherGame.LEVEL_1){
				LevelManager.Instance.isControlBlocked = false;
				Tutorial.tut.checkTuto();
			}else{
				// isControlBlocked is not cleared on this path.
				StartCoroutine(callMercenaryPopup());
			}
		}
	}

	public IEnumerator callMercenaryPopup(){
		yield return new WaitForSeconds(0.5f);
		MercenaryManager.Instance.showPopup();
	}

	public void activateSoulCatcher(){
			soulCatcher.SetActive(true);
			soulCatcher.GetComponent<SoulCatcher>().activate();
			SoulCatcherManager.Instance.restartOrbs();
	}

	public void deactivateSoulCatcher(){
		soulCatcher.SetActive(false);
		soulCatcher.GetComponent<SoulCatcher>().deactivate();
	}

	/// <summary>
	/// Ignored while controls are blocked or the soul strike tutorial runs; the knight also
	/// switches to its strike outfit before forwarding.
	/// </summary>
	public void activateSoulStrike(){

		if(LevelManager.Instance.isControlBlocked){
			return;
		}

		//Do not activate if InitialTuto = SSTuto
		if(Tutorial.tut.isSSTutoActive){
			return;
		}

		if(WarcherGame.characterSelected == WarcherGame.ARCHER){
			Archer.arch.activateSoulStrike();
		}else if(WarcherGame.characterSelected == WarcherGame.WIZARD){
			Wizard.wiz.activateSoulStrike();
		}else if(WarcherGame.characterSelected == WarcherGame.KNIGHT){
			setOutfitKina();
			Knight.knight.activateSoulStrike();
		}

		AchievementManager.Instance.addPropertyVal(AchievementManager.ACH_USE_SS , 1);

		// The level-3 achievement counts only when the selected character's own soul strike level
		// is 3.
		if((WarcherGame.characterSelected == WarcherGame.ARCHER && WarcherGame.ARCHER_SS_LEVEL == 3)
			|| (WarcherGame.characterSelected == WarcherGame.WIZARD && WarcherGame.WIZARD_SS_LEVEL == 3)
			|| (WarcherGame.characterSelected == WarcherGame.KNIGHT && WarcherGame.KNIGHT_SS_LEVEL == 3)){
			AchievementManager.Instance.addPropertyVal(AchievementManager.ACH_USE_SS3 , 1);
		}
	
	}

	/// <summary>
	/// The knight returns to its normal outfit through setOutfit, and the soul strike bar is reset
	/// for every character.
	/// </summary>
	public void deactivateSoulStrike(){
		if(WarcherGame.characterSelected == WarcherGame.ARCHER){
			Archer.arch.deactivateSoulStrike();
		}else if(WarcherGame.characterSelected == WarcherGame.WIZARD){
			Wizard.wiz.deactivateSoulStrike();
		}else if(WarcherGame.characterSelected == WarcherGame.KNIGHT){
			setOutfit();
			Knight.knight.deactivateSoulStrike();
		}

		SoulStrikeBar.instance.resetBar();
	}

	/// <summary>
	/// Per-frame order: defeat and death checks, ground test, air or landing animation, hit
	/// recovery, outfit, then immunity expiry; the isReviving return skips only the immunity step.
	/// </summary>
	void Update () {
		
		//Hero tank level


		if(ResistManager.res <= 0){
			HeroDefeated();
		}

		// While reviving, zero life does not kill; while hitted, the death check waits for
		// stopHit, which makes it itself.
		if(!isReviving){
			//Hero life level
			if(LifeManager.life <= 0 && !hitted){
				hasDied();
			}
		}

		// Line from the hero's pivot to the GroundDetector child, masked to the Terrain layer
		// only.
		isGrounded =  Physics2D.Linecast(
			transform.position,
			groundDetector.position,
			1 << LayerMask.NameToLayer("Terrain")
		);
		// Also requires not rising and the hit collider tagged Ground; the && short-circuit keeps
		// the second linecast from running when not grounded, so its collider is never read when
		// nothing was hit.
		isOnFloor = isGrounded && GetComponent<Rigidbody2D>().velocity.y <= 0 && Physics2D.Linecast(transform.position, groundDetector.position, 1 << LayerMask.NameToLayer("Terrain")).collider.gameObject.tag == "Ground";

		// onAir replays the air animation on every airborne frame, while groundAfterAir acts only
		// after an air phase.
		if( !isGrounded  ){
			onAir();
		}else{
			groundAfterAir();
		}


		if(hitted && Time.time > lastHitTime + hitTime ){
			stopHit();
		}


		// Runs every frame so sprites set by the animator get the outfit texture again.
		applyOutfit();

		//If is reviving, then immune until game starts again, so we do nothing.
		if(isReviving){
			return;
		}

		// The blink started by stopHit is stopped here when immunity ends, unless a get-ready
		// phase holds it.
		if (isImmune && Time.time > lastHitTime + immuneTime ) {

			if(isGettingReady){
				return;
			}

			isImmune = false;
			activateImmuneBlink (false);
		}
	}

	/// <summary>
	/// Unlike heroGettingReady, immunity is not turned on here.
	/// </summary>
	public void heroBossGetReadyAnim(){
		if(WarcherGame.characterSelected == WarcherGame.KNIGHT){
			setOutfit();
		}
		isGettingReady = true;
		anim.Play("GetReady");
		if(WarcherGame.characterSelected == WarcherGame.ARCHER){
			ArcherCapes.archerCapes.sendToFront();
		}
	}

	/// <summary>
	/// Blocks input, sets isGettingReady so Update keeps any immunity, and marks the boss fight in
	/// ComboManager before playing GetReady.
	/// </summary>
	public void heroDrink(){

		isDrinking = true;

		isGettingReady = true;
		ComboManager.Instance.isBossFight = true;

		LevelManager.Instance.isControlBlocked = true;

		anim.Play("GetReady");
	}

	public void stopDrink(){
		isDrinking = false;
		setIdle();
		LevelManager.Instance.isControlBlocked = false;
	}

	/// <summary>
	/// Victory also stops attacks, since attack and prepareAttack check isVictory.
	/// </summary>
	public void BossDefeated(){
		anim.Play("Victory");
		isVictory = true;

		LevelManager.Instance.isControlBlocked = true;
	}

	void OnDestroy(){	
	}


	/// <summary>
	/// Drop-through handler: while goDown is set and the hero is grounded, the touched collider is
	/// disabled and goDown cleared, so one call drops through one platform; Ground-tagged floor and
	/// ArrowHit objects are skipped.
	/// </summary>
	private void OnCollisionStay2D(Collision2D _col){

		if(isDead || isDefeated){
			return;
		}

		if(!goDown){
			return;
		}

		if(_col.gameObject.tag == "ArrowHit"){
			return;
		}

		if(_col.gameObject.tag == "Ground"){
			return;
		}

		if(!isGrounded){
			return;
		}

		_col.collider.enabled = false;
		goDown = false;
	}

	/// <summary>
	/// Requires every gate plus a preceding prepareAttack; preparing ends, attacking begins, and
	/// preparedAtk is consumed at the end, so a second call does nothing.
	/// </summary>
	public void attack() {

		if(!canAttack){
			return;
		}

		if(isDead || isDefeated){
			return;
		}

		if(isVictory){
			return;
		}

		if(LevelManager.Instance.isControlBlocked){
			return;
		}

		if(!preparedAtk){
			return;
		}

		isPreparing = false;
		isAttacking = true;

		//Tutorial tuto
		Tutorial.tut.click();

		if(WarcherGame.characterSelected == WarcherGame.ARCHER){
			Archer.arch.attack();
		}else if(WarcherGame.characterSelected == WarcherGame.WIZARD){
			Wizard.wiz.attack();
		}else if(WarcherGame.characterSelected == WarcherGame.KNIGHT){
			Knight.knight.attack();
		}

		preparedAtk = false;
	}

	/// <summary>
	/// Same gates as attack except preparedAtk; groundAfterAir also reruns it on landing while an
	/// attack is still prepared.
	/// </summary>
	public void prepareAttack() {

		if(!canAttack){
			return;
		}

		if(isDead || isDefeated){
			return;
		}

		if(isVictory){
			return;
		}

		if(LevelManager.Instance.isControlBlocked){
			return;
		}

		isPreparing = true;

		if(WarcherGame.characterSelected == WarcherGame.ARCHER){
			Archer.arch.prepareAttack();
		}
		if(WarcherGame.characterSelected == WarcherGame.WIZARD){
			Wizard.wiz.prepareAttack();
		}
		if(WarcherGame.characterSelected == WarcherGame.KNIGHT){
			Knight.knight.prepareAttack();
		}

		preparedAtk = true;
	}

	/// <summary>
	/// Chooses the air-attack or plain air pose, with hit variants while hitted; the knight calls
	/// spikes on each airborne frame and allowSpikes runs on landing.
	/// </summary>
	public void onAir(){

		if(isDead || isDefeated){
			return;
		}

		if(isPreparing || isAttacking){
			hWeap.setAtk();
			if(hitted){
				anim.Play("hAirAttk");
			}else{
				anim.Play("airAttk");
			}
		}else if(!isPreparing && !isAttacking){
			hWeap.setAir();
			if(hitted){
				anim.Play("hAir");
			}else{
				anim.Play("air");
			}
		}


		aired = true;
		if(WarcherGame.characterSelected == WarcherGame.KNIGHT){
			Knight.knight.callSpikes();
		}
	}

	public bool isOnAir(){
		return aired;
	}

	public void playAnim(string _name){
		anim.Play(_name);
	}

	/// <summary>
	/// Landing logic. While hitted it plays the hit pose and keeps aired set, so landing is handled
	/// again after the hit ends. A still-prepared attack resumes the prepare pose and also keeps
	/// aired set, so prepareAttack repeats on each grounded frame until preparedAtk or aired is
	/// cleared. Otherwise it goes idle, except that an attacking non-knight keeps its attack
	/// animation.
	/// </summary>
	void groundAfterAir(){
		if(!aired){
			return;
		}

		if(hitted){
			if(isPreparing){
				anim.Play("hAttack");
			}else{
				anim.Play("hIdle");
			}
			return;
		}

		if(WarcherGame.characterSelected == WarcherGame.KNIGHT){
			Knight.knight.allowSpikes();
		}

		if(preparedAtk){
			prepareAttack();
			return;
		}
	
		if(WarcherGame.characterSelected == WarcherGame.KNIGHT){
			setIdle();
		}else if(!isAttacking){
			setIdle();
		}
		aired = false;
	}

	/// <summary>
	/// Ignored while dead, defeated, immune, doing a soul strike, reviving or while Coronya
	/// presents the boss; an accepted hit costs life in LifeManager and timestamps lastHitTime.
	/// </summary>
	public void hitHero(){

		if(isDead || isDefeated){
			return;
		}

		if(isImmune){
			return;
		}

		if(isDoingSS){
			return;
		}

		if(isReviving){
			return;
		}

		if(Coronya.Instance.isPresentingBoss){
			return;
		}

		lives--;
		isFlawlessHero = false;

		SoundEffects.Instance.PlayHeroDamage();

		hitted = true;
		LifeManager.lifeMngr.decreaseLife ();

		lastHitTime = Time.time;


		if(isPreparing){
			anim.Play("hAttack");
		}else{
			anim.Play("hIdle");
		}

		// Immunity starts now, but the blink only starts 0.1 s after stopHit.
		isImmune = true;
	}

	/// <summary>
	/// InvokeRepeating calls spriteBkink by name every 0.09 s, so the method must keep that name;
	/// turning the blink off re-enables the renderer so the hero is not left hidden.
	/// </summary>
	public void activateImmuneBlink (bool _active) {

		if(_active){
			InvokeRepeating ("spriteBkink", 0f ,0.09f);
		} else {
			GetComponent<SpriteRenderer>().enabled = true;
			CancelInvoke ("spriteBkink");
		}

	}

	public void spriteBkink() {
		GetComponent<SpriteRenderer>().enabled = !GetComponent<SpriteRenderer>().enabled;
	}

	/// <summary>
	/// With defaults a hit at t shows the hit pose until about t+0.2, blinks from about t+0.3, and
	/// stops blinking at t+0.5 when Update ends immunity.
	/// </summary>
	public void stopHit(){
		hitted = false;


		if(isPreparing){
			setAtkPos();
		}else{
			setIdle();
		}

		// Covers the death check that Update skips while hitted.
		if(LifeManager.life <= 0){
			hasDied();
		}

		// Started by name, so blinkDelay must keep its name.
		StartCoroutine("blinkDelay");
	}

	public IEnumerator blinkDelay () {
		yield return new WaitForSeconds(0.1f);
		activateImmuneBlink (true);
	}

	/// <summary>
	/// Multiplies before dividing, e.g. life 30 of LIFE_MAX 120 gives 25.
	/// </summary>
	public float getPercentLife(){
		return(LifeManager.life * 100 / LifeManager.LIFE_MAX); 
	}

	/// <summary>
	/// Update calls this on every frame while life is zero or below; the guard makes the
	/// character's death routine run once.
	/// </summary>
	private void hasDied(){

		if(isDead || isDefeated){
			return;
		}

		if(WarcherGame.characterSelected == WarcherGame.ARCHER){
			Archer.arch.hasDied();
		}else if(WarcherGame.characterSelected == WarcherGame.WIZARD){
			Wizard.wiz.hasDied();
		}else if(WarcherGame.characterSelected == WarcherGame.KNIGHT){
			Knight.knight.hasDied();
		}

		isDead = true;
	}

	public void HeroDefeated(){

		if(isDead || isDefeated){
			return;
		}

		if(WarcherGame.characterSelected == WarcherGame.ARCHER){
			Archer.arch.ArcherDefeated();
		}else if(WarcherGame.characterSelected == WarcherGame.WIZARD){
			Wizard.wiz.WizardDefeated();
		}else if(WarcherGame.characterSelected == WarcherGame.KNIGHT){
			Knight.knight.KnightDefeated();
		}

		isDefeated = true;
	}
	
	/// <summary>
	/// Jumps only when grounded and velocity is exactly zero. canJump is checked before
	/// isControlBlocked, so a disallowed jump can reset to idle even while controls are blocked.
	/// </summary>
	public void moveUp () {

		if(isDead || isDefeated){
			return;
		}
		if(!isGrounded){
			return;
		}
		if(GetComponent<Rigidbody2D>().velocity.magnitude != 0){
			return;
		}

		if(!canJump){
			if(canAttack){
				setIdle();
			}
			return;
		}

		if(LevelManager.Instance.isControlBlocked){
			return;
		}

		Tutorial.tut.swipeDown();

		// Stops the archer's shooting or the wizard's beam, and drops any prepared attack, before
		// the jump.
		if(WarcherGame.characterSelected == WarcherGame.ARCHER){
			Shooter.shtr.shooting = false;
		}else if(WarcherGame.characterSelected == WarcherGame.WIZARD 
			&& WarcherGame.currentSpellId == WarcherGame.SPELL_BEAM){
			SpellKillerBeam.killerBeam.setCanFire(false);
		}

		preparedAtk = false;
		GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
		GetComponent<Rigidbody2D>().AddForce(new Vector2(0, jumpForce));
		SoundEffects.Instance.PlayJump();
	}
	/// <summary>
	/// Refused on Ground-tagged floor via isOnFloor, so only platforms can be dropped through; it
	/// only arms goDown, and OnCollisionStay2D does the drop.
	/// </summary>
	public void moveDown () {
		if(isDead || isDefeated){
			return;
		}
		if(!isGrounded){
			return;
		}
		if(isOnFloor){
			return;
		}

		if(LevelManager.Instance.isControlBlocked){
			return;
		}

		if(!canGoDown){
			if(canAttack){
				setIdle();
			}

			return;
		}

		Tutorial.tut.closeTuto();

		if(WarcherGame.characterSelected == WarcherGame.ARCHER){
			Shooter.shtr.shooting = false;
		}else if(WarcherGame.characterSelected == WarcherGame.WIZARD 
			&& WarcherGame.currentSpellId == WarcherGame.SPELL_BEAM){
			SpellKillerBeam.killerBeam.setCanFire(false);
		}

		preparedAtk = false;

		goDown = true;
		SoundEffects.Instance.PlayDown();
	}

	/// <summary>
	/// Weapon, aired and attack flags are always reset; the animation is the hit pose while hitted,
	/// none during a soul strike or when dead, and otherwise the character's idle.
	/// </summary>
	public void setIdle(){

		hWeap.setIdle();

		aired = false;
		if(WarcherGame.characterSelected == WarcherGame.ARCHER){
			ArrowsPos.arPos.hideArrow();
		}

		isPreparing = false;
		isAttacking = false;

		if(hitted){
			anim.Play("hIdle");
			return;
		}
		if(isDoingSS){
			return;
		}
		if(isDead){
			return;
		}
		if(WarcherGame.characterSelected == WarcherGame.ARCHER){
			anim.Play("archerIdle1");
		}else if(WarcherGame.characterSelected == WarcherGame.WIZARD){
			anim.Play("wizardIdle1");
		}else if(WarcherGame.characterSelected == WarcherGame.KNIGHT){
			anim.Play("knightIdle1");
		}
	}

	public void setAtkPos(){

		hWeap.setAtk();

		if(hitted){
			anim.Play("hAttack");
			return;
		}

		anim.Play("attackSpr");
	}

	public void LvLUp(){
		LevelUpEffect.GetComponent<Animator>().Play("LevelUpEffect");

		PopupMessage.popupMsg.showPopup(1);
	}

	public void setDead(bool _isD){
		isDead = _isD;
	}

	public void playLandEffect(){
		landEffect.GetComponent<Animator>().Play("LandEffect");
	}

	public void fullCombo(){
		isFullCombo = true;
		if(WarcherGame.characterSelected == WarcherGame.ARCHER){
			Archer.arch.fullCombo();
		}else if(WarcherGame.characterSelected == WarcherGame.WIZARD){
			Wizard.wiz.fullCombo();
		}else if(WarcherGame.characterSelected == WarcherGame.KNIGHT){
			Knight.knight.fullCombo();
		}
	}

	/// <summary>
	/// The wizard's stop is skipped while getting ready; Start calls this while isGettingReady is
	/// still true, so at startup only the archer and knight receive it.
	/// </summary>
	public void stopFullCombo(){
		isFullCombo = false;
		if(WarcherGame.characterSelected == WarcherGame.ARCHER){
			Archer.arch.stopFullCombo();
		}else if(WarcherGame.characterSelected == WarcherGame.WIZARD){
			if(!isGettingReady){
				Wizard.wiz.stopFullCombo();
			}
		}else if(WarcherGame.characterSelected == WarcherGame.KNIGHT){
			Knight.knight.stopFullCombo();
		}
	}

	public void setCanShoot(bool _canAttack){
		canAttack = _canAttack;
	}

	public void setCanJump(bool _canJump){
		canJump = _canJump;
	}

	public void setCanGoDown(bool _canGoDown){
		canGoDown = _canGoDown;
	}

	/// <summary>
	/// prepareAttack runs right before attack so attack's preparedAtk gate passes, then the current
	/// soul strike is activated.
	/// </summary>
	public void callSoulStrike(){
		if(!canAttack){
			return;
		}
		if(isDead){
			return;
		}
		if(isDefeated){
			return;
		}
		prepareAttack();
		attack();
		SoulStrike.soulStrk.ActivateCurrentSoulStrk();
	}

	/// <summary>
	/// With zero active orbs the catcher is left as it is.
	/// </summary>
	public void setSoulCatcherOrbs(){
		if(SoulCatcherManager.Instance.getActiveOrbs() > 0){
			soulCatcher.SetActive(true);
			soulCatcher.GetComponent<SoulCatcher>().setToActiveOrbs(SoulCatcherManager.Instance.getActiveOrbs());
			Utils.DebugLog("Soulcatcher Level Trans Active Orbes: " + SoulCatcherManager.Instance.getActiveOrbs());
		}
	}

	/// <summary>
	/// Alternate knight textures with a shifted pivot; for other characters only the pivot changes
	/// and currentOutfit is kept.
	/// </summary>
	public void setOutfitKina(){
		outfitPivotX = 0.65f;
		outfitPivotY = 0.47f;
		if(WarcherGame.characterSelected == WarcherGame.KNIGHT){
			if(WarcherGame.currentOutfitKnight == WarcherGame.OUTFIT_DEF){
				currentOutfit = null;
			}else if(WarcherGame.currentOutfitKnight == WarcherGame.OUTFIT_A) {
				currentOutfit = "knight1ss1a";
			}else if(WarcherGame.currentOutfitKnight == WarcherGame.OUTFIT_B) {
				currentOutfit = "knight1ss1b";
			}else if(WarcherGame.currentOutfitKnight == WarcherGame.OUTFIT_C) {
				currentOutfit = "knight1ss1c";
			}else if(WarcherGame.currentOutfitKnight == WarcherGame.OUTFIT_D) {
				currentOutfit = "knight1ss1d";
			}else if(WarcherGame.currentOutfitKnight == WarcherGame.OUTFIT_E) {
				currentOutfit = "knight1ss1e";
			}else if(WarcherGame.currentOutfitKnight == WarcherGame.OUTFIT_F) {
				currentOutfit = "knight1ss1f";
			}
		}
	}

	/// <summary>
	/// An outfit id matching no case leaves currentOutfit unchanged.
	/// </summary>
	public void setOutfit(){
		outfitPivotX = 0.5f;
		outfitPivotY = 0.5f;
		if(WarcherGame.characterSelected == WarcherGame.ARCHER){
			if(WarcherGame.currentOutfitArcher == WarcherGame.OUTFIT_DEF){
				currentOutfit = null;
			}else if(WarcherGame.currentOutfitArcher == WarcherGame.OUTFIT_A) {
				currentOutfit = "archerSpr1a";
			}else if(WarcherGame.currentOutfitArcher == WarcherGame.OUTFIT_B) {
				currentOutfit = "archerSpr1b";
			}else if(WarcherGame.currentOutfitArcher == WarcherGame.OUTFIT_C) {
				currentOutfit = "archerSpr1c";
			}else if(WarcherGame.currentOutfitArcher == WarcherGame.OUTFIT_D) {
				currentOutfit = "archerSpr1d";
			}else if(WarcherGame.currentOutfitArcher == WarcherGame.OUTFIT_E) {
				currentOutfit = "archerSpr1e";
			}else if(WarcherGame.currentOutfitArcher == WarcherGame.OUTFIT_F) {
				currentOutfit = "archerSpr1f";
			}
		}else if(WarcherGame.characterSelected == WarcherGame.WIZARD){
			if(WarcherGame.currentOutfitWizard == WarcherGame.OUTFIT_DEF){
				currentOutfit = null;
			}else if(WarcherGame.currentOutfitWizard == WarcherGame.OUTFIT_A) {
				currentOutfit = "wizard1a";
			}else if(WarcherGame.currentOutfitWizard == WarcherGame.OUTFIT_B) {
				currentOutfit = "wizard1b";
			}else if(WarcherGame.currentOutfitWizard == WarcherGame.OUTFIT_C) {
				currentOutfit = "wizard1c";
			}else if(WarcherGame.currentOutfitWizard == WarcherGame.OUTFIT_D) {
				currentOutfit = "wizard1d";
			}else if(WarcherGame.currentOutfitWizard == WarcherGame.OUTFIT_E) {
				currentOutfit = "wizard1e";
			}else if(WarcherGame.currentOutfitWizard == WarcherGame.OUTFIT_F) {
				currentOutfit = "wizard1f";
			}
		}else if(WarcherGame.characterSelected == WarcherGame.KNIGHT){
			if(WarcherGame.currentOutfitKnight == WarcherGame.OUTFIT_DEF){
				currentOutfit = null;
			}else if(WarcherGame.currentOutfitKnight == WarcherGame.OUTFIT_A) {
				currentOutfit = "knight1a";
			}else if(WarcherGame.currentOutfitKnight == WarcherGame.OUTFIT_B) {
				currentOutfit = "knight1b";
			}else if(WarcherGame.currentOutfitKnight == WarcherGame.OUTFIT_C) {
				currentOutfit = "knight1c";
			}else if(WarcherGame.currentOutfitKnight == WarcherGame.OUTFIT_D) {
				currentOutfit = "knight1d";
			}else if(WarcherGame.currentOutfitKnight == WarcherGame.OUTFIT_E) {
				currentOutfit = "knight1e";
			}else if(WarcherGame.currentOutfitKnight == WarcherGame.OUTFIT_F) {
				currentOutfit = "knight1f";
			}
		}
	}

	/// <summary>
	/// Rebuilds each SpriteRenderer's sprite from the outfit texture using the same rect at 16
	/// pixels per unit, so outfit textures must share the default sheet's layout. The new sprite is
	/// named with the renderer name plus "_" plus the outfit, e.g. suffix "_archerSpr1a", and that
	/// marker lets later frames skip sprites already converted.
	/// </summary>
	public void applyOutfit(){
		if(currentOutfit != null){

			SpriteRenderer[] renderers = GetComponents<SpriteRenderer>();

			Texture2D newTexture = Resources.Load(currentOutfit, typeof(Texture2D)) as Texture2D;

			for(int i=0; i < renderers.Length; i++){
				try{
					if(renderers[i].sprite.name == renderers[i].name + "_" + currentOutfit){
						continue;
					}
					renderers[i].sprite = Sprite.Create(newTexture, renderers[i].sprite.rect, new Vector2(outfitPivotX, outfitPivotY), 16);
					renderers[i].sprite.name = renderers[i].name + "_" + currentOutfit;
					renderers[i].material.mainTexture = newTexture;
					renderers[i].material.shader = Shader.Find("Sprites/Default");
				} catch ( System.Exception e) {
					Utils.DebugLog("Skin error: " + e.Message);
				}
			}
		}
	}

	public void fillLifeFromRevive(){
		LifeManager.lifeMngr.getReady();
	}

	/// <summary>
	/// isReviving stops hitHero and stops Update from killing on zero life; life is refilled 0.7 s
	/// later.
	/// </summary>
	public void revive(){
		isReviving = true;
		isDead = false;
		isDefeated = false;
		setIdle();
		StartCoroutine(delayAfterRevive());
	}

	public IEnumerator delayAfterRevive(){
		yield return new WaitForSeconds(0.7f);
		fillLifeFromRevive();
	}

	/// <summary>
	/// Starts the post-revive immunity with blink; isReviving stays set until
	/// turnOffImmuneAfterRevive, and music resumes only when the music state is 1.
	/// </summary>
	public void dismissCoronyaAfterRevive(){
		isImmune = true;
		activateImmuneBlink(true);
		StartCoroutine(turnOffImmuneAfterRevive());
		Coronya.Instance.exitAfterRevive();
		AdvertisementManager.Instance.isAdOptionActive = false;
		WarcherGame.reviveAdvertisementUsed = true;

		PauseManager.canShowGameOver = true;
		PauseManager.IsGameOver = false;

		if(DataManager.Instance.getMusicState() == 1){
			MusicManager.musicMngr.currentLevelMusic.mute = false;
			MusicManager.musicMngr.currentLevelMusic.Play();
		}
	}

	public IEnumerator turnOffImmuneAfterRevive(){
		yield return new WaitForSeconds(immuneTimeAfterRevive);
		isImmune = false;
		isReviving = false;
		activateImmuneBlink (false);
	}
}
