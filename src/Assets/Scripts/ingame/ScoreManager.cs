/*
 * Keeps the run score in the static Score, clamps it at scoreLimit and shows it with zero-padding
 * on a label.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    public Text scoreLabel;    
    public Text text;
    private string fillScore = string.Empty;
    public static int Score;
    public int scoreLimit;
    public static ScoreManager Instance = null;

    void Awake()
    {
        Instance = this;
        fillScore = Utils.fillZerosLabel(Score, 7);
    }

    // Use this for initialization
    public void Start()
    {
        scoreLabel.text = LocalizationIngame.Instance.getScoreStr();
        increaseScore(0);
    }

    /// <summary>
    /// Start calls this with 0 to draw the first value; any total past scoreLimit is cut to the
    /// limit.
    /// </summary>
    public void increaseScore(int _amount)
    {
        Score += _amount;

        if (Score >= scoreLimit)
        {
            Score = scoreLimit;
        }

        fillScore = Utils.fillZerosLabel(Score, 7);
        // The label shows the padding string from Utils.fillZerosLabel followed by the number.
        text.text = fillScore + Score;
    }

    void Update()
    {
    }
}
