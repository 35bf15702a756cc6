using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pool reachable through enmyPool. It holds one inactive copy per prefab, so at most one of each
/// enemy type is active at a time.
/// </summary>
public class EnemyPool : MonoBehaviour
{

    public static EnemyPool enmyPool;

    //Pool Levels
    public enum PoolLevelEnum
    {
        level1,level2,level3,level4,level5,level6,level7,level8
    }


    [Header("Select the corresponding level for this pool")]
    public PoolLevelEnum poolLevel = PoolLevelEnum.level1;

    [Header("Add the enemies that will appear in this level")]
    public GameObject enemy1;
    public GameObject enemy2;
    public GameObject enemy3;
    public GameObject enemy4;
    public GameObject enemy5;
    public GameObject enemy6;
    public GameObject enemy7;
    public GameObject enemy8;
    public GameObject enemy9;
    public GameObject enemy10;
    public GameObject enemy11;
    public GameObject enemy12;
    public GameObject enemy13;
    public GameObject enemy14;
    public GameObject enemy15;
    public GameObject enemy16;
    public GameObject enemy17;
    public GameObject enemy18;
    public GameObject enemy19;
    public GameObject enemy20;
    public GameObject enemy21;
    public GameObject enemy22;
    public GameObject enemy23;
    public GameObject enemy24;
    public GameObject enemy25;
    public GameObject enemy26;

    public List<GameObject> enemyList;

    private List<int> listId;
    private int correspondingLevel;

    void Awake()
    {
        enmyPool = this;
    }

    void Start()
    {
        enemyList = new List<GameObject>();
        listId = new List<int>();

        // In story and boss rush, a pool whose level differs from the current one stays empty, and
        // getPooledEnemy then always returns null.
        if (WarcherGame.currentMode == WarcherGame.STORY_MODE || WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE)
        {
            if (isCorrespondingLevel())
            {
                fillListStory();
            }
        }
        else if (WarcherGame.currentMode == WarcherGame.ARCADE_MODE)
        {
            fillListArcade();
        }
    }

    /// <summary>
    /// Maps the inspector level to the game's level constant and compares it with the current
    /// level.
    /// </summary>
    public bool isCorrespondingLevel()
    {
        //assing to correspondingLevel the corresponding story level of the pool
        if (poolLevel == PoolLevelEnum.level1)
        {
            correspondingLevel = WarcherGame.LEVEL_1;
        }
        else if (poolLevel == PoolLevelEnum.level2)
        {
            correspondingLevel = WarcherGame.LEVEL_2;
        }
        else if (poolLevel == PoolLevelEnum.level3)
        {
            correspondingLevel = WarcherGame.LEVEL_3;
        }
        else if (poolLevel == PoolLevelEnum.level4)
        {
            correspondingLevel = WarcherGame.LEVEL_4;
        }
        else if (poolLevel == PoolLevelEnum.level5)
        {
            correspondingLevel = WarcherGame.LEVEL_5;
        }
        else if (poolLevel == PoolLevelEnum.level6)
        {
            correspondingLevel = WarcherGame.LEVEL_6;
        }
        else if (poolLevel == PoolLevelEnum.level7)
        {
            correspondingLevel = WarcherGame.LEVEL_7;
        }
        else if (poolLevel == PoolLevelEnum.level8)
        {
            correspondingLevel = WarcherGame.LEVEL_8;
        }
        //make a validation to see if the corresponding level is the same as the currentLevel
        if (correspondingLevel == WarcherGame.currentLevel)
        {
            //the story levels are the same, so you can fill the enemyList with the corresponding enemies
            return true;
        }

        //not the same, return false
        
        return false;
    }

    /// <summary>
    /// Story pools use enemy1 to enemy14. Each of them must be assigned.
    /// </summary>
    public void fillListStory()
    {
        GameObject tempEnemy;
        tempEnemy = Instantiate(enemy1);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy2);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy3);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy4);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy5);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy6);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy7);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy8);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy9);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy10);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy11);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy12);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy13);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy14);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
    }

    /// <summary>
    /// Arcade uses all 26 prefab fields. Each of them must be assigned.
    /// </summary>
    public void fillListArcade()
    {
        GameObject tempEnemy;
        tempEnemy = Instantiate(enemy1);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy2);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy3);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy4);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy5);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy6);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy7);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy8);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy9);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy10);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy11);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy12);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy13);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy14);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy15);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy16);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy17);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy18);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy19);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy20);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy21);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy22);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy23);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy24);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy25);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
        tempEnemy = Instantiate(enemy26);
        tempEnemy.SetActive(false);
        enemyList.Add(tempEnemy);
    }

    void OnDestroy()
    {
        enmyPool = null;
    }

    public GameObject getPooledEnemy()
    {
        // The candidate list is cleared and reused on each call.
        listId.RemoveRange(0, listId.Count);

        if (WarcherGame.currentMode == WarcherGame.STORY_MODE || WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE)
        {
            for (int i = 0; i < enemyList.Count; i++)
            {
                if (!enemyList[i].activeInHierarchy)
                {
                    listId.Add(i);
                }
            }
        }
        else if (WarcherGame.currentMode == WarcherGame.ARCADE_MODE)
        {
            // Arcade only draws from indexes 0 to enemyTypes*2, inclusive. With enemyTypes 6, that
            // is 13 enemies. The index is capped at Count-1, so all 26 are used from enemyTypes 13
            // on.
            int counter = EnemyCreator.enCrt.enemyTypes * 2;
            if (counter >= enemyList.Count)
            {
                counter = enemyList.Count - 1;
            }
            for (int i = 0; i <= counter; i++)
            {
                if (!enemyList[i].activeInHierarchy)
                {
                    listId.Add(i);
                }
            }
        }

        // Null when every candidate is active. The creator then skips this spawn.
        if (listId.Count == 0)
        {
            return null;
        }

        // Picks uniformly among the inactive candidates.
        int rand = Random.Range(0, listId.Count);
        int enemyPooledID = listId[rand];
        if (enemyList[enemyPooledID].GetComponent<GroundRemover>())
        {
            Utils.DebugLog(enemyList[enemyPooledID].GetComponent<GroundRemover>().ToString());
        }

        return enemyList[enemyPooledID];
    }
}
