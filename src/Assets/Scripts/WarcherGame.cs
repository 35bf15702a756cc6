/// <summary>
/// Shared game settings kept in static fields: integer codes for modes, heroes, levels, languages,
/// controls, gear and bosses, plus the mutable state of the current run. Other classes read and
/// write this state, as Shooter does with currentArrowId. Each code group counts from 1. The groups
/// marked so keep 0 for none, and 0 is also the starting value of their current fields.
/// </summary>
public static class WarcherGame {

	// Game modes
	public const int STORY_MODE = 1;
	public const int ARCADE_MODE = 2;
	public const int BOSS_RUSH_MODE = 3;

	// Heroes
	public const int ARCHER = 1;
	/// <summary>
	/// Hero codes are matched against characterSelected.
	/// </summary>
	public const int WIZARD = 2;
	public const int KNIGHT = 3;

	// Levels
	public const int LEVEL_1 = 1;
	public const int LEVEL_2 = 2;
	public const int LEVEL_3 = 3;
	public const int LEVEL_4 = 4;
	public const int LEVEL_5 = 5;
	public const int LEVEL_6 = 6;
	public const int LEVEL_7 = 7;
	public const int LEVEL_8 = 8;

	// Languages (saved by DataManager.setLanguage)
	public const int ENGLISH = 1;
	public const int SPANISH = 2;
	public const int PORTUGUESE = 3;
	public const int FRENCH = 4;
	public const int GERMAN = 5;
	public const int CHINESE = 6;
	public const int CHINESE_TR = 7;

	// Controls
	public const int TOUCH_CONTROL = 1;
	public const int BUTTON_CONTROL = 2;

	// Archer capes (0 = none)
	public const int CAPE_RED = 1;
	public const int CAPE_YELLOW = 2;
	public const int CAPE_GREEN = 3;

	// Mercenaries (0 = none)
	public const int MERCENARY_A = 1;
	public const int MERCENARY_B = 2;
	public const int MERCENARY_C = 3;

	// Outfits
	public const int OUTFIT_DEF = 1;
	public const int OUTFIT_A = 2;
	public const int OUTFIT_B = 3;
	public const int OUTFIT_C = 4;
	public const int OUTFIT_D = 5;
	public const int OUTFIT_E = 6;
	public const int OUTFIT_F = 7;

	// Arrows (ARROW_DEFA = Arrow.arrowTypeId default)
	public const int ARROW_DEFA = 1;
	/// <summary>
	/// Arrow codes are compared with currentArrowId. When it equals ARROW_DOUBLE, Shooter.shoot
	/// fires a second pooled arrow.
	/// </summary>
	public const int ARROW_FIRE = 2;
	public const int ARROW_EXP = 3;
	public const int ARROW_BIG1 = 4;
	public const int ARROW_BIG2 = 5;
	public const int ARROW_BIG3 = 6;
	public const int ARROW_LUCK1 = 7;
	public const int ARROW_LUCK2 = 8;
	public const int ARROW_LUCK3 = 9;
	public const int ARROW_DANCE = 10;
	public const int ARROW_DOUBLE = 11;
	public const int ARROW_LIGHT = 12;

	// Spells (SPELL_DEFA = Spell.spellTypeId default)
	public const int SPELL_DEFA = 1;
	/// <summary>
	/// Spell codes play the same role for currentSpellId, with SPELL_DEFA as the starting spell.
	/// </summary>
	public const int SPELL_BIG = 2;
	public const int SPELL_DOUBLE = 3;
	public const int SPELL_WAVE = 4;
	public const int SPELL_BLACK_HOLE = 5;
	public const int SPELL_CROSS = 6;
	public const int SPELL_TORNADO = 7;
	public const int SPELL_BUBBLE = 8;
	public const int SPELL_ENERGY = 9;
	public const int SPELL_BEAM = 10;

	// Mage allies (0 = none)
	public const int MIN_SUMM_SHOOTER = 1;
	public const int MIN_SUMM_HEALER = 2;
	public const int MIN_SUMM_EATER = 3;

	// Knight weapons, in shop order
	public const int WEAPON_DEFA = 1;
	public const int WEAPON_AXE = 2;
	public const int WEAPON_SPEAR = 3;
	public const int WEAPON_SHOVEL = 4;
	public const int WEAPON_LONG_SWORD = 5;
	public const int WEAPON_SCIMITAR = 6;
	public const int WEAPON_HALBERD = 7;
	public const int WEAPON_DOUBLE_AXE = 8;
	public const int WEAPON_KATANA = 9;

	// Knight shields (0 = none)
	public const int SHIELD_WOODEN = 1;
	public const int SHIELD_STEEL = 2;
	public const int SHIELD_IMPERIAL = 3;

	// Bosses (0 = none)
	public const int BOSS_SAGHOT = 1;

	public const int MAX_SOUL_POINT = 99999;
	public const int TIMES_TO_SHOW_PROMO = 3;
	public const int TIMES_TO_SHOW_RATE_POPUP = 5;

	// Soul Strike levels (0 = not ready) and the highest level bought
	public static int ARCHER_SS_LEVEL = 0;
	public static int WIZARD_SS_LEVEL = 0;
	public static int KNIGHT_SS_LEVEL = 0;
	public static int ARCHER_SS_MAX_LEVEL = 1;
	public static int WIZARD_SS_MAX_LEVEL = 1;
	public static int KNIGHT_SS_MAX_LEVEL = 1;

	// Current run
	public static int currentMode = STORY_MODE;
	/// <summary>
	/// The defaults describe a fresh story run: the archer on level 1 with default outfits, arrow,
	/// spell and weapon, and no cape, shield, ally, mercenary or boss.
	/// </summary>
	public static int characterSelected = ARCHER;
	public static int currentLevel = LEVEL_1;
	/// <summary>
	/// Highest level the run may reach. It defaults to the last level, LEVEL_8.
	/// </summary>
	public static int currentMaxLevel = LEVEL_8;
	/// <summary>
	/// First level of the run. unlockLevelAchievement unlocks CompleteLevel for every level from
	/// here to currentLevel: starting at 3 and ending at 8 unlocks CompleteLevel3 to
	/// CompleteLevel8. When initLevel is above currentLevel, nothing unlocks.
	/// </summary>
	public static int initLevel = LEVEL_1;
	public static int currentLanguage = ENGLISH;
	public static int currentControlType = TOUCH_CONTROL;
	public static int currentOutfitArcher = OUTFIT_DEF;
	public static int currentOutfitWizard = OUTFIT_DEF;
	public static int currentOutfitKnight = OUTFIT_DEF;
	public static int currentArrowId = ARROW_DEFA;
	public static int currentSpellId = SPELL_DEFA;
	public static int currentWeaponId = WEAPON_DEFA;
	public static int currentCapeId = 0;
	public static int currentShieldId = 0;
	public static int currentMiniSummonId = 0;
	public static int currentMercenary = 0;
	public static int currentBoss = 0;
	public static int currentStoryToRead = 0;
	public static float bossRushTime = 0f;

	// Screen (design height of the on-screen buttons)
	public static int scrHeight = 640;
	/// <summary>
	/// These have no initializer, so both are 0 until something sets them.
	/// </summary>
	public static float dirCtrlHeight;
	public static float dirCtrlYOff;

	// Flags
	public static int isDebugMode = 0;
	public static bool showAnimIntro = false;
	public static bool backFromStories = false;
	public static bool gameCenterReported = false;
	public static bool iapAuthorized = false;
	public static bool reviveAdvertisementUsed = false;
}
