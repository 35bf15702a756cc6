/*
 * A healing summon bobs vertically, strikes every Enemy-tagged object with pooled Gharia effects
 * and can add a life to the hero. startAttack and summonEnd are reached through BlackBackground.
 * summonEnd stops the soul strike once, calls the hero and destroys the object. After
 * increaseLife, the "life+1" child follows above the hero.
 */
using UnityEngine;

public class SummonGharia : MonoBehaviour {

	public  	static 	SummonGharia 		summonGharia;
	public 		GameObject 					attackEffect;
	private 	GameObject[] 				enemy;
	private		Transform 					lifePlus;

	private		Hero   						hero;

	private		Transform 					blackBackground;
	private 	bool 						healing;


	private		float 						speedY =  0.2f;
	private 	bool 						SSstopped = false;

	void Awake () {
		summonGharia = this;
	}
	void Start () {
		// speedY flips between 0.2 and -0.2 every 0.6 seconds for the bobbing motion.
		InvokeRepeating ("changeDirection", 0, 0.6f);

		var heroGO 				= GameObject.FindWithTag ("Hero");
		hero 					= heroGO.GetComponent<Hero> ();
			
		blackBackground 		= this.transform.Find("darkStageGharia");
		lifePlus 				= this.transform.Find ("life+1");
		// The life marker stays hidden until increaseLife sets healing.
		lifePlus.gameObject.SetActive (false);
	}

	void FixedUpdate () {
		Vector2 myVelocity;
		myVelocity = new Vector2 (GetComponent<Rigidbody2D> ().velocity.x, speedY);
		GetComponent<Rigidbody2D> ().velocity = myVelocity;
		// While healing, the marker is placed 1.2 above and 0.1 left of the hero each physics
		// step, so a hero at (3,0) puts it at (2.9,1.2).
		if (healing) {
			Vector2 PosL;
			PosL = hero.transform.position;
			PosL.y = PosL.y + 1.2f;
			PosL.x = PosL.x - 0.1f;
			lifePlus.gameObject.SetActive (true);
			lifePlus.transform.position = PosL;
		}
	}
	public void changeDirection(){
		speedY = speedY * -1;
	}
	public void searchEnemies(){
		// The enemy array is gathered once and reused by later searches.
		if (enemy == null) {
			enemy = GameObject.FindGameObjectsWithTag ("Enemy");
		}
		foreach (GameObject _enemy in enemy) {
			killEnemy (_enemy);
			GameObject GO = SummonAttackPool.summonPool.getPooledEffectGharia ();
			GO.SetActive (true);
			GO.transform.position = _enemy.transform.position;
		}
	}
	public void attackAnimation(){
		GetComponent<Animator> ().Play("SummonGhariaBlink");
	}
	public void attack(){
		searchEnemies ();
	}
	public void disappear(){
		GetComponent<Animator> ().Play("summonGhariaDisappear");
	}
	public void summonEnd(){
		// SSstopped makes summonEnd act only once, until killEnemy sets it false again.
		if (SSstopped) {
			return;
		}
		SoulStrike.soulStrk.setStopSS ();
		SSstopped = true;
		hero.deactivateSoulStrike ();
        Destroy(this.gameObject);
	}
	public void startAttack(){
		GetComponent<Animator> ().Play("summonGhariaAppear");
	}
	public void disappearBackground(){
		blackBackground.GetComponent<BlackBackground> ().disappear ();
	}
	public void killEnemy(GameObject _enemy){
		if (_enemy.GetComponent<Enemy> ()) {
			_enemy.GetComponent<Enemy> ().checkEnemyHitType (2);
		}
		if (_enemy.GetComponent<Boss> ()) {
			_enemy.GetComponent<Boss> ().checkBossHitType (BossesManager.Instance.ssDamage);
		}
		SSstopped = false;
		SoundEffects.Instance.playJaghonAttack ();
		CameraShake.camShk.start2Shake ();
	}
	public void increaseLife(){
		SoundEffects.Instance.playMiniSummonHeal ();
		healing = true;
		// This plays the heal sound, turns on the marker tracking and then asks LifeManager for
		// one more life.
		LifeManager.lifeMngr.increceLife ();
	}
}
