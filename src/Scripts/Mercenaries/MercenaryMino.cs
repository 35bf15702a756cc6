/*
 * A stationary axe-throwing mercenary with the same Invoke-driven cycle as the elf, plus an
 * isLeaving flag. Once nextLevel sets that flag, resetAttack, attack, rest and setActive all
 * return early, so the cycle ends. When the thrown axe touches the minotaur on its way back, it
 * calls rest, which hides the axe and schedules the next attack.
 */
using UnityEngine;

public class MercenaryMino : MonoBehaviour {

	/// <summary>
	/// The last minotaur to wake owns Instance; the axe steers its return toward it.
	/// </summary>
	public static MercenaryMino Instance;

	[Header("Behavior Variables")]
	public float restTime;

	public GameObject axe;
	private bool isAttacking;
	public Transform axeInitPos;

	public bool isLeaving;

	private Animator myAnimator;

	private GameObject ingameShop;
	private Hero hero;

	private bool isActive = true;

	void Awake () {
		axe.SetActive(false);
		myAnimator = GetComponent<Animator>();
		Instance = this;
	}

	void Start () {
		ingameShop = GameObject.FindWithTag("IngameShop");
		GameObject heroPiv = GameObject.FindWithTag ("Hero");
		hero = heroPiv.GetComponent<Hero> ();
	}
    
	public void resetAttack () {
		if (!isActive) {
			return;
		}

		if (isLeaving) {
			return;
		}

		myAnimator.Play ("Idle");
		Invoke ("attack", 1f);
	}

	public void attack () {
		if (isLeaving) {
			return;
		}

		if (ingameShop.GetComponent<IngameShop>().isShopOpen || hero.isDead || hero.isDefeated) {
			// While play is paused it retries after restTime instead of throwing.
			Invoke("attack", restTime);
		}
		else {
			myAnimator.Play ("Throw");
			// The single axe is moved to the throw point and marked active; MercenaryMinoAxe then
			// flies it right to the limit, up, and back.
			axe.transform.position = axeInitPos.position;
			axe.GetComponent<MercenaryMinoAxe>().isActive = true;
			axe.SetActive (true);

			SoundEffects.Instance.PlayMercMinoAxe();
		}
	}

	public void endAttack () {
		myAnimator.Play ("Idle");
		Invoke ("rest", 1f);
	}

	public void rest () {
		if (isLeaving) {
			return;
		}

		myAnimator.Play ("Rest");
		// The axe is hidden here; rest is also reached when the returning axe touches the
		// minotaur.
		axe.SetActive(false);
		Invoke ("resetAttack", restTime);
	}

	public void setActive () {
		if (isLeaving) {
			return;
		}

		myAnimator.Play ("Idle");
		isActive = true;
		Invoke ("attack", restTime);
	}

	public void nextLevel () {
		isLeaving = true;
		myAnimator.Play ("Exit");
		isActive = true;
	}
}
