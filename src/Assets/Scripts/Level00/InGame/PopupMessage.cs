/*
 * Slides popup labels across the screen with iTween and watches for their arrival. showPopup
 * places an image at a start point, tweens it to a target and starts a coroutine that later tweens
 * it off again. Update polls every frame for whether each label is within a tolerance of its
 * target, then fires a one-shot effect guarded by a flag that showPopup clears before each tween.
 * The boss-rush banner runs showBossRushEnd, then Update's arrival check, then endBossRushPopup,
 * and three seconds later hideBossRushEnd.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PopupMessage : MonoBehaviour {
	/// <summary>
	/// Set in Awake to the latest awakened instance, so other scripts reach the popups through this
	/// static field.
	/// </summary>
	public static PopupMessage popupMsg;

	/// <summary>
	/// One-shot arrival flags: each is set once its label reaches its target, so the matching
	/// effect in Update fires once per showing.
	/// </summary>
	bool isOnCenterPos;
	bool isLevelUpOnPos;
	bool isNextWaveOnPos;
	bool isSSReadyOnPos;
	bool isBossRushOnPos;

    [Header("Static Label duration")]
	public float labelTime = 1.5f;
    /// <summary>
    /// Codes for showStaticLabel; showPopup matches plain literals instead, where 4 means the
    /// next-wave label rather than TOWER_DEF.
    /// </summary>
    public int LEVEL_UP = 1;
    public int FULL_COMBO = 2;
    public int MAX_COMBO = 3;
    public int TOWER_DEF = 4;
    public int HERO_DEF = 5;
    public int NEXT_WAVE = 6;
    public int TOWER_PROTECTED = 7;
    public int SOUL_STRIKE_READY = 8;

    [Header("Hero Images")]
    public Image currentHero;
    public Sprite sprtArcher;
    public Sprite sprtWizard;
    public Sprite sprtKina;

    [Header("Labels")]
    public Image levelUp;
    public Image comboL1;
	public Image comboL2;
	public Image nextWave;
	public Image towerProtected;
	public Image ssReady;

	public Image towerDestroyed;
	public Image heroDefeated;

    [Header("Reference Points")]
	public Image referencePos;
	public Image exitPosR;
	public Image exitPosL;

	public Image levelUpInitPos; 
	public Image fullComboExitPosUp; 
	public Image fullComboPos;
	public Image nextWavePos;

    void Awake()
	{
		popupMsg = this;
	}

	// Update is called once per frame
	void Update () {
		// show full
		if(Utils.isCloseToPos(comboL1.transform.position, referencePos.transform.position, .5f) && !isOnCenterPos)
		{
			// Types 2 and 3 tween comboL1 to referencePos, so the background is activated when a
			// combo label arrives within 0.5 units.
			isOnCenterPos = true;
			LevelUpBackground.lvlUpBack.activate();
		}

        // show level
        if (Utils.isCloseToPos(levelUp.transform.position, fullComboPos.transform.position, .3f) && !isLevelUpOnPos)
        {
            isLevelUpOnPos = true;
            SoundEffects.Instance.PlayLevelUp();
        }

        // show wave
        if (Utils.isCloseToPos(ssReady.transform.position, nextWavePos.transform.position, .3f) && !isSSReadyOnPos)
        {
            isSSReadyOnPos = true;
            LevelUpBackground.lvlUpBack.activate();
            SoundEffects.Instance.PlaySsLabel();
        }
        if (Utils.isCloseToPos(nextWave.transform.position, nextWavePos.transform.position, .3f) && !isNextWaveOnPos)
        {
            isNextWaveOnPos = true;
        }

        // Only showBossRushEnd moves currentHero to nextWavePos, so arrival here starts the
        // three-second hold before the banner leaves.
        if(Utils.isCloseToPos(currentHero.transform.position, nextWavePos.transform.position, .3f) && !isBossRushOnPos)
        {
            isBossRushOnPos = true;
            endBossRushPopup();
        }
	}

	public void showPopup(int _type){
		// _type values with no branch here, such as 5 and 6, do nothing.
		if (_type == 1) {
            levelUp.gameObject.SetActive (true);
            // Starts at levelUpInitPos and reaches fullComboPos in 0.5 s; the hide coroutine
            // starts at the same moment and waits 1.5 s, so the label rests about 1 s before its
            // 0.8 s exit upward.
            levelUp.rectTransform.position = levelUpInitPos.rectTransform.position;

			isLevelUpOnPos = false;
			iTween.MoveTo(levelUp.gameObject, fullComboPos.rectTransform.position, 0.5f);

            StartCoroutine (hidePopupLevelUp(_type));

		} else if (_type == 2) {

            SoundEffects.Instance.playFullCombo();
			// Types 2 and 3 share comboL1 and differ only in sound and animation state; it enters
			// from the right in 1.1 s, rests about 0.4 s, then leaves left over 1.5 s.
			isOnCenterPos = false;
            comboL1.gameObject.SetActive (true);
			comboL1.GetComponent<Animator> ().Play ("ComboFull1");
			comboL1.rectTransform.position = exitPosR.rectTransform.position;
			
			iTween.MoveTo(comboL1.gameObject, referencePos.rectTransform.position, 1.1f);
				

			StartCoroutine (hidePopupFullCombo(_type));

		} else if (_type == 3) {

            SoundEffects.Instance.playMaxCombo();
			isOnCenterPos = false;
			comboL1.gameObject.SetActive (true);
			comboL1.GetComponent<Animator>().Play("ComboFullMax");
			comboL1.rectTransform.position = exitPosR.rectTransform.position;

			iTween.MoveTo(comboL1.gameObject, referencePos.rectTransform.position, 1.1f);

			StartCoroutine (hidePopupFullCombo(_type));

        }else if (_type == 4) {

            SoundEffects.Instance.PlayNextWave();

            nextWave.gameObject.SetActive (true);
            nextWave.rectTransform.position = levelUpInitPos.rectTransform.position;

            isNextWaveOnPos = false;
            iTween.MoveTo(nextWave.gameObject, nextWavePos.rectTransform.position, 0.5f);

            StartCoroutine (hidePopupNextWave(_type));
            nextWave.GetComponent<Animator>().Play("NextWaveLabel");


        }else if (_type == 7) {

			// Stays visible until hideTowerProtected is called.
			towerProtected.gameObject.SetActive(true);

		}else if (_type == 8) {

			ssReady.gameObject.SetActive(true);
			// Enters from the left and, after the 1.5 s hold, leaves to the right, the reverse of
			// the combo label.
			ssReady.rectTransform.position = exitPosL.rectTransform.position;

            isSSReadyOnPos = false;
            iTween.MoveTo(ssReady.gameObject, nextWavePos.rectTransform.position, 0.5f);

            StartCoroutine (hidePopupSsReady (_type));

            SoulStrikePopupIcon.Instance.setIcon();

        }
        else if (_type == 9){
            showBossRushEnd();
        }

    }

	
	public IEnumerator hidePopupLevelUp(int _type){
		yield return new WaitForSeconds(1.5f);
		iTween.MoveTo(levelUp.gameObject, fullComboExitPosUp.rectTransform.position,  0.8f);
	}

	public IEnumerator hidePopupFullCombo(int _type){
		yield return new WaitForSeconds(1.5f);
		iTween.MoveTo(comboL1.gameObject, exitPosL.rectTransform.position, 1.5f);
		// The combo manager's flag is cleared as the exit tween starts, not when it finishes.
		ComboManager.Instance.showingFCmbText = false;
	}

	public IEnumerator hidePopupNextWave(int _type){
		yield return new WaitForSeconds(1.5f);
		iTween.MoveTo(nextWave.gameObject, fullComboExitPosUp.rectTransform.position,  0.8f);
	}

	public IEnumerator hidePopupSsReady(int _type){
		yield return new WaitForSeconds(1.5f);
		iTween.MoveTo(ssReady.gameObject, exitPosR.rectTransform.position,  0.8f);
	}

	public void hideTowerProtected(){
		towerProtected.gameObject.SetActive(false);
	}

	/// <summary>
	/// Tower and hero defeat labels stay on once shown; only the next-wave label is hidden again,
	/// after labelTime seconds.
	/// </summary>
	public void showStaticLabel(int _label){
		if (_label == TOWER_DEF) {
            towerDestroyed.gameObject.SetActive (true);
		} else if(_label == HERO_DEF) {
			heroDefeated.gameObject.SetActive(true);
		} else if(_label == NEXT_WAVE) {
            nextWave.gameObject.SetActive (true);
            StartCoroutine(dissmisLabel(nextWave));
            SoundEffects.Instance.PlayNextWave();
        }
    }
    public IEnumerator dissmisLabel(Image _label)
    {
        yield return new WaitForSeconds(labelTime);
        _label.gameObject.SetActive(false);
    }
    public void showBossRushEnd()
    {
        // If characterSelected matches none of the three, the image keeps whatever sprite it
        // already has.
        if (WarcherGame.characterSelected == WarcherGame.ARCHER){
            currentHero.overrideSprite = sprtArcher;
        } else if (WarcherGame.characterSelected == WarcherGame.WIZARD) {
            currentHero.overrideSprite = sprtWizard;
        } else if (WarcherGame.characterSelected == WarcherGame.KNIGHT) {
            currentHero.overrideSprite = sprtKina;
        }
        SoundEffects.Instance.PlayNextWave();
        currentHero.gameObject.SetActive(true);
        currentHero.transform.position = exitPosR.transform.position;
        LevelUpBackground.lvlUpBack.activate();
        iTween.MoveTo(currentHero.gameObject,
            iTween.Hash("position", nextWavePos.transform.position,
            "time", 0.5f));

    }
    public void endBossRushPopup()
    {
        // Invoke finds the method by name, so renaming hideBossRushEnd means changing this string
        // too.
        Invoke("hideBossRushEnd", 3);
    }

    public void hideBossRushEnd()
    {
        // The boss wakes as the banner starts its one-second exit to the left.
        BossOtylea.Instance.wakeUp();
        iTween.MoveTo(currentHero.gameObject,
            iTween.Hash("position", exitPosL.rectTransform.position,
            "time", 1f));
    }
}
