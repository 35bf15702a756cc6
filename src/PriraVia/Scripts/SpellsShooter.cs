/*
 * Fires spells for the hero from this object's position. Update copies the position into startPos,
 * which spells read when they are placed. shoot takes an inactive spell from SpellPool; for the
 * beam type it triggers SpellKillerBeam instead of activating the spell. The double type also
 * activates a pooled second shot. FixedUpdate clears the shot cooldown and, after afterShoot,
 * returns the hero to idle once afterShootDelay has passed since the last shot.
 */
using UnityEngine;

public class SpellsShooter : MonoBehaviour
{
	public static SpellsShooter shtr;

	private Hero hero;

	private bool isAfterShoot;

	public bool shooting;

	private float lastFireTime;

	public Vector2 startPos;

	public bool isDelay;

	public float shootDelay = 0.5f;

	public float afterShootDelay = 0.2f;

	private void Awake()
	{
		SpellsShooter.shtr = this;
		this.hero = base.GetComponent<Hero>();
	}

	private void OnDestroy()
	{
		SpellsShooter.shtr = null;
	}

	private void Update()
	{
		this.startPos = base.transform.position;
	}

	public void shoot()
	{
		GameObject pooledSpell = SpellPool.spPool.getPooledSpell();
		// An empty pool cancels the shot. This also applies to the beam type, which still needs a
		// free pooled spell to fire.
		if (pooledSpell == null)
		{
			return;
		}
		if (WarcherGame.currentSpellId != WarcherGame.SPELL_BEAM)
		{
			// Activating the spell runs its OnEnable, which moves it to startPos and applies its
			// force. The position set just after replaces that start point with the magic source.
			pooledSpell.SetActive(true);
			if (WarcherGame.currentSpellId == WarcherGame.SPELL_BIG)
			{
				SoundEffects.Instance.playFireDropSound();
			}
			else
			{
				SoundEffects.Instance.playMageAtk();
			}
			pooledSpell.transform.position = Wizard.wiz.getMagicSourcePos();
			Wizard.wiz.playMagicSpark();
		}
		if (WarcherGame.currentSpellId == WarcherGame.SPELL_BEAM)
		{
			SoundEffects.Instance.playKillerBeam();
			SpellKillerBeam.killerBeam.activate();
		}
		// Starts both timers checked in FixedUpdate.
		this.lastFireTime = Time.time;
		this.isDelay = true;
		this.shooting = false;
		if (WarcherGame.currentSpellId == WarcherGame.SPELL_DOUBLE)
		{
			GameObject pooledEffect = SpellPoolEffect.spellPoolEffect.getPooledEffect();
			if (pooledEffect == null)
			{
				return;
			}
			pooledEffect.SetActive(true);
			pooledEffect.transform.position = Wizard.wiz.getMagicSourcePos();
		}
	}

	private void FixedUpdate()
	{
		if (this.isDelay && Time.time > this.lastFireTime + this.shootDelay)
		{
			this.isDelay = false;
		}
		// Timed from the last shot. If afterShoot is called with no recent shot, the hero goes
		// idle on the next physics step.
		if (this.isAfterShoot && Time.time > this.lastFireTime + this.afterShootDelay)
		{
			this.toIdle();
		}
	}

	public void toIdle()
	{
		this.hero.setIdle();
		this.isAfterShoot = false;
	}

	public void afterShoot()
	{
		this.isAfterShoot = true;
	}
}
