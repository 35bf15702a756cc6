/*
 * Chooses which enemy pool object is active for the current game mode and level. On Awake, loadAll
 * first switches off every child of this object. It then turns on the story pool for currentLevel
 * in story or boss-rush mode, or the arcade pool in arcade mode. Any other mode, or a level with
 * no matching case, leaves every child inactive.
 */
using UnityEngine;

public class EnemyPoolLoader : MonoBehaviour
{
    public static EnemyPoolLoader enemyPoolLoader;

    // Story Pools
    public GameObject storyPoolLvl1;
    public GameObject storyPoolLvl2;
    public GameObject storyPoolLvl3;
    public GameObject storyPoolLvl4;
    public GameObject storyPoolLvl5;
    public GameObject storyPoolLvl6;
    public GameObject storyPoolLvl7;
    public GameObject storyPoolLvl8;

    // Arcade Pool
    public GameObject arcadePool;

    void Awake()
    {
        loadAll();
    }

    public void loadAll()
    {
        // Switching every child off first means a later call to loadAll leaves only the newly
        // chosen pool running.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }

        // Boss-rush mode uses the same per-level pools as story mode.
        if (WarcherGame.currentMode == WarcherGame.STORY_MODE || WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE)
        {
            switch (WarcherGame.currentLevel)
            {
                case WarcherGame.LEVEL_1:
                    storyPoolLvl1.SetActive(true);
                    break;
                case WarcherGame.LEVEL_2:
                    storyPoolLvl2.SetActive(true);
                    break;
                case WarcherGame.LEVEL_3:
                    storyPoolLvl3.SetActive(true);
                    break;
                case WarcherGame.LEVEL_4:
                    storyPoolLvl4.SetActive(true);
                    break;
                case WarcherGame.LEVEL_5:
                    storyPoolLvl5.SetActive(true);
                    break;
                case WarcherGame.LEVEL_6:
                    storyPoolLvl6.SetActive(true);
                    break;
                case WarcherGame.LEVEL_7:
                    storyPoolLvl7.SetActive(true);
                    break;
                case WarcherGame.LEVEL_8:
                    storyPoolLvl8.SetActive(true);
                    break;
            }
        }
        else if (WarcherGame.currentMode == WarcherGame.ARCADE_MODE)
        {
            arcadePool.SetActive(true);
        }
    }
}
