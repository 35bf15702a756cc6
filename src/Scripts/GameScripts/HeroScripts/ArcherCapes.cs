/*
 * Draws the archer's cape and applies its effect. setActiveCape copies one colour's sprite set
 * into the capeActive fields and, for red or green, schedules healHero on a repeating timer.
 * Update then chooses among those sprites and sets the cape's z depth each frame from the Hero's
 * state flags. The game-over and getting-ready methods and the depth methods do nothing until a
 * cape colour has been chosen.
 */
using System.Collections;
using UnityEngine;

public class ArcherCapes : MonoBehaviour {
	public static ArcherCapes archerCapes;

	public int capeType;
	public float healTime1;
	public float healTime2;

	public Sprite capeRed1;
	public Sprite capeRed2;
	public Sprite capeRed3;
	public Sprite capeRedDead1;
	public Sprite capeRedDead2;
	public Sprite capeRedDefEnd;
	public Sprite capeRedGR1;
	public Sprite capeRedGR2;

	public Sprite capeYellow1;
	public Sprite capeYellow2;
	public Sprite capeYellow3;
	public Sprite capeYellowDead1;
	public Sprite capeYellowDead2;
	public Sprite capeYellowDefEnd;
	public Sprite capeYellowGR1;
	public Sprite capeYellowGR2;

	public Sprite capeGreen1;
	public Sprite capeGreen2;
	public Sprite capeGreen3;
	public Sprite capeGreenDead1;
	public Sprite capeGreenDead2;
	public Sprite capeGreenDefEnd;
	public Sprite capeGreenGR1;
	public Sprite capeGreenGR2;

	public Sprite capeActive1;
	public Sprite capeActive2;
	public Sprite capeActive3;
	public Sprite capeActiveDead1;
	public Sprite capeActiveDead2;
	public Sprite capeActiveDefEnd;
	public Sprite capeActiveGR1;
	public Sprite capeActiveGR2;

	private Hero hero;
	private Transform lifePlus;
	private GameObject ingameShop;

	public bool haveCape = false;

	private void Awake() {
		archerCapes = this;
	}

	// Use this for initialization
	private void Start() {
		var heroObj = GameObject.FindWithTag("Hero");
		hero = heroObj.GetComponent<Hero>();

		lifePlus = transform.Find("heal");
		lifePlus.gameObject.SetActive(false);

		ingameShop = GameObject.FindWithTag("IngameShop");
	}

	public void setActiveCape(int _type) {
		// Type 0 nulls only the three pose sprites; the other active sprites and haveCape keep
		// their values. A type that matches no colour changes nothing.
		if (_type == 0) {
			capeActive1 = null;
			capeActive2 = null;
			capeActive3 = null;
		}

		if (_type == WarcherGame.CAPE_RED) {
			haveCape = true;

			capeActive1 = capeRed1;
			capeActive2 = capeRed2;
			capeActive3 = capeRed3;
			capeActiveDead1 = capeRedDead1;
			capeActiveDead2 = capeRedDead2;
			capeActiveDefEnd = capeRedDefEnd;
			capeActiveGR1 = capeRedGR1;
			capeActiveGR2 = capeRedGR2;

			// Red heals first after healTime1 seconds and then every healTime1 seconds. Green does
			// the same with healTime2, and yellow cancels any pending heals.
			InvokeRepeating("healHero", healTime1, healTime1);
		} else if (_type == WarcherGame.CAPE_YELLOW) {
			haveCape = true;

			capeActive1 = capeYellow1;
			capeActive2 = capeYellow2;
			capeActive3 = capeYellow3;
			capeActiveDead1 = capeYellowDead1;
			capeActiveDead2 = capeYellowDead2;
			capeActiveDefEnd = capeYellowDefEnd;
			capeActiveGR1 = capeYellowGR1;
			capeActiveGR2 = capeYellowGR2;

			CancelInvoke("healHero");
		} else if (_type == WarcherGame.CAPE_GREEN) {
			haveCape = true;

			capeActive1 = capeGreen1;
			capeActive2 = capeGreen2;
			capeActive3 = capeGreen3;
			capeActiveDead1 = capeGreenDead1;
			capeActiveDead2 = capeGreenDead2;
			capeActiveDefEnd = capeGreenDefEnd;
			capeActiveGR1 = capeGreenGR1;
			capeActiveGR2 = capeGreenGR2;

			InvokeRepeating("healHero", healTime2, healTime2);
		}
	}

