using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>World Tour (H1-H6) and World Cup (I1-I3), played through the example.</summary>
public class TourJobTests
{
    /// <summary>A new phone whose player registers on the starter pack screen, then opens the pack (11 cards).</summary>
    static readonly string[] RegisteredPlayer =
    {
        "click CGameFSM.OnCreateAccountOkClicked Team1 team1@mail.com pw pw", "frames 100",
        "click CFTUEStarterPackTap.OnTapToOpenClicked", "frames 2", "click CFTUEStarterPackOpen.OnOpenClicked", "frames 2",
    };

    /// <summary>A new phone whose player opens the starter pack (11 cards), then registers at the login that the World Tour asks for.</summary>
    internal static readonly string[] RegisteredAtTheLogin =
    {
        "click CFTUEStarterPackTap.OnTapToOpenClicked", "frames 2", "click CFTUEStarterPackOpen.OnOpenClicked", "frames 2",
        "click CMainMenuPage.OnWorldTourClick", "frames 2", "click CGameFSM.OnLoginCreateAccountClicked", "frames 2",
        "click CGameFSM.OnCreateAccountOkClicked Team1 team1@mail.com pw pw", "frames 100",
    };

    internal static readonly string[] ToTheFirstMatch =
    {
        "click CMainMenuPage.OnWorldTourClick", "frames 2", "click CWorldTourProgressionMainMapPage.OnCountrySelected 0", "frames 2",
        "click CWorldTourProgressionTrophySelectPage.OnTrophySelected 0", "frames 2",
        "click CWorldTourProgressionTrophyFixturesPage.OnPlayButtonClicked", "frames 2",
        "click CWorldTourProgressionTeamSelectPage.OnPlayButtonClicked", "frames 2",
    };

    /// <summary>The states entered, in order ("A -> B"), from the game's log.</summary>
    static string[] States(string output)
    {
        return output.Split('\n').Where(l => l.StartsWith("CGameFSM : ") && l.Contains(" -> ")).Select(l => l.Substring(11).Trim()).ToArray();
    }

    [Fact]
    public void H1H2H5_GuestIsSentToLoginThenThePlayerPicksACountryAndATrophyAndGoesBack()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = phone.StartNewPlayer("click CMainMenuPage.OnWorldTourClick", "frames 2",
                "click CGameFSM.OnCreateAccountOkClicked Team1 team1@mail.com pw pw", "frames 100",
                "click CMainMenuPage.OnWorldTourClick", "frames 2",
                "click CWorldTourProgressionMainMapPage.OnCountrySelected 1", "click CWorldTourProgressionMainMapPage.OnCountrySelected 0", "frames 2",
                "click CWorldTourProgressionTrophySelectPage.OnTrophySelected 0", "frames 2",
                "click CWorldTourProgressionTrophyFixturesPage.OnBackButtonPressed", "frames 2",
                "click CWorldTourProgressionTrophySelectPage.OnTrophySelected 0", "frames 2",
                "click CWorldTourProgressionTrophyFixturesPage.OnPlayButtonClicked", "frames 2", "pages",
                "click CWorldTourProgressionTeamSelectPage.OnBackButtonPressed", "frames 2",
                "click CWorldTourProgressionMainMapPage.OnCountrySelected 0", "frames 2",
                "click CWorldTourProgressionTrophySelectPage.OnCancelTourClicked", "frames 2",
                "click CWorldTourProgressionMainMapPage.OnBackButtonPressed", "frames 2");

