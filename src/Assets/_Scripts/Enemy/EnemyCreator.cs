/*
 * Spawns pooled enemies on a timer and, in arcade mode, splits play into waves. Update first runs
 * checkArcadeWave and then calls newEnemy once spawnTime has passed since the last spawn. newEnemy
 * does nothing while spawning is off or a boss intro, the shop, an ad prompt or the tutorial is
 * active. Otherwise it may roll for one-off special enemies, activates the next pooled enemy and
 * sets the next delay from that enemy's waitTime. The static counters are shared with Enemy, which
 * raises them on hits, wall escapes and deletions. Arcade waves end when EnemiesCreated reaches
 * enemiesToKill, and spawning stays off until callNextWave is called.
 */
using UnityEngine;
using System.Collections;

public class EnemyCreator : MonoBehaviour
{

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it refers to the live creator only while one
    /// exists.
    /// </summary>
    public static EnemyCreator enCrt = null;

    // Wave num for arcade mode variables
    [Space(20f)]
    public float timeToReduce = 0f;
	public float arcadeTimeReduceMax = 2f;
	/// <summary>
	/// Snapshots taken in Start so resetArcade can restore the inspector values.
	/// </summary>
	private int enemyTypesInit;
    private int enemiesToKillInit;
    private int enemiesToAddInit;
    private float arcadeTimeToReduceInit;

    void Awake()
    {
        enCrt = this;
    }

    [Header("Variables for Arcade Mode only")]
    public int enemyTypes = 6; //enemy Types an Int Value
    public int enemyTypesMax = 6; //Enemy Types an Int Value Max
    public int enemiesToKill = 10; //How many enemies you must kill to get to the next wave an int value
    public int enemiesToAdd = 3; //How many enemies will be added for the wave an int value
    /// <summary>
    /// Waves per difficulty step; once waveCount reaches it, the step applies and waveCount
    /// restarts.
    /// </summary>
    public int waveNum = 3; //Number of waves an Int Value
    private int waveCount;
    /// <summary>
    /// Unlike waveCount it is never wrapped, so it holds the total number of waves finished for
    /// display.
    /// </summary>
    private int waveCountInfo;
    public float timeToReduceWBoss = .5f;
    public float arcadeTimeReduce = 0.1f; //Time reduced in every wave an float value

    // Variables
    public static int EnemiesKilled;
    public static int EnemiesCreated;
    public static int EnemiesDestroyed;
    public static int EnemiesEscaped;
    public static int EnemiesKilledArcade;
    /// <summary>
    /// Static gate read by newEnemy; checkArcadeWave and newEnemy clear it at the end of an arcade
    /// wave, and callNextWave sets it.
    /// </summary>
    public static bool SpawnEnemies;
    public bool SpawnEnemiesTest = false;

    // Test Variables
    [Space(20f)]
    public Vector2 startPos;
    private GameObject ingameShop;

    //Special Enemies
    private bool bitRunnerSpawned;
    private bool crowSpawned;
    public GameObject bitRunner;
    public GameObject crowEnemy;

    //Special Guest
    private bool specialGuestSpawned;
    private bool block4create = false;
    public bool bossOnScene = false;
    public GameObject specialGuest;
    public GameObject tomasa;
    public GameObject zoe;
    public GameObject oldWoman;

    // Time check variables
    private bool canSpawnEnemy = true;
    private float lastSpawnTime = 0;
    public float spawnTime = 1f;

    void Update()
    {
        if (WarcherGame.currentMode == WarcherGame.ARCADE_MODE)
        {
            checkArcadeWave();
        }

        // Example: last spawn at t=10 with spawnTime 1.5 means the next attempt at t=11.5; a
        // blocked newEnemy leaves lastSpawnTime unchanged, so it is retried every frame.
        if (canSpawnEnemy && Time.time >= lastSpawnTime + spawnTime)
        {
            newEnemy();
        }
    }

    void Start()
    {
        enemyTypesInit = enemyTypes;
        enemiesToKillInit = enemiesToKill;
        enemiesToAddInit = enemiesToAdd;
        arcadeTimeToReduceInit = timeToReduce;
        ingameShop = GameObject.FindWithTag("IngameShop");
        bitRunnerSpawned = false;
        crowSpawned = false;
    }

    void OnDestroy() {
        enCrt = null;
    }

    public void newEnemy()
    {
        if (!SpawnEnemies)
        {
            return;
        }

        if (LevelManager.Instance.isBossDefeated)
        {
            return;
        }

        if (LevelManager.Instance.BossTime() && Coronya.Instance.isPresentingBoss)
        {
            return;
        }

        if (ingameShop.GetComponent<IngameShop>().isShopOpen)
        {
            return;
        }

        if (AdvertisementManager.Instance.isAdOptionActive)
        {
            return;
        }

        if (Tutorial.tut.isTutoActive)
        {
            return;
        }

        block4create = true;
        // Each special roll happens on every spawn attempt that passes the gates, before the pool
        // is asked for an enemy.
        checkBitRunnerEnemy();
        checkCrowEnemy();
        spawnSpecialGuest();

        GameObject pooledEnemy = EnemyPool.enmyPool.getPooledEnemy();

        if (pooledEnemy == null)
        {
            block4create = false;
            return;
        }
        Enemy enemy;

        // For objects carrying GroundRemover, the Enemy component sits on the first child.
        if (pooledEnemy.GetComponent<GroundRemover>())
        {
            enemy = pooledEnemy.transform.GetChild(0).GetComponent<Enemy>();
        }
        else
        {
            enemy = pooledEnemy.GetComponent<Enemy>();
        }

        if (enemy == null)
        {
            block4create = false;
            return;
        }

        // Example: waitTime 2 gives 2 − 0.5 = 1.5 s during boss time, or 2 − 0.3 = 1.7 s when
        // timeToReduce is 0.3.
        if (LevelManager.Instance.BossTime())
        {
            spawnTime = enemy.waitTime - timeToReduceWBoss;
            Utils.DebugLog("Enemy Creator Spawn Time 1 " + spawnTime);
        }
        else
        {
            spawnTime = enemy.waitTime - timeToReduce;
            Utils.DebugLog("Enemy Creator Spawn Time 2 " + spawnTime);
        }
        pooledEnemy.SetActive(true);
        canSpawnEnemy = true;
        lastSpawnTime = Time.time;
        EnemiesCreated++;

        // Check created enemies to stop spawning
        if (WarcherGame.currentMode == WarcherGame.ARCADE_MODE && EnemiesCreated >= enemiesToKill)
        {
            SpawnEnemies = false;
        }

        block4create = false;
    }

