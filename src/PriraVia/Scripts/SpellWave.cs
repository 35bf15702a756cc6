/*
 * Moves a pooled projectile forward at a fixed speed while it sways sideways along a sine curve.
 * OnEnable places it at the shooter's start position, turns on movement, schedules Delete after
 * disappearTime, and shows the trail particles only during a full combo. afterHit and the timed
 * Delete both stop the movement and play the "end" animation. deleteAfterAnim then deactivates the
 * object.
 */
using UnityEngine;

public class SpellWave : MonoBehaviour
{
	private Animator anim;

	private Vector3 pos;

	private Vector3 axis;

	private bool canMove;

	public Transform cmbParticles;

	public float disappearTime = 3f;

	public float hitPower = 1f;

	public float xForce = 5f;

	public int spellTypeId = 1;

	public float speed = 3f;

	public float magnitude = 1.5f;

	private float amplitude = 0.5f;

	private float frequency = 1f;

	private void OnEnable()
	{
		this.canMove = false;
		// Stores the start point and the up axis when the object is activated. shootSin reads
		// these values.
		this.pos = new Vector2(SpellsShooter.shtr.startPos.x, SpellsShooter.shtr.startPos.y);
		this.axis = base.transform.up;
		this.fire();
		this.anim = base.GetComponent<Animator>();
		base.Invoke("Delete", this.disappearTime);
		base.GetComponent<BoxCollider2D>().enabled = true;
		this.cmbParticles = base.transform.Find("ArrowTrailParticles");
		this.cmbParticles.GetComponent<ParticleSystem>().Stop();
		if (ComboManager.Instance.isFullCombo() && base.isActiveAndEnabled)
		{
			this.cmbParticles.GetComponent<ParticleSystem>().Play();
		}
	}

	private void OnDisable()
	{
		// Cancels a pending timed Delete so a reused object starts clean.
		base.CancelInvoke();
	}

	public void fire()
	{
		this.toStartPos();
		this.canMove = true;
	}

	private void toStartPos()
	{
		base.transform.position = new Vector2(SpellsShooter.shtr.startPos.x, SpellsShooter.shtr.startPos.y);
		base.GetComponent<Rigidbody2D>().freezeRotation = true;
		// Zero gravity keeps the path a pure sine around a straight line.
		base.GetComponent<Rigidbody2D>().gravityScale = 0f;
	}

	public void afterHit()
	{
		base.GetComponent<BoxCollider2D>().enabled = false;
		this.Delete();
	}

	public void Delete()
	{
		// Stopping the movement keeps FixedUpdate from restoring the velocity that was just
		// zeroed.
		this.canMove = false;
		base.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		this.anim.Play("end");
	}

	private void FixedUpdate()
	{
		if (this.canMove)
		{
			this.waveMovement();
		}
	}

	private void shootSin()
	{
		this.pos += base.transform.right * Time.deltaTime * this.speed;
		Vector3 position = this.pos + this.axis * Mathf.Sin(Time.time * this.frequency) * this.magnitude;
		position.z = 0f;
		base.GetComponent<Rigidbody2D>().position = position;
	}

	public void waveMovement()
	{
		// Adds the step-to-step change of 0.5·sin(2π·t) along the up axis, so the offset sways
		// ±0.5 units with a 1 s period at the default amplitude and frequency.
		base.transform.position += this.amplitude * (Mathf.Sin(6.28318548f * this.frequency * Time.time) - Mathf.Sin(6.28318548f * this.frequency * (Time.time - Time.deltaTime))) * base.transform.up;
		Vector2 velocity = new Vector2(5f, base.GetComponent<Rigidbody2D>().velocity.y);
		base.GetComponent<Rigidbody2D>().velocity = velocity;
	}

	public void deleteAfterAnim()
	{
		base.gameObject.SetActive(false);
	}
}
