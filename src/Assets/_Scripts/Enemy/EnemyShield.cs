/*
 * A shield sprite that rides on its enemy until dropShield detaches it. It then falls at fallSpeed
 * and fades linearly to nothing over fadeTime before hiding. For example, 0.25 s after the drop
 * with a fadeTime of 0.5, alpha is 0.5.
 */
using UnityEngine;

public class EnemyShield : MonoBehaviour {

	public float fallSpeed = 4f;
	public float fadeTime = 0.5f;
	private bool dropped;
	private float dropTime;
	private SpriteRenderer sprShield;

	void Awake () {
		sprShield = GetComponent<SpriteRenderer>();
	}

	void OnEnable () {
		dropped = false;
		// A pooled shield comes back fully opaque.
		setAlpha(1f);
	}

	void Update () {
		if (!dropped) {
			return;
		}
		Vector3 pos = transform.position;
		pos.y -= fallSpeed * Time.deltaTime;
		transform.position = pos;
		setAlpha(1f - (Time.time - dropTime) / fadeTime);

		if (Time.time > dropTime + fadeTime) {
			gameObject.SetActive(false);
		}
	}

	private void setAlpha(float _alpha){
		Color col = sprShield.color;
		col.a = _alpha;
		sprShield.color = col;
	}

	public void dropShield(){
		if (dropped) {
			return;
		}
		dropped = true;
		dropTime = Time.time;
		// World position is kept, so the shield falls from where it was instead of following the
		// enemy.
		transform.SetParent(null, true);
	}
}
