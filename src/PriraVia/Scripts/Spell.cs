/*
 * Drives one pooled spell projectile from activation to hit and removal. OnEnable resets its
 * state, calls fire to place it and push it according to its kind flags, schedules Delete after
 * disappearTime, and turns on combo trail particles. FixedUpdate keeps moving the wave, bubble and
 * tornado kinds. afterHit chooses what happens on impact from the global spell id: it can spawn
 * pooled effects, split into four cross pieces, pop a bubble, or end the spell. Delete plays the
 * "end" animation, and deleteAfterAnim deactivates the object so the pool can reuse it.
 */
using UnityEngine;

public class Spell : MonoBehaviour
{
	public bool overloadSpell;

	private Animator anim;

	public bool isDoubleUp;

	public bool isDoubleDown;

	public bool isBubble;

	private bool bubbleFly;

	public bool isWave;

	private bool canMove;

	public bool isCrossA;

	public bool isCrossB;

	public bool isCrossC;

	public bool isCrossD;

	public bool isTornado;

	public Transform cmbParticlesL1;

	public Transform cmbParticlesL2;

	public float disappearTime = 3f;

	public float hitPower = 1f;

	public float xForce = 5f;

	public int spellTypeId = 1;

	private float yForceUp = 50f;

	private float yForceDown = -50f;

	private bool bubbleUp = true;

	private float speedX = 0.6f;

	private float amplitude = 0.5f;

	private float frequency = 1f;

	public float xForceCross = 200f;

	public float yForceCross = 200f;

	private void OnEnable()
	{
		// Pooled objects are reused, so per-shot state has to be reset here on each activation.
		this.canMove = false;
		this.bubbleUp = true;
		this.fire();
		this.anim = base.GetComponent<Animator>();
		// The timed Delete is a fallback for spells that hit nothing. OnDisable cancels it, so a
		// recycled object does not inherit a pending call.
		base.Invoke("Delete", this.disappearTime);
		base.GetComponent<BoxCollider2D>().enabled = true;
		this.bubbleFly = false;
		base.GetComponent<Rigidbody2D>().gravityScale = 0f;
		this.cmbParticlesL1 = base.transform.Find("MagicTrailParticles");
		this.cmbParticlesL1.GetComponent<ParticleSystem>().Stop();
		this.cmbParticlesL2 = base.transform.Find("MagicTrailParticles2");
		this.cmbParticlesL2.GetComponent<ParticleSystem>().Stop();
		// Combo level 2 shows the first trail, and level 3 shows the second. Other levels show
		// neither.
		if (ComboManager.Instance.isFullCombo() && base.isActiveAndEnabled)
		{
			switch (ComboManager.Instance.comboLevel)
			{
			case 2:
				this.cmbParticlesL1.GetComponent<ParticleSystem>().Play();
				break;
			case 3:
				this.cmbParticlesL2.GetComponent<ParticleSystem>().Play();
				break;
			}
		}
	}

	private void OnDisable()
	{
		base.CancelInvoke();
	}

	/// <summary>
	/// Only the first matching flag is used. Cross pieces get diagonal forces: A goes up-right, B
	/// down-right, C down-left and D up-left. With the defaults each component is 200. Double
	/// spells add a vertical force of plus or minus 50, and any other kind gets only the horizontal
	/// xForce.
	/// </summary>
	public void fire()
	{
		this.toStartPos();
		if (this.isWave)
		{
			this.canMove = true;
		}
		else if (this.isCrossA)
		{
			base.GetComponent<Rigidbody2D>().AddForce(new Vector2(this.xForceCross, this.yForceCross));
		}
		else if (this.isCrossB)
		{
			base.GetComponent<Rigidbody2D>().AddForce(new Vector2(this.xForceCross, -this.yForceCross));
		}
		else if (this.isCrossC)
		{
			base.GetComponent<Rigidbody2D>().AddForce(new Vector2(-this.xForceCross, -this.yForceCross));
		}
		else if (this.isCrossD)
		{
			base.GetComponent<Rigidbody2D>().AddForce(new Vector2(-this.xForceCross, this.yForceCross));
		}
		else if (this.isDoubleUp)
		{
			base.GetComponent<Rigidbody2D>().AddForce(new Vector2(this.xForce, this.yForceUp));
		}
		else if (this.isDoubleDown)
		{
			base.GetComponent<Rigidbody2D>().AddForce(new Vector2(this.xForce, this.yForceDown));
		}
		else
		{
			base.GetComponent<Rigidbody2D>().AddForce(new Vector2(this.xForce, 0f));
		}
	}

	private void toStartPos()
	{
		// Cross pieces are placed by whoever activates them, so they are not moved to the shooter.
		if (this.isCrossA || this.isCrossB || this.isCrossC || this.isCrossD)
		{
			return;
		}
		// SpellsShooter refreshes startPos every frame from its own position.
		base.transform.position = new Vector2(SpellsShooter.shtr.startPos.x, SpellsShooter.shtr.startPos.y);
		base.GetComponent<Rigidbody2D>().freezeRotation = true;
	}

