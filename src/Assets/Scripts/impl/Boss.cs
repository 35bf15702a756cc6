/*
 * Boss behaviour shared by every boss type. bossDead is the common death sequence that levels up,
 * plays sounds, disables the collider, shows the drop chest, stops boss music and marks the
 * level's boss as beaten. checkBossHitType routes summon damage to whichever boss component sits
 * on the same object, and scareEnemies turns around every tagged enemy that can advance.
 */
using UnityEngine;

public class Boss : MonoBehaviour {
    private GameObject[] enemy;

    public void bossDead()
    {
        LvLManager.Instance.levelUpAfterBoss();
        SoundEffects.Instance.playBossDead();
        GetComponent<Collider2D>().enabled = false;
        LevelManager.Instance.showDropChest();
        // Boss music is only stopped when the music setting is 1.
        if (DataManager.Instance.getMusicState() == 1)
        {
            MusicManager.musicMngr.bossLevelMusic.Stop();
        }
        LevelManager.Instance.isBossDefeated = true;
    }

    /// <summary>
    /// The damage applied comes from BossesManager.ssDamage. Boss components are tested in the
    /// listed order and only the first found receives it.
    /// </summary>
    public void checkBossHitType(float _damag)
    {
        int _damage = BossesManager.Instance.ssDamage;

        if (GetComponent<BossTroll>())
        {
            GetComponent<BossTroll>().hitBossWithSummon(_damage);
        }
        else if (GetComponent<BossBigBat>())
        {
            GetComponent<BossBigBat>().hitBossWithSummon(_damage);
        }
        else if (GetComponent<BossCalabHead>())
        {
            GetComponent<BossCalabHead>().hitBossWithSummon(_damage);
        }
        else if (GetComponent<BossDwarf>())
        {
            GetComponent<BossDwarf>().hitBossWithSummon(_damage);
        }
        else if (GetComponent<BossGiantSpider>())
        {
            GetComponent<BossGiantSpider>().hitBossWithSummon(_damage);
        }
        else if (GetComponent<BossBigCrow>())
        {
            GetComponent<BossBigCrow>().hitBossWithSummon(_damage);
        }
        else if (GetComponent<BossDragon>())
        {
            GetComponent<BossDragon>().hitBossWithSummon(_damage);
        }
        else if (GetComponent<BossOtylea>())
        {
            GetComponent<BossOtylea>().hitBossWithSummon(_damage);
        }
        else if (GetComponent<Saghot>())
        {
            GetComponent<Saghot>().hitBossWithSummon(_damage);
        }
    }

    /// <summary>
    /// Searches the scene each call, so enemies spawned later are included; enemies without Advance
    /// are skipped.
    /// </summary>
    public void scareEnemies()
    {
        enemy = GameObject.FindGameObjectsWithTag("Enemy");

        foreach (GameObject go in enemy)
        {
            if (go.GetComponent<Advance>())
            {
                go.GetComponent<Advance>().changeDirection();

            }
        }
    }
}
