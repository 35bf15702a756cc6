/*
 * A knight soul-strike object that flies from its spawn point to (10, -3) with iTween, then turns,
 * flips and flies back over the same attackTime. Reaching the spawn point again ends the soul
 * strike and destroys the object. Contacts along the way damage any Enemy or Boss, and killEnemy
 * and searchEnemies also add sound and camera shake.
 */
using UnityEngine;

public class KatanaSS : MonoBehaviour {

	private Hero hero;
	private GameObject[] enemy;
	public float attackTime;
	private bool canAttack;
	private Vector3 returnPoint;
	private Vector3 endPoint;
	private Vector3 scaleRet;
	private Vector3 rotRet;
	private bool isReturning;
	
	private void Start()
	{
		GameObject player=GameObject.FindWithTag("Hero");
		hero=player.GetComponent<Hero>();
		returnPoint=transform.position;
		endPoint=new Vector3(10,-3);
		iTween.MoveTo(gameObject, endPoint, attackTime);
		scaleRet=transform.localScale;
		// Sets the x scale to -1 outright rather than negating it, so the return leg always uses
		// -1 whatever the prefab's scale is.
		scaleRet.x=-1;
	}
	
	private void Update()
	{
		// The arrival test is an open box of 0.5 units around endPoint: for (10, -3), x must lie
		// strictly between 9.5 and 10.5, and y strictly between -3.5 and -2.5.
		if(transform.position.y < endPoint.y +0.5f)
		{
			if(transform.position.y >  endPoint.y -0.5f)
			{
				if(transform.position.x < endPoint.x +0.5f)
				{
					if(transform.position.x >  endPoint.x -0.5f)
					{
						// isReturning makes the turn happen only once, even though the katana
						// stays inside the box for several frames.
						if(!isReturning)
						{
							iTween.MoveTo(gameObject, returnPoint, attackTime);
							transform.localScale=scaleRet;
							transform.Rotate(0,0,-90);
							canAttack=true;
						}
						isReturning=true;
					}
				}
			}
		}
		
		// canAttack is false at spawn, where the position equals returnPoint, so this block fires
		// only after the turn has set it.
		if(transform.position.y < returnPoint.y +0.5f)
		{
			if(transform.position.y >  returnPoint.y -0.5f)
			{
				if(transform.position.x < returnPoint.x +0.5f)
				{
					if(transform.position.x >  returnPoint.x -0.5f)
					{
						if(canAttack)
						{
							attack();
							canAttack=false;
						}
					}
				}
			}
		}
	}
	
	public void attack()
	{
		hero.deactivateSoulStrike();
		SoulStrike.soulStrk.setStopSS();
		Destroy(gameObject);
	}
	
	public void searchEnemies()
	{
		if(enemy==null)
			enemy=GameObject.FindGameObjectsWithTag("Enemy");
		foreach(GameObject ene in enemy)
		{
			killEnemy(ene);
		}
	}
	
	public void killEnemy(GameObject _enemy)
	{
		// Regular enemies take hit type 2; bosses take BossesManager's ssDamage.
		if(_enemy.GetComponent<Enemy>())
		{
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
