/*
 * Shows a boss's life as a row of up to twelve toggles and sizes the row from the current level or
 * boss. Awake hides the canvas, loads the twelve toggles, picks lifeMax, clears the toggles, trims
 * the row to lifeMax and shifts the label to match; setBossLife(int) repeats that rebuild for
 * Saghot. getReady reveals the bar and lights one toggle every 0.1 s, then starts Saghot's fight
 * or gives the hero a full combo. Bosses call decreaseLife with their life before subtracting,
 * which turns off one toggle per hit, and checkBossLevel starts the current level's boss.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BossLifeManager : MonoBehaviour {

	public static BossLifeManager Instance;

	/// <summary>
	/// Inspector values are limited to 1 to 12, matching the twelve toggles that turnOffLife
	/// indexes.
	/// </summary>
	[Header("Heroes Max Life")]
	[Range(1,12)]
	public int trollLife;
	[Range(1,12)]
	public int batLife;
	[Range(1,12)]
	public int calabLife;
	[Range(1,12)]
	public int dwarfLife;
	[Range(1,12)]
	public int spiderLife;
	[Range(1,12)]
	public int crowLife;
	[Range(1,12)]
	public int dragonLife;
	[Range(1,12)]
	public int otyleaLife;
	[Range(1,12)]
	public int saghotLife;

	/// <summary>
	/// Stays 12 if the current level matches no case in setBossLife.
	/// </summary>
	int lifeMax = 12;
	int life;
	/// <summary>
	/// Index of the next toggle fillLife lights.
	/// </summary>
	int lifesOn;

	[Header("GUI Objects")]
	public Text bossText;
	public Text bossTextInit;
	public RectTransform lifeWidth;
	public GameObject bossLifeCanvas;
	public Toggle LifeToggle1, LifeToggle2, LifeToggle3, LifeToggle4, LifeToggle5, LifeToggle6, LifeToggle7, LifeToggle8, LifeToggle9, LifeToggle10, LifeToggle11, LifeToggle12;
	public List<Toggle> lifeList;
	public bool bossLifeReady;

	void Awake(){
		Instance = this;
		life = lifeMax;
		// Scale zero keeps the bar hidden until showBossLife.
		bossLifeCanvas.GetComponent<RectTransform> ().localScale = new Vector3 (0, 0, 0);
		lifeList = new List<Toggle> ();
		createList ();
		setBossLife ();
		turnOffLife ();
		setListMaxLife ();
		adjustLabelPos ();
	}

	public void adjustLabelPos(){
		Vector3 newPos = bossText.transform.position;
		// Moves the label 0.35 right per point below twelve, e.g. lifeMax 8 shifts it 1.4; the
		// shift adds to the current position, so setBossLife(int) restores the start position
		// first.
		newPos.x += (12 - lifeMax)*0.35f;
		bossText.rectTransform.position = newPos;
	}

	public void setListMaxLife(){
		// Walks down from the end so RemoveAt does not shift indices not yet visited; with lifeMax
		// 8, toggles at indices 11 to 8 are hidden and dropped, leaving 0 to 7.
		for(int i = lifeList.Count-1; i >= lifeMax; i--){
			lifeList [i].GetComponent<RectTransform> ().localScale = new Vector3 (0, 0, 0);
			lifeList.RemoveAt (i);
		}
	}

	public void reset(){
		for(int i = 0; i <= lifeList.Count-1; i++){
			lifeList [i].GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
		}
	}

	public void setBossLife(int _boss){
		switch(_boss){
		case WarcherGame.BOSS_SAGHOT:
			lifeMax = saghotLife;
			// Resets the fill counter and rebuilds the full list of twelve, since the earlier trim
			// removed entries.
			lifesOn = 0;
			lifeList.Clear ();
			createList ();
			reset ();
			bossText.rectTransform.position = bossTextInit.rectTransform.position;
			Utils.DebugLog ("Init Pos 2: " + bossText.rectTransform.position);
			turnOffLife ();
			setListMaxLife ();
			adjustLabelPos ();
			break;
		}
	}

	public void setBossLife(){
		switch(WarcherGame.currentLevel){
		case WarcherGame.LEVEL_1:
			lifeMax = trollLife;
			break;
		case WarcherGame.LEVEL_2:
			lifeMax = batLife;
			break;
		case WarcherGame.LEVEL_3:
			lifeMax = calabLife;
			break;
		case WarcherGame.LEVEL_4:
			lifeMax = dwarfLife;
			break;
		case WarcherGame.LEVEL_5:
			lifeMax = spiderLife;
			break;
		case WarcherGame.LEVEL_6:
			lifeMax = crowLife;
			break;
		case WarcherGame.LEVEL_7:
			lifeMax = dragonLife;
			break;
		case WarcherGame.LEVEL_8:
			lifeMax = otyleaLife;
			break;
		}
	}

	public void showBossLife(){
		bossLifeCanvas.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
	}

	public void createList(){
		lifeList.Add (LifeToggle1);
		lifeList.Add (LifeToggle2);
		lifeList.Add (LifeToggle3);
		lifeList.Add (LifeToggle4);
		lifeList.Add (LifeToggle5);
		lifeList.Add (LifeToggle6);
		lifeList.Add (LifeToggle7);
		lifeList.Add (LifeToggle8);
		lifeList.Add (LifeToggle9);
		lifeList.Add (LifeToggle10);
		lifeList.Add (LifeToggle11);
		lifeList.Add (LifeToggle12);
	}

	public void getReady(){
		showBossLife ();
		InvokeRepeating ("fillLife", 0f, 0.1f);
	}

	public void fillLife(){
		// The check comes before lighting, so the last toggle is still lit in the same call: with
		// lifeMax 12, calls at lifesOn 0 to 10 light toggles 0 to 10, and the call at 11 cancels,
		// starts the fight and lights toggle 11, about 1.1 s after getReady.
		if(lifesOn >= lifeMax-1){
			CancelInvoke ("fillLife");
			if (WarcherGame.currentBoss == WarcherGame.BOSS_SAGHOT) {
				Saghot.Instance.StartFight ();
			} else {
				Coronya.Instance.giveFullCombo ();
				SoundEffects.Instance.playHeroDrink ();
			}
		}
		SoundEffects.Instance.playBossLifeFill ();
		lifeList [lifesOn].GetComponent<Toggle> ().isOn = true;
		lifesOn++;
	}

	public void checkBossLevel(){
		switch(WarcherGame.currentLevel){
		case WarcherGame.LEVEL_1:
			BossTroll.bossTroll.StartFight ();
			break;
		case WarcherGame.LEVEL_2:
			BossBigBat.bigBat.StartFight ();
			break;
		case WarcherGame.LEVEL_3:
			BossCalabHead.Instance.StartFight ();
			break;
		case WarcherGame.LEVEL_4:
			BossDwarf.bossDwarf.StartFight ();
			break;
		case WarcherGame.LEVEL_5:
			BossGiantSpider.bossGS.StartFight ();
			break;
		case WarcherGame.LEVEL_6:
			BossBigCrow.Instance.StartFight ();
			break;
		case WarcherGame.LEVEL_7:
			BossDragon.Instance.StartFight();
			break;
		case WarcherGame.LEVEL_8:
			BossOtylea.Instance.StartFight ();
			break;
		}
	}

	public void turnOffLife(){
		// Clears only the first lifeMax toggles; setListMaxLife hides the rest.
		for(int i = 0; i < lifeMax; i++){
			lifeList [i].GetComponent<Toggle> ().isOn = false;
		}
	}

	public void decreaseLife(int _lifeNumber){
		// _lifeNumber is 1-based: a boss with 5 points left passes 5, and toggle index 4 goes off.
		if(_lifeNumber <= 0) return;
		if(life <= 0) return;
		lifeList [_lifeNumber - 1].GetComponent<Toggle> ().isOn = false;
	}

	public int getMaxLife(){
		return lifeMax;
	}
}
