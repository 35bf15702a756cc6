/*
 * Fires the hero's pooled arrows toward a touch height. shoot takes an arrow from ArrowPool,
 * stores the start pose and launch force in public fields, and activates it; for the double arrow
 * type it repeats this for a second arrow. After a shot, FixedUpdate lifts the fire delay after
 * shootDelay. Once afterShoot is called, it returns the hero to idle after afterShootDelay unless
 * new aiming has begun.
 */
using UnityEngine;

public class Shooter : MonoBehaviour {
	public static Shooter shtr;
	private Hero hero;

	public bool shooting;
	public bool isDelay;
	private bool isAfterShoot;
	private float lastFireTime;
	public float shootDelay = 0.5f;
	public float afterShootDelay = 0.2f;

	//Launch values read by Arrow when a pooled arrow is fired
	public Vector3 startPos;
	public Quaternion startRot;
	public float xForce;
	public float yForce;
	public float gravScale = 0.5f;

	private float force;
	public float shootForce = 1500f;
	public float comboForce = 2200f;
	public float aimRange = 0.6f;
	public float doubleSpread = 40f;

	private void Awake() {
		shtr = this;
		hero = GetComponent<Hero>();
		force = shootForce;
	}

	private void OnDestroy() {
		shtr = null;
	}

	private void FixedUpdate() {
		if (isDelay && Time.time > lastFireTime + shootDelay) {
			isDelay = false;
		}

		if (isAfterShoot && Time.time > lastFireTime + afterShootDelay) {
			toIdle();
		}
	}

	//Screen.height / 2 shoots straight ahead, higher aims up, lower aims down
	private void aim(float _touchY) {
		float half = Screen.height / 2.0f;
		// Example: with Screen.height 1000 and aimRange 0.6, a touch at y 750 gives (1, 0.3),
		// about (0.958, 0.287) once normalized, so at force 1500 xForce is about 1437 and yForce
		// about 431.
		Vector3 dir = new Vector3(1.0f, (_touchY - half) / half * aimRange, 0).normalized;
		xForce = dir.x * force;
		yForce = dir.y * force;
	}

	public void toShooting(float _touchY) {
		shooting = true;
		aim(_touchY);
	}

	public void shoot(float _touchY) {
		if (isDelay) {
			return;
		}

		GameObject arrow = ArrowPool.arrPool.getPooledArrow();
		if (arrow == null) {
			return;
		}

		aim(_touchY);
		startPos = transform.position;
		startRot = transform.rotation;
		arrow.SetActive(true);

		// The launch fields are shared, so aim is rerun with the touch moved up by doubleSpread
		// before the second arrow is activated.
		if (WarcherGame.currentArrowId == WarcherGame.ARROW_DOUBLE) {
			GameObject second = ArrowPool.arrPool.getPooledArrow();
			if (second != null) {
				aim(_touchY + doubleSpread);
				second.SetActive(true);
			}
		}

		SoundEffects.Instance.PlayShoot();
		lastFireTime = Time.time;
		isDelay = true;
		shooting = false;
	}

	public void afterShoot() {
		isAfterShoot = true;
	}

	private void toIdle() {
		isAfterShoot = false;
		// If toShooting has run since the shot, the hero stays in the shooting pose.
		if (!shooting) {
			hero.setIdle();
		}
	}

	public void applyComboForce() {
		// The new force takes effect at the next aim call.
		force = comboForce;
	}

	public void defaultForce() {
		force = shootForce;
	}
}
