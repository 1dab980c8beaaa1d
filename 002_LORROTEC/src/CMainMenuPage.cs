using System.Collections.Generic;
using System.Collections;
using System;
using System.IO;
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.user;

/// <summary>
/// C main menu page.
/// </summary>
public class CMainMenuPage : CUIPage, App42CallBack
{

    /// <summary>
    /// The leaderboard button.
    /// </summary>
    public GameObject m_LeadrboardButton;

    // <summary>
    // m_DailyObjectivePanel
    // </summary>
    public GameObject m_DailyObjectivePanel;

    public GameObject m_BuyWorldCupButton;

    public GameObject m_BuyBattingStarButton;

    // <summary>
    // CTopBarScript
    // </summary>
    public CTopBarScript m_TopBarScriptScript;

    // <summary>
    // m_ListDailyObjectivesText
    // </summary>
    public List<UILabel> m_ListDailyObjectivesText;

    // <summary>
    // m_ListDailyObjectivesGoldText
    // </summary>
    public List<UILabel> m_ListDailyObjectivesGoldText;

    // <summary>
    // m_ListDailyObjectivesCheckMark
    // </summary>
    public List<UIToggle> m_ListDailyObjectivesCheckMark;

    // <summary>
    // m_RightPullPannelArrow
    // </summary>
    public UISprite m_RightPullPannelArrow;

    // <summary>
    // m_LeftPullPannelArrow
    // </summary>
    public UISprite m_LeftPullPannelArrow;

    // <summary>
    // m_RightPanelActiveCollider
    // </summary>
    public BoxCollider m_RightPanelActiveCollider;

    // <summary>
    // m_RightPanelActiveSprite
    // </summary>
    public UISprite m_RightPanelActiveSprite;

    // <summary>
    // m_RightPanelLoader
    // </summary>
    public GameObject m_RightPanelLoader;

    // <summary>
    // m_RightPanelLoadingSprite m_RightPanelLoadingSprite
    // </summary>
    public GameObject m_RightPanelLoadingSprite;

    // <summary>
    // m_RightPanelErrorLabel
    // </summary>
    public UILabel m_RightPanelErrorLabel;

    // <summary>
    // m_LeftPanelActiveCollider
    // </summary>
    public BoxCollider m_LeftPanelActiveCollider;

    // <summary>
    // The m_ Instance
    // </summary>
    private static CMainMenuPage m_Instance;

    // <summary>
    // m_OfferBadgh_QuickPlay
    // </summary>
    public GameObject m_OfferBadgh_QuickPlay;

    // <summary>
    // m_OfferBadgh_QuickPlayLabel
    // </summary>
    public UILabel m_OfferBadgh_QuickPlayLabel;

    // <summary>
    // m_OfferBadgh_WorldTour
    // </summary>
    public GameObject m_OfferBadgh_WorldTour;

    // <summary>
    // m_OfferBadgh_WorldTourLabel
    // </summary>
    public UILabel m_OfferBadgh_WorldTourLabel;

    // <summary>
    // m_OfferBadgh_Store
    // </summary>
    public GameObject m_OfferBadgh_Store;

    // <summary>
    // m_OfferBadgh_StoreLabel
    // </summary>
    public UILabel m_OfferBadgh_StoreLabel;

    // <summary>
    // m_OfferBadgh_TeamManagement
    // </summary>
    public GameObject m_OfferBadgh_TeamManagement;

    // <summary>
    // m_OfferBadgh_TeamManagementLabel
    // </summary>
    public UILabel m_OfferBadgh_TeamManagementLabel;

    // <summary>
    // m_OfferBadgh_WorldCup
    // </summary>
    public GameObject m_OfferBadgh_WorldCup;

    // <summary>
    // m_OfferBadgh_WorldCupLabel
    // </summary>
    public UILabel m_OfferBadgh_WorldCupLabel;

    // <summary>
    // m_OfferBadgh_BattingStar
    // </summary>
    public GameObject m_OfferBadgh_BattingStar;

    // <summary>
    // m_OfferBadgh_BattingStarLabel
    // </summary>
    public UILabel m_OfferBadgh_BattingStarLabel;

    // <summary>
    // m_MailBoxNotificationIcon
    // </summary>
    public GameObject m_MailBoxNotificationIcon;

    // <summary>
    // m_SyncNotificationIcon
    // </summary>
    public GameObject m_SyncNotificationIcon;

    // <summary>
    // m_SyncNotification
    // </summary>
    public UISprite m_SyncNotification;

    // <summary>
    //  m_FreeGoldButton
    // </summary>
    public BoxCollider FreeSilverButton;

    // <summary>
    // FreenGoldButton
    // </summary>
    public UIButton FreeSilverBut;

    // <summary>
    // FreenGoldButton
    //<summary>
    public UILabel FreeSilverTimer;

    /// <summary>
    /// FreenGoldButton
    /// </summary>
    public GameObject FreeSilverAnim;

    public UILabel RemoveAdsLabel;

    public BoxCollider FreeSilverButton_iOS;

    // <summary>
    // FreenGoldButton
    // </summary>
    public UIButton FreeSilverBut_iOS;

    // <summary>
    // FreenGoldButton
    //<summary>
    public UILabel FreeSilverTimer_iOS;

    /// <summary>
    /// FreenGoldButton
    /// </summary>
    public GameObject FreeSilverAnim_iOS; 

    /// <summary>
    /// Remove Ads Button
    /// </summary>
    public GameObject RemoveAdButton;

    /// <summary>
    /// Earn Free Button
    /// </summary>
    public GameObject EarnFreeButton;

    public GameObject EarnFreeButton_iOS;

    /// <summary>
    /// WorldcupPrice
    /// </summary>
    public UILabel WorldCupPrice;

    /// <summary>
    /// WorldcupPrice
    /// </summary>
    public UILabel BattingStarPrice;

    // <summary>
    // inAppManager Game object
    // </summary>
    public GameObject InAppTint;

    long videoButtonEnableTime;

