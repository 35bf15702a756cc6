/*
 * Runs the shop popup as a scene singleton. Each seller's items sit under one of six holder
 * objects. fillItems reparents every child of the chosen holder into mainPanel, and returnItems
 * moves them back, so activeShop must name the same holder between the two calls. Shop 4 holds
 * in-app soul-point packs bought through Purchaser; the other shops unlock items by spending the
 * cached soul-point balance, which is saved through DataManager. A not-enough-points detour swaps
 * shop 4 in and, on close, reopens the previous shop at the previous selection.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SmartLocalization;

public class Market : MonoBehaviour
{
    public static Market Instance = null;
    private MarketItem currItemSel;
    /// <summary>
    /// Cached soul-point balance, reloaded from DataManager by setSoulPointLabel. haveEnoughSP and
    /// useSP work on this copy.
    /// </summary>
    private int spAmount;
    private string fillSP = string.Empty;

    [Header("Elements")]
    public Button buyBttn;
    public Text buyBttnText;
    public Text exitBttnText;
    public Canvas marketPopup;
    public GameObject guiObj;
    public Button backBtn;
    public GameObject hero;
    public Image cursor;    
    public Button getSpButton;
    public Text getSpButtonTxt;

    [Header("Soul Points")]
    public Text soulPointLabelIn;

    [Header("Items")]
    public Text itemNameLabel;
    public Text itemDescLabel;

    [Header("Shop Items")]
    private GameObject activeShop;
    public GameObject mainPanel;
    public GameObject shopItemsA;
    public GameObject shopItemsB;
    public GameObject shopItemsC;
    public GameObject shopItemsD;
    public GameObject shopItemsE;
    public GameObject shopItemsF;


    [Header("GUI")]
    public ScrollRect scrollR;
    public GameObject arrowUp;
    public GameObject arrowDown;

    public bool spShopOpen;
    public bool isPopupOpen;
    /// <summary>
    /// While any of isNotEnoughtSpShopOpen, isSpShopOpen or isNotEnoughtSpOnReviveOpen is set,
    /// Update places the cursor using currentItemSelSP.
    /// </summary>
    private bool isNotEnoughtSpShopOpen;
    private bool isNotEnoughtSpOnReviveOpen;
    private bool isShopOpen;
    private bool isSpShopOpen;

    /// <summary>
    /// Seller number of the shop last opened by clickShop, callShop or paymentCallToSpShop.
    /// openNotEnoughtSpShop leaves it unchanged so that closing can return to that shop.
    /// </summary>
    private int currentShopOpen;
    /// <summary>
    /// Sibling indexes of the selected entry in mainPanel, written by MarketItem.selectItem.
    /// Keeping them separate preserves the regular selection while an SP shop is shown.
    /// </summary>
    private int currentItemSel;
    private int currentItemSelSP;
    public Transform firstItemPos;

    private LanguageManager languageManager = null;

    void Awake()
    {
        // Instance is replaced by whichever Market wakes last. The popup canvas stays hidden until
        // a shop opens.
        Instance = this;
        marketPopup.enabled = false;
    }

    // Use this for initialization
    void Start()
    {
        setSoulPointLabel();
        languageManager = LanguageManager.Instance;
        activateArrows(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Items sit in mainPanel only while a shop is open, so an empty panel means there is
        // nothing to track.
        if (mainPanel.transform.childCount<=0) return;

        if ( isNotEnoughtSpShopOpen || isSpShopOpen || isNotEnoughtSpOnReviveOpen )
        {
            // The cursor snaps to the selected entry every frame, so it follows the list as the
            // scroll view moves.
            cursor.transform.position = mainPanel.transform.GetChild(currentItemSelSP).GetComponent<MarketItem>().transform.position;
        }
        else if(currentItemSel<mainPanel.transform.childCount)
        {
            cursor.transform.position = mainPanel.transform.GetChild(currentItemSel).GetComponent<MarketItem>().transform.position;
        }
    }

    public void setCurrentItemSelNum(int _num)
    {
        currentItemSel = _num;
    }

    public void setCurrentItemSelNumSP(int _num)
    {
        currentItemSelSP = _num;
    }

    public void setCurrItemSel(MarketItem _currentItem)
    {
        currItemSel = _currentItem;
    }

    public void selectFirstItem()
    {
        // Needs at least one child in mainPanel, so fillItems must have run first.
        mainPanel.transform.GetChild(0).GetComponent<MarketItem>().selectItem();
    }

    public void selectShopItem(int itemNum)
    {
        if (itemNum >= mainPanel.transform.childCount) return;
        mainPanel.transform.GetChild(itemNum).GetComponent<MarketItem>().selectItem();
    }

    public void setSoulPointLabel()
    {
        spAmount = DataManager.Instance.getData(DataManager.SOUL_POINTS);
        // fillZerosLabel gets the balance and a width of 5; its result is used as a prefix written
        // before the number.
        fillSP = Utils.fillZerosLabel(spAmount, 5);
        soulPointLabelIn.text = fillSP + spAmount.ToString();
    }

    public void setActiveShop(int _num)
    {
        // Numbers 1 to 6 map to holders A to F; any other value leaves activeShop and the hero
        // unchanged. Only 4 sets spShopOpen, which MarketItem reads to refresh in-app prices;
        // closeMarketPopup clears it.
        switch (_num)
        {
            case 1:
                activeShop = shopItemsA;
                if(MarketSceneManager.Instance)
                    hero.transform.position = MarketSceneManager.Instance.heroPosA.transform.position;
                break;
            case 2:
                activeShop = shopItemsB;
                if(MarketSceneManager.Instance)
                    hero.transform.position = MarketSceneManager.Instance.heroPosB.transform.position;
                break;
            case 3:
                activeShop = shopItemsC;
                if(MarketSceneManager.Instance)
                    hero.transform.position = MarketSceneManager.Instance.heroPosC.transform.position;
                break;
            case 4:
                activeShop = shopItemsD;
                if(MarketSceneManager.Instance)
                    hero.transform.position = MarketSceneManager.Instance.heroPosD.transform.position;
                spShopOpen = true;
                break;
            case 5:
                activeShop = shopItemsE;
                if(MarketSceneManager.Instance)
                    hero.transform.position = MarketSceneManager.Instance.heroPosE.transform.position;
                break;
            case 6:
                activeShop = shopItemsF;
                if(MarketSceneManager.Instance)
                    hero.transform.position = MarketSceneManager.Instance.heroPosF.transform.position;
                break;
        }
    }

    public void fillItems()
    {
        // The count is taken before the loop because each move shrinks the holder, and index 0 is
        // always the next remaining child. With 5 children, five moves empty the holder and the
        // selection step runs on c == 4. An empty holder selects nothing.
        int max = activeShop.transform.childCount;
        for (int c = 0; c < max; c = c + 1)
        {
            activeShop.transform.GetChild(0).SetParent(mainPanel.transform, true);
            if (c == (max - 1))
            {
                // SP variants always start at the first entry. isNotEnoughtSpOnReviveOpen is not
                // checked here, so that flow takes the branch below.
                if ( isNotEnoughtSpShopOpen || isSpShopOpen)
                {
                    selectShopItem(0);
                    cursor.GetComponent<Image>().enabled = true;
                    cursor.transform.position = firstItemPos.position;
                }
                else
                {
                    // Regular shops restore the stored index. If the index is past the end,
                    // selectShopItem ignores it and the method returns before the cursor moves or
                    // firstItemPos changes.
                    selectShopItem(currentItemSel);
                    cursor.GetComponent<Image>().enabled = true;
                    if( currentItemSel >= mainPanel.transform.childCount){
                        return;
                    }
                    cursor.transform.position = mainPanel.transform.GetChild(currentItemSel).GetComponent<MarketItem>().transform.position;
                    // Records the first entry's position so the SP branch can later place the
                    // cursor there directly.
                    firstItemPos.position = mainPanel.transform.GetChild(0).GetComponent<MarketItem>().transform.position;
                }
            }
        }
    }

    public void returnItems()
    {
        // Uses the same index-0 pattern as fillItems, in reverse. Items go back to whatever
        // activeShop is now, so this must run before setActiveShop changes it.
        int max = mainPanel.transform.childCount;
        for (int c = 0; c < max; c = c + 1)
        {
            mainPanel.transform.GetChild(0).SetParent(activeShop.transform, true);
        }
    }

    public IEnumerator showMarketPopup()
    {

        // The popup appears 0.8 seconds after clickShop, and only then is the back key re-enabled.
        yield return new WaitForSeconds(0.8f);
        isPopupOpen = true;
        setScrollRect();
        backBtn.gameObject.SetActive(false);
        marketPopup.enabled = true;
        selectFirstItem();
        setButtonsText();
        if( MarketBackSys.Instance ) MarketBackSys.Instance.canPressBackKey = true;
    }

    public void setScrollRect()
    {
        // 1 is the top of the scroll range. More than 8 entries turns on scrolling and the arrows;
        // 8 or fewer turns both off.
        scrollR.verticalNormalizedPosition = 1;
        Utils.DebugLog("Active Shop hijos " + activeShop.transform.childCount);
        if (mainPanel.transform.childCount > 8)
        {
            scrollR.enabled = true;
            activateArrows(true);
        }
        else
        {
            scrollR.enabled = false;
            activateArrows(false);
        }
    }

    public void activateArrows(bool _active)
    {
        arrowUp.SetActive(_active);
        arrowDown.SetActive(_active);
    }

    public void closeMarketPopup()
    {
        isShopOpen = false;
        isSpShopOpen = false;
        // Pops this popup's menu from the back-key system of whichever of the three scenes is
        // active.
        if (SceneManager.GetActiveScene().name.Equals(GameScenes.CHAR_SEL_S))
        {
            CharSelBackSys.Instance.popMenu();
        }
        else if (SceneManager.GetActiveScene().name.Equals(GameScenes.INGAME_S))
        {
            IngameBackSys.Instance.popMenu();
        }
        else if (SceneManager.GetActiveScene().name.Equals(GameScenes.MARKET_S))
        {
            MarketBackSys.Instance.popMenu();
        }

        // Closing the not-enough-points detour keeps the popup visible. The SP packs go back to
        // holder D, and callShop reopens the previous shop at currentItemSel.
        if (isNotEnoughtSpShopOpen)
        {
            returnItems();
            isNotEnoughtSpShopOpen = false;
            StartCoroutine(callShop(currentShopOpen, currentItemSel));
        }else{
            // check if MercenaryManager's there
            if(MercenaryManager.Instance && MercenaryManager.Instance.isPopupActive) {
                // Full close: first refreshes any open mercenary popup and the hero image so they
                // reflect new unlocks, then returns the items and resets every popup flag.
                MercenaryManager.Instance.setUpPopup();
            }
            
            if(BigHeroImage.Instance) BigHeroImage.Instance.refreshAfterUnlock();
            if(backBtn) backBtn.gameObject.SetActive(true);
            marketPopup.enabled = false;
            returnItems();
            spShopOpen = false;
            isPopupOpen = false;
            activateArrows(false);
            isNotEnoughtSpOnReviveOpen = false;
        }
    }

    public void blockBuy(bool _active)
    {
        // Passing true disables the button; the argument means the item is already owned.
        buyBttn.interactable = !_active;
    }

    public void iapAutorized()
    {
        // Credits the amount of whatever item is selected now, so the selection must not change
        // between starting a purchase and this call.
        increaseSP(currItemSel.amount);
        SoundEffects.Instance.PlayItemBuy();
    }

    public void buy()
    {
        Utils.DebugLog("Item Name " + currItemSel.itemName + " Item Cost " + currItemSel.cost);
        int itemCost = currItemSel.cost;
        string itemName = currItemSel.itemName;

        if (currItemSel.isSP)
        {
            // In-app packs are bought by their Android product id. Points are credited only later,
            // through iapAutorized.
            Purchaser.Instance.BuyConsumable(currItemSel.iapId_Android);
        }
        else
        {
            // Checks the cached balance. With 300 points, an item costing 300 passes and leaves 0,
            // while one costing 400 shows the not-enough message and plays the error sound.
            if (haveEnoughSP(itemCost))
            {
                // Third-tier items also need the matching hero's second tier. This check runs
                // before any points are spent.
                if (currItemSel.isSS3 && !haveSS2())
                {
                    showSS2Required();
                    return;
                }

                // The order matters: points are saved, then the name is stored as unlocked and
                // Unlockables is reloaded, so checkStatus then sees the item as owned and dims it.
                useSP(itemCost);
                unlockItem(itemName);
                currItemSel.checkStatus();
                blockBuy(true);
                SoundEffects.Instance.PlayItemBuy();
                setRefreshValues(itemName);
            }
            else
            {
                showNotEnoughSP();
                SoundEffects.Instance.PlayItemError();
            }
        }
    }

    public void setRefreshValues(string _itemName)
    {
        Utils.DebugLog("Item Name " + _itemName);
        if(BigHeroImage.Instance){
            // Only the names "Wizard" and "Knight" mark a hero image for refresh; other purchases
            // leave it unchanged.
            if(_itemName == "Wizard") BigHeroImage.Instance.heroToRefresh = WarcherGame.WIZARD;
            else if(_itemName == "Knight") BigHeroImage.Instance.heroToRefresh = WarcherGame.KNIGHT;
        }
    }

    public bool haveSS2()
    {

        // The first hero flag that is set decides which second-tier key is checked. An item with
        // none of the three flags returns false.
        if (currItemSel.isSSArcher)
        {
            if (Unlockables.Instance.checkLockStatus("ArcherSS2"))
            {
                return true;
            }
        }
        else if (currItemSel.isSSWizard)
        {
            if (Unlockables.Instance.checkLockStatus("WizardSS2"))
            {
                return true;
            }
        }
        else if (currItemSel.isSSKina)
        {
            if (Unlockables.Instance.checkLockStatus("KnightSS2"))
            {
                return true;
            }
        }

        return false;
    }

    void showNotEnoughSP()
    {
        // The red text and the get-points button stay until setDescription resets them on the next
        // selection.
        getSpButton.gameObject.SetActive(true);
        getSpButtonTxt.text = languageManager.GetTextValue("GetSP.Button");

        itemDescLabel.color = Color.red;
        itemDescLabel.text = languageManager.GetTextValue("Shop.NoMoney");
    }

    void showSS2Required()
    {
        itemDescLabel.color = Color.yellow;
        SoundEffects.Instance.PlayItemError();
        if (currItemSel.isSSArcher)
        {
            itemDescLabel.text = languageManager.GetTextValue("Market.SS2Needed.Archer");
        }
        else if (currItemSel.isSSWizard)
        {
            itemDescLabel.text = languageManager.GetTextValue("Market.SS2Needed.Wizard");
        }
        else if (currItemSel.isSSKina)
        {
            itemDescLabel.text = languageManager.GetTextValue("Market.SS2Needed.Kina");
        }
    }
    public void checkSSLevel()
    {

    }

    void unlockItem(string _itemName)
    {
        // Ownership is stored as the value 1 under the item's own name. fillData then reloads
        // Unlockables so later lock checks see the new state.
        DataManager.Instance.setData(_itemName, 1);
        Unlockables.Instance.fillData();
    }

    public bool haveEnoughSP(int _itemCost)
    {
        // A cost equal to the balance counts as enough, for example 100 against 100.
        if (_itemCost > spAmount)
        {
            return false;
        }
        return true;
    }

    void increaseSP(int _amount)
    {
        spAmount += _amount;
        // The balance is capped at MAX_SOUL_POINT, so a pack worth more than the remaining room
        // fills it only up to the cap. setSoulPointLabel then reloads the saved value.
        if (spAmount > WarcherGame.MAX_SOUL_POINT)
        {
            spAmount = WarcherGame.MAX_SOUL_POINT;
        }
        DataManager.Instance.setData(DataManager.SOUL_POINTS, spAmount);
        setSoulPointLabel();
    }

    void useSP(int _amount)
    {
        // There is no lower bound here; buy calls this only after haveEnoughSP passes.
        spAmount -= _amount;
        saveSP(spAmount);
        setSoulPointLabel();
    }

    void saveSP(int _amount)
    {
        DataManager.Instance.setData(DataManager.SOUL_POINTS, _amount);
    }

    public void loadMainMenu()
    {

        MarketSceneManager.Instance.loadMainMenu();
    }

    public void ShowLoading()
    {
        MarketSceneManager.Instance.ShowLoading();
    }

    //called from buttons
    public void clickShop(Button _shopButton)
    {
        // Ignores clicks while a shop is open; closeMarketPopup clears the flag.
        if (isShopOpen) return;

        isShopOpen = true;

        // The seller number comes from the ShopButton component on or under the clicked button. It
        // chooses the seller image, the item holder and the hero position.
        int sellerNum = _shopButton.GetComponentInChildren<ShopButton>().number;

        MarketSellers.Instance.setSellerImg(sellerNum);
        setActiveShop(sellerNum);
        currentShopOpen = sellerNum;

        if(currentShopOpen == 4){
            isSpShopOpen = true;
        }else{
            isSpShopOpen = false;
        }

        fillItems();

        // Items move into the panel at once, but the popup appears only after showMarketPopup's
        // delay. The back key stays blocked until then.
        StartCoroutine("showMarketPopup");

        if(MarketBackSys.Instance) MarketBackSys.Instance.canPressBackKey = false;
    }

    public void hideCursor()
    {
        cursor.GetComponent<Image>().enabled = false;
    }

    public void setCursorPos(Transform _pos)
    {
        cursor.GetComponent<Image>().enabled = true;
        cursor.transform.position = _pos.position;
    }

    public void setDescription(string _itemName)
    {
        getSpButton.gameObject.SetActive(false);
        // Localization keys take the form "Market.<itemName>.Name" and ".Desc". Resetting the
        // color and hiding the get-points button clears any message left by buy.
        itemNameLabel.text = languageManager.GetTextValue("Market." + _itemName + ".Name");
        itemDescLabel.color = Color.white;
        itemDescLabel.text = languageManager.GetTextValue("Market." + _itemName + ".Desc"); 
    }

    public IEnumerator callShop(int _shopNum, int _itemSelected)
    {
        // All the work runs before the first yield, so the shop reopens in the same frame; the
        // trailing wait only ends the coroutine.
        MarketSellers.Instance.setSellerImg(_shopNum);
        setActiveShop(_shopNum);
        currentShopOpen = _shopNum;
        fillItems();
        isPopupOpen = true;
        setScrollRect();
        marketPopup.enabled = true;
        selectShopItem(_itemSelected);
        setButtonsText();
        yield return new WaitForSeconds(0.5f);
    }

    public void clickopenNotEnoughtSpShop()
    {
        StartCoroutine(openNotEnoughtSpShop());
    }

    public IEnumerator openNotEnoughtSpShop()
    {
        // Set first so fillItems takes the SP branch and Update reads currentItemSelSP. The
        // current items return to their holder before the holder changes, and currentShopOpen
        // still names the previous shop for closeMarketPopup.
        isNotEnoughtSpShopOpen = true;
        returnItems();
        MarketSellers.Instance.setSellerImg(4);
        setActiveShop(4);
        fillItems();
        setButtonsText();
        // Overrides the label because setButtonsText reads currentShopOpen, which still names the
        // previous shop.
        buyBttnText.text = languageManager.GetTextValue("Shop.BttnBuy");
        // Pushes the in-app menu onto the active scene's back-key system; closeMarketPopup pops
        // it.
        if (SceneManager.GetActiveScene().name.Equals(GameScenes.CHAR_SEL_S))
        {
            CharSelBackSys.Instance.addMenu(CharSelBackSys.IAP_MENU);
        }
        else if (SceneManager.GetActiveScene().name.Equals(GameScenes.INGAME_S))
        {
            IngameBackSys.Instance.addMenu(IngameBackSys.IAP_MENU);
        }
        else if (SceneManager.GetActiveScene().name.Equals(GameScenes.MARKET_S))
        {
            MarketBackSys.Instance.addMenu(MarketBackSys.IAP_MENU);
        }

        yield return new WaitForSeconds(0.5f);
    }

    public void paymentCallToSpShop(){
        int spShopNum = 4;
        
        // Opens shop 4 directly with the revive flag set, so Update tracks currentItemSelSP. It
        // does not set isShopOpen and pushes no back-key menu.
        isNotEnoughtSpOnReviveOpen = true;
        MarketSellers.Instance.setSellerImg(spShopNum);
        setActiveShop(spShopNum);
        currentShopOpen = spShopNum;

        fillItems();
        isPopupOpen = true;
        setScrollRect();
        marketPopup.enabled = true;
        selectFirstItem();
        setButtonsText();
    }

    public void setButtonsText()
    {
        // Shop 4 labels the button as buying; every other shop labels it as unlocking.
        if (currentShopOpen == 4)
        {
            buyBttnText.text = languageManager.GetTextValue("Shop.BttnBuy");
        }
        else
        {
            buyBttnText.text = languageManager.GetTextValue("Unlock.Button");
        }
        exitBttnText.text = languageManager.GetTextValue("Shop.BttnExit");
    }
}
