/*
 * Uses the same hit-and-stun cycle as Jumper, but each hit it survives multiplies its Advance
 * speed by madFactor and plays the mad animation. Awake records the starting speed so OnEnable can
 * restore it when a pooled enemy returns.
 */
using UnityEngine;

public class MadManEnemy : MonoBehaviour {

	public float hitPoints = 3f;
	private float hp;

	//Every hit he survives makes him walk faster (needs Advance on the same object)
	public float madFactor = 1.5f;
	private float walkSpeed;

	public Sprite sptHit;
	public bool hitted;
	public float hitTime = 0.1f;
	private float lastHitTime;

	void Awake () {
		walkSpeed = GetComponent<Advance>().speed;
	}

	void OnEnable () {
		hp = hitPoints;
		hitted = false;
		GetComponent<Advance>().speed = walkSpeed;
	}

	void Update () {
		if (hitted && Time.time > lastHitTime + hitTime) {
			afterHit();
		}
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
		} else {
			// The effect compounds: with madFactor 1.5 and a start speed of 2, survived hits give
			// 3, then 4.5.
			GetComponent<Advance>().speed *= madFactor;
			GetComponent<Animator>().Play("mad");
		}
	}
}
