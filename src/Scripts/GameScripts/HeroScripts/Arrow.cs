/*
 * Runs one pooled arrow from launch to removal. Each activation fires it from the Shooter's start
 * pose with the Shooter's force and gravity, schedules its own deactivation after disappearTime,
 * and starts a combo trail at combo levels 2 and 3. FixedUpdate turns the arrow to follow its
 * velocity. On collision it stops moving and, depending on its type, disappears, relaunches or is
 * replaced by an effect from ArrowPoolEffects.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {
	public Transform fireDrop;
	public Transform explotionIns;
	public Transform lightningIns;
	public Transform dancingArrow;
	public Transform comboParticles;
	public float disappearTime = 3.0f;
	public float hitPower = 1.0f;
	public int arrowTypeId = WarcherGame.ARROW_DEFA;
	private Vector2 lastVelocity;
	private Vector2 acceleration;
	private float savedAngularVelocity;

	public Transform cmbParticlesL1;
	public Transform cmbParticlesL2;

	public bool arrowReflected = false;

	private void OnEnable() {
		fire();
		arrowReflected = false;
		// The timer caps the arrow's lifetime; OnDisable cancels it so a reused instance is not
		// switched off by an old timer.
		Invoke("Delete", disappearTime);
		cmbParticlesL1 = transform.Find("ArrowTrailParticles");
		// Both trails are stopped first so a reused arrow does not carry over the previous shot's
		// trail; children with these names must exist.
		cmbParticlesL1.GetComponent<ParticleSystem>().Stop();

		cmbParticlesL2 = transform.Find("ArrowTrailParticles2");
		cmbParticlesL2.GetComponent<ParticleSystem>().Stop();

		if (ComboManager.Instance.isFullCombo() && isActiveAndEnabled) {
			switch (ComboManager.Instance.comboLevel) {
				case 2:
					cmbParticlesL1.GetComponent<ParticleSystem>().Play();
					break;

				case 3:
					cmbParticlesL2.GetComponent<ParticleSystem>().Play();
					break;
			}
		}
	}

	private void FixedUpdate() {
		rotateArrow();
	}

	public void afterHit() {
		if (arrowTypeId == WarcherGame.ARROW_FIRE) {
			invokeFire();
		} else if (arrowTypeId == WarcherGame.ARROW_EXP) {
			invokeExplotion();
		} else if (arrowTypeId == WarcherGame.ARROW_DANCE) {
			fireAgain();
		} else if (arrowTypeId == WarcherGame.ARROW_LIGHT) {
			invokeLightning();
		} else if (arrowTypeId == WarcherGame.ARROW_BIG3) {
		} else {
			Delete();
		}
	}

	private void OnCollisionEnter2D(Collision2D _col) {
		GetComponent<Rigidbody2D>().freezeRotation = true;
		GetComponent<Rigidbody2D>().isKinematic = true;
		// Dance and BIG3 are checked against the global currentArrowId and removed at once. Every
		// other type goes through afterHit, which switches on this arrow's own arrowTypeId.
		if (WarcherGame.currentArrowId == WarcherGame.ARROW_DANCE || WarcherGame.currentArrowId == WarcherGame.ARROW_BIG3) {
			Delete();
		} else {
			afterHit();
		}
	}

	private void OnDisable() {
		CancelInvoke();
	}

	public void fire() {
		toStartPos();
		// Resetting the x scale to 1 undoes the flip that reflectArrow may have left from an
		// earlier use.
		Vector3 tempScale = transform.localScale;
		tempScale.x = 1.0f;
		transform.localScale = tempScale;

		GetComponent<Rigidbody2D>().gravityScale = Shooter.shtr.gravScale;
		GetComponent<Rigidbody2D>().AddForce(new Vector2(Shooter.shtr.xForce, Shooter.shtr.yForce));
	}

	public void fireAgain() {
		GetComponent<Rigidbody2D>().velocity = Vector3.zero;
		GetComponent<Rigidbody2D>().gravityScale = Shooter.shtr.gravScale;
		GetComponent<Rigidbody2D>().AddForce(new Vector2(Shooter.shtr.xForce, Shooter.shtr.yForce));
	}

	private void invokeFire() {
		Utils.DebugLog(string.Empty);
		gameObject.SetActive(false);
		dropFire();
	}

	public void dropFire() {
		var cDrop = ArrowPoolEffects.arrowPoolEffect.getPooledEffect();

		if (cDrop == null) {
			return;
		}

		cDrop.transform.position = transform.position;
		cDrop.SetActive(true);
		SoundEffects.Instance.playFireDropSound();
	}

	private void invokeExplotion() {
		SoundEffects.Instance.playExplosionArrow();
		gameObject.SetActive(false);

		// If every pooled effect is busy, or the current arrow type has no effects, nothing
		// appears, though the sound still plays.
		var cDrop = ArrowPoolEffects.arrowPoolEffect.getPooledEffect();

		if (cDrop == null) {
			return;
		}

		cDrop.transform.position = transform.position;
		cDrop.SetActive(true);
	}

	private void invokeLightning() {
		SoundEffects.Instance.playLightningArrow();
		gameObject.SetActive(false);

		var cDrop = ArrowPoolEffects.arrowPoolEffect.getPooledEffect();

		if (cDrop == null) {
			return;
		}

		cDrop.transform.position = transform.position;
		cDrop.SetActive(true);
	}

	public void activateComboParticles() {
		particlesFollow();
	}

	public void particlesFollow() {
	}

	private void toStartPos() {
		// The arrow starts one unit lower in z than the Shooter's start point, with gravity off
		// until fire sets it.
		transform.position = new Vector3(Shooter.shtr.startPos.x, Shooter.shtr.startPos.y, Shooter.shtr.startPos.z - 1);
		transform.rotation = Shooter.shtr.startRot;
		GetComponent<Rigidbody2D>().freezeRotation = false;
		GetComponent<Rigidbody2D>().isKinematic = false;
		GetComponent<Rigidbody2D>().gravityScale = 0.0f;
	}

	public void Delete() {
		gameObject.SetActive(false);
	}

	private void rotateArrow() {
		if (GetComponent<Rigidbody2D>().velocity.y == 0 || GetComponent<Rigidbody2D>().velocity.y == 0) {
			return;
		}

		// The angle is atan(vy/vx) in degrees, so it stays between -90 and 90; a velocity of (4,
		// 4) gives 45 and (4, -4) gives -45.
		float tangent = Mathf.Atan(GetComponent<Rigidbody2D>().velocity.y / GetComponent<Rigidbody2D>().velocity.x);
		tangent *= Mathf.Rad2Deg;
		Vector3 tempRot = transform.eulerAngles;
		tempRot.z = tangent;
		transform.eulerAngles = tempRot;
	}

	public void reflectArrow() {
		arrowReflected = true;
		Vector3 tempScale = transform.localScale;
		tempScale.x = -1.0f;
		transform.localScale = tempScale;
		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		// Flips the sprite and pushes the arrow back with half the horizontal and one and a half
		// times the vertical launch force, both negated; forces of 300 and 200 give (-150, -300).
		GetComponent<Rigidbody2D>().AddForce(new Vector2(-Shooter.shtr.xForce / 2.0f, -Shooter.shtr.yForce * 1.5f));
	}
}
