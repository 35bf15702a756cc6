/*
 * A rock that hurts the hero and costs a life when it touches the hero; toStartPos puts it back at
 * the Shooter start pose with rotation free, dynamic physics and no gravity.
 */
using UnityEngine;

public class TrollRock : MonoBehaviour {

	private Hero hero;
	private SpriteRenderer sprRock;
	public bool rotateRock;
	
	// Use this for initialization
	void Start () {
		GameObject heroGO = GameObject.FindWithTag("Hero");
		hero = heroGO.GetComponent<Hero>();
	}
	
	void OnTriggerEnter2D(Collider2D _col) {
		if(_col.gameObject.tag == "Hero") {
			hero.hitHero();
			LifeManager.lifeMngr.decreaseLife();
		}
	}
	
	void toStartPos() {
		transform.position = new Vector2(Shooter.shtr.startPos.x, Shooter.shtr.startPos.y); 
		transform.rotation = Shooter.shtr.startRot;
		GetComponent<Rigidbody2D>().freezeRotation = false;
		GetComponent<Rigidbody2D>().isKinematic = false;
		GetComponent<Rigidbody2D>().gravityScale = 0f;
	}
	
}
