/*
 * Scene singleton that runs the mercenary hiring popup and the hired mercenary's lifetime.
 * showPopup opens the canvas, and setUpPopup previews the default entry. Previewing an entry fills
 * the localized texts, moves the cursor, enables Select only if the entry is unlocked, and
 * animates it. The parameterless selectMercenary stores the choice in
 * WarcherGame.currentMercenary, instantiates the matching prefab and activates it 0.8 seconds
 * later; closePopup sets the choice to 0 instead. The limit transforms serve as play-area bounds
 * for the mercenaries and the axe.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;

using SmartLocalization;

public class MercenaryManager : MonoBehaviour {

	public static MercenaryManager Instance;

	/// <summary>
	/// Shared markers: the assassin turns around at the left and right limits, and the axe turns
	/// upward at limitRight's x and turns back at limitTopRight's y.
	/// </summary>
	public Transform limitLeft;
	public Transform limitRight;
	public Transform limitTopRight;

	private Hero hero;

	[Header("MercenarY Hire Cost")]
	public int hireCostA;
	public int hireCostB;
	public int hireCostC;

	[Header("UI")]
	public RectTransform cursor;
	public bool isPopupActive;
	public Canvas mercenaryPopupCanvas;
	public RectTransform mercenaryAPos;
	public RectTransform mercenaryBPos;
	public Text mercName;
	public Text mercDesc;
	public MercenarySelectButton mercenaryInitData;
	public Button selectButton;
	public Animator animMercA;
	public Animator animMercB;
	public Animator animMercC;
	public GameObject unlockBttnMercA;
	public GameObject unlockBttnMercB;
	public GameObject unlockBttnMercC;

	[Header("Mercenaries")]
	public GameObject merc_Assassin;
	public GameObject unlock_AssassinBttn;
	public GameObject merc_Elf;
	public GameObject unlock_ElfBttn;
	public GameObject merc_Mino;
	public GameObject unlock_MinoBttn;

    [Header("Elements to localize")]
    public Text popupTitle;
    public Text selectBttnLabel;
    public Text exitBttnLabel;
    public Text unlockBttnLabel;    

	/// <summary>
	/// Set only by createMercenary; activateMercenary and dismissMercenary read it, so a mercenary
	/// must have been created before either is called.
	/// </summary>
	private GameObject currentMercenaryObj;
	private int currentMercenary;
    private LanguageManager languageManager;

	void Awake() {
		Instance = this;
		// Set true by setUpPopup and cleared again by closePopup and by the confirming
		// selectMercenary.
		isPopupActive = false;
	}

	void Start () {
		GameObject heroPiv = GameObject.FindWithTag("Hero");
		hero = heroPiv.GetComponent<Hero>();

		mercenaryPopupCanvas.enabled = false;
        languageManager = LanguageManager.Instance;
	}
	
	public void showPopup () {
        IngameMenuManager.Instance.activateEventSystem(true);
		mercenaryPopupCanvas.enabled = true;
		setUpPopup();
		IngameBackSys.Instance.addMenu (IngameBackSys.MERCENARYS);
	}

	public IEnumerator showPopupDelay () {
		// WaitForSeconds uses scaled time, so a Time.timeScale of 0 would hold the popup back.
		yield return new WaitForSeconds(2f);
		showPopup();
	}

	public void selectMercenary (MercenarySelectButton _mercenaryData) {
		// All three previews are frozen first; animateMercSelected then restarts only the chosen
		// one, and only if it is unlocked.
		animMercA.speed = 0f;
		animMercB.speed = 0f;
		animMercC.speed = 0f;
        popupTitle.text = languageManager.GetTextValue("Mercenary.PopupTitle");
		// Keys are built from the button's name field, e.g. an entry named MercenaryB reads
		// Mercenary.Popup.MercenaryB.Name and the matching Desc key.
		mercName.text = languageManager.GetTextValue("Mercenary.Popup." + _mercenaryData.name + ".Name");
		mercDesc.text = languageManager.GetTextValue("Mercenary.Popup." + _mercenaryData.name + ".Desc");
        selectBttnLabel.text = languageManager.GetTextValue("Mercenary.Popup.Select");
        exitBttnLabel.text = languageManager.GetTextValue("Shop.BttnExit");
		currentMercenary = _mercenaryData.num;
		cursor.position = _mercenaryData.myTransform.position;

		checkUnlockStatus(_mercenaryData.name);

		animateMercSelected();
	}

	public void checkUnlockStatus (string _mercName) {
		// A true result from checkLockStatus is treated as unlocked, which matches setUpPopup
		// hiding unlock buttons in the same case.
		if (!Unlockables.Instance.checkLockStatus(_mercName)) {
			selectButton.interactable = false;
		}
		else {
			selectButton.interactable = true;
		}
	}

	public void callPaymentPopup () {
	}

	public void setMercenary () {
        // 40 is the cost used when currentMercenary matches none of the three mercenary constants.
        int hireCost = 40;

        switch ( currentMercenary ) {
            case WarcherGame.MERCENARY_A:
                hireCost = hireCostA;
                break;
            case WarcherGame.MERCENARY_B:
                hireCost = hireCostB;
                break;
            case WarcherGame.MERCENARY_C:
                hireCost = hireCostC;
                break;
        }

        // The hire cost is passed along with the payment, video-ad and soul-point type constants;
        // AdvertisementManager handles the dialog and the purchase.
        AdvertisementManager.Instance.showAdDialog(
            AdvertisementManager.TYPE_PAYMENT,
            AdvertisementManager.TYPE_AD_VIDEO,
            AdvertisementManager.TYPE_SP,
            hireCost
        );
	}

	
	/// <summary>
	/// Unlike selectMercenary(MercenarySelectButton), which only previews an entry, this overload
	/// confirms the current choice and closes the popup.
	/// </summary>
	public void selectMercenary () {
        WarcherGame.currentMercenary = currentMercenary;
		mercenaryPopupCanvas.enabled = false;
		// A choice of 0 means no mercenary, so nothing is instantiated.
		if (WarcherGame.currentMercenary != 0) {
			Instance.createMercenary();
		}

		// After the 0.8-second wait the new object's Start has already run and found the shop and
		// hero before setActive uses them.
		StartCoroutine(activateMercenary());
		LevelManager.Instance.isControlBlocked = false;

		Tutorial.tut.checkTuto();
		isPopupActive = false;
	}

	public void closePopup () {
		// Closing without confirming sets the stored choice to 0, which means no mercenary.
		WarcherGame.currentMercenary = 0;
		
		mercenaryPopupCanvas.enabled = false;
		isPopupActive = false;
		Tutorial.tut.checkTuto();
		LevelManager.Instance.isControlBlocked = false;
	}

	public void setUpPopup () {
		isPopupActive = true;
		cursor.position = mercenaryAPos.position;
		// Previews mercenaryInitData as the default entry; this also sets currentMercenary and
		// moves the cursor to that entry.
		selectMercenary (mercenaryInitData);

		// This runs after the default preview, so these speeds are the ones that stick: A's Unlock
		// animation plays at speed 1, while B and C are held at speed 0.
		if (Unlockables.Instance.checkLockStatus("MercenaryA")) {
			animMercA.Play("Unlock");
			animMercA.speed = 1;
			unlockBttnMercA.SetActive(false);
		}

		if (Unlockables.Instance.checkLockStatus("MercenaryB")) {
			animMercB.Play("Unlock");
			animMercB.speed = 0;
			unlockBttnMercB.SetActive(false);
		}

		if (Unlockables.Instance.checkLockStatus("MercenaryC")) {
			animMercC.Play("Unlock");
			animMercC.speed = 0;
			unlockBttnMercC.SetActive(false);
		}
	}

	public void animateMercSelected () {
		// All unlock buttons are hidden first, so at most the selected locked entry shows one.
		unlockBttnMercA.SetActive(false);
		unlockBttnMercB.SetActive(false);
		unlockBttnMercC.SetActive(false);

		if (currentMercenary == WarcherGame.MERCENARY_A) {
			if (Unlockables.Instance.checkLockStatus("MercenaryA")) {
				animMercA.Play("Unlock");
				animMercA.speed = 1;
			}
			else {
				unlockBttnMercA.SetActive(true);
			}
		}
		else if (currentMercenary == WarcherGame.MERCENARY_B) {
			if (Unlockables.Instance.checkLockStatus("MercenaryB")) {
				animMercB.Play("Unlock");
				animMercB.speed = 1;
			}
			else {
				unlockBttnMercB.SetActive(true);
			}
		}
		else if (currentMercenary == WarcherGame.MERCENARY_C) {
			if (Unlockables.Instance.checkLockStatus("MercenaryC")) {
				animMercC.Play("Unlock");
				animMercC.speed = 1;
			}
			else {
				unlockBttnMercC.SetActive(true);
			}
		}
	}

	public void createMercenary () {
		// One prefab is instantiated for each known id, at the prefab's own position; any other id
		// leaves currentMercenaryObj unchanged.
		if (currentMercenary == WarcherGame.MERCENARY_A) {
			currentMercenaryObj = Instantiate(merc_Assassin);
		}
		else if (currentMercenary == WarcherGame.MERCENARY_B) {
			currentMercenaryObj = Instantiate(merc_Elf);
		}
		else if (currentMercenary == WarcherGame.MERCENARY_C) {
			currentMercenaryObj = Instantiate(merc_Mino);
		}
	}

	public IEnumerator activateMercenary () {
		yield return new WaitForSeconds(0.8f);

		// The component on the created object decides which setActive runs, checked in the order
		// assassin, elf, minotaur.
		if (currentMercenaryObj.GetComponent<MercenaryAssassin>()) {
			currentMercenaryObj.GetComponent<MercenaryAssassin>().setActive();
		}
		else if (currentMercenaryObj.GetComponent<MercenaryElf>()) {
			currentMercenaryObj.GetComponent<MercenaryElf>().setActive();
		}
		else if (currentMercenaryObj.GetComponent<MercenaryMino>()) {
			currentMercenaryObj.GetComponent<MercenaryMino>().setActive();
		}
	}

	public void dismissMercenary () {
		// Uses the same component dispatch as activateMercenary, but calls nextLevel.
		if (currentMercenaryObj.GetComponent<MercenaryAssassin>()) {
			currentMercenaryObj.GetComponent<MercenaryAssassin>().nextLevel();
		}
		else if (currentMercenaryObj.GetComponent<MercenaryElf>()) {
			currentMercenaryObj.GetComponent<MercenaryElf>().nextLevel();
		}
		else if (currentMercenaryObj.GetComponent<MercenaryMino>()) {
			currentMercenaryObj.GetComponent<MercenaryMino>().nextLevel();
		}
	}
}
