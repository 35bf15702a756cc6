/*
 * Runs a sound test screen. Showing it turns all effects on and stops the game music. Hiding it
 * stops the test song, resets both counters, reapplies the saved effects setting and resumes the
 * music. Songs come from songList with localized names in songNamesList, effects come from
 * SoundEffects by index, and both counters wrap around at either end.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SoundTest : MonoBehaviour {

	public static SoundTest Instance;

	public Canvas sndTestCanvas;

	// ------------------------------- TEXTS
	[Header("Texts")]
	public Text sndTestCanvasTitleTx;
	public Text songNameTx;
	public Text songNumTx;
	public Text sfxTitleTx;
	public Text sfxNumTx;

	// ------------------------------- BUTTONS

	[Header("Buttons")]
	public Image songBttnPlay;
	public Sprite playSprt;
	public Sprite stopSprt;
	public Text exitBttnTx;
	
	// ------------------------------- SONGS

	public List<AudioClip> songList;
	
	List <string> songNamesList;
	
	/// <summary>
	/// Zero-based index into both songList and songNamesList; the screen shows it plus one.
	/// </summary>
	int songIter = 0;

	int sfxIter = 0;
	
	AudioSource music;

	public LocalizationMainMenu localization;

	// Use this for initialization
	void Start () {
		
		// {0:00} pads to two digits, so index 0 shows as 01 and index 11 as 12.
		songNumTx.text = string.Format("{0:00}", (songIter + 1));
		
		music = GetComponent<AudioSource>();
		
		songNamesList = new List<string>();

		setSongsNames();
		
		songNameTx.text = songNamesList[0];

		sndTestCanvas.enabled = false;
	}

	void Awake(){

		Instance = this;
	}

	public void showSndTestCanvas(){

		// Rebuilt on each show so the names follow the current language.
		setSongsNames ();

		// Shows the first name; after hideSndTestCanvas has reset songIter to zero, the name and
		// the number match.
		songNameTx.text = songNamesList[0];
		songNumTx.text = string.Format("{0:00}", (songIter + 1));
		sfxNumTx.text = string.Format("{0:00}", (sfxIter + 1));

		sndTestCanvasTitleTx.text = localization.getLocalizedText ("Market.SoundTest.Name");
		sfxTitleTx.text = localization.getLocalizedText ("SoundTest.SFX.Name");

		sndTestCanvas.enabled = true;
		
		// Effects are forced on so the test can be heard even when the player muted them.
		SoundEffects.Instance.setSFXActive (true);

		MusicManager.musicMngr.stopMusic ();
	}

	public void hideSndTestCanvas(){

		sndTestCanvas.enabled = false;

		stopSong ();

		songIter = 0;
		sfxIter = 0;

		// A saved state of 0 turns effects back off; any other value leaves them on, as the show
		// step set them.
		if (DataManager.Instance.getSFXState () == 0) {
			SoundEffects.Instance.setSFXActive (false);
		}

		MusicManager.musicMngr.playMusic ();
	}

	public void setSongsNames(){

		// Clearing first keeps repeated calls from piling up names. Names match songList by
		// position, so both lists must keep the same order.
		songNamesList.Clear ();

		songNamesList.Add (localization.getLocalizedText ("SoundTest.Arcade.Name"));
		songNamesList.Add (localization.getLocalizedText ("SoundTest.Boss.Name"));
		songNamesList.Add (localization.getLocalizedText ("SoundTest.CharSel.Name"));
		songNamesList.Add (localization.getLocalizedText ("SoundTest.Shop.Name"));
		songNamesList.Add (localization.getLocalizedText ("SoundTest.Main.Name"));
		songNamesList.Add (localization.getLocalizedText ("SoundTest.Stats.Name"));
		songNamesList.Add (localization.getLocalizedText ("SoundTest.Market.Name"));
		songNamesList.Add (localization.getLocalizedText ("SoundTest.Song1.Name"));
		songNamesList.Add (localization.getLocalizedText ("SoundTest.Song2.Name"));
		songNamesList.Add (localization.getLocalizedText ("SoundTest.Song3.Name"));
		songNamesList.Add (localization.getLocalizedText ("SoundTest.Song4.Name"));
		songNamesList.Add (localization.getLocalizedText ("SoundTest.Song5.Name"));
		songNamesList.Add (localization.getLocalizedText ("SoundTest.Song6.Name"));
		songNamesList.Add (localization.getLocalizedText ("SoundTest.Song7.Name"));
		songNamesList.Add (localization.getLocalizedText ("SoundTest.Song8.Name"));
		songNamesList.Add (localization.getLocalizedText ("SoundTest.After.Name"));
		songNamesList.Add (localization.getLocalizedText ("SoundTest.Credits.Name"));
		songNamesList.Add (localization.getLocalizedText ("SoundTest.Story.Name"));
	}

	public void checkSongsListLimit(){

		// Wraps in both directions: with 18 songs, -1 becomes 17 and 18 becomes 0.
		if (songIter < 0) {
			songIter = songList.Count - 1;	
		}

		if (songIter >= songList.Count) {
			songIter = 0;	
		}
	}

	public void toggleMusic(){
		
		// Each press adds one to the sound test achievement count, whether it starts or stops the
		// song.
		AchievementManager.Instance.addPropertyVal(AchievementManager.ACH_SOUND_TEST, 1);

		if (music.isPlaying) {
			stopSong ();
		} else {
			playSong ();
		}
	}
	
	public void stopSong(){
		
		songBttnPlay.overrideSprite = playSprt;
		
		music.Stop ();
	}

	public void playSong(){

		songBttnPlay.overrideSprite = stopSprt;

		// Restores full volume in case muteSong set it to 0.
		music.volume = 1;

		// Wrapping must happen before indexing songList, since next and previous step past the
		// ends first.
		checkSongsListLimit ();
		
		music.clip = songList[songIter];

		music.Play ();

		songNumTx.text = string.Format("{0:00}", (songIter + 1));

		songNameTx.text = songNamesList [songIter];
	}
	
	public void muteSong(){
		
		music.volume = 0;
		
	}
	
	/// <summary>
	/// Starts the next song right away, even if none was playing.
	/// </summary>
	public void playNextSong(){		
		
		songIter++;
		
		playSong ();
	}
	
	public void playPrevSong(){
		
		songIter--;
		
		playSong ();
	}

	// SFX    
	public void playSFX(){
		
		checkSFXListLimit ();
		
		SoundEffects.Instance.playSndTestSFX (sfxIter);
		
		sfxNumTx.text = string.Format("{0:00}", (sfxIter + 1));
	}
	
	public void playNextSFX(){		
		
		sfxIter++;
		
		playSFX ();
	}
	
	public void playPrevSFX(){
		
		sfxIter--;
		
		playSFX ();
	}
	
	public void checkSFXListLimit(){
		
		if (sfxIter < 0) {
			// Wraps against the effects list size: with 70 clips, index 70 goes back to 0 and -1
			// becomes 69.
			sfxIter = SoundEffects.Instance.getListSize() - 1;	
		}
		
		if (sfxIter >= SoundEffects.Instance.getListSize()) {
			sfxIter = 0;	
		}
	}
}