	public void healHero() {
		// No heal happens while the in-game shop is open. Otherwise the heal marker shows for half
		// a second through hideLifePlus, which is started by name, so renaming that coroutine
		// breaks the hiding.
		if (ingameShop.GetComponent<IngameShop>().isShopOpen) {
			return;
		}

		lifePlus.gameObject.SetActive(true);
		StartCoroutine("hideLifePlus");
		SoundEffects.Instance.playMiniSummonHeal();
		LifeManager.lifeMngr.increceLife();
	}

	public IEnumerator hideLifePlus() {
		yield return new WaitForSeconds(0.5f);
		lifePlus.gameObject.SetActive(false);
	}

	public void setCapeGameOver(int _type) {
		if (!haveCape) {
			return;
		}

		// Values 1 and 2 select the two death frames and 3 the defeat end frame; other values
		// leave the sprite unchanged.
		switch (_type) {
			case 1:
				GetComponent<SpriteRenderer>().sprite = capeActiveDead1;
				break;

			case 2:
				GetComponent<SpriteRenderer>().sprite = capeActiveDead2;
				break;

			case 3:
				GetComponent<SpriteRenderer>().sprite = capeActiveDefEnd;
				break;
		}
	}

	public void setCapeGettingReady(int _type) {
		if (!haveCape) {
			return;
		}

		switch (_type) {
			case 1:
				sendToFront();
				GetComponent<SpriteRenderer>().sprite = capeActiveGR1;
				break;

			case 2:
				sendToFront();
				GetComponent<SpriteRenderer>().sprite = capeActiveGR2;
				break;
		}
	}

	public void sendToFront() {
		if (!haveCape) {
			return;
		}

		Vector3 tempPos = transform.position;
		// The front depth is -2.5; sendToBack uses -1.
		tempPos.z = -2.5f;
		transform.position = tempPos;
	}

	public void sendToBack() {
		if (!haveCape) {
			return;
		}

		Vector3 tempPos = transform.position;
		tempPos.z = -1f;
		transform.position = tempPos;
	}

	// Update is called once per frame
	private void Update() {
		// Hiding the renderer is one-way in this class; nothing here enables it again.
		if (hero.isDefeated || hero.isDead) {
			GetComponent<SpriteRenderer>().enabled = false;
			return;
		}

		// While the hero is getting ready, the frame set by setCapeGettingReady is left as it is.
		if (hero.isDefeated || hero.isDead || hero.isGettingReady) {
			return;
		}

		// Priority: victory or soul strike only moves the cape back. In the air it uses pose 2
		// while aiming and pose 3 otherwise. On the ground it uses pose 2 while aiming and pose 1
		// while drinking or idle. Any other state keeps the current sprite.
		if (hero.isVictory || hero.isDoingSS) {
			sendToBack();
		} else if (!hero.isGrounded) {
			if (hero.isPreparing || hero.isAttacking) {
				GetComponent<SpriteRenderer>().sprite = capeActive2;
				sendToFront();
			} else {
				GetComponent<SpriteRenderer>().sprite = capeActive3;
				sendToFront();
			}
		} else if (hero.isPreparing || hero.isAttacking) {
			GetComponent<SpriteRenderer>().sprite = capeActive2;
			sendToFront();
		} else if (hero.isDrinking || hero.idle) {
			GetComponent<SpriteRenderer>().sprite = capeActive1;
			sendToFront();
		}
	}
}
