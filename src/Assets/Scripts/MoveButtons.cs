/*
 * Stacks the up arrow control directly above the down arrow at x = 0. It turns arrow keys, or
 * touches that begin on an arrow, into hero.moveUp and moveDown calls, tinting the pressed arrow
 * white. Layout runs once in Start after the group is resized, and the same rectangles are kept
 * for touch hit tests.
 */
using System;
using UnityEngine;

public class MoveButtons : MonoBehaviour {
	private Hero hero;
	private GUITexture ctrlUp;
	private GUITexture ctrlDown;
	private Color curCol;
	private Color markedC;
	private Rect rectUp;
	private Rect rectDown;

	void Start () {
		GameObject hero_Go = GameObject.FindWithTag("Hero");
		hero = hero_Go.GetComponent<Hero>();
		ctrlUp   = GameObject.Find("guiCtrlArUp").GetComponent<GUITexture>();
		ctrlDown = GameObject.Find("guiCtrlArDown").GetComponent<GUITexture>();
		Utils.ResizeGUITexturesInGroup( this.gameObject, WarcherGame.scrHeight );
		float texWd, texHg;
		float xPoz, yPoz;
		texWd  = ctrlUp.pixelInset.width;
		texHg = ctrlUp.pixelInset.height;
		// Example: arrows 100 px tall put the down arrow at y 25 to 125 and the up arrow at 125 to
		// 225, so the pair touch with no gap.
		yPoz = texHg / 4.0f;
		xPoz = 0.0f;
		ctrlDown.pixelInset = new Rect(xPoz, yPoz, texWd, texHg);
		rectDown = new Rect (xPoz, yPoz, texWd, texHg );
		
		yPoz += texHg;
		ctrlUp.pixelInset = new Rect(xPoz, yPoz, texWd, texHg );
		rectUp = new Rect (xPoz, yPoz, texWd, texHg );

		markedC = Color.white;
		curCol = ctrlUp.color;
	}

	void Update () {
		if (LevelManager.Instance.isControlBlocked) {
			return;
		}

		if ( PauseManager.isGamePaused || PauseManager.IsGameOver){
			return;
		}
		if (Input.GetKeyDown("up")) {
			hero.moveUp ();
			ctrlUp.color = markedC;
		}
		if (Input.GetKeyDown("down")) {
			hero.moveDown();
			ctrlDown.color = markedC;
		}
		if (Input.GetKeyUp("up")) {
			ctrlUp.color = curCol;
		}
		if (Input.GetKeyUp("down")) {
			ctrlDown.color = curCol;
		}
		// Each touch resets both tints unless it begins on an arrow, so with several touches the
		// last one processed decides the colour.
		foreach (Touch touch in Input.touches) {
			if (touch.phase == TouchPhase.Began && rectUp.Contains (touch.position)) {
				hero.moveUp ();
				ctrlUp.color = markedC;
				ctrlDown.color = curCol;
			} else if (touch.phase == TouchPhase.Began && rectDown.Contains (touch.position)) {
				hero.moveDown ();
				ctrlDown.color = markedC;
				ctrlUp.color = curCol;
			} else {
				ctrlUp.color = curCol;
				ctrlDown.color = curCol;
			}
		}

	}
}