            Assert.Equal(new[]
            {
                "MAINMENU_STATE -> LOGIN_STATE", "LOGIN_STATE -> MAINMENU_STATE", "MAINMENU_STATE -> WORLD_TOUR_MAIN_MAP_STATE",
                "WORLD_TOUR_MAIN_MAP_STATE -> WORLD_TOUR_TROPHY_SELECT_STATE", "WORLD_TOUR_TROPHY_SELECT_STATE -> WORLD_TOUR_TROPHY_FIXTURE_STATE",
                "WORLD_TOUR_TROPHY_FIXTURE_STATE -> WORLD_TOUR_TROPHY_SELECT_STATE", "WORLD_TOUR_TROPHY_SELECT_STATE -> WORLD_TOUR_TROPHY_FIXTURE_STATE",
                "WORLD_TOUR_TROPHY_FIXTURE_STATE -> WORLD_TOUR_TEAM_SELECT_STATE", "WORLD_TOUR_TEAM_SELECT_STATE -> WORLD_TOUR_MAIN_MAP_STATE",
                "WORLD_TOUR_MAIN_MAP_STATE -> WORLD_TOUR_TROPHY_SELECT_STATE", "WORLD_TOUR_TROPHY_SELECT_STATE -> WORLD_TOUR_MAIN_MAP_STATE",
                "WORLD_TOUR_MAIN_MAP_STATE -> MAINMENU_STATE",
            }, States(output).SkipWhile(s => s != "MAINMENU_STATE -> LOGIN_STATE"));
            Assert.Contains("season 1 is locked", output);
            Assert.Contains("WORLD_TOUR_PROGRESSION_TEAM_SELECT_PAGE", ExampleRun.Pages(output));
            // The tour definitions are loaded, and the new player's tour document is made from them.
            Assert.Contains("CToursData: 2 tours", output);
            string document = File.ReadAllText(Path.Combine(phone.DataFolder, "UserProfileProCricket_Team1"));
            Assert.Contains("\"season\":\"0,0,1;1,1,1\",\"fixture\":\"0,0,0;0,1,1;1,0,1;1,1,1\"", document);
        }
    }

    [Fact]
    public void H6_NameYourTeamGoesToTheMapAndBackToTheLoginCheck()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = phone.StartNewPlayer("click CGameFSM.NameYourTeamBack", "frames 2", "click CGameFSM.NameYourTeamNext Team1", "frames 2");

            Assert.Equal(new[] { "MAINMENU_STATE -> CROSS_PROMOTION_LOGIN_STATE", "CROSS_PROMOTION_LOGIN_STATE -> WORLD_TOUR_MAIN_MAP_STATE" },
                States(output).SkipWhile(s => s != "MAINMENU_STATE -> CROSS_PROMOTION_LOGIN_STATE"));
        }
    }

    [Fact]
    public void H3H4H5_WorldTourMatchesArePlayedWithTheSquadAndTheirResultsUnlockTheNextTrophy()
    {
        using (InProcessPhone phone = new InProcessPhone())
        {
            phone.Run(RegisteredPlayer.Concat(ToTheFirstMatch).ToArray());
            dynamic fsm = phone.GameFSM;
            Assert.Equal("TOSS_STATE", fsm.CurrentState.m_stateEvent.ToString());
            Assert.Equal(11, fsm.UserTeam.m_lstOfIDPlayer.Count);
            Assert.Equal(2, fsm.OppositionTeamID);
            Assert.Equal(12, phone.Static("CGameSettings", "MaxBallToLoopAGame"));

            string output = phone.WinTheMatchAndGoBackToTheMenu();
            Assert.Contains("CRewardSystem: granted", output);
            Assert.Contains("TOSS_STATE -> WORLD_TOUR_RESULTS_STATE", States(output));
            Assert.Contains("WORLD_TOUR_CUP_RESULTS_PAGE", phone.Run("pages"));
            Assert.StartsWith("0,0,1,1;0,0,2,0;", (string)fsm.WorldTourData.Tour.GetFixtureTeamString());
            Assert.True(fsm.IsCurrentlyPlayingOtherFixture(0, 1));
            Assert.False(fsm.IsCurrentlyPlayingOtherFixture(0, 0));

            // The results lead to team management; the tour's cancel confirmation then drops the trophy's progress.
            output = phone.Run("click CWorldTourAndCupResultsPage.OnManageTeamButtonClicked", "frames 2",
                "click CGameFSM.OnCancelTourLooseProgressConfirmationOkClicked", "frames 2", "click CWorldTourProgressionMainMapPage.OnBackButtonPressed", "frames 2");
            Assert.Equal(new[] { "WORLD_TOUR_RESULTS_STATE -> TEAMMANAGEMENT_STATE", "TEAMMANAGEMENT_STATE -> WORLD_TOUR_MAIN_MAP_STATE",
                "WORLD_TOUR_MAIN_MAP_STATE -> MAINMENU_STATE" }, States(output));
            Assert.StartsWith("0,0,1,0;0,0,2,0;", (string)fsm.WorldTourData.Tour.GetFixtureTeamString());

            // Both matches of the bronze trophy won: the trophy is won and the silver trophy unlocks.
            for (int match = 1; match <= 2; match++)
            {
                phone.Run(ToTheFirstMatch.Skip(match == 1 ? 0 : 2).ToArray());
                Assert.Equal(match, fsm.MatchID);
                output = phone.WinTheMatchAndGoBackToTheMenu() + phone.Run("click CWorldTourAndCupResultsPage.OnRankTableButtonClicked", "frames 2",
                    "click CGameFSM.OnWorldCupRankTableBackClicked", "frames 2", "click CWorldTourAndCupResultsPage.OnNextButtonClicked", "frames 2");
                Assert.Equal(new[] { "TOSS_STATE -> WORLD_TOUR_RESULTS_STATE", "WORLD_TOUR_RESULTS_STATE -> WORLD_CUP_RANK_TABLE_STATE",
                    "WORLD_CUP_RANK_TABLE_STATE -> WORLD_TOUR_RESULTS_STATE", "WORLD_TOUR_RESULTS_STATE -> WORLD_TOUR_MAIN_MAP_STATE" }, States(output));
            }
            Assert.Contains("Trophy Unlock", output);
            Assert.Equal("0,0,0;0,1,0;1,0,1;1,1,1", fsm.WorldTourData.Tour.GetFixtureString());
            Assert.Equal(1, fsm.WorldTourData.Tour.TrophyWonCount);

            // Logging in again loads the tour definitions again; the season and trophy being played stay.
            output = phone.Run("click CGameFSM.OnLoginOkClicked team1@mail.com pw False", "frames 100");
            Assert.Contains("CToursData: 2 tours", output);
            Assert.Equal(0, fsm.CurrentTourData.Tour.OnGoingSeason.m_iID);
            Assert.Equal(0, fsm.CurrentTourData.Tour.OnGoingSeason.OnGoingFixture.m_iID);
        }
    }

    [Fact]
    public void N6_AnAppPauseDuringAWorldTourMatchMovesTheMatchsStartTimeOnByThePause()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = phone.Run(RegisteredAtTheLogin.Concat(ToTheFirstMatch).Concat(new[]
            {
                "click CTossPage.OnBattingSelected", "frames 40", "click CGameFSM.OnSkipButtonClick", "frames 2", "click cBattingFtue.onClickButtonSkip_Back", "frames 2",
                "pause 600", "frames 2", "pages", "click CPauseMenuPage.OnQuitButtonClicked", "click CPauseMenuPage.OnQuitToMenuButtonClicked", "frames 60",
            }).ToArray());

            float started = float.Parse(Regex.Match(output, @"CMatchSceneState : WorldTour match started at ([\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture);
            float moved = float.Parse(Regex.Match(output, @"leaving play; start times: world tour ([\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture);
            Assert.InRange(moved - started, 599.99f, 600.01f);
            // Coming back, the game is paused.
            Assert.Contains("PAUSE_PAGE", ExampleRun.Pages(output));
        }
    }

    [Fact]
    public void I1_WorldCupStaysLockedForAGuestAndItsPurchaseEndsCancelled()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = phone.StartNewPlayer("click CMainMenuPage.OnWorldCupButtonClicked", "frames 2", "click CGenericPopupPage.OnOkButtonClicked",
                "click CMainMenuPage.OnWorldTourClick", "frames 2", "click CGameFSM.OnCreateAccountOkClicked Team1 team1@mail.com pw pw", "frames 100",
                "click CMainMenuPage.OnWorldCupButtonClicked", "frames 5", "pages");

            Assert.Contains("Network Lost", output);
            Assert.Contains("[Billing] IAP.purchaseNonconsumableProduct 12500 -> cancelled", output);
            Assert.Contains("a_ProductId = 12500 : a_DidSucceed = False", output);
            Assert.DoesNotContain(States(output), s => s.Contains("WORLD_CUP"));
            Assert.Contains("MAIN_MENU_PAGE", ExampleRun.Pages(output));
            Assert.Contains("\"WorldCup_UserInfo\":\"-1,0,0,0,0,False\"", File.ReadAllText(Path.Combine(phone.DataFolder, "UserProfileProCricket_Team1")));
        }
    }

    [Fact]
    public void I2I3_BoughtWorldCupIsPlayedThroughItsGroupAndKnockoutsWithTheAIResults()
    {
        using (InProcessPhone phone = new InProcessPhone())
        {
            phone.Run(RegisteredPlayer);
            dynamic fsm = phone.GameFSM;
            phone.SetStatic("IAP", "NextPurchaseSucceeds", true);
            string output = phone.Run("click CMainMenuPage.OnWorldCupButtonClicked", "frames 5", "click CMainMenuPage.OnWorldCupButtonClicked", "frames 2",
                "click CWorldCupTeamSelectPage.OnBackButtonClicked", "frames 2", "click CMainMenuPage.OnWorldCupButtonClicked", "frames 2",
                "click CWorldCupTeamSelectPage.OnTeamSelected 4", "click CWorldCupTeamSelectPage.OnContinueClicked", "frames 2",
                "click CWorldCupFixtureSelectPage.OnRankTableClicked", "frames 2", "click CGameFSM.OnWorldCupRankTableBackClicked", "frames 2");
            Assert.True(fsm.m_IsWorldCupPurchased);
            Assert.Equal(new[]
            {
                "MAINMENU_STATE -> WORLD_CUP_TEAM_SELECT_STATE", "WORLD_CUP_TEAM_SELECT_STATE -> MAINMENU_STATE", "MAINMENU_STATE -> WORLD_CUP_TEAM_SELECT_STATE",
                "WORLD_CUP_TEAM_SELECT_STATE -> WORLD_CUP_FIXTURE_SELECT_STATE", "WORLD_CUP_FIXTURE_SELECT_STATE -> WORLD_CUP_RANK_TABLE_STATE",
                "WORLD_CUP_RANK_TABLE_STATE -> WORLD_CUP_FIXTURE_SELECT_STATE",
            }, States(output));
            Assert.Equal(4, fsm.WorldCup_PlayerTeamID);

            // Pakistan (4) wins its six group matches, its qualifier, its semi final and the final.
            for (int match = 1; match <= 9; match++)
            {
                phone.Run("click CWorldCupFixtureSelectPage.OnPlayMatchClicked", "frames 2");
                Assert.Equal("TOSS_STATE", fsm.CurrentState.m_stateEvent.ToString());
                Assert.Equal(30, phone.Static("CGameSettings", "MaxBallToLoopAGame"));
                output = phone.WinTheMatchAndGoBackToTheMenu() + phone.Run("click CWorldTourAndCupResultsPage.OnNextButtonClicked", "frames 2");
                Assert.Contains("WORLD_TOUR_RESULTS_STATE -> WORLD_CUP_FIXTURE_SELECT_STATE", States(output));
                Assert.Equal(match, fsm.m_UserNoOfMatchecsPlayed);
                if (match == 6)
                {
                    // The group is played out by the AI, and the qualifiers are drawn: group A's winner meets group B's fourth.
                    Assert.DoesNotContain(",-1;", (string)fsm.WorldCupData.Tour.WorldCupGroupStageTeamObjectToCSVJSON() + ";");
                    Assert.StartsWith("1,0,4,", (string)fsm.WorldCupData.Tour.WorldCupQualifiersTeamObjectToCSVJSON());
                }
            }
            Assert.Matches("^1,0,4,[0-9]+,3,4$", (string)fsm.WorldCupData.Tour.WorldCupFinalsTeamObjectToCSVJSON());

            // Cancelling the tournament, once confirmed, wipes the player's cup.
            output = phone.Run("click CWorldCupFixtureSelectPage.OnCancelTournamentClicked", "frames 2", "click CGenericPopupPage.OnOkButtonClicked", "frames 2");
            Assert.Contains("You will lose all progress in this tournament", output);
            Assert.Equal(-1, fsm.WorldCup_PlayerTeamID);
            Assert.Equal(0, fsm.m_UserNoOfMatchecsPlayed);
            Assert.Contains("WORLD_CUP_FIXTURE_SELECT_STATE -> MAINMENU_STATE", States(phone.Run("click CWorldCupFixtureSelectPage.OnMainMenuClicked", "frames 2")));
        }
    }

    /// <summary>
    /// The example in this process, in a load context of its own (a world of its own), so that a test can
    /// do what only a test may: drive the match's recording step and let a purchase succeed.
    /// </summary>
    sealed class InProcessPhone : IDisposable
    {
        sealed class Context : AssemblyLoadContext
        {
            protected override Assembly Load(AssemblyName name)
            {
                string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
                return name.Name == "LORROTEC" || name.Name == "Stubs" || name.Name == "example" ? LoadFromAssemblyPath(path) : null;
            }
        }

        readonly string m_DataFolder = Path.Combine(Path.GetTempPath(), "lorrotec-test-" + Guid.NewGuid().ToString("N"));
        readonly Context m_Context = new Context();
        readonly StringWriter m_Log = new StringWriter();
        readonly TextWriter m_Console = Console.Out;
        readonly Assembly m_Example;

        public InProcessPhone()
        {
            m_Example = m_Context.LoadFromAssemblyName(new AssemblyName("example"));
            m_Context.LoadFromAssemblyName(new AssemblyName("LORROTEC"));
            m_Context.LoadFromAssemblyName(new AssemblyName("Stubs"));
            Console.SetOut(m_Log);
            Type("UnityEngine.Application").GetProperty("persistentDataPath").SetValue(null, m_DataFolder);
            Call("Example.Scenes", "Register");
            Call("UnityEngine.Application", "LoadLevel", 0);
            Call("Example.Commands", "RunFrames", Call("Example.Commands", "FramesFor", m_Example.GetType("Example.Program").GetField("BootSeconds").GetValue(null)));
        }

        public dynamic GameFSM
        {
            get { return Type("CGameFSM").GetProperty("Instance").GetValue(null); }
        }

        /// <summary>Runs the example's commands; returns what the game printed meanwhile.</summary>
        public string Run(params string[] commands)
        {
            int start = m_Log.GetStringBuilder().Length;
            using (m_Context.EnterContextualReflection())
            {
                foreach (string command in commands)
                {
                    Call("Example.Commands", "Execute", command, m_Log);
                }
            }
            return m_Log.ToString().Substring(start);
        }

        public object Static(string type, string field)
        {
            return Type(type).GetField(field).GetValue(null);
        }

        public void SetStatic(string type, string field, object value)
        {
            Type(type).GetField(field).SetValue(null, value);
        }

        /// <summary>
        /// The match's end as the program records it: the player's side has batted 4 runs off a ball, the
        /// result is set (CInGameState's match end), and the game scene hands over to the menu.
        /// </summary>
        public string WinTheMatchAndGoBackToTheMenu()
        {
            int start = m_Log.GetStringBuilder().Length;
            dynamic score = GameFSM.MatchScoreManager;
            SetStatic("CGameSettings", "IsPlayerBatting", true);
            score.StartInnings();
            score.AddDelivery(4, 0, true, false);
            score.SetMatchResult();
            Run("click CSceneLoadingHandler.SwitchLevel GameSceneUI EmptyScene", "frames 60");
            return m_Log.ToString().Substring(start);
        }

        Type Type(string name)
        {
            return m_Context.Assemblies.Select(a => a.GetType(name)).First(t => t != null);
        }

        object Call(string type, string method, params object[] args)
        {
            return Type(type).GetMethods().First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(null, args);
        }

        public void Dispose()
        {
            Console.SetOut(m_Console);
            if (Directory.Exists(m_DataFolder))
            {
                Directory.Delete(m_DataFolder, true);
            }
        }
    }
}
