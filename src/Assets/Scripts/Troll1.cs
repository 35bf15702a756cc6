/*
 * Stops a troll's movement and animation once stopTime seconds have passed, then yellAfterTime
 * later swaps in the yell sprite.
 */
using UnityEngine;

public class Troll1 : MonoBehaviour {

	public Animator anim;
	public Sprite yellSpr;
	private SpriteRenderer sprFace;
	private bool stoped = false;
	
	public float stopTime = 8.0f;
	public float yellAfterTime = 1f;
	private float yellTime = 8.0f;

	void Awake() {
		anim = gameObject.GetComponent<Animator>();
	}

	// Use this for initialization
	void Start () {
		sprFace = GetComponent<SpriteRenderer>();
		// Durations become absolute times, e.g. starting at 2 s with the defaults gives a stop at
		// 10 s and a yell at 11 s.
		stopTime += Time.time;
		yellTime = stopTime + yellAfterTime;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Time.time >= stopTime && !stoped) {
			Movement movement = gameObject.GetComponent<Movement>();
			movement.allowMove = false;
			GetComponent<Rigidbody2D>().velocity = new Vector2(0,0);
			anim.enabled = false;
			stoped = true;
		}
		
		if(Time.time >= yellTime && stoped) {
			sprFace.sprite = yellSpr;
		}
		
	}

}
