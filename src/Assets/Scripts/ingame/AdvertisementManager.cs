/*
 * Runs the dialog that offers to revive the hero or pay for a mercenary, paid either by a rewarded
 * video or by Soul Points. showAdDialog stores the purpose and up to two payment options, shows
 * the matching buttons and starts loading a video. selectVideo or selectSP pays, and
 * dialogResponce closes the dialog and acts on the answer. Ads arrive through the Fyber events
 * hooked in Awake; a finished video accepts the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using FyberPlugin;
using SmartLocalization;

public class AdvertisementManager : MonoBehaviour {

	public static AdvertisementManager Instance;

	// What the dialog is for
	public const int TYPE_REVIVE = 1;
	public const int TYPE_PAYMENT = 2;
	// How it can be paid
	public const int TYPE_AD_VIDEO = 3;
	public const int TYPE_SP = 4;

	public bool isAdOptionActive = false;
	public bool stopRequestingVideo = false;
	public float videoRequestRetryTime = 5f;

	[Header("Dialog")]
	public Canvas adDialogCanvas;
	public Button videoBttn;
	public Button spBttn;
	public Text spCostText;
	public Text messageText;

	/// <summary>
	/// These are set by showAdDialog and read when the player answers. The two option slots hold
	/// TYPE_AD_VIDEO and/or TYPE_SP.
	/// </summary>
	private int dialogType;
	private int dialogOption1;
	private int dialogOption2;
	private int dialogSpCost;

	/// <summary>
	/// A loaded ad not yet played, or null while none is ready.
	/// </summary>
	private Ad rewardedVideo;
	/// <summary>
	/// True when the player chose the video before one was loaded; onAdAvailable then plays it at
	/// once.
	/// </summary>
	private bool waitingVideo = false;

	LanguageManager languageManager;

	void Awake(){
		Instance = this;
		languageManager = LanguageManager.Instance;
		FyberCallback.AdAvailable += onAdAvailable;
		FyberCallback.AdFinished += onAdFinished;
	}

	void OnDestroy(){
		FyberCallback.AdAvailable -= onAdAvailable;
		FyberCallback.AdFinished -= onAdFinished;
	}

	public void showAdDialog(int _type, int _option1, int _option2, int _spCost){
		dialogType = _type;
		dialogOption1 = _option1;
		dialogOption2 = _option2;
		dialogSpCost = _spCost;

		videoBttn.gameObject.SetActive(hasOption(TYPE_AD_VIDEO));
		spBttn.gameObject.SetActive(hasOption(TYPE_SP));
		spCostText.text = _spCost.ToString();
		messageText.text = string.Empty;

		isAdOptionActive = true;
		adDialogCanvas.enabled = true;

		if (_type == TYPE_REVIVE) {
			// Pushed so back-button handling sees the revive dialog. popReviveMenu removes it only
			// while it is still on top.
			IngameBackSys.Instance.addMenu(IngameBackSys.REVIVE);
		}
		requestRewardedVid();
	}

	bool hasOption(int _option){
		return dialogOption1 == _option || dialogOption2 == _option;
	}

	// Video option button
	public void selectVideo(){
		if (!adDialogCanvas.enabled || !hasOption(TYPE_AD_VIDEO)) {
			return;
		}
		if (rewardedVideo == null) {
			waitingVideo = true;
			requestRewardedVid();
			return;
		}
		playVideo();
	}

	// Soul Points option button
	public void selectSP(){
		if (!adDialogCanvas.enabled || !hasOption(TYPE_SP)) {
			return;
		}
		int soulPoints = DataManager.Instance.getData(DataManager.SOUL_POINTS);
		// Example: 40 SP against a cost of 50 shows the no-money text and leaves the points
		// unchanged, while 60 SP drops to 10 and the dialog is accepted.
		if (soulPoints < dialogSpCost) {
			messageText.text = languageManager.GetTextValue("Shop.NoMoney");
			SoundEffects.Instance.PlayItemError();
			return;
		}
		DataManager.Instance.setData(DataManager.SOUL_POINTS, soulPoints - dialogSpCost);
		dialogResponce(true);
	}

	// Close / No button
	public void closeDialog(){
		popReviveMenu();
		dialogResponce(false);
	}

	public void dialogResponce(bool _accepted){
		// Makes a second answer do nothing, for example a finished video arriving after the dialog
		// was already closed.
		if (!adDialogCanvas.enabled) {
			return;
		}
		adDialogCanvas.enabled = false;
		waitingVideo = false;

		if (_accepted) {
			if (dialogType == TYPE_REVIVE) {
				// stays active until the hero is back (Hero.dismissCoronyaAfterRevive)
				popReviveMenu();
				Coronya.Instance.reviveByAd();
			} else if (dialogType == TYPE_PAYMENT) {
				isAdOptionActive = false;
				MercenaryManager.Instance.selectMercenary();
			}
		} else {
			isAdOptionActive = false;
			if (dialogType == TYPE_REVIVE) {
				// Declining a revive goes straight to the result screen with no delay.
				PauseManager.pauseMngr.StartCoroutine(PauseManager.pauseMngr.showResultScreen(0f));
			}
		}
	}

	void popReviveMenu(){
		if (dialogType == TYPE_REVIVE && IngameBackSys.Instance.getCurrentMenu() == IngameBackSys.REVIVE) {
			IngameBackSys.Instance.popMenu();
		}
	}

	// ************ Rewarded video ************

	public void requestRewardedVid(){
		if (rewardedVideo != null) {
			return;
		}
		// Drops any pending retry so only one retry timer runs at a time.
		CancelInvoke("retryVideoRequest");
		RewardedVideoRequester.Create().Request();
		// If the AdAvailable event already fired during Request, rewardedVideo is set and no retry
		// is queued. Otherwise a retry follows after videoRequestRetryTime seconds.
		if (rewardedVideo == null) {
			Invoke("retryVideoRequest", videoRequestRetryTime);
		}
	}

	void retryVideoRequest(){
		// Retrying stops once stopRequestingVideo is set, unless the player is waiting for a
		// video.
		if (!stopRequestingVideo || waitingVideo) {
			requestRewardedVid();
		}
	}

	void onAdAvailable(Ad _ad){
		rewardedVideo = _ad;
		CancelInvoke("retryVideoRequest");
		if (waitingVideo) {
			playVideo();
		}
	}

	void playVideo(){
		// The field is cleared before Start so a used ad is never played twice, even if Start
		// reports the end before it returns.
		Ad video = rewardedVideo;
		rewardedVideo = null;
		waitingVideo = false;
		video.Start();
	}

	void onAdFinished(AdResult _result){
		// Only a video watched to the end pays out; any other result leaves the dialog open.
		if (_result.Message == "CLOSE_FINISHED") {
			dialogResponce(true);
		}
	}
}
