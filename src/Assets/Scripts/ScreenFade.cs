/*
 * Holds the fade and loading canvases, both hidden at Start, and plays fade animations on the
 * attached Animator. loadNextLevel must run as a coroutine: it marks the next level as loading and
 * prepares it through PauseManager. It then loads the in-game scene asynchronously, yielding each
 * frame until the load is done.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class ScreenFade : MonoBehaviour
{
	public static ScreenFade screenFade;
	public Canvas screenFadeCanvas;
	public Canvas loadingCanvas;
	
	void Awake ()
	{
		screenFade = this;
	}
	
	void Start()
	{
		screenFadeCanvas.enabled = false;
		loadingCanvas.enabled = false;
	}
	
	public void playFadeIn()
	{
		screenFadeCanvas.enabled = true;
		GetComponent<Animator> ().Play ("ScreenFade");
	}
	
	public void playFadeOut()
	{
		screenFadeCanvas.enabled = true;
		GetComponent<Animator>().Play("ScreenFadeOut");
	}

	public void fadeEnd()
	{
		TestConfigLoader.isLoadingNextLevel = true;
		PauseManager.pauseMngr.prepareNextLevel();
	}

	public IEnumerator loadNextLevel()
	{
		fadeEnd ();
		AsyncOperation async = SceneManager.LoadSceneAsync(GameScenes.INGAME_S);
		while (!async.isDone) {
			yield return 0;
		}
	}
	
}
