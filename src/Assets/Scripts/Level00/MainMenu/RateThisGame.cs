/*
 * Shows a rating prompt. It is hidden on Awake, its labels are localized in Start, and checkPopup
 * reveals it half a second later once the stored play count reaches the threshold and the user has
 * not opted out. Yes and No both store the opt-out; Yes also opens the store page.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SmartLocalization;

public class RateThisGame : MonoBehaviour {

	public static RateThisGame Instance;

	Canvas rateGameCanvas;
	LanguageManager languageManager;
	string lang;

    [Header("Localization")]
    public Text titleLabel;
    public Text yesLabel;
    public Text noLabel;
    public Text laterLabel;

	// Use this for initialization
	void Awake () {
		Instance = this;
		rateGameCanvas = GetComponent<Canvas> ();
		hidePopup ();
	}

	void Start(){
		lang = LocalizationManager.Instance.getCurrentLang ();
		languageManager = LanguageManager.Instance;
		languageManager.ChangeLanguage (lang);

		// Title and subtitle share one label, split by a newline.
		titleLabel.text = languageManager.GetTextValue("Rate.Popup.Title") + "\n" + languageManager.GetTextValue("Rate.Popup.Subtitle");
        yesLabel.text = languageManager.GetTextValue("MM.Leave.YesBttn");
        noLabel.text = languageManager.GetTextValue("Rate.Popup.No");
        laterLabel.text = languageManager.GetTextValue("Rate.Popup.Later");

    }
	
	public void rateGame(){
		DataManager.Instance.setData (DataManager.DONT_SHOW_RATE, 1);
		hidePopup ();

		Application.OpenURL("https://play.google.com/store/apps/details?id=com.briberio.warcher");
    }

	public void rateGameLater(){
		// Resetting the play count to 0 means the threshold must be reached again before
		// checkPopup shows the prompt.
		DataManager.Instance.setData (DataManager.PLAY_TIMES, 0);
		hidePopup ();
    }

	public void noRateGame(){
		DataManager.Instance.setData (DataManager.DONT_SHOW_RATE, 1);
		hidePopup ();
    }

	public void hidePopup(){
		rateGameCanvas.enabled = false;
	}

	public void checkPopup(){
		if (DataManager.Instance.getData (DataManager.DONT_SHOW_RATE) == 0 &&
		    DataManager.Instance.getData (DataManager.PLAY_TIMES) >= WarcherGame.TIMES_TO_SHOW_RATE_POPUP) {
			StartCoroutine(showPopup());
		}
	}

	public IEnumerator showPopup(){
		yield return new WaitForSeconds(.5f);
		rateGameCanvas.enabled = true;
		// Adds the RATE entry to MainMenuBackSys only after the canvas is visible.
		MainMenuBackSys.Instance.addMenu (MainMenuBackSys.RATE);
    }
}
