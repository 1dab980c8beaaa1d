/*
 * Runs the in-game store page. It builds the tab layout from CStoreUIValues tab data and fills the
 * card pack, gold and silver buttons with prices from the in-app product list or the economy
 * tables. It also carries every purchase from the first click to the final result. A purchase
 * click stores PurchaseType and the selected index, ShowBuyConfirmationPopUp fills the
 * confirmation popup, and StoreBuyButtonClicked either spends in-game currency at once or starts
 * an in-app purchase that OnItemPurchased later credits. State shared between these steps lives in
 * fields: the selected tab, the selected gold, silver and pack indexes, the pack price table and
 * the tab to return to after an error. OnStart must run InitialiseTabs before the Instantiate
 * methods, because they search the tab data built there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public class CStorePage_new : CUIPage
{
    /// <summary>
    /// Assigned in OnStart and nowhere else in this class, so it stays null until the page has
    /// started once.
    /// </summary>
    public static CStorePage_new Instance;

    /// <summary>
    /// Says what the pending confirmation is for. StoreBuyButtonClicked switches on it to carry out
    /// the purchase, and ShowBuyConfirmationPopUp and ShowPurchaseSuccessPopUp pick their layout
    /// and text from it. Any value a click handler sets needs a matching case there.
    /// </summary>
    public enum EPurchaseType
    {
        Card,
        CardPacks,
        GoldBox,
        GoldBag,
        GoldPot,
        GoldKit,
        GoldStadium,
        GoldPlanet,
        InventorySlots,
        RemoveAds,
        SilverKit,
        SilverPot,
        SilverBox,
        SilverUniverse,
    }

    /// <summary>
    /// these are to know, which button comes from which tier
    /// </summary>
    public enum EPurchaseableType
    {
        GOLD,
        SILVER,
        INAPP,
    }

    /// <summary>
    /// Names the content panel SwitchCurrentTab shows. OnTabClicked maps CTabValues.TabType onto
    /// these values, and SetupInitialPageSetup maps them back to fixed tab button positions.
    /// </summary>
    public enum EStoreTabId
    {
        CardPack,
        Cards,
        Inventory,
        Gold,
        HotDeals,
        Silver,
        RemoveAds
    }
    #region VERIABLE

    #region TAB VERIABLES

    [HideInInspector]
    public GameObject m_SilverContent;
    
    /// <summary>
    /// Hot deals content root, shown only through SwitchHotDeal when the HotDeals tab is selected.
    /// </summary>
    [HideInInspector]
    public GameObject m_HotdealContent;

    /// <summary>
    /// Content roots for each tab. Every case of SwitchCurrentTab turns exactly one of them on and
    /// the rest off.
    /// </summary>
    public GameObject cardPackContent;

    public GameObject cardContent;
    
    public GameObject inventoryContent;

    /// <summary>
    /// Shows the price of the next inventory slot purchase. It is refreshed when the Inventory tab
    /// opens and after a slot purchase is confirmed.
    /// </summary>
    public UILabel m_InventorySlot_Price_Label;

    public GameObject goldContent;

    public GameObject silverContent;

    public GameObject RemoveAdsContent;

    /// <summary>
    /// Parallel lists indexed by tab position. m_Tabs holds tab roots, which are hidden past the
    /// filtered tab count; m_TabOnButtons holds highlight objects, only the one at m_TabNo being
    /// active; m_TabLabels holds the labels SwitchCurrentTab recolours.
    /// </summary>
    public List<GameObject> m_Tabs = new List<GameObject>();
    public List<GameObject> m_TabOnButtons = new List<GameObject>();
    public List<UILabel> m_TabLabels = new List<UILabel>();
    public UIGrid m_TabGrid;

    /// <summary>
    /// Tab data for the tabs whose buttons are generated, found by type in the Instantiate methods.
    /// Button i receives m_Contents[i], so each contents list must be at least as long as its
    /// button list.
    /// </summary>
    public CTabValues m_CardPackTabValues;
    public CTabValues m_GoldTabValues;
    public CTabValues m_SilverTabValues;

    /// <summary>
    /// Tab data sorted by m_TabOrderNo, with the first HotDeals tab moved to the front and Disabled
    /// tabs removed. OnTabClicked reads it by tab position.
    /// </summary>
    public List<CTabValues> m_TabValueList = new List<CTabValues>();

    // condition if the features tab is active
    private bool isFeatureTabAvailble = false;

    /// <summary>
    /// Zero-based position of the highlighted tab. InitialiseTabs, OnTabClicked and
    /// SetupInitialPageSetup set it, and SwitchCurrentTab reads it.
    /// </summary>
    private int m_TabNo;

    /// <summary>
    /// Default labels in the order SetupInitialPageSetup's fixed positions use: 0 hot deals, 1 card
    /// packs, 2 cards, 3 inventory, 4 gold, 5 silver.
    /// </summary>
    [SerializeField]
    private string[] m_TabNames = new string[] { "HOT DEALS", "CARD PACKS", "CARDS", "INVENTORY", "GOLD", "SILVER" };
    #endregion

    #region GOLD STORE
    /// <summary>
    /// Count of gold items in the gold tab data. It is the upper bound of every gold button loop.
    /// </summary>
    private int m_NoOfGolds;
    public GameObject m_GoldButton;

    public UIGrid m_GoldGrid;

    /// <summary>
    /// Gold buttons in creation order. Index i pairs with qty[i], m_ListOfProductStringsGold[i] and
    /// the id GoldBuyButtonClicked receives.
    /// </summary>
    private List<GameObject> m_ListGoldButtonObject;

    public List<GameObject> m_ButtonList;

    /// <summary>
    /// this stores the id of the selected the gold button
    /// </summary>
    public int selectedGoldButtonId = 0;
    // These list are used to assign the products string value from the list based on their button id
    public List<string> m_ListOfProductStringsGold;


    #endregion

    #region SILVER STORE
    /// <summary>
    /// Count of silver items in the silver tab data, used as the bound of the silver button loops.
    /// </summary>
    private int m_NoOfSilver;

    public GameObject m_SilverButton;
 
    public UIGrid m_SilverGrid;
 
    /// <summary>
    /// Silver buttons in creation order. Index i pairs with qtysilver[i],
    /// m_ListOfProductStringsSilver[i] and selectedSilverButtonId.
    /// </summary>
    private List<GameObject> m_ListSilverButtonObject;

    /// <summary>
    /// this stores the id of the selected the silver button
    /// </summary>
    public int selectedSilverButtonId = 0;
    // These list are used to assign the products string value from the list based on their button id
    public List<string> m_ListOfProductStringsSilver;


    #endregion

    #region CARD STORE VERIABLES

    //number of card packs active for sell
    int m_NoOfCardPacks;

    /// <summary>
    /// Parent grid of the card pack buttons. m_ListCardpacks is collected from its children, so
    /// child order decides each button's pack index.
    /// </summary>
    public UIGrid m_CardPackGrid;
    public UIGrid cardGrid;
    public UIGrid countryGrid;
    public UIGrid tierGrid;
    public GameObject tierScrollBar;
    public GameObject tierScrollBG;
    public GameObject countryScrollBar;
    public GameObject countryScrollBG;
    /// <summary>
    /// Scroll list that ClearAndLoadSubTeamDetails refills whenever a tier or country filter
    /// changes.
    /// </summary>
    public InfiniteListPopulator cardScrollView;

    /// <summary>
    /// Prefab cloned once per country entry by LoadCountryListButtons.
    /// </summary>
    public GameObject m_CountryGridElement;

    #region BUY PRICES
    /// <summary>
    /// Gold amounts per gold button index, read from the economy tables on every access.
    /// OnItemPurchased credits InAppGold at selectedGoldButtonId, so the button order must follow
    /// this array.
    /// </summary>
    public int[] qty
    {
        get
        {
            return CMasterTables.Instance.EconomyValuesInstance.InAppGold;
        }
    }

    /// <summary>
    /// Silver amounts per silver button index, read on every access. UpdateSilverButtonDetails also
    /// shows these numbers as the price text before store prices are applied.
    /// </summary>
    public int[] qtysilver
    {
        get
        {
            return CMasterTables.Instance.EconomyValuesInstance.InAppSilver;
        }
    }
    /// <summary>
    /// Sprite name of the chosen gold or silver bundle. It is set when the confirmation popup opens
    /// and passed to the in-app wait popup when the purchase starts.
    /// </summary>
    string m_GoldSpriteName;

    public GameObject m_CardPackObject;

    /// <summary>
    /// Prefabs cloned by InstantiateGoldButtons and InstantiateSilverButtons into their grids.
    /// </summary>
    public GameObject m_GoldButtonObject;
    public GameObject m_SilverButtonObject;
   

    /// <summary>
    /// UI text element for filtering of cards
    /// </summary>
    public UILabel selectedCountryLbl;
    /// <summary>
    /// Show the active tier and country filters. OnStart and the Cards tab reset both to the all
    /// choices.
    /// </summary>
    public UILabel selectedTierLbl;



    #endregion CARD STORE
    #endregion CARD STORE VERIABLES

    #region VERIFY PURCHASE VERIABLES
    /// <summary>
    /// Popup roots that the Show methods open and close and that the accessors at the end of the
    /// class report on.
    /// </summary>
    public GameObject m_BuyConfirmation_PopUp;

    public GameObject m_Error_PopUp;

    public GameObject m_PurchaseSuccessed_PopUp;

    public GameObject m_PlayerDetailPopup;
    #endregion

    #region No thanks button materials
    /// <summary>
    /// No-thanks button of the confirmation popup. During the ResultPageDetails tutorial status its
    /// collider is disabled and it is greyed out. OnStart and ShowBuyConfirmationPopUp restore its
    /// colours, and OnStart re-enables the collider.
    /// </summary>
    public GameObject m_PurchaseCardPackConfirmationNoThanksButton;
    public GameObject m_PurchaseCardPackConfirmationNoThanksButton_BG;
    public GameObject m_PurchaseCardPackConfirmationNoThanksButton_Label;
    #endregion
    #region PURCHASE
    /// <summary>
    /// True while a bought pack is shown for opening. It is cleared when a currency pack is bought
    /// or when every card has been opened and the store leaves for team management.
    /// </summary>
    private bool m_CardpackOpenState;
    public UIWidget m_CardPackContainer;
    List<CPlayerData> m_InappCardPackList = new List<CPlayerData>();
    /// <summary>
    /// Card pack container. It is fetched in OnStart and again before each currency pack purchase,
    /// and it is unset until OnStart reaches that line, which is why SwitchCurrentTab checks it for
    /// null.
    /// </summary>
    private CCardPackContainerScript containerScript;

    private CCardData m_CardDataToBuyRef;
    private CPlayerData m_PlayerDataToBuyRef;
    #endregion PURCHASE

    #region CARDS PRICE
    public EPurchaseType PurchaseType
    {
        get { return m_PurchaseType; }
        set { m_PurchaseType = value; }
    }

    /// <summary>
    /// Card pack table with one row per pack index. Column 0 chooses the payment path: 0 or 1 pays
    /// from Dust, any other value goes through the in-app store. Column 1 is the Dust cost. Rows 0
    /// to 3 take their cost from CardPackCost, and row 4 is fixed.
    /// </summary>
    private int[,] price;
    #endregion

    /// <summary>
    /// Reads OPEN ALL while a bought pack is waiting to be opened and CONTINUE once every card in
    /// it is open.
    /// </summary>
    public UILabel m_OpenCardPackButtonLabel;
    public GameObject m_BackButtonContainer;
    

    /// <summary>
    /// Country filter entries. Entry 0 is the all-countries choice and entry i stands for team i -
    /// 1 in CGameSettings.TeamName.
    /// </summary>
    public List<CCountryName> m_CountryNamesList;
    public List<CTierName> m_TierNamesList;

    public CTopBarScript m_TopBarScriptScript;
    public UILabel m_BackButtonLabel;

    /// <summary>
    /// In-app wait and result popup. Each in-app purchase path calls its WaitForInAppResponse
    /// before asking the in-app manager to buy.
    /// </summary>
    public CInAppPopUpScript m_InAppPopup;

    /// <summary>
    /// Background mask. It is shown on start when CGameSettings.shouldBgmask is set, and it is
    /// cleared together with that flag by the back button.
    /// </summary>
    public GameObject BgMask;
    /// <summary>
    /// Remove-ads offer. The button hides once the remove_ads preference is 1, its price comes from
    /// product 30100_1, and SaleForModes drives its sale badge.
    /// </summary>
    public GameObject RemoveAdsButton;
    public UILabel RemoveAdsLabel;
    public GameObject RemoveAdsBadgh;
    public UILabel RemoveAdssaleLabel;

    /// <summary>
    /// Currently shown tab. Callers may preset it before the page starts, and InitialiseTabs keeps
    /// a preset CardPack while the tutorial is unfinished.
    /// </summary>
    public CStorePage_new.EStoreTabId m_SelectedTabId;
    /// <summary>
    /// Tab that was open when an insufficient-funds error appeared. While isFromError is set, a
    /// later successful purchase switches back to it.
    /// </summary>
    public CStorePage_new.EStoreTabId m_ErrorTimeTabId;
    /// <summary>
    /// Previous tab, sent together with the new tab in the navigation event that OnTabClicked
    /// posts.
    /// </summary>
    private CStorePage_new.EStoreTabId m_LastTabId = CStorePage_new.EStoreTabId.CardPack;

    /// <summary>
    /// This flag is to detect the store call has been back from dot slash error windows or not
    /// </summary>
    private bool isFromError = false;

    private List<string> m_TabNameList = new List<string>(); 

    /// <summary>
    /// This flag is used to detect the product list is not null from the callback in inappmanager is true
    /// </summary>
    private bool m_ProductListGotFromStore = false;

    /// <summary>
    /// Tab layout data. OnStart takes it from the game state machine when online and reads it from
    /// file otherwise.
    /// </summary>
    private CStoreUIValues m_StoreUIValue = new CStoreUIValues(); 
   
    /// <summary>
    /// Temeperory list used assigned the list from product list to avoid null product exceptions
    /// </summary>
    List<IAPProduct> temperoryList;

    /// <summary>
    /// This is the main list recieved from the inapp and used in store to update all the info based on product type and  product id
    /// </summary>
    List<IAPProduct> m_productList_IAP;

    EPurchaseType m_PurchaseType = EPurchaseType.Card;

    /// <summary>
    /// Filter values for GetPlayerDataList. -1 means no filter; other values are a tier index from
    /// 0 to 4 or a country id.
    /// </summary>
    private int m_tierComboValue = 0;
    private int m_countryComboValue = 0;

    /// <summary>
    /// This is used to calculate the time spent on store for dmo analytics
    /// </summary>
    private float m_StartTime;

    /// <summary>
    /// reference to the offer tag handler script
    /// </summary>
    public COfferTagHandler m_OfferTagHandlerScript;

    /// <summary>
    /// Offer-wall button. Every path in this class that touches it sets it inactive.
    /// </summary>
    public GameObject m_PokktButton;

    private string[,] Title;


    #endregion VERIABLE

    /// <summary>
    /// Card pack buttons. Index i pairs with price row i, CardPackUnlockLevel[i] and
    /// m_CardPackTabValues.m_Contents[i].
    /// </summary>
    public List<UnityEngine.GameObject> m_ListCardpacks;

    /// <summary>
    /// Index of the pack waiting for confirmation. StoreBuyButtonClicked, ShowPurchaseSuccessPopUp
    /// and ShowCardPackFromInAppPurchase read it later, so it must still describe the same pack
    /// when they run.
    /// </summary>
    public Int32 m_currentCardPackSelectedId;

    /// <summary>
    /// Dust cost of the pending pack, taken from the price table or from the sale price.
    /// StoreBuyButtonClicked deducts exactly this amount.
    /// </summary>
    public Int32 m_currentCardPackSelectedPrice;


    /// <summary>
    /// Fills the pack price table and creates the country filter entries. UpdateCountryData in
    /// OnStart only labels and wires the entries made here, so this must have run first.
    /// </summary>
    public override void Instantiations()
    {
        base.Instantiations();
        // Row 4 has kind 2, so CardPackButtonClicked sends that pack through the in-app branch.
        // Its fixed 600 is only the value m_currentCardPackSelectedPrice takes before that branch.
        price = new int[5, 2]{
            { 0, CMasterTables.Instance.EconomyValuesInstance.CardPackCost[0] },
            { 0, CMasterTables.Instance.EconomyValuesInstance.CardPackCost[1] },
            { 0, CMasterTables.Instance.EconomyValuesInstance.CardPackCost[2] },
            { 0, CMasterTables.Instance.EconomyValuesInstance.CardPackCost[3] },
            { 2, 600 }
        };
        LoadCountryListButtons();
    }

    protected override void OnStop()
    {
        base.OnStop();
    }

    #region ON START

    /// <summary>
    /// Rebuilds the store state each time the page starts: it loads tab data, resets product ids,
    /// creates or refreshes buttons, and resets filters and popups. m_productList_IAP must be set
    /// before the Instantiate and Update calls, because they branch on it being null.
    /// </summary>
    protected override void OnStart()
    {
        base.OnStart();
        // Clears the error-return flag, so a tab recorded on an earlier visit cannot pull this
        // visit away from its opening tab.
        isFromError = false;
        if (CGameSettings.shouldBgmask)
        {
            BgMask.SetActive(true);
        }
        Debug.Log("CGameSettings.ComingFromResultPage" + CGameSettings.ComingFromResultPage);



        // Online, the page reuses the game state machine's tab data and reads the file copy only
        // when that is missing. Offline, it always reads the file copy.
        if (NetworkManager.Instance.IsOnline)
        {
            m_StoreUIValue = GameFSM.m_StoreUIValue;
            if (m_StoreUIValue == null)
            {
                // The state machine receives a fresh CStoreUIValues, and the list its ReadFromFile
                // returns becomes the tab list of a second instance that the page keeps.
                CStoreUIValues temperoryStoreUIValues = new CStoreUIValues();

                CGameFSM.Instance.m_StoreUIValue = new CStoreUIValues();
                temperoryStoreUIValues.m_TabList= CGameFSM.Instance.m_StoreUIValue.ReadFromFile(string.Empty);
                m_StoreUIValue = temperoryStoreUIValues;
            }
        }
        else
        {
            CStoreUIValues temperoryStoreUIValues = new CStoreUIValues();
            CGameFSM.Instance.m_StoreUIValue = new CStoreUIValues();
            temperoryStoreUIValues.m_TabList = CGameFSM.Instance.m_StoreUIValue.ReadFromFile(string.Empty);
            m_StoreUIValue = temperoryStoreUIValues;
        }
        
        // Rebuilt on every start, so pack costs follow the economy table as it stands now.
        price = new int[5, 2]{
            { 0, CMasterTables.Instance.EconomyValuesInstance.CardPackCost[0] },
            { 0, CMasterTables.Instance.EconomyValuesInstance.CardPackCost[1] },
            { 0, CMasterTables.Instance.EconomyValuesInstance.CardPackCost[2] },
            { 0, CMasterTables.Instance.EconomyValuesInstance.CardPackCost[3] },
            { 2, 600 }
        };
		// The sale badge is updated only when online; offline, it keeps whatever state it had.
		if(NetworkManager.Instance.IsOnline)
		{
			if(SalePopup.Instance.IsSalesOn())
			{
				SaleForModes();
			}
			else
			{
				RemoveAdsBadgh.SetActive(false);
			}
		}
        // Index i of these lists is the product id for gold or silver button i. The order must
        // match the id chains in the Update button methods and the purchase cases in
        // StoreBuyButtonClicked. For example, gold button 2 is 10060, bought as GoldPot.
        m_ListOfProductStringsGold = new List<string>();
        m_ListOfProductStringsSilver = new List<string>();

        m_ListOfProductStringsGold.Clear();
        m_ListOfProductStringsGold.Add("10010");
        m_ListOfProductStringsGold.Add("10020");
        m_ListOfProductStringsGold.Add("10060");
        m_ListOfProductStringsGold.Add("10030");
        m_ListOfProductStringsGold.Add("10050");
        
        m_ListOfProductStringsSilver.Clear();
        m_ListOfProductStringsSilver.Add("20020");
        m_ListOfProductStringsSilver.Add("20060");
        m_ListOfProductStringsSilver.Add("20030");
        m_ListOfProductStringsSilver.Add("20050");
        
        // gets the list of product details
        m_productList_IAP = CInAppManager.Instance.ProductList_IAP;

        Instance = this;
        // PC builds hide the gold button and use four card packs. InstantiateCardPack repeats this
        // and skips the count from the tab data.
        if (CDebugSettings.Instance.RunningForPCBuild)
        {
            NGUITools.SetActive(m_GoldButton, false);
            m_NoOfCardPacks = 4;
        }
        
        // Tabs come first because the Instantiate calls below search m_TabValueList. Buttons are
        // created before their details are filled, since the Update methods index the created
        // lists.
        InitialiseTabs();
        
        UpdateCountryData();

        InstantiateCardPack();
        // Runs as a coroutine, so its last grid Reposition happens a frame later, after the new
        // buttons exist.
        StartCoroutine(UpdateCardPackDetails());
        InstantiateGoldButtons();
        InstantiateSilverButtons();
        UpdateGoldButtonDetails();
        UpdateSilverButtonDetails();

        // Stamps the time of entering the store for time-spent reporting.
        DMOTimePosting();
        selectedTierLbl.text = "ALL TIER";
        selectedCountryLbl.text = "ALL COUNTRY";

        // The back button reads BACK when the player arrives from the result page and HOME
        // otherwise. StoreBackButtonClicked leaves the choice of destination to the game state
        // machine.
        if (CGameSettings.ComingFromResultPage)
        {
            m_BackButtonLabel.text = "BACK";
        }
        else
        {
            m_BackButtonLabel.text = "HOME";
        }
        // show filter when player enter the store
        isTierEnable = true;
        // Setting both flags true and then toggling them leaves both false, so both filter
        // dropdowns start closed.
        isCountryEnable = true;
        ToggleTierCombo();
        ToggleCountryCombo();

        // set the initial error window is off
        ShowErrorPopup(false);
        // Hiding the error popup also puts the cross-promotion page back and plays the error
        // sound.
        ShowBuyConfirmationPopUp(false);
        
        // Fetched after InitialiseTabs has already called SwitchCurrentTab once, so that first
        // call finds it unset.
        containerScript = m_CardPackContainer.gameObject.GetComponent<CCardPackContainerScript>();

        if (m_TopBarScriptScript != null)
        {
            m_TopBarScriptScript.UpdateTopBar();
        }

        // -1 for both means the card list starts with no tier or country filter.
        m_tierComboValue = -1;
        m_countryComboValue = -1;
        NGUITools.SetActive(m_BackButtonContainer, true);
        // Re-enables the no-thanks collider that the tutorial step may have disabled on an earlier
        // visit. ShowBuyConfirmationPopUp restores only the colours.
        if (m_PurchaseCardPackConfirmationNoThanksButton.GetComponent<BoxCollider>() != null)
        {
            m_PurchaseCardPackConfirmationNoThanksButton.GetComponent<BoxCollider>().enabled = true;
        }
        if (m_PurchaseCardPackConfirmationNoThanksButton_BG.GetComponent<UISprite>() != null)
        {
            m_PurchaseCardPackConfirmationNoThanksButton_BG.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
        }
        if (m_PurchaseCardPackConfirmationNoThanksButton_Label.GetComponent<UILabel>() != null)
        {
            m_PurchaseCardPackConfirmationNoThanksButton_Label.GetComponent<UILabel>().color = new Color(1, 1, 1, 1);
        }
        if (m_PokktButton != null)
            m_PokktButton.SetActive(false);
        NGUITools.SetActive(m_BuyConfirmation_PopUp, false);
        ActivateOfferTag();

        // GetInt returns 0 for a missing key, so the button shows unless the stored flag is
        // exactly 1.
        if (PlayerPrefs.GetInt("remove_ads") == 1)
            RemoveAdsButton.SetActive(false);
        else
            RemoveAdsButton.SetActive(true);

        // The remove-ads price label is filled only when online and product 30100_1 is present;
        // otherwise it keeps its previous text.
        if(NetworkManager.Instance.IsOnline)
        {
            IAPProduct temCurreny = null;
            if (CInAppManager.Instance.ProductList_IAP != null)
                temCurreny = CInAppManager.Instance.ProductList_IAP.Find(item => item.productId == "30100_1");
            if (temCurreny != null)
                RemoveAdsLabel.text = temCurreny.price;
        }
    }

    #endregion ON START

    #region INITIALIZE
    public override void Initialize()
    {
        base.Initialize();
        // Page id under which the UI manager registers this page.
        m_PageId = EUIPageId.STORE_PAGE;
    }

    /// <summary>
    /// Orders and filters the tab data, hides surplus tab roots, picks the opening tab and shows
    /// it. Example: with order numbers 1, 2 and 3, where 2 is HotDeals, the list becomes HotDeals,
    /// 1, 3.
    /// </summary>
    private void InitialiseTabs()
    {
        // The featured-tab navigation event is posted only when online, with promo images present,
        // the tutorial complete and the promo end time not passed. The flag itself is then forced
        // true below.
        if (NetworkManager.Instance.IsOnline && GameFSM != null && GameFSM.m_PromoValue != null 
            && GameFSM.m_PromoValue.m_imageURLs.Count != 0  
            && GameFSM.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.Complete
            && !CGameTimer.Instance.IsTimePassed(GameFSM.m_PromoValue.m_endTime))
        {
            isFeatureTabAvailble = GameFSM.m_PromoValue.m_featuredItem;
            CDMOEventPost.Instance.PostNavigationAction("store_featured_tab_button", "store_main", "store_featured", "store_featured");
        }
        else
        {
            isFeatureTabAvailble = false;
        }

        // the featured tab is always shown
        isFeatureTabAvailble = true;


        // Sort based on the order number
        m_TabValueList = m_StoreUIValue.m_TabList.OrderBy(x => x.m_TabOrderNo).ToList();
        
        int tabValueCount = m_TabValueList.Count; 
        bool isFeatureTabMessed = false;

        for (int i = 0; i < m_TabValueList.Count; i++)
        {
            // Items inside each tab are sorted by m_ItemOrderNo. This fixes which content entry
            // each generated button receives.
            if(m_TabValueList[i].m_Contents.Count > 0)
            m_TabValueList[i].m_Contents = m_TabValueList[i].m_Contents.OrderBy(x => x.m_ItemOrderNo).ToList();
            
            // Moves the first HotDeals tab found past index 0 to the front, and only once. The
            // count stays the same, so the loop goes on over the shifted items.
            if (m_TabValueList[i].m_Type == CTabValues.TabType.HotDeals && i != 0 && !isFeatureTabMessed)
            {
                CTabValues tempTabValue = m_TabValueList[i];
                
                // remove and insert at the first position
                m_TabValueList.RemoveAt(i);
                m_TabValueList.Insert(0, tempTabValue);

                Debug.Log("Unity store : tab insert  [j :" + i +"] "+ m_TabValueList[i].m_Name); 
                isFeatureTabMessed = true ; 
            }
            
            if (i > tabValueCount)
            {
                Debug.Log("Somthing went really wrong in Store ");
                break;
            }
        }

        // remove the entries of unknown type
        for (int i = 0; i < m_TabValueList.Count; i++)
        {
            // Stepping i back after RemoveAt makes the loop test the item that slid into the freed
            // slot, so consecutive Disabled tabs are all removed.
            if(m_TabValueList[i].m_Type == CTabValues.TabType.Disabled)
            {
                m_TabValueList.RemoveAt(i);
                i--;
            }
        }


        // A CardPack tab preset by a caller is kept while the tutorial is unfinished; every other
        // case opens HotDeals.
        if (isFeatureTabAvailble)
        {
            // check if the tutorial is completed
            if (m_SelectedTabId == CStorePage_new.EStoreTabId.CardPack && GameFSM.FTUEManager.GetStatus() != CFTUEManager.eFTUEStatus.Complete)
            {
                m_SelectedTabId = CStorePage_new.EStoreTabId.CardPack;
            }
            else
            {
                m_SelectedTabId = CStorePage_new.EStoreTabId.HotDeals;
            }
        }
        else
        {
            m_SelectedTabId = CStorePage_new.EStoreTabId.HotDeals;
        }
        
        // disable the tabs that have no values
        for (int i = 0; i < m_Tabs.Count; i++)
        {
            // Tab roots at positions below the filtered tab count keep their state; those at or
            // beyond it are hidden.
            if (i < m_TabValueList.Count)
            {
                continue;
            }
            NGUITools.SetActiveSelf(m_Tabs[i], false);
        }

        // Position 1 for the tutorial CardPack tab, otherwise 0, where HotDeals now sits after the
        // reordering.
        if (m_SelectedTabId == CStorePage_new.EStoreTabId.CardPack && GameFSM.FTUEManager.GetStatus() != CFTUEManager.eFTUEStatus.Complete)
        {
            m_TabNo = 1;
        }
        else
        {
            m_TabNo = 0;
        }

        SwitchCurrentTab();
    }

    #endregion INITIALIZE

    #region TAB SWITCH

    /// <summary>
    /// Maps a clicked tab button to its tab data by position, shows the matching panel and posts a
    /// navigation event.
    /// </summary>
    public void OnTabClicked()
    {
        m_LastTabId = m_SelectedTabId;
        // Reads the character at index 3 of the clicked button's string form as a one-based digit,
        // so a 3 there gives m_TabNo 2. Only one digit is read, so only tabs 1 to 9 can be told
        // apart. m_TabValueList must be longer than the result.
        m_TabNo = int.Parse(UIButton.current.ToString().Substring(3, 1)) - 1;

        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect, 1, 1);
        
        CTabValues.TabType tempTabStatus = m_TabValueList[m_TabNo].m_Type;
        DebugUtils.Log(tempTabStatus + " m_TabNo ==> " + m_TabValueList[m_TabNo].m_Type);
        // The type in the tab data decides the panel, not the position, so reordered data still
        // opens the right content. Unknown types fall back to CardPack.
        switch (tempTabStatus)
        {
            case CTabValues.TabType.HotDeals:
                m_SelectedTabId = CStorePage_new.EStoreTabId.HotDeals;
                break;

            case CTabValues.TabType.Silver:
                m_SelectedTabId = CStorePage_new.EStoreTabId.Silver;
                // added the delay function to display the neat object in the sroll view
                StartCoroutine(ResetSilverGrid());
                DebugUtils.Log("Going....");
                break;

            case CTabValues.TabType.CardPack:
                m_SelectedTabId = CStorePage_new.EStoreTabId.CardPack;
                // Reapplies prices, lock levels and tab items to the pack buttons each time the
                // tab opens.
                StartCoroutine(UpdateCardPackDetails());
                break;

            case CTabValues.TabType.Card:
                m_SelectedTabId = CStorePage_new.EStoreTabId.Cards;
                break;

            case CTabValues.TabType.Inventory:
                m_SelectedTabId = CStorePage_new.EStoreTabId.Inventory;
                break;

            case CTabValues.TabType.Gold:
                m_SelectedTabId = CStorePage_new.EStoreTabId.Gold;
                break;
            case CTabValues.TabType.RemoveAds:
                m_SelectedTabId = CStorePage_new.EStoreTabId.RemoveAds;
                break;

            default:
                m_SelectedTabId = CStorePage_new.EStoreTabId.CardPack;
                break;
        }
        
        SwitchCurrentTab();

        // Posted after the switch, naming the button, the previous tab and the new tab in upper
        // case.
        CDMOEventPost.Instance.PostNavigationAction("Store" + m_SelectedTabId.ToString() + "Button", m_LastTabId.ToString().ToUpper(), m_SelectedTabId.ToString().ToUpper(), "STORE_STATE");
    }

    void DMOTimePosting()
    {
        // The zero assignment is overwritten at once by the current Time.time.
        m_StartTime = 0f;
        m_StartTime = Time.time;
    }

    /// <summary>
    /// Highlights the tab at m_TabNo and shows the one content panel for m_SelectedTabId,
    /// refreshing that panel's data. Callers set both fields first and must keep them consistent,
    /// since each is read independently.
    /// </summary>
    public void SwitchCurrentTab()
    {
        for (int i = 0; i < m_TabOnButtons.Count; i++)
        {
            if (i == m_TabNo)
            {
                NGUITools.SetActive(m_TabOnButtons[i], true);
                

                m_TabLabels[i].color = Color.white;
            }
            else
            {
                NGUITools.SetActive(m_TabOnButtons[i], false);
                m_TabLabels[i].color = Color.white;
       
            }
        }

        switch (m_SelectedTabId)
        {
            case CStorePage_new.EStoreTabId.HotDeals:
                
                SwitchSilver(false);
                SwitchCardPack(false);
                SwitchHotDeal(true);
                SwitchCard(false);
                SwitchInventory(false);
                SwitchGold(false);
                SwitchRemoveAds(false);
                break;

            case CStorePage_new.EStoreTabId.Silver:
                SwitchCardPack(false);
                SwitchHotDeal(false);
                SwitchCard(false);
                SwitchInventory(false);
                SwitchGold(false);
                SwitchRemoveAds(false);
                SwitchSilver(true);
                // Refreshes silver prices and click handlers each time the Silver tab opens.
                UpdateSilverButtonDetails();
                break;

            case CStorePage_new.EStoreTabId.CardPack:
                SwitchSilver(false);
                SwitchHotDeal(false);
                SwitchCardPack(true);
                SwitchCard(false);
                SwitchInventory(false);
                SwitchGold(false);
                SwitchRemoveAds(false);
                if (containerScript != null)
                {
                    // Mode 1 is the one used while the tab lists packs; the purchase flows use
                    // mode 2 to show a bought pack.
                    containerScript.ShowCardPackContainer(1);
                }
                break;
            case CStorePage_new.EStoreTabId.Cards:
                SwitchSilver(false);
                SwitchHotDeal(false);
                SwitchCardPack(false);
                SwitchCard(true);
                SwitchInventory(false);
                SwitchGold(false);
                SwitchRemoveAds(false);

                // initially show all tier
                isTierEnable = true;
                // The tier flag set true and toggled closes the tier list. The country flag set
                // false and toggled opens it, and OnCountrySelected(0) toggles it again, so both
                // end closed with all countries selected.
                isCountryEnable = false;
                ToggleTierCombo();
                ToggleCountryCombo();
                m_tierComboValue = -1;
                selectedTierLbl.text = "ALL TIER";
                OnCountrySelected(0);
                // OnCountrySelected has just loaded a filtered list; this replaces it with all
                // international players, unfiltered by tier or country.
                ClearAndLoadSubTeamDetails(CMasterTables.Instance.GetPlayerDataList(CUserInventory.CardFilter.OnlyInternationalPlayer, -1, -1, -1, -1));

                break;
            case CStorePage_new.EStoreTabId.Inventory:
                SwitchSilver(false);
                SwitchHotDeal(false);
                SwitchCardPack(false);
                SwitchCard(false);
                SwitchInventory(true);
                SwitchGold(false);
                SwitchRemoveAds(false);
                // CalculateInventorySlotPrice also writes the price onto the confirmation button.
                m_InventorySlot_Price_Label.text = "" + CalculateInventorySlotPrice();
                break;
            case CStorePage_new.EStoreTabId.Gold:
                SwitchSilver(false);
                SwitchHotDeal(false);
                SwitchCardPack(false);
                SwitchCard(false);
                SwitchInventory(false);
                SwitchRemoveAds(false);
                SwitchGold(true);
                UpdateGoldButtonDetails();
                break;
            case CStorePage_new.EStoreTabId.RemoveAds:
                SwitchSilver(false);
                SwitchHotDeal(false);
                SwitchCardPack(false);
                SwitchCard(false);
                SwitchInventory(false);
                SwitchGold(false);
                SwitchRemoveAds(true);
                break;
        }
    }

    private void SwitchHotDeal(bool a_Show)
    {
        NGUITools.SetActive(m_HotdealContent, a_Show);
    }

    private void SwitchSilverl(bool a_Show)
    {
        NGUITools.SetActive(m_SilverContent, a_Show);
    }

    /// <summary>
    /// Besides switching the panel, logs each change at level 3.
    /// </summary>
    private void SwitchCardPack(bool a_Show)
    {
        NGUITools.SetActive(cardPackContent, a_Show);
        DebugUtils.Log("CARDPACK========= " + a_Show, 3, DebugCategory.ALL);
    }

    private void SwitchCard(bool a_Show)
    {
        NGUITools.SetActive(cardContent, a_Show);
    }

    private void SwitchInventory(bool a_Show)
    {
        NGUITools.SetActive(inventoryContent, a_Show);
    }

    private void SwitchGold(bool a_Show)
    {
        NGUITools.SetActive(goldContent, a_Show);
    }

    private void SwitchSilver(bool a_Show)
    {
        NGUITools.SetActive(silverContent, a_Show);
    }
    private void SwitchRemoveAds(bool a_Show)
    {
        NGUITools.SetActive(RemoveAdsContent, a_Show);
    }
    /// <summary>
    /// Opens a given tab from outside the tab bar, as the add-gold and add-inventory buttons and
    /// the return after an error do.
    /// </summary>
    public void SetupInitialPageSetup(CStorePage_new.EStoreTabId aTab)
    {
        // HotDeals is ignored while the featured-tab flag is off.
        if (!isFeatureTabAvailble && aTab == CStorePage_new.EStoreTabId.HotDeals)
        {
            return;
        }

        // if the feature tab is there and it is on initial tab. Otherwise set it to selected tab
        if (isFeatureTabAvailble && aTab == CStorePage_new.EStoreTabId.CardPack && !isFromError
            && GameFSM.FTUEManager.GetStatus() != CFTUEManager.eFTUEStatus.Complete)
        {
            m_SelectedTabId = CStorePage_new.EStoreTabId.CardPack;
        }
        else
        {
            m_SelectedTabId = aTab;
        }
        
        // Assinging tab Initial values 
        switch (m_SelectedTabId)
        {
            // Fixed positions expect the sorted tab data in this order: 0 hot deals, 1 card packs,
            // 2 cards, 3 inventory, 4 gold, 5 silver. RemoveAds has no case, so m_TabNo keeps its
            // previous value for it.
            case CStorePage_new.EStoreTabId.Silver:
                m_TabNo = 5; 
                break;
            case CStorePage_new.EStoreTabId.CardPack:
                m_TabNo = 1;
                break;
            case CStorePage_new.EStoreTabId.Cards:
                m_TabNo = 2; 
                break;
            case CStorePage_new.EStoreTabId.Inventory:
                m_TabNo = 3; 
                break;
            case CStorePage_new.EStoreTabId.Gold:
                m_TabNo = 4;
                break;
            case CStorePage_new.EStoreTabId.HotDeals:
                m_TabNo = 0;
                break;
        }

        SwitchCurrentTab();

        // Seting FTUE for the Amature pack deactivate
        if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails,
                                                           CFTUEManager.eFTUEState.ResultStoreButtonHighlight,
                                                           CFTUEManager.eFTUEStateStatus.Complete))
        {
            // Once the ResultStoreButtonHighlight step is complete, the next tutorial prompt is
            // raised from a coroutine at the end of the frame, after the tab switch.
            StartCoroutine(FTUEEventRaiseForShowInNextFrame());
        }
    }

    #endregion TAB SWITCH

    #region CARD PACK OPEN COMPLETE

    /// <summary>
    /// Called when a card's open animation ends. When the container reports every card open, the
    /// label becomes CONTINUE, and the next OpenAllCards tap leaves the pack view.
    /// </summary>
    public void OpenCardAnimationDone()
    {
        DebugUtils.Log("**************************Open Card animation done", 1, DebugCategory.ALL);
        if (containerScript != null)
        {
            if (containerScript.IsAllCardOpened())
            {
                m_OpenCardPackButtonLabel.text = "CONTINUE";
            }
        }
    }
    #endregion CARDPACK OPEN COMPLETE

    #region TOPBAR_ON_CLICK
    public void StoreBackButtonClicked()
    {
        // At the StoreCardPackBack tutorial step, removal of the prompt is raised first. The state
        // machine then handles the back navigation, and the mask and its flag are cleared so the
        // next start does not show it.
        Debug.Log("------removed store page!------" + CGameFSM.Instance.CurrentState); 
        
        // FTUE EVENT ENDED
        if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails,
                                           CFTUEManager.eFTUEState.StoreCardPackBack,
                                           CFTUEManager.eFTUEStateStatus.Executing))
        {
            // Summary : it does the animator out amature pack
            CGameFSM.Instance.FTUEManager.EventRaiseForRemoval();
        }
        GameFSM.StoreOnBackButtonClickedCallback();
        BgMask.SetActive(false);
        CGameSettings.shouldBgmask = false;
    }

    // gold buy button clicked
    public void GoldBuyButtonClicked(int a_id)
    {
        // Offline shows a network popup, and a null product list shows the product popup. In both
        // cases nothing else changes.
        if (!NetworkManager.Instance.IsOnline)
        {
            GameFSM.NetworkErrorPopup("You are not connected to internet kindly check your internet connection");
        }
        else
        {
            if (m_productList_IAP == null)
            {
                ShowProductListNullPopUp();
                return;
            }
            DebugUtils.Log("=======>Buying Gold with ID " + a_id);
            selectedGoldButtonId = a_id;
            // Button id to bundle: 0 bag, 1 kit, 2 pot, 3 box, 4 planet, the same order as
            // m_ListOfProductStringsGold. Any other id keeps the previous PurchaseType but still
            // opens the popup.
            switch (a_id)
            {
                case 0:
                    PurchaseType = EPurchaseType.GoldBag;
                    break;
                case 1:
                    PurchaseType = EPurchaseType.GoldKit;
                    break;
                case 2:
                    PurchaseType = EPurchaseType.GoldPot;
                    break;
                case 3:
                    PurchaseType = EPurchaseType.GoldBox;
                    break;
                case 4:
                    PurchaseType = EPurchaseType.GoldPlanet;
                    break;
                default:
                    break;
            }

            ShowBuyConfirmationPopUp(true);
        }
    }

    // set prices and interactable
    private IEnumerator UpdateCardPackDetails()
    {
        // Gives every pack button its prices, lock level and tab item. With no pack buttons, it
        // only repositions the grid.
        if (m_ListCardpacks.Count != 0)
        {
            string InAppCardPrice = string.Empty;
            string InAppOldCardPrice = string.Empty;
            
            if (m_productList_IAP != null)
            {
                IAPProduct tempProduct = null;
                IAPProduct dummyproduct = null;

                // Looks for the in-app pack product 10100 and product dum120, whose price is shown
                // as the old price, and stops once both are found. If either is missing, both
                // price strings stay empty.
                for (int i = 0; i < m_productList_IAP.Count; i++)
                {
                    if (m_productList_IAP[i] != null && m_productList_IAP[i].productId == "10100")
                    {
                        tempProduct = m_productList_IAP[i];
                    }

                    dummyproduct = m_productList_IAP.FirstOrDefault(item => item.productId == "dum120");

                    if (tempProduct != null && dummyproduct != null)
                    {
                        InAppCardPrice = tempProduct.price;
                        InAppOldCardPrice = dummyproduct.price;
                        break;
                    }
                }
            }
            else
            {
                DebugUtils.Log("InApp product list is NULL");
                // Without a product list the in-app price stays empty, so in-app packs show no
                // price.
                for (int i = 0; i < m_NoOfCardPacks; i++)
                {
                    DebugUtils.Log("i = " + i, 7, DebugCategory.ALL);
                    if (price[i, 0] == 2)
                    {
                        InAppCardPrice = string.Empty;
                    }
                }
            }
            
            for (int i = 0; i < m_ListCardpacks.Count; i++)
            {
                CStoreCardPackPurchase cardPackPurchase = m_ListCardpacks[i].transform.GetComponent<CStoreCardPackPurchase>();
                if (cardPackPurchase != null)
                {
                    // Kind 0 rows show their Dust cost and pass true; other rows show the in-app
                    // price and pass false. Every pack also receives its unlock level, the
                    // player's level and its tab item. At most five packs fit the price table.
                    if (price[i, 0] == 0)
                    {
                        cardPackPurchase.SetParameters("" + InAppOldCardPrice, "" + price[i, 1], true, i, CMasterTables.Instance.EconomyValuesInstance.CardPackUnlockLevel[i],
                                                    CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel(), false, m_CardPackTabValues.m_Contents[i]);
                    }
                    else
                    {
                        cardPackPurchase.SetParameters("" + InAppOldCardPrice, "" + InAppCardPrice, false, i, CMasterTables.Instance.EconomyValuesInstance.CardPackUnlockLevel[i],
                                                    CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel(), false, m_CardPackTabValues.m_Contents[i]);
                    }
                }
                // The first pack button gets a fixed object name.
                if(i == 0)
                {
                    m_ListCardpacks[i].gameObject.name = "Cardpack1PurchaseButton";
                }
                m_CardPackGrid.Reposition();

            }

            // When the grid's last child is the first listed pack and the tutorial is complete,
            // the list no longer follows child order. It is rebuilt from children 0 to
            // m_NoOfCardPacks - 1 and the parameters applied again, so index i matches child i.
            if (m_CardPackGrid.transform.GetChild(m_ListCardpacks.Count - 1).gameObject == m_ListCardpacks[0] && GameFSM.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.Complete)
            {
                m_ListCardpacks.Clear();
                for (int i = 0; i < m_NoOfCardPacks; i++)
                {
                    m_ListCardpacks.Add(m_CardPackGrid.transform.GetChild(i).gameObject);
                    CStoreCardPackPurchase cardPackPurchase = m_ListCardpacks[i].transform.GetComponent<CStoreCardPackPurchase>();
                    if (cardPackPurchase != null)
                    {
                        if (price[i, 0] == 0)
                        {
                            cardPackPurchase.SetParameters("" + InAppOldCardPrice, "" + price[i, 1], true, i, CMasterTables.Instance.EconomyValuesInstance.CardPackUnlockLevel[i],
                                                        CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel(), false, m_CardPackTabValues.m_Contents[i]);
                        }
                        else
                        {
                            cardPackPurchase.SetParameters("" + InAppOldCardPrice, "" + InAppCardPrice, false, i, CMasterTables.Instance.EconomyValuesInstance.CardPackUnlockLevel[i],
                                                        CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel(), false, m_CardPackTabValues.m_Contents[i]);
                        }
                    }
                    m_CardPackGrid.Reposition();
                }
            }
        }
        // Waiting one frame lets the final Reposition include children added this frame.
        yield return null;
        m_CardPackGrid.Reposition();
    }

    /// <summary>
    /// Creates one pack button per card pack tab item, but only on the first call: a non-empty list
    /// returns at once. Buttons are created first and collected from the grid afterwards, so the
    /// list follows child order.
    /// </summary>
    public void InstantiateCardPack()
    {
        if (m_ListCardpacks != null && m_ListCardpacks.Count > 0)
        {
            return;
        }
        if (CDebugSettings.Instance.RunningForPCBuild)
        {
            NGUITools.SetActive(m_GoldButton, false);
            m_NoOfCardPacks = 4;
        }
        else
        {
            // Without a CardPack tab entry, m_NoOfCardPacks keeps its previous value. An entry
            // with no items stops before any button is made.
            m_CardPackTabValues = m_TabValueList.Find(x => x.m_Type == CTabValues.TabType.CardPack); 

            if (m_CardPackTabValues != null)
            {
                m_NoOfCardPacks = m_CardPackTabValues.m_Contents.Count;
                if (m_NoOfCardPacks == 0)
                {
                    DebugUtils.Log("The cardpack list is null....!!!");
                    return;
                }
            }
            
        }
        m_ListCardpacks = new List<GameObject>();
        SwitchCardPack(true);
        for (int i = 0; i < m_NoOfCardPacks; i++)
        {

            GameObject NewCardpackObject = NGUITools.AddChild(m_CardPackGrid.gameObject, m_CardPackObject);
            // Each pack button is scaled to 80 percent on x and y.
            NewCardpackObject.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        }
        m_CardPackGrid.Reposition();
        if (m_ListCardpacks == null)
        {
            DebugUtils.Warning("m_ListCardpacks is null in CStorePage_new.cs");
            return;
        }
        if (m_CardPackGrid == null)
        {
            DebugUtils.Warning("m_ListCardpacks is null in CStorePage_new.cs");
            return;
        }
        // Collects the first m_NoOfCardPacks grid children. A missing child is skipped with a
        // warning, which leaves the list shorter than the count.
        for (int i = 0; i < m_NoOfCardPacks; i++)
        {
            if (m_CardPackGrid.GetChild(i) == null)
            {
                DebugUtils.Warning("m_CardPackGrid.GetChild(" + i + ") is null in CStorePage_new.cs");
                continue;
            }
            DebugUtils.Log("CSTOREPAge== CardPackList OBJ " + m_CardPackGrid.GetChild(i).gameObject);
            m_ListCardpacks.Add(m_CardPackGrid.GetChild(i).gameObject);
        }
    }

    #region GOLD BUTTON
    /// <summary>
    /// Sets each gold button's id, quantity, old and current price, product id and tab item, and
    /// hooks its click to GoldBuyButtonClicked. With a product list, prices come from the store;
    /// without one, they are empty.
    /// </summary>
    public void UpdateGoldButtonDetails()
    {
        if (m_productList_IAP != null)
        {
            // Bounded by both the button count and the product list size. Index 0 to 4 maps to
            // products 10010, 10020, 10060, 10030 and 10050, each paired with an old-price product
            // dum115 to dum119.
            for (int i = 0; i < m_NoOfGolds && i < m_productList_IAP.Count; i++)
            {
                IAPProduct tempProduct = null;
                IAPProduct dummyProduct = null;
                if (i == 0)
                {
                    tempProduct = m_productList_IAP.FirstOrDefault(item => item.productId == "10010");
                    dummyProduct = m_productList_IAP.FirstOrDefault(item => item.productId == "dum115");
                }
                else if (i == 1)
                {
                    tempProduct = m_productList_IAP.FirstOrDefault(item => item.productId == "10020");
                    dummyProduct = m_productList_IAP.FirstOrDefault(item => item.productId == "dum116");
                }
                else if (i == 2)
                {
                    tempProduct = m_productList_IAP.FirstOrDefault(item => item.productId == "10060");
                    dummyProduct = m_productList_IAP.FirstOrDefault(item => item.productId == "dum117");
                }
                else if (i == 3)
                {
                    tempProduct = m_productList_IAP.FirstOrDefault(item => item.productId == "10030");
                    dummyProduct = m_productList_IAP.FirstOrDefault(item => item.productId == "dum118");
                }
                else if (i == 4)
                {
                    tempProduct = m_productList_IAP.FirstOrDefault(item => item.productId == "10050");
                    dummyProduct = m_productList_IAP.FirstOrDefault(item => item.productId == "dum119");
                }

                // A button whose product is missing keeps its earlier contents. When the product
                // is present, its paired old-price product must be too, since its price is read.
                if (tempProduct != null)
                {
                    DebugUtils.Log("product Details ::: Product productId ::: " + tempProduct.productId + " :::: Product Price ::: " + tempProduct.price);
                    CGoldButtonsContents goldButtonElements = m_ListGoldButtonObject[i].GetComponent<CGoldButtonsContents>();
                    if (goldButtonElements != null)
                    {
                        string priceString = tempProduct.price;
                        string oldprice = dummyProduct.price;

                        
                        goldButtonElements.SetParameters(i, qty[i], oldprice, priceString, m_ListOfProductStringsGold[i], m_GoldTabValues.m_Contents[i], false);
                        // The delegate reads the component's m_id when it fires, so the clicked
                        // button's own id reaches GoldBuyButtonClicked.
                        EventDelegate temp = new EventDelegate(this, "GoldBuyButtonClicked");
                        temp.parameters[0] = new EventDelegate.Parameter(goldButtonElements, "m_id");
                        goldButtonElements.AddEventDelegate(temp);
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < m_NoOfGolds; i++)
            {
                CGoldButtonsContents goldButtonElements = m_ListGoldButtonObject[i].GetComponent<CGoldButtonsContents>();
                if (goldButtonElements != null)
                {
                    goldButtonElements.SetParameters(i, qty[i], string.Empty, string.Empty, m_ListOfProductStringsGold[i], m_GoldTabValues.m_Contents[i], false);
                    goldButtonElements.m_id = i;
                    EventDelegate temp = new EventDelegate(this, "GoldBuyButtonClicked");
                    temp.parameters[0] = new EventDelegate.Parameter(goldButtonElements, "m_id");
                    goldButtonElements.AddEventDelegate(temp);
                }
            }
            DebugUtils.Log("InApp product list is NULL");
        }

        // Repositions the grid at the end of the frame, after the changes above.
        StartCoroutine(ResetGoldGrid());
    }

    /// <summary>
    /// Creates the gold buttons only once; later starts return early while the list has entries.
    /// With a product list, the count is capped by the list size, so 5 gold items and 3 products
    /// give 3 buttons. A Gold entry must exist in the tab data.
    /// </summary>
    private void InstantiateGoldButtons()
    {
       
        if (m_ListGoldButtonObject != null && m_ListGoldButtonObject.Count > 0)
        {
            return;
        }

        m_ListGoldButtonObject = new List<GameObject>();

        m_GoldTabValues = m_TabValueList.Find(x => x.m_Type == CTabValues.TabType.Gold);

        m_NoOfGolds = m_GoldTabValues.m_Contents.Count;
        if (m_productList_IAP != null)
        {
            for (int i = 0; i < m_NoOfGolds && i < m_productList_IAP.Count; i++)
            {
                GameObject GoldButtonObject = NGUITools.AddChild(m_GoldGrid.gameObject, m_GoldButtonObject);
                m_ListGoldButtonObject.Add(GoldButtonObject);
            }
        }
        else
        {
            for (int i = 0; i < m_NoOfGolds; i++)
            {
                GameObject GoldButtonObject = NGUITools.AddChild(m_GoldGrid.gameObject, m_GoldButtonObject);
                m_ListGoldButtonObject.Add(GoldButtonObject);
            }
        }
        StartCoroutine(ResetGoldGrid());
    }
    #endregion GOLD BUTTON

    #region SILVER BUTTON
    /// <summary>
    /// First pass fills every silver button with its quantity and hooks SilverBuyButtonClicked. A
    /// second pass then replaces the prices with store prices when the product list exists, or with
    /// empty prices when it does not.
    /// </summary>
    public void UpdateSilverButtonDetails()
    {
        Debug.Log("m_NoOfSilver"+ m_NoOfSilver);
        Debug.Log("m_SilverTabValues" + m_SilverTabValues);
        for (int i = 0; i < m_NoOfSilver; i++)
        {
            Debug.Log("fsdddddddddddddddddddddddddddddddddddd" + i);
            CSilverButtonsContents silverButtonElements = m_ListSilverButtonObject[i].GetComponent<CSilverButtonsContents>();
            if (silverButtonElements != null)
            {
                // string.Empty plus the quantity turns it into the price text, so a quantity of
                // 500 reads 500 until store prices arrive.
                silverButtonElements.SetParameters(i, qtysilver[i], string.Empty, string.Empty + qtysilver[i], m_ListOfProductStringsSilver[i], m_SilverTabValues.m_Contents[i], false);
                EventDelegate temp = new EventDelegate(this, "SilverBuyButtonClicked");
                temp.parameters[0] = new EventDelegate.Parameter(silverButtonElements, "m_id");
                silverButtonElements.AddEventDelegate(temp);
                silverButtonElements.m_id = i;
            }
        }

        if (m_productList_IAP != null)
        {
            for (int i = 0; i < m_NoOfSilver && i < m_productList_IAP.Count; i++)
            {
                IAPProduct tempProduct = null;
                IAPProduct dummyProduct = null;
                // Index 0 to 3 maps to products 20020, 20060, 20030 and 20050, each paired with an
                // old-price product dum111 to dum114.
                if (i == 0)
                {
                    tempProduct = m_productList_IAP.FirstOrDefault(item => item.productId == "20020");
                    dummyProduct = m_productList_IAP.FirstOrDefault(item => item.productId == "dum111");
                }
                else if (i == 1)
                {
                    tempProduct = m_productList_IAP.FirstOrDefault(item => item.productId == "20060");
                    dummyProduct = m_productList_IAP.FirstOrDefault(item => item.productId == "dum112");
                }
                else if (i == 2)
                {
                    tempProduct = m_productList_IAP.FirstOrDefault(item => item.productId == "20030");
                    dummyProduct = m_productList_IAP.FirstOrDefault(item => item.productId == "dum113");
                }
                else if (i == 3)
                {
                    tempProduct = m_productList_IAP.FirstOrDefault(item => item.productId == "20050");
                    dummyProduct = m_productList_IAP.FirstOrDefault(item => item.productId == "dum114");
                }

                // Indices without a product, or beyond the created buttons, are logged and left as
                // the first pass set them.
                if (tempProduct != null && m_ListSilverButtonObject != null && m_ListSilverButtonObject.Count > i)
                {
                    DebugUtils.Log("InApp Unity : [" + i + "] UpdateSilverButtonDetails -- product Details ::: Product productId ::: " + tempProduct.productId + " :::: Product Price ::: " + tempProduct.price);
                    CSilverButtonsContents silverButtonElements = m_ListSilverButtonObject[i].GetComponent<CSilverButtonsContents>();
                    if (silverButtonElements != null)
                    {
                        string priceString = tempProduct.price;
                        string oldprice = dummyProduct.price;
                        
                        silverButtonElements.SetParameters(i, qtysilver[i],oldprice, priceString, m_ListOfProductStringsSilver[i], m_SilverTabValues.m_Contents[i], false);
                        EventDelegate temp = new EventDelegate(this, "SilverBuyButtonClicked");
                        temp.parameters[0] = new EventDelegate.Parameter(silverButtonElements, "m_id");
                        silverButtonElements.AddEventDelegate(temp);
                    }
                }
                else
                {
                    DebugUtils.Log("InApp Unity : [" + i + "]UpdateSilverButtonDetails null");
                }
            }
        }
        else
        {
            for (int i = 0; i < m_NoOfSilver; i++)
            {
                CSilverButtonsContents silverButtonElements = m_ListSilverButtonObject[i].GetComponent<CSilverButtonsContents>();
                if (silverButtonElements != null)
                {
                    silverButtonElements.SetParameters(i, qtysilver[i], string.Empty, string.Empty, m_ListOfProductStringsSilver[i], m_SilverTabValues.m_Contents[i], false);
                    silverButtonElements.m_id = i;    
                    EventDelegate temp = new EventDelegate(this, "SilverBuyButtonClicked");
                    temp.parameters[0] = new EventDelegate.Parameter(silverButtonElements, "m_id");
                    silverButtonElements.AddEventDelegate(temp);
                }
            }
        }
        StartCoroutine(ResetSilverGrid());
    }

    /// <summary>
    /// Creates the silver buttons once, reading the Silver tab data. Like the gold buttons, the
    /// count is capped by the product list size when there is one.
    /// </summary>
    private void InstantiateSilverButtons()
    {
        if (m_ListSilverButtonObject != null && m_ListSilverButtonObject.Count > 0)
        {
            return;
        }

        m_ListSilverButtonObject = new List<GameObject>();
        m_SilverTabValues = m_TabValueList.Find(x => x.m_Type == CTabValues.TabType.Silver);
        m_NoOfSilver = m_SilverTabValues.m_Contents.Count;
        if (m_productList_IAP != null)
        {
            for (int i = 0; i < m_NoOfSilver && i < m_productList_IAP.Count; i++)
            {
                GameObject SilverButtonObject = NGUITools.AddChild(m_SilverGrid.gameObject, m_SilverButtonObject);
                m_ListSilverButtonObject.Add(SilverButtonObject);
            }
        }
        else
        {
            for (int i = 0; i < m_NoOfSilver; i++)
            {
                GameObject SilverButtonObject = NGUITools.AddChild(m_SilverGrid.gameObject, m_SilverButtonObject);
                m_ListSilverButtonObject.Add(SilverButtonObject);
            }
        }
        StartCoroutine(ResetSilverGrid());
    }

    /// <summary>
    /// Waits for the end of the frame before repositioning the silver grid, so buttons created or
    /// shown this frame are laid out.
    /// </summary>
    private IEnumerator ResetSilverGrid()
    {
        yield return new WaitForEndOfFrame();
        m_SilverGrid.Reposition();
        DebugUtils.Log("==============On GOLD reset 111===========", 8, DebugCategory.ALL);

    }

    #region SILVER BUTTON
    //Silver  buy button clicked
    public void SilverBuyButtonClicked(int a_id)
    {
        // Offline shows the network popup and plays no click sound. Online plays the sound before
        // checking the product list.
        if (!NetworkManager.Instance.IsOnline)
        {
            GameFSM.NetworkErrorPopup("You are not connected to internet kindly check your internet connection");
        }
        else
        {
            CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect, 1, 1);
            Debug.Log("----SilverBuyButtonClicked-------");
            if (m_productList_IAP == null)
            {
                ShowProductListNullPopUp();
                return;
            }
            DebugUtils.Log("=======>Buying Gold with ID " + a_id);
            // Stored before the popup opens, because ShowBuyConfirmationPopUp reads this button's
            // price label and OnItemPurchased credits qtysilver at this index. Button ids map 0
            // kit, 1 pot, 2 box, 3 universe.
            selectedSilverButtonId = a_id;
            switch (a_id)
            {

                case 0:
                    PurchaseType = EPurchaseType.SilverKit;

                    break;
                case 1:
                    PurchaseType = EPurchaseType.SilverPot;

                    break;
                case 2:
                    PurchaseType = EPurchaseType.SilverBox;

                    break;
                case 3:
                    PurchaseType = EPurchaseType.SilverUniverse;

                    break;
                default:
                    break;
            }

            ShowBuyConfirmationPopUp(true);
        }
    }
    #endregion

    private IEnumerator ResetGoldGrid()
    {
        yield return new WaitForEndOfFrame();
        m_GoldGrid.Reposition();
        DebugUtils.Log("==============On GOLD reset 111===========", 8, DebugCategory.ALL);
    }

    /// <summary>
    /// Here amateur pack == 0, pro pack == 1, premier pack == 2, super pack == 3, epic pack == 4
    /// </summary>
    /// <param name="a_Id"></param>
    /// <param name="a_price"></param>
    public void CardPackButtonClicked(int a_Id, string a_price = "")
    {
        // The type is set first, so the error popup and the confirmation use the pack layout even
        // when a check below stops the flow.
        PurchaseType = EPurchaseType.CardPacks;
        // a pack holds five cards (GetCardsBasedOnCardPackProbability)
        if (CUserInventory.Instance.GetEmptyInventorySlots() < 5)
        {
            ShowErrorPopupForInsufficientInventorySlots();
            return;
        }
        // The cost comes from column 1. A non-empty a_price replaces it only while a sale runs: a
        // pack costing 300 with a_price 250 on sale is charged 250. a_price must then parse as a
        // whole number.
        m_currentCardPackSelectedId = a_Id;
        m_currentCardPackSelectedPrice = price[a_Id, 1];
        if (!string.IsNullOrEmpty(a_price) && SalePopup.Instance.IsSalesOn())
        {
            m_currentCardPackSelectedPrice = int.Parse(a_price);
        }
        // Kinds 0 and 1 pay from Dust and need the full cost now. The popup is shown first and
        // only then given the pack price, which overrides the card price ShowBuyConfirmationPopUp
        // may have written.
        if ((price[a_Id, 0] == 0) || price[a_Id, 0] == 1)
        {
            if (CUserInventory.Instance.UserProfile.Dust >= m_currentCardPackSelectedPrice)
            {
                ShowBuyConfirmationPopUp(true);
                m_BuyConfirmation_PopUp.GetComponent<CBuyConfirmationScript>().SetBuyButtonData("" + m_currentCardPackSelectedPrice, CGameConstants.CurrenySprite.Goldbar);

                // At the StoreCardPackBuy tutorial step, the current prompt is removed and the
                // FTUE_BUY_AMATURE_PACK page added.
                if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails,
                                                            CFTUEManager.eFTUEState.StoreCardPackBuy,
                                                            CFTUEManager.eFTUEStateStatus.Executing))
                {
                    DebugUtils.Log("========> EventRaiseForRemoval <=========", 1, DebugCategory.ALL);
                    GameFSM.FTUEManager.EventRaiseForRemoval();
                    CUIManager.Instance.AddPage(EUIPageId.FTUE_BUY_AMATURE_PACK);
                }
            }
            else
            {
                ShowErrorPopupForInsufficientSilver();
            }
        }
        else
        {
                // Any other kind is an in-app pack. It needs a connection and a product list, and
                // the price shown is that of product 10100, which must be in the list.
                if (NetworkManager.Instance.IsOnline)
                {
                    if (m_productList_IAP == null)
                    {
                        ShowProductListNullPopUp();
                        return;
                    }

                    DebugUtils.Log("IN APP PURCHASE EPIC PACK");
                    ShowBuyConfirmationPopUp(true);
                    IAPProduct tempProduct = m_productList_IAP.FirstOrDefault(item => item.productId == "10100");
                    string priceString = tempProduct.price;
                    m_BuyConfirmation_PopUp.GetComponent<CBuyConfirmationScript>().SetBuyButtonData(priceString, CGameConstants.CurrenySprite.Goldbar);
                    m_PurchaseType = EPurchaseType.CardPacks;
                }
                else
                {
                    GameFSM.NetworkErrorPopup("You are not connected to internet kindly check your internet connection");
                    return;
                }
        }
    }

    /// <summary>
    /// Buys the card in CCardCDMHandler.selectedCard. It needs one free slot and enough of the
    /// card's buy currency: Dust for Coins, Gold for Goldbar. Other currency types skip the balance
    /// check.
    /// </summary>
    public void CardButtonClickedToBuy()
    {
        PurchaseType = EPurchaseType.Card;
        if (CUserInventory.Instance.GetEmptyInventorySlots() < 1)
        {
            ShowErrorPopupForInsufficientInventorySlots();
            return;
        }
        int temPrice = CCardCDMHandler.selectedCard.getCardData().getPlayerData().CurrentBuyPrice;
        switch ((CGameConstants.CurrenySprite)CCardCDMHandler.selectedCard.getCardData().getPlayerData().m_BuyCurrencyType)
        {
            case CGameConstants.CurrenySprite.Coins:
                if (CUserInventory.Instance.UserProfile.Dust < temPrice)
                {
                    //CurrencyError
                    ShowErrorPopupForInsufficientSilver();
                    return;
                }
                break;
            case CGameConstants.CurrenySprite.Goldbar:
                if (CUserInventory.Instance.UserProfile.Gold < temPrice)
                {
                    //CurrencyError
                    ShowErrorPopupForInsufficientGold();
                    return;
                }
                break;
        }

        ShowBuyConfirmationPopUp(true);
        // The card list stays hidden while the confirmation is up. The cancel, success and
        // error-close paths bring it back for card purchases.
        ShowStoreScroller(false);
    }

    private void ShowNetworkLostPopup(CUIPage aPage)
    {
        // Callback run by the UI manager once the generic popup page exists. It fills that page as
        // a network error.
        CGenericPopupPage temPage = aPage as CGenericPopupPage;
        temPage.ShowPopUp("You are not connected to Internet. Kindly Check your internet Connection", CGenericPopupPage.eMessageType.Error, "Network Lost",
                            CGenericPopupPage.EPopupId.Popup3, CGenericPopupPage.EPopupType.Other);
    }

    /// <summary>
    /// Remove-ads skips the confirmation popup. Offline shows the network popup; online asks the
    /// in-app manager for the non-consumable straight away.
    /// </summary>
    public void RemoveAds()
    {
        if (!NetworkManager.Instance.IsOnline)
        {
            CUIManager.Instance.AddPage(EUIPageId.GENERIC_POPUP, ShowNetworkLostPopup);
            return;
        }
        CInAppManager.Instance.PurchaseNonConsumable("30100_1");
    }
    #endregion UPATE CARDPACKDETAILS

    /// <summary>
    /// Draws the five cards of a pack. The pack index becomes a pack type by adding one, and
    /// per-type tier weights are read, with zero-weight tiers left out of the weighted draw. Card
    /// three always comes from the tier equal to the pack type; the other four come from a weighted
    /// random tier. Example: index 0 becomes type 1, so card three is a random tier 1 card. The
    /// type must stay between 0 and 4 and every chosen tier must hold a card.
    /// </summary>
    private List<CPlayerData> GetCardsBasedOnCardPackProbability(int a_currentPackType)
    {
        a_currentPackType += 1;
        List<CPlayerData> cardList = new List<CPlayerData>();

        List<CPlayerData>[] cardListPerTier = new List<CPlayerData>[5];
        List<KeyValuePair<int, double>> tierProbabilities = new List<KeyValuePair<int, double>>();

        for (int i = 0; i < 5; i++)
        {
            cardListPerTier[i] = CMasterTables.Instance.GetPlayerDataList(CUserInventory.CardFilter.Tier, i);

            int tierProbability = CMasterTables.Instance.EconomyValuesInstance.ProbabilityForCardPack(a_currentPackType)[i];
            if (tierProbability > 0)
            {
                tierProbabilities.Add(new KeyValuePair<int, double>(i, tierProbability));
            }
        }

        for (int i = 0; i < 5; i++)
        {
            if ((i == 2))
            {
                // Integer Random.Range excludes its upper bound, so any index of the tier list can
                // come up.
                cardList.Add(cardListPerTier[a_currentPackType][UnityEngine.Random.Range(0, cardListPerTier[a_currentPackType].Count)]);
            }
            else
            {
                // Weights go in as pairs of tier index and weight, and the returned tier picks the
                // list to draw from.
                int tier = CUtilities.ProbabilityGeneratorForCards(tierProbabilities);
                cardList.Add(cardListPerTier[tier][UnityEngine.Random.Range(0, cardListPerTier[tier].Count)]);
            }
        }
    return cardList;
    }

    /// <summary>
    /// Carries out the confirmed purchase for PurchaseType. Cards, inventory slots and currency
    /// packs change the profile at once. Gold, silver, remove-ads and the in-app pack arm the wait
    /// popup and ask the in-app manager to buy, and their results arrive through OnItemPurchased.
    /// </summary>
    public void StoreBuyButtonClicked()
    {
        ShowBuyConfirmationPopUp(false);
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect, 1, 1);
        // The success popup is shown up front for every type except gold bundles and card packs,
        // and also for card packs other than index 4. The silver and remove-ads cases hide it
        // again below before their in-app call.
        if (PurchaseType != EPurchaseType.GoldBag
            && PurchaseType != EPurchaseType.GoldBox &&
            PurchaseType != EPurchaseType.GoldKit &&
            PurchaseType != EPurchaseType.GoldPlanet &&
            PurchaseType != EPurchaseType.GoldStadium &&
            PurchaseType != EPurchaseType.GoldPot &&
            PurchaseType != EPurchaseType.CardPacks)
        {
            ShowPurchaseSuccessPopUp(true);
        }
        else if (PurchaseType == EPurchaseType.CardPacks && m_currentCardPackSelectedId != 4)//Force close for epic cardpack
        {
            ShowPurchaseSuccessPopUp(true);
        }
        DebugUtils.Log(PurchaseType);
        switch (PurchaseType)
        {
            case EPurchaseType.Card:

                // A wait page is added before the balance changes and the card enters the
                // inventory.
                CUIManager.Instance.AddPage(CUIPage.EUIPageId.NETWORK_CALLBACK_WAIT); 
                CCardData l_StoreCardData = CCardCDMHandler.selectedCard.getCardData();
                switch ((CGameConstants.CurrenySprite)l_StoreCardData.getPlayerData().m_BuyCurrencyType)
                {
                    case CGameConstants.CurrenySprite.Coins:
                        // Cards priced in Coins spend Dust. Cards priced in Goldbar spend Gold and
                        // also count toward the gold-in-store objective.
                        CUserInventory.Instance.UserProfile.DeductDust(l_StoreCardData.getPlayerData().CurrentBuyPrice);
                        m_TopBarScriptScript.StartSilverAnimation();
                        m_TopBarScriptScript.SilverCoinHalfAnimationDone();
                        CDMOEventPost.Instance.PostInAppCurrencyInfo("silver", "" + CCardCDMHandler.selectedCard.getCardData().getPlayerData().CurrentBuyPrice, "buy", "durable", "store", "" + CUserInventory.Instance.UserProfile.Dust, 
                                                                    "" + CUserInventory.Instance.UserProfile.PlayerLevel, 1, "" + CCardCDMHandler.selectedCard.getCardData().GetId(), "1", string.Empty);
                        Singleton<ShephzMACalls>.Instance.EventTrack("ECONOMY", "SILVER", "SINGLE_CARD");
                        Debug.Log("Silver:: " + CUserInventory.Instance.UserProfile.Dust);
                        break;
                    case CGameConstants.CurrenySprite.Goldbar:
                        Debug.Log("gold 0:: " + CUserInventory.Instance.UserProfile.Gold);
                        CUserInventory.Instance.UserProfile.DeductGold(l_StoreCardData.getPlayerData().CurrentBuyPrice);
                        
                        CAchievementAndObjectiveManager.Instance.SetValueChange(CAchievementAndObjectiveManager.eObjectiveEventType.GoldInStore, new object[] { l_StoreCardData.getPlayerData().CurrentBuyPrice });
                        Debug.Log("gold 1:: " + CUserInventory.Instance.UserProfile.Gold);
                        m_TopBarScriptScript.StartGoldAnimation();
                        CDMOEventPost.Instance.PostInAppCurrencyInfo("gold", "" + CCardCDMHandler.selectedCard.getCardData().getPlayerData().CurrentBuyPrice, "buy", "durable", "store", "" + CUserInventory.Instance.UserProfile.Gold,
                                                                    "" + CUserInventory.Instance.UserProfile.PlayerLevel, 1, "" + CCardCDMHandler.selectedCard.getCardData().GetId(), "1", string.Empty);
                        Singleton<ShephzMACalls>.Instance.EventTrack("ECONOMY", "GOLD", "SINGLE_CARD");
                        break;
                }
                CAchievementAndObjectiveManager.Instance.SetValueChange(CAchievementAndObjectiveManager.eObjectiveEventType.Store, new object[] { CStorePage_new.EPurchaseType.Card, l_StoreCardData.getPlayerData().m_Tier });
				// When objectives completed by this purchase are claimed, the storage manager's
				// objectives flag is set.
				if(CAchievementAndObjectiveManager.Instance.ClaimAllJustCompletedObjectives())
				{
					StorageManager.Instance.IsComingForObjectivesAndAchievments = true;
				}
                CUserInventory.Instance.BuyItem(l_StoreCardData.GetId());
                m_TopBarScriptScript.StartInventorySlotAnimation(true);
                break;
            case EPurchaseType.CardPacks: // inapp card epic pack
                CUIManager.Instance.RemovePage(CUIPage.EUIPageId.FTUE_BUY_AMATURE_PACK);
                // Index 4 is the in-app pack. The wait popup is armed for product 10100, and the
                // cards are drawn later in ShowCardPackFromInAppPurchase.
                if (m_currentCardPackSelectedId == 4)
                {
                    m_InAppPopup.WaitForInAppResponse("10100", string.Empty);
                    if (CInAppManager.Instance != null)
                    {
                        CInAppManager.Instance.PurchaseConsumable("10100");
                    }
                }
                else
                {
                    // Currency packs draw their cards now and give them to the container before
                    // Dust is deducted and the cards are added to the inventory.
                    List<CPlayerData> tempList = GetCardsBasedOnCardPackProbability(m_currentCardPackSelectedId);
                    // The wait page is skipped while the tutorial's StoreCardPackBuy step reports
                    // Complete.
                    if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails,
                                                           CFTUEManager.eFTUEState.StoreCardPackBuy,
                                                           CFTUEManager.eFTUEStateStatus.Complete))
                    {
                        // Summay: if the event not executable need to give negation
                    }
                    else
                    {
                        CUIManager.Instance.AddPage(CUIPage.EUIPageId.NETWORK_CALLBACK_WAIT);
                    }
                    containerScript = m_CardPackContainer.gameObject.GetComponent<CCardPackContainerScript>();
                    containerScript.SetPlayerList(tempList);

                    CUserInventory.Instance.UserProfile.DeductDust(m_currentCardPackSelectedPrice);
                    string str = string.Empty;

                    // Joins id and tier pairs with underscores and drops the final one, so cards
                    // 12 of tier 1 and 30 of tier 3 give 12_1_30_3. A pack always has five cards,
                    // so the string is never empty here.
                    for (int i = 0; i < tempList.Count; i++)
                    {
                        str = str + tempList[i].m_Id + "_" + tempList[i].m_Tier + "_";
                    }
                    str = str.Substring(0, str.Length - 1);
                    Debug.Log("str is===" + str);
                    // Each currency pack index posts its own item name and tracking event.
                    if (m_currentCardPackSelectedId == 0)
                    {
                        CDMOEventPost.Instance.PostInAppCurrencyInfo("gold", "" + m_currentCardPackSelectedPrice, "buy", "durable", "store", "" + CUserInventory.Instance.UserProfile.Gold, 
                                                                    "" + CUserInventory.Instance.UserProfile.PlayerLevel, 0, "card_pack_bronze", "1", str);
                        Singleton<ShephzMACalls>.Instance.EventTrack("ECONOMY", "GOLD", "CARD_PACK_BRONZE");
                    }
                    else if (m_currentCardPackSelectedId == 1)
                    {
						CDMOEventPost.Instance.PostInAppCurrencyInfo("gold", "" + m_currentCardPackSelectedPrice, "buy", "durable", "store", "" + CUserInventory.Instance.UserProfile.Gold, 
                                                                    "" + CUserInventory.Instance.UserProfile.PlayerLevel, 0, "card_pack_silver", "1", str);
                        Singleton<ShephzMACalls>.Instance.EventTrack("ECONOMY", "GOLD", "CARD_PACK_SILVER");
                    }
                    else if (m_currentCardPackSelectedId == 2)
                    {
                        CDMOEventPost.Instance.PostInAppCurrencyInfo("gold", "" + m_currentCardPackSelectedPrice, "buy", "durable", "store", "" + CUserInventory.Instance.UserProfile.Gold, 
                                                                    "" + CUserInventory.Instance.UserProfile.PlayerLevel, 0, "card_pack_gold", "1", str);
                        Singleton<ShephzMACalls>.Instance.EventTrack("ECONOMY", "GOLD", "CARD_PACK_GOLD");
                    }
                    else if (m_currentCardPackSelectedId == 3)
                    {
                        CDMOEventPost.Instance.PostInAppCurrencyInfo("gold", "" + m_currentCardPackSelectedPrice, "buy", "durable", "store", "" + CUserInventory.Instance.UserProfile.Gold, 
                                                                    "" + CUserInventory.Instance.UserProfile.PlayerLevel, 0, "card_pack_legendary", "1", str);
                        Singleton<ShephzMACalls>.Instance.EventTrack("ECONOMY", "GOLD", "CARD_PACK_LEGENDARY");
                    }
                    CAchievementAndObjectiveManager.Instance.SetValueChange(CAchievementAndObjectiveManager.eObjectiveEventType.GoldInStore, new object[] { m_currentCardPackSelectedPrice });
                    CAchievementAndObjectiveManager.Instance.SetValueChange(CAchievementAndObjectiveManager.eObjectiveEventType.Store, new object[] { CStorePage_new.EPurchaseType.CardPacks });
					if(CAchievementAndObjectiveManager.Instance.ClaimAllJustCompletedObjectives())
					{
						StorageManager.Instance.IsComingForObjectivesAndAchievments = true;
					}
                    GameFSM.UserInventory.AddItemListToInventory(tempList);

                    m_CardpackOpenState = false;
                    m_TopBarScriptScript.StartSilverAnimation();
                    m_TopBarScriptScript.SilverCoinHalfAnimationDone();
                    m_TopBarScriptScript.InitialiseGoldAndDust(CUserInventory.Instance.UserProfile.Gold, CUserInventory.Instance.UserProfile.Dust);

                    // During a sale, a one-time offer whose CardPackId matches this pack's name is
                    // marked used and the user sales are saved.
                    if (SalePopup.Instance.IsSalesOn())
                    {
                        string _productId = string.Empty;
                        if (m_currentCardPackSelectedId == 0)
                        {
                            _productId = "AMATEUR PACK";
                        }
                        else if (m_currentCardPackSelectedId == 1)
                        {
                            _productId = "PRO PACK";
                        }
                        else if (m_currentCardPackSelectedId == 2)
                        {
                            _productId = "PREMIER PACK";
                        }
                        else if (m_currentCardPackSelectedId == 3)
                        {
                            _productId = "SUPER PACK";
                        }
                        
                        Offer _oneTimePurchaseOffer = SalePopup.Instance.Offers.FirstOrDefault(x => x.CardPackId == _productId);
                        if (_oneTimePurchaseOffer != null && _oneTimePurchaseOffer.OneTimePurchase)
                        {
                            int _itemIndex = SalePopup.Instance.Offers.IndexOf(_oneTimePurchaseOffer);
                            CUserInventory.Instance.OfferDataSales.UpdateItem(_itemIndex);
                            StorageManager.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserSales);
                        }
                    }
                }
                break;

            // in app purchase
            case EPurchaseType.GoldBag:
                // Each gold and silver case hides the success popup, arms the wait popup with the
                // product id and bundle sprite, then requests the consumable. The id must match
                // the one OnItemPurchased tests for.
                ShowPurchaseSuccessPopUp(false);
                m_InAppPopup.WaitForInAppResponse("10010", m_GoldSpriteName);
                if (CInAppManager.Instance != null)
                {
                    CInAppManager.Instance.PurchaseConsumable("10010");
                }
                break;
            case EPurchaseType.GoldBox:

                ShowPurchaseSuccessPopUp(false);
                m_InAppPopup.WaitForInAppResponse("10030", m_GoldSpriteName);
                if (CInAppManager.Instance != null)
                {
                    CInAppManager.Instance.PurchaseConsumable("10030");
                }
                break;
            case EPurchaseType.GoldKit:
                ShowPurchaseSuccessPopUp(false);
                m_InAppPopup.WaitForInAppResponse("10020", m_GoldSpriteName);
                if (CInAppManager.Instance != null)
                {
                    CInAppManager.Instance.PurchaseConsumable("10020");
                }
                break;
            case EPurchaseType.GoldPlanet:
                ShowPurchaseSuccessPopUp(false);
                m_InAppPopup.WaitForInAppResponse("10050", m_GoldSpriteName);
                if (CInAppManager.Instance != null)
                {
                    CInAppManager.Instance.PurchaseConsumable("10050");
                }
                break;
            case EPurchaseType.GoldPot:
                ShowPurchaseSuccessPopUp(false);
                m_InAppPopup.WaitForInAppResponse("10060", m_GoldSpriteName);
                if (CInAppManager.Instance != null)
                {
                    CInAppManager.Instance.PurchaseConsumable("10060");
                }
                break;

            case EPurchaseType.GoldStadium:
                ShowPurchaseSuccessPopUp(false);
                m_InAppPopup.WaitForInAppResponse("10040", m_GoldSpriteName);
                if (CInAppManager.Instance != null)
                {
                    CInAppManager.Instance.PurchaseConsumable("10040");
                }
                break;
            case EPurchaseType.InventorySlots:
                // The price is read before BuyInventorySlots(20) runs. The analytics post then
                // looks up the price at the purchased count minus one, read after that call.
                int price = CalculateInventorySlotPrice();
                CUserInventory.Instance.UserProfile.DeductGold(price);
                m_TopBarScriptScript.StartGoldAnimation();
                CAchievementAndObjectiveManager.Instance.SetValueChange(CAchievementAndObjectiveManager.eObjectiveEventType.GoldInStore, new object[] { price });
				if(CAchievementAndObjectiveManager.Instance.ClaimAllJustCompletedObjectives())
				{
					StorageManager.Instance.IsComingForObjectivesAndAchievments = true;
				}
                CUserInventory.Instance.BuyInventorySlots(20);
                CDMOEventPost.Instance.PostInAppCurrencyInfo("gold", "" + CMasterTables.Instance.GetInventorySlotPrice(CUserInventory.Instance.Inventory.PurchasedInventorySlotCount - 1), "buy", "durable", "store", "" + CUserInventory.Instance.UserProfile.Gold, 
                                                            "" + CUserInventory.Instance.UserProfile.PlayerLevel, 2, "inventory_slot_" + CUserInventory.Instance.Inventory.PurchasedInventorySlotCount, "1", string.Empty);
                m_TopBarScriptScript.StartInventorySlotAnimation(false);
                m_TopBarScriptScript.InitialiseInventryCount(CUserInventory.Instance.GetInventoryItemCount(), CUserInventory.Instance.GetInventorySlots());
                // Called again to refresh the confirmation button's price for the next slot
                // purchase.
                CalculateInventorySlotPrice();
                break;
            case EPurchaseType.RemoveAds:
                ShowPurchaseSuccessPopUp(false);
                m_InAppPopup.WaitForInAppResponse("30100_1", string.Empty);
                if (CInAppManager.Instance != null)
                {
                    CInAppManager.Instance.PurchaseNonConsumable("30100_1");
                }
                break;

            //Silver Store Purchase Handling
            case EPurchaseType.SilverKit:
                ShowPurchaseSuccessPopUp(false);
                m_InAppPopup.WaitForInAppResponse("20020", m_GoldSpriteName);
                if (CInAppManager.Instance != null)
                {
                    CInAppManager.Instance.PurchaseConsumable("20020");
                }
                break;

            case EPurchaseType.SilverPot:
                ShowPurchaseSuccessPopUp(false);
                m_InAppPopup.WaitForInAppResponse("20060", m_GoldSpriteName);
                if (CInAppManager.Instance != null)
                {
                    CInAppManager.Instance.PurchaseConsumable("20060");
                }
                break;

            case EPurchaseType.SilverBox:
                ShowPurchaseSuccessPopUp(false);
                m_InAppPopup.WaitForInAppResponse("20030", m_GoldSpriteName);
                if (CInAppManager.Instance != null)
                {
                    CInAppManager.Instance.PurchaseConsumable("20030");
                }
                break;

            case EPurchaseType.SilverUniverse:
                ShowPurchaseSuccessPopUp(false);
                m_InAppPopup.WaitForInAppResponse("20050", m_GoldSpriteName);
                if (CInAppManager.Instance != null)
                {
                    CInAppManager.Instance.PurchaseConsumable("20050");
                }
                break;
        }
    }

    public void InventoryBuyButtonClicked()
    {
        // Compares Gold with the current slot price before opening the confirmation. A shortfall
        // opens the insufficient-gold error, which records the tab for a later return.
        PurchaseType = EPurchaseType.InventorySlots;
        if (CUserInventory.Instance.UserProfile.Gold >= CalculateInventorySlotPrice())
        {
            GameFSM.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_cardBattle_inventory_slot_02, 1f, 1f);
            ShowBuyConfirmationPopUp(true);
        }
        else
        {
            ShowErrorPopupForInsufficientGold();
        }
    }

    /// <summary>
    /// Closes the confirmation and puts the cross-promotion page back. The card list returns for
    /// card purchases, and for slot purchases when the deck management menu is the current state
    /// event.
    /// </summary>
    public void BuyCancelButtonClicked()
    {
        ShowBuyConfirmationPopUp(false);
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect, 1, 1);
        CUIManager.Instance.AddPage(EUIPageId.CROSS_PROMOTION_PAGE);
        if (m_PokktButton != null)
            m_PokktButton.SetActive(false);
        if (PurchaseType == EPurchaseType.Card)
        {
            ShowStoreScroller(true);
        }
        else
        {

            if (PurchaseType == EPurchaseType.InventorySlots && CGameFSM.Instance.m_stateEventCardDeckManagement == CGameState.StateEvents.CardDeckManagementMenu)
            {
                ShowStoreScroller(true);
            }
        }
    }

    /// <summary>
    /// After the in-app pack is granted, draws its cards with index m_currentCardPackSelectedId -
    /// 1, which for pack 4 is the same draw as pack 3. It adds the cards to the inventory and shows
    /// them unopened with OPEN ALL and the back button hidden. Any other type only restores the
    /// cross-promotion page.
    /// </summary>
    public void ShowCardPackFromInAppPurchase()
    {
        if (m_PurchaseType == EPurchaseType.CardPacks)     // inapp card pack epic(Recieved)
        {
            m_InappCardPackList = GetCardsBasedOnCardPackProbability(m_currentCardPackSelectedId - 1);
            GameFSM.UserInventory.AddItemListToInventory(m_InappCardPackList);
            containerScript.SetPlayerList(m_InappCardPackList);
            containerScript.ShowCardPackContainer(2);
            CUIManager.Instance.RemovePage(CUIPage.EUIPageId.CROSS_PROMOTION_PAGE);
            if (m_PokktButton != null)
                m_PokktButton.SetActive(false);
            m_OpenCardPackButtonLabel.text = "OPEN ALL";
            m_CardpackOpenState = true;
            NGUITools.SetActive(m_BackButtonContainer, false);
            // During a sale, a one-time offer for product 10100 is marked used and the sales are
            // saved.
            if (m_currentCardPackSelectedId == 4 && SalePopup.Instance.IsSalesOn())
            {
                Offer _productCheck = SalePopup.Instance.Offers.FirstOrDefault(x => x.ItemId == "10100");
                if (_productCheck != null && _productCheck.OneTimePurchase)
                {
                    int _itemIndex = SalePopup.Instance.Offers.IndexOf(_productCheck);
                    CUserInventory.Instance.OfferDataSales.UpdateItem(_itemIndex);
                    StorageManager.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserSales);
                }
            }
        }
        else           // inapp gold and inventory txn
        {
            CUIManager.Instance.AddPage(EUIPageId.CROSS_PROMOTION_PAGE);
            if (m_PokktButton != null)
                m_PokktButton.SetActive(false);
        }
    }
    /// <summary>
    /// Closing the success popup leads on by type. Card packs show the bought pack with OPEN ALL
    /// and the back button hidden. Cards return to the list. Slot purchases refresh the slot price
    /// and return to the error tab when one was recorded.
    /// </summary>
    public void PurchaseSuccessContinueButtonClicked()
    {
        ShowPurchaseSuccessPopUp(false);
        if (PurchaseType == EPurchaseType.CardPacks)
        {
            containerScript.ShowCardPackContainer(2);

            m_OpenCardPackButtonLabel.text = "OPEN ALL";
            m_CardpackOpenState = true;
            NGUITools.SetActive(m_BackButtonContainer, false);
        }
        else if (PurchaseType == EPurchaseType.Card)
        {
            CUIManager.Instance.AddPage(EUIPageId.CROSS_PROMOTION_PAGE);
            if (m_PokktButton != null)
                m_PokktButton.SetActive(false);
            ShowStoreScroller(true);
        }
        else if (PurchaseType == EPurchaseType.InventorySlots)
        {
            CUIManager.Instance.AddPage(EUIPageId.CROSS_PROMOTION_PAGE);
            if (m_PokktButton != null)
                m_PokktButton.SetActive(false);
            m_InventorySlot_Price_Label.text = "" + CalculateInventorySlotPrice();

            if (isFromError)
            {
                m_SelectedTabId = m_ErrorTimeTabId;
                SetupInitialPageSetup(m_SelectedTabId);
            }

        }
    }
    /// <summary>
    /// The first tap opens every card. Once all are open, a tap hands back to the tutorial when
    /// StoreCardPackBuy is complete, or otherwise leaves for team management.
    /// </summary>
    public void OpenAllCards()
    {
        if (containerScript != null)
        {
            if (containerScript.IsAllCardOpened())
            {
                if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails,
                                CFTUEManager.eFTUEState.StoreCardPackBuy,
                                CFTUEManager.eFTUEStateStatus.Complete))
                {
                    DebugUtils.Log("CARD PACK ENABLED STORE");
                    containerScript.ShowCardPackContainer(1);
                    NGUITools.SetActive(m_BackButtonContainer, true);
                    GameFSM.FTUEManager.EventRaiseForShow();
                }
                else if (containerScript.IsAllCardOpened())
                {
                    m_CardpackOpenState = false;
                    SwitchCardPack(true);
                    GameFSM.CurrentGameMode = CGameFSM.EGameMode.ManageTeam;
                    GameFSM.TransitionTo(CGameState.StateEvents.TEAMMANAGEMENT_STATE);
                }
            }
            else
            {
                containerScript.OpenAllCards();
                DebugUtils.Log("OPENING ALL CARDS");
                NGUITools.SetActive(m_BackButtonContainer, false);
            }
        }
    }

    /// <summary>
    /// Price of the next slot purchase, looked up by the number of purchases so far. It also writes
    /// that price onto the confirmation button, so calling it changes the popup text.
    /// </summary>
    public int CalculateInventorySlotPrice()
    {
        int price = CMasterTables.Instance.GetInventorySlotPrice(CUserInventory.Instance.Inventory.PurchasedInventorySlotCount);
        m_BuyConfirmation_PopUp.GetComponent<CBuyConfirmationScript>().SetBuyButtonData("" + price, CGameConstants.CurrenySprite.Goldbar);
        return price;
    }

    public void NoInventoryBurnCardsButtonClicked()
    {
    }

    /// <summary>
    /// Closing the error brings the card list back when a card purchase was pending.
    /// </summary>
    public void PopUpErrorCancelButtonClicked()
    {
        ShowErrorPopup(false);
        if (PurchaseType == EPurchaseType.Card)
        {
            ShowStoreScroller(true);
        }
    }

    #region POPUPS


    /// <summary>
    /// Shows or hides the error popup, and the error sound plays either way. Showing removes the
    /// cross-promotion page and sets which sections and texts the popup holds; hiding puts the page
    /// back.
    /// </summary>
    public void ShowErrorPopup(bool a_Show, bool a_burn = false, bool a_gold = false, bool a_slot = false, string a_Msg = null, string a_Title = null, bool a_silver = false)
    {
        GameFSM.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_cardBattle_insufficient_currency_03, 1f, 1f);
        NGUITools.SetActive(m_Error_PopUp.gameObject, a_Show);

        if (a_Show)
        {
            CUIManager.Instance.RemovePage(CUIPage.EUIPageId.CROSS_PROMOTION_PAGE);
            if (m_PokktButton != null)
                m_PokktButton.SetActive(false);
            CPopUpErrorScript tempContentHandler = m_Error_PopUp.gameObject.GetComponent<CPopUpErrorScript>();
            if (tempContentHandler != null)
            {
                tempContentHandler.ShowBurnCardPopUpError(a_burn);
                tempContentHandler.ShowBuyGoldPopUpError(a_gold);
                tempContentHandler.ShowBuyInventoryPopUpError(a_slot);

                tempContentHandler.SetErrorMessage(a_Msg);
                tempContentHandler.SetErrorTitle(a_Title);
                tempContentHandler.ShowLackOfSilverError(a_silver);
            }
        }
        else
        {

            CUIManager.Instance.AddPage(CUIPage.EUIPageId.CROSS_PROMOTION_PAGE);
            if (m_PokktButton != null)
                m_PokktButton.SetActive(false);
        }
    }

    /// <summary>
    /// Burn-card choice: closes the error and goes through the main menu into team management.
    /// </summary>
    public void BurnCardpopUpError()
    {
        ShowErrorPopup(false);
        GameFSM.m_stateEventCardDeckManagement = CGameState.StateEvents.TEAMMANAGEMENT_STATE;
        GameFSM.CurrentGameMode = CGameFSM.EGameMode.ManageTeam;
        GameFSM.MainMenuCallBack();
    }

    /// <summary>
    /// Buy-gold choice: closes the error and opens the Gold tab unless it is already shown.
    /// </summary>
    public void BuyGoldPopUpError()
    {
        ShowErrorPopup(false);

        AddGoldButtonClicked();
    }

    /// <summary>
    /// Buy-slot choice: closes the error and opens the Inventory tab unless it is already shown.
    /// </summary>
    public void BuyInventorySlotPopUpError()
    {
        ShowErrorPopup(false);
        AddInventoryButtonClicked();
    }

    public void UpdateTopBar()
    {
        if (m_TopBarScriptScript != null)
        {
            m_TopBarScriptScript.UpdateTopBar();
        }
    }

    public void ShowErrorPopupForInsufficientGold()
    {
        // PC builds leave out the buy-gold section and advise playing matches; other builds
        // include it. Both record the current tab and set isFromError, so a later successful
        // purchase returns there.
        if (CDebugSettings.Instance.RunningForPCBuild)
        {
            ShowErrorPopup(true, false, false, false, "YOU DO NOT HAVE ENOUGH GOLD. PLEASE PLAY MORE MATCHES TO GET GOLD REWARDS.", "INSUFFICIENT GOLD");
        }
        else
        {
            ShowErrorPopup(true, false, true, false, "YOU DO NOT HAVE ENOUGH GOLD. PLEASE TRY TO BUY SOME GOLD.", "INSUFFICIENT GOLD");
        }
        CDMOEventPost.Instance.PostPageView("insufficient_gold", "store_" + CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel());
        m_ErrorTimeTabId = m_SelectedTabId;
        isFromError = true;
    }

    public void ShowErrorPopupForInsufficientSilver()
    {
        // Only the last flag, the silver section, is set, and no page view is posted.
        ShowErrorPopup(true, false, false, false, "YOU DO NOT HAVE ENOUGH SILVER. GET MORE SILVER BY SELLING SOME CARDS.", "INSUFFICIENT SILVER", true);
        m_ErrorTimeTabId = m_SelectedTabId;
        isFromError = true;
    }

    public void ShowErrorPopupForInsufficientInventorySlots()
    {
        // Shows the burn-card and buy-slot sections together, and records the tab for a later
        // return.
        ShowErrorPopup(true, true, false, true, "YOU HAVE INSUFFICIENT INVENTORY SPACE TO HOLD ALL THESE CARDS. BUY MORE SPACE FROM THE STORE.", "INSUFFICIENT SLOT");
        CDMOEventPost.Instance.PostPageView("insufficient_slots", "store_" + CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel());
        m_ErrorTimeTabId = m_SelectedTabId;
        isFromError = true;
    }

    #endregion POPUPS

    public void OnCloseButtonClicked()
    {
        ShowErrorPopup(false);
        ShowPlayerDetailPopup(false);
    }

    public void OnTapAndHoldButton(int c_id)
    {
        // c_id is not read; the detail popup is simply opened.
        ShowPlayerDetailPopup(true);
    }


    /// <summary>
    /// While the detail popup is open, the card list is hidden and the cross-promotion page
    /// removed; closing reverses both.
    /// </summary>
    private void ShowPlayerDetailPopup(bool a_Show)
    {
        if (a_Show)
        {
            CUIManager.Instance.RemovePage(CUIPage.EUIPageId.CROSS_PROMOTION_PAGE);
            if (m_PokktButton != null)
                m_PokktButton.SetActive(false);
        }
        else
        {
            CUIManager.Instance.AddPage(CUIPage.EUIPageId.CROSS_PROMOTION_PAGE);
            if (m_PokktButton != null)
                m_PokktButton.SetActive(false);
        }
        ShowStoreScroller(!a_Show);
        m_PlayerDetailPopup.SetActive(a_Show);
    }

    /// <summary>
    /// Shows or hides the confirmation popup; when showing, it enables the section for PurchaseType
    /// and writes its price. The selected card's price is written first whenever a card is
    /// selected, whatever the type. Later SetBuyButtonData calls in the branches below, or by the
    /// caller afterwards, decide the final text.
    /// </summary>
    public void ShowBuyConfirmationPopUp(bool a_Show)
    {
        if (m_PurchaseCardPackConfirmationNoThanksButton_BG.GetComponent<UISprite>() != null)
        {
            m_PurchaseCardPackConfirmationNoThanksButton_BG.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
        }
        if (m_PurchaseCardPackConfirmationNoThanksButton_Label.GetComponent<UILabel>() != null)
        {
            m_PurchaseCardPackConfirmationNoThanksButton_Label.GetComponent<UILabel>().color = new Color(1, 1, 1, 1);
        }
        NGUITools.SetActive(m_BuyConfirmation_PopUp.gameObject, a_Show);
        CBuyConfirmationScript buyCardPopupHandler = m_BuyConfirmation_PopUp.GetComponent<CBuyConfirmationScript>();
        if (CCardCDMHandler.selectedCard != null)
        {
            m_BuyConfirmation_PopUp.GetComponent<CBuyConfirmationScript>().SetBuyButtonData("" + CCardCDMHandler.selectedCard.getCardData().getPlayerData().CurrentBuyPrice, (CGameConstants.CurrenySprite)CCardCDMHandler.selectedCard.getCardData().getPlayerData().m_BuyCurrencyType);
        }
        if (a_Show)
        {
            CUIManager.Instance.RemovePage(CUIPage.EUIPageId.CROSS_PROMOTION_PAGE);
            if (m_PokktButton != null)
                m_PokktButton.SetActive(false);
            if (PurchaseType == EPurchaseType.Card)
            {
                ShowStoreScroller(false);
                if (buyCardPopupHandler != null)
                    buyCardPopupHandler.EnableComponents(true, false, false, false, false,false);
            }
            else
            {
                if (PurchaseType == EPurchaseType.CardPacks)
                {
                    if (buyCardPopupHandler != null)
                        buyCardPopupHandler.EnableComponents(false, false, true, false, false,false);
                    // In the ResultPageDetails tutorial status, the no-thanks button loses its
                    // collider and is greyed to 0.259, so it cannot be tapped.
                    if (GameFSM.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.ResultPageDetails)
                    {
                        if (m_PurchaseCardPackConfirmationNoThanksButton.GetComponent<BoxCollider>() != null)
                        {
                            m_PurchaseCardPackConfirmationNoThanksButton.GetComponent<BoxCollider>().enabled = false;
                        }
                        if (m_PurchaseCardPackConfirmationNoThanksButton_BG.GetComponent<UISprite>() != null)
                        {
                            m_PurchaseCardPackConfirmationNoThanksButton_BG.GetComponent<UISprite>().color = new Color(0.259f, 0.259f, 0.259f, 1f);
                        }
                        if (m_PurchaseCardPackConfirmationNoThanksButton_Label.GetComponent<UILabel>() != null)
                        {
                            m_PurchaseCardPackConfirmationNoThanksButton_Label.GetComponent<UILabel>().color = new Color(0.259f, 0.259f, 0.259f, 1f);
                        }
                    }
                }
                else
                {
                    if (PurchaseType == EPurchaseType.InventorySlots)
                    {
                        if (buyCardPopupHandler != null)
                        {
                            buyCardPopupHandler.EnableComponents(false, false, false, true, false,false);
                            m_BuyConfirmation_PopUp.GetComponent<CBuyConfirmationScript>().SetBuyButtonData("" + CalculateInventorySlotPrice(), CGameConstants.CurrenySprite.Goldbar);
                        }
                    }
                    else
                    {
                        // Gold bundles read the price label and sprite name of the button at
                        // selectedGoldButtonId. That index must lie within both the created
                        // buttons and the sprite name array.
                        if (PurchaseType == EPurchaseType.GoldBag || PurchaseType == EPurchaseType.GoldBox || PurchaseType == EPurchaseType.GoldKit || PurchaseType == EPurchaseType.GoldPlanet || PurchaseType == EPurchaseType.GoldStadium || PurchaseType == EPurchaseType.GoldPot)
                        {
                            if (buyCardPopupHandler != null)
                            {
                                buyCardPopupHandler.EnableComponents(false, true, false, false, false,false);
                                CGoldButtonsContents tempContentHandler = m_ListGoldButtonObject[selectedGoldButtonId].GetComponent<CGoldButtonsContents>();
                                buyCardPopupHandler.UpdateGoldElements(tempContentHandler);
                                m_GoldSpriteName = tempContentHandler.GoldSpriteName[selectedGoldButtonId];

                                DebugUtils.Log("PRICE TAG======> " + tempContentHandler.M_PriceLabel.text);
                                m_BuyConfirmation_PopUp.GetComponent<CBuyConfirmationScript>().SetBuyButtonData(tempContentHandler.M_PriceLabel.text, CGameConstants.CurrenySprite.Goldbar);
                            }
                        }
                        else
                        {
                            // Silver bundles do the same through CSilverButtonsContents, storing
                            // the sprite in m_GoldSpriteName, which the silver purchase cases pass
                            // to the wait popup.
                            if (PurchaseType == EPurchaseType.SilverBox || PurchaseType == EPurchaseType.SilverKit || PurchaseType == EPurchaseType.SilverPot || PurchaseType == EPurchaseType.SilverUniverse)
                            {
                                if (buyCardPopupHandler != null)
                                {
                                    buyCardPopupHandler.EnableComponents(false, false,false, false, false, true);
                                    CSilverButtonsContents tempContentHandler = m_ListSilverButtonObject[selectedSilverButtonId].GetComponent<CSilverButtonsContents>();
                                    buyCardPopupHandler.UpdateSilverElements(tempContentHandler);
                                    m_GoldSpriteName = tempContentHandler.SilverSpriteName[selectedSilverButtonId];

                                    DebugUtils.Log("PRICE TAG======> " + tempContentHandler.M_PriceLabel.text);
                                    m_BuyConfirmation_PopUp.GetComponent<CBuyConfirmationScript>().SetBuyButtonData(tempContentHandler.M_PriceLabel.text, CGameConstants.CurrenySprite.Goldbar);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Names the purchase in the success popup: fixed names for bundles, slots and pack indexes 0
    /// to 4, and the card's display name for a single card. Types without a case leave the name
    /// empty.
    /// </summary>
    public void ShowPurchaseSuccessPopUp(bool a_Show)
    {
        NGUITools.SetActive(m_PurchaseSuccessed_PopUp.gameObject, a_Show);

        if (a_Show)
        {
            CPurchaseSuccessfullScript tempsuccess = m_PurchaseSuccessed_PopUp.GetComponent<CPurchaseSuccessfullScript>();
            if (tempsuccess != null)
            {
                tempsuccess.m_OkButtonLabel.text = "OK";
                string str = string.Empty;
                switch (PurchaseType)
                {
                    case EPurchaseType.GoldBag:
                        str = "BAG OF GOLD";
                        break;

                    case EPurchaseType.GoldBox:
                        str = "BOX OF GOLD";
                        break;

                    case EPurchaseType.GoldKit:
                        str = "KIT OF GOLD";
                        break;

                    case EPurchaseType.GoldPot:
                        str = "POT OF GOLD";
                        break;

                    case EPurchaseType.GoldPlanet:
                        str = "UNIVERSE OF GOLD";
                        break;

                    case EPurchaseType.Card:
                        str = CCardCDMHandler.selectedCard.getCardData().getPlayerData().m_DisplayName;
                        break;

                    case EPurchaseType.InventorySlots:
                        str = "Inventory Slots";
                        break;

                    case EPurchaseType.CardPacks:
                        switch (m_currentCardPackSelectedId)
                        {
                            case 0:
                                str = "AMATEUR PACK";
                                break;

                            case 1:
                                str = "PRO PACK";
                                break;

                            case 2:
                                str = "PREMIER PACK";
                                break;

                            case 3:
                                str = "SUPER PACK";
                                break;

                            case 4:
                                str = "EPIC PACK";
                                break;
                        }
                        break;
                    case EPurchaseType.SilverBox:
                        str = "BOX OF SILVER";
                        break;

                    case EPurchaseType.SilverKit:
                        str = "KIT OF SILVER";
                        break;

                    case EPurchaseType.SilverPot:
                        str = "POT OF SILVER";
                        break;

                    case EPurchaseType.SilverUniverse:
                        str = "UNIVERSE OF SILVER";
                        break;
                }
                tempsuccess.ShowPurchaseSuccessfulPopup(str);
            }
        }
    }
    public void ShowStoreScroller(bool a_Show)
    {
        NGUITools.SetActive(cardGrid.gameObject, a_Show);
    }

    public void SetBuyPlayerData(CPlayerData a_PlayerData, CCardData a_CardData)
    {
        m_PlayerDataToBuyRef = a_PlayerData;
        m_CardDataToBuyRef = a_CardData;
    }

    /// <summary>
    /// Drops the last 11 characters of the clicked button's string form, leaving the tier name the
    /// switch compares. All maps to -1, Bronze 0, Silver 1, Gold 2, Platinum 3 and Legendary 4. An
    /// unmatched name keeps the previous tier but still reloads the list.
    /// </summary>
    public void OnTierSelected()
    {
        string tempTierName = UIButton.current.ToString().Remove(UIButton.current.ToString().Length - 11);
        ToggleTierCombo();

        selectedTierLbl.text = tempTierName.ToUpper();
        switch (tempTierName)
        {
            case "All":
                m_tierComboValue = -1;
                selectedTierLbl.text = "ALL TIER";
                break;

            case "Bronze":
                m_tierComboValue = 0;
                break;

            case "Silver":
                m_tierComboValue = 1;
                break;

            case "Gold":
                m_tierComboValue = 2;
                break;

            case "Platinum":
                m_tierComboValue = 3;
                break;

            case "Legendary":
                m_tierComboValue = 4;
                break;
            default:
                break;
        }

        // Reloads the card list with the current country and the new tier together.
        ClearAndLoadSubTeamDetails(CMasterTables.Instance.GetPlayerDataList(CUserInventory.CardFilter.TeamTier, m_countryComboValue, m_tierComboValue));

    }

    /// <summary>
    /// Open state of the tier dropdown. ToggleTierCombo flips it, so each call opens or closes the
    /// list.
    /// </summary>
    private bool isTierEnable = true;

    public void ToggleTierCombo()
    {
        isTierEnable = !isTierEnable;
        tierScrollBar.SetActive(isTierEnable);
        tierScrollBG.SetActive(isTierEnable);
    }

    private bool isCountryEnable = true;

    /// <summary>
    /// Id 0 means all countries; any other id k labels the filter with team k - 1. Example: c_id 3
    /// shows TeamName[2, 0] and filters by 3. Each call also toggles the country dropdown.
    /// </summary>
    public void OnCountrySelected(int c_id)
    {
        ToggleCountryCombo();
        
        if (c_id == 0)
        {
            selectedCountryLbl.text = "ALL COUNTRY";
        }
        else
        {
            selectedCountryLbl.text = CGameSettings.TeamName[c_id - 1, 0];
        }

        // Subtracting and then adding one maps 0 to -1 and leaves every other id unchanged.
        m_countryComboValue = c_id - 1;
        if (m_countryComboValue >= 0)
        {
            m_countryComboValue += 1;
        }

        ClearAndLoadSubTeamDetails(CMasterTables.Instance.GetPlayerDataList(CUserInventory.CardFilter.TeamTier, m_countryComboValue, m_tierComboValue));
    }

    public void ToggleCountryCombo()
    {
        isCountryEnable = !isCountryEnable;
        countryScrollBar.SetActive(isCountryEnable);
        countryScrollBG.SetActive(isCountryEnable);
    }

    /// <summary>
    /// loads the given player cards into the card scroll view
    /// </summary>
    /// <param name="p_list"></param>
    private void ClearAndLoadSubTeamDetails(List<CPlayerData> p_list)
    {
        cardScrollView.CreateCardList(p_list);
    }

    /// <summary>
    /// Creates TOTAL_TEAMS + 1 entries, one for all countries followed by one per team, appending
    /// to any existing list.
    /// </summary>
    private void LoadCountryListButtons()
    {
        if (m_CountryNamesList == null)
        {
            m_CountryNamesList = new List<CCountryName>();
        }
        m_CountryNamesList.Add(NGUITools.AddChild(countryGrid.gameObject, m_CountryGridElement).GetComponent<CCountryName>());
        for (int i = 0; i < CGameSettings.TOTAL_TEAMS; i++)
        {
            m_CountryNamesList.Add(NGUITools.AddChild(countryGrid.gameObject, m_CountryGridElement).GetComponent<CCountryName>());
        }
    }

    /// <summary>
    /// Labels entry 0 ALL and entry i with team i - 1, stores i as c_id, and binds a delegate that
    /// passes c_id to OnCountrySelected on click.
    /// </summary>
    private void UpdateCountryData()
    {
        for (int i = 0; i < m_CountryNamesList.Count; i++)
        {
            if (i == 0)
            {
                m_CountryNamesList[i].c_name.text = "ALL";
            }
            else
            {
                m_CountryNamesList[i].c_name.text = CGameSettings.TeamName[i - 1, 0];
            }
            m_CountryNamesList[i].c_id = i;
            EventDelegate temp = new EventDelegate(this, "OnCountrySelected");
            temp.parameters[0] = new EventDelegate.Parameter(m_CountryNamesList[i], "c_id");
            m_CountryNamesList[i].AddEventDelegate(temp);
        }
    }

    /// <summary>
    /// Binds OnTierSelected to each tier entry with no parameter, since OnTierSelected reads the
    /// clicked button itself.
    /// </summary>
    private void UpdateTierData()
    {
        for (int i = 0; i < m_TierNamesList.Count; i++)
        {
            EventDelegate temp = new EventDelegate(this, "OnTierSelected");
            m_TierNamesList[i].AddEventDelegate(temp);
        }
    }
    #endregion

    #region ON AddButtons

    public void AddGoldButtonClicked()
    {
        // Switches only when a different tab is shown.
        if (m_SelectedTabId != EStoreTabId.Gold)
        {
            SetupInitialPageSetup(EStoreTabId.Gold);
        }
    }

    public void AddInventoryButtonClicked()
    {
        // Switches to Inventory only when another tab is shown.
        if (m_SelectedTabId != EStoreTabId.Inventory)
        {
            SetupInitialPageSetup(EStoreTabId.Inventory);
        }
    }

    #endregion ON AddButtons

    #region InApp stuff

    /// <summary>
    /// Handles the in-app manager's result: element 0 is the product id, 1 the success flag and 2
    /// an error or null. During a sale, a one-time offer for the product is marked used before
    /// success is checked. Success credits silver or gold, or confirms the pack for 10100, then
    /// saves the profile behind a wait page.
    /// </summary>
    public void OnItemPurchased(object[] a_arrObj)
    {
        DebugUtils.Log("=====store=======>OnItemPurchased : a_object.Length = " + a_arrObj.Length);

        string l_ProductId = a_arrObj[0].ToString();
        bool l_DidSucceed = (bool)a_arrObj[1];

        if (SalePopup.Instance.IsSalesOn())
        {
            Offer _oneTimePurchaseOffer = SalePopup.Instance.Offers.FirstOrDefault(x => x.ItemId == l_ProductId);
            if (_oneTimePurchaseOffer != null && _oneTimePurchaseOffer.OneTimePurchase)
            {
                int _itemIndex = SalePopup.Instance.Offers.IndexOf(_oneTimePurchaseOffer);
                CUserInventory.Instance.OfferDataSales.UpdateItem(_itemIndex);
                StorageManager.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserSales);
            }
        }
        string l_Error = string.Empty;
        // m_productList_IAP must be non-null here. The matching product supplies the price and
        // currency code for the payment report.
        IAPProduct temCurreny = m_productList_IAP.FirstOrDefault(item => item.productId == l_ProductId);
        DebugUtils.Log("=====store=======>OnItemPurchased : a_ProductId = " + l_ProductId + " : a_DidSucceed = " + l_DidSucceed + " : a_Error = " + l_Error);
        if (l_DidSucceed)
        {
            if (l_ProductId == "30100_1")
            {
            }
            else if (l_ProductId == "20030" || l_ProductId == "20020" || l_ProductId == "20060" || l_ProductId == "20050")
            {
                // The silver amount comes from selectedSilverButtonId, not from the product id, so
                // the index stored at click time must still belong to this purchase. Example:
                // button 2 credits InAppSilver[2] for product 20030.
                int numSilver = CMasterTables.Instance.EconomyValuesInstance.InAppSilver[selectedSilverButtonId];
                DebugUtils.Log("=====store=======>selectedSilverButtonId :  " + selectedSilverButtonId + "  numSilver = " + numSilver);
                CGameFSM.Instance.AddGoldAndDust(0, numSilver);

                m_TopBarScriptScript.StartSilverAnimation();
                m_TopBarScriptScript.SilverCoinHalfAnimationDone();
                
                m_TopBarScriptScript.InitialiseGoldAndDust(CUserInventory.Instance.UserProfile.Gold, CUserInventory.Instance.UserProfile.Dust);
                UpdateSilverButtonDetails();
                switch (selectedSilverButtonId)
                {
                    case 0:
                        m_InAppPopup.InAppResponsePositive("Kit of silver");
                        CDMOEventPost.Instance.PostPaymentInfo("kit_of_silver", "" + qtysilver[selectedSilverButtonId], temCurreny.price, temCurreny.currencyCode, "silver");
                        Singleton<ShephzMACalls>.Instance.IAPEventCall("Kit of silver", temCurreny.price);
                        break;

                    case 1:
                        m_InAppPopup.InAppResponsePositive("Pot of silver");
                        CDMOEventPost.Instance.PostPaymentInfo("pot_of_silver", "" + qtysilver[selectedSilverButtonId], temCurreny.price, temCurreny.currencyCode, "silver");
                        Singleton<ShephzMACalls>.Instance.IAPEventCall("Pot of silver", temCurreny.price);
                        break;

                    case 2:
                        m_InAppPopup.InAppResponsePositive("Box of silver");
                        CDMOEventPost.Instance.PostPaymentInfo("box_of_silver", "" + qtysilver[selectedSilverButtonId], temCurreny.price, temCurreny.currencyCode, "silver");
                        Singleton<ShephzMACalls>.Instance.IAPEventCall("Box of silver", temCurreny.price);
                        break;

                    case 3:
                        m_InAppPopup.InAppResponsePositive("Universe of silver");
                        CDMOEventPost.Instance.PostPaymentInfo("universe_of_silver", "" + qtysilver[selectedSilverButtonId], temCurreny.price, temCurreny.currencyCode, "silver");
                        Singleton<ShephzMACalls>.Instance.IAPEventCall("Universe of silver", temCurreny.price);
                        break;
                }
                // Returns to the tab recorded by an earlier insufficient-funds error.
                if (isFromError)
                {
                    m_SelectedTabId = m_ErrorTimeTabId;
                    SetupInitialPageSetup(m_SelectedTabId);
                }
            }
            else if (l_ProductId != "10100")
            {
                // Every other id except 10100 is credited as gold, from InAppGold at
                // selectedGoldButtonId.
                int numGold = CMasterTables.Instance.EconomyValuesInstance.InAppGold[selectedGoldButtonId];
                DebugUtils.Log("=====store=======>selectedGoldButtonId :  " + selectedGoldButtonId + "  numGold = " + numGold);

                CGameFSM.Instance.AddGoldAndDust(numGold, 0);

                m_TopBarScriptScript.StartGoldAnimation();
                m_TopBarScriptScript.GoldGlowAnimationHalfDone();

                m_TopBarScriptScript.InitialiseGoldAndDust(CUserInventory.Instance.UserProfile.Gold, CUserInventory.Instance.UserProfile.Dust);

                switch (selectedGoldButtonId)
                {
                    case 0:
                        m_InAppPopup.InAppResponsePositive("Bag of gold");
                        CDMOEventPost.Instance.PostPaymentInfo("bag_of_gold", "" + qty[selectedGoldButtonId], temCurreny.price, temCurreny.currencyCode, "gold");
                        Singleton<ShephzMACalls>.Instance.IAPEventCall("Bag of gold", temCurreny.price);
                        break;

                    case 1:
                        m_InAppPopup.InAppResponsePositive("Kit of gold");
                        CDMOEventPost.Instance.PostPaymentInfo("kit_of_gold", "" + qty[selectedGoldButtonId], temCurreny.price, temCurreny.currencyCode, "gold");
                        break;

                    case 3:
                        m_InAppPopup.InAppResponsePositive("Box of gold");
                        CDMOEventPost.Instance.PostPaymentInfo("box_of_gold", "" + qty[selectedGoldButtonId], temCurreny.price, temCurreny.currencyCode, "gold");
                        Singleton<ShephzMACalls>.Instance.IAPEventCall("Bag of gold", temCurreny.price);
                        break;

                    case 2:
                        m_InAppPopup.InAppResponsePositive("Pot of gold");
                        CDMOEventPost.Instance.PostPaymentInfo("pot_of_gold", "" + qty[selectedGoldButtonId], temCurreny.price, temCurreny.currencyCode, "gold");
                        Singleton<ShephzMACalls>.Instance.IAPEventCall("Pot of gold", temCurreny.price);
                        break;

                    case 4:
                        m_InAppPopup.InAppResponsePositive("Universe of gold");
                        CDMOEventPost.Instance.PostPaymentInfo("universe_of_gold", "" + qty[selectedGoldButtonId], temCurreny.price, temCurreny.currencyCode, "gold");
                        Singleton<ShephzMACalls>.Instance.IAPEventCall("Universe of gold", temCurreny.price);
                        break;
                }
                UpdateGoldButtonDetails();
                if (isFromError)
                {
                    m_SelectedTabId = m_ErrorTimeTabId;
                    SetupInitialPageSetup(m_SelectedTabId);
                }
            }
            else
            {
                // The in-app pack is only confirmed and saved here; its cards are drawn in
                // ShowCardPackFromInAppPurchase.
                m_InAppPopup.InAppResponsePositive("Epic Cardpack");
                CUIManager.Instance.RemovePage(CUIPage.EUIPageId.CROSS_PROMOTION_PAGE);
                StorageManager.Instance.IsStoringInAppPurcahseData = true;
                CUIManager.Instance.AddPage(CUIPage.EUIPageId.NETWORK_CALLBACK_WAIT);
                StorageManager.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
                CDMOEventPost.Instance.PostPaymentInfo("card_pack_epic", "1", temCurreny.price, temCurreny.currencyCode, "cardpack");
            }
            // After any success branch, the in-app storing flag is set and the profile is saved
            // behind a wait page.
            StorageManager.Instance.IsStoringInAppPurcahseData = true;
            CUIManager.Instance.AddPage(CUIPage.EUIPageId.NETWORK_CALLBACK_WAIT);
            StorageManager.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
        }
        else if (a_arrObj[2] != null)
        {
            // Only a failure that carries an error object is reported; one without an error does
            // nothing.
            l_Error = a_arrObj[2].ToString();
            m_InAppPopup.ErrorInAppResponse(l_Error);
            GameFSM.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_cardBattle_insufficient_currency_03, 1f, 1f);
        }
    }

    public void OpenProfilePage()
    {
        GameFSM.OpenProfilePageClicked();
    }

    #endregion InApp stuff

    #region FTUE START SEQUENCE

    /// <summary>
    /// Waits for the end of the frame before raising the tutorial show event.
    /// </summary>
    private IEnumerator FTUEEventRaiseForShowInNextFrame()
    {
        yield return new WaitForEndOfFrame();
        GameFSM.FTUEManager.EventRaiseForShow();
    }
    #endregion FTUE START SEQUENCE

    private void ShowProductListNullPopUp()
    {
        // Opens the generic popup; ProductListNullPopup fills it once the page exists.
        CUIManager.Instance.AddPage(EUIPageId.GENERIC_POPUP, ProductListNullPopup);
    }

    /// <summary>
    /// Info popup with the cancel button hidden, leaving a single way to close it.
    /// </summary>
    public void ProductListNullPopup(CUIPage a_page)
    {
        string message = "Could not fetch product detail. Please try again later.";
        string title = "CONNECTION LOST";
        CGenericPopupPage genericPopupPage = a_page as CGenericPopupPage;
        genericPopupPage.ShowPopUp(message, CGenericPopupPage.eMessageType.Info, title,
                                       CGenericPopupPage.EPopupId.PopUp4, CGenericPopupPage.EPopupType.Other);
        genericPopupPage.m_CancleButton.SetActive(false);
    }

    #region PROMO OFFER RELATED

    /// <summary>
    /// Shows the offer tag only when the current promo links to the inventory store tab. No promo
    /// counts as NONE and hides the tag.
    /// </summary>
    public void ActivateOfferTag()
    {
        PromoCampaign.StoreLink storeTabData = CGameFSM.Instance.m_PromoValue != null ? CGameFSM.Instance.m_PromoValue.m_buttonActionForStore : PromoCampaign.StoreLink.NONE;

        switch (storeTabData)
        {
            case PromoCampaign.StoreLink.STORE_INVENTORY:
                m_OfferTagHandlerScript.ActivateOfferTag();
                m_OfferTagHandlerScript.UpdateOfferTextElements(null);
                break;
            default:
                m_OfferTagHandlerScript.DeactivateOfferTag();
                break;
        }
    }

    /// <summary>
    /// Shows the remove-ads sale badge with its discount text when a mode named NoAds has its sale
    /// on. If several modes match, the last one's text remains.
    /// </summary>
    public void SaleForModes()
    {
        for (int i = 0; i < SalePopup.Instance.Modes.Count; i++)
        {
            if(SalePopup.Instance.Modes[i].ProductName == "NoAds" && SalePopup.Instance.Modes[i].IsSaleOn)
            {
                RemoveAdsBadgh.SetActive(true);
                RemoveAdssaleLabel.text = SalePopup.Instance.Modes[i].DiscountPercentageText;
            }
        }
    }


    #endregion PROMO OFFER RELATED

    #region POKKT RELATED CODES

    /// <summary>
    /// Opens the offer wall. If it is unavailable, the connectivity popup appears only when
    /// offline. If it is available but the device is offline, the connectivity popup appears and
    /// nothing opens.
    /// </summary>
    public void PokktButtonClicked()
    {
        if (!MBSingleton<PokktHandler>.Instance.IsOfferWallAvailable())
        {
            if (!NetworkManager.Instance.IsOnline)
            {
                GameFSM.SetGenericPopupForLossOfInternetConnectivity(null);
            }
            return;
        }

        if (!NetworkManager.Instance.IsOnline)
        {
            GameFSM.SetGenericPopupForLossOfInternetConnectivity(null);
            return;
        }
        MBSingleton<PokktHandler>.Instance.GetOfferWall();
    }

    #endregion POKKT RELATED CODES
    #region
    /// <summary>
    /// Popup state accessors for other pages, read through the NGUI getter.
    /// </summary>
    public bool IsBuyConfirmationPopupActive()
    {
        return NGUITools.GetActive(m_BuyConfirmation_PopUp);
    }
    public bool IsPurchaseSuccessPopupActive()
    {
        return NGUITools.GetActive(m_PurchaseSuccessed_PopUp);
    }
    public bool IsErrorPopupActive()
    {
        return NGUITools.GetActive(m_Error_PopUp);
    }
    public bool IsPlayerDetailPopupActive()
    {
        // Reads activeSelf, the popup's own active flag.
        return m_PlayerDetailPopup.activeSelf;
    }
    /// <summary>
    /// Goes through BuyCancelButtonClicked, which closes the popup and restores the page behind it
    /// whatever value is passed.
    /// </summary>
    public void SetBuyConfirmationPopupActive(bool active)
    {
        BuyCancelButtonClicked();
    }
    public void SetPurchaseSuccessPopupActive(bool active)
    {
        NGUITools.SetActive(m_PurchaseSuccessed_PopUp, active);
    }
    public void SetErrorPopupActive(bool active)
    {
        NGUITools.SetActive(m_Error_PopUp, active);
    }
    public void SetPlayerDetailPopupActive(bool active)
    {
        m_PlayerDetailPopup.SetActive(active);
    }
    #endregion
}
