/*
 * Drives the wizard hero's animations, spell sparks and attack timing, working with the Hero
 * component on the same object and the shared SpellsShooter. An attack takes two calls:
 * prepareAttack arms a shot unless the shooter is in its delay, and attack fires it once and
 * disarms. The combo and soul strike methods switch physics values or block player control until
 * their matching stop method runs.
 */
using UnityEngine;

public class Wizard : MonoBehaviour {
	public static Wizard wiz;
	private Hero hero;
	private Transform groundDetector;
	private bool shotV = false;
	/// <summary>
	/// Normal gravity and jump force, restored by stopFullCombo. fullCombo replaces them with the
	/// combo pair below.
	/// </summary>
	public float gravScale = 2.5f;
	public float jmpForce = 1050f;
	public float comboGravScale = 3.5f;
	public float comboJmpForce = 1230f;

	private Transform magicSource;
	private Transform magicSpark;

	public Animator anim;
	//############################### SUMMON ###############################

	public int currentSummonId;
	private Transform miniSumP;

	private void Awake()
	{
		wiz = this;
		anim = gameObject.GetComponent<Animator>();
		// Child transforms are looked up by exact name. A missing child leaves its field null, and
		// using it later throws a NullReferenceException.
		magicSource = transform.Find("MagicSource");
		magicSpark = transform.Find("MagicAtkSpark");
		miniSumP = transform.Find("MiniSummonPos");
		hero = GetComponent<Hero>();
	}

	void Start()
	{
		// The spark is placed at the magic source's x and y but at z -10.
		Vector3 pos = magicSource.transform.position;
		pos.z = -10f;
		magicSpark.transform.position = pos;
	}

	public Vector3 getMagicSourcePos()
	{
		return magicSource.transform.position;
	}

	public void playMagicSpark() {
		// The current spell id picks the spark clip. SPELL_WAVE and SPELL_ENERGY share one clip,
		// and any other id plays nothing.
		if (WarcherGame.currentSpellId == WarcherGame.SPELL_DEFA) {
			magicSpark.GetComponent<Animator>().Play("MagicAttackSpark");
		} else if (WarcherGame.currentSpellId == WarcherGame.SPELL_DOUBLE) {
			magicSpark.GetComponent<Animator>().Play("MagicAttackDouble");
		} else if (WarcherGame.currentSpellId == WarcherGame.SPELL_TORNADO) {
			magicSpark.GetComponent<Animator>().Play("MagicAttackTornado");
		} else if (WarcherGame.currentSpellId == WarcherGame.SPELL_BUBBLE) {
			magicSpark.GetComponent<Animator>().Play("MagicAttackBubble");
		} else if (WarcherGame.currentSpellId == WarcherGame.SPELL_BLACK_HOLE) {
			magicSpark.GetComponent<Animator>().Play("MagicAttackBlackHole");
		} else if (WarcherGame.currentSpellId == WarcherGame.SPELL_CROSS) {
			magicSpark.GetComponent<Animator>().Play("MagicAttackCross");
		} else if (WarcherGame.currentSpellId == WarcherGame.SPELL_WAVE) {
			magicSpark.GetComponent<Animator>().Play("MagicAttackWaveSpark");
		} else if (WarcherGame.currentSpellId == WarcherGame.SPELL_ENERGY) {
			magicSpark.GetComponent<Animator>().Play("MagicAttackWaveSpark");
		}
	}

	public void attack()
	{ //Launch de projectile
		// Without a preceding prepareAttack nothing fires, and a second call fires nothing until
		// the wizard is armed again. afterShoot runs before shoot.
		if (!shotV)
			return;
		
		SpellsShooter.shtr.afterShoot();
		SpellsShooter.shtr.shoot();
		shotV = false;
	}

	public void prepareAttack()
	{
		// While the shooter's delay is on, the wizard is neither moved to its attack position nor
		// armed.
		if (SpellsShooter.shtr.isDelay)
			return;
		
		hero.setAtkPos();
		shotV = true;
	}

	public void hasDied()
	{ //Actions executed when Wizard Dies
		anim.Play("wizardDead1");
	}

	public void WizardDefeated()
	{ //Actions executed when Wizard is defeated at the end of the combat
		anim.Play("wizardDefeated1");
	}

	public void fullCombo()
	{
		GetComponent<Rigidbody2D>().gravityScale = comboGravScale;
		hero.jumpForce = comboJmpForce;
	}

	public void stopFullCombo()
	{
		// Restores the configured normal values, not whatever values were in place before
		// fullCombo.
		GetComponent<Rigidbody2D>().gravityScale = gravScale;
		hero.jumpForce = jmpForce;
	}

	public void activateSoulStrike()
	{
		anim.Play("wizardSoulStrike1");
		// Player control stays blocked until deactivateSoulStrike clears the flag.
		LevelManager.Instance.isControlBlocked = true;
	}

	public void deactivateSoulStrike()
	{
		anim.Play("wizardIdle1");
		LevelManager.Instance.isControlBlocked = false;
	}

	//##########################################################################################################################
	//##########################################     SUMMONS METHODS AREA     ##################################################
	//##########################################################################################################################
	public void dismissMiniSummon(int _type)
	{
		if (_type == 1) {
		}
	}

	public Vector3 getMiniSumPos()
	{
		return miniSumP.transform.position;
	}
}
