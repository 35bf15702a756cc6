/*
 * Rolls left at speed after summonTime seconds; once no camera sees it, it returns to its start
 * point, stops and schedules the next roll.
 */
using UnityEngine;

public class Tumbleweed : MonoBehaviour {

	private Vector2 initPos;
	public float speed;
	private Rigidbody2D myRigidBody;
	private Vector2 movement; // movement of the enemy.
	public float summonTime = 8;
	
	// Use this for initialization
	void Start () {
		myRigidBody = GetComponent<Rigidbody2D>();
		initPos = transform.position;
		Invoke("walk", summonTime);
	}
	
	public void walk() {
		movement = new Vector2(-speed, myRigidBody.velocity.y);
		myRigidBody.velocity = movement;
	}
	
	void OnBecameInvisible() {
			transform.position = initPos;
			myRigidBody.velocity = Vector2.zero;
			Invoke("walk", summonTime);
	}
	
}
