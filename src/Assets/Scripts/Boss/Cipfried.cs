/*
 * Moves Cipfried with iTween and runs the Otylea introduction as a chain. goPresentOtylea tweens
 * to otyleaPresPos, and iTween's oncomplete calls presentOtylea by name. That opens the lower
 * dialog panel for talkTime, and callOtylea waits the same talkTime before starting BossOtylea's
 * presentation and moving Cipfried up to pointUpT.
 */
using UnityEngine;
using System.Collections;

public class Cipfried : MonoBehaviour {

	public static Cipfried cipfried;

	public int POS_DOWN_PANEL = 1;

	// POSITIONS
	public Transform pointDownPanelT;
	public Transform otyleaPresPos;
	public Transform pointUpT;

	public float moveTime = 2f;
	public float talkTime = 3f;

	void Awake(){
		cipfried = this;
	}

	public void goToPos(int _pos){
		// Any other position number is ignored.
		if (_pos == POS_DOWN_PANEL) {
			iTween.MoveTo(gameObject, pointDownPanelT.position, moveTime);
		}
	}

	// Level 8: Cipfried comes in, warns about Otylea, then she flies in
	public void goPresentOtylea(){
		// The "oncomplete" text must match presentOtylea's name exactly, or the chain stops after
		// the move.
		iTween.MoveTo(gameObject, iTween.Hash(
			"position", otyleaPresPos.position,
			"time", moveTime,
			"oncomplete", "presentOtylea"));
	}

	public void presentOtylea(){
		DialogManager.Instance.activatePanel(DialogManager.Instance.PANEL_DOWN,
			LocalizationIngame.Instance.languageManager.GetTextValue("Ingame.Cipfried.OtyleaPres"),
			talkTime, DialogManager.Instance.CHAR_CIPFRIED);
		StartCoroutine(callOtylea());
	}

	IEnumerator callOtylea(){
		yield return new WaitForSeconds(talkTime);
		BossOtylea.Instance.doPresentation();
		iTween.MoveTo(gameObject, pointUpT.position, moveTime);
	}
}
