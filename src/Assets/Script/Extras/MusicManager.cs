/*
 * Chooses and plays background music and follows the saved music on/off setting. Start picks which
 * AudioSource is currentLevelMusic based on the game mode. checkSoundOptions then loads the saved
 * settings, puts the level clip on levelMusic, syncs the toggle and starts playback if music is
 * on. Later calls switch to shop, stats, boss or after-battle music, and most of them do nothing
 * when the saved music state is not 1. playBossMusic redirects currentLevelMusic to the boss
 * source, so later stops and fades act on that source.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MusicManager : MonoBehaviour {

	public static MusicManager musicMngr;
	public static bool isMusicActive = true;

	[Header("Level Songs")]
	public AudioClip level1Song;
	public AudioClip level2Song;
	public AudioClip level3Song;
	public AudioClip level4Song;
	public AudioClip level5Song;
	public AudioClip level6Song;
	public AudioClip level7Song;
	public AudioClip level8Song;

	[Header("Extra Songs")]
	public AudioClip afterBattleSong;

	[Header("References")]
	public AudioSource levelMusic;
	public AudioSource levelMusicArcade;
	public AudioSource MainMenuMusic;
	public AudioSource currentLevelMusic;
	public AudioSource bossLevelMusic;
	public AudioClip GameOverSong;
	public AudioSource statsSong;

	public AudioSource guiSound;
	public AudioSource guiSoundItem;
	public AudioSource shopSound;

	public int isMusicOn;
	public int isSFXOn;
	public Toggle musicT;
	public Toggle sfxT;	

	public float audioFadeSpeer = 0.2f;

	void Awake(){
		musicMngr = this;
	}

	public void stopMusic(){
		if (DataManager.Instance.getMusicState () == 1) {
			currentLevelMusic.Stop ();
		}
	}

	public void playMusic(){
		if (DataManager.Instance.getMusicState () == 1) {
			currentLevelMusic.Play ();
		}
	}

	public void setLevelMusic(){
		int level = WarcherGame.currentLevel;

		// The main menu scene reuses MainMenuMusic's clip. Otherwise the clip follows
		// WarcherGame.currentLevel, and a level matching none of the eight constants leaves the
		// clip unchanged.
		if (SceneManager.GetActiveScene ().name.Contains (GameScenes.MAIN_MENU_S)) {
			levelMusic.clip = MainMenuMusic.clip;
			return;
		} else {
			if (level == WarcherGame.LEVEL_1) {
				levelMusic.clip = level1Song;
			}
			else if (level == WarcherGame.LEVEL_2) {
				levelMusic.clip = level2Song;
			}
			else if (level == WarcherGame.LEVEL_3) {
				levelMusic.clip = level3Song;
			}
			else if (level == WarcherGame.LEVEL_4) {
				levelMusic.clip = level4Song;
			}
			else if (level == WarcherGame.LEVEL_5) {
				levelMusic.clip = level5Song;
			}
			else if (level == WarcherGame.LEVEL_6) {
				levelMusic.clip = level6Song;
			}
			else if (level == WarcherGame.LEVEL_7) {
				levelMusic.clip = level7Song;
			}
			else if (level == WarcherGame.LEVEL_8) {
				levelMusic.clip = level8Song;
			}

		}

	}

	// Use this for initialization
	void Start () {

		if (WarcherGame.currentMode == WarcherGame.STORY_MODE) {
			currentLevelMusic = levelMusic;
		}
		else if (WarcherGame.currentMode == WarcherGame.ARCADE_MODE) {
			currentLevelMusic = levelMusicArcade;
		} else {
			currentLevelMusic = MainMenuMusic;
		}


		checkSoundOptions ();
	}

	public void checkSoundOptions(){

		DataManager.Instance.initMusicData ();
		DataManager.Instance.initSFXData ();

		// The clip has to be set before the Play below, or the story source would start with its
		// previous clip.
		setLevelMusic ();

		if (DataManager.Instance.getMusicState () == 1) {
			musicT.isOn = true;
			SettingsWarcher.Instance.musicToggle ();
			currentLevelMusic.Play ();
		} else {
			musicT.isOn = false;
			SettingsWarcher.Instance.musicToggle ();
		}

	}

	public void checkSFX(){
		if (DataManager.Instance.getSFXState () == 1) {
			sfxT.isOn = true;
			SettingsWarcher.Instance.sfxToggle ();
		} else {
			sfxT.isOn = false;
			SettingsWarcher.Instance.sfxToggle ();
		}

	}

	public void playStatsSong(){
		if (DataManager.Instance.getMusicState () == 1) {
			// Level music is silenced by its volume rather than stopped, so it keeps its playback
			// position.
			currentLevelMusic.volume = 0;
			statsSong.Play ();
		}
	}

	public void playShopSong(){
		if (DataManager.Instance.getMusicState () == 1) {
			shopSound.mute = false;
			shopSound.Play ();
			currentLevelMusic.Pause();
		}
	}

	public void stopShopSong(){
		if (DataManager.Instance.getMusicState () == 1) {
			shopSound.mute = true;
			currentLevelMusic.mute = false;
			currentLevelMusic.Play ();
		}
	}

	public void playBossMusic(){
		if (DataManager.Instance.getMusicState () == 1) {
			bossLevelMusic.mute = false;
			currentLevelMusic = bossLevelMusic;
			currentLevelMusic.volume = 1;
			currentLevelMusic.Play ();
		}
	}


	public void playAfterBattleSong(){
		if (DataManager.Instance.getMusicState () == 1) {
			currentLevelMusic.clip = afterBattleSong;
			// Starting at volume 0 and tweening to 1 over 2 seconds fades the new clip in.
			currentLevelMusic.volume = 0;
			currentLevelMusic.Play ();
			iTween.AudioTo (currentLevelMusic.gameObject, iTween.Hash ("volume", 1, "time", 2));
		}
	}

	public void stopBossMusic(){
		bossLevelMusic.Stop ();
	}
		
	//FADE MUSIC
	public void fadeOutMusic(){
		InvokeRepeating ("volumeDown", 0, audioFadeSpeer);
	}

	public void fadeInMusic(){
		InvokeRepeating ("volumeUp", 0, audioFadeSpeer);
	}

	/// <summary>
	/// Each tick moves the volume by 0.1, so with audioFadeSpeer at 0.2, a full fade takes about
	/// ten ticks, or roughly 2 seconds. The repeat cancels itself once the bound is reached.
	/// </summary>
	public void volumeDown(){
		if (currentLevelMusic.volume <= 0) {
			CancelInvoke ("volumeDown");
		} else {
			currentLevelMusic.volume -= 0.1f;
		}
	}

	public void volumeUp(){
		if (currentLevelMusic.volume >= 1) {
			CancelInvoke ("volumeUp");
		} else {
			currentLevelMusic.volume += 0.1f;
		}
	}
}
