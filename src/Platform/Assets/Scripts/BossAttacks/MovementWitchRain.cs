/*
 * Moves a rain projectile diagonally down and left as soon as it is enabled, hurts the hero on
 * contact, and hides it 4 seconds after each enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovementWitchRain : MonoBehaviour
{
	private Hero hero;
	private float speed = 3f;

	void OnEnable()
	{
		Move();
		StartCoroutine(KillOnAnimationEnd());
	}

	// Use this for initialization
	void Start ()
	{
		GameObject heroObj = GameObject.FindWithTag("Hero");
		hero = heroObj.GetComponent<Hero>();
	}
	
	public void Move ()
	{
		// The horizontal part is 2 faster than the vertical. With speed 3 the velocity is (-5,
		// -3).
		Vector2 direction = new Vector2(-speed-2f, -speed);
		GetComponent<Rigidbody2D>().velocity = direction;
	}

	private void Delete()
	{
		gameObject.SetActive(false);
	}

	void OnTriggerEnter2D(Collider2D _col)
	{
		if (_col.gameObject.tag == "Hero")
		{
			hero.hitHero();
			LifeManager.lifeMngr.decreaseLife();
		}
	}

    private IEnumerator KillOnAnimationEnd()
    {
        // Runs on every enable, so each pooled reuse gets its own 4 second lifetime whether or not
        // anything was hit.
        yield return new WaitForSeconds(4);
        gameObject.SetActive(false);
    }

	public void setSpeed(float _speed)
	{
		speed = _speed;
	}
}
