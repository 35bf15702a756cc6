/*
 * A cutscene dog runs right until x reaches -3.2, then stands still playing "TomasaWow".
 * stopBarking mirrors the sprite and sends the dog left at 5.5 instead of 4.5. playBark only plays
 * the bark sound.
 */
using UnityEngine;

public class Tomasa : MonoBehaviour {

	public   static Tomasa tomasa 	;

	private bool isBarking;
	private bool isStop;

	private bool isRunning		= true;
	private bool isFacingRight 	= true;

	private float speed = 4.5f			;


	void Awake () {
		
	}
	void Start () {
		
	}
	void Update () {
		if (!isStop) {
			// isStop lets the stop fire once, because right after stopBarking the dog is still at
			// x >= -3.2 and would halt again.
			if (this.transform.position.x >= -3.2f) {
				isStop = true;
				isRunning = false;
				isBarking = true;
			}
		}

		if (isRunning) {
			running ();			
			GetComponent<Animator>().Play("TomasaRun");
		}
		if (isBarking) {
			// Zeroing velocity every frame keeps the dog in place for as long as it barks.
			GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
			GetComponent<Animator>().Play("TomasaWow");
		}
    }

	public void running(){
		Vector2 myVelocity;
		if (isFacingRight) {
			// Only horizontal speed is set, and the existing y velocity is kept.
			myVelocity = new Vector2 (speed, GetComponent<Rigidbody2D> ().velocity.y);
		}
		else
		{
			myVelocity = new Vector2 (-speed, GetComponent<Rigidbody2D> ().velocity.y);
		}
		GetComponent<Rigidbody2D> ().velocity = myVelocity;
	}

	public void stopBarking(){
		Vector3 localScale = transform.localScale;
		localScale.x *= -1;
		transform.localScale = localScale;
		isFacingRight = false;
		isRunning = true;
		isBarking = false;
		speed = 5.5f;
	}
	public void playBark(){
		SoundEffects.Instance.playBarkSound ();
	}
}
