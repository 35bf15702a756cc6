/*
 * Every frame it rewrites the soul-point counter, putting the zeros string from
 * Utils.fillZerosLabel before the value, and it hides the icon and text while the market popup is
 * open.
 */
using UnityEngine;

using UnityEngine.UI;

public class MarketSoulPointLabel : MonoBehaviour {

	public Image spImage;
	public Text spLabel;

	void Start () {
	
	}
	
	void Update () {
		int soulPoints = DataManager.Instance.getData(DataManager.SOUL_POINTS);
		string zeros = Utils.fillZerosLabel(soulPoints, 5);
		spLabel.text = zeros + soulPoints.ToString();

		// Visibility is set again every frame, so it follows the popup state without needing
		// events.
		if (Market.Instance.isPopupOpen) {
			spImage.enabled = false;
			spLabel.enabled = false;
		}
		else {
            spImage.enabled = true;
            spLabel.enabled = true;
        }
	}
}
