/*
 * Controls the hero's archer: it reskins its sprites, runs a two-step shot and passes death, combo
 * and soul-strike events on to Shooter, ArrowsPos, ArcherCapes and LevelManager. prepareAttack
 * must run before attack, because attack only fires while shotV is set.
 */
using System;
using UnityEngine;

public class Archer : MonoBehaviour {
	public static Archer arch;
	private Hero hero;
	public Animator anim;
	private bool shotV;
	public string activeSkin = "archerSpr2";

	private void Awake() {
		arch = this;

		anim = gameObject.GetComponent<Animator>();
		hero = GetComponent<Hero>();
	}

	private void Start() {
		ArcherCapes.archerCapes.setActiveCape(WarcherGame.currentCapeId);
	}

	/// <summary>
	/// Loads the texture named by activeSkin from Resources and rebuilds every SpriteRenderer's
	/// sprite from it, keeping the same rect with a centered pivot. A failure on one renderer is
	/// logged and the rest continue.
	/// </summary>
	public void changeSkin() {
		SpriteRenderer[] srArr = GetComponents<SpriteRenderer>();

		Texture2D tex = Resources.Load(activeSkin, typeof(Texture2D)) as Texture2D;

		for (int i = 0; i < srArr.Length; i++) {
			try {
				srArr[i].sprite = Sprite.Create(tex, srArr[i].sprite.rect, new Vector2(0.5f, 0.5f));
				srArr[i].sprite.name = srArr[i].name + "_sprite";
				srArr[i].material.mainTexture = tex;
				srArr[i].material.shader = Shader.Find("Sprites/Default");
			} catch (Exception e) {
				Utils.DebugLog("Skin error: " + e.Message);
			}
		}
	}

	// Update is called once per frame
	private void Update() {
	}

	/// <summary>
	/// Fires only once per prepareAttack: shotV is cleared after the shot, so a second call without
	/// a new prepare does nothing.
	/// </summary>
	public void attack() {
		if (!shotV) {
			return;
		}

		hero.setAtkPos();
		Shooter.shtr.afterShoot();
		ArrowsPos.arPos.hideArrow();
		Shooter.shtr.shoot(Screen.height / 2);
		shotV = false;
	}

	public void prepareAttack() {
		// While Shooter reports a delay, the prepare is skipped and shotV keeps its value.
		if (Shooter.shtr.isDelay) {
			return;
		}

		hero.setAtkPos();
		ArrowsPos.arPos.setAtkPos();
		Shooter.shtr.toShooting(Screen.height / 2);
		shotV = true;
	}

	public void hasDied() {
		anim.enabled = true;
		anim.Play("archerDeath1");
		ArrowsPos.arPos.hideArrow();
	}

	public void ArcherDefeated() {
		anim.enabled = true;
		anim.Play("archerDefeated");
		ArrowsPos.arPos.hideArrow();
	}

	public void fullCombo() {
		Shooter.shtr.applyComboForce();
	}

	public void stopFullCombo() {
		Shooter.shtr.defaultForce();
	}

	public void activateSoulStrike() {
		anim.Play("archerSoulStrike");
		ArcherCapes.archerCapes.sendToBack();
		// Player control stays blocked until deactivateSoulStrike clears the flag.
		LevelManager.Instance.isControlBlocked = true;
	}

	public void deactivateSoulStrike() {
		anim.Play("archerIdle1");
		ArcherCapes.archerCapes.sendToFront();
		LevelManager.Instance.isControlBlocked = false;
	}

	public void setCapeGameOver(int _type) {
		ArcherCapes.archerCapes.setCapeGameOver(_type);
	}

	public void setCapeGettingReady(int _type) {
		ArcherCapes.archerCapes.setCapeGettingReady(_type);
	}
}
