/*
 * Singleton that, when setPosition is called, parks its object at (-4, 5) with gravity switched
 * off.
 */
using UnityEngine;

public class ArrowFocus : MonoBehaviour {

	public static ArrowFocus arrFocus;
	Vector2 positionToShoot = new Vector2(-4f,5f);
	
	public bool isActive;
	
	private void Awake()
	{
		arrFocus=this;
	}

	public void setPosition()
	{
		GetComponent<Rigidbody2D>().gravityScale=0;
		transform.position=positionToShoot;
	}
}
