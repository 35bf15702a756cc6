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
		private int 				charSelected = 1;

	[Header("Select a costume")]

		public	CharacterCostumeSelEn 	heroCostume;
		private int 					charCostumeSelected = 1;

	[Header("Select a game mode")]

		public	GameModesEn 	gameModes;
		private int 			currentMode = 1;	
		private bool			isStoryMode; 
		private bool			isArcadeMode;  
		private bool			isBossRushMode;  

	[Header("Select a level")]

		public 	GameLevelsEn 		gameLevel;
		private int 				currentLevel = 1;
		public 	static bool			isLoadingNextLevel;	

	[Header("Select a language")]

		public 	GameLanguageEn 		gameLanguage;
		private	int 				currentLang = 1;

	[Header("Select a control scheme")]

		public GameControls 		gameControlType;
		private int 				currentControlType = 1;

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

		if (dontSpawnEnemies) {
			EnemyCreator.SpawnEnemies = false;
		}

		if (gameLanguage == GameLanguageEn.English) {
			currentLang = 1;
		}  else if (gameLanguage == GameLanguageEn.Spanish) {
			currentLang = 2;
		} 

		if (heroes == CharacterSelEn.Archer) {
			charSelected = 1;
		}  else if (heroes == CharacterSelEn.Mage) {
			charSelected = 2;
		} else if (heroes == CharacterSelEn.Knight) {
			charSelected = 3;
		}

		if (gameModes == GameModesEn.Story) {
			isStoryMode = true;
		}  else if (gameModes == GameModesEn.Arcade) {
			isArcadeMode = true;
		} else if (gameModes == GameModesEn.BossRush) {
			isBossRushMode = true;
		}

		if (gameLevel == GameLevelsEn.Level1BaiartForest_TrollBoss) {
			currentLevel = 1;
		}   else if (gameLevel == GameLevelsEn.Level2MarokeDesert) {
			currentLevel = 2;
		} else if (gameLevel == GameLevelsEn.Level3GhlemSwamp) {
			currentLevel = 3;
		} else if (gameLevel == GameLevelsEn.Level4StorneField) {
			currentLevel = 4;
		} else if (gameLevel == GameLevelsEn.Level5TalanyWoods) {
			currentLevel = 5;
		} else if (gameLevel == GameLevelsEn.Level6EletellGraveyard) {
			currentLevel = 6;
		} else if (gameLevel == GameLevelsEn.Level7NebunBeach) {
			currentLevel = 7;
		} else if (gameLevel == GameLevelsEn.Level8DeadrockMountain) {
			currentLevel = 8;
		}
		if(gameControlType == GameControls.Touch){
			currentControlType = 1;
		}
		if (gameControlType == GameControls.Buttons) {
			currentControlType = 2;
		}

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
			WarcherGame.currentOutfitArcher = charCostumeSelected;
			WarcherGame.currentOutfitWizard = charCostumeSelected;
			WarcherGame.currentOutfitKnight = charCostumeSelected;
		}
	}
	void Start () {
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
		return currentLevel;
	}
	public int getCurrentMode(){
		return currentMode;
	}
	public int getCharacterSelected(){
		return charSelected;
	}
	public int getCharacterCostum(){
		return charCostumeSelected;
	}
	
}
