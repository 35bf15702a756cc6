/*
 * Deals the soul-strike attack to enemies and bosses, either to every object tagged "Enemy" at
 * once through searchEnemies or to whatever touches its trigger. Enemy objects always take a fixed
 * hit value of 2. Bosses take the damage configured on BossesManager. killAfterAnim ends the
 * strike on the hero and on SoulStrike and then destroys this object.
 */
using System;
using UnityEngine;

public class SoulStrikeScimitar : MonoBehaviour
{
	private Hero hero;

	private GameObject[] enemy;

	private void Start()
	{
		GameObject heroObj = GameObject.FindWithTag("Hero");
		this.hero = heroObj.GetComponent<Hero>();
	}

	public void attack()
	{
	}

	public void searchEnemies()
	{
		// The tagged enemies are looked up only on the first call, and later calls reuse that same
		// array.
		if (this.enemy == null)
		{
			this.enemy = GameObject.FindGameObjectsWithTag("Enemy");
		}
		foreach (GameObject enemy in this.enemy)
		{
			this.killEnemy(enemy);
		}
	}

	private void Update()
	{
	}

	/// <summary>
	/// Handles an object that may carry an Enemy, a Boss, both or neither. Sound and camera shake
	/// play in every case.
	/// </summary>
	public void killEnemy(GameObject _enemy)
	{
		if (_enemy.GetComponent<Enemy>())
		{
			_enemy.GetComponent<Enemy>().checkEnemyHitType(2f);
		}
		if (_enemy.GetComponent<Boss>())
		{
			_enemy.GetComponent<Boss>().checkBossHitType(BossesManager.Instance.ssDamage);
		}
		SoundEffects.Instance.playKinaSSSound();
		CameraShake.camShk.start2Shake();
	}

	public void killAfterAnim()
	{
		this.hero.deactivateSoulStrike();
		SoulStrike.soulStrk.setStopSS();
		UnityEngine.Object.Destroy(base.gameObject);
	}

	/// <summary>
	/// Applies the same damage as killEnemy, but without the sound and the shake.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D _col)
	{
		if (_col.GetComponent<Enemy>())
		{
			_col.GetComponent<Enemy>().checkEnemyHitType(2f);
		}
		if (_col.GetComponent<Boss>())
		{
			_col.GetComponent<Boss>().checkBossHitType(BossesManager.Instance.ssDamage);
		}
	}
}
