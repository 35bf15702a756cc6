/*
 * A boss projectile that flies left at speed, or toward one of the objects tagged Platform, and
 * hides after lifeTime. On touching the hero, it damages the hero, takes a life, marks the hero as
 * trapped on the giant spider boss and hides.
 */
using UnityEngine;

public class SpiderWeb : MonoBehaviour {
	Hero hero;
	public bool isDirectDir = true;
	public int directionPlat;
	public float speed = 6f;
	public float lifeTime = 3f;

	void OnEnable(){
		Vector2 vel = new Vector2 (-speed, 0);
		if (!isDirectDir) {
			GameObject[] platform = GameObject.FindGameObjectsWithTag ("Platform");
			// directionPlat counts from 1 within the array returned by the tag search, so it must
			// be between 1 and the number of platforms.
			Vector3 dir = (platform [directionPlat - 1].transform.position - transform.position).normalized;
			vel = dir * speed;
		}
		GetComponent<Rigidbody2D> ().velocity = vel;
		Invoke ("Delete", lifeTime);
	}

	void Start(){
		GameObject heroObj = GameObject.FindWithTag ("Hero");
		hero = heroObj.GetComponent<Hero>();
	}

	void OnDisable(){
		CancelInvoke ("Delete");
	}

	void OnTriggerEnter2D(Collider2D _col){
		if (_col.gameObject.tag == "Hero") {
			hero.hitHero ();
			LifeManager.lifeMngr.decreaseLife ();
			BossGiantSpider.bossGS.isHeroTrapperd = true;
			Delete ();
		}
	}

	void Delete(){
		gameObject.SetActive (false);
	}
}
