/*
 * A fireball aimed at the hero when shoot is called. It hurts the hero on contact and hides itself
 * 4 seconds after firing.
 */
using UnityEngine;

public class DragonFireBall : MonoBehaviour
{
	private Hero hero;
	private Vector2 direction;
	public float force;
	private float disappearTime = 4f;
	
	// Use this for initialization
	void Start ()
	{

	}
	
	void OnEnable()
	{
		GameObject heroObj = GameObject.FindWithTag("Hero");
		hero = heroObj.GetComponent<Hero>();
	}

	public void shoot()
	{
		// The aim uses the hero's position at the moment of shooting, normalized so that force
		// alone sets the push. The ball does not track the hero afterwards.
		direction = (hero.transform.position - transform.position).normalized;
		GetComponent<Rigidbody2D>().AddForce(direction * force);
		Invoke("deactivateFire", disappearTime);
	}

	void Update ()
	{

	}

	void OnTriggerEnter2D(Collider2D _col)
	{
		if (_col.gameObject.tag == "Hero")
		{
			hero.hitHero();
			LifeManager.lifeMngr.decreaseLife();
			Utils.DebugLog("ARCHER HIT");
			// On a hit the ball stops and plays its death animation, but it stays active until the
			// timed deactivateFire runs.
			GetComponent<Animator>().Play("FireBallDead");
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		}
	}

	public void deactivateFire()
	{
		gameObject.SetActive(false);
	}
}
