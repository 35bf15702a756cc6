/*
 * A soul that floats upward under negative gravity and swings from side to side while it is
 * active. OnEnable starts the drift, Update keeps the horizontal speed at speedX and leaves
 * vertical speed to physics, and deactivate stops the flip timer before hiding the object so it
 * can be enabled again.
 */
using UnityEngine;

public class Soul : MonoBehaviour {
	
	private bool created;
	private int soulType;
	private Rigidbody2D myRigidBody;
	Vector2 movement;
	float speedX=0.6f;

	private void OnEnable()
	{
		activateSoulUp();
		created=true;
		// Taken after activateSoulUp, which reads the Rigidbody2D directly; Update is the first
		// reader of this field.
		myRigidBody=GetComponent<Rigidbody2D>();
	}

	private void Update()
	{
		movementBubble();
	}

	public void movementBubble()
	{
		movement=new Vector2(speedX, myRigidBody.velocity.y);
		myRigidBody.velocity=movement;
	}

	public void activateSoulUp()
	{
		randomGenerator();
		// Flips speedX every 0.3 s starting now, so with 0.6 the soul alternates between +0.6 and
		// -0.6. Each enable adds one repeating call, and deactivate cancels it.
		InvokeRepeating("changeDirection",0,0.3f);
		GetComponent<Rigidbody2D>().gravityScale=-0.6f;
	}

	public void randomGenerator()
	{
		// created is still false on the first OnEnable, so the first activation gets no tint and
		// no sound; later re-enables pick one.
		if(!created)
			return;
		// The integer Range excludes its upper bound, so soulType is 1, 2 or 3, each matching a
		// case below.
		soulType=Random.Range(1,4);
		switch(soulType)
		{
		case 1:
			GetComponent<SpriteRenderer>().color=Color.white;
			SoundEffects.Instance.playSoulSoundA();
			break;
		case 2:
			GetComponent<SpriteRenderer>().color=Color.cyan;
			SoundEffects.Instance.playSoulSoundB();
			break;
		case 3:
			GetComponent<SpriteRenderer>().color=Color.green;
			SoundEffects.Instance.playSoulSoundC();
			break;
		}
	}

	public void changeDirection()
	{
		speedX=speedX*(-1);
	}

	public void deactivate()
	{
		CancelInvoke("changeDirection");
		gameObject.SetActive(false);
	}
}
