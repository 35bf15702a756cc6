/*
 * Sends the object upward at speed when it starts. The first time it leaves a Ground trigger, it
 * stops, plays LookAround, and after 2.5 seconds plays Idle and moves down.
 */
using UnityEngine;

public class Kleptocat : MonoBehaviour {

	bool isOnSurface;

	public float direction = 1;

	public float speed;
	
	private int UP = 1;
	private int DOWN = -1;

	private Animator myAnim;
	private Rigidbody2D myRigidBody;

	// Use this for initialization
	void Start () {
		
		myAnim = GetComponent<Animator> ();

		myRigidBody = GetComponent<Rigidbody2D> ();


		move (UP);
	}

	void OnTriggerExit2D(Collider2D _col){

		if (_col.gameObject.tag == "Ground" && !isOnSurface) {

			myRigidBody.velocity = Vector2.zero;

			isOnSurface = true;
			myAnim.Play ("LookAround");

			Invoke ("end", 2.5f);
		}
	}

	public void end(){

		myAnim.Play ("Idle");

		move (DOWN);
	}

	/// <summary>
	/// Keeps the current horizontal velocity and sets the vertical one to _direction times speed.
	/// For example, DOWN with speed 3 gives y = -3.
	/// </summary>
	public void move(int _direction){
		
		Vector2 myVelocity = new Vector2 (GetComponent<Rigidbody2D>().velocity.x, _direction * speed);
		
		myRigidBody.velocity = myVelocity;
	}
}
