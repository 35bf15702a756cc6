/*
 * Lays out the bow control at the right edge as five stacked strips. Presses on the strips become
 * aiming and releases become shots. While a press is held over a strip, the hero prepares an
 * attack or the Shooter aims at the pointer height, and a release over the control fires. shotV
 * carries the fact that a press started on a strip from the hold frames to the release frame.
 */
using UnityEngine;

public class ShootButton : MonoBehaviour {
	
	private GUITexture btnBows;
	private GUITexture btnBows1;
	private GUITexture btnBows2;
	private GUITexture btnBows3;
	private GUITexture btnBows4;
	private GUITexture btnBows5;
	private Color curCol;
	private Color markedC;
	private bool shotV = false;

	void Start () {
		//set directions control buttons
		btnBows   = GameObject.Find("guiBows" ).GetComponent<GUITexture>();
		
		btnBows1  = GameObject.Find("guiBows1").GetComponent<GUITexture>();
		btnBows2  = GameObject.Find("guiBows2").GetComponent<GUITexture>();
		btnBows3  = GameObject.Find("guiBows3").GetComponent<GUITexture>();
		btnBows4  = GameObject.Find("guiBows4").GetComponent<GUITexture>();
		btnBows5  = GameObject.Find("guiBows5").GetComponent<GUITexture>();
		
		float texWd;
		float texHg, texHgPm;
		float xPoz, yPoz;
		// Read before the resize; dividing the resized width by it gives the scale factor, which
		// is used below as the overlap between strips.
		float texWidth = btnBows.pixelInset.width;
		
		Utils.ResizeGUITexturesInGroup( this.gameObject, WarcherGame.scrHeight );
		texWd = btnBows.pixelInset.width;
		texHg = btnBows.pixelInset.height;
		yPoz = Screen.height / 2 - texHg / 2;
		// Shifts the control down by one seventh of its centred offset. Example: a 1080 px screen
		// and a 400 px texture give yPoz 340, a shift of about -48.6 and a final y of about 291.4.
		texHgPm = -yPoz / 7.0f;
		yPoz += texHgPm;
		xPoz = Screen.width - texWd;
		float shtVOffset = texWd / texWidth;
		WarcherGame.dirCtrlHeight = texHg;
		WarcherGame.dirCtrlYOff = texHgPm;
		btnBows.pixelInset = new Rect(xPoz, yPoz, texWd, texHg );
		float sxWd = texWd;
		float sxPz = xPoz;
		float syPz = yPoz;
		float shtHg;
		shtHg = btnBows5.pixelInset.height;
		btnBows5.pixelInset = new Rect(sxPz, syPz, sxWd, shtHg );
		// Strips stack upward from btnBows5 to btnBows1. Each starts at the previous strip's top
		// minus the scale factor, so neighbours overlap by that many pixels.
		syPz += shtHg - shtVOffset;
		shtHg = btnBows4.pixelInset.height;
		btnBows4.pixelInset = new Rect(sxPz, syPz, sxWd, shtHg );
		syPz += shtHg - shtVOffset;
		shtHg = btnBows3.pixelInset.height;
		btnBows3.pixelInset = new Rect(sxPz, syPz, sxWd, shtHg );
		syPz += shtHg - shtVOffset;
		shtHg = btnBows2.pixelInset.height;
		btnBows2.pixelInset = new Rect(sxPz, syPz, sxWd, shtHg );
		syPz += shtHg - shtVOffset;
		shtHg = btnBows1.pixelInset.height;
		btnBows1.pixelInset = new Rect(sxPz, syPz, sxWd, shtHg );
		markedC = Color.white;
		curCol = btnBows1.color;
	}
	
	void Update () {
		if (LevelManager.Instance.isControlBlocked) {
			return;
		}

		if ( PauseManager.isGamePaused || PauseManager.IsGameOver) {
			return;
		}


		float shootEv;
		bool shtStart;
		bool shtEnd;
		shtStart = Input.GetButton ("Fire1");
		shtStart = shtStart || Input.GetButton ("Fire2");
		shtStart = shtStart || Input.GetButton ("Jump");

		shtEnd = Input.GetButtonUp ("Fire1");
		shtEnd = shtEnd || Input.GetButtonUp ("Fire2");
		shtEnd = shtEnd || Input.GetButtonUp ("Jump");
		shootEv = Input.mousePosition.y;
		// Runs every frame the button is held. The first strip under the pointer, checked in order
		// 1 to 5, is tinted, and it stays tinted until release even if the pointer moves on.
		if (shtStart) {
			if (btnBows1.HitTest (Input.mousePosition)) {
				btnBows1.color = markedC;
			} else if (btnBows2.HitTest (Input.mousePosition)) {
				btnBows2.color = markedC;
			} else if (btnBows3.HitTest (Input.mousePosition)) {
				btnBows3.color = markedC;
			} else if (btnBows4.HitTest (Input.mousePosition)) {
				btnBows4.color = markedC;
			} else if (btnBows5.HitTest (Input.mousePosition)) {
				btnBows5.color = markedC;
			} else {
				return;
			}
			if (Shooter.shtr == null) {
				GameObject.FindWithTag ("Hero").GetComponent<Hero> ().prepareAttack ();
				shotV = true;
				return;
			}
			if (Shooter.shtr.isDelay) {
				return;
			}
			Shooter.shtr.toShooting (shootEv);
			shotV = true;
		} else if (shtEnd) {
			btnBows1.color = curCol;
			btnBows2.color = curCol;
			btnBows3.color = curCol;
			btnBows4.color = curCol;
			btnBows5.color = curCol;
			// Releasing outside the control cancels the pending shot.
			if (!btnBows.HitTest (Input.mousePosition)) {
				shotV = false;
				return;
			}
			if (shotV == true && Shooter.shtr == null) {
				GameObject.FindWithTag ("Hero").GetComponent<Hero> ().attack ();
				shotV = false;
			} else if (shotV == true) {
				Shooter.shtr.afterShoot ();
				Shooter.shtr.shoot (shootEv);
				shotV = false;
			}
		}
	} // Update

} // class ShootButton
