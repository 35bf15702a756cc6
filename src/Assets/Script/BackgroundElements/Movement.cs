/*
 * Drives a background element across the screen, normally to the left. OnEnable resets it to its
 * start position and picks its speed. Each FixedUpdate runs exactly one movement mode, in priority
 * order: wavy, digital, diagonal, or the default walk with an optional vertical bounce. Most modes
 * set the Rigidbody2D velocity, while the wavy mode sets the position directly from a drifting
 * base point.
 */
using UnityEngine;

public class Movement : MonoBehaviour {

	public float moveSpeed = 3;
	public float minSpeed = 1;
	public float maxSpeed = 5;

	public bool randomSpeed;

	public Vector2 startPos;
	public bool changeStartPos = true;

	public bool allowMove = true;
	public float bounceSpeed = 4.0f;
	public float minY = 2.0f;
	public float maxY = 7.0f;
	public bool randomY;
	private float speed = 3;
	public bool bounceY;
	private bool bncUp = true;


	//new
	public bool canMoveWavy;
	public float MoveSpeed = 3.0f;
	public float frequency = 3.0f;
	public float magnitude = 1.5f;
	private Vector3 axis;
	private Vector3 pos;

	//new2
	public bool canMoveDigital;
	private bool digitalDirUp = true;
	public bool DigitalYSpeed = true;

	public bool canMoveDiagonal;

	void OnEnable () {

		toStartPos ();
		if (randomSpeed == true) {
			speed = Random.Range (minSpeed, maxSpeed);
		}  else
			speed = moveSpeed;

	}

	void FixedUpdate () {
		if (this.enabled == false){
			return;
		}
		if (canMoveWavy) {
			walkSin ();
		}else if(canMoveDigital){
			walkDigital ();
		}else if(canMoveDiagonal){
			walkDiagonal ();
		} else {
			// bounce runs first and walk keeps the y velocity that bounce just set, so the two
			// combine into a zigzag.
			bounce ();
			walk ();
		}
	}

	private void bounce(){
		if (this.enabled == false){
			return;
		}
		if (allowMove == false) {
			return;
		}
		if (bounceY == false) {
			return;
		}
		Vector2 moveVelocity;
		if (bncUp == true) {
			moveVelocity = new Vector2 (GetComponent<Rigidbody2D> ().velocity.x, bounceSpeed);
			// The direction flips only after maxY or minY has been crossed, so the object can
			// overshoot by one step of travel.
			if (transform.position.y >= maxY) {
				bncUp = false;
			}
		} else {
			moveVelocity = new Vector2 (GetComponent<Rigidbody2D> ().velocity.x, -bounceSpeed);
			if (transform.position.y <= minY) {
				bncUp = true;
			}
		}
		GetComponent<Rigidbody2D> ().velocity = moveVelocity;
	}

	public void Start(){
		if (canMoveDigital) {
			InvokeRepeating ("changeDirection", 0, 0.6f);
		}
		axis = transform.up;
	}

	private void walkDiagonal(){
		if (this.enabled == false){
			return;
		}
		if (allowMove == false) {
			return;
		}

		Vector2 moveVelocity = new Vector2 (-speed, -speed);
		GetComponent<Rigidbody2D> ().velocity = moveVelocity;

	}

	private void walkDigital(){
		if (this.enabled == false){
			return;
		}
		if (allowMove == false) {
			return;
		}
		// Digital mode ignores the chosen speed and always uses 3.
		speed = 3;
		Vector2 moveVelocity;
		if(digitalDirUp == false){
			moveVelocity = new Vector2 (-speed, 0);
		}else if(DigitalYSpeed){
			moveVelocity = new Vector2 (0, speed);
		}else{
			moveVelocity = new Vector2 (0, -speed);
		}

		if (PauseManager.isGamePausedByLvlUp == true) {
			GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		} else {
			GetComponent<Rigidbody2D> ().velocity = moveVelocity;
		}
	}

	/// <summary>
	/// Starting from both flags true, the calls at 0, 0.6, 1.2 and 1.8 seconds give left, down,
	/// left, up, which repeats as a stair-step path.
	/// </summary>
	public void changeDirection(){
		digitalDirUp = !digitalDirUp;

		if (digitalDirUp == false)
			DigitalYSpeed = !DigitalYSpeed;
	}

	private void walkSin(){
		// pos slides left at MoveSpeed per second, and the sine adds an offset along the axis
		// taken in Start. With magnitude 1.5, the path swings 1.5 units to either side of pos,
		// which toStartPos seeds when changeStartPos is true.
		pos -= transform.right * Time.deltaTime * MoveSpeed;
		Vector3 v = pos + axis * Mathf.Sin (Time.time * frequency) * magnitude;
		v.z = 0;
		GetComponent<Rigidbody2D> ().position = v;
	}

	private void walk() {
		if (this.enabled == false){
			return;
		}
		if (allowMove == false) {
			return;
		}
		Vector2 moveVelocity = new Vector2 (-speed, GetComponent<Rigidbody2D> ().velocity.y);
		if (PauseManager.isGamePausedByLvlUp == true) {
			GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		} else {
			GetComponent<Rigidbody2D> ().velocity = moveVelocity;
		}
	}

	private void Stop() {
	}

	private void toStartPos(){
		if (changeStartPos == false) {
			return;
		}
		transform.position = new Vector2 (startPos.x, startPos.y);
		if (randomY == true) {
			transform.position = new Vector2 (startPos.x, Random.Range (minY, maxY));
		}

		pos = transform.position;
	}

	public void increceSpeed(float _value){
		// speed is only refreshed from moveSpeed in OnEnable, so walking picks up the change at
		// the next enable, while MoveSpeed affects the wavy mode at once.
		moveSpeed += _value;
		MoveSpeed += _value;
	}

}
