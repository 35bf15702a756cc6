/*
 * Toggles the SpriteRenderer every 0.2 seconds from Start, which makes the sprite blink.
 */
using UnityEngine;

public class SpriteBlink : MonoBehaviour {

	void Start () {
		InvokeRepeating ("spriteBkink", 0, 0.2f);
	}
	public void spriteBkink(){
		GetComponent<SpriteRenderer>().enabled = !GetComponent<SpriteRenderer>().enabled;
	}
}
