/*
 * Plays all sound effects from one place. Awake adds a 2D AudioSource, and each play method passes
 * one public clip to MakeSound, which plays it as a one-shot on that source unless the static
 * isSFXActive switch is off. Start collects every public AudioClip field by reflection into
 * sfxList, so the sound test can play clips by index. Because isSFXActive is static, setSFXActive
 * affects every caller, including PlayMySound calls on other sources.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

public class SoundEffects : MonoBehaviour {

	/// <summary>
	/// Holds the last instance to run Awake; OnDestroy clears it.
	/// </summary>
	public static SoundEffects Instance;
	
	AudioSource audioSrc;
	
	/// <summary>
	/// Each clip is assigned in the inspector and is also picked up by the reflection in Start, so
	/// adding a public AudioClip field adds it to the sound test list too.
	/// </summary>
	public AudioClip
	splash, 
	heroDamage,
	damage, 
	damage2, 
	towerDamage, 
	jump, 
	down, 
	shoot,
	levelUp,
	buttonAction,
	coin,
	weakBell,
	explosionArrow,
	lightningArrow,
	goldDrop,
	scoreDrop,
	bossReflect,
	spellAtk,
	bossLifeFill,
	heroLifeFill,
	knightAttack,
	jaghonAttack,
	heroDrink,
	killerBeam,
	bossGCalabGrnHit,
	crowSound,
	barkSound,
	fanfareSound,
	towerRocksSound,
	statsValue,
	statsScore,
	statsSouls,
	gameOver,
	soulSoundA,
	soulSoundB,
	soulSoundC,
	soulCaught,
	coronyaSound,
	coronyaMagic,
	coronyaDoor,
	kinaPower,
	fireDrop,
	itemSelect,
	itemBuy,
	itemError,
	arrowRain,
	miniSummonShow,
	miniSummonHeal,
	mainTitleSlash,
	fullCombo,
	maxCombo,
	bossDropChest,
	bossDead,
	bossCalabLaser,
	kinaSSSound,
	shakeDustSound,
	trollRockSound,
	bossLandSound,
	otyleaPumpSound,
	bossThrowSound,
	ssGemSound,
	ssLabelSound,
	saghotSummonSound,
	otyLandSound,
	otyWakeUpSound,
	dialogBeepSound,
	returnAttkSound,
	pentagramAttkSound,

	dragonMultiFire,
	dragonBigFire,

	finalStatsSPSnd,
	nextWaveSnd,
	achievementSnd,

	mercElfShootSnd,
	mercAssassinHitSnd,
	mercMinoAxeSnd;

	// USED BY SOUND TEST
	List<AudioClip> sfxList;

	/// <summary>
	/// Static, so every SoundEffects instance and every caller share one on/off state.
	/// </summary>
	public static bool isSFXActive = true;
	
	void Awake(){
	
		// A second instance only logs a message, then replaces the first as Instance.
		if( Instance != null ){
			
			Utils.DebugLog ("Multiple instances of SoundEffects!");
		}
		
		Instance = this;
		
		// Adds its own source instead of using one already on the object; one-shots on it overlap
		// rather than cutting each other off.
		audioSrc = gameObject.AddComponent<AudioSource>();
		// A spatialBlend of 0 makes the source fully 2D, so volume does not depend on distance to
		// the listener.
		audioSrc.spatialBlend = 0;
	}
	
	void Start(){		

		sfxList = new List<AudioClip> ();

		// GetFields with no flags returns only public fields, so the private audioSrc and sfxList
		// are not examined.
		System.Type type = Instance.GetType();
		FieldInfo[] fields = type.GetFields ();

		foreach (var field in fields) {

			if (field.FieldType.ToString ().Contains ("AudioClip")) {

				// ADD THE AUDIO FROM THE STRING
				sfxList.Add (GetType ().GetField (field.Name).GetValue(this) as AudioClip);
			}
		}
	}

	void OnDestroy(){
		// Clearing Instance lets a later SoundEffects register without the duplicate message.
		Instance = null;
	}
	
	/// <summary>
	/// Each of these wraps MakeSound with one fixed clip, so callers need no clip references.
	/// </summary>
	public void playBossCalabLaser(){ MakeSound (bossCalabLaser); }
	public void playKinaSSSound(){ MakeSound (kinaSSSound); }
	public void playBossDead(){ MakeSound (bossDead); }
	public void playBossDropChest(){ MakeSound (bossDropChest); }
	public void playFullCombo(){ MakeSound (fullCombo); }
	public void playMaxCombo(){ MakeSound (maxCombo); }
	public void playSoulCaught(){ MakeSound (soulCaught); }
	public void playMainTitleSlash(){ MakeSound (mainTitleSlash); }
	public void playKinaPowerSound(){ MakeSound (kinaPower); }
	public void playFireDropSound(){ MakeSound (fireDrop); }
	public void playCoronyaSound(){ MakeSound (coronyaSound); }
	public void playCoronyaMagic(){ MakeSound (coronyaMagic); }
	public void playCoronyaDoor(){ MakeSound (coronyaDoor); }
	public void playSoulSoundA(){ MakeSound (soulSoundA); }
	public void playSoulSoundB(){ MakeSound (soulSoundB); }
	public void playSoulSoundC(){ MakeSound (soulSoundC); }
	public void playTowerRocksSound(){ MakeSound (towerRocksSound); }
	public void playFanfareSound(){ MakeSound (fanfareSound); }
	public void playBarkSound(){ MakeSound (barkSound); }
	public void playCrowSound(){ MakeSound (crowSound); }
	public void playBossGCalabGrnHit(){ MakeSound (bossGCalabGrnHit); }
	public void playKillerBeam(){ MakeSound (killerBeam); }
	public void playHeroDrink(){ MakeSound (heroDrink); }
	public void playMiniSummonShow(){ MakeSound (miniSummonShow); }
	public void playMiniSummonHeal(){ MakeSound (miniSummonHeal); }
	public void playJaghonAttack(){ MakeSound (jaghonAttack); }
	public void playKnightAttack(){ MakeSound (knightAttack); }
	public void playHeroLifeFill(){ MakeSound (heroLifeFill); }
	public void playBossLifeFill(){ MakeSound (bossLifeFill); }
	public void playMageAtk(){ MakeSound (spellAtk); }
	public void playBossReflect(){ MakeSound (bossReflect); }
	public void playGoldDrop(){ MakeSound (goldDrop); }
	public void playScoreDrop(){ MakeSound (scoreDrop); }
	public void playExplosionArrow(){ MakeSound (explosionArrow); }
	public void playLightningArrow(){ MakeSound (lightningArrow); }
	public void Splash()       { MakeSound(splash); }
	public void PlaySellerBell () { MakeSound (weakBell); }
	public void PlayCoin () { MakeSound (coin); }
	public void PlayHeroDamage () { MakeSound (heroDamage); }	
	public void PlayDamage () { MakeSound (damage); }	
	public void PlayDamage2 () { MakeSound (damage2); }
	public void PlayTowerDamage () { MakeSound (towerDamage); }
	public void PlayJump () { MakeSound (jump); }	
	public void PlayDown () { MakeSound (down); }	
	public void PlayShoot () { MakeSound (shoot); }
	public void PlayGameOver () { MakeSound (gameOver); }
	public void PlayLevelUp () { MakeSound (levelUp); }
	public void PlayTtemSelect () { MakeSound (itemSelect); }
	public void PlayItemBuy () { MakeSound (itemBuy); }
	public void PlayItemError () { MakeSound (itemError); }
	public void PlayArrowRain () { MakeSound (arrowRain); }
	public void PlayButtonAction () { MakeSound (buttonAction); }
	public void PlayStatsValue () { MakeSound (statsValue); }
	public void PlayStatsScore () { MakeSound (statsScore); }
	public void PlayStatsSouls () { MakeSound (statsSouls); }
	public void PlayBossLand () { MakeSound (bossLandSound); }
	public void PlayTrollRock () { MakeSound (trollRockSound); }
	public void PlayShakeDust () { MakeSound (shakeDustSound); }
	public void PlayOtyleaPumpRain () { MakeSound (otyleaPumpSound); }
	public void PlayBossThrow () { MakeSound (bossThrowSound); }
	public void PlaySsGem () { MakeSound (ssGemSound); }
	public void PlaySsLabel () { MakeSound (ssLabelSound); }
	public void PlaySaghotSum () { MakeSound (saghotSummonSound); }
	public void PlayOtyLand () { MakeSound (otyLandSound); }
	public void PlayOtyWakeUp () { MakeSound (otyWakeUpSound); }
	public void PlayDialogBeep () { MakeSound (dialogBeepSound); }
	public void PlayReturnAttk () { MakeSound (returnAttkSound); }
	public void PlayPentagramAttk () { MakeSound (pentagramAttkSound); }

	public void PlayDragMultiFire () { MakeSound (dragonMultiFire); }
	public void PlayDragBigFire () { MakeSound (dragonBigFire); }

	public void PlayFinalStatsSP () { MakeSound (finalStatsSPSnd); }
	public void PlayNextWave () { MakeSound (nextWaveSnd); }
	public void PlayAchievement () { MakeSound (achievementSnd); }

	public void PlayMercElfShoot () { MakeSound (mercElfShootSnd); }
	public void PlayMercAssassinHit () { MakeSound (mercAssassinHitSnd); }
	public void PlayMercMinoAxe () { MakeSound (mercMinoAxeSnd); }
		
	/// <summary>
	/// Plays the caller's own source with the clip already assigned to it, gated by the same
	/// switch.
	/// </summary>
	public void PlayMySound (AudioSource _audio) { if (isSFXActive) _audio.Play (); }

    /// <summary>
    /// Plays the given clip at the given volume on the caller's source, gated by the same switch.
    /// </summary>
    public void PlayMySoundOneShot(AudioSource _audio, AudioClip _clip, float _volume) { if (isSFXActive) _audio.PlayOneShot(_clip, _volume); }

	public void MakeSound(AudioClip _originalClip){

		// Returning early means sounds requested while muted are dropped, not queued.
		if (!isSFXActive) return;

		// PlayOneShot without a volume argument plays at a scale of 1.
		audioSrc.PlayOneShot(_originalClip);
	}

	public bool getSFXActive(){ return isSFXActive; }
	
	public void setSFXActive (bool _value) { isSFXActive = _value; }

	// USED BY SOUND TEST
	public void playSndTestSFX(int _num){

		// Indexes sfxList directly; SoundTest wraps its counter with getListSize before calling.
		MakeSound (sfxList [_num]);
	}

	// USED BY SOUND TEST
	public int getListSize(){

		return sfxList.Count;
	}
}
