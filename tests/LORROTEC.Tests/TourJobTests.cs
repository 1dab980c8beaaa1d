using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using Player = MatchJobTests.Player;

/// <summary>
/// World Tour (H1-H5) and World Cup (I1-I3), played through the example. A tour's progress or a bought World
/// Cup is what a returning player's server document holds: the test writes it into the run's own data folder.
/// A match's dice are not fixed: the assertions hold whatever they give.
/// </summary>
public class TourJobTests
{
    static readonly string[] StarterPack =
        { "click CFTUEStarterPackTap.OnTapToOpenClicked", "frames 2", "click CFTUEStarterPackOpen.OnOpenClicked", "frames 2" };

    /// <summary>A new phone whose player opens the starter pack (11 cards), then registers at the login that the World Tour asks for.</summary>
    internal static readonly string[] RegisteredAtTheLogin = StarterPack.Concat(new[]
    {
        "click CMainMenuPage.OnWorldTourClick", "frames 2", "click CGameFSM.OnLoginCreateAccountClicked", "frames 2",
        "click CGameFSM.OnCreateAccountOkClicked Team1 team1@mail.com pw pw", "frames 100",
    }).ToArray();

    /// <summary>The same player on a new phone: the starter pack, then the login that the World Tour asks for.</summary>
    static readonly string[] LoggedIn = StarterPack.Concat(new[]
        { "click CMainMenuPage.OnWorldTourClick", "frames 2", "click CGameFSM.OnLoginOkClicked team1@mail.com pw False", "frames 100" }).ToArray();

    static readonly string[] ToTheBronzeTrophy =
    {
        "click CMainMenuPage.OnWorldTourClick", "frames 2", "click CWorldTourProgressionMainMapPage.OnCountrySelected 0", "frames 2",
        "click CWorldTourProgressionTrophySelectPage.OnTrophySelected 0", "frames 2",
    };

    internal static readonly string[] ToTheFirstMatch = ToTheBronzeTrophy.Concat(new[]
    {
        "click CWorldTourProgressionTrophyFixturesPage.OnPlayButtonClicked", "frames 2",
        "click CWorldTourProgressionTeamSelectPage.OnPlayButtonClicked", "frames 2",
    }).ToArray();

    /// <summary>
    /// A player who registered on a phone, whose server document then holds what he did elsewhere (these keys'
    /// values), coming back on a new phone: only the server's store is left.
    /// </summary>
    static ExampleRun ReturningPlayer(params string[] a_KeysAndValues)
    {
        ExampleRun phone = new ExampleRun();
        phone.Run(RegisteredAtTheLogin);
        return Progress(phone, a_KeysAndValues);
    }

    /// <summary>The player's game document on the server gets these keys' values; his phone is new.</summary>
    static ExampleRun Progress(ExampleRun phone, params string[] a_KeysAndValues)
    {
        string document = Path.Combine(phone.DataFolder, "App42", "MAIN", "UserProfileProCricket.json");
        string text = File.ReadAllText(document);
        for (int i = 0; i < a_KeysAndValues.Length; i += 2)
        {
            text = Regex.Replace(text, "\"" + a_KeysAndValues[i] + "\": ?\"[^\"]*\"", "\"" + a_KeysAndValues[i] + "\": \"" + a_KeysAndValues[i + 1] + "\"");
        }
        File.WriteAllText(document, text);
        foreach (string file in Directory.GetFiles(phone.DataFolder))
        {
            File.Delete(file);
        }
        return phone;
    }

    /// <summary>The tour's matches (season, trophy, match, result) of a player who won the bronze trophy's first match.</summary>
    const string BronzeFirstMatchWon = "0,0,1,1;0,0,2,0;0,1,3,0;0,1,4,0;1,0,5,0;1,0,6,0;1,1,7,0;1,1,8,0;1,1,9,0";

    /// <summary>A key of the player's document in a collection of the server.</summary>
    static string ServerKey(ExampleRun phone, string key, string collection = "UserProfileProCricket")
    {
        string document = File.ReadAllText(Path.Combine(phone.DataFolder, "App42", "MAIN", collection + ".json"));
        return Regex.Match(document, "\"" + key + "\": ?\"([^\"]*)\"").Groups[1].Value;
    }

    /// <summary>The player's gold, on the server.</summary>
    static int Gold(ExampleRun phone)
    {
        return int.Parse(ServerKey(phone, "pro1", "UserData").Split(',')[1]);
    }

