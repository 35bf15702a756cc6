/*
 * Drives a balloon seller that drifts left across the screen while canSell is set, bobbing as
 * changeDirection flips its vertical speed every 0.6 s. goToFly launches it, in story mode every
 * few checkLevelToShow calls or through callSellerOnWaveEnd. A hit by the hero or an attack blocks
 * player control, stops it and flags the shop open. Passing x = -11 returns it to its start point,
 * unable to sell.
 */
using UnityEngine;
using System.Collections;

public class Seller : MonoBehaviour {
	
	public static Seller seller;
	Hero hero;

	Plane[] planes;
	public Animator anim;
	Renderer myRenderer;

	public float speed = 1f;
	float speedY = .2f;

	float START_X = 9.7f;
	float START_Y = 6.25f;

	/// <summary>
	/// Starts at 1, but resetLevelToShow and each launch set it to 0: from the start the third
	/// checkLevelToShow call launches (2, 3, 4), and afterwards every fourth.
	/// </summary>
	int levelCounter = 1;
	int levelToShow;

	public bool canSell;
	public bool isFlying;

	IngameShop ingameShop;

	float xLimit = -11f;

	// Use this for initialization
	void Awake () {
		seller = this;
		anim = gameObject.GetComponent<Animator>();
		myRenderer = GetComponent<Renderer> ();
	}

	void FixedUpdate(){
		if (transform.position.x <= xLimit) {
			goToStartPosition();			
		}	
		
		walk ();
	}

	// Use this for initialization
	void Start () {

		// Computed once from the main camera; in Unity's plane order index 1 is the right-hand
		// plane, used to filter hits.
		planes = GeometryUtility.CalculateFrustumPlanes (Camera.main);

		setLevelToShow ();

		InvokeRepeating ("changeDirection", 0, 0.6f);

		GameObject heroObj = GameObject.FindWithTag ("Hero");
		hero = heroObj.GetComponent<Hero> ();

		GameObject is_obj = GameObject.FindWithTag ("IngameShop");
		ingameShop = is_obj.GetComponent<IngameShop> ();
	}

	public void playExit(){
		anim.Play ("SellerExit1");
		LevelManager.Instance.isControlBlocked = false;
	}

    public void playBell()
    {
        SoundEffects.Instance.PlaySellerBell();
	}
	
	public void setLevelToShow(){
		if (WarcherGame.currentMode == WarcherGame.ARCADE_MODE) {
			levelToShow = 4;
		} else if (WarcherGame.currentMode == WarcherGame.STORY_MODE) {
			levelToShow = 4;
		}
	}

	public void resetLevelToShow(){
		levelCounter = 0;
	}

	public void checkLevelToShow(){

		if (WarcherGame.currentMode == WarcherGame.ARCADE_MODE) {
			return;
		} else if (WarcherGame.currentMode == WarcherGame.STORY_MODE && LvLManager.currentLvL == 9) {
			return;
		}

		levelCounter++;

		if(levelCounter == levelToShow){
			levelCounter = 0;
			goToFly();
		}
	}

	public void callSellerOnWaveEnd(){
		goToFly ();
	}
	
	void OnTriggerEnter2D(Collider2D _col){
		
		// A negative distance means the seller's centre is still right of the view, so off-screen
		// hits are ignored.
		if(planes[1].GetDistanceToPoint(myRenderer.bounds.center) < 0){
			return;
		}
		
		if (!canSell) {
			return;
		}
		
		if (hero.isDead) {
			return;
		}
		
		// Arrow
		if(_col.gameObject.tag == "Arrow"){
			arrowHitCol(_col);
		}		
		
		// Hero
		if (_col.gameObject.tag == "Hero") {
			heroHit(_col);
		}
		
		// Spell
		if (_col.gameObject.tag == "Spell") {
			spellHit(_col);
		}
		
		// Weapon
		if (_col.gameObject.tag == "Weapon") {
			weaponHit(_col);
		}
		
		// Spell beam
		if (_col.gameObject.tag == "SpellBeam") {
			spellBeamHit(_col);
		}
	}
	
	public void heroHit(Collider2D _col){
		ingameShop.isShopOpen = true;
		
		arrowHit ();
		stop ();
	}
	
	public void arrowHitCol(Collider2D _col){
		ingameShop.isShopOpen = true;
		
		arrowHit ();
		stop ();
		// Arrows and spells are removed on hit; weapons, beams and the hero are not.
		Arrow arw = _col.gameObject.GetComponent<Arrow>();
		arw.Delete();
	}
	
	public void spellHit(Collider2D _col){
		ingameShop.isShopOpen = true;
		
		arrowHit ();
		stop ();
		Spell spl = _col.gameObject.GetComponent<Spell>();
		spl.Delete();
	}
	
	public void spellBeamHit(Collider2D _col){
		ingameShop.isShopOpen = true;
		
		arrowHit ();
		stop ();
	}
	
	public void weaponHit(Collider2D _col){
		ingameShop.isShopOpen = true;
		
		arrowHit ();
		stop ();
	}

	public void startTalking(){
		anim.Play ("SellerBallonTalk");
	}

	public void arrowHit(){
		anim.Play ("SellerBallonHit");
		// Control stays blocked until playExit clears it.
		LevelManager.Instance.isControlBlocked = true;
	}

	public void goToStartPosition(){
		anim.Play ("SellerBallonIdle");
		transform.changeXY (START_X, START_Y);
		stop ();
		// Clearing canSell stops walk from setting velocity until the next goToFly.
		canSell = false;
		isFlying = false;
	}

	public void stop(){
		canSell = false;
		GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		Coronya.Instance.leaveSeller (); // mandar a volar
    }
	
	public void goToFly(){

		canSell = true;
		isFlying = true;

		// On a level retry the flags are still set, but the goToSeller call is skipped.
		if (!PauseManager.isLevelRetry) {
			Coronya.Instance.goToSeller (); // mandar entrar
        }
	}

	IEnumerator goToSell(){	
		yield return new WaitForSeconds (2f);
		stop ();
	}

	public void sell(){
		startTalking ();
		ingameShop.ShowIngameShop ();
	}

	public void walk(){
		if (!canSell) {
			return;	
		}
		Vector2 vel = new Vector2 (-speed, speedY);
		GetComponent<Rigidbody2D> ().velocity = vel;
	}

	public void changeDirection(){
		speedY = speedY * -1;
	}
	
}
