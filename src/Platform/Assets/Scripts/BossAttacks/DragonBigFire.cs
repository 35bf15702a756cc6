/*
 * A fire projectile that travels left at a fixed speed, hurts the hero on contact, and hides
 * itself 4 seconds after shoot.
 */
using UnityEngine;

public class DragonBigFire : MonoBehaviour
{
	private Hero hero;
	public float speed;
	private float disappearTime = 4f;
	
	void OnEnable()
	{
		GameObject heroObj = GameObject.FindWithTag("Hero");
		hero = heroObj.GetComponent<Hero>();
	}

	public void shoot()
	{
		// Only the horizontal speed is replaced, with -speed meaning leftward. The current
		// vertical velocity is kept.
		Vector2 direction = new Vector2(-speed, GetComponent<Rigidbody2D>().velocity.y);
		GetComponent<Rigidbody2D>().velocity = direction;
		Invoke("deactivateFire", disappearTime);
	}

	void OnTriggerEnter2D(Collider2D _col)
	{
		if (_col.gameObject.tag == "Hero")
		{
			hero.hitHero();
			LifeManager.lifeMngr.decreaseLife();
		}
	}

	public void deactivateFire()
	{
		gameObject.SetActive(false);
	}
	
	void Start ()
	{

	}

	void Update ()
	{

	}
}