    // <summary>
    // DialyBonusBtn
    // </summary>
    public GameObject DialyBonusBtn;
    
    // <summary>
    //  HowToPlayBtn  <HowToPlayBtn> 
    // </summary>
    public GameObject HowToPlayBtn;

    /// <summary>
    /// The S otd enble time.
    /// </summary>
    [HideInInspector]
    public long STODEanbleTime;

    // <summary>
    //  How to play big button <How to play big button> 
    // </summary>
    public GameObject HowToPlayBigBtn;

    UserService userService;


    // <summary>
    // Gets the instance.
    // </summary>
    public static CMainMenuPage Instance
    {
        get
        {
            return m_Instance;
        }
    }

    // <summary>
    // OnStop
    // </summary>
    protected override void OnStop()
    {
        base.OnStop();
        m_EventsTimer = null;
    }

    IEnumerator GoldConvertion()
    {
        App42API.Initialize("YOUR_APP42_API_KEY", "YOUR_APP42_SECRET_KEY");

        userService = App42API.BuildUserService();

        string loginId = PlayerPrefs.GetString("loginId", string.Empty);
        string loginPassword = PlayerPrefs.GetString("loginPassword", string.Empty);
        string issueOnLastLogin = PlayerPrefs.GetString("issueOnLastLogin", string.Empty);

        if (!string.IsNullOrEmpty(loginId) && string.IsNullOrEmpty(issueOnLastLogin) && !string.IsNullOrEmpty(loginPassword) && Singleton<NetworkManager>.Instance.IsOnline)
        {
            Debug.Log(" loginId.. " + loginId);
            Debug.Log(" issueOnLastLogin.. " + issueOnLastLogin);
            this.userService.AuthenticateWithAdditionalData(loginId, loginPassword, this);
        }
        yield return null;
    }

    public void OnSuccess(object response)
    {
        com.shephertz.app42.paas.sdk.csharp.user.User user = (User)response;
        if (user.GetForceClearData() == false)
        {
            string loginId = PlayerPrefs.GetString("loginId", string.Empty);
            int dustTemp = Singleton<CUserInventory>.Instance.UserProfile.Dust;
            Singleton<CUserInventory>.Instance.UserProfile.AddDust((int)(Singleton<CUserInventory>.Instance.UserProfile.Gold*1.5f));
            Singleton<CUserInventory>.Instance.BuyInventorySlots(1000);
            Singleton<StorageManager>.Instance.StartSyncToServer(Singleton<StorageManager>.Instance.ReadFromUserData());
            Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
            this.userService.UpdateForceClearData(loginId, true, this);
            DateTime time = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            int timeStamp = (int)((DateTime.UtcNow - time).TotalSeconds);
            Singleton<CDMOEventPost>.Instance.PostGameActions("gold_to_coin", "gold_to_coin", Singleton<CUserInventory>.Instance.UserProfile.Dust + string.Empty, Singleton<CUserInventory>.Instance.UserProfile.Gold+ "_" + dustTemp + "_" +Singleton<CUserInventory>.Instance.UserProfile.Dust, string.Empty + timeStamp, "0");
            PlayerPrefs.SetInt("Gold_migrate", 1);
            m_TopBarScriptScript.UpdateTopBar(true);
        }

    }
    public void OnException(Exception e)
    {
        Debug.Log("System.Exception e......    "+e);
    }


