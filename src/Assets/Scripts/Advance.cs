/*
 * Moves an object sideways through its Rigidbody2D. Each physics step sets the x velocity to
 * direction times speed and keeps y, but x is held at zero while the tagged IngameShop reports the
 * shop open. changeDirection flips the direction and mirrors the sprite.
 */
using UnityEngine;

public class Advance : MonoBehaviour {

	public float speed = 1.5f;
	private float direction = -1f; // -1 = toward the tower (left)
	private GameObject ingameShop;

	void Start () {
		ingameShop = GameObject.FindWithTag("IngameShop");
	}

	void OnEnable () {
		// An object re-enabled while facing right is turned back to the left.
		if (direction > 0){
			changeDirection();
		}
	}

	void FixedUpdate () {
		Rigidbody2D body = GetComponent<Rigidbody2D>();
		if (ingameShop.GetComponent<IngameShop>().isShopOpen){
			body.velocity = new Vector2(0, body.velocity.y);
			return;
		}
		body.velocity = new Vector2(direction * speed, body.velocity.y);
	}

	public void changeDirection(){
		direction *= -1f;
		Vector3 newScale = transform.localScale;
		newScale.x *= -1;
		transform.localScale = newScale;
	}
}
