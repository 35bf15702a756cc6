/*
 * Shows timed or persistent dialog boxes at the top or bottom of the screen with a coloured
 * speaker name. activatePanel marks LevelManager's dialog as active, fills the chosen panel and
 * sets the title on both panels. For a nonzero time, it also starts a coroutine that later calls
 * hidePanels, which closes both panels and clears the flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DialogManager : MonoBehaviour {

	public static DialogManager Instance;

	public Image arrowNext;
	public Image arrowNextDown;

	public Canvas dialogCanvas;
	public Image dialogPanelDown;
	public Text dialogTitleDown;
	public Text dialogTextDown;
	public Image dialogPanelUp;
	public Text dialogTitleUp;
	public Text dialogTextUp;

	private Color titleColorOtylea;
	private Color titleColorCoronya;
	private Color titleColorCipfried;

	public int CHAR_CORONYA = 1;
	public int CHAR_CIPFRIED = 2;
	public int CHAR_OTYLEA = 3;

	public int PANEL_UP = 1;
	public int PANEL_DOWN = 2;

	void Awake() {
		Instance = this;
	}

	public void showNextArrow(){
		arrowNext.gameObject.SetActive (true);
		arrowNextDown.gameObject.SetActive (true);
	}

	// Use this for initialization
	void Start () {
		titleColorOtylea = new Color (255, 0, 255);
		// Color takes channels from 0 to 1, so values on a 0 to 255 scale are divided by 255; for
		// example, 141/255 is about 0.55.
		titleColorCoronya = new Color (141f / 255f, 244f / 255f, 143f / 255f);
		titleColorCipfried = new Color (212f / 255f, 147f / 255f, 147f / 255f);

		arrowNext.gameObject.SetActive (false);
		arrowNextDown.gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//PANEL UP
	public void activatePanel(int _number, string _text, float _time, int _character){
		LevelManager.Instance.isDialogOn = true;

		// A number that is neither PANEL_UP nor PANEL_DOWN opens no panel, yet still sets the
		// dialog flag and the titles.
		if (_number == PANEL_UP) {
			dialogPanelUp.gameObject.SetActive(true);
			dialogTextUp.enabled = true;
			dialogTextUp.text = _text;
		}
		//PANEL DOWN
		if (_number == PANEL_DOWN) {
			dialogPanelDown.gameObject.SetActive(true);
			dialogTextDown.enabled = true;
			dialogTextDown.text = _text;
		}

		// A time of 0 leaves the panel open until hidePanels is called from elsewhere.
		if (_time != 0) {
			StartCoroutine (hidePanelAfterTime (_time));
		}
		setTitleText (_character);
	}

	public void setTitleText(int _character){
		// Both titles are set whichever panel is open. An unknown character id leaves the previous
		// title and colour in place.
		if (_character == CHAR_OTYLEA) {
			//TEXT OTYLEA
			dialogTitleUp.text = "Otylea";
			dialogTitleUp.color = titleColorOtylea;
			//TEXT OTYLEA DOWN
			dialogTitleDown.text = "Otylea";
			dialogTitleDown.color = titleColorOtylea;
		} else if (_character == CHAR_CORONYA) {
			//TEXT CORONYA
			dialogTitleUp.text = "Coronya";
			dialogTitleUp.color = titleColorCoronya;
			//TEXT CORONYA DOWN
			dialogTitleDown.text = "Coronya";
			dialogTitleDown.color = titleColorCoronya;
		} else if (_character == CHAR_CIPFRIED) {
			//TEXT CIPFRIED dialogTitleUp
			dialogTitleUp.text = "Cipfried";
			dialogTitleUp.color = titleColorCipfried;
			//TEXT CIPFRIED dialogTitleDown
			dialogTitleDown.text = "Cipfried";
			dialogTitleDown.color = titleColorCipfried;
		}
	}

	public IEnumerator hidePanelAfterTime(float _time){
		yield return new WaitForSeconds (_time);
		hidePanels ();
	}
	//HIDE PANELS
	public void hidePanels(){
		// The null check lets hidePanels run even when no LevelManager instance exists.
		if (LevelManager.Instance) {
			LevelManager.Instance.isDialogOn = false;
		}
		dialogPanelUp.gameObject.SetActive(false);
		dialogTextUp.enabled = false;
		dialogPanelDown.gameObject.SetActive(false);
		dialogTextDown.enabled = false;
	}


}