    /// <summary>The states entered, in order ("A -> B"), from the game's log.</summary>
    static string[] States(string output)
    {
        return output.Split('\n').Where(l => l.StartsWith("CGameFSM : ") && l.Contains(" -> ")).Select(l => l.Substring(11).Trim()).ToArray();
    }

    /// <summary>Plays the match from the toss (batting first) to its results, which a five-over final takes many moves to reach.</summary>
    static string PlayToTheResults(Player player, string a_Toss = "OnBattingSelected")
    {
        int results = player.Entered.Count(state => state == "WORLD_TOUR_RESULTS_STATE");
        return player.Do("click CTossPage." + a_Toss, "frames 40")
            + player.PlayUntil(() => player.Entered.Count(state => state == "WORLD_TOUR_RESULTS_STATE") > results, 20000) + player.Do("frames 2", "labels");
    }

    [Fact]
    public void H1H2H5_GuestIsSentToLoginThenThePlayerPicksACountryAndATrophyAndGoesBack()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = phone.Run(RegisteredAtTheLogin.Concat(new[]
            {
                "click CMainMenuPage.OnWorldTourClick", "frames 2",
                "click CWorldTourProgressionMainMapPage.OnCountrySelected 1", "click CWorldTourProgressionMainMapPage.OnCountrySelected 0", "frames 2",
                "click CWorldTourProgressionTrophySelectPage.OnTrophySelected 0", "frames 2",
                "click CWorldTourProgressionTrophyFixturesPage.OnBackButtonPressed", "frames 2",
                "click CWorldTourProgressionTrophySelectPage.OnTrophySelected 0", "frames 2",
                "click CWorldTourProgressionTrophyFixturesPage.OnPlayButtonClicked", "frames 2", "pages",
                "click CWorldTourProgressionTeamSelectPage.OnBackButtonPressed", "frames 2",
                "click CWorldTourProgressionMainMapPage.OnCountrySelected 0", "frames 2",
                "click CWorldTourProgressionTrophySelectPage.OnCancelTourClicked", "frames 2",
                "click CWorldTourProgressionMainMapPage.OnBackButtonPressed", "frames 2",
            }).ToArray());

            Assert.Equal(new[]
            {
                "MAINMENU_STATE -> LOGIN_STATE", "LOGIN_STATE -> CREATE_ACCOUNT_STATE", "CREATE_ACCOUNT_STATE -> MAINMENU_STATE",
                "MAINMENU_STATE -> WORLD_TOUR_MAIN_MAP_STATE",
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
            Assert.Equal("0,0,0;0,1,1;1,0,1;1,1,1", ServerKey(phone, "fixture"));
        }
    }