	public void afterHit()
	{
		if (WarcherGame.currentSpellId == WarcherGame.SPELL_ENERGY)
		{
			this.invokeEnergy();
		}
		else if (WarcherGame.currentSpellId == WarcherGame.SPELL_BLACK_HOLE)
		{
			this.invokeBlackHole();
		}
		else if (WarcherGame.currentSpellId == WarcherGame.SPELL_CROSS)
		{
			// Only the main cross projectile splits; the pieces themselves fall through to end
			// normally.
			if (!this.isCrossA && !this.isCrossB && !this.isCrossC && !this.isCrossD)
			{
				this.invokeCross();
			}
		}
		else
		{
			// A bubble's first hit stops it and plays the pop animation, then returns before the
			// collider is disabled. bubbleUp is reset on the next activation.
			if (this.isBubble && this.bubbleUp)
			{
				this.bubbleUp = false;
				base.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
				base.GetComponent<Animator>().Play("MagicAtkBubblePop");
				return;
			}
			if (this.isWave)
			{
				this.canMove = false;
			}
		}
		base.GetComponent<BoxCollider2D>().enabled = false;
		this.Delete();
	}

	public void Delete()
	{
		base.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		this.anim.Play("end");
	}

	private void FixedUpdate()
	{
		if (this.canMove)
		{
			this.waveMovement();
		}
		if (this.isBubble && this.bubbleFly)
		{
			this.movementBubble();
		}
		if (this.isTornado)
		{
			// Once the tornado passes x = 0.2, negative gravity makes it rise.
			if (base.transform.position.x >= 0.2f)
			{
				base.GetComponent<Rigidbody2D>().gravityScale = -1f;
			}
		}
	}

	public void waveMovement()
	{
		// Adds only the change in amplitude·sin(2π·f·t) since the previous step, so the summed
		// offset traces that sine. With amplitude 0.5 and frequency 1, the spell sways 0.5 units
		// along its up axis with a 1 second period.
		base.transform.position += this.amplitude * (Mathf.Sin(6.28318548f * this.frequency * Time.time) - Mathf.Sin(6.28318548f * this.frequency * (Time.time - Time.deltaTime))) * base.transform.up;
		// Forward speed is fixed at 5, while the vertical velocity is kept.
		Vector2 velocity = new Vector2(5f, base.GetComponent<Rigidbody2D>().velocity.y);
		base.GetComponent<Rigidbody2D>().velocity = velocity;
	}

	public void movementBubble()
	{
		Vector2 velocity = new Vector2(this.speedX, base.GetComponent<Rigidbody2D>().velocity.y);
		base.GetComponent<Rigidbody2D>().velocity = velocity;
	}

	/// <summary>
	/// Flips the horizontal speed every 0.2 s and uses negative gravity, so the bubble zigzags
	/// upward while movementBubble applies speedX.
	/// </summary>
	public void activateBubbleUp()
	{
		base.InvokeRepeating("changeDirection", 0f, 0.2f);
		this.bubbleFly = true;
		base.GetComponent<Rigidbody2D>().gravityScale = -1f;
	}

	public void changeDirection()
	{
		this.speedX *= -1f;
	}

	private void invokeBlackHole()
	{
		// The projectile is hidden first, and the effect then takes its current position.
		base.gameObject.SetActive(false);
		GameObject pooledEffect = SpellPoolEffect.spellPoolEffect.getPooledEffect();
		if (pooledEffect == null)
		{
			return;
		}
		pooledEffect.transform.position = base.transform.position;
		pooledEffect.SetActive(true);
	}

	private void invokeEnergy()
	{
		base.gameObject.SetActive(false);
		GameObject pooledEffect = SpellPoolEffect.spellPoolEffect.getPooledEffect();
		if (pooledEffect == null)
		{
			return;
		}
		pooledEffect.transform.position = base.transform.position;
		pooledEffect.SetActive(true);
	}

	/// <summary>
	/// The four pieces are fetched in order from separate pools. If one pool is empty, that piece
	/// and all later ones are not spawned.
	/// </summary>
	private void invokeCross()
	{
		base.gameObject.SetActive(false);
		GameObject pooledCross = SpellPoolEffect.spellPoolEffect.getPooledCross(1);
		if (pooledCross == null)
		{
			return;
		}
		pooledCross.transform.position = base.transform.position;
		pooledCross.SetActive(true);
		GameObject pooledCross2 = SpellPoolEffect.spellPoolEffect.getPooledCross(2);
		if (pooledCross2 == null)
		{
			return;
		}
		pooledCross2.transform.position = base.transform.position;
		pooledCross2.SetActive(true);
		GameObject pooledCross3 = SpellPoolEffect.spellPoolEffect.getPooledCross(3);
		if (pooledCross3 == null)
		{
			return;
		}
		pooledCross3.transform.position = base.transform.position;
		pooledCross3.SetActive(true);
		GameObject pooledCross4 = SpellPoolEffect.spellPoolEffect.getPooledCross(4);
		if (pooledCross4 == null)
		{
			return;
		}
		pooledCross4.transform.position = base.transform.position;
		pooledCross4.SetActive(true);
	}

	/// <summary>
	/// Deactivation is what returns the object to SpellPool for reuse.
	/// </summary>
	public void deleteAfterAnim()
	{
		base.gameObject.SetActive(false);
	}
}
