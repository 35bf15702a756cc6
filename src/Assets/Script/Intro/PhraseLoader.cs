/*
 * Plays the intro clip and loads the main menu scene 0.24 seconds before the clip ends, or at once
 * when SkipPhrase is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PhraseLoader : MonoBehaviour {

	public AudioClip Intro;

	// Use this for initialization
	void Start () {
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().clip = Intro;
		GetComponent<AudioSource>().Play ();
		Invoke("LoadMainMenu", GetComponent<AudioSource>().clip.length - .24f);
	}
	
	public void LoadMainMenu() {
		SceneManager.LoadScene(GameScenes.MAIN_MENU_S);
	}

	public void SkipPhrase() {
		SceneManager.LoadScene(GameScenes.MAIN_MENU_S);
	}
}
