using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The store, in-app billing, ads and first-time user flow, played through the example. The store
/// needs a logged-in player: a new player opens the starter pack and creates an account, which
/// gives the economy's starting 500 silver and 50 gold. The billing stand-in answers unpaid; the ad
/// stand-in fills every ad asked for.
/// </summary>
public class StoreJobTests
{
    static readonly string[] NewAccount =
    {
        "click CFTUEStarterPackTap.OnTapToOpenClicked", "frames 2", "click CFTUEStarterPackOpen.OnOpenClicked", "frames 2",
        "click CGameFSM.OnCreateAccountOkClicked Team team@example.org secret1 secret1", "frames 60",
    };

    static string Play(ExampleRun phone, params string[] commands)
    {
        return phone.Run(NewAccount.Concat(commands).ToArray());
    }

    static int Count(string output, string text)
    {
        return Regex.Matches(output, Regex.Escape(text)).Count;
    }

    /// <summary>What was printed from the store's opening on.</summary>
    static string Store(string output)
    {
        return output.Substring(output.IndexOf("CGameFSM : MAINMENU_STATE -> STORE_STATE"));
    }

    [Fact]
    public void StoreOpensFromTheMainMenuOnTheTabAskedFor()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = Play(phone, "click CMainMenuPage.CoinAddButtonClicked", "frames 2", "pages",
                "click CStorePage_new.StoreBackButtonClicked", "frames 2", "click CMainMenuPage.InventoryAddButtonClicked", "frames 2",
                "click CStorePage_new.StoreBackButtonClicked", "frames 2", "click CMainMenuPage.OnStoreButtonClicked", "frames 2");

