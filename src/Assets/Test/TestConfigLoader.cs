/*
 * Holds inspector test settings for character, costume, mode, level, language and controls, and
 * Awake maps each choice to a WarcherGame constant. Only when testMode is on does Awake write
 * language, mode, level, controls and outfits into the WarcherGame statics. The getters return the
 * mapped values whether or not testMode is on. dontSpawnEnemies turns off EnemyCreator spawning.
 * The static testConf is set in Awake and cleared in OnDestroy.
 */
using UnityEngine;

public class TestConfigLoader : MonoBehaviour {

	public enum ModeSelEn
	{
		DeviceMode = 0,
		TestMode = 1
	}
	public enum CharacterSelEn
	{
		Archer = 0,
		Mage   = 1,
		Knight = 2
	}
	/// <summary>
	/// Costume choices 0 to 3 become costume numbers 1 to 4 in Awake.
	/// </summary>
	public enum CharacterCostumeSelEn
	{
		Standar  = 0,
		TypeB    = 1,
		TypeC    = 2,
		TypeD	 = 3
	}
	public enum GameModesEn
	{
		Story		= 0,
		Arcade		= 1,
		BossRush    = 2	
	}
	public enum GameLanguageEn
	{
		English    = 0,
		Spanish 	= 1
	}
	/// <summary>
	/// Each level choice maps in Awake to the matching WarcherGame.LEVEL constant.
	/// </summary>
	public enum GameLevelsEn
	{
		Level1BaiartForest_TrollBoss    = 0, 
		Level2MarokeDesert				= 1,
		Level3GhlemSwamp				= 2,
		Level4StorneField				= 3,
		Level5TalanyWoods				= 4,
		Level6EletellGraveyard			= 5,
		Level7NebunBeach				= 6,
		Level8DeadrockMountain			= 7
	}
	public enum GameControls
	{
		Touch    = 0,
		Buttons		= 1
	}


	[Header("Project Mode")]

		public bool deviceMode = false;
		public bool testMode = false;

	[Header("Select a character")]

		public 	CharacterSelEn 		heroes;
		/// <summary>
		/// The default is ARCHER, and Awake replaces it from heroes.
		/// </summary>
		private int 				charSelected = WarcherGame.ARCHER;

	[Header("Select a costume")]

		public	CharacterCostumeSelEn 	heroCostume;
		/// <summary>
		/// Costume numbers start at 1 and are only taken from heroCostume when testMode is on.
		/// </summary>
		private int 					charCostumeSelected = 1;

	[Header("Select a game mode")]

		public	GameModesEn 	gameModes;
		/// <summary>
		/// This stays STORY_MODE unless testMode is on.
		/// </summary>
		private int 			currentMode = WarcherGame.STORY_MODE;	
		/// <summary>
		/// Awake sets exactly one of these three flags, based on gameModes.
		/// </summary>
		private bool			isStoryMode; 
		private bool			isArcadeMode;  
		private bool			isBossRushMode;  

	[Header("Select a level")]

		public 	GameLevelsEn 		gameLevel;
		private int 				currentLevel = WarcherGame.LEVEL_1;
		/// <summary>
		/// When this is true, a testMode Awake leaves WarcherGame.currentLevel unchanged, so a
		/// level already set elsewhere is kept.
		/// </summary>
		public 	static bool			isLoadingNextLevel;	

	[Header("Select a language")]

		public 	GameLanguageEn 		gameLanguage;
		private	int 				currentLang = WarcherGame.ENGLISH;

	[Header("Select a control scheme")]

		public GameControls 		gameControlType;
		private int 				currentControlType = WarcherGame.TOUCH_CONTROL;

	[Header("More Test Options")]

		public bool skipPresentation 	= false;
		public bool heroImmortal 		= false;
		public bool killBossOneShoot 	= false;
		public bool dontSpawnEnemies 	= false;
		[Space(20)]
		public int  currentMaxLevel 	= 0;
		[Space(20)]
		public bool showDebug 			= false;


	public static TestConfigLoader testConf = null;

