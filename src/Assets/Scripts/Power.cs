/*
 * A pooled projectile that flies right at speed and hides after lifeTime. On a hit,
 * deleteAfterAnim stops it, plays PowerHit and hides it after hitAnimTime instead.
 */
using UnityEngine;

public class Power : MonoBehaviour {

	public float speed = 10f;
	public float lifeTime = 2f;
	public float hitAnimTime = 0.3f;

	void OnEnable () {
		GetComponent<Rigidbody2D>().velocity = new Vector2(speed, 0);
		Invoke("Delete", lifeTime);
	}

	void OnDisable () {
		CancelInvoke("Delete");
	}

	public void deleteAfterAnim(){
		// Cancels the lifetime timer so it cannot hide the object partway through the hit
		// animation.
		CancelInvoke("Delete");
		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		GetComponent<Animator>().Play("PowerHit");
		Invoke("Delete", hitAnimTime);
	}

	private void Delete(){
		gameObject.SetActive(false);
	}
}
