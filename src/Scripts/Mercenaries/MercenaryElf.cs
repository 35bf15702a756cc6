/*
 * A stationary archer mercenary whose attack cycle is a chain of delayed Invoke calls. setActive
 * schedules attack and attack fires the arrow; endAttack leads to rest, rest to resetAttack, and
 * resetAttack schedules the next attack. While the shop is open or the hero is dead or defeated,
 * attack only reschedules itself after restTime.
 */
using UnityEngine;

public class MercenaryElf : MonoBehaviour {

	[Header("Behavior Variables")]
	public float restTime;

	public GameObject arrow;

	private bool isAttacking;
	public Transform arrowInitPos;

	private Animator myAnimator;

	private GameObject ingameShop;
	private Hero hero;

	private bool isActive = true;

	void Awake () {
		// The arrow starts hidden and the same object is reused for every shot.
		arrow.SetActive(false);
		myAnimator = GetComponent<Animator>();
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
		myAnimator.Play ("Idle");
		Invoke ("attack", 1f);
	}

	public void attack () {
		if (ingameShop.GetComponent<IngameShop>().isShopOpen || hero.isDead || hero.isDefeated) {
			Invoke("attack", restTime);
		}
		else {
			myAnimator.Play ("Attack");
			// The one arrow is moved back to the launch point and reactivated, so a new shot takes
			// over any arrow still in flight.
			arrow.transform.position = arrowInitPos.position;
			arrow.GetComponent<MercenaryElfArrow>().isActive = true;
			arrow.SetActive (true);

			SoundEffects.Instance.PlayMercElfShoot();
		}
	}

	public void endAttack () {
		myAnimator.Play ("Idle");
		Invoke ("rest", 1f);
	}

	public void rest () {
		myAnimator.Play ("Rest");
		Invoke ("resetAttack", restTime);
	}

	public void setActive () {
		myAnimator.Play ("Walk");
		isActive = true;
		Invoke ("attack", restTime);
	}

	public void nextLevel () {
		myAnimator.Play ("Exit");
		isActive = true;
	}
}