    [Fact]
    public void H3H4_ASquadPickedFromThePlayersCardsPlaysAndItsResultsGoToTheScoreCardStoreTeamAndRankTableAndBack()
    {
        // A player who won the bronze trophy's first match buys a pack of 5 cards.
        using (ExampleRun phone = ReturningPlayer("fixtureTeam", BronzeFirstMatchWon))
        using (Player player = new Player(phone))
        {
            string bought = player.Do(LoggedIn.Concat(new[]
            {
                "click CMainMenuPage.OnStoreButtonClicked", "frames 2", "click CStoreCardPackPurchase.OnPurchaseButtonClicked",
                "click CStorePage_new.StoreBuyButtonClicked", "frames 2", "click CStorePage_new.PurchaseSuccessContinueButtonClicked",
                "click CStorePage_new.StoreBackButtonClicked", "frames 2",
            }).ToArray());
            // A bought card that is none of the starter pack's (101-111).
            string card = Regex.Matches(bought, @"Card (\d+) added to the inventory").Select(m => m.Groups[1].Value).Last(id => int.Parse(id) < 101 || int.Parse(id) > 111);

            // He holds a card of his first eleven, which leaves it in; he drops another, which leaves ten: play waits for
            // the eleventh, a card he bought.
            string picked = player.Do(ToTheBronzeTrophy.Concat(new[]
            {
                "click CWorldTourProgressionTrophyFixturesPage.OnPlayButtonClicked", "frames 2", "tap Card102 1.5", "tap Card101", "labels",
                "click CWorldTourProgressionTeamSelectPage.OnPlayButtonClicked", "frames 2", "tap Card" + card, "labels",
                "click CWorldTourProgressionTeamSelectPage.OnPlayButtonClicked", "frames 2",
            }).ToArray());
            string match = PlayToTheResults(player);
            // From the results: the score card and back, the store and back, team management and back, the rank table and back, then Next.
            string trips = player.Do("click CWorldTourAndCupResultsPage.OnScoreCardButtonClicked", "frames 2", "labels",
                "click CScorePage.OnBackButtonClicked", "frames 2",
                "click CWorldTourAndCupResultsPage.OnStoreButtonClicked", "frames 2", "click CStorePage_new.StoreBackButtonClicked", "frames 2",
                "click CWorldTourAndCupResultsPage.OnManageTeamButtonClicked", "frames 2", "click CTeamManagementNewPage.OnManageTeamBack", "frames 2",
                "click CWorldTourAndCupResultsPage.OnRankTableButtonClicked", "frames 2", "labels", "click CWorldCupRankTablePage.OnBackButtonClicked", "frames 2",
                "click CWorldTourAndCupResultsPage.OnNextButtonClicked", "frames 2", "labels", "click CGenericPopupPage.OnOkButtonClicked", "frames 2");
            string[] steps = trips.Split("\n> ");

            // H3: the cards are listed and tapped; the squad of eleven plays the trophy's second match (against England).
            Assert.Contains("m_SelectedCountLabel=10/11", picked);
            Assert.DoesNotContain("m_SelectedCountLabel=9/11", picked);
            Assert.Contains("m_SelectedCountLabel=11/11", picked);
            Assert.Contains("pick 11 players first", picked);
            Assert.Matches("plays match 2 with cards ([0-9]+,)*" + card + "\\b", picked);
            Assert.DoesNotMatch("plays match 2 with cards ([0-9]+,)*101\\b", picked);
            Assert.Contains("m_SecondInningsLabel=ENGLAND", match);
            // H4: each screen left from the results comes back to them; the score card shows the match, the rank table the trophy's teams.
            Assert.Contains("SCORE_CARD_PAGE", steps.First(s => s.StartsWith("labels")));
            Assert.Contains("m_FirstInningsLabel=Team1 ", steps.First(s => s.StartsWith("labels")));
            foreach (string back in new[] { "click CScorePage.OnBackButtonClicked", "click CStorePage_new.StoreBackButtonClicked",
                "click CTeamManagementNewPage.OnManageTeamBack", "click CWorldCupRankTablePage.OnBackButtonClicked" })
            {
                string page = steps.First(s => s.StartsWith(back)).Split("pages: ").Last();
                Assert.Contains("RESULT_PAGE", page);
                Assert.DoesNotMatch("SCORE_CARD_PAGE|STORE_PAGE|TEAM_MANAGEMENT_PAGE|WORLD_CUP_RANK_TABLE_PAGE", page);
            }
            Assert.Matches(@"m_RankTableLabel=Team1 2 [12] [2-4]\n", trips);
            Assert.Matches(@"\nENGLAND 1 [01] [0-2]", trips);
            Assert.Contains("\nAUSTRALIA 1 0 0", trips);
            // Next goes on to the map; with both matches played the trophy is won (2 points at least), its popup's OK answered.
            Assert.Contains("-> WORLD_TOUR_MAIN_MAP_STATE", steps.First(s => s.StartsWith("click CWorldTourAndCupResultsPage.OnNextButtonClicked")));
            Assert.Contains("m_TitleLabel=Trophy Unlock", trips);
            Assert.Contains("UpdateUserProfileForRC", steps.First(s => s.StartsWith("click CGenericPopupPage.OnOkButtonClicked")));
        }
    }

    [Fact]
    public void H2_ACancelledTourStartsAgainFromItsFirstMatch()
    {
        using (ExampleRun phone = ReturningPlayer("fixtureTeam", BronzeFirstMatchWon))
        using (Player player = new Player(phone))
        {
            string cancelled = player.Do(LoggedIn.Concat(new[]
            {
                "click CMainMenuPage.OnWorldTourClick", "frames 2", "click CWorldTourProgressionMainMapPage.OnCountrySelected 0", "frames 2",
                "click CWorldTourProgressionTrophySelectPage.OnCancelTourClicked", "frames 2",
            }).ToArray());
            string match = player.Do(ToTheFirstMatch.Skip(2).ToArray()) + PlayToTheResults(player);
            string next = player.Do("click CWorldTourAndCupResultsPage.OnNextButtonClicked", "frames 2");

            Assert.Contains("WORLD_TOUR_TROPHY_SELECT_STATE -> WORLD_TOUR_MAIN_MAP_STATE", cancelled);
            // The first match is played again (against Australia) and kept; the trophy's second is still to play: no trophy
            // popup, silver stays locked.
            Assert.Contains("plays match 1 with cards", match);
            Assert.Contains("m_SecondInningsLabel=AUSTRALIA", match);
            Assert.DoesNotContain("Popup", next);
            Assert.Matches("^0,0,1,[1-3];0,0,2,0;", ServerKey(phone, "fixtureTeam"));
            Assert.Equal("0,0,0;0,1,1;1,0,1;1,1,1", ServerKey(phone, "fixture"));
        }
    }

