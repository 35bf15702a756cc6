/*
 * Runs the credits scene: a panel scrolls at a constant vertical speed through its Rigidbody2D,
 * and a localized skip label blinks on a timer. Saved music and effects settings are applied at
 * start. Escape or gotoMainMenu loads the main menu.
 */
using UnityEngine;
using UI = UnityEngine.UI;
using UnityEngine.SceneManagement;
using SmartLocalization;

public class Credits : MonoBehaviour {

	public static Credits Instance;

	public UI.Image panelCredits;
	Vector2 initPos;
	public float speed;

	Vector2 movement;

	public UI.Text skipText;
	public float blinkTime;

	[Header("Music/SFX")]
	public AudioSource music;
	public AudioSource guiSound;

	LanguageManager languageManager;
	string lang;

	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape)) {
			gotoMainMenu();
		}
	}

	void Awake () {
		Instance = this;
	}

	void Start () {

		checkSoundOptions();

		// Keeps the panel's current horizontal velocity and replaces only the vertical part with
		// speed.
		movement = new Vector2 (panelCredits.GetComponent<Rigidbody2D>().velocity.x, speed);
		panelCredits.GetComponent<Rigidbody2D>().velocity = movement;

		// Calls skipBlink immediately and then every blinkTime seconds.
		InvokeRepeating("skipBlink", 0f, blinkTime);

		//Lang
		lang = LocalizationManager.Instance.getCurrentLang();

		languageManager = LanguageManager.Instance;		
		languageManager.ChangeLanguage(lang);

		skipText.text = languageManager.GetTextValue("Ingame.Tutorial.SkipBttn");

	}

	public string setLabelText (string _identifier) {
		// Looks up credit labels under the "Credits." key prefix.
		return languageManager.GetTextValue("Credits." + _identifier);
	}

	public void skipBlink () {
		// Alpha alternates between 0 and a value at or above 1, so each call toggles the label's
		// visibility.
		if (skipText.color.a >= 1) {
			skipText.color = new Color(255f, 255f, 255f, 0f);
		}
		else {
			skipText.color = new Color(255f, 255f, 255f, 255f);
		}

	}

	public void gotoMainMenu () {
		// Set so the main menu plays its intro animation.
		WarcherGame.showAnimIntro = true;
		SceneManager.LoadScene(GameScenes.MAIN_MENU_S);
	}

	public void checkSoundOptions () {
		// A stored state of 1 means on; any other value mutes the music or silences the effects.
		if (DataManager.Instance.getMusicState() == 1) {
			music.mute = false;
		}
		else {
			music.mute = true;
		}

		if (DataManager.Instance.getSFXState() == 1) {
			guiSound.volume = 1f;
		}
		else {
			guiSound.volume = 0f;
		}
	}

}
