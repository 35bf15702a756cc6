/*
 * Runs the boss-rush stopwatch and shows the stored best time. In boss-rush mode, Start either
 * resumes from the time carried in WarcherGame.bossRushTime or starts from zero on the first
 * level. FixedUpdate then adds time each tick and reformats the label. Outside that mode, Start
 * blanks all labels and the timer stays idle. Callers end a run either with saveTimeNextLevel,
 * which carries the time to the next level, or with checkBestTime, which compares against the
 * stored record, saves it when beaten and starts the best label blinking.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossRushTime : MonoBehaviour
{
	public static BossRushTime Instance;

	private Text text;
	private Text textBest;
	/// <summary>
	/// Elapsed seconds; minutes, seconds and hundredths are recomputed from it each tick.
	/// </summary>
	private float timer = 0;
	private bool isActive = false;
	private int minutes;
	private int seconds;
	private int hundredths;
	private int bestMin;
	private int bestSec;
	private int bestHun;
	/// <summary>
	/// Tracks the blink phase; it starts true, so the first blink call hides the label.
	/// </summary>
	private bool bestLabelOn = true;

	[Header("Labels")]
	public Text timeLabel;
	public Text bestTimeLabel;


	void Awake()
	{
		Instance = this;

		text = timeLabel.GetComponent<Text>();
		textBest = bestTimeLabel.GetComponent<Text>();
	}

	void Start()
	{
		if(WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE)
		{
			isActive = true;
			setBestLabel();

			// Later levels continue the run total that saveTimeNextLevel stored, so the time
			// accumulates across the whole rush.
			if(WarcherGame.currentLevel > WarcherGame.LEVEL_1)
			{
				timer = WarcherGame.bossRushTime;
			}
			else
			{
				timer = 0;
			}
		}
		else
		{
			text.text = string.Empty;
			textBest.text = string.Empty;
			text.transform.parent.GetComponent<Text>().text = string.Empty;
			textBest.transform.parent.GetComponent<Text>().text = string.Empty;

			isActive = false;
		}
	}

	void FixedUpdate()
	{
		if(!isActive)
		{
			return;
		}

		// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so the timer advances one
		// physics step per call.
		timer += Time.deltaTime;
		minutes = Mathf.FloorToInt(timer / 60);
		seconds = Mathf.FloorToInt(timer - (minutes * 60));
		// Example: timer 75.4567 gives minutes 1, seconds 15, and floor(7545.67) % 100 = 45, so
		// the label shows "01:15:45".
		hundredths = Mathf.FloorToInt(timer * 100) % 100;

		string tiempo = string.Format( "{0:00}:{1:00}:{2:00}" , minutes, seconds, hundredths);
		text.text = tiempo;
	}

	public void initRecord()
	{
	}

	public void stopTime()
	{
		isActive = false;
	}

	public void saveTimeNextLevel()
	{
		stopTime();

		// Rebuilds the time from the displayed parts, so it is cut down to whole hundredths, e.g.
		// 1:15:45 becomes 7545 / 100 = 75.45 seconds.
		WarcherGame.bossRushTime = convertTime(minutes, seconds, hundredths) / 100f;
	}

	public void saveTime()
	{
		DataManager.Instance.setData(DataManager.BOSH_RUSH_MIN, minutes);
		DataManager.Instance.setData(DataManager.BOSH_RUSH_SEC, seconds);
		DataManager.Instance.setData(DataManager.BOSH_RUSH_HUN, hundredths);
	}

	public void setBestLabel()
	{
		bestMin = DataManager.Instance.getData(DataManager.BOSH_RUSH_MIN);
		bestSec = DataManager.Instance.getData(DataManager.BOSH_RUSH_SEC);
		bestHun = DataManager.Instance.getData(DataManager.BOSH_RUSH_HUN);

		// A stored record of all zeros means no best time exists yet.
		if(bestMin <= 0 && bestSec <= 0 && bestHun <= 0)
		{
			textBest.text = "--:--:--";
		}
		else
		{
			string tiempoBest = string.Format( "{0:00}:{1:00}:{2:00}" , bestMin, bestSec, bestHun);
			textBest.text = tiempoBest;
		}
	}

	public void checkBestTime()
	{
		stopTime();

		int timeVal = convertTime(minutes, seconds, hundredths);
		// bestMin/bestSec/bestHun are whatever setBestLabel last loaded; a value of 0 here counts
		// as "no record", so the first finished run always saves.
		int bestVal = convertTime(bestMin, bestSec, bestHun);

		if(timeVal < bestVal || bestVal <= 0)
		{
			Utils.DebugLog("CheckBestTime -- Time Record Saved");
			GameCenter.Instance.reportLeaderScore(timeVal, GameCenter.Instance.android_leaderBossRushId);
			saveTime();
			setBestLabel();
			// Toggles the best label every 0.5 s; nothing in this class stops it.
			InvokeRepeating("blinkBestTime", 0, 0.5f);
		}
	}

	public int convertTime(int _min, int _sec, int hun)
	{
		// Packs the time into hundredths, e.g. (1, 15, 45) gives 6000 + 1500 + 45 = 7545, so
		// smaller means faster.
		return _min*60*100 + _sec*100 + hun;
	}

	public void blinkBestTime()
	{
		if(!bestLabelOn)
		{
			bestTimeLabel.color = new Color(255, 255, 255, 255);
			textBest.color = new Color(255, 255, 255, 255);
			bestLabelOn = true;
		}
		else
		{
			bestTimeLabel.color = new Color(255, 255, 255, 0);
			textBest.color = new Color(255, 255, 255, 0);
			bestLabelOn = false;
		}
	}

	public void otyleaWakeUp()
	{
		BossOtylea.Instance.wakeUp();
	}


}
