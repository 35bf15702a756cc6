/*
 * Tracks tower resistance as the static res, from 0 to 15, and mirrors it on fifteen toggle pips.
 * Start builds blockList from the Inspector toggles and turns every pip off. getReady then lights
 * them one every 0.15 s and hands over to LifeManager. damageTower and healTower change res and
 * pick a tower damage sprite at fixed thresholds; PauseManager reads res to detect game over and
 * resets it to 15.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ResistManager : MonoBehaviour
{
    public static ResistManager Instance;
    public Slider ResistBar;

    public Toggle TLifeToggle1;
    public Toggle TLifeToggle2;
    public Toggle TLifeToggle3;
    public Toggle TLifeToggle4;
    public Toggle TLifeToggle5;
    public Toggle TLifeToggle6;
    public Toggle TLifeToggle7;
    public Toggle TLifeToggle8;
    public Toggle TLifeToggle9;
    public Toggle TLifeToggle10;
    public Toggle TLifeToggle11;
    public Toggle TLifeToggle12;
    public Toggle TLifeToggle13;
    public Toggle TLifeToggle14;
    public Toggle TLifeToggle15;

    public List<Toggle> blockList;
    private int lifesOn;
    private Hero hero;

    public bool isFlawlessTower = true;

    public static int res = 15;

    /// <summary>
    /// Needs blockList from Start, since fillLife indexes it.
    /// </summary>
    public void getReady()
    {
        InvokeRepeating("fillLife", 0, 0.15f);
    }

    public void fillLife()
    {
        // The handoff triggers when lifesOn reaches 14, and the same call still lights the last
        // pip. Example: calls 1 to 14 light pips 0 to 13; call 15 cancels the repeat, starts
        // LifeManager and lights pip 14.
        if (lifesOn >= (15 - 1))
        {
            CancelInvoke("fillLife");
            LifeManager.lifeMngr.getReady();
        }

        if (lifesOn < 15)
        {
            SoundEffects.Instance.playBossLifeFill();
            blockList[lifesOn].GetComponent<Toggle>().isOn = true;
            lifesOn++;
        }
    }

    public void turnOffLife()
    {
        for (int ii = 0; ii < 15; ii++)
        {
            blockList[ii].GetComponent<Toggle>().isOn = false;
        }
    }

    /// <summary>
    /// Lights the first res pips but does not switch off any pips above res.
    /// </summary>
    public void turnOnLife()
    {
        for (int ii = 0; ii < res; ii++)
        {
            blockList[ii].GetComponent<Toggle>().isOn = true;
        }
    }

    void Awake()
    {
        Instance = this;    
    }

    // Use this for initialization
    void Start()
    {
        GameObject hero_go = GameObject.FindWithTag("Hero");
        hero = hero_go.GetComponent<Hero>();

        res = 15;
        blockList = new List<Toggle>();

        createList();
        turnOffLife();
    }

    public void createList()
    {
        blockList.Add(TLifeToggle1);
        blockList.Add(TLifeToggle2);
        blockList.Add(TLifeToggle3);
        blockList.Add(TLifeToggle4);
        blockList.Add(TLifeToggle5);
        blockList.Add(TLifeToggle6);
        blockList.Add(TLifeToggle7);
        blockList.Add(TLifeToggle8);
        blockList.Add(TLifeToggle9);
        blockList.Add(TLifeToggle10);
        blockList.Add(TLifeToggle11);
        blockList.Add(TLifeToggle12);
        blockList.Add(TLifeToggle13);
        blockList.Add(TLifeToggle14);
        blockList.Add(TLifeToggle15);
    }

    /// <summary>
    /// _lifeNumber is a 1-based pip number; damageTower passes res before decrementing, so the top
    /// lit pip goes out. Example: res 15 turns off pip index 14 and leaves 14.
    /// </summary>
    public void decreaseLife(int _lifeNumber)
    {
        if ( TestConfigLoader.testConf.heroImmortal )
        {
            return;
        }

        if ( res <= 0 )
        {
            return;
        }

        res--;
        blockList[_lifeNumber - 1].GetComponent<Toggle>().isOn = false;
    }

    /// <summary>
    /// Capped at 15; turnOnLife then relights every pip up to the new res.
    /// </summary>
    public void increceLife()
    {
        if ( res >= 15 )
        {
            return;
        }
        res++;
        turnOnLife();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Ignored while a boss is being presented, and while the hero is dead unless the revive ad was
    /// used. The sprite changes only at exact values 14, 12, 8, 4 and zero; for example 15 to 14
    /// sets sprite 1, while 14 to 13 keeps it.
    /// </summary>
    public void damageTower(int _damege)
    {
        if (Coronya.Instance.isPresentingBoss )
        {
            return;
        }

        if ( ! WarcherGame.reviveAdvertisementUsed )
        {
            if ( hero.isDead )
            {
                return;
            }
        }

        decreaseLife(res);
        isFlawlessTower = false;

        if ( res <= 0 )
        {
            Tower.tower.setSpriteDmg(5);
        }else if ( res == 4 )
        {
            Tower.tower.setSpriteDmg(4);
        }
        else if ( res == 8 )
        {
            Tower.tower.setSpriteDmg(3);
        }
        else if (res == 12)
        {
            Tower.tower.setSpriteDmg(2);
        }
        else if (res == 14)
        {
            Tower.tower.setSpriteDmg(1);
        }
    }

    /// <summary>
    /// Checks the same thresholds as damageTower, after the increase.
    /// </summary>
    public void healTower()
    {
        increceLife();
        
        if (res <= 0)
        {
            Tower.tower.setSpriteDmg(5);
        }
        else if (res == 4)
        {
            Tower.tower.setSpriteDmg(4);
        }
        else if (res == 8)
        {
            Tower.tower.setSpriteDmg(3);
        }
        else if (res == 12)
        {
            Tower.tower.setSpriteDmg(2);
        }
        else if (res == 14)
        {
            Tower.tower.setSpriteDmg(1);
        }
    }
}
