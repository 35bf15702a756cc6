/*
 * Draws a short laser burst from a start, a middle and an end piece, all built as children of this
 * transform. activate starts a burst only when the shootDelay cooldown has run out. It enables
 * firing for 0.2 s, and during that time Update calls fire every frame. When firing is off, the
 * beam is collapsed to zero scale. fire casts a 20-unit ray to the right and shortens the beam to
 * the first enemy or BossTroll hit, adding an end piece there.
 */
using System;
using System.Collections;
using UnityEngine;

public class SpellKillerBeam : MonoBehaviour
{
	public static SpellKillerBeam killerBeam;

	public GameObject laserStart;

	public GameObject laserMiddle;

	public GameObject laserEnd;

	private GameObject start;

	private GameObject middle;

	private GameObject end;

	public float shootDelay = 0.5f;

	/// <summary>
	/// Time of the last accepted activate, used to time the cooldown.
	/// </summary>
	public float lastFireTime;

	public bool isDelay;

	private bool canFire;

	private bool hitIsEnemy;

	public void setCanFire(bool _value)
	{
		this.canFire = _value;
	}

	private void Awake()
	{
		SpellKillerBeam.killerBeam = this;
	}

	public void stopLaser()
	{
		// Hides the beam by zero scale, while the child objects are kept for reuse.
		base.transform.localScale = Vector3.zero;
	}

	private void Update()
	{
		// After shootDelay seconds (0.5 by default), activate is accepted again.
		if (this.isDelay && Time.time > this.lastFireTime + this.shootDelay)
		{
			this.isDelay = false;
		}
		if (this.canFire)
		{
			this.fire();
		}
		else
		{
			this.stopLaser();
		}
	}

	public void activate()
	{
		if (this.isDelay)
		{
			return;
		}
		this.isDelay = true;
		this.lastFireTime = Time.time;
		this.canFire = true;
		// The coroutine is started by name; it turns firing off 0.2 s later, which bounds each
		// burst.
		base.StartCoroutine("stopFire");
	}

	public IEnumerator stopFire()
	{
		yield return new WaitForSeconds(0.2f);
		this.canFire = false;
		yield break;
	}

	public void fire()
	{
		base.transform.localScale = new Vector3(1f, 1f, 1f);
		// The start and middle pieces are created once, on first use, and reused afterwards.
		if (this.start == null)
		{
			this.start = UnityEngine.Object.Instantiate<GameObject>(this.laserStart);
			this.start.transform.parent = base.transform;
			this.start.transform.localPosition = Vector2.zero;
		}
		if (this.middle == null)
		{
			this.middle = UnityEngine.Object.Instantiate<GameObject>(this.laserMiddle);
			this.middle.transform.parent = base.transform;
			this.middle.transform.localPosition = Vector2.zero;
		}
		float beamLength = 20f;
		Vector2 direction = base.transform.right;
		RaycastHit2D hit = Physics2D.Raycast(base.transform.position, direction, beamLength);
		if (hit.collider != null)
		{
			if (hit.collider.GetComponent<Enemy>())
			{
				this.hitIsEnemy = true;
			}
			else if (hit.collider.GetComponent<Digger>())
			{
				this.hitIsEnemy = true;
			}
			else if (hit.collider.GetComponent<Jumper>())
			{
				this.hitIsEnemy = true;
			}
			else if (hit.collider.GetComponent<EnemyBitRunner>())
			{
				this.hitIsEnemy = true;
			}
			else if (hit.collider.GetComponent<BalloonDropEnemy>())
			{
				this.hitIsEnemy = true;
			}
			else if (hit.collider.GetComponent<BossTroll>())
			{
				// A BossTroll stops the beam the same way an enemy does, but this branch does not
				// change hitIsEnemy.
				beamLength = Vector2.Distance(hit.point, base.transform.position);
				if (this.end == null)
				{
					this.end = UnityEngine.Object.Instantiate<GameObject>(this.laserEnd);
					this.end.transform.parent = base.transform;
					this.end.transform.localPosition = Vector2.zero;
				}
			}
			else
			{
				this.hitIsEnemy = false;
			}
			// Hitting the Seller while it can sell registers the hit, stops the Seller and stops
			// this burst.
			if (hit.collider.GetComponent<Seller>() && Seller.seller.canSell)
			{
				Seller.seller.arrowHit();
				Seller.seller.stop();
				this.canFire = false;
			}
			if (this.hitIsEnemy)
			{
				beamLength = Vector2.Distance(hit.point, base.transform.position);
				if (this.end == null)
				{
					this.end = UnityEngine.Object.Instantiate<GameObject>(this.laserEnd);
					this.end.transform.parent = base.transform;
					this.end.transform.localPosition = Vector2.zero;
				}
			}
		}
		else if (this.end != null)
		{
			UnityEngine.Object.Destroy(this.end);
		}
		// The middle piece stretches from the end of the start piece to the beam length and is
		// centred at half that length. With a hit 8 units away and a start width of 1, the middle
		// gets an x scale of 7 at local x 4, and the end piece sits at 7.8.
		float startWidth = this.start.GetComponent<Renderer>().bounds.size.x;
		this.middle.transform.localScale = new Vector3(beamLength - startWidth, this.middle.transform.localScale.y, this.middle.transform.localScale.z);
		this.middle.transform.localPosition = new Vector2(beamLength / 2f, 0f);
		if (this.end != null)
		{
			this.end.transform.localPosition = new Vector3(beamLength - 0.2f, 0f, -1f);
		}
	}
}