    [Fact]
    public void H2_PlayingOrCancellingATrophyThatLosesProgressAsksFirst()
    {
        // A player who won the bronze trophy and the silver trophy's first match.
        using (ExampleRun phone = ReturningPlayer("fixtureTeam", "0,0,1,1;0,0,2,1;0,1,3,1;0,1,4,0;1,0,5,0;1,0,6,0;1,1,7,0;1,1,8,0;1,1,9,0", "fixture", "0,0,0;0,1,0;1,0,1;1,1,1"))
        {
            string output = phone.Run(LoggedIn.Concat(ToTheBronzeTrophy).Concat(new[]
            {
                "click CWorldTourProgressionTrophyFixturesPage.OnPlayButtonClicked", "frames 2", "labels", "click CGenericPopupPage.OnOkButtonClicked", "frames 2",
                "click CWorldTourProgressionTeamSelectPage.OnCancelTourClicked", "frames 2", "labels", "click CGenericPopupPage.OnOkButtonClicked", "frames 2",
            }).ToArray());

            // Playing bronze again while silver is part played: its OK drops silver's progress and goes on to the team.
            Assert.Contains("m_MessageLabel=You will lose the progress of the trophy you are playing. Play this one?", output);
            Assert.Contains("WORLD_TOUR_TROPHY_FIXTURE_STATE -> WORLD_TOUR_TEAM_SELECT_STATE", output);
            Assert.Equal("0,0,1,1;0,0,2,1;0,1,3,0;0,1,4,0;", ServerKey(phone, "fixtureTeam").Substring(0, 32));
            // Cancelling bronze, whose matches are played, asks too: its OK goes back to the map.
            Assert.Contains("m_MessageLabel=You will lose the progress of this trophy. Cancel it?", output);
            Assert.Contains("WORLD_TOUR_TEAM_SELECT_STATE -> WORLD_TOUR_MAIN_MAP_STATE", output);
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
    public void I1_WorldCupStaysLockedForAGuestAndForAPlayerWhoHasNotBoughtIt()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = phone.StartNewPlayer("click CMainMenuPage.OnWorldCupButtonClicked", "frames 2", "pages", "click CGenericPopupPage.OnOkButtonClicked",
                "click CMainMenuPage.OnWorldTourClick", "frames 2", "click CGameFSM.OnLoginCreateAccountClicked", "frames 2",
                "click CGameFSM.OnCreateAccountOkClicked Team1 team1@mail.com pw pw", "frames 100", "click CMainMenuPage.OnWorldCupButtonClicked", "frames 5", "pages");

            Assert.Contains("Network Lost", output);
            Assert.Contains("GENERIC_POPUP", ExampleRun.Pages(output, 0));
            Assert.DoesNotContain(States(output), s => s.Contains("WORLD_CUP"));
            Assert.Contains("MAIN_MENU_PAGE", ExampleRun.Pages(output, 1));
            Assert.EndsWith(",False", ServerKey(phone, "WorldCup_UserInfo"));
        }
    }

