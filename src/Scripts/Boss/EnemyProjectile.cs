/*
 * Moves a projectile in a straight line along x once setLineRect is called and hides it after
 * lifeTime; on touching the Hero it hits the hero, takes a life and hides.
 */
using UnityEngine;

public class EnemyProjectile : MonoBehaviour {

	private Hero hero;
	public float speed = -6f;
	public float lifeTime = 4f;

	void Start(){
		GameObject heroObj = GameObject.FindWithTag ("Hero");
		hero = heroObj.GetComponent<Hero> ();
	}

	void OnDisable(){
		CancelInvoke ("Delete");
	}

	//Straight line toward the tower from where the bone was placed
	public void setLineRect(){
		// Cancelling first lets a reused projectile start its full lifetime again.
		CancelInvoke ("Delete");
		GetComponent<Rigidbody2D> ().velocity = new Vector2 (speed, 0);
		Invoke ("Delete", lifeTime);
	}

	void OnTriggerEnter2D(Collider2D _col){
		if (_col.gameObject.tag == "Hero") {
			hero.hitHero ();
			LifeManager.lifeMngr.decreaseLife ();
			Delete ();
		}
	}

	void Delete(){
		gameObject.SetActive (false);
	}
}