    // <summary>
    // On Start.
    // </summary>
    protected override void OnStart()
    {
        base.OnStart();
        m_Instance = this;
        GetRefferences();
        ActivateOfferTag();

        STODEanbleTime = System.Convert.ToInt64(PlayerPrefs.GetString("SOTD", MBSingleton<CGameTimer>.Instance.serverTimeAdjusted.ToString()));

        PlayerPrefs.SetInt("loadingRms", 2);

        if (PlayerPrefs.GetInt("Gold_migrate") == 0)
        {
            StartCoroutine(GoldConvertion());
        }


        if (CUserProfileRC.Instance.RCProfileData.GetFTUEStatus() == CFTUEManager.eFTUEStatus.Complete)
        {
            PlayerPrefs.SetInt("rms_ftue_batting", 1);
            PlayerPrefs.SetInt("rms_ftue_bowling", 1);
            PlayerPrefs.SetInt("rms_ftue_teammanagement", 1);
        }

        GameFSM.FTUEManager.SetStatus(CUserProfileRC.Instance.RCProfileData.GetFTUEStatus());
        if (Singleton<NetworkManager>.Instance.IsOnline && !CGameSettings.DailyBonusGridOnce)
        {
            if (SalePopup.Instance.IsSalesOn())
            {
                SaleForModes();
            }

            //Sales Popup
            if ((SalePopup.Instance.IsSalesOn() && SalePopup.Instance.ShowPopupAtMainMenu))
            {
                CGameSettings.salesPopUpOnce = true;
                CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.SALES_POPUP, null);
            }
            //Other wise SOTD
            else if (!CGameSettings.isSuperStarOfTheDay)
            {
                CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.SUPERSTAR_OF_THE_DAY, null);
                PlayerPrefs.SetString("SOTDTimeSpane", DateTime.Now.ToUniversalTime().ToString());
            }
        }

        if (CDebugSettings.Instance.RunningForPCBuild)
        {

            if (m_LeadrboardButton)
            {
                m_LeadrboardButton.SetActive(false);
                m_DailyObjectivePanel.SetActive(false);
            }
        }
        else
        {
            m_DailyObjectivePanel.SetActive(true);
        }

        CGameSettings.DailyBonusGridOnce = true;
        CGameSettings.isSuperStarOfTheDay = false;

        m_RightPanelActiveCollider.enabled = false;
        m_RightPanelActiveSprite.enabled = false;

        m_LeftPanelActiveCollider.enabled = false;

        if (CAdsManager.m_Instance != null)
        {
			if(CGameFSM.PreviousState.m_stateEvent != CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE)
			{
				CAdsManager.m_Instance.ShowInterstatial("YOUR_ADMOFI_MAIN_MENU_ID");
			}
        }


        if (CGameFSM.Instance.m_IsWorldCupPurchased)
        {
            m_BuyWorldCupButton.SetActive(false);
        }
        else
        {
            m_BuyWorldCupButton.SetActive(true);
        }

        if (CGameFSM.Instance.m_IsOnlyBattingPurchased == 0)
        {
            m_BuyBattingStarButton.SetActive(true);
        }
        else
        {
            m_BuyBattingStarButton.SetActive(false);
        }

        if (CGameFSM.Instance.m_OnlyBattingLevel >= PlayerPrefs.GetInt("OnlyBattingLevel"))
        {

            Debug.Log("=======m_OnlyBattingLevel=======" + CGameFSM.Instance.m_OnlyBattingLevel);
            PlayerPrefs.SetInt("OnlyBattingLevel", CGameFSM.Instance.m_OnlyBattingLevel);
        }

        if (InAppTint != null)
        {
            InAppTint.SetActive(false);
        }

        if (m_TopBarScriptScript != null)
        {
            m_TopBarScriptScript.StartAfterMainMenuIsInitialized();
        }


        if (CGameFSM.Instance.IsComingFromNetworkLoading)
        {
            DebugUtils.Log("===========Time for MM " + Time.time, 3, DebugCategory.ALL);
            Singleton<CDMOEventPost>.Instance.PostTimings("app_launch_to_menu", Time.time, string.Empty, string.Empty);
        }


        SetEventTimers();

        if (m_SyncNotification != null)
        {
            if (PlayerPrefs.GetInt("LocalChange_" + Singleton<UserManager>.Instance.UserName, 0) >= 2)
            {
                m_SyncNotification.color = new Color32(229, 231, 102, 255);
            }
            else
            {
                m_SyncNotification.color = new Color32(255, 255, 255, 255);
            }
        }
        if (m_MailBoxNotificationIcon != null)
        {
            CMail.Instance.PurgeOldMails(true);
            if (CMail.Instance.LstMails.Count > 0)
            {
                m_MailBoxNotificationIcon.SetActive(true);
            }
            else
            {
                m_MailBoxNotificationIcon.SetActive(false);
            }
        }

        videoButtonEnableTime = System.Convert.ToInt64(PlayerPrefs.GetString("rmsVideoTime", "0"));
        PlayerPrefs.SetInt("remove_ads", CGameFSM.Instance.m_IsRemoveAdPurchased);
        if (PlayerPrefs.GetInt("remove_ads", 0) == 1)
        {
            if (CAdsManager.m_Instance != null)
            {
                CAdsManager.m_Instance.DestroyBanner();
            }
            RemoveAdButton.SetActive(false);
        }

        // EARN FREE BUTTON
        EarnFreeButton_iOS.SetActive(false);


        string WorldcupPrice = string.Empty;
		if(Singleton<NetworkManager>.Instance.IsOnline)
		{
			IAPProduct remoadProduct = null;
			IAPProduct workdcupProduct = null;
			IAPProduct battingStarProduct = null;

			if (Singleton<CInAppManager>.Instance.ProductList_IAP!=null)
			{
				remoadProduct = Singleton<CInAppManager>.Instance.ProductList_IAP.Find(item => item.productId == "30100_1");
			}

			if (remoadProduct != null)
			{
				RemoveAdsLabel.text = remoadProduct.price;
			}

			WorldcupPrice = string.Empty;
			if (Singleton<CInAppManager>.Instance.ProductList_IAP!=null)
			{				
				 workdcupProduct = Singleton<CInAppManager>.Instance.ProductList_IAP.Find(item => item.productId == "12500");				
				 battingStarProduct = Singleton<CInAppManager>.Instance.ProductList_IAP.Find(item => item.productId == "30500_1");
			}			
			if (workdcupProduct != null)
			{
				WorldcupPrice = workdcupProduct.price;
			}
			if (battingStarProduct != null)
			{
				BattingStarPrice.text = battingStarProduct.price;
			}

			WorldCupPrice.text = WorldcupPrice;
		}
		else
		{
			RemoveAdsLabel.text = string.Empty;
			WorldCupPrice.text = string.Empty;
			BattingStarPrice.text = string.Empty;
		}

		HowToPlayBigBtn.SetActive(false);
    }

    // <summary>
    // Initialize.
    // </summary>
    public override void Initialize()
    {
        base.Initialize();
        m_PageId = CUIPage.EUIPageId.MAIN_MENU_PAGE;
        if (CGameSettings.CurrentResolution == CGameSettings.EResolution.Res_16_9)
        {
            Debug.Log(" CGameSettings.CurrentResolution Res_16_9...... ");
        }
        else if (CGameSettings.CurrentResolution == CGameSettings.EResolution.Res_4_3)
        {
            Debug.Log(" CGameSettings.CurrentResolution  Res_4_3...... ");
        }
    }

    /// <summary>
    /// Raises the career mode click event.
    /// </summary>
    public void OnCareerModeClick()
    {
        GameFSM.m_stateEventCardDeckManagement = CGameState.StateEvents.CardDeckManagementMenu;
        GameFSM.CurrentGameMode = CGameFSM.EGameMode.CardDeckManagement;
        GameFSM.MainMenuCallBack();
    }

    /// <summary>
    /// Raises the world tour click event.
    /// </summary>
    public void OnWorldTourClick()
    {
        GameFSM.CurrentGameMode = CGameFSM.EGameMode.WorldTour;
        GameFSM.MainMenuCallBack();
        Singleton<ShephzMACalls>.Instance.EventTrack("ACTIVITY", "WORLD_TOUR", "CLICKED");
    }

    // <summary>
    // onClickFreeGold not in use.
    // </summary>
    public void onClickFreeGold()
    {
    }

    // <summary>
    // On World Cup Button Clicked.
    // </summary>
    public void OnWorldCupButtonClicked()
    {
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, ShowNetworkLostPopup);
            return;
        }

        //World Cup FTUE
        if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch, CFTUEManager.eFTUEState.MultipleModeHighlight, CFTUEManager.eFTUEStateStatus.Executing))
        {
            GameFSM.CurrentGameMode = CGameFSM.EGameMode.WorldCup;
            GameFSM.MainMenuCallBack();
        }
        else if (!CGameFSM.Instance.m_IsWorldCupPurchased)
        {
            if (Singleton<NetworkManager>.Instance.IsOnline && Singleton<UserManager>.Instance.IsLoggedin)
            {
                if (Singleton<CInAppManager>.Instance != null)
                {
                    Singleton<CInAppManager>.Instance.PurchaseNonConsumable("12500");
                }
            }
            else
            {
                CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, ShowNetworkLostPopup);
            }
        }
        else
        {
            GameFSM.CurrentGameMode = CGameFSM.EGameMode.WorldCup;
            GameFSM.MainMenuCallBack();
        }
    }

    

  // <summary>
  // UnlockWorldCupMode.
  // </summary>
    public void UnlockWorldCupMode()
    {
        CGameFSM.Instance.m_IsWorldCupPurchased = true;
        m_BuyWorldCupButton.SetActive(false);

        Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserWorldCUPDataRC, true);
        Singleton<StorageManager>.Instance.StartSyncToServer(Singleton<StorageManager>.Instance.ReadFromUserData());        
    }

    /// <summary>
    /// Called when World Cup is Purchased Successfully.
    /// </summary>
    public void OnWorldCupPurchased(object[] a_arrObj)
    {
        DebugUtils.Log("OnWorldCupPurchased", 9, DebugCategory.ALL);
        string sProductId = a_arrObj[0].ToString();
        bool didSucceed = (bool)a_arrObj[1];
        string error = string.Empty;
        DebugUtils.Log("============>OnItemPurchased : a_ProductId = " + sProductId + " : a_DidSucceed = " + didSucceed + " : a_Error = " + error, 0, DebugCategory.ALL);
        if (didSucceed)
        {
            if (sProductId == "12500")
            {
                UnlockWorldCupMode();
				IAPProduct worldCupPurchase = null;
				if (Singleton<CInAppManager>.Instance.ProductList_IAP!=null)
				{
					worldCupPurchase = Singleton<CInAppManager>.Instance.ProductList_IAP.Find(item => item.productId == sProductId);
				}

				if (worldCupPurchase != null)
					{
					Singleton<ShephzMACalls>.Instance.IAPEventCall("WorldCup",worldCupPurchase.price);
					Singleton<CDMOEventPost>.Instance.PostPaymentInfo("WorldCup_Mode", "1", worldCupPurchase.price, worldCupPurchase.currencyCode, "worldcup");
				}
            }
        }
        else
        {
            if (a_arrObj[2] != null)
            {
                error = a_arrObj[2].ToString();
            }
        }
        if (InAppTint != null)
        {
            InAppTint.SetActive(false);
        }
    }

    // <summary>
    // On Manage Team Click.
    // </summary>
    public void OnManageTeamClick()
    {
        GameFSM.CurrentGameMode = CGameFSM.EGameMode.ManageTeam;
        GameFSM.MainMenuCallBack();
    }

    // <summary>
    // On Online battle Click.
    // </summary>
    public void OnMultiplayerClick()
    {
        GameFSM.CurrentGameMode = CGameFSM.EGameMode.Multiplayer;
        GameFSM.MainMenuCallBack();
    }

    // <summary>
    // Only Batting Match.
    // </summary>
    public void OnOnlyBattingMatch()
    {
        if (CGameFSM.Instance.m_IsOnlyBattingPurchased == 0)
        {
            if (Singleton<NetworkManager>.Instance.IsOnline && Singleton<UserManager>.Instance.IsLoggedin)
            {
                if (Singleton<CInAppManager>.Instance != null)
                {
                    Singleton<CInAppManager>.Instance.PurchaseNonConsumable("30500_1");
                }
            }
            else
            {
                CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, ShowNetworkLostPopup);
            }
        }
        else
        {
            GameFSM.CurrentGameMode = CGameFSM.EGameMode.OnlyBatting;
            CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect, 1, 1);
            GameFSM.OnlyBattingButonPressed();
            Singleton<ShephzMACalls>.Instance.EventTrack("ACTIVITY", "ONLY_BATTING", "CLICKED");
        }
    }

    /// <summary>
    /// On Quick Match Click.
    /// </summary>
    public void OnClickQuickMatch()
    {
        GameFSM.CurrentGameMode = CGameFSM.EGameMode.QuickMatch;
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect, 1, 1);
        GameFSM.QuickMatchODIButonPressed();
        Singleton<ShephzMACalls>.Instance.EventTrack("ACTIVITY", "QUICK_MATCH", "CLICKED");

    }

    // <summary>
    // On Store Button Clicked.
    // </summary>
    public void OnStoreButtonClicked()
    {
        GameFSM.m_stateEventCardDeckManagement = CGameState.StateEvents.STORE_STATE;
        GameFSM.CurrentGameMode = CGameFSM.EGameMode.Store;
        CGameFSM.Instance.GetStateByTransitionEvent<CStoreState>(CGameState.StateEvents.STORE_STATE).SetDirectlyFor(CStoreState.StartPage.Silver);
        GameFSM.MainMenuCallBack();
    }

    // <summary>
    // On Simulate Button Clicked.
    // </summary>
    public void OnSimulateButtonClicked()
    {
        CCameraSetting.m_SwitchInGameCamera = !CCameraSetting.m_SwitchInGameCamera;

        if (CCameraSetting.m_SwitchInGameCamera)
        {
            PlayerPrefs.SetInt("PlayerHasSwitchedInGameCamera", 1);
        }
        else
        {
            PlayerPrefs.SetInt("PlayerHasSwitchedInGameCamera", 0);
        }
        CObjectBehaviourSingleton<CCameraModuleHandler>.Instance.SetCamera();
        GameFSM.OnSimulateButtonClicked();
    }

    // <summary>
    // On Daily Objective Clicked.
    // </summary>
    public void OnDailyObjectiveClicked()
    {
        GameFSM.CurrentGameMode = CGameFSM.EGameMode.DailyObjective;
        GameFSM.MainMenuCallBack();
    }

    

    // <summary>
    // On SettingsButtonClicked.
    // </summary>
    public void SettingsButtonClicked()
    {
        GameFSM.OnSettingsClicked();
    }

    /// <summary>
    /// On SyncButtonClicked.
    /// </summary>
    public void SyncButtonClicked()
    {
        GameFSM.OnSyncClicked();
        Singleton<CDMOEventPost>.Instance.PostNavigationAction("SyncButton", "MAINMENU_STATE", "sync_popup", "sync_popup");
    }

    /// <summary>
    /// To Toggle MailBox.
    /// </summary>
    public void ToggleMailBox()
    {
    }

    // <summary>
    //  OnMailBoxClicked.
    // </summary>
    public void OnMailBoxClicked()
    {
        GameFSM.OnMailBoxClicked();
    }

    
    // <summary>
    //  OnInfoClicked.
    // </summary>
    public void InfoButtonClicked()
    {
        GameFSM.OnInfoClicked();
    }

    /// <summary>
    /// Opens the cricket video list.
    /// </summary>
    public void Hotstar()
    {
        Application.OpenURL("https://content-api.hotstar.com/prod/cricketvideolist?contentid=12986");
    }

    /// <summary>
    /// function to support page
    /// </summary>
    public void SupportSendEmail()
    {
        string email = "support@cricketgame.example";
        string deviceModel = SystemInfo.deviceModel;
        string deviceOS = SystemInfo.operatingSystem;
        string username = PlayerPrefs.GetString("loginId", string.Empty);
        string registeredEmailId = PlayerPrefs.GetString("loginEmail", string.Empty);
        string gameVersion = StorageManager.NewVersion;
        string subject = MyEscapeURL("ICC Pro Cricket Support : " + username);
        string body = MyEscapeURL("Kindly do not edit any of the following fields\r\nName(Optional) :\r\nUserName : " + username + "\r\nRegistered Email Id : " + registeredEmailId + "\r\nDevice Model : " + deviceModel + "\r\nOperating System : " + deviceOS + "\r\nGame Version : " + gameVersion + "\r\nType Issue Here:\r\n\r\n\r\n\r\n");
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);

        Singleton<CDMOEventPost>.Instance.PostNavigationAction("contact_us_button", "MAINMENU_STATE", "contact_us", "contact_us");
    }

    // <summary>
    // MyEscapeURL.
    // <param name="url"> url</param>
    // <return>WWW.EscapeURL(url).Replace</return>
    // </summary>
    private string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    // <summary>
    // Rewards free silver for the incentive video.
    // </summary>
    public void FreeGold()
    {
        Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("video_button_click", "Pro_cricket_IncentivizedVideo_1");
        if (CAdsManager.m_Instance != null && CAdsManager.m_Instance.incetiveVideoAdsLoaded1)
        {
            videoButtonEnableTime = MBSingleton<CGameTimer>.Instance.serverTimeAdjusted + long.Parse(CGameFSM.Instance.m_promotionalValues.aGetSilverRewardPoints.m_TimeSpan);
            PlayerPrefs.SetString("rmsVideoTime", string.Empty + videoButtonEnableTime);
            if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
            {
                Singleton<CUserInventory>.Instance.UserProfile.AddDust(int.Parse(CGameFSM.Instance.m_promotionalValues.aGetSilverRewardPoints.m_Currency));
                Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
                m_TopBarScriptScript.InitialiseGoldAndDust(Singleton<CUserInventory>.Instance.UserProfile.Gold, Singleton<CUserInventory>.Instance.UserProfile.Dust);
                m_TopBarScriptScript.StartSilverAnimation();
            }
            else
            {
                CAdsManager.m_Instance.ShowInterstatial("YOUR_ADMOFI_INCENTIVE_VIDEO_1_ID");
            }
        }
        else
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, OnInternetConnectionLost);
        }
    }

    public void OnInternetConnectionLost(CUIPage aPage)
    {
        CGenericPopupPage aGenericPopupDialog = aPage as CGenericPopupPage;

        aGenericPopupDialog.ShowPopUp("Ads not available", CGenericPopupPage.eMessageType.Error, "NO ADS", CGenericPopupPage.EPopupId.Popup1, CGenericPopupPage.EPopupType.Other);
        CGameFSM.Instance.HideHintText();
    }

    // <summary>
    // Late update.
    // </summary>
    void LateUpdate()
    {
        if (MBSingleton<CGameTimer>.Instance != null && CGameFSM.Instance != null)
        {
            if (videoButtonEnableTime > MBSingleton<CGameTimer>.Instance.serverTimeAdjusted)
            {
                FreeSilverTimer.text = MBSingleton<CGameTimer>.Instance.GetTimeLeftNormal(videoButtonEnableTime);
                FreeSilverBut.defaultColor = new Color32(0, 0, 0, 100);
                FreeSilverButton.enabled = false;

                FreeSilverTimer.gameObject.SetActive(true);
                FreeSilverAnim.SetActive(true);
            }
            else
            {
                FreeSilverTimer.gameObject.SetActive(false);
                FreeSilverBut.defaultColor = new Color32(255, 255, 255, 0);
                FreeSilverButton.enabled = true;
                FreeSilverAnim.SetActive(false);
            }
        }
    }

    // <summary>
    // Right panel Opened/ Closed.
    // </summary>
    public void RightPannelOpenedClosed()
    {
        CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_inGame_bowling_gesture_swipe_01, 1.0f, 1.0f);
        if (m_RightPullPannelArrow.flip != UIBasicSprite.Flip.Nothing)
        {
            m_RightPullPannelArrow.flip = UIBasicSprite.Flip.Nothing;
            m_RightPanelActiveCollider.enabled = false;
            m_RightPanelActiveSprite.enabled = false;
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.CROSS_PROMOTION_PAGE, null);            
        }
        else
        {
            m_RightPullPannelArrow.flip = UIBasicSprite.Flip.Horizontally;
            m_RightPanelActiveCollider.enabled = true;
            m_RightPanelActiveSprite.enabled = true;
            m_RightPanelActiveCollider.size = new Vector3(Screen.width * 5, Screen.height * 5, 0);

            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.CROSS_PROMOTION_PAGE);
            StartCoroutine(CheckForDailyObjectivePanel());
        }
    }

    // <summary>
    // Check first for daily objective panel.
    // </summary>
    IEnumerator CheckForDailyObjectivePanel()
    {
        NGUITools.SetActive(m_RightPanelLoader, true);
        NGUITools.SetActive(m_RightPanelLoadingSprite, true);
        NGUITools.SetActive(m_RightPanelErrorLabel.gameObject, false);

        yield return new WaitForSeconds(2f);
        if (Singleton<NetworkManager>.Instance.IsOnline)
        {
            NGUITools.SetActive(m_RightPanelLoader, false);
        }
        else
        {
            NGUITools.SetActive(m_RightPanelLoadingSprite, false);
            NGUITools.SetActive(m_RightPanelErrorLabel.gameObject, true);
            m_RightPanelErrorLabel.text = "You need to be online to complete daily objective.";
        }
    }

    // <summary>
    // Left panel Opened/Closed.
    // </summary>
    public void LeftPannelOpenedClosed()
    {
        CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_inGame_bowling_gesture_swipe_01, 1.0f, 1.0f);
        if (m_LeftPullPannelArrow.flip == UIBasicSprite.Flip.Horizontally)
        {
            m_LeftPullPannelArrow.flip = UIBasicSprite.Flip.Nothing;
            m_LeftPanelActiveCollider.enabled = true;
            m_LeftPanelActiveCollider.size = new Vector3(Screen.width, Screen.height, 0);
        }
        else
        {
            m_LeftPullPannelArrow.flip = UIBasicSprite.Flip.Horizontally;
            m_LeftPanelActiveCollider.enabled = false;
        }
    }

    // <summary>
    // Sets up main menu.
    // </summary>
    internal void SetUpMainMenu(CObjectiveAndAchievementSaveData cObjectiveAndAchievementSaveData, List<CObjectiveNode> aObjectiveList)
    {
        if (m_TopBarScriptScript != null)
        {
            m_TopBarScriptScript.UpdateTopBar(true);
        }
        UpdateDailyObjectives(cObjectiveAndAchievementSaveData, aObjectiveList);
    }
    /// <summary>
    /// Updates the daily objectives.
    /// </summary>
    public void UpdateDailyObjectives(CObjectiveAndAchievementSaveData cObjectiveAndAchievementSaveData, List<CObjectiveNode> aObjectiveList)
    {
        DebugUtils.Log("Updating daily objectives in main menu", 5, DebugCategory.USER4);
        for (int I = 0; I < aObjectiveList.Count; I++)
        {
            m_ListDailyObjectivesText[I].text = aObjectiveList[I].m_ObjectiveName;
            m_ListDailyObjectivesGoldText[I].text = aObjectiveList[I].m_RewardHardCurrency.ToString();
            if (cObjectiveAndAchievementSaveData.m_DailyObjectiveDataToBeSaved.ContainsKey(aObjectiveList[I].m_ObjectiveId))
            {
                switch (cObjectiveAndAchievementSaveData.m_DailyObjectiveDataToBeSaved[aObjectiveList[I].m_ObjectiveId])
                {
                    case CAchievementAndObjectiveManager.eObjectiveStatus.NotCompleted:
                        m_ListDailyObjectivesCheckMark[I].value = false;
                        break;
                    case CAchievementAndObjectiveManager.eObjectiveStatus.Claimed:
                        m_ListDailyObjectivesCheckMark[I].value = true;
                        break;
                    case CAchievementAndObjectiveManager.eObjectiveStatus.Completed:
                        m_ListDailyObjectivesCheckMark[I].value = true;
                        break;
                    case CAchievementAndObjectiveManager.eObjectiveStatus.JustCompleted:
                        m_ListDailyObjectivesCheckMark[I].value = false;
                        break;
                }
            }
        }
    }

    // <summary>
    // Opens the profile page.
    // </summary>
    public void OpenProfilePage()
    {
        GameFSM.OpenProfilePageClicked();
    }

    // <summary>
    // On LeaderBoard Clicked.
    // </summary>
    public void OnLeaderBoardClicked()
    {
        GameFSM.OnLeaderBoardClicked();
    }

    // <summary>
    // On Achievements Clicked.
    // </summary>
    public void OnAchievementsClicked()
    {
        GameFSM.OnAchievementsClicked();
    }

    // <summary>
    // Opens the store on the gold page.
    // </summary>
    public void CoinAddButtonClicked()
    {
        GameFSM.m_stateEventCardDeckManagement = CGameState.StateEvents.STORE_STATE;
        GameFSM.CurrentGameMode = CGameFSM.EGameMode.Store;
        GameFSM.GetStateByTransitionEvent<CStoreState>(CGameState.StateEvents.STORE_STATE).SetDirectlyFor(CStoreState.StartPage.Gold);
        GameFSM.MainMenuCallBack();
    }

    // <summary>
    // Opens the store on the inventory page.
    // </summary>
    public void InventoryAddButtonClicked()
    {
        GameFSM.m_stateEventCardDeckManagement = CGameState.StateEvents.STORE_STATE;
        GameFSM.CurrentGameMode = CGameFSM.EGameMode.Store;
        GameFSM.GetStateByTransitionEvent<CStoreState>(CGameState.StateEvents.STORE_STATE).SetDirectlyFor(CStoreState.StartPage.Inventory);
        GameFSM.MainMenuCallBack();
    }

    // <summary>
    // Deletes all player prefs.
    // </summary>
    public void OnClearPlayerPrefsClicked()
    {
        PlayerPrefs.DeleteAll();
    }

    // <summary>
    // Deletes the files in the persistent data path.
    // </summary>
    public void OnClearCacheClicked()
    {
        string[] files = Directory.GetFiles(Application.persistentDataPath);
        foreach (string file in files)
        {
            File.Delete(file);
        }
    }

    // <summary>
    // On Network ErrorOkClicked.
    // </summary>
    public void OnNetworkErrorOkClicked()
	{
	}

    // <summary>
    // OnNetworkError Cancel clicked.
    // </summary>
    public void OnNetworkErrorCancelClicked()
    {
    }

    // <summary>
    // Show NetworkLostPopup.
    // </summary>
    void ShowNetworkLostPopup(CUIPage aPage)
    {
        CGenericPopupPage aGenericPopupDialog = aPage as CGenericPopupPage;

        aGenericPopupDialog.ShowPopUp("You are not connected to Internet. Kindly Check your internet Connection", CGenericPopupPage.eMessageType.Error, "Network Lost", CGenericPopupPage.EPopupId.Popup3, CGenericPopupPage.EPopupType.Other);
    }

   
    // <summary>
    //  SaleForModes.
    // </summary>
    public void SaleForModes()
    {
        for (int I = 0; I < SalePopup.Instance.Modes.Count; I++)
        {
            if (SalePopup.Instance.Modes[I].ProductName == "WorldCupMode" && SalePopup.Instance.Modes[I].IsSaleOn && !CGameFSM.Instance.m_IsWorldCupPurchased)
            {
                m_OfferBadgh_WorldCup.SetActive(true);
                m_OfferBadgh_WorldCupLabel.text = SalePopup.Instance.Modes[I].DiscountPercentageText;
            }
            else if (SalePopup.Instance.Modes[I].ProductName == "BattingStar" && SalePopup.Instance.Modes[I].IsSaleOn && CGameFSM.Instance.m_IsOnlyBattingPurchased == 0)
            {
                m_OfferBadgh_BattingStarLabel.text = SalePopup.Instance.Modes[I].DiscountPercentageText;
                m_OfferBadgh_BattingStar.SetActive(true);
            }
        }
    }
    
   // <summary>
   // ActivateOfferTag.
   // </summary>
    public void ActivateOfferTag()
    {
       if (CGameFSM.Instance.m_PromoValue != null && CGameFSM.Instance.m_PromoValue.m_isenabled)
        {
            m_OfferBadgh_QuickPlay.SetActive(false);
            m_OfferBadgh_WorldTour.SetActive(false);
            m_OfferBadgh_Store.SetActive(true);
            m_OfferBadgh_StoreLabel.text =CGameFSM.Instance.m_PromoValue.m_mainMenuStoreStickerText;
            m_OfferBadgh_TeamManagement.SetActive(false);
            m_OfferBadgh_WorldCup.SetActive(false);
            if (CGameFSM.Instance.m_PromoValue.m_startTime != "00/00/00,00:00:00" && CGameFSM.Instance.m_PromoValue.m_endTime != "00/00/00,00:00:00")
            {
                if (MBSingleton<CGameTimer>.Instance.IsTimePassed(CGameFSM.Instance.m_PromoValue.m_endTime))
                {
                    m_OfferBadgh_Store.SetActive(false);
                }
            }
            else
            {
                if (CGameFSM.Instance.m_PromoValue.m_availableItems <= 0 && CGameFSM.Instance.m_PromoValue.m_remainingItems <= 0)
                {
                    m_OfferBadgh_Store.SetActive(false);
                }
            }
        }
        else
        {
            m_OfferBadgh_QuickPlay.SetActive(false);
            m_OfferBadgh_WorldTour.SetActive(false);
            m_OfferBadgh_Store.SetActive(false);
            m_OfferBadgh_TeamManagement.SetActive(false);
            m_OfferBadgh_WorldCup.SetActive(false);
        }
    }

    // <summary>
    // OnGameUpdate.
    // <param name="a_fDeltaTime"> floating type delta time</param>
    // </summary>
    protected override void OnGameUpdate(float a_fDeltaTime)
    {
        base.OnGameUpdate(a_fDeltaTime);
        if (m_EventsTimerLbl && m_EventsTimerLbl.gameObject.activeSelf && m_EventsTimer.IsEnabled)
        {
            
            m_EventsTimerLbl.text = m_EventsTimer.Output;
        }

        if (m_SyncNotification != null)
        {
            if (PlayerPrefs.GetInt("LocalChange_" + Singleton<UserManager>.Instance.UserName, 0) >= 2)
            {
                m_SyncNotification.color = new Color32(229, 231, 102, 255);
            }
            else
            {
                m_SyncNotification.color = new Color32(255, 255, 255, 255);
            }
        }
        if (m_MailBoxNotificationIcon != null)
        {
            if (CMail.Instance.LstMails.Count > 0)
            {
                if (!m_MailBoxNotificationIcon.activeSelf)
                {
                    m_MailBoxNotificationIcon.SetActive(true);
                }
            }
            else
            {
                if (m_MailBoxNotificationIcon.activeSelf)
                {
                    m_MailBoxNotificationIcon.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Events Timer Handling
    /// </summary>
    #region
    //UI Related

    [SerializeField]
    private UILabel m_EventsTimerLbl;

    [SerializeField]
    private GameObject m_TimerGO;

    [SerializeField]
    private UIButton m_EventBtn;

    CCountDown m_EventsTimer = new CCountDown();

    [SerializeField]
    private UIWidget m_ComingSoonParent;

    bool beventStartedMessage = false;
    bool beventEndedMessage = false;



    void GetRefferences()
    {
        m_ComingSoonParent = gameObject.FindComponentsInChildren<UIWidget>("ComingSoonParent");
        m_ActiveEventParent = gameObject.FindComponentsInChildren<UIWidget>("ActiveEventParent");
    }

    [SerializeField]
    private UIWidget m_ActiveEventParent;
    public void OnClickEventsBtn()
    {
    }

    public void SetComingSoon()
    {
        if (m_ComingSoonParent)
        {
            m_ComingSoonParent.gameObject.SetActive(true);
        }

        if (m_ActiveEventParent)
            m_ActiveEventParent.gameObject.SetActive(false);

        var lockIcon = gameObject.FindComponentsInChildren<UISprite>("spr_LockIcon");

        if (lockIcon)
            lockIcon.gameObject.SetActive(false);

        m_TimerGO.gameObject.SetActive(false);
        m_EventsTimerLbl.gameObject.SetActive(false);
        if (m_EventsTimerLbl)
            m_EventsTimerLbl.text = string.Empty;
    }
    private void SetEventOn()
    {
        if (m_ComingSoonParent)
        {
            m_ComingSoonParent.gameObject.SetActive(false);
        }

        if (m_ActiveEventParent)
            m_ActiveEventParent.gameObject.SetActive(true);
        
    }

    void SetEventTimers()
    {
        bool IsFTUEComplete = (GameFSM.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.Complete);
        if (m_EventsTimer == null)
            m_EventsTimer = new CCountDown();

        CEventsManager evtsManager = MBSingleton<CEventsManager>.Instance;

        int eventID = evtsManager.GetFirstEventID();
        var lockIcon = gameObject.FindComponentsInChildren<UISprite>("spr_LockIcon");
        var clockText = gameObject.FindComponentsInChildren<UILabel>("Clock_time");

        if (IsFTUEComplete && evtsManager.IsEventAvailable()){
            DebugUtils.Log(" event available  ", 12, DebugCategory.EVENTS);
            m_EventBtn.isEnabled = true;
            m_TimerGO.gameObject.SetActive(true);
            m_EventsTimerLbl.gameObject.SetActive(true);

            DateTime? eventsStartsTime = evtsManager.GetStartTime(eventID);
            long currentServerTime = MBSingleton<CGameTimer>.Instance.serverTimeAdjusted;

            DateTime now = CTimeStampConversion.ConvertFromUnixTimestamp(currentServerTime);

            DebugUtils.Log("NOW:" + now + "  ST:" + currentServerTime, 11, DebugCategory.EVENTS);
            
            if(eventsStartsTime.HasValue)
            {
                DebugUtils.Log(" Evet Now: " +  now + " start:" + eventsStartsTime.Value, 12, DebugCategory.EVENTS);
                TimeSpan eventTimeSpan = eventsStartsTime.Value - now;
                DebugUtils.Log(" Timespan:: " + eventTimeSpan + ":" + eventTimeSpan.TotalMilliseconds, 12, DebugCategory.EVENTS);
                if (eventTimeSpan.TotalMilliseconds > 0)
                {
                    DebugUtils.Log(" Evet not started" , 12, DebugCategory.EVENTS);
                    if (clockText)
                    {
                        clockText.text = "Starts in :";
                    }
                    m_EventsTimer.StartTimer(eventsStartsTime.Value, now);
                    m_EventsTimer.m_Callback = EventStarted;
                }
                else
                {
                    if (clockText)
                    {
                        clockText.text = "Ends in :";
                    }

                    DateTime EventsEndTime = evtsManager.GetEndTime(eventID);
                    DebugUtils.Log(" Event end timespan : " + (EventsEndTime - now), 12, DebugCategory.EVENTS);
                    m_EventsTimer.StartTimer(EventsEndTime, now);
                    m_EventsTimer.m_Callback = EventEnded;
                    DebugUtils.Log(" Event end time : " + EventsEndTime, 12, DebugCategory.EVENTS);
                }

                if (lockIcon)
                    lockIcon.gameObject.SetActive(false);

                SetEventOn();
            }
            else
            {
                if (lockIcon)
                    lockIcon.gameObject.SetActive(false);
                DebugUtils.Log("Event start time is no there ", 12, DebugCategory.EVENTS);
                SetComingSoon();
            }
        }
        else
        {
            DebugUtils.Log(" Evet not there : ", 12, DebugCategory.EVENTS);
            SetComingSoon();
        }
    }

    void EventStarted()
    {
        beventStartedMessage = true;
    }

    void EventEnded()
    {
        beventEndedMessage = true;
    }

    void DoEventEnd()
    {
    }

    protected override void OnFixGameUpdate(float a_fDeltaTime)
    {
        base.OnFixGameUpdate(a_fDeltaTime);
        if (beventEndedMessage)
        {
            beventEndedMessage = false;
            DoEventEnd();
        }

        if (beventStartedMessage)
        {
            beventStartedMessage = false;
            SetEventTimers();
        }
    }
    #endregion
    public void RemoveAds()
    {
		Singleton<CInAppManager>.Instance.PurchaseNonConsumable("30100_1");
    }

    public void WdsButtonClicked()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.MAIN_MENU_PAGE);
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(EUIPageId.WDS_ENTRY_STATE, null);
    }

    public void DailyBonus()
    {
        if (Singleton<NetworkManager>.Instance.IsOnline == false || CGameSettings.isDailyBonusGridLoaded == false)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, ShowNetworkLostPopup);
        }
        else
        {
            CGameSettings.isDailyBonusFromMainMenu = true;
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.DAILY_BONUS_GRID, null);
            Singleton<CDMOEventPost>.Instance.PostNavigationAction("daily_bonus_main_menu", "main_menu", "daily_bonus_screen", string.Empty);
        }
    }

    public void HowToPlayButtonClicked()
    {
        CGameFSM.Instance.CurrentGameMode = CGameFSM.EGameMode.HowToPlay;
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.MAIN_MENU_PAGE);
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(EUIPageId.HOW_TO_PLAY, null);
        Singleton<CDMOEventPost>.Instance.PostNavigationAction("FTUE_main_menu", "main_menu", "FTUE_screen", string.Empty);
    }
}