    [Fact]
    public void I2I3_ABuyersWorldCupTeamFixturesAndRankTableThenItsFinalWonWithItsRewardAndLostEachEndingOnTheMainMenu()
    {
        // A player who bought the World Cup elsewhere (his server document says so).
        using (ExampleRun phone = ReturningPlayer("WorldCup_UserInfo", "-1,0,0,0,0,True"))
        {
            string output = phone.Run(LoggedIn.Concat(new[]
            {
                "click CMainMenuPage.OnWorldCupButtonClicked", "frames 2", "click CWorldCupTeamSelectPage.OnBackButtonClicked", "frames 2",
                "click CMainMenuPage.OnWorldCupButtonClicked", "frames 2", "click CWorldCupTeamSelectPage.OnTeamSelected 4", "click CWorldCupTeamSelectPage.OnContinueClicked", "frames 2",
                "click CWorldCupFixtureSelectPage.OnRankTableClicked", "frames 2", "labels", "click CWorldCupRankTablePage.OnBackButtonClicked", "frames 2",
                "click CWorldCupFixtureSelectPage.OnCancelTournamentClicked", "frames 2", "click CGenericPopupPage.OnOkButtonClicked", "frames 2",
            }).ToArray());

            // I2: the team is picked (Pakistan, 4) and its group's rank table listed; the cup cancelled, the player has no team
            // and is back on the main menu.
            Assert.Equal(new[]
            {
                "MAINMENU_STATE -> WORLD_CUP_TEAM_SELECT_STATE", "WORLD_CUP_TEAM_SELECT_STATE -> MAINMENU_STATE", "MAINMENU_STATE -> WORLD_CUP_TEAM_SELECT_STATE",
                "WORLD_CUP_TEAM_SELECT_STATE -> WORLD_CUP_FIXTURE_SELECT_STATE", "WORLD_CUP_FIXTURE_SELECT_STATE -> WORLD_CUP_RANK_TABLE_STATE",
                "WORLD_CUP_RANK_TABLE_STATE -> WORLD_CUP_FIXTURE_SELECT_STATE", "WORLD_CUP_FIXTURE_SELECT_STATE -> MAINMENU_STATE",
            }, States(output).SkipWhile(s => s != "MAINMENU_STATE -> WORLD_CUP_TEAM_SELECT_STATE"));
            Assert.Matches("m_RankTableLabel=PAKISTAN 0 0 0\n(.* 0 0 0\n){5}.* 0 0 0\n", output);
            Assert.StartsWith("-1,0,", ServerKey(phone, "WorldCup_UserInfo"));

            // I3: later he has played India (1) to the final against Zimbabwe (10). He bowls first, then hits every ball:
            // the win plays the cup's ceremony, pays 300 gold and a card and says so.
            string[] toTheFinal = LoggedIn.Concat(new[] { "click CMainMenuPage.OnWorldCupButtonClicked", "frames 2", "click CWorldCupFixtureSelectPage.OnPlayMatchClicked", "frames 2" }).ToArray();
            Progress(phone, "WorldCup_UserInfo", "1,8,0,0,0,True", "WorldCup_FinalStage", "1,0,1,10,3,-1");
            using (Player player = new Player(phone) { Aggressive = true })
            {
                player.Do(toTheFinal);
                int gold = Gold(phone);
                string final = PlayToTheResults(player, "OnBowlingSelected");

                Assert.Contains("m_SecondInningsLabel=INDIA", final);
                Assert.Contains("SetMatchResult() WIN", final);
                Assert.Contains("TransitionTo() CupceremonyState", final);
                Assert.Matches("Card \\d+ added to the inventory", final);
                Assert.Contains("m_TitleLabel=WON | m_MessageLabel=You Won The WorldCup", final);
                Assert.Equal(gold + 300, Gold(phone));
                Assert.EndsWith(",1,True", ServerKey(phone, "WorldCup_UserInfo"));

                // Next starts a new cup, saved on the server; its answer brings him to the main menu. The rank table,
                // tapped before the answer, has no team to list.
                string next = player.Do("click CGenericPopupPage.OnOkButtonClicked", "click CWorldTourAndCupResultsPage.OnNextButtonClicked",
                    "click CWorldTourAndCupResultsPage.OnRankTableButtonClicked", "frames 2");
                Assert.DoesNotContain("NullReferenceException", next);
                Assert.Contains("-> MAINMENU_STATE", next);
                Assert.Equal("-1,0,0,0,1,True", ServerKey(phone, "WorldCup_UserInfo"));
            }

            // At the final again, he never meets the ball: the loss says so, and the cup starts again.
            Progress(phone, "WorldCup_UserInfo", "1,8,0,0,0,True", "WorldCup_FinalStage", "1,0,1,10,3,-1");
            using (Player player = new Player(phone) { TapAfterFrames = 100000 })
            {
                player.Do(toTheFinal);
                string final = PlayToTheResults(player);

                Assert.Contains("SetMatchResult() LOSE", final);
                Assert.DoesNotContain("CupceremonyState", final);
                Assert.Contains("m_TitleLabel=LOST | m_MessageLabel=You Lost The World Cup", final);
                Assert.Contains("CGameFSM : WORLD_TOUR_RESULTS_STATE -> MAINMENU_STATE", final + player.Do("click CGenericPopupPage.OnOkButtonClicked", "frames 2"));
            }
            // The lost cup was saved: his next start offers a new one.
            Assert.Contains("MAINMENU_STATE -> WORLD_CUP_TEAM_SELECT_STATE", phone.Run("click CMainMenuPage.OnWorldCupButtonClicked", "frames 2"));
        }
    }
}
