/*
 * Spawns the boss for the current level three seconds after showText and starts its presentation,
 * and spawns Saghot on request. Each case instantiates a prefab and then calls doPresentation
 * through that boss's static instance. This works because Instantiate runs the new object's Awake
 * before returning.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BossPresentationText : MonoBehaviour {

    public static BossPresentationText bossText;

    public GameObject trollBoss;
    public GameObject giantSpider;
    public GameObject dwarfBoss;
    public GameObject batBoss;
    public GameObject crowBoss;
    public GameObject calabHeadBoss;
    public GameObject dragonBoss;
    public GameObject otyleaBoss;
    public GameObject saghotBoss;

    public GameObject cipfriedObj;


    void Awake () {
        // Set in Awake; BossOtylea reaches this instance to summon Saghot.
        bossText = this;
    }
	
	// Update is called once per frame
	void Update () {

	}

    public void showText()
    {
        StartCoroutine(dismissText());
    }
    public void hideText()
    {

    }

    public IEnumerator dismissText()
    {
        yield return new WaitForSeconds(3);

        // The boss appears only after this 3-second delay.
        checkBossLevel();
    }

    public void checkBossLevel()
    {
        // Levels without a case spawn nothing.
        switch (WarcherGame.currentLevel)
        {

            case WarcherGame.LEVEL_1:
                Instantiate(trollBoss);
                BossTroll.bossTroll.doPresentation();
            break; 

            case WarcherGame.LEVEL_2:
                Instantiate(batBoss);
                BossBigBat.bigBat.doPresentation();
                break;

            case WarcherGame.LEVEL_3:
                Instantiate(calabHeadBoss);
                BossCalabHead.Instance.doPresentation();
                break;

            case WarcherGame.LEVEL_4:
                Instantiate(dwarfBoss);
                BossDwarf.bossDwarf.doPresentation();
                break;

            case WarcherGame.LEVEL_5:
                Instantiate(giantSpider);
                BossGiantSpider.bossGS.doPresentation();
                break;

            case WarcherGame.LEVEL_6:
                Instantiate(crowBoss);
                BossBigCrow.Instance.doPresentation();
            break;

            case WarcherGame.LEVEL_7:
                Instantiate(dragonBoss);
                BossDragon.Instance.doPresentation();
                break;

            // Level 8 does not present its boss directly: Cipfried is activated and leads Otylea's
            // presentation.
            case WarcherGame.LEVEL_8:
                Instantiate(otyleaBoss);
                cipfriedObj.SetActive(true);
                Cipfried.cipfried.goPresentOtylea();
                break;


        }
    }

    /// <summary>
    /// Reached from BossOtylea.callSaghot. setPos places Saghot before its presentation starts.
    /// </summary>
    public void summonSaghot()
    {
        Instantiate(saghotBoss);

        Saghot.Instance.setPos();

        Saghot.Instance.doPresentation();
    }
}
