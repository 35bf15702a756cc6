/*
 * A decoy orb that looks like the real return attack. Once it passes left of x = -0.5 it plays its
 * large animation. A player arrow, spell or weapon there freezes it, shows the hit sprite for
 * hitTime and then plays its death animation. Touching the hero calls hitHero and hides it, and
 * the left wall also hides it.
 */
using UnityEngine;

public class FakeReturnAttack : MonoBehaviour
{
	private Hero hero;
	public GameObject sprHit;
	public bool hitted;
	private float lastHitTime = 0f;
	public float attkSpeed = 25f;
	public float hitTime = 0.2f;
	private bool isDead = false;
	private Transform myTransform;

	void Awake()
	{
		myTransform = transform;
	}
	
	void Start ()
	{
		GameObject heroObj = GameObject.FindWithTag("Hero");
		hero = heroObj.GetComponent<Hero>();
		sprHit.SetActive(false);
	}

	/// <summary>
	/// Resets speed, hit sprite and death flag each time the object is enabled again for a new
	/// volley.
	/// </summary>
	void OnEnable()
	{
		attkSpeed = 25f;
		sprHit.SetActive(false);
		isDead = false;
	}

	void Update ()
	{
		// This check runs before the isDead early return, so a frozen decoy still reaches stopHit
		// and its death animation.
		if (hitted && Time.time > lastHitTime + hitTime)
		{
			stopHit();
		}
		if (isDead)
		{
			return;
		}
		if (!isDead)
		{
			if (myTransform.position.x < -0.5f)
			{
				GetComponent<Animator>().Play("fakeReturnAttkBig");
			}
		}
	}

	public void stopHit()
	{
		hitted = false;
		sprHit.SetActive(false);
		GetComponent<Animator>().Play("fakeReturnDead");
	}

	void OnTriggerEnter2D (Collider2D _col)
	{
		if (_col.gameObject.tag == "LeftWall")
		{
			deactivate();
		}
		if (_col.gameObject.tag == "Hero")
		{
			hero.hitHero();
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			GetComponent<Animator>().Play("fakeReturnDead");
			CancelInvoke("deactivate");
			deactivate();
		}
		if (_col.gameObject.tag == "Arrow" || _col.gameObject.tag == "Spell" || _col.gameObject.tag == "Weapon")
		{
			if (myTransform.position.x < -0.5f)
			{
				isDead = true;
				hitted = true;
				sprHit.SetActive(true);
				lastHitTime = Time.time;
				GetComponent<Rigidbody2D>().velocity = Vector3.zero;
			}
		}
	}

	public void deactivate()
	{
		gameObject.SetActive(false);
	}
}
