/*
 * Drives the knight hero: Awake sets the static instance and the Animator, Hero and HeroWeapon
 * references, so Start can then equip the weapon and shield picked in WarcherGame and build one
 * hidden copy of the amulet. An attack takes two calls: prepareAttack arms it and sets the attack
 * pose, then attack plays the sound, throws the amulet in a full combo and starts two timers.
 * FixedUpdate ends those timers; the Hero script is returned to idle after afterAttackDelay, and a
 * new attack is allowed after attackDelay. The shield absorbs hits until shieldLife runs out.
 */
using UnityEngine;

public class Knight : MonoBehaviour {

	public static Knight knight;

	private Hero hero;
	private HeroWeapon hWeap;
	public Animator anim;

	private bool atkV;
	public bool isDelay;
	private bool isAfterAttack;
	private float lastAtkTime;
	public float attackDelay = 0.4f;
	public float afterAttackDelay = 0.25f;

	//Weapon objects under the knight (tag "Weapon", BoxCollider2D) in WarcherGame.WEAPON_DEFA .. WEAPON_KATANA order
	public GameObject[] weapons;
	//Shield objects in WarcherGame.SHIELD_WOODEN, SHIELD_STEEL, SHIELD_IMPERIAL order; each takes as many hits as its rank
	public GameObject[] shields;
	private int shieldLife;

	public GameObject spikes;
	private bool spikesCalled;

	//Amulet (Power) thrown with each attack during the full combo
	public GameObject power;
	private GameObject powerObj;
	private bool isFullCombo;

	void Awake(){
		knight = this;
		anim = GetComponent<Animator>();
		hero = GetComponent<Hero>();
		hWeap = GetComponent<HeroWeapon>();
	}

	void Start(){
		powerObj = Instantiate(power);
		powerObj.SetActive(false);
		spikes.SetActive(false);
		changeWeapon();
		activateSield();
	}

	void OnDestroy(){
		knight = null;
	}

	void FixedUpdate(){
		// With the defaults, an attack at t=10 returns the hero to idle after 10.25 and allows the
		// next prepareAttack after 10.4.
		if(isDelay && Time.time > lastAtkTime + attackDelay){
			isDelay = false;
		}
		if(isAfterAttack && Time.time > lastAtkTime + afterAttackDelay){
			isAfterAttack = false;
			hero.setIdle();
		}
	}

	public void prepareAttack(){
		// atkV stays false while the delay lasts, so a call to attack that follows also does
		// nothing.
		if(isDelay){
			return;
		}
		hero.setAtkPos();
		atkV = true;
	}

	public void attack(){
		if(!atkV){
			return;
		}
		SoundEffects.Instance.playKnightAttack();
		if(isFullCombo){
			throwPower();
		}
		lastAtkTime = Time.time;
		isDelay = true;
		isAfterAttack = true;
		atkV = false;
	}

	private void throwPower(){
		// There is only one amulet copy, so no new throw happens while the last one is still
		// active.
		if(powerObj.activeInHierarchy){
			return;
		}
		powerObj.transform.position = transform.position;
		powerObj.SetActive(true);
		SoundEffects.Instance.playKinaPowerSound();
	}

	public void changeWeapon(){
		// The id equal to WEAPON_DEFA gives index 0; an id past the array's end makes
		// weapons[weaponIdx] throw.
		int weaponIdx = WarcherGame.currentWeaponId - WarcherGame.WEAPON_DEFA;
		for(int i = 0; i < weapons.Length; i++){
			weapons[i].SetActive(i == weaponIdx);
		}
		hWeap.setWeapon(weapons[weaponIdx]);
	}

	public void activateSield(){
		shieldLife = 0;
		if(WarcherGame.currentShieldId != 0){
			// Shield id 0 means no shield; SHIELD_WOODEN gives 1 hit, and each later rank gives
			// one more. The shield shown is the one at index shieldLife - 1.
			shieldLife = WarcherGame.currentShieldId - WarcherGame.SHIELD_WOODEN + 1;
		}
		for(int i = 0; i < shields.Length; i++){
			shields[i].SetActive(i + 1 == shieldLife);
		}
	}

	//The raised shield blocks while it lasts, except in the middle of a swing
	public bool shieldBlock(){
		return shieldLife > 0 && !hero.isAttacking;
	}

	public void shieldHit(){
		shieldLife--;
		if(shieldLife <= 0){
			shields[WarcherGame.currentShieldId - WarcherGame.SHIELD_WOODEN].SetActive(false);
		}
	}

	public void callSpikes(){
		if(spikesCalled){
			return;
		}
		// The flag keeps the spikes from being called again until allowSpikes clears it.
		spikesCalled = true;
		spikes.SetActive(true);
	}

	public void allowSpikes(){
		spikesCalled = false;
		spikes.SetActive(false);
	}

	public void hasDied(){
		anim.Play("knightDead1");
	}

	public void KnightDefeated(){
		anim.Play("knightDefeated1");
	}

	public void fullCombo(){
		isFullCombo = true;
	}

	public void stopFullCombo(){
		isFullCombo = false;
	}

	public void activateSoulStrike(){
		anim.Play("knightSoulStrike1");
		LevelManager.Instance.isControlBlocked = true;
	}

	public void deactivateSoulStrike(){
		anim.Play("knightIdle1");
		LevelManager.Instance.isControlBlocked = false;
	}
}
