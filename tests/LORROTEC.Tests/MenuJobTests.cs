/*
 * Each test plays a script of command lines through a fresh ExampleRun and checks the text that
 * comes back: the CGameFSM state changes, page lists, label dumps, opened URLs and analytics
 * lines. StartNewPlayer begins with a new player and returns the output of the whole script, while
 * Run starts the game again on the same phone, so a later Run sees what an earlier run saved.
 * Tests that need server content write it with OnServer, either before the game starts or between
 * runs, so the next start reads it. Afterwards, Prefs reads PlayerPrefs.json to check what the
 * game kept on the phone.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The main menu and the screens it opens, played through the example: a guest first (the code sends a
/// logged-out player to the login state or a "Not Logged In" popup), then, where a screen needs a login,
/// the same player after creating an account.
/// </summary>
public class MenuJobTests
{
    /// <summary>A guest on the main menu makes an account (World Tour asks for a login): several command lines.</summary>
    const string CreateAccount = "click CMainMenuPage.OnWorldTourClick\nframes 2\nclick CGameFSM.OnLoginCreateAccountClicked\nframes 2\n"
        + "click CGameFSM.OnCreateAccountOkClicked Tigers tiger@example.com secret12 secret12";
    /// <summary>
    /// The exact popup text a guest gets when a screen needs a login; O2, O3 and O6 look for it
    /// before the account exists.
    /// </summary>
    const string NotLoggedIn = "Not Logged In! - Please Login to continue";

    /// <summary>
    /// The file is read again on every call, so the result reflects the last run that finished; a
    /// run that never wrote PlayerPrefs.json makes ReadAllText throw.
    /// </summary>
    static JsonElement Prefs(ExampleRun phone)
    {
        return JsonDocument.Parse(File.ReadAllText(Path.Combine(phone.DataFolder, "PlayerPrefs.json"))).RootElement;
    }

    /// <summary>
    /// Puts a document on this phone's server (the store in its data folder), in place of the one with the same
    /// "fid"; such a master document's version goes into the server's version document.
    /// </summary>
    static void OnServer(ExampleRun phone, string collection, string doc)
    {
        // Each collection lives in one file under the phone's data folder, holding a JSON array of
        // records shaped as {docId, doc}.
        string file = Path.Combine(phone.DataFolder, "App42", "MAIN", collection + ".json");
        // A collection that has no file yet starts as an empty array, so seeding works even before
        // the game has created its store (O3 seeds before StartNewPlayer).
        JsonArray records = File.Exists(file) ? JsonNode.Parse(File.ReadAllText(file)).AsArray() : new JsonArray();
        JsonNode body = JsonNode.Parse(doc);
        // A document without "fid", such as the score record in O3, skips the replace and version
        // steps and is only appended.
        string fid = (string)body["fid"];
        if (fid != null)
        {
            // When no record has this fid, FirstOrDefault gives null, and no existing record is
            // removed.
            records.Remove(records.FirstOrDefault(r => (string)r["doc"]["fid"] == fid));
            // First throws if the collection has no record whose doc has fid "ver-101", so a
            // master document can only be seeded into a store that already holds that version
            // document. For example, seeding salePopup-101 with ver "2" sets that version
            // document's "salePopup-101" property to "2".
            records.First(r => (string)r["doc"]["fid"] == "ver-101")["doc"][fid] = (string)body["ver"];
        }
        // A Guid in "N" format is 32 hex characters; only the first 24 are kept as the record's
        // docId.
        records.Add(new JsonObject { ["docId"] = Guid.NewGuid().ToString("N").Substring(0, 24), ["doc"] = body });
        // Creates the store folders when they do not exist yet; otherwise the write below would
        // fail on a fresh phone.
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        // ToJsonString writes compact JSON with no spaces after colons, unlike the spacing O7
        // expects in a file the game writes.
        File.WriteAllText(file, records.ToJsonString());
    }

    // B1
    [Fact]
    public void MainMenuOpensWithTheAdTheStorePricesAndTheEventsPanel()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            // StartNewPlayer is called here without commands, and Run then starts the game a
            // second time; the assertions below check only that second start.
            phone.StartNewPlayer();
            string output = phone.Run("pages");

            Assert.Contains("CGameFSM : NETWORK_LOADING -> MAINMENU_STATE", output);
            Assert.Contains("MAIN_MENU_PAGE", ExampleRun.Pages(output));
            Assert.Contains("ShowInterstatial : YOUR_ADMOFI_MAIN_MENU_ID", output);
            // "." does not match a line break, so both product ids must appear on one log line,
            // with 12500 before 30100_1.
            Assert.Matches("IAP.requestProductData .*12500.*30100_1", output);
            Assert.Contains("[DMO] timings name=app_launch_to_menu", output);
            // Matched exactly as the game prints it, leading space included.
            Assert.Contains(" Evet not there", output);
        }
    }

    // B2
    [Fact]
    public void MainMenuRoutesTheChosenModeThroughTheGameStates()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            // Each "frames 2" lets two frames pass, so the state change has happened before the
            // next click is sent.
            string output = phone.StartNewPlayer("click CMainMenuPage.OnMultiplayerClick", "frames 2", "click CMultiplayerMainMenuPage.BackButtonPressed",
                "frames 2", "click CMainMenuPage.OnDailyObjectiveClicked");

            Assert.Contains("CGameFSM : MAINMENU_STATE -> MULTI_PLAYER_MAIN_MENU_STATE", output);
            Assert.Contains("CGameFSM : MULTI_PLAYER_MAIN_MENU_STATE -> MAINMENU_STATE", output);
            Assert.Contains("CGameFSM : MAINMENU_STATE -> DAILY_OBJECTIVE_STATE", output);
        }
    }

    // B3
    [Fact]
    public void SidePanelsSwapTheCrossPromotionAndShowTheDailyObjectives()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            // The first Escape closes the superstar popup that opens with the menu (see B7), so
            // the later page lists start from the bare menu. The three panel toggles line up with
            // the three Pages checks: first only the menu, then the cross-promotion page, then
            // only the menu again.
            string output = phone.StartNewPlayer("key Escape", "click CMainMenuPage.RightPannelOpenedClosed", "frames 50", "pages",
                "click CMainMenuPage.RightPannelOpenedClosed", "pages", "click CMainMenuPage.RightPannelOpenedClosed", "pages",
                CreateAccount, "frames 60");

            Assert.Equal(new[] { "MAIN_MENU_PAGE" }, ExampleRun.Pages(output, 0));
            Assert.Equal(new[] { "MAIN_MENU_PAGE", "CROSS_PROMOTION_PAGE" }, ExampleRun.Pages(output, 1));
            Assert.Equal(new[] { "MAIN_MENU_PAGE" }, ExampleRun.Pages(output, 2));
            // The objectives come from the server only after the account exists, which is why this
            // check follows CreateAccount and the 60 frames.
            Assert.Contains("Objectives master version 1: 3 daily objectives", output);
            Assert.DoesNotContain("at CMainMenuPage.UpdateDailyObjectives", output);
            // UserProfileRC holds the profile as a JSON string, so the key and value are matched
            // together with their quotes inside that string.
            Assert.Contains("\"dob2\":\"1;1,0;2,0;3,0\"", Prefs(phone).GetProperty("UserProfileRC").GetString());
        }
    }

    // B4
    [Fact]
    public void SupportMailAndCricketVideosOpenOnThePhone()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = phone.StartNewPlayer("click CMainMenuPage.SupportSendEmail", "click CMainMenuPage.Hotstar");

            // The regex escapes the dots and the question mark; [^&]* accepts any subject prefix.
            // The body is percent-encoded, so "%20%3A%20" stands for " : ".
            Assert.Matches(@"\[Application\] OpenURL mailto:support@cricketgame\.example\?subject=[^&]*Support%20%3A%20&body=", output);
            Assert.Contains("Device%20Model%20%3A%20Headless", output);
            Assert.Contains("[DMO] navigation_action button=contact_us_button", output);
            Assert.Contains("[Application] OpenURL https://content-api.hotstar.com/prod/cricketvideolist?contentid=12986", output);
        }
    }

    // B5
    [Fact]
    public void SimulateSwitchesTheInGameCameraAndKeepsTheChoice()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = phone.StartNewPlayer("click CMainMenuPage.OnSimulateButtonClicked");

            Assert.Contains("CCameraModuleHandler :: SetCamera() switching off", output);
            // The stored value is read back from PlayerPrefs.json after the run, so the check
            // covers what was saved, not only what was shown.
            Assert.Equal(0, Prefs(phone).GetProperty("PlayerHasSwitchedInGameCamera").GetInt32());
        }
    }

    // B6
    [Fact]
    public void EventsEntryOpensFromTheMenuAndBackOrTheBackKeyReturns()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            // The events entry is left twice, once with the back key and once with its own back
            // button, and each exit is checked by its own Pages index.
            string output = phone.StartNewPlayer("key Escape", "click CMainMenuPage.WdsButtonClicked", "pages", "key Escape", "pages",
                "click CMainMenuPage.WdsButtonClicked", "click CWDSEntryPage.OnBackButtonClicked", "pages");

            Assert.Equal(new[] { "WDS_ENTRY_STATE" }, ExampleRun.Pages(output, 0));
            Assert.Equal(new[] { "MAIN_MENU_PAGE" }, ExampleRun.Pages(output, 1));
            Assert.Equal(new[] { "MAIN_MENU_PAGE" }, ExampleRun.Pages(output, 2));
        }
    }

    // B7
    [Fact]
    public void SuperstarOfTheDayShowsOnceWhenTheMenuOpensAndBackClosesIt()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = phone.StartNewPlayer("pages", "labels", "key Escape", "pages", "click CMainMenuPage.SettingsButtonClicked",
                "click CSettingsPage.OnBackButtonPressed", "pages");

            Assert.Equal(new[] { "MAIN_MENU_PAGE", "SUPERSTAR_OF_THE_DAY" }, ExampleRun.Pages(output, 0));
            // The time left is shown either as a whole day ("01d:00h:00m") or, once a second has
            // passed, as "23h:59m:" followed by two digits of seconds, so either form is accepted.
            Assert.Matches("labels SUPERSTAR_OF_THE_DAY: .*m_PlayerNameLabel=IND 1 .*m_PriceLabel=200 \\| m_TimeLeftLabel=(01d:00h:00m|23h:59m:\\d\\ds)", output);
            Assert.Equal(new[] { "MAIN_MENU_PAGE" }, ExampleRun.Pages(output, 1));
            Assert.Equal(new[] { "MAIN_MENU_PAGE" }, ExampleRun.Pages(output, 2));
            // Only the key's presence is checked; its value is not.
            Assert.True(Prefs(phone).TryGetProperty("SOTDTimeSpane", out _));
        }
    }

    // B8
    [Fact]
    public void DailyBonusGridShowsTheRewardsGrantsTheDaysOneOnceAndItsTicketPackStaysUnpaid()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            // Collect is clicked twice, but the Single check below demands exactly one "day 1
            // gives" line. The second click should instead produce the message about the next
            // reward.
            string output = phone.StartNewPlayer("key Escape", "click CMainMenuPage.DailyBonus", "pages", "labels",
                "click CDailyBonusGridUI.OnCollectButtonClicked", "frames 2", "click CDailyBonusGridUI.OnCollectButtonClicked", "labels",
                "click CDailyBonusGridUI.OnBuyTicketPackClicked 0", "frames 3", "click CDailyBonusGridUI.OnCloseButtonClicked", "pages");

            Assert.Equal(new[] { "MAIN_MENU_PAGE", "DAILY_BONUS_GRID" }, ExampleRun.Pages(output, 0));
            Assert.Contains("[DMO] navigation_action button=daily_bonus_main_menu", output);
            Assert.Contains("Reward=SILVER 100 | Reward=SILVER 200 | Reward=GOLD 5 | Reward=SILVER 400 | Reward=GOLD 10 | Reward=SILVER 800 | Reward=GOLD 25", output);
            Assert.Single(Regex.Matches(output, "CDailyBonusGridUI : day 1 gives SILVER 100"));
            // Collects every silver label in output order. The first comes from the dump before
            // collecting and the second from the dump after, so 500 before would have to become
            // 600.
            int[] silver = Regex.Matches(output, "m_SilverLabel=(\\d+)").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
            Assert.Equal(silver[0] + 100, silver[1]);
            Assert.Matches("CDailyBonusGridUI : the next reward comes in \\d\\d[hm]:\\d\\d[ms]", output);
            Assert.Contains("CDailyBonusGridUI : OnItemPurchased 40100_1 = False", output);
            Assert.False(Prefs(phone).TryGetProperty("DailyBonusTickets", out _));
            Assert.Equal(new[] { "MAIN_MENU_PAGE" }, ExampleRun.Pages(output, 1));
        }
    }

    // B9
    [Fact]
    public void HowToPlayReplacesTheMenuAndBackBringsItBack()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = phone.StartNewPlayer("key Escape", "click CMainMenuPage.HowToPlayButtonClicked", "pages", "key Escape", "pages");

            Assert.Equal(new[] { "HOW_TO_PLAY" }, ExampleRun.Pages(output, 0));
            Assert.Contains("[DMO] navigation_action button=FTUE_main_menu", output);
            Assert.Equal(new[] { "MAIN_MENU_PAGE" }, ExampleRun.Pages(output, 1));
        }
    }

    // L9
    [Fact]
    public void SaleOnTheServerShowsItsOffersToALoggedInPlayerWhoBuysACardWithSilverAndCloseShowsTheSuperstar()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            // The account is made in this first run; the sale is seeded afterwards, so only the
            // next Run's menu can show it.
            phone.StartNewPlayer("key Escape", CreateAccount, "frames 60");
            // The "ver" value "2" is also written into the server's version document by OnServer.
            // The start and end times are meant to put the sale in effect whenever the test runs.
            OnServer(phone, "MasterTableData", "{\"fid\":\"salePopup-101\",\"ver\":\"2\",\"IsSaleOn\":true,\"StartTime\":\"2026-01-01 00:00:00\","
                + "\"EndTime\":\"2099-12-31 23:59:59\",\"ShowPopupAtMainMenu\":true,\"ShowOnlyFirstItemAsImage\":false,\"NumberOfSaleItems\":3,\"Offers\":["
                + "{\"ItemId\":\"10010\",\"CardId\":0,\"NumberOfInventorySlots\":0,\"DiscountPrice\":0,\"OneTimePurchase\":false},"
                + "{\"CardId\":102,\"NumberOfInventorySlots\":0,\"DiscountPrice\":100,\"OneTimePurchase\":false}],\"Modes\":[]}");
            string output = phone.Run("pages", "labels", "tap 1", "frames 20", "labels", "click CSalePopupUI.OnCloseButtonClicked", "pages");

            Assert.Equal(new[] { "MAIN_MENU_PAGE", "SALES_POPUP" }, ExampleRun.Pages(output, 0));
            // The label dump of the popup must show the countdown in days, the first offer's
            // title, the card's player name and its price of 100.
            Assert.Matches("labels SALES_POPUP: .*TimerText= \\d+ DAYS .*TitleLabel=Bag of Gold .*m_PlayerNameLabel=IND 2 .*PriceWIcon=100", output);
            // The second offer, the card, is bought with silver.
            int[] silver = Regex.Matches(output, "m_SilverLabel=(\\d+)").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
            // Buying the card takes exactly its discount price of 100 silver, so 1000 before would
            // show 900 after.
            Assert.Equal(silver[0] - 100, silver[1]);
            Assert.Contains("Card 102 added to the inventory", output);
            // Closing the sale popup leads straight to the superstar popup over the menu.
            Assert.Equal(new[] { "MAIN_MENU_PAGE", "SUPERSTAR_OF_THE_DAY" }, ExampleRun.Pages(output, 1));
        }
    }

    // O1
    [Fact]
    public void SettingsOpenFromTheMenuAndBackReturns()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            // Here the settings page replaces the menu, unlike the popups that open over it.
            string output = phone.StartNewPlayer("key Escape", "click CMainMenuPage.SettingsButtonClicked", "pages", "key Escape", "pages");

            Assert.Contains("CGameFSM : MAINMENU_STATE -> SETTINGS_STATE", output);
            Assert.Equal(new[] { "SETTINGS_PAGE" }, ExampleRun.Pages(output, 0));
            Assert.Contains("CGameFSM : SETTINGS_STATE -> MAINMENU_STATE", output);
            Assert.Equal(new[] { "MAIN_MENU_PAGE" }, ExampleRun.Pages(output, 1));
        }
    }

    // O2
    [Fact]
    public void ProfileNeedsALoginThenOpensAndGoesBack()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            // The first profile click happens as a guest and raises the login popup, which OK
            // dismisses. After CreateAccount the same click opens the profile; Escape returns to
            // the menu. The last click opens the profile again to follow its buy-more button into
            // team management.
            string output = phone.StartNewPlayer("key Escape", "click CMainMenuPage.OpenProfilePage", "click CGenericPopupPage.OnOkButtonClicked",
                CreateAccount, "frames 60", "click CMainMenuPage.OpenProfilePage", "pages", "key Escape", "pages",
                "click CMainMenuPage.OpenProfilePage", "click CProfilePage.OnBuyMoreClicked");

            Assert.Contains(NotLoggedIn, output);
            Assert.Contains("CGameFSM : MAINMENU_STATE -> PROFILE_STATE", output);
            Assert.Equal(new[] { "PROFILE_LATEST_NEW_WIREFRAME" }, ExampleRun.Pages(output, 0));
            Assert.Contains("CGameFSM : PROFILE_STATE -> MAINMENU_STATE", output);
            Assert.Equal(new[] { "MAIN_MENU_PAGE" }, ExampleRun.Pages(output, 1));
            Assert.Contains("CGameFSM : PROFILE_STATE -> TEAMMANAGEMENT_STATE", output);
        }
    }

    // O3
    [Fact]
    public void LeaderboardNeedsALoginThenListsTheTeamsScoresAndReportsATeamNameByMail()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            // This score record has no fid, so OnServer only appends it; seeding it before the
            // game starts puts a second team on the board.
            OnServer(phone, "UserScoreProCricket", "{\"uid\":\"Lions\",\"score\":\"120\"}");
            string output = phone.StartNewPlayer("key Escape", "click CMainMenuPage.OnLeaderBoardClicked", "click CGenericPopupPage.OnOkButtonClicked",
                CreateAccount, "frames 60", "click CMainMenuPage.OnLeaderBoardClicked", "frames 2", "pages", "labels",
                "click CLeaderBoardRow.OnReportButtonClicked Rude", "key Escape", "pages");

            Assert.Contains(NotLoggedIn, output);
            Assert.Equal(new[] { "LEADER_BOARD_PAGE" }, ExampleRun.Pages(output, 0));
            // The seeded team with 120 ranks first, and the new account "Tigers" follows at rank 2
            // with score 0.
            Assert.Contains("labels LEADER_BOARD_PAGE: m_RankLabel=1 | m_TeamNameLabel=Lions | m_ScoreLabel=120 | m_RankLabel=2 | m_TeamNameLabel=Tigers | m_ScoreLabel=0", output);
            // The report opens a mail whose percent-encoded body holds the reported team's name
            // and the reason given as the click's argument.
            Assert.Contains("[Application] OpenURL mailto:abuse.report@mailhost.example?subject=Abusive%20Team%20Name&body=Team%20Name%20%3A%20Lions%20Reason%20%3A%20Rude", output);
            Assert.Contains("CGameFSM : LEADERBOARD_STATE -> MAINMENU_STATE", output);
            Assert.Equal(new[] { "MAIN_MENU_PAGE" }, ExampleRun.Pages(output, 1));
        }
    }

    // O4
    [Fact]
    public void AchievementsListTheKnownAchievementsAndLeadOn()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            // After DailyObjectiveBackKeyPressed, achievements are opened a second time so that
            // the next button can be followed back to the main menu.
            string output = phone.StartNewPlayer("key Escape", CreateAccount, "frames 60",
                "click CMainMenuPage.OnAchievementsClicked", "pages", "click CAchievementsPage.OnClickDailyObjective", "click CGameFSM.DailyObjectiveBackKeyPressed",
                "click CMainMenuPage.OnAchievementsClicked", "click CAchievementsPage.OnNextButtonClicked", "pages");

            Assert.Contains("2 achievements", output);
            Assert.Equal(new[] { "ACHIEVEMENTS_PAGE" }, ExampleRun.Pages(output, 0));
            // No stack trace line from the achievement classes may appear in the output.
            Assert.DoesNotContain("at CAchievements", output);
            Assert.Contains("CGameFSM : ACHIEVEMENTS_STATE -> DAILY_OBJECTIVE_STATE", output);
            Assert.Contains("CGameFSM : ACHIEVEMENTS_STATE -> MAINMENU_STATE", output);
            Assert.Equal(new[] { "MAIN_MENU_PAGE" }, ExampleRun.Pages(output, 1));
        }
    }

    // O5
    [Fact]
    public void DailyObjectivesScreenOpensFromTheMenuAndTheBackKeyReturns()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = phone.StartNewPlayer("key Escape", "click CMainMenuPage.OnDailyObjectiveClicked", "pages", "key Escape", "pages");

            Assert.Equal(new[] { "DAILY_OBJECTIVE_PAGE" }, ExampleRun.Pages(output, 0));
            Assert.Contains("CGameFSM : DAILY_OBJECTIVE_STATE -> MAINMENU_STATE", output);
            Assert.Equal(new[] { "MAIN_MENU_PAGE" }, ExampleRun.Pages(output, 1));
        }
    }

    // O6
    [Fact]
    public void MailboxNeedsALoginThenOpensOverTheMenu()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            // Unlike settings or the profile, the mailbox opens over the menu, so both pages are
            // listed.
            string output = phone.StartNewPlayer("key Escape", "click CMainMenuPage.OnMailBoxClicked", "click CGenericPopupPage.OnOkButtonClicked",
                CreateAccount, "frames 60", "click CMainMenuPage.OnMailBoxClicked", "pages", "key Escape", "pages");

            Assert.Contains(NotLoggedIn, output);
            Assert.Equal(new[] { "MAIN_MENU_PAGE", "MAILBOX_PAGE" }, ExampleRun.Pages(output, 0));
            Assert.Equal(new[] { "MAIN_MENU_PAGE" }, ExampleRun.Pages(output, 1));
        }
    }

    // O7
    [Fact]
    public void SyncPushesThePlayersDataToTheServerAndPullsItBack()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            // Each sync direction gets ten frames to finish before the next command, and the log
            // lines below confirm one document went each way.
            string output = phone.StartNewPlayer("key Escape", CreateAccount, "frames 60", "click CMainMenuPage.SyncButtonClicked", "pages",
                "click CDataSyncPopupPage.OnSyncToServerClicked", "frames 10", "click CMainMenuPage.SyncButtonClicked",
                "click CDataSyncPopupPage.OnSyncFromServerClicked", "frames 10", "pages");

            Assert.Equal(new[] { "MAIN_MENU_PAGE", "DataSync" }, ExampleRun.Pages(output, 0));
            Assert.Contains("IGNetworkCallBack.OnSuccess : m_Token = SyncUserProfile : documents = 1", output);
            // The game's own store writes this file with a space after each colon; the compact
            // output of OnServer would not match.
            Assert.Contains("\"uid\": \"Tigers\"", File.ReadAllText(Path.Combine(phone.DataFolder, "App42", "MAIN", "UserData.json")));
            Assert.Contains("IGNetworkCallBack.OnSuccess : m_Token = SyncUserProfileFromServer : documents = 1", output);
            Assert.Equal(new[] { "MAIN_MENU_PAGE" }, ExampleRun.Pages(output, 1));
        }
    }

    // O8
    [Fact]
    public void CreditsMailTheServiceAddressAndGoBack()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            // The service link opens a mail URL in which "@" is percent-encoded as %40.
            string output = phone.StartNewPlayer("key Escape", "click CMainMenuPage.InfoButtonClicked", "pages",
                "click CCreditsAndInfoPage.OnServiceLinkClicked", "key Escape", "pages");

            Assert.Equal(new[] { "CREDITS_INFO_PAGE" }, ExampleRun.Pages(output, 0));
            Assert.Contains("[Application] OpenURL mailto:support%40cricketgame.example", output);
            Assert.Contains("CGameFSM : CREDITS_AND_INFO_STATE -> MAINMENU_STATE", output);
            Assert.Equal(new[] { "MAIN_MENU_PAGE" }, ExampleRun.Pages(output, 1));
        }
    }

    // O9
    [Fact]
    public void RunningPromotionCampaignPutsItsOfferTagOnTheMenu()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            // With nothing seeded yet, the menu's label dump must not contain the store badge at
            // all.
            Assert.DoesNotContain("m_OfferBadgh_StoreLabel", phone.StartNewPlayer("labels"));
            // A version-1 master document with one enabled campaign for region IND and game
            // version 1.0, whose sticker text for the store button is "OFFER".
            OnServer(phone, "MasterTableData", "{\"fid\":\"promo2-101\",\"ver\":\"1\",\"Campaigns\":[{\"m_region\":\"IND\",\"m_gameVersion\":\"1.0\","
                + "\"m_isenabled\":true,\"m_startTime\":\"01/01/26,00:00:00\",\"m_endTime\":\"31/12/49,23:59:59\",\"m_featuredItem\":false,"
                + "\"m_buttonActionForStore\":\"STORE_INVENTORY\",\"m_mainMenuStoreStickerText\":\"OFFER\",\"m_availableItems\":0,\"m_remainingItems\":0}]}");

            // Run starts the game again, so the menu reads the campaign seeded above.
            Assert.Contains("m_OfferBadgh_StoreLabel=OFFER", phone.Run("labels"));
        }
    }

    // O10
    [Fact]
    public void TeamManagementNeedsALoginThenOpensAndGoesBack()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            // As a guest, team management leads to the login state, and BackButtonClicked leaves
            // it. After CreateAccount the same click opens team management.
            string output = phone.StartNewPlayer("key Escape", "click CMainMenuPage.OnManageTeamClick", "click CGameFSM.BackButtonClicked",
                CreateAccount, "frames 60", "click CMainMenuPage.OnManageTeamClick", "pages", "key Escape", "key Escape", "pages");

            // Counts every inventory line in the whole script's output, so any change in what the
            // account setup adds changes this number.
            Assert.Equal(11, Regex.Matches(output, "added to the inventory").Count);
            Assert.Contains("CGameFSM : MAINMENU_STATE -> LOGIN_STATE", output);
            Assert.Contains("CGameFSM : MAINMENU_STATE -> TEAMMANAGEMENT_STATE", output);
            Assert.Contains("TEAM_MANAGEMENT_PAGE", ExampleRun.Pages(output, 0));
            Assert.Contains("CGameFSM : TEAMMANAGEMENT_STATE -> MAINMENU_STATE", output);
            Assert.Equal(new[] { "MAIN_MENU_PAGE" }, ExampleRun.Pages(output, 1));
        }
    }

    // R1
    [Fact]
    public void GameTimerTakesTheServerTime()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            // Run with no commands only starts the game once on a fresh phone.
            string output = phone.Run();

            long serverTime = long.Parse(Regex.Match(output, @"\[App42\] SERVER TIME RECIEVED (\d+)").Groups[1].Value);
            // The bounds are taken after the run ends, so a server time from the last ten minutes
            // passes: with now at 1000000, anything from 999400 to 1000000 is accepted.
            Assert.InRange(serverTime, DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 600, DateTimeOffset.UtcNow.ToUnixTimeSeconds());
        }
    }

    // R3
    [Fact]
    public void SoundsPlayAsTheSwitchesLetThemAndTheSwitchesAreKeptForTheNextStart()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            // Sound and then music are switched off in this first run, after the menu music and a
            // button sound have played.
            string on = phone.StartNewPlayer("click CMainMenuPage.SettingsButtonClicked", "frames 2",
                "click CSettingsPage.OnSoundButtonClicked", "click CSettingsPage.OnMusicButtonClicked");
            Assert.Contains("[Audio] plays mus_cytera_pro_cricket_menu", on);
            Assert.Contains("[Audio] plays sfx_cricket_procricket_button_press1_03", on);
            Assert.Contains("[Audio] stops mus_cytera_pro_cricket_menu", on);

            string off = phone.Run("click CMainMenuPage.SettingsButtonClicked", "frames 2", "pages", "click CSettingsPage.OnMusicButtonClicked");
            // Keeps everything before the first page listing; if "pages: " were missing, IndexOf
            // would give -1 and Substring would throw.
            string beforeMusicOn = off.Substring(0, off.IndexOf("pages: "));
            // In the second start both switches are still off, so nothing is played until music is
            // switched back on after the page listing.
            Assert.DoesNotContain("[Audio]", beforeMusicOn);
            Assert.Contains("[Audio] plays mus_cytera_pro_cricket_menu", off);
            // Sound stays off, since only the music switch was pressed in the second run.
            Assert.Equal(0, Prefs(phone).GetProperty("SoundOn").GetInt32());
        }
    }
}
