/*
 * Scene-wide singleton for the market. On Start it applies the saved music and sound-effect
 * settings to its audio sources. It returns to the main menu by hiding the market canvases,
 * showing a localized loading screen and loading the scene asynchronously.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

using UnityEngine.UI;

using SmartLocalization;

public class MarketSceneManager : MonoBehaviour {

	public static MarketSceneManager Instance;

	[Header("Hero Shop Positions")]
	public Transform heroPosA;
	public Transform heroPosB;
	public Transform heroPosC;
	public Transform heroPosD;
	public Transform heroPosE;
	public Transform heroPosF;

	[Header("Music/SFX")]
	public AudioSource music;
	public AudioSource guiSound;
	public AudioSource guiSoundItem;

    [Header("Loading")]
    public GameObject loadingCanvas;
    public GameObject loadingCoronya;
    public Text loadingTx;

    public List<GameObject> canvasMM;

    private LanguageManager languageManager;

	void Awake () {
		// The last market manager to wake owns Instance; MarketSellers checks it in Start to
		// decide whether to place the shop buttons.
		Instance = this;
	}

	void Start () {
        languageManager = LanguageManager.Instance;
        checkSoundOptions();
	}

	void Update () {
	
	}

	public void checkSoundOptions () {
		// A saved state of 1 means enabled; any other value mutes the music or zeroes the sound
		// effects.
		if (DataManager.Instance.getMusicState () == 1) {
			music.mute = false;
		}
		else {
			music.mute = true;
		}

		if (DataManager.Instance.getSFXState () == 1) {
			guiSound.volume = 1;
		}
		else {
			// guiSoundItem is changed only here; when SFX is on, its volume stays as it was set.
			guiSound.volume = 0;
			guiSoundItem.volume = 0;
		}
	}

	public void loadMainMenu () {
		// Clears the static intro-animation flag before the main menu scene is loaded.
		WarcherGame.showAnimIntro = false;
		StartCoroutine (LoadSceneAsync(GameScenes.MAIN_MENU_S));
	}

    public IEnumerator LoadSceneAsync(string _scene) {
        ShowLoading();
        AsyncOperation async = SceneManager.LoadSceneAsync(_scene);
        // Yields one frame per loop until loading finishes; the loading screen shown just before
        // stays up until the new scene replaces this one.
        while (!async.isDone) {
            yield return 0;
        }
    }

    public void ShowLoading() {
        foreach (GameObject c in canvasMM) {
            c.SetActive(false);
        }
        loadingTx.text = languageManager.GetTextValue("GUI.Loading");
        loadingCoronya.SetActive(true);
        loadingCanvas.SetActive(true);
    }

}
