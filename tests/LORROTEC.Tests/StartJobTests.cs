/*
 * Drives the game through ExampleRun sessions and checks three things: its printed log, its saved
 * files, and the backend documents kept on disk under the phone's data folder. The helpers seed
 * that backend before a start (OnServer, ServerUser), read it back afterwards (Store), pull the
 * master load order out of the log (Masters) and run a session with the offline switch on
 * (RunOffline). The store and ad tests reuse the seeding and offline helpers. Within one test,
 * each Run or StartNewPlayer call is a further start on the same phone, so the files one run
 * writes are what the next run finds. Seeding must therefore come before the run that should see
 * it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The start's jobs beyond the plain first start (StartTests): the master chain, the login and account
/// flows with the backend's users and documents, the offline start, the back button and the popups,
/// the server's maintenance flags and the licence check.
/// </summary>
public class StartJobTests
{
    static readonly string[] OpenStarterPack = { "click CFTUEStarterPackTap.OnTapToOpenClicked", "frames 2", "click CFTUEStarterPackOpen.OnOpenClicked", "frames 2" };

    /// <summary>The masters in the order the chain loaded them.</summary>
    static string[] Masters(string output)
    {
        const string prefix = "Loaded Master POSTLOAD: masterType = ";
        // Keeps only the lines that begin with the prefix and takes the first word after it. A
        // line "Loaded Master POSTLOAD: masterType = Economy ..." yields "Economy". The order
        // follows the log, and a master loaded twice appears twice.
        return output.Split('\n').Where(l => l.StartsWith(prefix)).Select(l => l.Substring(prefix.Length).Split(' ')[0]).ToArray();
    }

    /// <summary>The backend's store of this phone: a collection's documents as their file holds them.</summary>
    static string Store(ExampleRun phone, string db, string collection)
    {
        // Each collection is one JSON file: the data folder, then the backend folder, then the
        // database folder, then the collection name plus ".json". A collection that was never
        // written gives string.Empty instead of throwing, so Contains checks on it fail and
        // DoesNotContain checks pass.
        string file = Path.Combine(phone.DataFolder, "App42", db, collection + ".json");
        return File.Exists(file) ? File.ReadAllText(file) : string.Empty;
    }

    /// <summary>A document the server holds before the phone first starts (the store's record format).</summary>
    internal static void OnServer(ExampleRun phone, string db, string collection, string doc)
    {
        // Creates the database folder first, then overwrites the whole collection file with a
        // one-record array. A second call for the same collection therefore replaces the first
        // document instead of adding to it. The document text is spliced in raw and must already
        // be valid JSON; the record id and timestamps are fixed.
        Directory.CreateDirectory(Path.Combine(phone.DataFolder, "App42", db));
        File.WriteAllText(Path.Combine(phone.DataFolder, "App42", db, collection + ".json"),
            "[{\"docId\":\"d1\",\"createdAt\":\"2026-01-01T00:00:00.000Z\",\"updatedAt\":\"2026-01-01T00:00:00.000Z\",\"doc\":" + doc + "}]");
    }

    internal static void ServerUser(ExampleRun phone, string name, string password, string email)
    {
        // The values are concatenated into the JSON without escaping, so a name, password or email
        // containing a quote or backslash would give an unreadable users file.
        OnServer(phone, "App42", "Users", "{\"userName\":\"" + name + "\",\"password\":\"" + password + "\",\"email\":\"" + email + "\"}");
    }

    internal static string RunOffline(ExampleRun phone, params string[] commands)
    {
        // The variable is process-wide. Clearing it in finally means a run that throws still
        // leaves later runs in the same process online.
        Environment.SetEnvironmentVariable("LORROTEC_OFFLINE", "1");
        try
        {
            return phone.Run(commands);
        }
        finally
        {
            Environment.SetEnvironmentVariable("LORROTEC_OFFLINE", null);
        }
    }

    [Fact]
    public void StartLoadsTheMastersInTheirChainTakesNewerServerCopiesAndSetsTheReminderOnQuit()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            // The phone has no saved data yet, so this run is a first start, and the master chain
            // asserted below is the one such a start loads.
            string output = phone.Run();

            Assert.Contains("wats the new scene......? BaseScene", output);
            Assert.Contains("9 test : ", output);
            Assert.Contains("CGameFSM : started", output);
            Assert.Contains("MainActivity.CancelNotification(1)", output);
            Assert.Equal(new[] { "Version", "WorldTourMatchInfoData", "Abusive", "PromotionMaster", "StoreTabData", "MasterTable",
                "Economy", "EventsData", "featuredPlayersData", "DailyBonusGrid", "SalesPopUp" }, Masters(output));
            Assert.Contains("IGNetworkCallBack.OnSuccess : m_Token = LoadVersionData", output);
            // A server version equal to the saved one (1 against 1) skips the download, while a
            // local version of -1 loads the master from the server.
            Assert.Contains("<color=yellow>NOT Loading</color>AbusiveData from SERVER. Version: Server: 1 local: 1", output);
            Assert.Contains("<color=green>Loading </color>PromotionData from SERVER. Version: Server: 1 local: -1", output);
            Assert.Contains("CUIManager: removed ASSET_BUNDLE_DOWNLOAD_POPUP", output);
            // The copies taken from the server are written to the SerializedSave folder, which is
            // what the second run reads back.
            Assert.Contains("\"m_iVersion\": 1,", File.ReadAllText(Path.Combine(phone.DataFolder, "SerializedSave", "VersionData")));
            Assert.True(File.Exists(Path.Combine(phone.DataFolder, "SerializedSave", "PromotionData")));
            // Only the last line mentioning MainActivity is checked, so the reminder must be the
            // final platform call of the run, after the cancel made at start. Trim drops a
            // trailing carriage return so the $ anchor matches.
            Assert.Matches(@"MainActivity\.ShowNotification\(1, app_icon, [^,]+, Your team is waiting for you\. Come back and play!, 86400\)$",
                output.Split('\n').Where(l => l.Contains("MainActivity.")).Last().Trim());

            // A second start on the same phone finds PromotionData saved locally and loads it from
            // the persistent data path instead of the server.
            output = phone.Run();

            Assert.Contains("***** Loading PromotionData Master from Persistant data path", output);
        }
    }

    [Fact]
    public void NewAccountGetsItsDocumentsOnTheServerAndTheNextStartLogsInWithThem()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            // This existing server user holds the name used in the second creation attempt, so
            // that attempt must be refused as already registered.
            ServerUser(phone, "Ann", "pw", "ann@example.org");
            // There are three creation attempts: an abusive name, the name already on the server,
            // then a free one. Each refusal is dismissed with the popup's OK before the next try,
            // and 100 frames let the last one finish registering.
            string output = phone.StartNewPlayer("click CMainMenuPage.OnWorldTourClick", "frames 2", "click CGameFSM.OnLoginCreateAccountClicked", "frames 2",
                "click CGameFSM.OnCreateAccountOkClicked StupidTeam team@example.org pw pw", "frames 2", "click CGenericPopupPage.OnOkButtonClicked",
                "click CGameFSM.OnCreateAccountOkClicked Ann team@example.org pw pw", "frames 2", "click CGenericPopupPage.OnOkButtonClicked",
                "click CGameFSM.OnCreateAccountOkClicked Team team@example.org pw pw", "frames 100", "pages");

            Assert.Contains("CGameFSM : LOGIN_STATE -> CREATE_ACCOUNT_STATE", output);
            Assert.Contains("Popup Popup1 (Error, Other): Error - Abusive words not allowed in username", output);
            // The refused abusive name must never reach the backend's users collection.
            Assert.DoesNotContain("StupidTeam", Store(phone, "App42", "Users"));
            Assert.Contains("Popup Popup1 (Error, Other): Error - Entered Username is already registered", output);
            Assert.Contains("Popup Popup1 (Loading, Other): Registering - Please Wait Registering Account", output);
            Assert.Contains("m_Token = CreateUserInventory : documents = 1", output);
            Assert.DoesNotContain("FormatException", output);
            Assert.Contains("CGameFSM : CREATE_ACCOUNT_STATE -> MAINMENU_STATE", output);
            Assert.Contains("MAIN_MENU_PAGE", ExampleRun.Pages(output));
            Assert.DoesNotContain("GENERIC_POPUP", ExampleRun.Pages(output));
            // The new account's documents are checked in the backend store itself, keyed by the
            // account name. A local copy is saved under UserData_ plus the name.
            Assert.Contains("\"uid\": \"Team\"", Store(phone, "MAIN", "UserData"));
            Assert.Contains("\"pro2\": \"0,0,0,0,Team,Start,-1,True,0,-1,0\"", Store(phone, "MAIN", "UserProfileProCricket"));
            Assert.True(File.Exists(Path.Combine(phone.DataFolder, "UserData_Team")));

            // The next start runs with no commands and must log in with the saved account instead
            // of treating the player as new.
            output = phone.Run();

            Assert.Contains("UserManager : logged in as Team : IsNewUser = False", output);
            // A logged-in start loads a longer chain than a first start. Version and
            // WorldTourMatchInfoData each appear twice, and the exact order is pinned here.
            Assert.Equal(new[] { "Version", "WorldTourMatchInfoData", "Abusive", "PromotionMaster", "StoreTabData", "MasterTable",
                "Version", "BattingAIXMLData", "WorldTourMatchInfoData", "Economy", "EventsData", "featuredPlayersData", "DailyBonusGrid", "SalesPopUp" },
                Masters(output));
            Assert.Contains("Inventory: 11 cards in 1020 slots, silver 575, gold 50", output);
            Assert.Contains("CGameFSM : NETWORK_LOADING -> MAINMENU_STATE", output);
        }
    }

    [Fact]
    public void LoginRefusesAWrongPasswordThenLogsInAndRestoresTheServersDocuments()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            ServerUser(phone, "Ann", "pw", "ann@example.org");
            // The server holds this user's inventory and profile documents before the phone
            // starts, so a successful login must restore them and never create a new inventory.
            OnServer(phone, "MAIN", "UserData", "{\"uid\":\"Ann\",\"inv\":\"30,0;\",\"pro1\":\"900,7,0,0;\"}");
            OnServer(phone, "MAIN", "UserProfileProCricket", "{\"uid\":\"Ann\",\"pro2\":\"3,2,1,0,Annies,Start,-1,True,0,-1,0\"}");
            // The first login uses a wrong password, and the first pages command captures the
            // error popup. After OK, the right password is tried, and the second pages command is
            // taken once the login has settled.
            string output = phone.StartNewPlayer("click CMainMenuPage.OnWorldTourClick", "frames 2", "click CGameFSM.OnLoginOkClicked Ann nope True", "frames 5", "pages",
                "click CGenericPopupPage.OnOkButtonClicked", "frames 2", "click CGameFSM.OnLoginOkClicked Ann pw True", "frames 100", "pages");

            Assert.Contains("Popup PopUpLoginRelated (Error, Other): Error - The username or password you entered is incorrect. Please try again.", output);
            Assert.Contains("GENERIC_POPUP", ExampleRun.Pages(output, 0));
            Assert.Contains("CUIManager: added CROSS_PROMOTION_LOGIN_PAGE", output);
            Assert.Contains("UserManager : logged in as Ann : IsNewUser = False", output);
            Assert.Contains("Inventory: 0 cards in 30 slots, silver 900, gold 7", output);
            Assert.DoesNotContain("New inventory created", output);
            Assert.Contains("Profile saved: {\"pro2\":\"3,2,1,0,Annies,", output);
            // The restored documents are saved locally to per-user files whose names end with the
            // login name.
            Assert.Contains("910,7,0,0;", File.ReadAllText(Path.Combine(phone.DataFolder, "UserData_Ann")));
            Assert.Contains("Annies", File.ReadAllText(Path.Combine(phone.DataFolder, "UserProfileProCricket_Ann")));
            Assert.DoesNotContain("GENERIC_POPUP", ExampleRun.Pages(output, 1));
            Assert.Contains("\"loginId\": \"Ann\"", File.ReadAllText(Path.Combine(phone.DataFolder, "PlayerPrefs.json")));
        }
    }

    [Fact]
    public void LoggedOutPlayerIsSentToLoginCanAskForANewPasswordAndGoBack()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            ServerUser(phone, "Ann", "pw", "ann@example.org");
            // The three pages commands give indices 0, 1 and 2 for ExampleRun.Pages. They are
            // taken on the login page, after Back to the cross-promotion login, and after trying
            // the profile page from the main menu.
            string output = phone.StartNewPlayer("click CMainMenuPage.OnWorldTourClick", "frames 2", "pages",
                "click CGameFSM.OnLoginForgotPasswordClicked nobody@example.org", "frames 5", "click CGenericPopupPage.OnOkButtonClicked",
                "click CGameFSM.OnLoginForgotPasswordClicked ann@example.org", "frames 5", "click CGenericPopupPage.OnOkButtonClicked",
                "click CGameFSM.OnLoginBackClicked", "frames 2", "pages", "click CGameFSM.OnCrossPromotionLoginBackClicked", "frames 2",
                "click CMainMenuPage.OpenProfilePage", "frames 2", "pages");

            Assert.Contains("CGameFSM : MAINMENU_STATE -> LOGIN_STATE", output);
            Assert.Contains("LOGIN_PAGE", ExampleRun.Pages(output, 0));
            Assert.Contains("CROSS_PROMOTION_LOGIN_PAGE", ExampleRun.Pages(output, 1));
            Assert.DoesNotContain("LOGIN_PAGE", ExampleRun.Pages(output, 1));
            Assert.Contains("Popup Popup1 (Error, Other): Error - Invalid Username", output);
            Assert.Contains("Popup Popup1 (Info, Other): Forgot Password - Mail Sent", output);
            // An unknown email is refused as an invalid username. A known one gets a mail line
            // with a new password, and the stored password changes.
            Assert.Contains("[App42] mail to ann@example.org: the new password of Ann is ", output);
            // The store writes each key with a space after the colon, unlike the compact text
            // OnServer writes, so the old password is looked for in that spacing.
            Assert.DoesNotContain("\"password\": \"pw\"", Store(phone, "App42", "Users"));
            Assert.Contains("CGameFSM : LOGIN_STATE -> CROSS_PROMOTION_LOGIN_STATE", output);
            Assert.Contains("CGameFSM : CROSS_PROMOTION_LOGIN_STATE -> MAINMENU_STATE", output);
            // Opening the profile without a login shows the not-logged-in popup over the main menu
            // and never enters the profile state.
            Assert.Contains("Popup Popup1 (Error, Other): Not Logged In! - Please Login to continue", output);
            Assert.Contains("GENERIC_POPUP", ExampleRun.Pages(output, 2));
            Assert.Contains("MAIN_MENU_PAGE", ExampleRun.Pages(output, 2));
            Assert.DoesNotContain("PROFILE_STATE", output);
        }
    }

    [Fact]
    public void ServerGameVersionZeroAsksForAnUpdateAlsoOfflineAndOneGoesOn()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            // A server master table whose game version flag holds 0, as the test name puts it,
            // makes the start stop at the update popup before the starter pack.
            OnServer(phone, "MAIN", "MasterTableData", "{\"fid\":\"ver-101\",\"ver\":\"1\",\"gm2And-101\":\"0\"}");
            string output = phone.Run("pages");

            Assert.Contains("Popup GAME_VERSION_CHECK_POPUP: Update Available! - You need to download the latest version to continue playing.", output);
            Assert.Contains("GAME_VERSION_CHECK_POPUP", ExampleRun.Pages(output));
            Assert.DoesNotContain("FTUE_STARTER_PACK", output);

            // Offline, the update popup still appears and no master is loaded at all.
            output = RunOffline(phone, "pages");

            Assert.Contains("GAME_VERSION_CHECK_POPUP", ExampleRun.Pages(output));
            Assert.DoesNotContain("Loaded Master POSTLOAD", output);

            // With the master table document removed the flag is gone, and a new player's start
            // reaches the main menu.
            File.Delete(Path.Combine(phone.DataFolder, "App42", "MAIN", "MasterTableData.json"));
            output = phone.StartNewPlayer("pages");

            Assert.DoesNotContain("GAME_VERSION_CHECK_POPUP", output);
            Assert.Contains("MAIN_MENU_PAGE", ExampleRun.Pages(output));
        }
    }

    [Fact]
    public void OfflineStartRenamesTheOldSaveFilesKeepsTheAccountsSilverAndGoldAndWarnsWhenTheUsersDataIsMissing()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            // Creates an account online. Its last top-bar line is kept so the offline run's silver
            // and gold can be compared with it.
            string online = phone.StartNewPlayer("click CMainMenuPage.OnWorldTourClick", "frames 2", "click CGameFSM.OnLoginCreateAccountClicked", "frames 2",
                "click CGameFSM.OnCreateAccountOkClicked Team team@example.org pw pw", "frames 100");
            // Renaming the per-user saves to the names without a suffix sets up the old file
            // layout, which the offline start must rename back.
            File.Move(Path.Combine(phone.DataFolder, "UserData_Team"), Path.Combine(phone.DataFolder, "UserData"));
            File.Move(Path.Combine(phone.DataFolder, "UserProfileProCricket_Team"), Path.Combine(phone.DataFolder, "UserProfileProCricket"));

            // Offline, Manage Team sends the player to login. Both the login attempt and, after
            // Cancel, the forgot-password request fail with connectivity popups instead of calling
            // the backend.
            string output = RunOffline(phone, "click CMainMenuPage.OnManageTeamClick", "frames 2", "click CGameFSM.OnLoginOkClicked Team pw True", "frames 2",
                "click CGenericPopupPage.OnCancelButtonClicked", "click CGameFSM.OnLoginForgotPasswordClicked team@example.org", "frames 2", "pages");

            Assert.True(File.Exists(Path.Combine(phone.DataFolder, "UserData_Team")));
            Assert.True(File.Exists(Path.Combine(phone.DataFolder, "UserProfileProCricket_Team")));
            Assert.False(File.Exists(Path.Combine(phone.DataFolder, "UserData")));
            Assert.DoesNotContain("Internet Required", output);
            Assert.Contains("CGameFSM : NETWORK_LOADING -> MAINMENU_STATE", output);
            // The account's silver and gold, kept on the phone as its cards are.
            Assert.Contains(online.Split('\n').Last(l => l.StartsWith("CTopBarScript : gold ")), output);
            Assert.Contains("Popup Popup1 (Error, Other): Internet Connectivity Lost - You are not connected to Internet. Kindly Check your internet Connection", output);
            Assert.Contains("Popup Popup1 (Error, Other): Error - Internet Connection is not available", output);
            Assert.DoesNotContain("UserManager.LoginUsingShepHertz", output);

            // Without the account's data file, an offline start cannot continue and asks for an
            // online restart.
            File.Delete(Path.Combine(phone.DataFolder, "UserData_Team"));
            output = RunOffline(phone);

            Assert.Contains("Popup Popup1 (ErrorInfo, Other): Internet Required - You need to restart the game online in order to continue.", output);
        }
    }

    [Fact]
    public void DebugButtonsClearThePhone()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            // Each StartNewPlayer call here is a full start followed by one debug button.
            phone.StartNewPlayer("click CMainMenuPage.OnClearPlayerPrefsClicked");

            Assert.DoesNotContain("MusicOn", File.ReadAllText(Path.Combine(phone.DataFolder, "PlayerPrefs.json")));

            // A leftover per-user save, written before the clear-cache run, must be deleted by it.
            File.WriteAllText(Path.Combine(phone.DataFolder, "UserData_Old"), "{}");
            phone.StartNewPlayer("click CMainMenuPage.OnClearCacheClicked");

            Assert.False(File.Exists(Path.Combine(phone.DataFolder, "UserData_Old")));
        }
    }

    [Fact]
    public void BackButtonClosesTheTopPopupThenAsksBeforeQuitting()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            // Four pages snapshots are taken, indices 0 to 3. The first is with the
            // superstar-of-the-day popup up, the second after the first Escape closed it, the
            // third after the second Escape opened the quit popup, and the fourth after the third
            // Escape closed that. The fourth Escape reopens the popup and OK quits.
            string output = phone.StartNewPlayer("pages", "key Escape", "pages", "key Escape", "pages", "key Escape", "pages",
                "key Escape", "click CGenericPopupPage.OnOkButtonClicked", "pages");

            Assert.Contains("SUPERSTAR_OF_THE_DAY", ExampleRun.Pages(output, 0));
            Assert.Equal(new[] { "MAIN_MENU_PAGE" }, ExampleRun.Pages(output, 1));
            Assert.Contains("Popup Popup1 (Info, Quit): Quit Game ? - Do you want to Quit Game?", output);
            Assert.Contains("GENERIC_GAME_QUIT_POPUP", ExampleRun.Pages(output, 2));
            Assert.Equal(new[] { "MAIN_MENU_PAGE" }, ExampleRun.Pages(output, 3));
            // Only four snapshots exist, because the pages command issued after quitting prints no
            // line.
            Assert.Equal(4, output.Split('\n').Count(l => l.StartsWith("pages: ")));
            // Carriage returns are stripped so that the quit line and the click echo right after
            // it match as adjacent lines, whatever the line endings.
            Assert.Contains("[Application] Quit\nclicked CGenericPopupPage.OnOkButtonClicked", output.Replace("\r", string.Empty));
        }
    }

    [Fact]
    public void ServerFlagsConvertGoldOnceAndWipeTheDeviceWhenAsked()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            ServerUser(phone, "Ann", "pw", "ann@example.org");
            // The first login converts gold once, and the backend then records forceClearData true
            // on the user; the next start sees this and does not convert again.
            string output = phone.StartNewPlayer("click CMainMenuPage.OnWorldTourClick", "frames 2", "click CGameFSM.OnLoginOkClicked Ann pw True", "frames 100");

            Assert.Contains("[DMO] game_actions type=gold_to_coin action=gold_to_coin label=575 detail=50_500_575", output);
            Assert.Contains("\"forceClearData\": true", Store(phone, "App42", "Users"));
            Assert.Contains("\"pro1\": \"575,50,", Store(phone, "MAIN", "UserData"));

            output = phone.Run();

            Assert.DoesNotContain("gold_to_coin", output);

            // The store writes the flag with a space after the colon, so this Replace finds it.
            // Adding forceClearCache true asks the next start to wipe the phone.
            string users = Path.Combine(phone.DataFolder, "App42", "App42", "Users.json");
            File.WriteAllText(users, File.ReadAllText(users).Replace("\"forceClearData\": true", "\"forceClearData\": true, \"forceClearCache\": true"));
            output = phone.Run();

            // The wipe deletes the saved files including the per-user save, resets the flag to
            // false in the backend and leaves the login id empty.
            Assert.Contains("SerializedSave: all saved files deleted", output);
            Assert.False(File.Exists(Path.Combine(phone.DataFolder, "UserData_Ann")));
            Assert.Contains("\"forceClearCache\": false", Store(phone, "App42", "Users"));
            Assert.Contains("loginId =  : issueOnLastLogin = ", output);
        }
    }

    [Fact]
    public void AnyLicenceKeyIsRefused()
    {
        // Runs outside ExampleRun: a fresh temp folder becomes the persistent data path, and the
        // console is redirected to capture the log.
        string folder = Path.Combine(Path.GetTempPath(), "lorrotec-test-" + Guid.NewGuid().ToString("N"));
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        try
        {
            Application.persistentDataPath = folder;
            Console.SetOut(output);
            Singleton<StorageManager>.Instance.LoadDRMUIDData("PC-KEY-0001");
            // Five frames of 0.05 seconds give the key check time to answer before the output is
            // read.
            for (int i = 0; i < 5; i++)
            {
                Engine.RunFrame(0.05f);
            }
        }
        finally
        {
            // The console is restored and the folder deleted before the asserts, so a failing
            // assert still leaves the process console as it was. The captured text stays in the
            // StringWriter.
            Console.SetOut(console);
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        Assert.Contains("DRM_UIDManager : Exception!!! : The Said Key Is Invalid, Please Contact Our support team.", output.ToString());
        Assert.DoesNotContain("key authenticated", output.ToString());
        // A refused key leaves no document id on the storage manager.
        Assert.True(string.IsNullOrEmpty(Singleton<StorageManager>.Instance.DRMDocId));
    }
}
