/*
 * A knight soul-strike object that slides straight down to y=-8.85 over attackTime seconds with
 * iTween, damaging any Enemy or Boss it touches. Once it has been on screen and then leaves it, it
 * ends the soul strike for the hero and SoulStrike and destroys itself.
 */
using UnityEngine;

public class AxeSS : MonoBehaviour {

	private Hero hero;
	private GameObject[] enemy;
	public float attackTime;
	private bool canAttack;

	private void Start()
	{
		GameObject player=GameObject.FindWithTag("Hero");
		hero=player.GetComponent<Hero>();
		Vector3 endPoint=transform.position;
		endPoint.y=-8.85f;
		iTween.MoveTo(gameObject, endPoint, attackTime);
	}

	private void Update()
	{

	}

	public void attack()
	{
	}

	public void searchEnemies()
	{
		// The enemy array is gathered only on the first call; later calls reuse the same array.
		if(enemy==null)
			enemy=GameObject.FindGameObjectsWithTag("Enemy");
		foreach(GameObject ene in enemy)
		{
			killEnemy(ene);
		}
	}

	public void killEnemy(GameObject _enemy)
	{
		if(_enemy.GetComponent<Enemy>())
		{
			// Regular enemies take hit type 2, while bosses take the ssDamage value from
			// BossesManager.
			_enemy.GetComponent<Enemy>().checkEnemyHitType(2);			
		}
		if(_enemy.GetComponent<Boss>())
		{
			_enemy.GetComponent<Boss>().checkBossHitType(BossesManager.Instance.ssDamage);
		}
		SoundEffects.Instance.playKinaSSSound();
		CameraShake.camShk.start2Shake();
	}

	public void killAfterAnim()
	{
		hero.deactivateSoulStrike();
		SoulStrike.soulStrk.setStopSS();
		Destroy(gameObject);
	}

	private void OnBecameVisible()
	{
		canAttack=true;
	}

	private void OnBecameInvisible()
	{
		// canAttack is set only in OnBecameVisible, so the teardown runs only after the axe has
		// been seen on screen.
		if(!canAttack)
			return;
		attack();
		hero.deactivateSoulStrike();
		SoulStrike.soulStrk.setStopSS();
		Destroy(gameObject);
	}

	void OnTriggerEnter2D(Collider2D _col)
	{
		if(_col.GetComponent<Enemy>())
		{
			_col.GetComponent<Enemy>().checkEnemyHitType(2);			
		}
		if(_col.GetComponent<Boss>())
		{
			_col.GetComponent<Boss>().checkBossHitType(BossesManager.Instance.ssDamage);
		}
	}
}
