/*
 * Drives the guide character through each scene: bringing the hero in, presenting the seller,
 * warning of and granting power for a boss fight, healing the tower in the tutorial, reviving the
 * hero, leaving the level and the closing dialog. Update checks state flags in a fixed priority
 * (next level, full combo, seller, dropping hero, tower heal). Each active branch steers the
 * character with iTween.MoveUpdate and fires its arrival actions once, guarded by onHeroPosition
 * or onSellerPos. Public methods set these flags and start coroutines that chain timed steps, and
 * iTween "oncomplete" callbacks name the next method to run. Starters clear soundPlayed so that
 * Update plays the character sound once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SmartLocalization;

public class Coronya : MonoBehaviour {

	/// <summary>
	/// Singleton reference assigned in Awake; if several instances exist, the last one to wake
	/// wins.
	/// </summary>
	public static Coronya Instance;

	// HERO - CORONYA
	Hero hero;

	/// Estados ///
	public bool isDropingHero = true;
	public bool isTalking = false;
	public bool isGoingToSeller = false;
	public bool onSellerPos = false;
	public bool sellerPresented = false;
	public bool isGivingFullCombo = false;
	public bool isSettingUpBossFight;
	/// <summary>
	/// Set by reviveByAd and cleared again by prepareForRevive.
	/// </summary>
	public bool isRevivingHero = false;
	
	// POSICIONES A MOVERSE /////////////
	public Transform dropHeroT;
	public Transform pointUpT;
	public Transform pointCenterT;
	public Transform pointDownT;
	public Transform pointUpRight;
	public Transform bossPresPos;

	Vector2 heroPosOffset;

	/// PANELES STUFF /////
	public Canvas coronyaCanvas;
	public Image coronyaPanelDown;
	public Text coronyaTextDown;
	public Image coronyaPanelUp;
	public Text coronyaTextUp;

	// Estas variables son porque se ORDENO que Coronya le hablara al jugador
	public bool onHeroPosition = false;
	public bool isHealingTower = false;
	public bool towerHealed = false;
	public bool isGoingToNextLvl = false;
	public bool canFadeScreen = false;	// Utilizada por Coronya para saber cuando notifica que ya puede oscurecer la pantalla

	// Avisarle a Coronya que ya no está visible en pantalla
	void OnBecameInvisible () {
		// Unity calls this when the renderer leaves every camera. The fade only runs after
		// goToNextLevelExit has armed canFadeScreen.
		if (canFadeScreen) {
			activateNextLvlFadeIn();
		}
	}

	// Tutorial
	public Transform textPoint1;
	public Transform textPoint2;
	public Transform textPoint3;
	public Transform textPoint4;
	public Transform tutoPoint1;
	public Transform towerHealPos;

	// Bosses
	public bool bossPresented = false;

	// Magix
	public GameObject particlesFollow;
	public GameObject magicParticles;
	public Transform magicDoorObj;
	public Transform magicDoor;
	public Transform magicDoorOtyleaObj;
	public Transform magicDoorOtylea;
	public Transform globeTxt;
	public Transform globeExc;
	public bool isPresentingBoss = false;

	//Only to beware of repeat to seller more than once
	bool gotoSellerOnce = false;

	//LanguageManager
	LanguageManager languageManager;



	/// <summary>
	/// Cached in Awake because the state methods switch animations by state name on every change.
	/// </summary>
	Animator myAnimator;

	void Awake () {
		Instance = this;
		myAnimator = gameObject.GetComponent<Animator>();

		hidePanels();

		isGoingToNextLvl = false;

		isPresentingBoss = false;
	}

	/// <summary>
	/// Filled in Start with the hero's starting x and y, a 4-second time and no delay.
	/// </summary>
	Hashtable ht = new Hashtable();

	public void showTxtGlobe (bool _show) {
		// The text and exclamation globes never show together, so the other globe is always hidden
		// first.
		globeExc.gameObject.SetActive(false);

		if (_show) {
			globeTxt.gameObject.SetActive(true);
		}
		else {
			globeTxt.gameObject.SetActive(false);
		}
	}

	public void showExcGlobe (bool _show) {
		globeTxt.gameObject.SetActive(false);
		
		if (_show) {
			globeExc.gameObject.SetActive(true);
		}
		else {
			globeExc.gameObject.SetActive(false);
		}
	}
	
	void Start () {

		// Requires an object tagged "Hero" in the scene; without one, h is null and the next line
		// throws.
		GameObject h = GameObject.FindWithTag("Hero");
		hero = h.GetComponent<Hero>();

		// Instantiate magic door
		magicDoor = Instantiate(magicDoorObj);
		// The door instance stays inactive until the character reaches the drop point or leaves
		// the level.
		magicDoor.gameObject.SetActive(false);

		ht.Add("x", hero.transform.position.x);
		ht.Add("y", hero.transform.position.y);
		ht.Add("time", 4);
		ht.Add("delay", 0);
	
		// With the presentation skipped, the hero is summoned at once and isDropingHero is
		// cleared, so Update never opens the door. doEntrance still plays the fly-in.
		if (TestConfigLoader.testConf.skipPresentation) {
			hero.summonHero();
			hero.heroGettingReady();
			isDropingHero = false;
		}
		else {
			
		}
		showTxtGlobe(false);
		showExcGlobe(false);
			
		doEntrance();
	}

	public void doEntrance () {
		StartCoroutine("playEntranceSound");
		// Follows the "DropHeroPath" path over 4 seconds; Update's isDropingHero branch detects
		// arrival at dropHeroT.
		iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("DropHeroPath"), "time", 4, "delay", 0, "easetype", iTween.EaseType.easeInOutSine));

		ResistManager.Instance.getReady();
	}

	public IEnumerator playEntranceSound () {
		// The half-second wait lines the sound up with the entrance animation.
		yield return new WaitForSeconds(0.5f);
		SoundEffects.Instance.playCoronyaSound();
	}
	
	/// <summary>
	/// Starts true so nothing plays on the first frames. goToSeller, bossWarning and goToNextLevel
	/// set it false to request exactly one playback from Update.
	/// </summary>
	bool soundPlayed = true;	// quickfix animacion coronya desfasada de coronyaSound (utilizado en varias secciones)

	void Update () {

		// Checked before the state branches, so the boss-presentation sound plays whichever branch
		// runs.
		if (!soundPlayed && isPresentingBoss) {
			SoundEffects.Instance.playCoronyaSound();
			soundPlayed = true;
		}

		// Highest priority: while this flag is set, the full-combo, seller, drop and heal branches
		// are all skipped.
		if (isGoingToNextLvl) {
			if (!soundPlayed) {
				SoundEffects.Instance.playCoronyaSound();
				soundPlayed = true;
			}

			// Seteo la direccion
			setViewDirection(0);

			// Aumento la posicion al que debe ir
			Vector3 goingNextV = hero.transform.position;
			// Target sits 0.8 right and 0.8 above the hero; a hero at (1, 2) gives (1.8, 2.8).
			goingNextV.x += 0.8f;
			goingNextV.y += 0.8f;
			
			// MoveUpdate is re-issued every frame with the current hero position, so the character
			// keeps tracking a moving hero.
			iTween.MoveUpdate(gameObject, goingNextV, 1f);

			// onHeroPosition makes the door and sound fire only on the first frame in range;
			// goToNextLevel resets it.
			if (Utils.isCloseToPos(transform.position, goingNextV, 0.5f) && !onHeroPosition) {	// El equivalente a estar en el hero

				// Posición final
				onHeroPosition = true;

				myAnimator.Play("CoronyaPointing");
				magicDoor.gameObject.SetActive(true);
				// The closing door's x depends on the selected character, and its y follows the
				// hero's current height.
				if (WarcherGame.characterSelected == WarcherGame.ARCHER) 
					magicDoor.position = new Vector3 (-5.25f, hero.transform.position.y, -1f);
				else
					magicDoor.position = new Vector3 (-5.15f, hero.transform.position.y, -1f);
				SoundEffects.Instance.playCoronyaMagic();
				magicDoor.GetComponent<Animator>().Play("MagicDoorClose");
			}
		}
		else {
			if (isGivingFullCombo) {
				// While the hero is dead or defeated, this retreat tween and hidePanels are
				// re-issued on every frame the flag stays set.
				if (hero.isDead || hero.isDefeated) {
					iTween.MoveTo(gameObject, pointUpRight.transform.position, 2f);
					hidePanels();
				}
				else {

					// Seteo la direccion
					checkIfHeroIsDoingSS();

					setViewDirection(0);
					
					// Aumento la posicion al que debe ir
					Vector3 fullC = hero.transform.position;
					fullC.x += 0.8f;
					fullC.y += 0.8f;

					iTween.MoveUpdate(gameObject, fullC, 1f);

					// Re-applied every frame so player input stays blocked for the whole approach.
					LevelManager.Instance.isControlBlocked = true;

					// Box test of half-width 0.5 around the target; with a target of (1.8, 2.8), x
					// must lie in (1.3, 2.3) and y in (2.3, 3.3).
					if (transform.position.y < fullC.y + .5f) {
						if (transform.position.y > fullC.y - .5f) {
							if (transform.position.x < fullC.x + .5f) {
								if (transform.position.x > fullC.x - .5f) {
									if (!onHeroPosition) {
										
										hero.setIdle();
										onHeroPosition = true;
										showTxtGlobe(false);
										activatePanel(DialogManager.Instance.PANEL_UP, LocalizationIngame.Instance.languageManager.GetTextValue("Ingame.Coronya.TakeThis"), 0f);
										magicParticles.transform.position = (hero.transform.position + new Vector3(0.5f, 0f, -3f));
										magicParticles.GetComponent<ParticleSystem>().Play();


										// Both coroutines run side by side. With the default
										// delay, the magic fires at 0.8 s, the popup at 1 s, the
										// exit at 1.8 s and the hero's get-ready animation at 3 s.
										StartCoroutine(activateFullComboBar());
										StartCoroutine(coronyaMagicDelay());
									}
								}
							}
						}
					}
				}
			}
			else {
				if (isGoingToSeller) {
					// Any running tween is stopped every frame so that only the MoveUpdate below
					// drives the approach.
					if (iTween.Count(gameObject) > 0)
						iTween.Stop(gameObject);
					if (sellerPresented) {
						//nothing
					}
					else {
						if (!soundPlayed) {
							SoundEffects.Instance.playCoronyaSound();
							soundPlayed = true;
						}

						setViewDirection(1);
					
						// Target sits 1.8 left of and 1 below the seller.
						Vector3 sellerV = Seller.seller.transform.position;
						sellerV.x -= 1.8f;
						sellerV.y -= 1f;
						
						// Once inside the 0.5 box, the position snaps exactly onto the target so
						// no drift remains while waiting.
						if (transform.position.y < sellerV.y + .5f
							&& transform.position.y > sellerV.y - .5f
							&& transform.position.x < sellerV.x + .5f
							&& transform.position.x > sellerV.x - .5f) {


							// KEEP ME!
							transform.position = sellerV;
							if (!onSellerPos) {
								onSellerPos = true;
								// Down panel with a 3-second timeout; when it hides, hidePanels
								// switches to the pointing pose and exclamation globe because
								// isGoingToSeller is still set.
								activatePanel(0, LocalizationIngame.Instance.languageManager.GetTextValue("Ingame.Coronya.SellerPres"), 3f);
							}
						}
						else {
							if (!onSellerPos) {
								// After arrival, steering stops so the snapped position holds.
								iTween.MoveUpdate(gameObject, sellerV, 1f);
							}
						}
					}
				}	
				else {
					if (isDropingHero) {
						// Si llego al lugar para summonear
						if (Utils.isCloseToPos(transform.position, dropHeroT.transform.position, 0.5f)) {
							myAnimator.Play("CoronyaPointing");
							magicDoor.gameObject.SetActive(true);
							if (WarcherGame.characterSelected == WarcherGame.ARCHER) 
								magicDoor.position = new Vector3 (-5.25f, 2.2f, -1f);
							else
								magicDoor.position = new Vector3 (-5.15f, 2.2f, -1f);
							magicDoor.GetComponent<Animator>().Play("MagicDoorOpen");
						}
					}
					else {	// Force heal tower
						if (isHealingTower) {


							// A tighter 0.2 box than the other arrivals. Clearing isHealingTower
							// inside makes the heal run only once.
							if (transform.position.y < towerHealPos.transform.position.y + .2f) {
							if (transform.position.y > towerHealPos.transform.position.y - .2f) {
							if (transform.position.x < towerHealPos.transform.position.x + .2f) {
							if (transform.position.x > towerHealPos.transform.position.x - .2f) {
								
								myAnimator.Play("CoronyaPointing");
								isHealingTower = false;

								Tower.tower.healTower();
								// The heal sprite appears after 2 s, and the character leaves
								// after 2.5 s.
								StartCoroutine("showHealSprite");
								StartCoroutine("exitHealTower");
							}
							}
							}
							}
						}
					}
				}
			}
		}
		 
	}

	public IEnumerator coronyaMagicDelay () {
		// coronyaMgcDelay defaults to 0.8 s and can be changed in the inspector.
		yield return new WaitForSeconds(coronyaMgcDelay);
		SoundEffects.Instance.playCoronyaMagic();
		hero.heroCoronyaMagic ();
		StartCoroutine (coronyaLeave ());
	}

	public IEnumerator coronyaLeave () {
		yield return new WaitForSeconds (1f);
		exitAfterFullCombo ();
	}

	public void setViewDirection (int _dir) {
		Vector3 cyScale;
		Vector3 pScale;

		cyScale = transform.localScale;
		pScale = particlesFollow.transform.localScale;

		// Any value other than 1 means facing left. The follow particles are mirrored along with
		// the body so they trail on the correct side.
		if (_dir == 1) {	// Mirando a la derecha
			cyScale.x = 1f;
			transform.localScale = cyScale;
			pScale.x = 1f;
			particlesFollow.transform.localScale = pScale;
		}
		else {				//Mirando a la izquierda
			cyScale.x = -1f;
			transform.localScale = cyScale;
			pScale.x = -1f;
			particlesFollow.transform.localScale = pScale;
		}
	}
	
	public void summonHero () {
		// Clearing isDropingHero ends the repeated door opening in Update. The panel has no
		// timeout and stays until exitAfterDropHero hides it.
		hero.summonHero();
		isDropingHero = false;
		StartCoroutine("exitAfterDropHero");
		activatePanel(0, LocalizationIngame.Instance.languageManager.GetTextValue("Ingame.Coronya.Defend"), 0f);

		// Request advertisement del video después de summonear el héroe
		AdvertisementManager.Instance.requestRewardedVid();
		AdvertisementManager.Instance.stopRequestingVideo = true;
	}

	public IEnumerator exitAfterDropHero () {
		// The hero's get-ready call comes 0.8 s after this, 2.8 s after the summon.
		yield return new WaitForSeconds(2f);
		myAnimator.Play("CoronyaFlying");
		iTween.MoveTo(gameObject, pointUpT.transform.position, 3f);
		hidePanels();
		StartCoroutine ("setHeroReady");
	}
	
	public IEnumerator setHeroReady () {
		yield return new WaitForSeconds(0.8f);
		hero.heroGettingReady();
	}
	
	public void goToUpPoint () {
		transform.position = pointUpT.transform.position;
	}
	
	public void goToCenterPoint () {
		transform.position = pointCenterT.transform.position;
	}
	
	public void goToDownPoint () {
		transform.position = pointDownT.transform.position;
	}
	
	public void talk (string _text) {
		
	}

	public void goToSeller () {

		// Runs at most once per instance; the flag is set only after the guards pass, so a
		// rejected call does not use up the chance.
		if (gotoSellerOnce) {
			return;
		}

		// Si estoy en el tutorial
		if (DataManager.Instance.getTutorialState() == 0 || WarcherGame.currentLevel > WarcherGame.LEVEL_1) {	// Modificado para que no presentara en caso de haber  completado el juego
			return;
		}
		
		// Stops the current tween so Update's seller branch takes over the movement.
		if (iTween.Count(gameObject) > 0)
			iTween.Stop(gameObject);

		gotoSellerOnce = true;
		soundPlayed = false;
		isGoingToSeller = true;
	}

	public void leaveSeller () {
		// Only acts while heading to or waiting at the seller. sellerPresented then makes any
		// later seller frame do nothing.
		if (isGoingToSeller) {
			showExcGlobe(false);
			isGoingToSeller = false;
			setViewDirection(0);
			myAnimator.Play("CoronyaFlying");
			sellerPresented = true;
			iTween.MoveTo(gameObject, pointDownT.transform.position, 4f);
		}
	}

	public void dropHero () {
		
	}

	public void showTextPanel (bool _show) {
		coronyaPanelDown.enabled = _show;
	}

	public void setText (string _text) {
		coronyaTextDown.text = _text;
	}

	/// <summary>
	/// _number 1 targets the upper panel and 0 the lower; any other value only changes the
	/// animation and globe. A non-zero _time schedules hidePanelAfterTime.
	/// </summary>
	public void activatePanel (int _number, string _text, float _time) {

		LevelManager.Instance.isDialogOn = true;

		myAnimator.Play("CoronyaTalk");
		showTxtGlobe(true);
		// Si quiero arriba
		if (_number == 1) {
			DialogManager.Instance.activatePanel(DialogManager.Instance.PANEL_UP, _text, _time, DialogManager.Instance.CHAR_CORONYA);
		}
		// Si quiero abajo
		if (_number == 0) {
			DialogManager.Instance.activatePanel(DialogManager.Instance.PANEL_DOWN, _text, _time, DialogManager.Instance.CHAR_CORONYA);
		}

		// Si quiero que se oculte luego de un tiempo
		if (_time != 0)
			StartCoroutine(hidePanelAfterTime(_time));
	} 

	public void hidePanels () {

		// Checked because LevelManager.Instance may not exist yet, as when Awake calls this.
		if (LevelManager.Instance)
			LevelManager.Instance.isDialogOn = false;

		showTxtGlobe(false);
		coronyaPanelUp.gameObject.SetActive(false);
		coronyaTextUp.enabled = false;
		coronyaPanelDown.gameObject.SetActive(false);
		coronyaTextDown.enabled = false;
		// Hiding the text while the seller is being presented restores the pointing pose and
		// exclamation globe instead of leaving the character idle.
		if (isGoingToSeller) {
			myAnimator.Play("CoronyaPointing");
			showExcGlobe(true);
		}
	}

	public IEnumerator hidePanelAfterTime (float _time) {
		// The wait is fixed at three seconds; _time only decides in activatePanel whether this
		// runs.
		yield return new WaitForSeconds(3f);
		hidePanels();
	}
	
	bool canTalk = true;

	public void tutoPhase (int _phase) {
		// Phases 1 to 4 are handled; any other value does nothing. Phase 4 either starts the boss
		// warning in boss rush mode or releases enemy spawning.
		switch (_phase) {
			case 1: // Le hablo al jugador y voy a decirle los comandos	
				iTween.MoveTo(gameObject, tutoPoint1.transform.position, 2.5f);
				activatePanel(1, LocalizationIngame.Instance.languageManager.GetTextValue("Ingame.Tutorial.1_Tap"), 0f);
			break;
			case 2: // Le hablo que pasa un ladrillo cada tanto
				activatePanel(1, LocalizationIngame.Instance.languageManager.GetTextValue("Ingame.Tutorial.2_Up"), 0f);
			break;
			case 3: // Le hablo que de abajo vendran enemigos
				activatePanel(1, LocalizationIngame.Instance.languageManager.GetTextValue("Ingame.Tutorial.3_Down"), 0f);
			break;
			case 4:  // Quiero que Coronya suba y luego spawn enemigos
				if (WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE) {
					bossWarning();
					Tutorial.tut.tutoViewed = true;
				}
				else {
					EnemyCreator.SpawnEnemies = true;
					hidePanels();
					iTween.MoveTo(gameObject, pointUpT.transform.position, 3f);
				}
			break;
		}
	}

	/// ************* BOSS WARNING ***************
	// Este Boss Warning será llamado despues de 25 ladrillos restados (el 5to ladrillo en la barra)

	/// ************** BOSS FOR REACH *************
	// Este Boss Warning será llamado cuando el jugador elija el modo de "Boss Mode"

	// Coronya le dirá al jugador que se prepare para la batalla y el BossText pasará alteraciones en el color del texto

	public bool presentBossAfterRevive = false;

	public void bossWarning () {

		// Si ya se presentó el boss, no lo puedo volver a presentar.... :d
		if (bossPresented) {
			// One-shot: once bossPresented is set, later calls return at once.
			return;
		}

		// Si morí, se que puedo resucitar porque todavía no use la advertisement
		if (!WarcherGame.reviveAdvertisementUsed && hero.isDead) {
			// When the hero is dead and the revive ad is still unused, the presentation is
			// deferred. Boss time starts, but bossPresented stays false so stopTweensAfterRevive
			// can call this again.
			presentBossAfterRevive = true;
			LevelManager.Instance.setBossTime(true);
			return;
		}

		bossPresented = true;

		LevelManager.Instance.setBossTime(true);

		// Empiezo el proceso de presentación
		isPresentingBoss = true;
		// Makes Update play the character sound on its next frame.
		soundPlayed = false;

		iTween.MoveTo(gameObject, bossPresPos.transform.position, 2.5f);

		activatePanel(1, LocalizationIngame.Instance.languageManager.GetTextValue("Ingame.Coronya.BossWarning"), 0f);

		MusicManager.musicMngr.fadeOutMusic();

		StartCoroutine(dismissText());

		OpaqueBackground.Instance.turnOn();
	}

	public IEnumerator dismissText () {
		// The warning text stays for 3 seconds before the boss level check runs.
		yield return new WaitForSeconds(3f);
		BossPresentationText.bossText.checkBossLevel();
	}


	// ******** Full Combo Spawn *********

	public float coronyaMgcDelay = 0.8f;
	// Spawnear FullCombo
	public IEnumerator activateFullComboBar () {
		// Starts 1 s after the character reaches the hero, and also flags the combo manager for
		// the boss fight.
		yield return new WaitForSeconds(1f);
			
		PopupMessage.popupMsg.showPopup(3);

		ComboManager.Instance.isBossFight = true;

		StartCoroutine(activateHeroGetReadyAnim());
	}

	public IEnumerator activateHeroGetReadyAnim () {
		// Soul strike is cancelled again right before the get-ready animation, in case it started
		// during the wait.
		yield return new WaitForSeconds(2f);
		checkIfHeroIsDoingSS();
		hero.heroBossGetReadyAnim();
	}

	public void giveFullCombo () {
		
		checkIfHeroIsDoingSS();
		hidePanels();
		isGivingFullCombo = true;
	}

	public void checkIfHeroIsDoingSS () {
		// Turns off the active soul strike and clears its flag, so combo and boss sequences start
		// from a neutral hero.
		if(hero.isDoingSS){
			hero.deactivateSoulStrike();
			hero.isDoingSS = false;
		}
	}

	public void exitAfterFullCombo () {
		
		checkIfHeroIsDoingSS();
		
		// In boss rush mode, enemy spawning resumes once the character flies off.
		magicParticles.SetActive(false);
		isPresentingBoss = false;
		hidePanels();

		iTween.MoveTo(gameObject, pointUpT.transform.position, 2.5f);
		if(WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE)
			EnemyCreator.SpawnEnemies = true;
	}

	/// *** Tutorial Heal Tower ***
	public void healTower () {
		// The character starts at pointUpT and tweens for 2 s toward towerHealPos, where Update's
		// heal branch detects arrival. Resetting towerHealed lets showHealSprite show the brick
		// heal once.
		towerHealed = false;
		setViewDirection(0);
		isHealingTower = true;
		transform.position = pointUpT.transform.position;
		iTween.MoveTo(gameObject, towerHealPos.transform.position , 2f);
	}

	public IEnumerator showHealSprite () {
		yield return new WaitForSeconds(2f);
		// The guard keeps the brick heal from showing twice if another coroutine already showed
		// it.
		if (!towerHealed) {
			towerHealed = true;
			Tower.tower.showBrickHeal();
		}
	}

	public IEnumerator exitHealTower () {
		yield return new WaitForSeconds(2.5f);
		// Flies back up and stops the tower's heal state 2.5 s after arrival.
		iTween.MoveTo(gameObject, pointUpT.transform.position, 1.5f);
		Tower.tower.stopHealTower();
	}

	/// **** Bosses Callbacks *******

	public void goToNextLevel () {
		// Teleports to pointUpRight and resets onHeroPosition so the next-level branch in Update
		// fires its arrival actions once.
		soundPlayed = false;
		transform.position = pointUpRight.transform.position;
		onHeroPosition = false;
		isGoingToNextLvl = true;
	}

	public void goToNextLevelEnd () {
		// A second door instance is placed at Otylea, 0.5 deeper in z, and closes there while
		// leaveLevel closes the usual door at the hero.
		LevelManager.Instance.isGameCompleted = true;
		showTxtGlobe(false);
		myAnimator.Play("CoronyaFlying");
		magicDoorOtylea = Instantiate(magicDoorObj);
		magicDoorOtylea.transform.position = new Vector3(BossOtylea.Instance.transform.position.x, BossOtylea.Instance.transform.position.y, BossOtylea.Instance.transform.position.z + 0.5f);
		magicDoorOtylea.GetComponent<Animator>().Play("MagicDoorClose");
		leaveLevel();
	}

	public void leaveLevel () {
		// Places the shared door at the hero's height, with x chosen by the selected character,
		// and plays the closing animation.
		myAnimator.Play("CoronyaPointing");
		magicDoor.gameObject.SetActive(true);
		if (WarcherGame.characterSelected == WarcherGame.ARCHER) 
			magicDoor.position = new Vector3 (-5.25f, hero.transform.position.y, -1f);
		else
			magicDoor.position = new Vector3 (-5.15f, hero.transform.position.y, -1f);
		SoundEffects.Instance.playCoronyaMagic();
		magicDoor.GetComponent<Animator>().Play("MagicDoorClose");
	}

	public void hideHero () {
		// Clearing isGoingToNextLvl stops Update from steering toward the hero.
		isGoingToNextLvl = false;
		hero.hideHero();
		if (BossOtylea.Instance)
			BossOtylea.Instance.hide();
	}

	public void goToNextLevelExit () {


		setViewDirection(1);
		iTween.MoveTo(gameObject, pointUpRight.transform.position, 2.5f);
		// Arms OnBecameInvisible, so the fade starts once the character flies off screen.
		canFadeScreen = true;
	}
	

	public IEnumerator showGameOverButtons () {
		// Shows the end-level buttons after one second.
		yield return new WaitForSeconds(1f);
		PauseManager.pauseMngr.showEndLevelButtons();
	}

	public void activateNextLvlFadeIn () {

		// Fades to the next level while one remains; at the last level the level-end screen is
		// shown instead.
		if (WarcherGame.currentLevel < WarcherGame.currentMaxLevel)
			ScreenFade.screenFade.playFadeIn();
		else {

			// Juego completado...
			PauseManager.pauseMngr.levelEnd();
		}
	}

	public void initLanguage () {

		string lang;

		// Any language other than English falls back to Spanish.
		if (WarcherGame.currentLanguage == WarcherGame.ENGLISH)
			lang = LocalizationManager.english;
		else
			lang = LocalizationManager.spanish;

		languageManager = LanguageManager.Instance;		
		languageManager.ChangeLanguage(lang);
	}

	/// ********** Last Talk **************
	///***************************************************

	int talkPhase = 0;
	/// <summary>
	/// Turned on by activateLastTalkCanvas for the closing dialog.
	/// </summary>
	public Canvas lastTalkCanvas;

	public void lastTalkPhase () {

		LevelManager.Instance.isGameCompleted = true;

		DialogManager.Instance.hidePanels();

		talkPhase++;

		myAnimator.Play("CoronyaTalk");
		showTxtGlobe(true);
		SoundEffects.Instance.PlayDialogBeep();

		switch (talkPhase) {
			case 1: // Coronya le saca el horn a Otylea
				DialogManager.Instance.activatePanel(DialogManager.Instance.PANEL_UP, LocalizationIngame.Instance.languageManager.GetTextValue("Ingame.CoronyaLastTalk1"), 0f, DialogManager.Instance.CHAR_CORONYA);
			break;
			case 2:	// Coronya le habla a Otylea diciendole que la cure el cuerno
				DialogManager.Instance.activatePanel(DialogManager.Instance.PANEL_UP, LocalizationIngame.Instance.languageManager.GetTextValue("Ingame.CoronyaLastTalk2"), 0f, DialogManager.Instance.CHAR_CORONYA);
			break;
			case 3: // Coronya le pregunta a Otylea si puedo hablarle a los videntes del futuro
				DialogManager.Instance.activatePanel(DialogManager.Instance.PANEL_UP, LocalizationIngame.Instance.languageManager.GetTextValue("Ingame.CoronyaLastTalk3"), 0f, DialogManager.Instance.CHAR_CORONYA);
			break;
			case 4: // Coronya le agradece a Hero y a Otylea y se da cuenta de que presente del monton
				DialogManager.Instance.activatePanel(DialogManager.Instance.PANEL_UP, LocalizationIngame.Instance.languageManager.GetTextValue("Ingame.CoronyaLastTalk4"), 0f, DialogManager.Instance.CHAR_CORONYA);
			break;
			case 5: // Otylea le niega. Pq?
				DialogManager.Instance.activatePanel(DialogManager.Instance.PANEL_DOWN, LocalizationIngame.Instance.languageManager.GetTextValue("Ingame.CoronyaLastTalk5"), 0f, DialogManager.Instance.CHAR_CORONYA);
			break;
			case 6: // Se va
				DialogManager.Instance.activatePanel(DialogManager.Instance.PANEL_DOWN, LocalizationIngame.Instance.languageManager.GetTextValue("Ingame.CoronyaLastTalk6"), 0f, DialogManager.Instance.CHAR_CORONYA);
			break;
			case 7: // GO TO MENU
				canTalk = false;
				goToNextLevelEnd();	
			break;
		}

	}

	public void otyleaPresentation () {
		DialogManager.Instance.hidePanels();
		setViewDirection(1);
		myAnimator.Play("CoronyaFlying");
		globeTxt.gameObject.SetActive(false);
		// Moves to the usual spot 0.8 right and above the hero, this time facing right, and
		// without any callback.
		Vector3 goingNextV = hero.transform.position;
		goingNextV.x += 0.8f;
		goingNextV.y += 0.8f;
		iTween.MoveTo(gameObject, new Hashtable {
				{"position", goingNextV},
				{"time", 1f}
			});
	}

	public void lastTalkHero () {
		Vector3 goingNextV = hero.transform.position;
		goingNextV.x += 0.8f;
		goingNextV.y += 0.8f;
		DialogManager.Instance.hidePanels();
		// iTween calls "oncomplete" by name on this object, so the next dialog line appears only
		// on arrival.
		iTween.MoveTo(gameObject, new Hashtable {
				{"position", goingNextV},
				{"time", 1f},
				{"oncomplete", "lastTalkPhase"}
			});
	}

	public void lastTalkOtylea () {
		// Target sits 1.5 left of and 1.5 above Otylea.
		Vector3 goingNextV = BossOtylea.Instance.transform.position;
		goingNextV.x -= 1.5f;
		goingNextV.y += 1.5f;
		iTween.MoveTo(gameObject, new Hashtable {
				{"position", goingNextV},
				{"time", 1f},
				{"oncomplete", "lastTalkPhase"}
			});
	}

	// Disable accionar over panel talks
	public void dialogAction () {
		// canTalk debounces taps for one second through letTalk. Phase 0 first flies to Otylea and
		// phase 4 to the hero; both then advance through lastTalkPhase on arrival, while other
		// phases advance at once.
		if (canTalk) {
			canTalk = false;
			StartCoroutine (letTalk ());
			myAnimator.Play("CoronyaFlying");
			if (talkPhase == 0) {
				setViewDirection(1);
				lastTalkOtylea();
			}
			else {
				if (talkPhase == 4) {
					setViewDirection(0);
					lastTalkHero();
				}
				else {
					lastTalkPhase();
				}
			}
		}
	}

	public IEnumerator letTalk () {
		yield return new WaitForSeconds (1f);
		// Re-enables dialogAction one second after the tap.
		canTalk = true;
	}

	public void activateLastTalkCanvas () {
		// Shows the canvas that holds the closing-dialog controls.
		lastTalkCanvas.gameObject.SetActive(true);
	}


	/// ************ Revive By Add ************
	///============================================

	public void reviveByAd () {
		
		// Clearing every movement flag first keeps Update from steering while the revive tween
		// runs.
		prepareForRevive();

		if (iTween.Count(gameObject) > 0)
			iTween.Stop(gameObject);

		setViewDirection(0);
		transform.position = pointUpRight.transform.position;
		isRevivingHero = true;
		Vector3 goingNextV = hero.transform.position;
		goingNextV.x += 0.8f;
		goingNextV.y += 0.8f;
		DialogManager.Instance.hidePanels();
		// Starts from pointUpRight and reaches the hero offset after 2 s, then reviveMagic runs.
		iTween.MoveTo(gameObject, new Hashtable {
			{"position", goingNextV},
			{"time", 2f},
			{"oncomplete", "reviveMagic"}
		});
	}

	public void reviveMagic () {

		showTxtGlobe(false);
		activatePanel(DialogManager.Instance.PANEL_UP, LocalizationIngame.Instance.languageManager.GetTextValue("Ingame.Coronya.TakeThis"), 0f);
		// z is set to the hero's z minus 1, then lowered by 5 more, a net offset of -6; a hero at
		// z 0 puts the particles at -6.
		magicParticles.transform.position = (hero.transform.position + new Vector3(0.5f, 0f, -1f));
		Vector3 magicP = magicParticles.transform.position;
		magicP.z -= 5;
		magicParticles.transform.position = magicP;
		magicParticles.GetComponent<ParticleSystem>().Play();
		SoundEffects.Instance.playCoronyaMagic();
		myAnimator.Play("CoronyaPointing");

		StartCoroutine(coronyaReviveMagicDelay());
	}

	public IEnumerator coronyaReviveMagicDelay () {
		// Defaults to 0.8 + 0.7 = 1.5 s after the magic before the hero revives.
		yield return new WaitForSeconds(coronyaMgcDelay + 0.7f);
		hero.revive ();
		SoundEffects.Instance.PlayOtyWakeUp();
	}

	public IEnumerator coronyaLeaveAfterRevive () {
		// Waits 1.5 s, then runs exitAfterRevive.
		yield return new WaitForSeconds (1.5f);
		exitAfterRevive ();
	}

	public void exitAfterRevive () {

		prepareForRevive();

		// The flags are cleared again before the retreat so no Update branch pulls the character
		// back.
		magicParticles.SetActive(false);
		hidePanels();
		
		iTween.MoveTo(gameObject, new Hashtable {
			{"position", pointUpT.transform.position},
			{"time", 2.5f},
			{"oncomplete", "stopTweensAfterRevive"}
		});
	}

	public void stopTweensAfterRevive () {
		// Runs when the retreat tween ends. A boss warning deferred during the hero's death is
		// shown here, and presentBossAfterRevive is cleared so it is not repeated.
		if (iTween.Count(gameObject) > 0)
			iTween.Stop(gameObject);

		if (presentBossAfterRevive) {
			bossWarning ();
			presentBossAfterRevive = false;
			bossPresented = true;
		}
	}

	public void prepareForRevive () {
		
		// Resets every flag that Update branches on, apart from isHealingTower.
		isDropingHero = false;
		isGoingToNextLvl = false;
		isDropingHero = false;
		isGivingFullCombo = false;
		isGoingToSeller = false;
		isRevivingHero = false;
	}
}