	void Awake () {
		testConf = this;

		// This runs before testMode is checked, so it applies in either mode.
		if (dontSpawnEnemies) {
			EnemyCreator.SpawnEnemies = false;
		}

		if (gameLanguage == GameLanguageEn.English) {
			currentLang = WarcherGame.ENGLISH;
		}  else if (gameLanguage == GameLanguageEn.Spanish) {
			currentLang = WarcherGame.SPANISH;
		} 

		if (heroes == CharacterSelEn.Archer) {
			charSelected = WarcherGame.ARCHER;
		}  else if (heroes == CharacterSelEn.Mage) {
			charSelected = WarcherGame.WIZARD;
		} else if (heroes == CharacterSelEn.Knight) {
			charSelected = WarcherGame.KNIGHT;
		}

		if (gameModes == GameModesEn.Story) {
			isStoryMode = true;
		}  else if (gameModes == GameModesEn.Arcade) {
			isArcadeMode = true;
		} else if (gameModes == GameModesEn.BossRush) {
			isBossRushMode = true;
		}

		if (gameLevel == GameLevelsEn.Level1BaiartForest_TrollBoss) {
			currentLevel = WarcherGame.LEVEL_1;
		}   else if (gameLevel == GameLevelsEn.Level2MarokeDesert) {
			currentLevel = WarcherGame.LEVEL_2;
		} else if (gameLevel == GameLevelsEn.Level3GhlemSwamp) {
			currentLevel = WarcherGame.LEVEL_3;
		} else if (gameLevel == GameLevelsEn.Level4StorneField) {
			currentLevel = WarcherGame.LEVEL_4;
		} else if (gameLevel == GameLevelsEn.Level5TalanyWoods) {
			currentLevel = WarcherGame.LEVEL_5;
		} else if (gameLevel == GameLevelsEn.Level6EletellGraveyard) {
			currentLevel = WarcherGame.LEVEL_6;
		} else if (gameLevel == GameLevelsEn.Level7NebunBeach) {
			currentLevel = WarcherGame.LEVEL_7;
		} else if (gameLevel == GameLevelsEn.Level8DeadrockMountain) {
			currentLevel = WarcherGame.LEVEL_8;
		}
		// These two separate checks cover both values, so only one can match.
		if(gameControlType == GameControls.Touch){
			currentControlType = WarcherGame.TOUCH_CONTROL;
		}
		if (gameControlType == GameControls.Buttons) {
			currentControlType = WarcherGame.BUTTON_CONTROL;
		}

		// Without testMode, none of the choices reach WarcherGame, and only the getters expose
		// them.
		if (testMode) {
		
			if (isStoryMode) {
				currentMode = WarcherGame.STORY_MODE;
			}  else if (isArcadeMode) {
				currentMode = WarcherGame.ARCADE_MODE;
			} else if (isBossRushMode) {
				currentMode = WarcherGame.BOSS_RUSH_MODE;
			}

			WarcherGame.currentLanguage = currentLang;
			WarcherGame.currentMode = currentMode;
			if(!isLoadingNextLevel){
				WarcherGame.currentLevel = currentLevel;
			}
			WarcherGame.currentControlType = currentControlType;

			if (heroCostume == CharacterCostumeSelEn.Standar) {
				charCostumeSelected = 1;
			} else if (heroCostume == CharacterCostumeSelEn.TypeB) {
				charCostumeSelected = 2;
			} else if (heroCostume == CharacterCostumeSelEn.TypeC) {
				charCostumeSelected = 3;
			} else if (heroCostume == CharacterCostumeSelEn.TypeD) {
				charCostumeSelected = 4;
			}
			// The same costume number goes to all three heroes, for example TypeC gives outfit 3
			// to each.
			WarcherGame.currentOutfitArcher = charCostumeSelected;
			WarcherGame.currentOutfitWizard = charCostumeSelected;
			WarcherGame.currentOutfitKnight = charCostumeSelected;
		}
	}
	void Start () {
		// Setting the flag again in Start makes it false after every Awake in the scene has run.
		if (dontSpawnEnemies) {
			EnemyCreator.SpawnEnemies = false;
		}
	}
	void Update () {

	}

	void OnDestroy () {
		testConf = null;
	}
	public bool getTestMode()
	{
		return testMode;
	}
	public int getCurrentLevel()
	{
		// This returns the inspector mapping, not WarcherGame.currentLevel.
		return currentLevel;
	}
	public int getCurrentMode(){
		// This returns STORY_MODE unless testMode chose another mode.
		return currentMode;
	}
	public int getCharacterSelected(){
		return charSelected;
	}
	public int getCharacterCostum(){
		return charCostumeSelected;
	}
	
}
