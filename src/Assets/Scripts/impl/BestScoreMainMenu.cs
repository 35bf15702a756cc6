/*
 * Displays the stored SOUL_POINTS value on this object's Text, prefixed by
 * Utils.fillZerosLabel(Score, 5); Instance lets other scripts call setSpLabel to refresh it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BestScoreMainMenu : MonoBehaviour {

    public static BestScoreMainMenu Instance;

    private Text text;
    private int Score;
    string fillScore = string.Empty;

	void Awake () {
        Instance = this;
	}

    void Start()
    {
        setSpLabel();
    }

    /// <summary>
    /// Reads DataManager again on every call, so calling it after the total changes updates the
    /// label.
    /// </summary>
    public void setSpLabel()
    {
        Score = DataManager.Instance.getData(DataManager.SOUL_POINTS);
        text = GetComponent<Text>();
        fillScore = Utils.fillZerosLabel(Score, 5);
        text.text = fillScore + Score;
    }

}
