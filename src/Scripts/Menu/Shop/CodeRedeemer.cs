using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

/// <summary>
/// Checks a typed code against the list loaded from the RedeemCode resource and grants its reward
/// once per device.
/// </summary>
public class CodeRedeemer : MonoBehaviour
{
    public const string path = "RedeemCode";
    public static CodeRedeemer Instance;

    public Canvas codeRedeemCanvas;
    public GameObject marketBackBttn;

    [Header("Texts")]
    public InputField inputField;
    public Text titleLabel;
    public Text codeTextLabel;
    public Text resultLabel;
    public Text submitLabel;
    public Text redeemBttnLabel;
    public Text exitBttn;

    [Header("Tier Rewards")]
    public int tier1Amount;
    public int tier2Amount;
    public int tier3Amount;

    [Header("SP Labels to Update")]
    public Text spLabelIn;
    public Text spLabelOut;

    private ItemContainer codesData;
    private LanguageManager languageManager;

    void Start()
    {
        Instance = this;
        languageManager = LanguageManager.Instance;
        hideMenu();
        readCodesData();
    }

    public void showMenu()
    {
        codeRedeemCanvas.gameObject.SetActive(true);
        applyLocalization();
        marketBackBttn.SetActive(false);
    }

    public void hideMenu()
    {
        codeRedeemCanvas.gameObject.SetActive(false);
        marketBackBttn.SetActive(true);
    }
    
    public void showKeyboard()
    {
        TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default);
    }

    public void readCodesData()
    {
        codesData = ItemContainer.Load(path);
    }

    public void redeem()
    {
        // Reads the Text shown in the field, not inputField.text.
        if (codeTextLabel.text == string.Empty)
        {
            invalidCode();
        }
        else
        {
            checkCode(codeTextLabel.text);
        }
    }
    public void checkCode(string _code)
    {
        // num counts the items visited, and a match resets it to 0. Only a full pass without a
        // match ends as invalid, and so does an empty list (0 >= 0). Example: 3 items with no
        // match leave num = 3.
        int num = 0;
        foreach (Item item in codesData.items)
        {
            num++;

            if (item.code == _code)
            {
                // Used codes are saved as a PlayerPrefs key named after the code itself.
                if (PlayerPrefs.HasKey(item.code))
                {
                    invalidCode();
                }
                else if (item.date.Equals("No_Date"))
                {
                    giveReward(item);
                    num = 0;
                }
                else
                {
                    checkDate(item);
                    num = 0;
                }
                break;
            }
        }

        if (num >= codesData.items.Count)
        {
            invalidCode();
        }
    }

    public void invalidCode()
    {
        codeTextLabel.text = string.Empty;
        inputField.text = string.Empty;
        submitLabel.text = languageManager.GetTextValue("CodeRedeemer.Result.InvalidCode");
    }

    /// <summary>
    /// Expiry is inclusive: year, then month, then day are compared. A code expiring on day 15
    /// still works on day 15 and fails from day 16. Both dates must be dd/MM/yyyy; a non-numeric
    /// part makes int.Parse throw and nothing is granted.
    /// </summary>
    public void checkDate(Item _item)
    {
        string[] datePart = _item.date.Split('/');
        string[] cDatePart = getCurrentDate().Split('/');

        if (int.Parse(cDatePart[2]) > int.Parse(datePart[2]))
        {
            invalidCode();
            return;
        }
        if (int.Parse(cDatePart[2]) < int.Parse(datePart[2])) { giveReward(_item); return; }
        if (int.Parse(cDatePart[1]) > int.Parse(datePart[1]))
        {
            invalidCode();
            return;
        }
        if (int.Parse(cDatePart[1]) == int.Parse(datePart[1]))
        {
            if (int.Parse(cDatePart[0]) > int.Parse(datePart[0]))
            {
                invalidCode();
                return;
            }
            else
            {
                giveReward(_item);
            }
        }
        else
        {
            giveReward(_item);
        }
    }

    public string getCurrentDate()
    {
        // Invariant culture keeps '/' as the separator that checkDate splits on. The time is the
        // device's local time.
        string date = System.DateTime.Now.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
        return date;
    }

    public void giveReward(Item _item)
    {
        // Marked used before the type branch runs, so every matched code is spent whatever its
        // type.
        PlayerPrefs.SetInt(_item.code, 1);
        if (_item.type == "SP")
        {
            int value = getTiertAmount(_item.tier);
            codeTextLabel.text = string.Empty;
            inputField.text = string.Empty;
            submitLabel.text = checkExclamationPoint() + value + " " + languageManager.GetTextValue("CodeRedeemer.Result.SP.Succes");

            int sp = DataManager.Instance.getData(DataManager.SOUL_POINTS);
            // Market.setSoulPointLabel also reloads Market's cached spAmount. Without it, a later
            // purchase would save from the old balance.
            DataManager.Instance.setData(DataManager.SOUL_POINTS, sp + value);
            Market.Instance.setSoulPointLabel();
        }
        else if (_item.type == "Outfit")
        {
            // Outfit codes only report success here; this method writes no outfit data.
            codeTextLabel.text = string.Empty;
            inputField.text = string.Empty;
            submitLabel.text = checkExclamationPoint() + _item.name + " " + languageManager.GetTextValue("CodeRedeemer.Result.Outfit.Succes");
        }

    }

    public string checkExclamationPoint() {
        string temp = string.Empty;
        // Spanish opens exclamations with an inverted mark; other languages get none.
        switch (WarcherGame.currentLanguage) {
            case WarcherGame.SPANISH:
                temp = "¡";
                break;
            default:
                temp = string.Empty;
                break;
        }

        return temp;
    }

    public int getTiertAmount(int _tier)
    {
        int amount = 0;

        // Tiers other than 1 to 3 give 0 SP.
        switch (_tier)
        {
            case 1:
                amount = tier1Amount;
                break;
            case 2:
                amount = tier2Amount;
                break;
            case 3:
                amount = tier3Amount;
                break;
        }

        return amount;
    }

    public void applyLocalization()
    {
        titleLabel.text = languageManager.GetTextValue("CodeRedeemer.Title");
        submitLabel.text = languageManager.GetTextValue("CodeRedeemer.SubmitLabel");
        redeemBttnLabel.text = languageManager.GetTextValue("CodeRedeemer.Redeem.Button");
        exitBttn.text = languageManager.GetTextValue("Shop.BttnExit");
    }
}
