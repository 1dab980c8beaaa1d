using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The main menu and the screens it opens, played through the example: a guest first (the code sends a
/// logged-out player to the login state or a "Not Logged In" popup), then, where a screen needs a login,
/// the same player after creating an account.
/// </summary>
public class MenuJobTests
{
    const string CreateAccount = "click CGameFSM.OnCreateAccountOkClicked Tigers tiger@example.com secret12 secret12";
    const string NotLoggedIn = "Not Logged In! - Please Login to continue";

    static JsonElement Prefs(ExampleRun phone)
    {
        return JsonDocument.Parse(File.ReadAllText(Path.Combine(phone.DataFolder, "PlayerPrefs.json"))).RootElement;
    }

    /// <summary>The saved profile of a player who has been through the tutorial.</summary>
    static void FinishTutorial(ExampleRun phone)
    {
        string prefs = Path.Combine(phone.DataFolder, "PlayerPrefs.json");
        File.WriteAllText(prefs, File.ReadAllText(prefs).Replace(",Start,", ",Complete,"));
    }

    // B1
    [Fact]
    public void MainMenuOpensWithTheAdTheStorePricesAndTheEventsPanel()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            phone.StartNewPlayer();
            string output = phone.Run("pages");

            Assert.Contains("CGameFSM : NETWORK_LOADING -> MAINMENU_STATE", output);
            Assert.Contains("MAIN_MENU_PAGE", ExampleRun.Pages(output));
            Assert.Contains("ShowInterstatial : YOUR_ADMOFI_MAIN_MENU_ID", output);
            Assert.Matches("IAP.requestProductData .*12500.*30100_1", output);
            Assert.Contains("[DMO] timings name=app_launch_to_menu", output);
            Assert.Contains(" Evet not there", output);
        }
    }

    // B2
    [Fact]
    public void MainMenuRoutesTheChosenModeThroughTheGameStates()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = phone.StartNewPlayer("click CMainMenuPage.OnMultiplayerClick", "click CGameFSM.BackButtonClicked",
                "click CMainMenuPage.OnWorldTourClick", "click CGameFSM.BackButtonClicked", "click CMainMenuPage.OnDailyObjectiveClicked");

            Assert.Contains("CGameFSM : MAINMENU_STATE -> MULTI_PLAYER_MAIN_MENU_STATE", output);
            Assert.Contains("subCategory=WORLD_TOUR action=CLICKED", output);
            Assert.Contains("CGameFSM : MAINMENU_STATE -> LOGIN_STATE", output);
            Assert.Contains("CGameFSM : MAINMENU_STATE -> DAILY_OBJECTIVE_STATE", output);
        }
    }

    // B3
    [Fact]
    public void SidePanelsSwapTheCrossPromotionAndShowTheDailyObjectives()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = phone.StartNewPlayer("key Escape", "click CMainMenuPage.RightPannelOpenedClosed", "frames 50", "pages",
                "click CMainMenuPage.RightPannelOpenedClosed", "pages", "click CMainMenuPage.RightPannelOpenedClosed", "pages",
                CreateAccount, "frames 60");

            Assert.Equal(new[] { "MAIN_MENU_PAGE" }, ExampleRun.Pages(output, 0));
            Assert.Equal(new[] { "MAIN_MENU_PAGE", "CROSS_PROMOTION_PAGE" }, ExampleRun.Pages(output, 1));
            Assert.Equal(new[] { "MAIN_MENU_PAGE" }, ExampleRun.Pages(output, 2));
            Assert.Contains("Objectives master version 1: 3 daily objectives", output);
            Assert.DoesNotContain("at CMainMenuPage.UpdateDailyObjectives", output);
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

            Assert.Contains("[Application] OpenURL mailto:support@cricketgame.example?subject=ICC%20Pro%20Cricket%20Support%20%3A%20&body=", output);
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
            Assert.Equal(0, Prefs(phone).GetProperty("PlayerHasSwitchedInGameCamera").GetInt32());
        }
    }

    // B6
    [Fact]
    public void EventsCountDownOnceTheTutorialIsDoneAndWdsOpensItsEntry()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            Assert.Contains(" Evet not there", phone.StartNewPlayer());
            FinishTutorial(phone);
            string output = phone.Run("key Escape", "click CMainMenuPage.WdsButtonClicked", "pages");

            Assert.Contains(" event available", output);
            Assert.Contains("CCountDown started", output);
            Assert.Equal(new[] { "WDS_ENTRY_STATE" }, ExampleRun.Pages(output));
        }
    }

    // B7
    [Fact]
    public void SuperstarOfTheDayShowsOnceWhenTheMenuOpensAndBackClosesIt()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = phone.StartNewPlayer("pages", "key Escape", "pages", "click CMainMenuPage.SettingsButtonClicked",
                "click CSettingsPage.OnBackButtonPressed", "pages");

            Assert.Equal(new[] { "MAIN_MENU_PAGE", "SUPERSTAR_OF_THE_DAY" }, ExampleRun.Pages(output, 0));
            Assert.Equal(new[] { "MAIN_MENU_PAGE" }, ExampleRun.Pages(output, 1));
            Assert.Equal(new[] { "MAIN_MENU_PAGE" }, ExampleRun.Pages(output, 2));
            Assert.True(Prefs(phone).TryGetProperty("SOTDTimeSpane", out _));
        }
    }

    // B8
    [Fact]
    public void DailyBonusGridOpensAndItsTicketPackStaysUnpaid()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = phone.StartNewPlayer("key Escape", "click CMainMenuPage.DailyBonus", "pages",
                "click CDailyBonusGridUI.OnBuyTicketPackClicked 0", "frames 3", "click CDailyBonusGridUI.OnCloseButtonClicked", "pages");

            Assert.Equal(new[] { "MAIN_MENU_PAGE", "DAILY_BONUS_GRID" }, ExampleRun.Pages(output, 0));
            Assert.Contains("[DMO] navigation_action button=daily_bonus_main_menu", output);
            Assert.Contains("[Billing] IAP.purchaseConsumableProduct 40100_1 -> cancelled", output);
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

    // O1
    [Fact]
    public void SettingsOpenFromTheMenuAndBackReturns()
    {
        using (ExampleRun phone = new ExampleRun())
        {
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
    public void LeaderboardNeedsALoginThenReportsATeamNameByMail()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = phone.StartNewPlayer("key Escape", "click CMainMenuPage.OnLeaderBoardClicked", "click CGenericPopupPage.OnOkButtonClicked",
                CreateAccount, "frames 60", "click CMainMenuPage.OnLeaderBoardClicked", "pages",
                "click CGameFSM.OnLeaderBoardReportTeamNameClicked 7 Badname Rude", "key Escape", "pages");

            Assert.Contains(NotLoggedIn, output);
            Assert.Equal(new[] { "LEADER_BOARD_PAGE" }, ExampleRun.Pages(output, 0));
            Assert.Contains("[Application] OpenURL mailto:abuse.report@mailhost.example?subject=Abusive%20Team%20Name&body=Team%20Name%20%3A%20Badname%20Reason%20%3A%20Rude", output);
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
            string output = phone.StartNewPlayer("key Escape", CreateAccount, "frames 60",
                "click CMainMenuPage.OnAchievementsClicked", "pages", "click CAchievementsPage.OnClickDailyObjective", "click CGameFSM.DailyObjectiveBackKeyPressed",
                "click CMainMenuPage.OnAchievementsClicked", "click CAchievementsPage.OnNextButtonClicked", "pages");

            Assert.Contains("2 achievements", output);
            Assert.Equal(new[] { "ACHIEVEMENTS_PAGE" }, ExampleRun.Pages(output, 0));
            Assert.DoesNotContain("at CAchievements", output);
            Assert.Contains("CGameFSM : ACHIEVEMENTS_STATE -> DAILY_OBJECTIVE_STATE", output);
            Assert.Contains("CGameFSM : ACHIEVEMENTS_STATE -> MAINMENU_STATE", output);
            Assert.Equal(new[] { "MAIN_MENU_PAGE" }, ExampleRun.Pages(output, 1));
        }
    }

    // O5
    [Fact]
    public void DailyObjectivesScreenOpensFromTheMenuAndBackReturns()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = phone.StartNewPlayer("key Escape", "click CMainMenuPage.OnDailyObjectiveClicked", "pages",
                "click CGameFSM.DailyObjectiveBackKeyPressed", "pages");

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
            string output = phone.StartNewPlayer("key Escape", CreateAccount, "frames 60", "click CMainMenuPage.SyncButtonClicked", "pages",
                "click CDataSyncPopupPage.OnSyncToServerClicked", "frames 10", "click CMainMenuPage.SyncButtonClicked",
                "click CDataSyncPopupPage.OnSyncFromServerClicked", "frames 10", "pages");

            Assert.Equal(new[] { "MAIN_MENU_PAGE", "DataSync" }, ExampleRun.Pages(output, 0));
            Assert.Contains("IGNetworkCallBack.OnSuccess : m_Token = SyncUserProfile : documents = 1", output);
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
            string output = phone.StartNewPlayer("key Escape", "click CMainMenuPage.InfoButtonClicked", "pages",
                "click CCreditsAndInfoPage.OnServiceLinkClicked", "key Escape", "pages");

            Assert.Equal(new[] { "CREDITS_INFO_PAGE" }, ExampleRun.Pages(output, 0));
            Assert.Contains("[Application] OpenURL mailto:support%40cricketgame.example", output);
            Assert.Contains("CGameFSM : CREDITS_AND_INFO_STATE -> MAINMENU_STATE", output);
            Assert.Equal(new[] { "MAIN_MENU_PAGE" }, ExampleRun.Pages(output, 1));
        }
    }

    // O10
    [Fact]
    public void TeamManagementNeedsALoginThenOpensAndGoesBack()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = phone.StartNewPlayer("key Escape", "click CMainMenuPage.OnManageTeamClick", "click CGameFSM.BackButtonClicked",
                CreateAccount, "frames 60", "click CMainMenuPage.OnManageTeamClick", "pages", "key Escape", "key Escape", "pages");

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
            string output = phone.Run();

            long serverTime = long.Parse(Regex.Match(output, @"\[App42\] SERVER TIME RECIEVED (\d+)").Groups[1].Value);
            Assert.InRange(serverTime, DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 600, DateTimeOffset.UtcNow.ToUnixTimeSeconds());
        }
    }

    // R3
    [Fact]
    public void SoundAndMusicSwitchesAreKeptForTheNextStart()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            phone.StartNewPlayer("click CMainMenuPage.SettingsButtonClicked", "click CSettingsPage.OnSoundButtonClicked",
                "click CSettingsPage.OnMusicButtonClicked", "click CGameSoundManager.ToggleMusic");
            Assert.Equal(0, Prefs(phone).GetProperty("SoundOn").GetInt32());
            Assert.Equal(0, Prefs(phone).GetProperty("MusicOn").GetInt32());
            Assert.Equal("mus_cytera_pro_cricket_menu_V2", Prefs(phone).GetProperty("SelectedMusic").GetString());

            phone.Run("click CMainMenuPage.SettingsButtonClicked", "click CSettingsPage.OnMusicButtonClicked");
            Assert.Equal(0, Prefs(phone).GetProperty("SoundOn").GetInt32());
            Assert.Equal(1, Prefs(phone).GetProperty("MusicOn").GetInt32());
            Assert.Equal(1, Prefs(phone).GetProperty("SelectedMusicIndex").GetInt32());
        }
    }
}
