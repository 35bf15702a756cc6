/*
 * Holds a torch's glow renderer, hides it in Start on levels 2, 4 and 5, and lets callers switch
 * the glow between two sprites.
 */
using UnityEngine;

public class Torch : MonoBehaviour {

	public SpriteRenderer glow;
	public Sprite glow1;
	public Sprite glow2;

	// Use this for initialization
	void Start () {
		if(WarcherGame.currentLevel == WarcherGame.LEVEL_2 || WarcherGame.currentLevel ==  WarcherGame.LEVEL_4 || WarcherGame.currentLevel ==  WarcherGame.LEVEL_5 ) {
			glow.enabled = false;
		}
	}
	
	public void playGlow1() {
		glow.sprite = glow1;
	}
	
	public void playGlow2() {
		glow.sprite = glow2;
	}
}
