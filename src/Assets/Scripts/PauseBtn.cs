/*
 * Places the pause GUITexture centred near the top of the screen and opens the pause menu when a
 * press is released over it. Opening it pushes PAUSE onto IngameBackSys so Escape can close it.
 * The button hides while the game is paused or over, at level end, during dialogs or completion,
 * and while a mercenary popup, a tutorial or the shop is open.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PauseBtn : MonoBehaviour {

	private GUITexture pause;
	private Color curCol;
	private Color markedC;
	public bool btnEnabled;

	private GameObject ingameShop;

	// Use this for initialization
	void Start () {
		pause = GameObject.Find("guiPause").GetComponent<GUITexture>();
		Utils.ResizeGUITexturesInGroup( this.gameObject, WarcherGame.scrHeight );
		float xPoz, yPoz;
		float texWd, texHg;
		texWd  = pause.pixelInset.width;
		texHg = pause.pixelInset.height;
		// Example: on a 1080 px tall screen with a 100 px texture, the bottom edge sits at 860,
		// leaving 120 px above the top edge.
		yPoz = Screen.height - 2.2f * texHg;
		xPoz = Screen.width / 2 - texWd / 2;

		pause.pixelInset = new Rect(xPoz, yPoz, texWd, texHg );

		ingameShop = GameObject.FindWithTag("IngameShop");

		markedC = Color.white;
		curCol = pause.color;
	}
	
	// Update is called once per frame
	void Update () {
		// This is read before enabled is updated below, so it holds last frame's visibility;
		// IngameBackSys reads it.
		btnEnabled = pause.enabled;
		if ( PauseManager.isGamePaused || PauseManager.IsGameOver || LevelManager.Instance.isLevelEnd 
			|| LevelManager.Instance.isDialogOn || LevelManager.Instance.isGameCompleted
			|| MercenaryManager.Instance.isPopupActive ){
			pause.enabled = false;
			return;
		}
		pause.enabled = !Tutorial.tut.isTutoActive && !ingameShop.GetComponent<IngameShop>().isShopOpen;

		bool isTchEnd = false;
		bool isOnPause = false;

		isOnPause = Input.GetButton ("Fire1");
		isOnPause = isOnPause || Input.GetButton ("Fire2");
		isOnPause = isOnPause || Input.GetButton ("Jump");

		isTchEnd = Input.GetButtonUp ("Fire1");
		isTchEnd = isTchEnd || Input.GetButtonUp ("Fire2");
		isTchEnd = isTchEnd || Input.GetButtonUp ("Jump");

		if (pause.HitTest (Input.mousePosition)) {
			if( isOnPause ){
				pause.color = markedC;
			}
			if( isTchEnd ){
				SoundEffects.Instance.PlayCoin();
				PauseManager.pauseMngr.showPauseMnu();
				IngameBackSys.Instance.addMenu(IngameBackSys.PAUSE);
				pause.color = curCol;
				pause.color = curCol;
			}
		}
	}
}
