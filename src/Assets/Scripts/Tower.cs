/*
 * Drives the tower's sprite, damage look and effects, and registers itself in the static tower
 * field for other scripts. setSpriteDmg picks one of five damage states, storing its sprite and
 * number and starting the matching rock and smoke effects and the level-specific animation. hit
 * flashes the tower1H sprite with the Animator switched off. Once hitTime has passed, Update calls
 * stopHit, which restores the stored damage sprite and replays that state's animation. The heal
 * methods only toggle the rainbow and brick effect objects, and the brick one also tells
 * ResistManager to heal.
 */
using UnityEngine;

public class Tower : MonoBehaviour {
	
	public static Tower tower;

	public bool hitted;
	
	public float hitTime = 0.1f;
	private float lastHitTime;
	
	public float immuneTime = 0.5f;
	public bool isImmune;
	
	public Sprite tower1;
	public Sprite tower1H;
	public Sprite tower2;
	public Sprite tower3;
	public Sprite tower4;
	public Sprite tower5;
	
	/// <summary>
	/// Sprite and state number that stopHit restores after a hit flash; both start at the undamaged
	/// state 1.
	/// </summary>
	private Sprite currentDmgSpr;
	public SpriteRenderer sprFace;
	
	private int currentState = 1;
	
	public GameObject smokeParticles1;
	public GameObject rockParticles1;
	public GameObject rockParticles2;
	
	public GameObject towerShine;
	
	public int SMOKE_MEDIUM = 8;
	public int SMOKE_HIGH = 10;
	
	public GameObject towerRainbowHeal;
	public GameObject towerBrickHeal;
	
	private int LITTLE_ROCKS = 1;
	private int BIG_ROCKS = 2;
	
	private void Awake() {
		
		tower = this;
		
		//Gets the sprRenderer component.
		sprFace = GetComponent<SpriteRenderer>();
		
		//Sets Which will be the starting sprite
		currentDmgSpr = tower1;
		
		towerShine.SetActive(true);
	}
	
	// Use this for initialization
	void Start () {
		// Clip names include the level number, e.g. level 3 plays "Tower3Idle".
		GetComponent<Animator>().Play("Tower"+WarcherGame.currentLevel+"Idle");
	}
	
	// Update is called once per frame
	void Update () {
		//If it's hitted begins the hitTime and then make it pale.
		if(hitted && Time.time > lastHitTime + hitTime) {
			stopHit();
		}
	
	}
	
	public void stopHit() {
		hitted = false;
	
		sprFace.sprite = currentDmgSpr;
		GetComponent<Animator>().enabled = true;
		playAnimation(currentState);
	}
	
	public void hit() {
		hitted = true;
		lastHitTime = Time.time;
		
		// The Animator is off during the flash so its clips cannot replace the hit sprite.
		GetComponent<Animator>().enabled = false;
		sprFace.sprite = tower1H;
		
	}
		
	public void setSpriteDmg(int _sprite) {
		
		// Values outside 1 to 5 change nothing; only state 1 also switches the shine off, and
		// states 4 and 5 add smoke at medium or high emission.
		switch(_sprite) {
			case 1:
				
				currentDmgSpr = tower1;
				playRockParticles(LITTLE_ROCKS);
				currentState = 1;
				playAnimation(1);
				
				towerShine.GetComponent<Animator>().enabled = false;
				towerShine.SetActive(false);
				
			break;
				
			case 2:
				currentDmgSpr = tower2;
				playRockParticles(LITTLE_ROCKS);
				playAnimation(2);
				currentState = 2;

			break;
				
			case 3:
				
				currentDmgSpr = tower3;
				playRockParticles(LITTLE_ROCKS);
				currentState = 3;
				playAnimation(3);
			break;
				
			case 4:
				currentDmgSpr = tower4;
				playRockParticles(BIG_ROCKS);
				playSmokeParticles(SMOKE_MEDIUM);
				
				currentState = 4;
				playAnimation(4);
				
			break;
				
			case 5:
				currentDmgSpr = tower5;
				
				playRockParticles(BIG_ROCKS);
				playSmokeParticles(SMOKE_HIGH);
				currentState = 5;
				playAnimation(5);
			break;
		}
	}
	
	public void playAnimation(int _number) {
		int currentLevel = WarcherGame.currentLevel;
		// States 1 to 5 map to the suffixes a to e, e.g. level 2 state 4 plays "Tower2d".
		switch(_number) {
			case 1:
				GetComponent<Animator>().Play("Tower"+currentLevel+"a");
			break;
			case 2:
				GetComponent<Animator>().Play("Tower"+currentLevel+"b");
			break;
			case 3:
				GetComponent<Animator>().Play("Tower"+currentLevel+"c");
			break;
			case 4:
				GetComponent<Animator>().Play("Tower"+currentLevel+"d");
			break;
			case 5:
				GetComponent<Animator>().Play("Tower"+currentLevel+"e");
			break;	
		}
	}
	
	public void playRockParticles(int _type) {
		
		SoundEffects.Instance.playTowerRocksSound();
		
		// Any type other than LITTLE_ROCKS uses the second rock system; the sound plays in both
		// cases.
		if(_type == LITTLE_ROCKS) {
			rockParticles1.SetActive(true);
			rockParticles1.GetComponent<ParticleSystem>().Play();
		} else {
			rockParticles2.SetActive(true);
			rockParticles2.GetComponent<ParticleSystem>().Play();
		}
		
	}
	
	public void playSmokeParticles(int _number) {
		
		smokeParticles1.GetComponent<ParticleSystem>().SetEmissionRate(_number);
		smokeParticles1.SetActive(true);
		smokeParticles1.GetComponent<ParticleSystem>().Play();
		
	}
	
	public void healTower() {
		towerRainbowHeal.gameObject.SetActive(true);
	}
	
	public void stopHealTower() {
		towerRainbowHeal.gameObject.SetActive(false);
		towerBrickHeal.gameObject.SetActive(false);
	}
	
	public void showBrickHeal() {
		towerBrickHeal.gameObject.SetActive(true);
		ResistManager.Instance.healTower();
	}
}