    public void checkArcadeWave()
    {
        if (WarcherGame.currentMode != WarcherGame.ARCADE_MODE)
        {
            return;
        }

        // The wave ends once as many enemies have been created as the quota, not when they have
        // been killed.
        if (EnemiesCreated < enemiesToKill)
        {
            return;

        }

        SpawnEnemies = false;
        waveCount++;
        waveCountInfo++;
        StageLabel.stageL.updateWaveNumber();
        ComboManager.Instance.blockDecrease = true;

        // Example: waveNum 3 and arcadeTimeReduce 0.1 give timeToReduce 0.1, 0.2 and 0.3 after
        // waves 3, 6 and 9, until the cap is reached.
        if (waveCount == waveNum)
        {
            waveCount = 0;
            enemyTypes++;
            timeToReduce += arcadeTimeReduce;
            if (timeToReduce >= arcadeTimeReduceMax)
            {
                timeToReduce = arcadeTimeReduceMax;
            }
        }


        // The wave's net stops are banked before the counters reset; the quota then grows, for
        // example 10 → 13 → 16 with enemiesToAdd 3.
        EnemiesKilledArcade += (EnemyCreator.EnemiesKilled - EnemyCreator.EnemiesEscaped);
        enemiesToKill += enemiesToAdd;
        EnemyCreator.EnemiesKilled = 0;
        EnemyCreator.EnemiesCreated = 0;
        EnemyCreator.EnemiesEscaped = 0;
        Cipfried.cipfried.goToPos(Cipfried.cipfried.POS_DOWN_PANEL);
    }

    public void callNextWave()
    {
        // Resumes spawning and lets the combo decrease again, undoing what checkArcadeWave set at
        // wave end.
        SpawnEnemies = true;
        ComboManager.Instance.blockDecrease = false;
    }

    public void checkBitRunnerEnemy()
    {
        if (bitRunnerSpawned)
        {
            return;
        }

        // Random.Range with ints excludes the upper bound, so the roll is 1–100 and passes 5% of
        // the time; it spawns at most once per creator.
        if (Random.Range(1, 101) <= 5 && LvLManager.currentLvL > 2)
        {
            Instantiate(bitRunner);
            bitRunnerSpawned = true;
        }
    }

    public void checkCrowEnemy()
    {
        // Crows can appear only up to level 4, and at most once.
        if (WarcherGame.currentLevel > WarcherGame.LEVEL_4)
        {
            return;
        }

        if (crowSpawned)
        {
            return;
        }

        if (Random.Range(1, 101) <= 5 && LvLManager.currentLvL > 2)
        {
            Instantiate(crowEnemy);
            crowSpawned = true;
        }
    }

    public void spawnSpecialGuest()
    {
        if (!specialGuest || specialGuestSpawned)
        {
            return;
        }

        // A 20% roll above level 3; the flag is set before the 2-second delay so only one guest is
        // ever scheduled.
        if (Random.Range(1, 101) <= 20 && LvLManager.currentLvL > 3)
        {
            specialGuestSpawned = true;
            StartCoroutine(spawnSpecialGuestDelay(2f));
        }
    }

    public IEnumerator spawnSpecialGuestDelay(float _time)
    {
        yield return new WaitForSeconds(_time);
        Instantiate(specialGuest);
    }

    public int getWaveCount()
    {
        // One-based for display: 0 finished waves reads as wave 1.
        return waveCountInfo + 1;
    }

    public void resetArcade()
    {
        // Restores only the arcade settings and wave counts; the static killed, created and
        // escaped counters are left as they are.
        if (WarcherGame.currentMode == WarcherGame.ARCADE_MODE)
        {
            enemyTypes = enemyTypesInit;
            enemiesToKill = enemiesToKillInit;
            enemiesToAdd = enemiesToAddInit;
            EnemiesKilledArcade = 0;
            timeToReduce = arcadeTimeToReduceInit;
            waveCount = 0;
			waveCountInfo = 0;
        }
    }

    public int getEnemiesStopped()
    {
        if (WarcherGame.currentMode == WarcherGame.STORY_MODE)
        {
            // Story mode counts kills minus escapes, arcade mode uses the total banked across
            // waves, and any other mode returns 1.
            return EnemiesKilled - EnemiesEscaped;
        }
        else if (WarcherGame.currentMode == WarcherGame.ARCADE_MODE)
        {
            return EnemiesKilledArcade;
        }
        else
        {
            return 1;
        }
    }
}
