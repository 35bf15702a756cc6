/*
 * Controls the market's seller portrait and shop buttons. When a market scene manager exists, it
 * moves each of the six shop buttons onto its own position marker. On request it plays a seller
 * animation and shows that seller's localized name, with sellers numbered from 1.
 */
using UnityEngine;

using UnityEngine.UI;

public class MarketSellers : MonoBehaviour {

	public static MarketSellers Instance;

	public Text sellerNameLabel;

	[Header("Sellers Images")]
	public Image currentSeller;
	public Sprite sellerA;
	public Sprite sellerB;
	public Sprite sellerC;
	public Sprite sellerD;
	public Sprite sellerE;
	public Sprite sellerF;

	[Header("Shops Buttons")]
	public Button shopBttnA;
	public Button shopBttnB;
	public Button shopBttnC;
	public Button shopBttnD;
	public Button shopBttnE;
	public Button shopBttnF;

	[Header("Shops Positions")]
	public Transform shopPosA;
	public Transform shopPosB;
	public Transform shopPosC;
	public Transform shopPosD;
	public Transform shopPosE;
	public Transform shopPosF;

	private Animator myAnim;

	void Awake () {
		Instance = this;
		// The Animator is taken from the currentSeller image, so that image must carry one; every
		// setSellerImg call plays on it.
		myAnim = currentSeller.GetComponent<Animator>();
	}

	void Start () {
		// Awake runs for all scene objects before any Start, so MarketSceneManager.Instance is
		// already set here if a manager exists; without one the buttons keep their own positions.
		if (MarketSceneManager.Instance) {
			setBttnPos();
		}
	}

	void Update () {
	
	}

	/// <summary>
	/// Each button is copied onto the world position of its matching marker: A onto A, and so on
	/// through F onto F.
	/// </summary>
	public void setBttnPos () {
		shopBttnA.transform.position = shopPosA.transform.position;
		shopBttnB.transform.position = shopPosB.transform.position;
		shopBttnC.transform.position = shopPosC.transform.position;
		shopBttnD.transform.position = shopPosD.transform.position;
		shopBttnE.transform.position = shopPosE.transform.position;
		shopBttnF.transform.position = shopPosF.transform.position;
	}

	public void setSellerImg (int _number) {
	    // Numbers 1 to 6 each choose an animation state and a name key; e.g. 5 plays SellerOrc and
	    // shows the Orc name. Any other number changes neither the animation nor the label.
	    switch (_number) {
			case 1: 
				myAnim.Play("SellerElf");
                sellerNameLabel.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Market.SellerName.Elf");
				break;
			case 2: 
				myAnim.Play("SellerXavier");
                sellerNameLabel.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Market.SellerName.Xavier");
				break;
			case 3: 
                myAnim.Play("SellerOldLady");
                sellerNameLabel.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Market.SellerName.OldWoman");
				break;
            case 4:
                myAnim.Play("SellerJuanini");
                sellerNameLabel.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Market.SellerName.Juanini");
                break;
            case 5:
                myAnim.Play("SellerOrc");
                sellerNameLabel.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Market.SellerName.Orc");
                break;
            case 6: 
                myAnim.Play("SellerMerc");
                sellerNameLabel.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Market.SellerName.Robert");
                break;
		}
	}
}
