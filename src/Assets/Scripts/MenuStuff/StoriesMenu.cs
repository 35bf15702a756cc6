using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StoriesMenu : MonoBehaviour
{
	public static StoriesMenu Instance;
	/// <summary>
	/// Story number is 1-based. The panel child index and the story index passed on are both this
	/// minus one.
	/// </summary>
	private int currStorySel = 1;

	public LocalizationMainMenu localization;
	public Canvas popupCanvas;
	public Image cursor;
	public Image panelParent;

	[Header("Stories")]
	public Text titleText;
	public Text currStorySelText;
	[Header("Buttons")]
	public Text readBttnTx;
	public Text exitBttnTx;
	public Button initButton;

	void Awake ()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		popupCanvas.enabled = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// cursor position
		if (currStorySel == 1) {
			// Only story 1 keeps its cursor re-pinned every frame, which follows the first child
			// if it moves.
			cursor.transform.position = panelParent.transform.GetChild (0).transform.position;
		}
	}

	public void tryToSelItem() {
		currStorySel = 1;
		setSelectedStoryTx (1);
		cursor.transform.position = panelParent.transform.GetChild (0).transform.position;
	}

	public void showStoriesPopup() {
		Utils.DebugLog ("showStoriesPopup");
		this.popupCanvas.enabled = true;
		// Selection resets to story 1 each time the popup opens.
		tryToSelItem ();
		readBttnTx.text = localization.getLocalizedText ("MM.Stories.ReadBttn");
		exitBttnTx.text = localization.getLocalizedText ("Shop.BttnExit");
		titleText.text = localization.getLocalizedText ("MM.Stories.Title");
	}

	public void showStorySelected() {
		// Converts the 1-based selection to 0-based; for example, story 3 is read as index 2.
		WarcherGame.currentStoryToRead = currStorySel - 1;

		SceneManager.LoadScene("Story");
	}

	public void hideStoriesPopup() {
		this.popupCanvas.enabled = false;
	}

	public void setSelectedStory(int _num) {
		currStorySel = _num;
		// _num must be from 1 to panelParent's child count, or GetChild gets an out-of-range
		// index.
		cursor.transform.position = panelParent.transform.GetChild (_num - 1).transform.position;
		setSelectedStoryTx (currStorySel);
	}

	/// <summary>
	/// Only 1 to 7 have titles. Any other number leaves the previous text as it was.
	/// </summary>
	public void setSelectedStoryTx(int _num) {
		switch (_num) {
		case 2:
			currStorySelText.text = "\"" + localization.getLocalizedText ("MM.Stories.BookTitle.Archer") + "\"";
			break;
		case 3:
			currStorySelText.text = "\"" + localization.getLocalizedText ("MM.Stories.BookTitle.Wizard") + "\"";
			break;
		case 4:
			currStorySelText.text = "\"" + localization.getLocalizedText ("MM.Stories.BookTitle.Kina") + "\"";
			break;
		case 5:
			currStorySelText.text = "\"" + localization.getLocalizedText ("MM.Stories.BookTitle.Fairy") + "\"";
			break;
		case 6:
			currStorySelText.text = "\"" + localization.getLocalizedText ("MM.Stories.BookTitle.Seller") + "\"";
			break;
		case 7:
			currStorySelText.text = "\"" + localization.getLocalizedText ("MM.Stories.BookTitle.Witch") + "\"";
			break;
		case 1:
			currStorySelText.text = "\"" + localization.getLocalizedText ("MM.Stories.BookTitle.MainStory") + "\"";
			break;
		default:
			break;
		}
	}
}
