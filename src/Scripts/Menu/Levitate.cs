/*
 * Bobs a body up and down. Each frame its velocity is set straight to speedY, whose sign flips
 * every levitateSpeed seconds, which also removes any sideways motion.
 */
using UnityEngine;

public class Levitate : MonoBehaviour {

	public float speedY;
	public float levitateSpeed;

	Vector2 movement;

	void Start () {
		InvokeRepeating("changeDirection",0f,levitateSpeed);
	}

	void Update () {
		levitate();
	}

	public void levitate(){
		movement = new Vector2 (0f,speedY);
		GetComponent<Rigidbody2D> ().velocity = movement;
	}

	public void changeDirection(){
		speedY = speedY * -1f;
	}
}
