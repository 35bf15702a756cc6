/*
 * Swaps the stats panel picture to the sprite for the hero named by WarcherGame.characterSelected.
 * Other scripts reach it through the static Instance that Awake sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsImage : MonoBehaviour
{
    //set instance
    public static StatsImage Instance;

    //image
    public Image currentStatsImg;
    public Sprite archerStatsImg;
    public Sprite wizardStatsImg;
    public Sprite kinaStatsImg;



    void Awake()
    {
        //set instance
        Instance = this;
    }
    /// <summary>
    /// Uses overrideSprite, so if characterSelected matches no hero, the previous override stays on
    /// screen.
    /// </summary>
    public void changeStats()
    {
        if (WarcherGame.characterSelected == WarcherGame.ARCHER)
        {
            currentStatsImg.overrideSprite = archerStatsImg;
        }
        
        else if (WarcherGame.characterSelected == WarcherGame.WIZARD)
        {
            currentStatsImg.overrideSprite = wizardStatsImg;
        }
        else if (WarcherGame.characterSelected == WarcherGame.KNIGHT)
        {
            currentStatsImg.overrideSprite = kinaStatsImg;
        }
    }
}
