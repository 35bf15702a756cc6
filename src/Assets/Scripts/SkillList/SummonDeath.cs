/*
 * A summoned creature bobs up and down and strikes every Enemy-tagged object.
 * BlackBackground.startSummon calls startAttack to play the appear animation. attack damages each
 * enemy and places a pooled Death effect on it. summonEnd stops the soul strike, tells the hero
 * and destroys this object. The static summonDeath points to the most recently awakened instance.
 */
using UnityEngine;

public class SummonDeath : MonoBehaviour {

	public static	SummonDeath 		summonDeath;
	private 		GameObject[] 		enemy;
	private			Hero   				hero;

	private			Transform 			blackBackground;

	private			float speedY =  0.2f;
	private 		bool SSstopped = false;

	void Awake () {
		summonDeath = this;
	}
	void Start () {
		// Every 0.6 seconds speedY flips between 0.2 and -0.2, so FixedUpdate makes it bob.
		InvokeRepeating ("changeDirection", 0, 0.6f);

		var heroGO 		= GameObject.FindWithTag ("Hero");
		hero 			= heroGO.GetComponent<Hero> ();
			
		blackBackground = this.transform.Find("darkStageDeath");
	}

	void FixedUpdate () {
		Vector2 myVelocity;
		myVelocity = new Vector2 (GetComponent<Rigidbody2D> ().velocity.x, speedY);
		GetComponent<Rigidbody2D> ().velocity = myVelocity;
	}
	public void changeDirection(){
		speedY = speedY * -1;
	}
	public void searchEnemies(){
		// Enemies are looked up only on the first search, and later searches reuse that array.
		if (enemy == null) {
			enemy = GameObject.FindGameObjectsWithTag ("Enemy");
		}
		foreach (GameObject _enemy in enemy) {
			killEnemy (_enemy);
			GameObject GO = SummonAttackPool.summonPool.getPooledEffectDeath ();
			GO.SetActive (true);
			GO.transform.position = _enemy.transform.position;
		}
	}
	public void summonEnd(){
		// SSstopped lets the ending run once; killEnemy resets it to false.
		if (SSstopped) {
			return;
		}
		SoulStrike.soulStrk.setStopSS ();
		SSstopped = true;
		hero.deactivateSoulStrike ();
        Destroy(this.gameObject);
	}
	public void startAttack(){
		GetComponent<Animator> ().Play("summonDeathAppear");
	}
	public void attackAnimation(){
		GetComponent<Animator> ().Play("summonDeathBlink");
	}
	public void attack(){
		searchEnemies ();
	}
	public void disappear(){
		GetComponent<Animator> ().Play("summonDeathDisappear");
	}
	public void disappearBackground(){
		blackBackground.GetComponent<BlackBackground> ().disappear ();
	}
	public void killEnemy(GameObject _enemy){
		if (_enemy.GetComponent<Enemy> ()) {
			_enemy.GetComponent<Enemy> ().checkEnemyHitType (2);
		}
		if (_enemy.GetComponent<Boss> ()) {
			// The boss damage comes from BossesManager.ssDamage, while normal enemies get hit type
			// 2.
			_enemy.GetComponent<Boss> ().checkBossHitType (BossesManager.Instance.ssDamage);
		}
		SSstopped = false;
		SoundEffects.Instance.playJaghonAttack ();
		CameraShake.camShk.start2Shake ();
	}
}
