/*
 * Plays store, billing and ad journeys through ExampleRun and checks the printed log and
 * PlayerPrefs.json. Most tests go through Play, which puts the NewAccount script before their
 * commands so the store sees a logged-in account. The guest, tutorial and ad tests start as a
 * plain new player instead. Count, Store and StoreLabels slice the log. Store keeps everything
 * from the first store opening on, and StoreLabels returns the n-th store-page labels line, so n
 * counts labels commands in the order given.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The store, in-app billing, ads and first-time user flow, played through the example. The store
/// needs a logged-in player: a new player opens the starter pack and makes an account from the login
/// screen (World Tour asks for it), which gives 50 gold, 575 silver and 1020 slots (the server's gold
/// conversion). The billing stand-in answers unpaid; the ad stand-in fills every ad asked for.
/// </summary>
public class StoreJobTests
{
    /// <summary>
    /// Opens the starter pack, goes to World Tour and creates an account from its login. The 60
    /// frames let registration finish before the test's own commands run.
    /// </summary>
    static readonly string[] NewAccount =
    {
        "click CFTUEStarterPackTap.OnTapToOpenClicked", "frames 2", "click CFTUEStarterPackOpen.OnOpenClicked", "frames 2",
        "click CMainMenuPage.OnWorldTourClick", "frames 2", "click CGameFSM.OnLoginCreateAccountClicked", "frames 2",
        "click CGameFSM.OnCreateAccountOkClicked Team team@example.org secret1 secret1", "frames 60",
    };

    static string Play(ExampleRun phone, params string[] commands)
    {
        // The account script runs first in the same session, so the later commands act on the main
        // menu it leaves.
        return phone.Run(NewAccount.Concat(commands).ToArray());
    }

    static int Count(string output, string text)
    {
        // Regex.Escape turns the text into a literal, so dots or brackets in it match themselves,
        // and the matches counted never overlap.
        return Regex.Matches(output, Regex.Escape(text)).Count;
    }

    /// <summary>What was printed from the store's opening on.</summary>
    static string Store(string output)
    {
        // The line with the store's opening is the first one kept. If the store never opened,
        // IndexOf returns -1 and Substring throws.
        return output.Substring(output.IndexOf("CGameFSM : MAINMENU_STATE -> STORE_STATE"));
    }

    /// <summary>What the store page read at the n-th `labels` command (0 = the first).</summary>
    static string StoreLabels(string output, int n)
    {
        // The pattern stops at the line end, and ElementAt throws when there are fewer than n+1
        // labels lines.
        return Regex.Matches(output, "labels STORE_PAGE: .*").ElementAt(n).Value;
    }

    [Fact]
    public void StoreOpensFromTheMainMenuOnTheTabAskedForAndItsTabsSwitchByTap()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            // The store is opened three ways, each closed with Back before the next: the coin add
            // button, the inventory add button and the store button. The tab taps and labels
            // follow the last opening.
            string output = Play(phone, "click CMainMenuPage.CoinAddButtonClicked", "frames 2", "pages",
                "click CStorePage_new.StoreBackButtonClicked", "frames 2", "click CMainMenuPage.InventoryAddButtonClicked", "frames 2",
                "click CStorePage_new.StoreBackButtonClicked", "frames 2", "click CMainMenuPage.OnStoreButtonClicked", "frames 2",
                "tap Tab2", "labels", "tap Tab3", "labels", "tap Tab4", "labels");

            Assert.Equal(3, Count(output, "CGameFSM : MAINMENU_STATE -> STORE_STATE"));
            Assert.Contains("STORE_PAGE", ExampleRun.Pages(output));
            Assert.Contains("CGameFSM : STORE_STATE -> MAINMENU_STATE", output);
            string[] tabs = Regex.Matches(output, "CStoreState : store opened on the (\\w+) tab").Select(m => m.Groups[1].Value).ToArray();
            // Each entry point opens its own tab: the coin button on Gold, the inventory button on
            // Inventory, the store button on Silver.
            Assert.Equal(new[] { "Gold", "Inventory", "Silver" }, tabs);
            // Label snapshots 0 to 2 follow Tab2, Tab3 and Tab4: gold bags, then silver kits, then
            // the inventory slot price of 20.
            Assert.Contains("m_TitleLabel=Bag of Gold", StoreLabels(output, 0));
            Assert.DoesNotContain("Kit of Silver", StoreLabels(output, 0));
            Assert.Contains("m_TitleLabel=Kit of Silver", StoreLabels(output, 1));
            Assert.DoesNotContain("Bag of Gold", StoreLabels(output, 1));
            Assert.Contains("m_InventorySlot_Price_Label=20", StoreLabels(output, 2));
            Assert.DoesNotContain("Kit of Silver", StoreLabels(output, 2));
        }
    }

    [Fact]
    public void CardPackBoughtWithSilverIsOpenedThenTeamManagement()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            // Buys the first card pack with silver, confirms and continues, then opens all cards
            // twice; the second call leaves the store for team management.
            string output = Play(phone, "click CMainMenuPage.OnStoreButtonClicked", "frames 2",
                "click CStoreCardPackPurchase.OnPurchaseButtonClicked", "click CStorePage_new.StoreBuyButtonClicked", "frames 2",
                "click CStorePage_new.PurchaseSuccessContinueButtonClicked", "click CStorePage_new.OpenAllCards", "frames 2",
                "click CStorePage_new.OpenAllCards", "frames 2", "pages");

            Assert.Contains("CPurchaseSuccessfullScript : purchased AMATEUR PACK", output);
            // Only the log from the store's opening on is searched, so cards the account got
            // earlier are not counted.
            Assert.Equal(5, Regex.Matches(Store(output), "Card \\d+ added to the inventory").Count);
            // Silver falls from the account's 575 to 475, a pack of 100 silver, and five card
            // animations match the five cards added.
            Assert.Matches("CTopBarScript : gold \\d+, silver 475", output);
            Assert.Equal(5, Count(output, "Open Card animation done"));
            Assert.Contains("CGameFSM : STORE_STATE -> TEAMMANAGEMENT_STATE", output);
            Assert.Contains("TEAM_MANAGEMENT_PAGE", ExampleRun.Pages(output));
        }
    }

    [Fact]
    public void CatalogueIsFilteredByTierAndCountryAndItsCardsAreHeldForDetailsAndBoughtWithGoldOrSilver()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            // Tab5 is the catalogue. Legendary and then country 2 narrow it, and Card201 is held
            // (the 1.5 argument) for its details, which Escape closes. Card201 is then bought with
            // gold, Card202 in the Platinum tier is bought with silver, and Card202 is tapped once
            // more.
            string output = Play(phone, "click CMainMenuPage.OnStoreButtonClicked", "frames 2", "tap Tab5", "frames 1",
                "tap Legendary", "labels", "click CStorePage_new.OnCountrySelected 2", "labels",
                "tap Card201 1.5", "labels", "key Escape", "labels", "tap Card201", "click CStorePage_new.StoreBuyButtonClicked", "frames 2",
                "click CStorePage_new.PurchaseSuccessContinueButtonClicked", "tap Platinum", "tap Card202", "click CStorePage_new.StoreBuyButtonClicked", "frames 2",
                "click CStorePage_new.PurchaseSuccessContinueButtonClicked", "tap Card202");

            // Snapshot 0 shows the Legendary tier across countries: IND 1 and AUS 1, but not IND
            // 2.
            Assert.Contains("m_PlayerNameLabel=IND 1 ", StoreLabels(output, 0));
            Assert.Contains("m_PlayerNameLabel=AUS 1 ", StoreLabels(output, 0));
            Assert.DoesNotContain("m_PlayerNameLabel=IND 2 ", StoreLabels(output, 0));
            // After choosing country 2, one card is left: AUS 1 at level 1 for 40.
            Assert.Equal(1, Count(StoreLabels(output, 1), "m_PlayerNameLabel="));
            Assert.Contains("m_PlayerNameLabel=AUS 1 | m_LevelNoLabel=1 | m_CardPriceLabel=40 ", StoreLabels(output, 1));
            // Held, the card opens its details over the catalogue (no purchase is asked); the back key closes them.
            Assert.DoesNotContain("m_PlayerNameLabel=AUS 1 ", StoreLabels(output, 2));
            Assert.DoesNotContain("m_PriceLabel=40 ", StoreLabels(output, 2));
            Assert.Contains("m_PlayerNameLabel=AUS 1 ", StoreLabels(output, 3));
            // The balances work out as 50 gold less 40 leaving 10, and 575 silver less 400 leaving
            // 175.
            Assert.Contains("currency=gold amount=40 action=buy itemType=durable source=store balance=10 level=0 category=1 itemId=201 ", output);
            Assert.Contains("currency=silver amount=400 action=buy itemType=durable source=store balance=175 level=0 category=1 itemId=202 ", output);
            Assert.Contains("Card 201 added to the inventory", output);
            // Card202 is added only once. With 175 silver left against its price of 400, the
            // insufficient-silver popup is expected.
            Assert.Equal(1, Count(output, "Card 202 added to the inventory"));
            Assert.Contains("CPopUpErrorScript : INSUFFICIENT SILVER", output);
        }
    }

    [Fact]
    public void InventorySlotsAreBoughtWithGoldAtTheRisingPrice()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            // Opens the store on the inventory tab, reads the slot price, buys one slot and reads
            // the price again.
            string output = Play(phone, "click CMainMenuPage.InventoryAddButtonClicked", "frames 2", "labels",
                "click CStorePage_new.InventoryBuyButtonClicked", "click CStorePage_new.StoreBuyButtonClicked",
                "click CStorePage_new.PurchaseSuccessContinueButtonClicked", "labels");

            Assert.Contains("m_InventorySlot_Price_Label=20", StoreLabels(output, 0));
            // 50 gold less the price of 20 leaves 30. The slots go from 1020 to 1040, and the next
            // slot price doubles to 40.
            Assert.Contains("currency=gold amount=20 action=buy itemType=durable source=store balance=30 level=0 category=2 itemId=inventory_slot_2", output);
            Assert.Contains("CTopBarScript : cards 11/1040", output);
            Assert.Contains("m_InventorySlot_Price_Label=40", StoreLabels(output, 1));
        }
    }

    [Fact]
    public void RealMoneyPurchasesStayUnpaid()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            // Both Remove Ads and the first gold product go to billing, which answers cancelled.
            string output = Play(phone, "click CMainMenuPage.RemoveAds", "frames 2", "click CMainMenuPage.CoinAddButtonClicked", "frames 2",
                "click CStorePage_new.GoldBuyButtonClicked 0", "click CStorePage_new.StoreBuyButtonClicked", "frames 2");

            Assert.Contains("[Billing] IAP.purchaseNonconsumableProduct 30100_1 -> cancelled", output);
            Assert.Contains("[Billing] IAP.purchaseConsumableProduct 10010 -> cancelled", output);
            // One error popup is expected, never a success popup, and the remove_ads flag stays
            // out of the prefs.
            Assert.Equal(1, Count(output, "CInAppPopUpScript : Error"));
            Assert.DoesNotContain("CInAppPopUpScript : Success", output);
            Assert.DoesNotContain("selectedGoldButtonId :", output);
            Assert.DoesNotContain("\"remove_ads\": 1", File.ReadAllText(Path.Combine(phone.DataFolder, "PlayerPrefs.json")));
        }
    }

    /// <summary>A guest holds the starter pack's 11 cards in no slots, with no gold or silver.</summary>
    [Fact]
    public void GuestWithAFullInventoryAndNoGoldGetsTheInsufficientPopupsAndTheirExits()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            // The Career button opens the store. Tab1 is tapped and read, then pack and slot
            // purchases are tried, and each insufficient popup's exit is followed in turn: buy
            // slots, buy gold, burn cards.
            string output = phone.StartNewPlayer("click CMainMenuPage.OnCareerModeClick", "frames 2", "tap Tab1", "labels",
                "click CStoreCardPackPurchase.OnPurchaseButtonClicked", "click CStorePage_new.BuyInventorySlotPopUpError", "labels",
                "click CStorePage_new.InventoryBuyButtonClicked", "click CStorePage_new.BuyGoldPopUpError",
                "click CStoreCardPackPurchase.OnPurchaseButtonClicked", "click CStorePage_new.BurnCardpopUpError", "frames 2");

            Assert.Contains("CTopBarScript : gold 0, silver 0", output);
            Assert.Contains("CTopBarScript : cards 11/0", output);
            // Both pack purchases meet the full inventory, so the slot popup and its page view are
            // each counted twice.
            Assert.Equal(2, Count(output, "CPopUpErrorScript : INSUFFICIENT SLOT"));
            Assert.Equal(2, Count(output, "[DMO] page_view page=insufficient_slots"));
            // Its buy slots exit leads to the inventory tab.
            Assert.DoesNotContain("m_InventorySlot_Price_Label", StoreLabels(output, 0));
            // Snapshot 1, taken after the buy-slots exit, shows the slot price at 10 for this
            // player.
            Assert.Contains("m_InventorySlot_Price_Label=10", StoreLabels(output, 1));
            Assert.Contains("CPopUpErrorScript : INSUFFICIENT GOLD", output);
            // The buy-gold exit is checked from the slot purchase click on, where it brings up a
            // gold product's purchase details.
            string afterBuyGold = output.Substring(output.IndexOf("clicked CStorePage_new.InventoryBuyButtonClicked"));
            Assert.Contains("product Details ::: Product productId ::: 10010", afterBuyGold);
            // No card is added anywhere after the store opened.
            Assert.DoesNotContain("added to the inventory", Store(output));
            // Burning cards is done in team management, which a guest reaches through the login.
            Assert.Contains("CGameFSM : STORE_STATE -> LOGIN_STATE", output);
        }
    }

    [Fact]
    public void CareerButtonOpensTheOldCardDeckStoreOnTheInventory()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            // Two pages snapshots are taken: one in the store, and one after Back on the main
            // menu.
            string output = phone.StartNewPlayer("click CMainMenuPage.OnCareerModeClick", "frames 2", "pages",
                "click CStorePage_new.StoreBackButtonClicked", "frames 2", "pages");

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
            // Play with no extra commands covers the start and the account creation, during which
            // billing must start exactly once.
            string output = Play(phone);

            Assert.Equal(1, Count(output, "[Billing] IAP.init"));
            // The product id list and the received count are pinned as printed, and no product is
            // left waiting to be consumed.
            Assert.Contains("[Billing] IAP.requestProductData 10030,10010,10060,10020,10050,10100,12500,30100_1,30500_1,20020,20060,20030,20050,40100_1,40200_1,40300_1,50500_1,50200_1,50100_1,dum111", output);
            Assert.Contains("InApp Unity : ItemDescriptionReceived : m_productList_IAP.Count = 29", output);
            Assert.Contains("InApp Unity : Product status 0", output);
            Assert.DoesNotContain("Consuming product id", output);
        }
    }

    [Fact]
    public void RestorePurchasesFindsNothingOwned()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            // Settings is opened from the main menu and the restore button is pressed; each of the
            // six products must be reported as not owned.
            string output = Play(phone, "click CMainMenuPage.SettingsButtonClicked", "frames 2", "pages",
                "click CSettingsPage.OnRestorePurchaseClicked", "frames 2");

            Assert.Contains("SETTINGS_PAGE", ExampleRun.Pages(output));
            foreach (string product in new[] { "12500", "30100_1", "30500_1", "50500_1", "50200_1", "50100_1" })
            {
                Assert.Contains("CSettingsPage : restore " + product + " = False", output);
            }
            // From the Settings click on, no restore line may report True.
            Assert.DoesNotContain("= True", output.Substring(output.IndexOf("clicked CMainMenuPage.SettingsButtonClicked")));
            Assert.DoesNotContain("\"remove_ads\": 1", File.ReadAllText(Path.Combine(phone.DataFolder, "PlayerPrefs.json")));
        }
    }

    [Fact]
    public void AdSdkStartsWithTheAdUnitsAndPreloads()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            // A first start with no commands is enough for the ad plugin to start and preload.
            string output = phone.Run();

            Assert.Contains("AdmofiAndroid: assignListeners Called", output);
            // Fifteen init calls carry an ad unit id. Of the units, these three are requested at
            // start, and the second incentive video is not.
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

            // Three attempts to show the main-menu interstitial reach the ad code, but only one
            // calls the plugin, and that call comes after the tutorial's completion.
            Assert.Equal(3, Count(output, "ShowInterstatial : YOUR_ADMOFI_MAIN_MENU_ID"));
            Assert.Equal(1, Count(output, "AdmofiUnityPlugin.instance.showInterstitalAd(YOUR_ADMOFI_MAIN_MENU_ID)"));
            Assert.True(output.IndexOf("showInterstitalAd(YOUR_ADMOFI_MAIN_MENU_ID)") > output.IndexOf("FTUE status Start -> Complete"));
            Assert.Contains("Ads : onAdmCompletedEvent--YOUR_ADMOFI_MAIN_MENU_ID", output);
            // The last pages snapshot shows the main menu alone.
            Assert.Equal(new[] { "MAIN_MENU_PAGE" }, ExampleRun.Pages(output));
        }
    }

    [Fact]
    public void FreeSilverVideoPaysAndItsButtonIsOffInTheCoolDownAfterARestart()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            // The first session watches the free-silver video. The second, a restart on the same
            // phone, reads labels and taps the button again.
            string output = phone.StartNewPlayer("click CMainMenuPage.FreeGold", "frames 2");
            string restart = phone.Run("labels", "click CMainMenuPage.FreeGold", "frames 2");

            Assert.Contains("AdmofiUnityPlugin.instance.showInterstitalAd(YOUR_ADMOFI_INCENTIVE_VIDEO_1_ID)", output);
            // A single payment of 50 silver, starting from none, gives a balance of 50.
            Assert.Equal(1, Count(output, "[DMO] in_app_currency currency=silver amount=+50 action=sell itemType=durable source=incent ad balance=50 "));
            Assert.Contains("CTopBarScript : gold 0, silver 50", output);
            // The cool-down end is read from PlayerPrefs.json as Unix seconds and must lie in the
            // future. The restart must fall within it for the later checks to hold.
            long coolDownEnd = long.Parse(Regex.Match(File.ReadAllText(Path.Combine(phone.DataFolder, "PlayerPrefs.json")), "\"rmsVideoTime\": \"(\\d+)\"").Groups[1].Value);
            Assert.True(coolDownEnd > System.DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            // Back within the cool-down, the button is off and shows the time left: the tap doesn't reach it, nothing is paid.
            Assert.Matches("FreeSilverTimer=\\d+:\\d+", restart);
            Assert.Contains("click: CMainMenuPage.FreeGold not reachable", restart);
            Assert.DoesNotContain("video_button_click", restart);
            Assert.DoesNotContain("in_app_currency", restart);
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
            // The profile document carries RemoveAds_Info set to 1, which the login brings onto
            // this phone.
            StartJobTests.OnServer(phone, "MAIN", "UserProfileProCricket", "{\"uid\":\"Ann\",\"pro2\":\"3,2,1,0,Annies,Start,-1,True,0,-1,0\",\"RemoveAds_Info\":\"1\"}");
            phone.StartNewPlayer("click CMainMenuPage.OnWorldTourClick", "frames 2", "click CGameFSM.OnLoginOkClicked Ann pw True", "frames 100");
            // The run checked is this second start, made with ads removed.
            string output = phone.Run();

            // Only the first incentive video is requested, and both plugin inits are for incentive
            // video units.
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
            // RunOffline does not open the starter pack, so the commands do it before trying the
            // free-silver video.
            string output = StartJobTests.RunOffline(phone, "click CFTUEStarterPackTap.OnTapToOpenClicked", "frames 2",
                "click CFTUEStarterPackOpen.OnOpenClicked", "frames 2", "click CMainMenuPage.FreeGold", "frames 2");

            // Offline, no call reaches the ad plugin, and the free-silver button answers with the
            // no-ads popup.
            Assert.DoesNotContain("AdmofiUnityPlugin", output);
            Assert.Contains("Popup Popup1 (Error, Other): NO ADS - Ads not available", output);
        }
    }
}
