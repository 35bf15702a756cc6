/*
 * An enemy that jumps with an upward force every repeatTime seconds after a first delay. It skips
 * jumps while stunned, dead or while the in-game shop is open. A hit subtracts hit points, plays
 * the damage sound and shows sptHit with the collider and animator off. After hitTime, Update
 * restores them; if hp is 0 or less, it gives loot, drops a soul and kills the enemy.
 */
using UnityEngine;

public class Jumper : MonoBehaviour {

	public float hitPoints = 1f;
	private float hp;

	public float delay = 1f;
	public float repeatTime = 2f;
	public float yForce = 300f;

	public Sprite sptHit;
	public bool hitted;
	public float hitTime = 0.1f;
	private float lastHitTime;

	private GameObject ingameShop;

	void Start () {
		ingameShop = GameObject.FindWithTag("IngameShop");
	}

	void OnEnable () {
		hp = hitPoints;
		hitted = false;
		InvokeRepeating("jump", delay, repeatTime);
	}

	void OnDisable () {
		CancelInvoke("jump");
	}

	void Update () {
		// Timed from the latest hit, so a new hit during the stun restarts it.
		if (hitted && Time.time > lastHitTime + hitTime) {
			afterHit();
		}
	}

	public void jump(){
		if (hitted || GetComponent<Enemy>().isDead || ingameShop.GetComponent<IngameShop>().isShopOpen) {
			return;
		}
		GetComponent<Rigidbody2D>().AddForce(new Vector2(0, yForce));
		GetComponent<Animator>().Play("jump");
	}

	public void hitEnemy(float _value){
		hp -= _value;
		hitted = true;
		lastHitTime = Time.time;
		SoundEffects.Instance.PlayDamage();
		GetComponent<BoxCollider2D>().enabled = false;
		GetComponent<Animator>().enabled = false;
		GetComponent<SpriteRenderer>().sprite = sptHit;
	}

	private void afterHit(){
		hitted = false;
		GetComponent<Animator>().enabled = true;
		GetComponent<BoxCollider2D>().enabled = true;

		if (hp <= 0) {
			GetComponent<EnemyLoot>().giveLoot();
			SoulDropPool.soulDropPool.dropSoul(transform.position);
			GetComponent<Enemy>().kill();
		}
	}
}