            Assert.Equal(3, Count(output, "CGameFSM : MAINMENU_STATE -> STORE_STATE"));
            Assert.Contains("STORE_PAGE", ExampleRun.Pages(output));
            Assert.Contains("CGameFSM : STORE_STATE -> MAINMENU_STATE", output);
            string[] tabs = Regex.Matches(output, "CStoreState : store opened on the (\\w+) tab").Select(m => m.Groups[1].Value).ToArray();
            Assert.Equal(new[] { "Gold", "Inventory", "Silver" }, tabs);
        }
    }

    [Fact]
    public void CardPackBoughtWithSilverIsOpenedThenTeamManagement()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = Play(phone, "click CMainMenuPage.OnStoreButtonClicked", "frames 2",
                "click CStoreCardPackPurchase.OnPurchaseButtonClicked", "click CStorePage_new.StoreBuyButtonClicked", "frames 2",
                "click CStorePage_new.PurchaseSuccessContinueButtonClicked", "click CStorePage_new.OpenAllCards", "frames 2",
                "click CStorePage_new.OpenAllCards", "frames 2", "pages");

            Assert.Contains("CPurchaseSuccessfullScript : purchased AMATEUR PACK", output);
            Assert.Equal(5, Regex.Matches(Store(output), "Card \\d+ added to the inventory").Count);
            Assert.Matches("CTopBarScript : gold \\d+, silver 400", output);
            Assert.Equal(5, Count(output, "Open Card animation done"));
            Assert.Contains("CGameFSM : STORE_STATE -> TEAMMANAGEMENT_STATE", output);
            Assert.Contains("TEAM_MANAGEMENT_PAGE", ExampleRun.Pages(output));
        }
    }

    [Fact]
    public void CardShownInTheStoreIsBoughtWithSilver()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = Play(phone, "click CMainMenuPage.OnStoreButtonClicked", "frames 2",
                "click CStoreCardPackPurchase.OnPurchaseButtonClicked", "click CStorePage_new.StoreBuyButtonClicked", "frames 2",
                "click CStorePage_new.PurchaseSuccessContinueButtonClicked", "click CStorePage_new.OpenAllCards", "frames 2",
                "click CCardData.BuyCardClicked", "click CStorePage_new.StoreBuyButtonClicked", "frames 2");

            string card = Regex.Match(output, "CCardCDMHandler : selected card (\\d+)").Groups[1].Value;
            Match bought = Regex.Match(output, "in_app_currency currency=silver amount=(\\d+) action=buy .* balance=(\\d+) .* itemId=" + card + " ");
            Assert.True(bought.Success, "no silver purchase of card " + card);
            Assert.Equal(400 - int.Parse(bought.Groups[1].Value), int.Parse(bought.Groups[2].Value));
            Assert.Contains("Card " + card + " added to the inventory (placeholder 17)", output);
        }
    }

    [Fact]
    public void InventorySlotsAreBoughtWithGoldAtTheRisingPrice()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = Play(phone, "click CMainMenuPage.InventoryAddButtonClicked", "frames 2",
                "click CStorePage_new.InventoryBuyButtonClicked", "click CStorePage_new.StoreBuyButtonClicked",
                "click CStorePage_new.PurchaseSuccessContinueButtonClicked",
                "click CStorePage_new.InventoryBuyButtonClicked", "click CStorePage_new.StoreBuyButtonClicked");

            Assert.Contains("currency=gold amount=10 action=buy itemType=durable source=store balance=40 level=0 category=2 itemId=inventory_slot_1", output);
            Assert.Contains("currency=gold amount=20 action=buy itemType=durable source=store balance=20 level=0 category=2 itemId=inventory_slot_2", output);
            Assert.Contains("CTopBarScript : cards 11/60", output);
        }
    }

    [Fact]
    public void RealMoneyPurchasesInTheStoreStayUnpaid()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = Play(phone, "click CMainMenuPage.OnStoreButtonClicked", "frames 2",
                "click CStorePage_new.GoldBuyButtonClicked 0", "click CStorePage_new.StoreBuyButtonClicked", "frames 2",
                "click CStorePage_new.SilverBuyButtonClicked 1", "click CStorePage_new.StoreBuyButtonClicked", "frames 2",
                "click CStorePage_new.CardPackButtonClicked 4 epic", "click CStorePage_new.StoreBuyButtonClicked", "frames 2",
                "click CStorePage_new.RemoveAds", "frames 2");

            foreach (string product in new[] { "Consumable 10010", "Consumable 20060", "Consumable 10100", "Nonconsumable 30100_1" })
            {
                Assert.Contains("[Billing] IAP.purchase" + product.Replace(" ", "Product ") + " -> cancelled", output);
            }
            Assert.Equal(4, Count(output, "CInAppPopUpScript : Error"));
            Assert.DoesNotContain("CInAppPopUpScript : Success", output);
            Assert.DoesNotContain("selectedGoldButtonId :", output);
            Assert.DoesNotContain("\"remove_ads\": 1", File.ReadAllText(Path.Combine(phone.DataFolder, "PlayerPrefs.json")));
        }
    }

    [Fact]
    public void GuestWithoutFundsGetsTheInsufficientPopupsAndTheirExits()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = phone.StartNewPlayer("click CMainMenuPage.OnCareerModeClick", "frames 2",
                "click CStoreCardPackPurchase.OnPurchaseButtonClicked", "click CStorePage_new.PopUpErrorCancelButtonClicked",
                "click CStorePage_new.InventoryBuyButtonClicked", "click CStorePage_new.BuyGoldPopUpError",
                "click CStorePage_new.InventoryBuyButtonClicked", "click CStorePage_new.BurnCardpopUpError", "frames 2");

            Assert.Contains("CTopBarScript : gold 0, silver 0", output);
            Assert.Contains("CPopUpErrorScript : INSUFFICIENT SILVER", output);
            Assert.Equal(2, Count(output, "CPopUpErrorScript : INSUFFICIENT GOLD"));
            Assert.Equal(2, Count(output, "[DMO] page_view page=insufficient_gold"));
            string afterBuyGold = output.Substring(output.IndexOf("clicked CStorePage_new.InventoryBuyButtonClicked"));
            Assert.Contains("product Details ::: Product productId ::: 10010", afterBuyGold);
            Assert.DoesNotContain("added to the inventory", Store(output));
            // Burning cards is done in team management, which a guest reaches through the login.
            Assert.Contains("CGameFSM : STORE_STATE -> LOGIN_STATE", output);
        }
    }

    [Fact]
    public void PokktOfferWallIsNeverFilled()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = Play(phone, "click CMainMenuPage.OnStoreButtonClicked", "frames 2", "click CStorePage_new.PokktButtonClicked");

            Assert.Contains("[Pokkt] IsOfferWallAvailable -> false", output);
            Assert.DoesNotContain("GetOfferWall", output);
        }
    }

    [Fact]
    public void CareerButtonOpensTheOldCardDeckStoreOnTheInventory()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = phone.StartNewPlayer("click CMainMenuPage.OnCareerModeClick", "frames 2", "pages",
                "click CGameFSM.CardDeckmanagementBackButtonClicked", "frames 2", "pages");

            Assert.Contains("CGameFSM : MAINMENU_STATE -> STORE_STATE", output);
            Assert.Contains("CStoreState : store opened on the Inventory tab", output);
            Assert.Contains("STORE_PAGE", ExampleRun.Pages(output, 0));
            Assert.Contains("CGameFSM : STORE_STATE -> MAINMENU_STATE", output);
            Assert.Contains("MAIN_MENU_PAGE", ExampleRun.Pages(output, 1));
        }
    }

    [Fact]
    public void BillingStartsAndListsTheProductsOnceWithNothingStuck()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = Play(phone);

            Assert.Equal(1, Count(output, "[Billing] IAP.init"));
            Assert.Contains("[Billing] IAP.requestProductData 10030,10010,10060,10020,10050,10100,12500,30100_1,30500_1,20020,20060,20030,20050,40100_1,40200_1,40300_1,50500_1,50200_1,50100_1,dum111", output);
            Assert.Contains("InApp Unity : ItemDescriptionReceived : m_productList_IAP.Count = 29", output);
            Assert.Contains("InApp Unity : Product status 0", output);
            Assert.DoesNotContain("Consuming product id", output);
        }
    }

    [Fact]
    public void RemoveAdsBoughtFromTheMainMenuStaysUnpaid()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = Play(phone, "click CMainMenuPage.RemoveAds", "frames 2", "click CMainMenuPage.FreeGold");

            Assert.Contains("[Billing] IAP.purchaseNonconsumableProduct 30100_1 -> cancelled", output);
            Assert.Contains("InApp Unity : OnItemPurchased : a_ProductId : 30100_1 : False", output);
            Assert.Contains("Remove ads", output);
            Assert.DoesNotContain("\"remove_ads\": 1", File.ReadAllText(Path.Combine(phone.DataFolder, "PlayerPrefs.json")));
            // The ads go on: the rewarded video is still asked for.
            Assert.Contains("action=video_button_click placement=Pro_cricket_IncentivizedVideo_1", output);
        }
    }

    [Fact]
    public void RestorePurchasesFindsNothingOwned()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = Play(phone, "click CMainMenuPage.SettingsButtonClicked", "frames 2", "pages",
                "click CSettingsPage.OnRestorePurchaseClicked", "frames 2");

            Assert.Contains("SETTINGS_PAGE", ExampleRun.Pages(output));
            foreach (string product in new[] { "12500", "30100_1", "30500_1", "50500_1", "50200_1", "50100_1" })
            {
                Assert.Contains("CSettingsPage : restore " + product + " = False", output);
            }
            Assert.DoesNotContain("= True", output.Substring(output.IndexOf("clicked CMainMenuPage.SettingsButtonClicked")));
            Assert.DoesNotContain("\"remove_ads\": 1", File.ReadAllText(Path.Combine(phone.DataFolder, "PlayerPrefs.json")));
        }
    }

    [Fact]
    public void PurchaseNotSavedOpensAMailToSupport()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = Play(phone, "click CGameFSM.OnInAppPurchaseSaveToOurServerFailedPopupOkClicked");

            Assert.Contains("[Application] OpenURL mailto:support@cricketgame.example?subject=In-App%20Failure&body=Hello%20Support%20Team%2C%0A%0AMy%20User%20Name%20%3A%20Team%0A", output);
        }
    }

    [Fact]
    public void AdSdkStartsWithTheAdUnitsAndPreloads()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = phone.Run();

            Assert.Contains("AdmofiAndroid: assignListeners Called", output);
            Assert.Equal(15, Count(output, "[Android] com.admofi.sdk.lib.and.unity.AdmofiUnityPlugin.instance.mInit(null, ,YOUR_ADMOFI_"));
            foreach (string unit in new[] { "MAIN_MENU", "INTERSTITIAL_2", "INCENTIVE_VIDEO_1" })
            {
                Assert.Contains("AdmofiUnityPlugin.instance.requestInterstitalAd(YOUR_ADMOFI_" + unit + "_ID)", output);
            }
            Assert.DoesNotContain("requestInterstitalAd(YOUR_ADMOFI_INCENTIVE_VIDEO_2_ID)", output);
            // The ad network's answers reach the game's analytics.
            Assert.Contains("[DMO] ad_placement_action action=inter_ad_cached placement=Back to Main Menu", output);
            Assert.Contains("[DMO] ad_placement_action action=fill_received placement=Back to Main Menu", output);
            Assert.Contains("[DMO] ad_placement_action action=Pro_cricket_IncentivizedVideo_cached placement=Pro_cricket_IncentivizedVideo_1", output);
        }
    }

    [Fact]
    public void MainMenuInterstitialIsHeldBackDuringTheTutorialAndShownAfterIt()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            // The tutorial ends when both its match screens have been seen: the batting one, then the bowling one.
            string output = phone.StartNewPlayer("click CMainMenuPage.OnClickQuickMatch", "frames 2", "click CWhatsYourFavTeamPage.OnTeamSelected 1", "frames 2",
                "click COpponetSelectionAndLocationPage.OnNextButtonClicked", "frames 2", "click CTossPage.OnBattingSelected", "frames 40",
                "click CGameFSM.OnSkipButtonClick", "frames 2", "click cBattingFtue.onClickButtonSkip_Back", "frames 2",
                "click CInGameScoreHudPage.OnPauseButtonClicked", "frames 2", "click CPauseMenuPage.OnQuitButtonClicked", "click CPauseMenuPage.OnQuitToMenuButtonClicked", "frames 60",
                "click CMainMenuPage.OnClickQuickMatch", "frames 2", "click COpponetSelectionAndLocationPage.OnNextButtonClicked", "frames 2",
                "click CTossPage.OnBowlingSelected", "frames 40", "click CGameFSM.OnSkipButtonClick", "frames 2", "click cBowlingFtue.onClickButtonSkip_Back", "frames 2",
                "click CInGameScoreHudPage.OnPauseButtonClicked", "frames 2", "click CPauseMenuPage.OnQuitButtonClicked", "click CPauseMenuPage.OnQuitToMenuButtonClicked", "frames 60",
                "click COpponetSelectionAndLocationPage.OnBackButtonClicked", "frames 2", "click CQuickMatchMainMenuPage.BackButtonPressed", "frames 2", "pages");

            Assert.Equal(3, Count(output, "ShowInterstatial : YOUR_ADMOFI_MAIN_MENU_ID"));
            Assert.Equal(1, Count(output, "AdmofiUnityPlugin.instance.showInterstitalAd(YOUR_ADMOFI_MAIN_MENU_ID)"));
            Assert.True(output.IndexOf("showInterstitalAd(YOUR_ADMOFI_MAIN_MENU_ID)") > output.IndexOf("FTUE status Start -> Complete"));
            Assert.Contains("Ads : onAdmCompletedEvent--YOUR_ADMOFI_MAIN_MENU_ID", output);
            Assert.Equal(new[] { "MAIN_MENU_PAGE" }, ExampleRun.Pages(output));
        }
    }

    [Fact]
    public void FreeSilverVideoPaysAndASecondTapInTheCoolDownIsRefused()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = phone.StartNewPlayer("click CMainMenuPage.FreeGold", "frames 2", "click CMainMenuPage.FreeGold", "frames 2", "pages");

            Assert.Contains("AdmofiUnityPlugin.instance.showInterstitalAd(YOUR_ADMOFI_INCENTIVE_VIDEO_1_ID)", output);
            Assert.Equal(1, Count(output, "[DMO] in_app_currency currency=silver amount=+50 action=sell itemType=durable source=incent ad balance=50 "));
            Assert.Contains("CTopBarScript : gold 0, silver 50", output);
            string secondTap = output.Substring(output.LastIndexOf("video_button_click"));
            Assert.Contains("Popup Popup1 (Error, Other): NO ADS - Ads not available", secondTap);
            Assert.DoesNotContain("showInterstitalAd(", secondTap);
            long coolDownEnd = long.Parse(Regex.Match(File.ReadAllText(Path.Combine(phone.DataFolder, "PlayerPrefs.json")), "\"rmsVideoTime\": \"(\\d+)\"").Groups[1].Value);
            Assert.True(coolDownEnd > System.DateTimeOffset.UtcNow.ToUnixTimeSeconds());
        }
    }

    [Fact]
    public void WithAdsRemovedOnlyTheRewardedVideosLoad()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            // The server holds the player's account, whose purchases include the ad removal; he logs in on this phone.
            StartJobTests.ServerUser(phone, "Ann", "pw", "ann@example.org");
            StartJobTests.OnServer(phone, "MAIN", "UserData", "{\"uid\":\"Ann\",\"inv\":\"30,0;\",\"pro1\":\"900,7,0,0;\"}");
            StartJobTests.OnServer(phone, "MAIN", "UserProfileProCricket", "{\"uid\":\"Ann\",\"pro2\":\"3,2,1,0,Annies,Start,-1,True,0,-1,0\",\"RemoveAds_Info\":\"1\"}");
            phone.StartNewPlayer("click CMainMenuPage.OnWorldTourClick", "frames 2", "click CGameFSM.OnLoginOkClicked Ann pw True", "frames 100");
            string output = phone.Run();

            Assert.Equal(new[] { "YOUR_ADMOFI_INCENTIVE_VIDEO_1_ID" }, Regex.Matches(output, "requestInterstitalAd\\((\\w+)\\)").Select(m => m.Groups[1].Value));
            Assert.Equal(2, Count(output, "[Android] com.admofi.sdk.lib.and.unity.AdmofiUnityPlugin.instance.mInit(null, ,YOUR_ADMOFI_INCENTIVE_VIDEO_"));
            Assert.Equal(2, Count(output, "[Android] com.admofi.sdk.lib.and.unity.AdmofiUnityPlugin.instance.mInit("));
        }
    }

    [Fact]
    public void OfflineNoAdIsRequested()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = StartJobTests.RunOffline(phone, "click CFTUEStarterPackTap.OnTapToOpenClicked", "frames 2",
                "click CFTUEStarterPackOpen.OnOpenClicked", "frames 2", "click CMainMenuPage.FreeGold", "frames 2");

            Assert.DoesNotContain("AdmofiUnityPlugin", output);
            Assert.Contains("Popup Popup1 (Error, Other): NO ADS - Ads not available", output);
        }
    }

    [Fact]
    public void FirstTimeFlowStartsTheScriptedTutorialMatch()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = phone.StartNewPlayer("click CGameFSM.CheckForFTUEStatus", "frames 2");

            Assert.Contains("FTUE status Start -> Splash", output);
            Assert.Contains("\"pro2\":\"0,0,0,0,,Start,1,", output);
            Assert.Contains("CGameFSM : MAINMENU_STATE -> FIRST_INNING_ENTRY_STATE", output);
        }
    }

    [Fact]
    public void SkippingTheTutorialMatchGoesBackToTheMainMenu()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = phone.StartNewPlayer("click CGameFSM.CheckForFTUEStatus", "frames 100", "click CGameFSM.OnSkipFTUEClicked", "frames 200", "pages");

            Assert.Matches("\\[DMO\\] game_actions type=ftue action=50[12]_skip_tutorial_", output);
            string afterSkip = output.Substring(output.IndexOf("type=ftue action=50"));
            Assert.Matches("CGameFSM : \\w+ -> MAINMENU_STATE", afterSkip);
            Assert.Contains("MAIN_MENU_PAGE", ExampleRun.Pages(output));
        }
    }

    [Fact]
    public void EventMatchProgressIsSavedOnTheBackend()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = Play(phone, "click CGameFSM.CheckForFTUEStatus", "frames 100", "click CGameFSM.ReStartMatch 1 2", "frames 100");

            Assert.Contains("CEventsManager.TriggerMatch: event 1", output);
            string events = File.ReadAllText(Path.Combine(phone.DataFolder, "App42", "MAIN", "UserDataEventsProCricket.json"));
            Assert.Contains("\"uid\": \"Team\"", events);
            Assert.Contains("{\\\"id\\\":1,\\\"stage\\\":1,\\\"matchId\\\":2,\\\"played\\\":1}", events);
        }
    }
}
