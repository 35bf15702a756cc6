/*
 * Computes the soul points earned in a run from score, soul strikes, enemies stopped and souls
 * caught. spLvlMult picks a multiplier set in the Inspector: per level in story mode, the arcade
 * value in arcade mode, and 1 otherwise, including story levels outside LEVEL_1 to LEVEL_8.
 * calculateSoulPoints applies the multiplier and two fixed scales, rounding after each, then caps
 * the result; PauseManager.showScores calls it when revealing the last stat.
 */
using UnityEngine;

public class SoulPointsManager : MonoBehaviour
{
    public static SoulPointsManager Instance;

    [Header("Level Multipliers")]
    public float spMultLvl1;
    public float spMultLvl2;
    public float spMultLvl3;
    public float spMultLvl4;
    public float spMultLvl5;
    public float spMultLvl6;
    public float spMultLvl7;
    public float spMultLvl8;

    [Header("Arcade Multiplier")]
    public float spMultArcade;

    void Awake()
    {
        Instance = this;
    }

	// Update is called once per frame
	void Update ()
    {
	
	}

    public float spLvlMult()
    {
        if ( WarcherGame.currentMode == WarcherGame.STORY_MODE )
        {
            if (WarcherGame.currentLevel == WarcherGame.LEVEL_1)
            {
                return spMultLvl1;
                
            }
            if (WarcherGame.currentLevel == WarcherGame.LEVEL_2)
            {
                return spMultLvl2;
               
            }
            if (WarcherGame.currentLevel == WarcherGame.LEVEL_3)
            {
                return spMultLvl3;
                
            }
            if (WarcherGame.currentLevel == WarcherGame.LEVEL_4)
            {
                return spMultLvl4;
                
            }
            if (WarcherGame.currentLevel == WarcherGame.LEVEL_5)
            {
                return spMultLvl5;
            }
            if (WarcherGame.currentLevel == WarcherGame.LEVEL_6)
            {
                return spMultLvl6;
                
            }
            if (WarcherGame.currentLevel == WarcherGame.LEVEL_7)
            {
                return spMultLvl7;
                
            }
            if (WarcherGame.currentLevel == WarcherGame.LEVEL_8)
            {
                return spMultLvl8;
            }
        }
        else if( WarcherGame.currentMode == WarcherGame.ARCADE_MODE )
        {
            return spMultArcade;
        }

        return 1;
    }

    /// <summary>
    /// Example: Score 1000, 3 soul strikes, 40 enemies stopped and 10 souls caught give 54.6; with
    /// multiplier 1, × 1.5 = 81.9, rounded to 82, then × 0.55 = 45.1, rounded to 45.
    /// </summary>
    public int calculateSoulPoints()
    {
        float totalScore = ((ScoreManager.Score * 0.10f) + (SoulStrike.ssUsedTotal * 2) + (EnemyCreator.enCrt.getEnemiesStopped()) + SoulCatcherManager.Instance.getSoulCatched()) * 0.35f;
        
        int soulPointValue = Mathf.RoundToInt(totalScore * spLvlMult() * 1.5f);
        // The 0.55 scale is applied to the already-rounded value, so the result is rounded twice.
        soulPointValue = Mathf.RoundToInt(soulPointValue * 0.55f);

        if( soulPointValue > WarcherGame.MAX_SOUL_POINT )
        {
            return WarcherGame.MAX_SOUL_POINT;
        }

        return soulPointValue;
    }
}
