/*
 * Holds one entry of the shop list. Soul-point entries ask Unlockables whether they are owned and,
 * if so, show a check mark and a dimmed background. Entries flagged isSP are in-app purchases;
 * their price label and buyable state are refreshed every frame while the SP shop is open.
 * Selecting an entry pushes its name, itself, its lock state, its position and its sibling index
 * into the Market singleton, which drives the description, the buy button and the cursor from
 * them.
 */
using UnityEngine;
using UnityEngine.UI;

public class MarketItem : MonoBehaviour
{

    [Header("Properties")]
    public string itemName;
    public bool isSP;
    public bool isSS3;
    public bool isSSArcher;
    public bool isSSWizard;
    public bool isSSKina;
    public int cost;
    public int amount = 1;
    public string iapId;
    public string iapId_Android;
    public string iapId_Ios;
    public string iapPrice;

    [Header("Lock")]
    public Image checkImg;
    public bool unlocked;
    public Text costLabel;

    // Use this for initialization
    void Start()
    {
        if (isSP)
        {
            costLabel.text = "-";
        }
        else
        {
            costLabel.text = cost.ToString();
        }
        if (!isSP)
        {
            // The lock check runs one second after Start, not during it. SP entries skip it and
            // keep their check mark hidden.
            Invoke("checkStatus", 1);
        }
        else
        {
            checkImg.gameObject.SetActive(false);
        }
    }
    private string costSimbol = "$ ";

    public void checkStatus()
    {
        if (Unlockables.Instance.checkLockStatus(itemName))
        {
            checkImg.gameObject.SetActive(true);
            unlocked = true;
            GetComponent<Image>().color = new Color(225, 255, 255, 0.5f);
        }
        else
        {
            checkImg.gameObject.SetActive(false);
            unlocked = false;
            GetComponent<Image>().color = new Color(225, 255, 255, 255);
        }
    }

    public void selectItem()
    {
        Market.Instance.setDescription(itemName);
        Market.Instance.setCurrItemSel(GetComponent<MarketItem>());
        // An owned entry disables the buy button. For SP entries, unlocked tracks whether in-app
        // purchasing is authorized, as set in Update.
        Market.Instance.blockBuy(unlocked);
        Market.Instance.setCursorPos(transform);

        // The index goes to one of two counters: Market follows currentItemSelSP while an SP shop
        // is shown and currentItemSel otherwise.
        if (!isSP)
        {
            Market.Instance.setCurrentItemSelNum(transform.GetSiblingIndex());
        }
        else
        {
            Market.Instance.setCurrentItemSelNumSP(transform.GetSiblingIndex());
        }
    }

    public void setIapPrice(string _price)
    {
        iapPrice = _price;
    }

    public void setIapInitFail()
    {
        unlocked = true;
        GetComponent<Image>().color = new Color(225, 255, 255, 0.5f);
    }

    void Update()
    {
        if (isSP && Market.Instance.spShopOpen)
        {
            // The price text always comes from the Android product id. Without authorization the
            // entry shows "-" and is marked unlocked, so selecting it disables the buy button.
            if (WarcherGame.iapAuthorized)
            {
                costLabel.text = Purchaser.Instance.getLocalizedPrice(iapId_Android);
                unlocked = false;
                GetComponent<Image>().color = new Color(225, 255, 255, 255);
            }
            else
            {
                costLabel.text = "-";
                setIapInitFail();
                unlocked = true;
            }
        }
    }
}
