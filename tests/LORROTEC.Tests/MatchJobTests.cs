using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Quick match, Batting Star, the pre-match screens, the match itself (batting, running, bowling, wickets,
/// fielding, keeping), its end with its ads, the nets and multiplayer (jobs C, D, E, F, G, J, K, N5), played through the example.
/// A match's dice are not fixed: the assertions hold whatever they give.
/// </summary>
public class MatchJobTests
{
    static readonly string[] StarterPack =
        { "click CFTUEStarterPackTap.OnTapToOpenClicked", "frames 2", "click CFTUEStarterPackOpen.OnOpenClicked", "frames 2" };

    /// <summary>A new player's first quick match, up to the toss (favourite team India, against Australia, 1 over).</summary>
    static readonly string[] ToTheToss = StarterPack.Concat(new[]
    {
        "click CMainMenuPage.OnClickQuickMatch", "frames 2", "click CWhatsYourFavTeamPage.OnTeamSelected 1", "frames 2",
        "click COpponetSelectionAndLocationPage.OnNextButtonClicked", "frames 2",
    }).ToArray();

    [Fact]
    public void C1_D2_E2_E3_E5_E6_E7_E8_F1_F2_F3_G1_G2_QuickMatchIsPlayedBattingFirstToItsResult()
    {
        using (Player player = new Player())
        {
            string setUp = player.Do(StarterPack.Concat(new[]
            {
                "click CMainMenuPage.OnClickQuickMatch", "frames 2", "click CWhatsYourFavTeamPage.OnTeamSelected 1", "frames 2",
                "click COpponetSelectionAndLocationPage.OnBackButtonClicked", "frames 2", "click CQuickMatchMainMenuPage.OnODIButtonClicked", "frames 2",
                "click COpponetSelectionAndLocationPage.OnOpponentSelected 4", "click COpponetSelectionAndLocationPage.OnNextButtonClicked", "frames 2",
                "click CTossPage.OnBattingSelected", "frames 40",
            }).ToArray());
            // The player bats, then bowls, and goes on from the result back to the team selection.
            string firstInnings = player.PlayUntil(() => player.Entered.Contains("SECOND_INNING_ENTRY_STATE"));
            string secondInnings = player.PlayUntil(() => player.InGameState == "ScoreState");
            string end = player.PlayUntil(() => player.Pages.Contains("OPPONENT_SELECTION_AND_LOCATION_PAGE"));
            // The keeper takes only a ball that is let go and misses the stumps, a fielder throws only a ball he
            // gathers, and the player's side may lose no wicket: another match if one has not happened yet.
            string played = firstInnings + secondInnings;
            for (int match = 2; match <= 4 && !(played.Contains("the keeper takes the ball") && played.Contains("throws it in") && played.Contains("BattingSelectionState")); match++)
            {
                int ended = player.Entered.Count(state => state == "TEAMSELECTION_STATE");
                played += player.Do("click COpponetSelectionAndLocationPage.OnNextButtonClicked", "frames 2", "click CTossPage.OnBattingSelected", "frames 40");
                played += player.PlayUntil(() => player.Entered.Count(state => state == "TEAMSELECTION_STATE") > ended);
            }

            // C1: the favourite team the first time (kept for the next time), the team selection, then the toss.
            Assert.Contains("CGameFSM : MAINMENU_STATE -> FAV_TEAM_SELECTION_STATE", setUp);
            Assert.Contains("CGameFSM : FAV_TEAM_SELECTION_STATE -> TEAMSELECTION_STATE", setUp);
            Assert.Contains("CGameFSM : QUICKMATCH_MAIN_MENU_STATE -> TEAMSELECTION_STATE", setUp);
            Assert.Contains("CGameFSM : TEAMSELECTION_STATE -> TOSS_STATE", setUp);
            Assert.Contains("\"UserHomeFavTeamsId\": 1,", player.PlayerPrefs);
            // D2: batting first, the user's side (India) goes in and the match scenes load.
            Assert.Contains("CGameFSM : TOSS_STATE -> FIRST_INNING_ENTRY_STATE", setUp);
            Assert.Contains("CGameFSM : HOME_TEAM_SELECTION_STATE -> GAMEPLAY_STATE", setUp);
            Assert.Contains("ChangeToNewBowler() Pakistan Player", setUp);
            // E6: the skip ends the batsmen's walk in; the first batting and the first bowling show their tutorial once.
            Assert.Equal(1, Count(firstInnings, "CUIManager: added FTUE_BATTING"));
            Assert.Equal(1, Count(secondInnings, "CUIManager: added FTUE_BOWLING"));
            // E2, E3: the shots are played and hit; those swiped to a side go that way (right on the screen is -x on the
            // ground), to both sides of the ground; the running controls come up and the batsmen run.
            double[][] hits = played.Split("ReleaseBall()").Select(d => new[] { Regex.Match(d, @"OnSwipe (-?[1-9])"), Regex.Match(d, @"hit towards \((-?[\d.]+),") })
                .Where(m => m[0].Success && m[1].Success).Select(m => m.Select(g => double.Parse(g.Groups[1].Value, CultureInfo.InvariantCulture)).ToArray()).ToArray();
            Assert.All(hits, h => Assert.Equal(-Math.Sign(h[0]), Math.Sign(h[1])));
            Assert.Equal(2, hits.Select(h => Math.Sign(h[1])).Distinct().Count());
            Assert.Contains("CUIManager: added RUNNING_CONTROL_PAGE", firstInnings);
            Assert.Matches("run completed|run out at the", firstInnings);
            // E5, E7, E8: a wicket falls, the batsman walks off, the player sends the next one in.
            Assert.Contains("TransitionTo() BatsmanExit", played);
            Assert.Contains("TransitionTo() BattingSelectionState", played);
            Assert.Contains("OnBatsmanEntry() new batsman at the", played);
            // F1: a fielder goes after a hit ball; F2: he throws it in; F3: the keeper takes the ball that is let go.
            Assert.Contains("BeginFielding() Pakistan Player", played);
            Assert.Contains("throws it in", played);
            Assert.Contains("CWicketKeeperModuleHandler :: the keeper takes the ball", played);
            // G1: after the first innings' score card the sides swap; after the second, the result.
            Assert.Contains("CGameFSM : SECOND_INNING_ENTRY_STATE -> GAMEPLAY_STATE", secondInnings);
            Assert.Matches(@"SetMatchResult\(\) (WIN|LOSE|DRAW)", secondInnings);
            // G2: the score card shows the innings as scored (runs/wickets, overs), the openers' runs (balls) and the
            // over of its one bowler, who gave all the runs; the result page who won and by how much.
            Match[] first = Regex.Matches(firstInnings, @"CMatchScoreManager :: (\d+)/(\d+) after (\d\.\d)").ToArray();
            Match chase = Regex.Matches(secondInnings, @"CMatchScoreManager :: (\d+)/(\d+) after").Last();
            int runs = int.Parse(first.Last().Groups[1].Value), chased = int.Parse(chase.Groups[1].Value);
            Assert.Contains("m_FirstInningsLabel=INDIA " + runs + "/" + first.Last().Groups[2] + " (" + first.Last().Groups[3] + " overs)\nIndia Player 1 ", firstInnings);
            Assert.Matches(@"\nPakistan Player \d+ 1\.0-" + runs + @"-\d\n", firstInnings);
            Assert.Contains("m_ResultLabel=" + (runs > chased ? "INDIA won by " + (runs - chased) + " runs"
                : runs < chased ? "PAKISTAN won by " + (10 - int.Parse(chase.Groups[2].Value)) + " wickets" : "Match tied"), secondInnings);
            // A quick match ends without the cup ceremony; with both tutorials seen the player is back at the team selection.
            Assert.DoesNotContain("TransitionTo() CupceremonyState", end);
            Assert.Contains("CGameFSM : GAMEPLAY_STATE -> TEAMSELECTION_STATE", end);
            Assert.Equal(new[] { "OPPONENT_SELECTION_AND_LOCATION_PAGE" }, player.Pages.Where(p => p != "SUPERSTAR_OF_THE_DAY"));
            // After the match the back key leads back to the main menu and asks there before quitting.
            string back = string.Empty;
            for (int press = 0; press < 5 && !player.Pages.Contains("GENERIC_GAME_QUIT_POPUP"); press++)
            {
                back += player.Do("key Escape", "frames 2");
            }
            Assert.Contains("Quit Game ?", back);
            Assert.Equal(new[] { "MAIN_MENU_PAGE", "GENERIC_GAME_QUIT_POPUP" }, player.Pages);
        }
    }

    [Fact]
    public void D2_E4_E6_BowlingFirstTheMarkerAimsTheBallAndTheBowlerIsChosen()
    {
        using (ExampleRun phone = Buyer("QuickMatchOver_2"))
        using (Player player = new Player(phone))
        {
            player.Do(StarterPack.Concat(new[]
            {
                "click CMainMenuPage.OnWorldTourClick", "frames 2", "click CGameFSM.OnLoginOkClicked team1@mail.com pw False", "frames 100",
                "click CMainMenuPage.OnClickQuickMatch", "frames 2", "click CWhatsYourFavTeamPage.OnTeamSelected 1", "frames 2",
                "click COpponetSelectionAndLocationPage.OnOversSelected 1", "click COpponetSelectionAndLocationPage.OnNextButtonClicked", "frames 2",
            }).ToArray());
            string firstOver = player.Do("click CTossPage.OnBowlingSelected", "frames 40");
            firstOver += player.PlayUntil(() => player.InGameState == "BowlingSelectionState");
            string chosen = player.Do("click CBowlingOrderSelectionPage.OnBowlerSelected 105", "frames 2");
            string match = player.PlayUntil(() => player.InGameState == "ResultState");
            // Each delivery the player bowled: the marker's x and z, then where the ball pitched.
            double[][] balls = (firstOver + match).Split("OnMarkerDragged ").Skip(1)
                .Select(d => Regex.Match(d, @"^(-?[\d.]+),0,(-?[\d.]+)[\s\S]*?pitches at \((-?[\d.]+), 0\.0, (-?[\d.]+)\)")).Where(m => m.Success)
                .Select(m => m.Groups.Cast<Group>().Skip(1).Select(g => double.Parse(g.Value, CultureInfo.InvariantCulture)).ToArray()).ToArray();

            // D2, E6: bowling first, the user's side (India) takes the field; the bowling tutorial comes first.
            Assert.Contains("CGameFSM : TOSS_STATE -> FIRST_INNING_ENTRY_STATE", firstOver);
            Assert.Contains("ChangeToNewBowler() India Player", firstOver);
            Assert.Contains("CUIManager: added FTUE_BOWLING", firstOver);
            // E4: the ball pitches where the player put the marker, within the bowler's accuracy, at either spot; the
            // delivery completes; at the over's end the player's choice of bowler takes the ball.
            Assert.True(balls.Length >= 12, balls.Length + " deliveries");
            Assert.All(balls, b => Assert.True(Math.Abs(b[2] - b[0]) <= 0.5 && Math.Abs(b[3] - b[1]) <= 1, string.Join(" ", b)));
            Assert.Equal(2, balls.Select(b => b[1]).Distinct().Count());
            Assert.Contains("TransitionTo() BowlingNoBallControlState", firstOver);
            Assert.Matches(@"CMatchScoreManager :: \d+/\d+ after 0\.1 overs", firstOver);
            Assert.Contains("ChangeToNewBowler() India Player 5", chosen);
        }
    }

    /// <summary>
    /// A phone whose player bought a mode elsewhere (the 2-over quick match, Batting Star): he registered (from the login
    /// that the World Tour asks a guest for), the server's document of his game says the mode (a_Key) is his, and the
    /// phone is new (only the server's store is left); he logs in the same way.
    /// </summary>
    static ExampleRun Buyer(string a_Key)
    {
        ExampleRun phone = new ExampleRun();
        phone.StartNewPlayer("click CMainMenuPage.OnWorldTourClick", "frames 2", "click CGameFSM.OnLoginCreateAccountClicked", "frames 2",
            "click CGameFSM.OnCreateAccountOkClicked Team1 team1@mail.com pw pw", "frames 100");
        string document = Path.Combine(phone.DataFolder, "App42", "MAIN", "UserProfileProCricket.json");
        File.WriteAllText(document, File.ReadAllText(document).Replace("\"" + a_Key + "\": \"0\"", "\"" + a_Key + "\": \"1\""));
        foreach (string file in Directory.GetFiles(phone.DataFolder))
        {
            File.Delete(file);
        }
        return phone;
    }

    [Fact]
    public void E1_G2_PauseShowsTheScoreCardResumeGoesOnAndAMatchLeftAtAnyMomentLeadsToTheMenuWithItsBackKeyAndANewMatchThatPlays()
    {
        // He leaves every ball.
        using (Player player = new Player { TapAfterFrames = 100000 })
        {
            player.Do(ToTheToss.Concat(new[]
            {
                "click CTossPage.OnBattingSelected", "frames 40", "click CGameFSM.OnSkipButtonClick", "frames 2",
                "click cBattingFtue.onClickButtonSkip_Back", "frames 2", "click CInGameScoreHudPage.OnPauseButtonClicked",
            }).ToArray());
            string paused = player.Do("frames 200");
            string[] pause = player.Pages;
            player.Do("click CPauseMenuPage.OnReplayButtonClicked", "frames 2");
            string[] scoreCard = player.Pages;
            player.Do("click CScorePage.OnBackButtonClicked", "frames 2");
            string[] backToPause = player.Pages;
            player.Do("click CPauseMenuPage.OnResumeButtonClicked", "frames 2");
            string[] resumed = player.Pages;
            string backKey = player.Do("key Escape", "frames 2");
            string[] pausedByKey = player.Pages;
            string resumedPlay = player.Do("key Escape", "frames 100");
            string[] resumedByKey = player.Pages;
            string[] quit = { "click CInGameScoreHudPage.OnPauseButtonClicked", "click CPauseMenuPage.OnQuitButtonClicked", "click CPauseMenuPage.OnQuitToMenuButtonClicked", "frames 60" };
            string[] next = { "click CMainMenuPage.OnClickQuickMatch", "frames 2", "click COpponetSelectionAndLocationPage.OnNextButtonClicked", "frames 2" };
            // What the game printed since a_From (a length of player.Printed).
            string PrintedSince(int a_From) => player.Printed.ToString(a_From, player.Printed.Length - a_From);
            string left = player.Do(quit);
            string[] menu = player.Pages;
            string asked = player.Do("key Escape", "frames 2");
            string[] quitPopup = player.Pages;
            player.Do("click CGenericPopupPage.OnCancelButtonClicked", "frames 2");
            string[] kept = player.Pages;
            // He bowls a match and leaves it after a hit, the ball dead; in the next he bowls, its first ball ends and the next comes.
            player.Do(next.Append("click CTossPage.OnBowlingSelected").Append("frames 40").ToArray());
            int from = player.Printed.Length;
            player.PlayUntil(() => PrintedSince(from).Contains("hit towards") && player.Pages.Contains("SKIP"));
            player.Do(quit.Concat(next).Append("click CTossPage.OnBowlingSelected").Append("frames 40").ToArray());
            from = player.Printed.Length;
            player.PlayUntil(() => Count(PrintedSince(from), "ReleaseBall()") == 2, 400);
            left += player.Do(quit);
            // He bats again and quits within a second of his batsman being bowled (at his first ball bowling in a match where
            // none bowls him; with both tutorials seen, a match left leads to the team selection, where the Next button is).
            string played = string.Empty;
            for (int match = 1; !played.Contains("bowled_out"); match++)
            {
                Assert.True(match <= 5, "no ball bowled him");
                played = player.Do(next.Append("click CTossPage.OnBattingSelected").Append("frames 40").ToArray());
                from = player.Printed.Length;
                played += player.PlayUntil(() => PrintedSince(from).Contains("bowled_out") || player.InGameState == "BowlingControlState");
                left += player.Do(quit);
            }

            // E1: paused, the game stands still (no ball is bowled); resumed, the back button pauses again and resumes
            // again, and the ball is bowled; quitting leaves the match for the menu with nothing thrown, also just after
            // an out; the next match is played (above), also a bowling one after one left with its ball dead.
            Assert.Contains("PAUSE_PAGE", pause);
            Assert.DoesNotContain("ReleaseBall()", paused);
            Assert.DoesNotContain("PAUSE_PAGE", resumed);
            Assert.Contains("-------BACK BUTTON", backKey);
            Assert.Contains("PAUSE_PAGE", pausedByKey);
            Assert.DoesNotContain("PAUSE_PAGE", resumedByKey);
            Assert.Contains("ReleaseBall()", resumedPlay);
            Assert.Contains("CGameFSM : GAMEPLAY_STATE -> MAINMENU_STATE", left);
            Assert.DoesNotContain("Exception", left);
            Assert.Equal(new[] { "MAIN_MENU_PAGE" }, menu);
            // After a match the back key asks before quitting, and the cancel keeps the menu.
            Assert.Contains("Quit Game ?", asked);
            Assert.Equal(new[] { "MAIN_MENU_PAGE", "GENERIC_GAME_QUIT_POPUP" }, quitPopup);
            Assert.Equal(new[] { "MAIN_MENU_PAGE" }, kept);
            // G2: the pause's score card, and its back button to the pause.
            Assert.Contains("SCORE_CARD_PAGE", scoreCard);
            Assert.Equal(new[] { "INGAME_SCORE_HUD_PAGE", "PAUSE_PAGE" }, backToPause);
        }
    }

    /// <summary>From the quick match menu, the nets: a left-handed batsman in bronze against a left-arm off spinner in gold.</summary>
    static readonly string[] ToTheNets =
    {
        "click CQuickMatchMainMenuPage.OnNetsButtonClicked", "frames 2", "click CPracticeNetSelectionPage.OnBatsmanSelected Left Bronze",
        "click CPracticeNetSelectionPage.OnBowlerSelected Left Gold OffSpin", "click CPracticeNetSelectionPage.OnNextButtonClicked", "frames 40",
    };

    [Fact]
    public void J1_R10_NetsGoOnBallAfterBallUntilThePlayerLeavesThemAndASecondSessionIsSetUpAlike()
    {
        // The player meets the spinner's slower ball later than a match's.
        using (Player player = new Player { TapAfterFrames = 83 })
        {
            string setUp = player.Do(StarterPack.Concat(new[]
            {
                "click CMainMenuPage.OnClickQuickMatch", "frames 2", "click CWhatsYourFavTeamPage.OnBackButtonClicked", "frames 2",
                "click CQuickMatchMainMenuPage.OnNetsButtonClicked", "frames 2", "click CPracticeNetSelectionPage.BackButtonPressed", "frames 2",
            }).Concat(ToTheNets).ToArray());
            // The deliveries since a_From: what was printed from each ball's release on (the last one is still under way).
            Func<int, string[]> deliveries = a_From => player.Printed.ToString().Substring(a_From).Split("ReleaseBall()").Skip(1).ToArray();
            // The player swipes at every other ball and leaves the rest; the keeper misses some of those he leaves
            // (a ball wide of his reach, by the bowler's dice): he plays past twelve balls, and on until the keeper has missed one.
            Func<string, bool> missed = d => d.Contains("OnWicketKeeperMissTheBall") && !d.Contains("the keeper takes the ball");
            string nets = player.PlayUntil(() =>
            {
                string[] d = deliveries(0);
                return d.Length > 13 && d.SkipLast(1).Any(missed);
            }, 2000);
            string[] balls = deliveries(0).SkipLast(1).ToArray();
            string left = player.Do("click CInGameScoreHudPage.OnPauseButtonClicked", "frames 2", "click CPauseMenuPage.OnQuitToMenuButtonClicked", "frames 60");
            string[] menu = player.Pages;
            // The next nets session in the same run.
            int second = player.Printed.Length;
            string again = player.Do(new[] { "click CMainMenuPage.OnClickQuickMatch", "frames 2", "click CWhatsYourFavTeamPage.OnBackButtonClicked", "frames 2" }
                .Concat(ToTheNets).ToArray());
            again += player.PlayUntil(() => deliveries(second).Length > 1, 300);

            Assert.Contains("CGameFSM : PRACTICE_NETS_SETTINGS_PAGE_STATE -> QUICKMATCH_MAIN_MENU_STATE", setUp);
            Assert.Contains("CGameFSM : NETS_MAIN_MENU_STATE -> NETS_GAMEPLEY_STATE", setUp);
            // J1: the batsman bats left-handed in bronze against the left-arm off spinner in gold that the player chose.
            Assert.Contains("SetupAvatarForNets() India Player 1 bats Left-handed", setUp);
            Assert.Contains("ChangeToNewBowler() India Player 4 (OffSpin_LH)", setUp);
            // R10: each is built from the parts his looks choose: two players of different looks show different parts.
            Assert.Contains("CAvatarController :: India Player 1 in _Bronze, Head1 Hair1 Beard1 Logo1\n", setUp);
            Assert.Contains("CAvatarController :: India Player 4 in _Gold, Hair1 Logo1\n", setUp);
            // J1: every delivery, hit, left or missed by the keeper, ends and the next ball comes: a hit ball's where it lands.
            Assert.All(balls, d => Assert.Contains("TransitionTo() BeforeResetForNextBall", d));
            Assert.Matches(@"hit towards[^\n]*\n(?:(?!ReleaseBall)[\s\S])*TransitionTo\(\) BeforeResetForNextBall[\s\S]*ReleaseBall\(\)", nets);
            // The nets have no innings to end: no score card, no second innings, ball after ball until the player leaves.
            Assert.DoesNotContain("ScoreState", nets);
            Assert.DoesNotContain("INNING_ENTRY_STATE", nets);
            Assert.Contains("CGameFSM : NETS_GAMEPLEY_STATE -> MAINMENU_STATE", left);
            Assert.Contains("MAIN_MENU_PAGE", menu);
            // J1: the second session is set up as the first one: the avatars for the nets, the batsman and the bowler; its balls come one after another.
            Assert.Contains("SetupAllAvatar() avatars built for nets", again);
            Assert.Contains("SetupAvatarForNets() India Player 1 bats Left-handed", again);
            Assert.Contains("ChangeToNewBowler() India Player 4 (OffSpin_LH)", again);
            Assert.Contains("TransitionTo() BeforeResetForNextBall", deliveries(second)[0]);
        }
    }

    [Fact]
    public void C3_C4_LongerQuickMatchesAndBattingStarStayLockedWhenThePurchaseIsCancelled()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = phone.Run(TourJobTests.RegisteredAtTheLogin.Concat(new[]
            {
                "click CMainMenuPage.OnClickQuickMatch", "frames 2", "click CWhatsYourFavTeamPage.OnTeamSelected 1", "frames 2",
                "click COpponetSelectionAndLocationPage.OnOversSelected 1", "frames 5", "pages",
                "click COpponetSelectionAndLocationPage.OnBackButtonClicked", "frames 2", "click CQuickMatchMainMenuPage.BackButtonPressed", "frames 2",
                "click CMainMenuPage.OnOnlyBattingMatch", "frames 5", "pages",
            }).ToArray());
            string prefs = File.ReadAllText(Path.Combine(phone.DataFolder, "PlayerPrefs.json"));

            // C3: unbought (the purchase ends cancelled, StoreJobTests), the 2-over match stays locked.
            Assert.Contains("OPPONENT_SELECTION_AND_LOCATION_PAGE", ExampleRun.Pages(output, 0));
            Assert.Contains("\"QuickMatchMode_2\": 0,", prefs);
            // C4: so does Batting Star: the player stays on the main menu.
            Assert.DoesNotContain("ONLY_BATTING_TOURNAMENT_MAP_STATE", output);
            Assert.Contains("\"OnlyBatting_mode\": 0,", prefs);
            Assert.Contains("MAIN_MENU_PAGE", ExampleRun.Pages(output, 1));
        }

        // C3: bought (his server document says so), the 2-over match is played: its first over's end asks for the quick
        // match's own interstitial.
        using (ExampleRun phone = Buyer("QuickMatchOver_2"))
        using (Player player = new Player(phone) { TapAfterFrames = 100000 })
        {
            player.Do(StarterPack.Concat(new[]
            {
                "click CMainMenuPage.OnWorldTourClick", "frames 2", "click CGameFSM.OnLoginOkClicked team1@mail.com pw False", "frames 100",
                "click CMainMenuPage.OnClickQuickMatch", "frames 2", "click CWhatsYourFavTeamPage.OnTeamSelected 1", "frames 2",
                "click COpponetSelectionAndLocationPage.OnOversSelected 1", "click COpponetSelectionAndLocationPage.OnNextButtonClicked", "frames 2",
                "click CTossPage.OnBattingSelected", "frames 40",
            }).ToArray());
            string over = player.PlayUntil(() => player.Printed.ToString().Contains("LoadOverCompleteInterstatial"));

            Assert.Matches(@"CMatchScoreManager :: \d+/\d+ after 1\.0", over);
            Assert.Contains("AdmofiUnityPlugin.instance.requestInterstitalAd(YOUR_ADMOFI_OVER_COMPLETE_QUICK_MATCH_ID)", over);
        }
    }

    [Fact]
    public void C4_BoughtBattingStarOpensAStageWhenTheOneBeforeIsWonAndKeepsItOnTheServer()
    {
        string open = "m_StagesLabel=1 AUSTRALIA 10 in 1 overs\n2 ENGLAND 12 in 1 overs\n3 PAKISTAN 14 in 1 overs, locked\n";
        using (ExampleRun phone = Buyer("OnlyBatting_Info"))
        {
            // He swipes at every ball, timed to the bowler: how a chase is won.
            using (Player player = new Player(phone) { Aggressive = true })
            {
                string map = player.Do(StarterPack.Concat(new[]
                {
                    "click CMainMenuPage.OnWorldTourClick", "frames 2", "click CGameFSM.OnLoginOkClicked team1@mail.com pw False", "frames 100",
                    "click CMainMenuPage.OnOnlyBattingMatch", "frames 2", "click CWhatsYourFavTeamPage.OnTeamSelected 1", "frames 2", "labels",
                    "click COnlyBattingTournamentMapPage.OnPlayClicked 3", "frames 2",
                }).ToArray());
                string play = player.Do("click COnlyBattingTournamentMapPage.OnPlayClicked 1", "frames 2", "click CTossPage.OnBattingSelected", "frames 40");
                string chase = player.PlayUntil(() => player.Entered.Last() == "ONLY_BATTING_TOURNAMENT_MAP_STATE");
                Match score = Regex.Matches(chase, @"CMatchScoreManager :: (\d+)/(\d+) after (\d\.\d)").Last();
                string after = player.Do("labels");

                // The favourite team (India) first; the map lists a stage a country, India left out, to the final; only the
                // first is open, and the third's play is refused.
                Assert.Contains("CGameFSM : FAV_TEAM_SELECTION_STATE -> ONLY_BATTING_TOURNAMENT_MAP_STATE", map);
                Assert.Contains("m_StagesLabel=1 AUSTRALIA 10 in 1 overs\n2 ENGLAND 12 in 1 overs, locked\n", map);
                Assert.Contains("\n13 UAE 80 in 5 overs, locked\n", map);
                Assert.Contains("stage 3 is locked", map);
                Assert.DoesNotContain("TOSS_STATE", map);
                // The first stage's play: the toss, then India bats against Australia's bowlers and reaches 10 in the over.
                Assert.Contains("CGameFSM : ONLY_BATTING_TOURNAMENT_MAP_STATE -> TOSS_STATE", play);
                Assert.Contains("ChangeToNewBowler() Australia Player", play);
                Assert.True(int.Parse(score.Groups[1].Value) >= 10, score.Value);
                // Won: short of the final no ceremony, back to the map, where the second stage is open.
                Assert.Contains("SetMatchResult() WIN", chase);
                Assert.DoesNotContain("CupceremonyState", chase);
                Assert.Contains("ONLY_BATTING_TOURNAMENT_MAP_PAGE", player.Pages);
                Assert.Contains(open, after);
            }

            // Back on the same phone, the server's level keeps the second stage open, and it is played.
            string again = phone.Run("click CMainMenuPage.OnOnlyBattingMatch", "frames 2", "labels", "click COnlyBattingTournamentMapPage.OnPlayClicked 2", "frames 2");

            Assert.Contains("\"OnlyBattingLevel_Info\": \"1\"", File.ReadAllText(Path.Combine(phone.DataFolder, "App42", "MAIN", "UserProfileProCricket.json")));
            Assert.Contains(open, again);
            Assert.Contains("CGameFSM : ONLY_BATTING_TOURNAMENT_MAP_STATE -> TOSS_STATE", again);
        }
    }

    [Fact]
    public void C2_D1_K1_ANewPlayersButtonsStraightIntoAMatchAskForHisFavouriteTeamThenPlayItThroughTheIntroAndQuitToTheMenu()
    {
        string[] buttons = { "CQuickMatchMainMenuPage.OnQuickPlayButtonClicked", "CQuickMatchMainMenuPage.OnSuperOverButtonClicked",
            "CQuickMatchMainMenuPage.OnBowlOutButtonClicked", "CMultiplayerMainMenuPage.FriendMatchButtonPressed", "CMultiplayerMainMenuPage.QuickMatchButtonPressed" };
        using (Player player = new Player())
        {
            // A new player goes back from the favourite team page to the quick match menu and taps each button there straight
            // into a match, then the multiplayer menu's (after the quick match menu's daily objective shortcut); each sends him
            // to pick his favourite team first. He goes back from it but for the last, where he picks England.
            player.Do(StarterPack.Concat(new[] { "click CMainMenuPage.OnClickQuickMatch", "frames 2", "click CWhatsYourFavTeamPage.OnBackButtonClicked", "frames 2" }).ToArray());
            List<string[]> asked = new List<string[]>();
            string picked = string.Empty;
            foreach (string button in buttons)
            {
                if (button.StartsWith("CMultiplayer"))
                {
                    player.Do(button == buttons[3] ? new[] { "click CQuickMatchMainMenuPage.OnDailyObjectiveButtonClicked", "frames 2", "click CGameFSM.DailyObjectiveBackKeyPressed", "frames 2" }
                        : new[] { "click CQuickMatchMainMenuPage.BackButtonPressed", "frames 2" });
                    player.Do("click CMainMenuPage.OnMultiplayerClick", "frames 2");
                }
                player.Do("click " + button, "frames 2");
                asked.Add(player.Pages);
                picked = player.Do(button == buttons[4] ? "click CWhatsYourFavTeamPage.OnTeamSelected 3" : "click CWhatsYourFavTeamPage.OnBackButtonClicked", "frames 2");
            }
            // Then each button, from the last, plays a match through its intro to the toss and the first ball, and pause, quit,
            // quit to menu leave it for the menu.
            List<string> matches = new List<string>();
            List<string[]> menus = new List<string[]>();
            foreach (string button in Enumerable.Reverse(buttons))
            {
                bool multiplayer = button.StartsWith("CMultiplayer");
                string match = matches.Count == 0 ? picked : player.Do((multiplayer ? new[] { "click CMainMenuPage.OnMultiplayerClick", "frames 2" }
                    : new[] { "click CMainMenuPage.OnClickQuickMatch", "frames 2", "click COpponetSelectionAndLocationPage.OnBackButtonClicked", "frames 2" })
                    .Concat(new[] { "click " + button, "frames 2" }).ToArray());
                matches.Add(match + player.Do((multiplayer ? new[] { "click CGameFSM.OnContinueVersusScreen", "frames 2" }
                    : new[] { "click CGameFSM.StadiumViewClickSkipCallback", "frames 2", "click CGameFSM.WeatherReportNextButtonClicked", "frames 2" })
                    .Concat(new[] { "click CTossPage.OnBattingSelected", "frames 40", "click CGameFSM.OnSkipButtonClick", "frames 2" })
                    .Concat(matches.Count == 0 ? new[] { "click cBattingFtue.onClickButtonSkip_Back" } : new string[0])
                    .Concat(new[] { "frames 100", "click CInGameScoreHudPage.OnPauseButtonClicked", "click CPauseMenuPage.OnQuitButtonClicked",
                        "click CPauseMenuPage.OnQuitToMenuButtonClicked", "frames 60" }).ToArray()));
                menus.Add(player.Pages);
            }
            string opposition = Regex.Match(matches[0], @"ChangeToNewBowler\(\) (.+?) Player").Groups[1].Value;

            // C2, K1: each button asks for the favourite team first; the pick is kept as the quick match's favourite.
            Assert.All(asked, pages => Assert.Contains("WHATS_YOUR_FAV_TEAM_PAGE", pages));
            Assert.Contains("\"UserHomeFavTeamsId\": 3,", player.PlayerPrefs);
            // C2: the daily objective shortcut.
            Assert.Contains("CGameFSM : QUICKMATCH_MAIN_MENU_STATE -> DAILY_OBJECTIVE_STATE", player.Printed.ToString());
            // D1, K1: each match goes through its intro (the versus screen for the multiplayer matches, the stadium view and the
            // weather report for the others) to the toss; his side, England, bats against one other team, kept from match to
            // match; the first ball is bowled, and the player is back on the main menu.
            Assert.NotEqual(string.Empty, opposition);
            Assert.NotEqual("England", opposition);
            for (int i = 0; i < matches.Count; i++)
            {
                Assert.Matches(i < 2 ? @"added VERSUS_SCREEN[\s\S]*GAMEPLAY_STATE -> TOSS_STATE"
                    : @"added STADIUM_VIEW_PAGE[\s\S]*added WEATHER_REPORT_PAGE[\s\S]*GAMEPLAY_STATE -> TOSS_STATE", matches[i]);
                Assert.Contains("loaded for England Player", matches[i]);
                Assert.Contains("ChangeToNewBowler() " + opposition + " Player", matches[i]);
                Assert.Contains("ReleaseBall()", matches[i]);
                Assert.Contains("CGameFSM : GAMEPLAY_STATE -> MAINMENU_STATE", matches[i]);
                Assert.Contains("MAIN_MENU_PAGE", menus[i]);
            }
        }
    }

    [Fact]
    public void K1_MultiplayerMenuAndItsBackButton()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = phone.Run(StarterPack.Concat(new[]
            {
                "click CMainMenuPage.OnMultiplayerClick", "frames 2", "pages", "click CMultiplayerMainMenuPage.BackButtonPressed", "frames 2", "pages",
            }).ToArray());

            Assert.Contains("MULTIPLAYER_MAIN_MENU_PAGE", ExampleRun.Pages(output, 0));
            Assert.Contains("CGameFSM : MULTI_PLAYER_MAIN_MENU_STATE -> MAINMENU_STATE", output);
            Assert.Contains("MAIN_MENU_PAGE", ExampleRun.Pages(output, 1));
        }
    }

    [Fact]
    public void N5_ATwoOverWorldTourMatchShowsTheOverInningsAndMatchInterstitials()
    {
        using (Player player = new Player())
        {
            // The tutorial ends in the player's first match (a one-over quick match), when its second innings begins.
            player.Do(TourJobTests.RegisteredAtTheLogin.Concat(ToTheToss.Skip(StarterPack.Length)).Concat(new[] { "click CTossPage.OnBowlingSelected", "frames 40" }).ToArray());
            player.PlayUntil(() => player.Entered.Last() == "TEAMSELECTION_STATE");
            string match = player.Do(new[] { "click COpponetSelectionAndLocationPage.OnBackButtonClicked", "frames 2", "click CQuickMatchMainMenuPage.BackButtonPressed", "frames 2" }
                .Concat(TourJobTests.ToTheFirstMatch).Concat(new[] { "click CTossPage.OnBattingSelected", "frames 40" }).ToArray());
            match += player.PlayUntil(() => player.InGameState == "ResultState") + player.Do("frames 2");

            Assert.Contains("CMatchSceneState : WorldTour match started", match);
            foreach (string unit in new[] { "OVER_COMPLETE", "INNINGS_COMPLETE", "MATCH_COMPLETE" })
            {
                Assert.Contains("AdmofiUnityPlugin.instance.requestInterstitalAd(YOUR_ADMOFI_" + unit + "_ID)", match);
                Assert.Contains("AdmofiUnityPlugin.instance.showInterstitalAd(YOUR_ADMOFI_" + unit + "_ID)", match);
                Assert.Contains("Ads : onAdmCompletedEvent--YOUR_ADMOFI_" + unit + "_ID", match);
            }
            Assert.True(match.IndexOf("showInterstitalAd(YOUR_ADMOFI_OVER_COMPLETE_ID)") < match.IndexOf("showInterstitalAd(YOUR_ADMOFI_INNINGS_COMPLETE_ID)"));
        }
    }

    static int Count(string text, string part)
    {
        return Regex.Matches(text, Regex.Escape(part)).Count;
    }

    /// <summary>
    /// The example on a phone of its own, played move by move: each command's answer (what the game printed up to
    /// the `pages` line sent after it) is read before the next move is chosen, as a player watches the screen.
    /// Given a phone, it plays on that phone's data folder and leaves the folder to it.
    /// </summary>
    internal sealed class Player : IDisposable
    {
        /// <summary>Frames from the batting controls coming up to the tap that meets the computer's delivery.</summary>
        public int TapAfterFrames = 76;
        /// <summary>
        /// Swipes at every ball, to the left or right in turn, and never runs: how a final is won. He also times his
        /// swipe to the bowler he sees coming on: sooner for a fast one, later for a spinner.
        /// </summary>
        public bool Aggressive;
        string m_BowlerType = string.Empty;
        /// <summary>Where the player drags the marker, ball by ball in turn.</summary>
        static readonly string[] Markers = { "-0.4,0,2", "0.4,0,6" };
        /// <summary>How the player swipes, shot by shot in turn: to the left, to the right, straight back.</summary>
        static readonly string[] Swipes = { "-1,1,0", "1,1,0", "0,1,0" };

        readonly ExampleRun m_Phone, m_OwnPhone;
        readonly Process m_Process;
        /// <summary>The game states entered so far.</summary>
        public readonly List<string> Entered = new List<string>();
        public string InGameState = string.Empty;
        public string[] Pages = new string[0];
        /// <summary>What the game printed so far.</summary>
        public readonly StringBuilder Printed = new StringBuilder();
        int m_Frame, m_TapFrame = -1, m_Balls, m_Swipes;
        bool m_NewInGameState, m_Ran;

        public Player(ExampleRun a_Phone = null)
        {
            m_Phone = a_Phone ?? (m_OwnPhone = new ExampleRun());
            ProcessStartInfo start = new ProcessStartInfo("dotnet", "exec \"" + Path.Combine(AppContext.BaseDirectory, "example.dll") + "\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            start.Environment["LORROTEC_DATA"] = m_Phone.DataFolder;
            m_Process = Process.Start(start);
            m_Process.BeginErrorReadLine();
        }

        public string PlayerPrefs
        {
            get { return File.ReadAllText(Path.Combine(m_Phone.DataFolder, "PlayerPrefs.json")); }
        }

        /// <summary>Runs the commands; returns each command ("> command") and what the game printed after it.</summary>
        public string Do(params string[] commands)
        {
            StringBuilder answer = new StringBuilder();
            foreach (string command in commands)
            {
                m_Process.StandardInput.WriteLine(command);
                m_Process.StandardInput.WriteLine("pages");
                m_Process.StandardInput.Flush();
                answer.AppendLine("> " + command);
                if (command.StartsWith("frames "))
                {
                    m_Frame += int.Parse(command.Substring(7));
                }
                string line;
                while ((line = m_Process.StandardOutput.ReadLine()) != null)
                {
                    answer.AppendLine(line);
                    Printed.AppendLine(line);
                    Match state = Regex.Match(line, @"^CGameFSM : \S+ -> (\w+)");
                    if (state.Success)
                    {
                        Entered.Add(state.Groups[1].Value);
                    }
                    Match bowler = Regex.Match(line, @"ChangeToNewBowler\(\) .* \((\w+)_\w+\)$");
                    if (bowler.Success)
                    {
                        m_BowlerType = bowler.Groups[1].Value;
                    }
                    Match inGame = Regex.Match(line, @"CInGameFSM :: TransitionTo\(\) (\w+)");
                    if (inGame.Success)
                    {
                        InGameState = inGame.Groups[1].Value;
                        m_NewInGameState = true;
                    }
                    if (line.StartsWith("pages: "))
                    {
                        Pages = line.Substring(7).Split(new[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
                        break;
                    }
                }
                Assert.True(line != null, "the example ended");
            }
            return answer.ToString();
        }

        /// <summary>
        /// Plays on as a player would until a_Done: closes the tutorials, reads the score and result cards and closes
        /// them, skips the walk in, bats (swipes the shot on every other ball, left, right or straight in turn, leaves the rest,
        /// runs after a hit, sends the next batsman in after a wicket) and bowls (drags the marker to either spot in
        /// turn and lets the ball go; at an over's end he picks no one in particular, so the next in the order bowls).
        /// Returns what the game printed; fails when a_Done takes more than a_MaxSteps moves.
        /// </summary>
        public string PlayUntil(Func<bool> a_Done, int a_MaxSteps = 5000)
        {
            StringBuilder played = new StringBuilder();
            for (int step = 0; !a_Done(); step++)
            {
                Assert.True(step < a_MaxSteps, "the match did not get there");
                played.Append(Do("frames 2"));
                string move = a_Done() ? null : NextMove();
                if (move != null)
                {
                    played.Append(Do(move.Split('\n')));
                }
            }
            return played.ToString();
        }

        string NextMove()
        {
            bool entered = m_NewInGameState;
            m_NewInGameState = false;
            if (Pages.Contains("FTUE_BATTING")) return "click cBattingFtue.onClickButtonSkip_Back";
            if (Pages.Contains("FTUE_BOWLING")) return "click cBowlingFtue.onClickButtonSkip_Back";
            if (Pages.Contains("SCORE_CARD_PAGE")) return "labels\nclick CScorePage.OnClickSkip";
            if (Pages.Contains("RESULT_PAGE")) return "labels\nclick CNewWinLose.ResultClickSkipCallback";
            if (Pages.Contains("RUNNING_CONTROL_PAGE") && !m_Ran && !Aggressive)
            {
                m_Ran = true;
                return "click CRunningControlPage.OnUpButtonClicked";
            }
            if (!entered && !(InGameState == "BattingControlState" && m_Frame >= m_TapFrame && m_TapFrame >= 0))
            {
                return null;
            }
            switch (InGameState)
            {
                case "BattingEntryState":
                    return "click CGameFSM.OnSkipButtonClick";
                case "BattingSelectionState":
                    return "click CBattingOrderSelectionPage.OnNextButtonClicked 0 1";
                case "BowlingSelectionState":
                    return "click CBowlingOrderSelectionPage.OnBowlerSelected 0";
                case "BowlingControlState":
                    return "click CBowlingControlPage.OnMarkerDragged " + Markers[m_Balls++ % 2] + "\nclick CBowlingControlPage.OnBowlButtonClicked";
                case "BattingControlState":
                    if (entered)
                    {
                        m_Ran = false;
                        int _timing = !Aggressive ? 0 : m_BowlerType == "Fast" ? -2 : m_BowlerType.EndsWith("Spin") ? 4 : 0;
                        m_TapFrame = m_Balls++ % 2 == 0 || Aggressive ? m_Frame + TapAfterFrames + _timing : -1;
                        return null;
                    }
                    m_TapFrame = -1;
                    return "click CBattingControlPage.OnSwipe " + Swipes[m_Swipes++ % (Aggressive ? 2 : 3)];
            }
            return null;
        }

        public void Dispose()
        {
            try
            {
                m_Process.StandardInput.WriteLine("quit");
                m_Process.StandardInput.Close();
                if (!m_Process.WaitForExit(60000))
                {
                    m_Process.Kill();
                }
            }
            finally
            {
                m_Process.Dispose();
                m_OwnPhone?.Dispose();
            }
        }
    }
}
