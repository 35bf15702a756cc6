/*
 * Drives a cutscene guest that walks right under Rigidbody2D velocity until its x reaches -3.2,
 * then stands still and loops its action animation until stopAction turns it around to leave left
 * at leaveSpeed. Animation states are built from charName plus "_walk" or "_action", so the
 * Animator needs both. A dwarf never stops and keeps the walk started in Awake. doAction spawns a
 * projectile at throwPos when canThrow is set, and it always plays actionSnd.
 */
using UnityEngine;

public class SpecialGuest : MonoBehaviour {

	private bool isDoingAction;
	private bool isStop;

	private bool isRunning			= true;
	private bool isFacingRight 		= true;

	public string charName				;

	public AudioClip actionSnd			;

	public float speed					= 4.5f;
	public float leaveSpeed 			= 5.5f;

	[Header("Type")]
	public bool canThrow 				;
	public bool isDwarf					;

	public GameObject projectile		;
	public Transform throwPos 			;

	void Awake(){
		GetComponent<Animator>().Play(charName+"_walk");
	}
	void Update () {
		// A dwarf returns here, so the stop check and the per-frame animation calls below never
		// run for it.
		if(isDwarf)
		{
			running ();
			return;
		}
		else
		{
			if (!isStop) {
				// isStop makes the stop happen only once: right after stopAction the guest is
				// still at x >= -3.2, and without the flag it would halt again at once.
				if (this.transform.position.x >= -3.2f) {
					isStop = true;
					isRunning = false;
					isDoingAction = true;
				}
			}
		}

		if (isRunning) {
			running ();			
			GetComponent<Animator>().Play(charName+"_walk");
		}
		if (isDoingAction) {
			// Velocity is zeroed every frame during the action, so the guest cannot drift.
			GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
			GetComponent<Animator>().Play(charName+"_action");
		}
    }

	public void running(){
		Vector2 myVelocity;
		// Only x is replaced; y keeps the body's current value so gravity still acts.
		if (isFacingRight) {
			myVelocity = new Vector2 (speed, GetComponent<Rigidbody2D> ().velocity.y);
		}
		else
		{
			myVelocity = new Vector2 (-speed, GetComponent<Rigidbody2D> ().velocity.y);
		}
		GetComponent<Rigidbody2D> ().velocity = myVelocity;
	}

	public void stopAction(){
		Vector3 localScale = transform.localScale;
		// Negating scale.x mirrors the sprite to face left, for example a scale of (1,1) becomes
		// (-1,1).
		localScale.x *= -1;
		transform.localScale = localScale;
		isFacingRight = false;
		isRunning = true;
		isDoingAction = false;
		speed = leaveSpeed;
	}
	public void doAction(){
		if (canThrow) {
			GameObject GO = Instantiate(projectile);
			GO.transform.position = throwPos.position;
		}
		playSound ();
	}
	public void playSound(){
		SoundEffects.Instance.MakeSound (actionSnd);
	}
}
