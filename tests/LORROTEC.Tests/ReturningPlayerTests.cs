using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// A returning player (a second start on the same data folder) gets back what the first run saved: the
/// inventory and the store's purchases, a guest's starter pack, the World Tour's progress and the first-time status.
/// </summary>
public class ReturningPlayerTests
{
    /// <summary>A guest makes an account from the login screen (World Tour asks for it) and is back at the main menu.</summary>
    static readonly string[] NewAccount =
    {
        "click CMainMenuPage.OnWorldTourClick", "frames 2", "click CGameFSM.OnLoginCreateAccountClicked", "frames 2",
        "click CGameFSM.OnCreateAccountOkClicked Team team@example.org pw pw", "frames 60",
    };

    /// <summary>A key of the player's document in a collection of the server (ServerDocument) or of the phone.</summary>
    static string Key(string document, string key)
    {
        return Regex.Match(document, "\"" + key + "\": ?\"([^\"]*)\"").Groups[1].Value;
    }

    static string ServerDocument(ExampleRun phone, string collection)
    {
        return File.ReadAllText(Path.Combine(phone.DataFolder, "App42", "MAIN", collection + ".json"));
    }

    static string PhoneDocument(ExampleRun phone, string collection)
    {
        return File.ReadAllText(Path.Combine(phone.DataFolder, collection + "_Team"));
    }

    [Fact]
    public void AccountMadeAfterTheStarterPackKeepsItsCardsAndItsPurchasesComeBackFromTheServer()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string first = phone.StartNewPlayer(NewAccount.Concat(new[]
            {
                "click CMainMenuPage.OnStoreButtonClicked", "frames 2", "click CStoreCardPackPurchase.OnPurchaseButtonClicked",
                "click CStorePage_new.StoreBuyButtonClicked", "frames 2", "click CStorePage_new.PurchaseSuccessContinueButtonClicked",
                "click CStorePage_new.InventoryBuyButtonClicked", "click CStorePage_new.StoreBuyButtonClicked", "frames 2",
            }).ToArray());
            // The account's 11 cards and 1020 slots (the server's gold conversion), 5 cards for 100 silver, 20 slots for gold.
            string inventory = Key(ServerDocument(phone, "UserData"), "inv");
            string gold = Regex.Match(first, "currency=gold amount=\\d+ action=buy .* balance=(\\d+) .* itemId=inventory_slot_2 ").Groups[1].Value;

            Assert.Contains("CTopBarScript : cards 11/1020", first);
            Assert.Contains("CTopBarScript : cards 16/1040", first);
            Assert.Equal(18, inventory.Split(';').Length);
            Assert.StartsWith("1040,2;", inventory);
            Assert.Equal("475," + gold + ",0,0;", Key(ServerDocument(phone, "UserData"), "pro1"));
            Assert.Equal(inventory, Key(PhoneDocument(phone, "UserData"), "inv"));

            string second = phone.Run();

            Assert.Contains("LoadUpdateNetworkCall.LoadInventory Called", second);
            Assert.Contains("Inventory: 16 cards in 1040 slots, silver 475, gold " + gold, second);
            Assert.Contains("CGameFSM : NETWORK_LOADING -> MAINMENU_STATE", second);
        }
    }

    [Fact]
    public void GuestKeepsTheStarterPackCardsForTheAccountHeMakesNextTime()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            phone.StartNewPlayer();
            string second = phone.Run(NewAccount);
            string inventory = Key(ServerDocument(phone, "UserData"), "inv");

            Assert.Contains("CGameFSM : NETWORK_LOADING -> MAINMENU_STATE", second);
            Assert.Contains("CTopBarScript : cards 11/0", second);
            Assert.Contains("New inventory created", second);
            Assert.Equal(13, inventory.Split(';').Length);
        }
    }

    [Fact]
    public void WorldTourResultAndTheFirstTimeStatusReachTheServerAndComeBack()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            using (MatchJobTests.Player player = new MatchJobTests.Player(phone))
            {
                player.Do(new[] { "click CFTUEStarterPackTap.OnTapToOpenClicked", "frames 2", "click CFTUEStarterPackOpen.OnOpenClicked", "frames 2" }
                    .Concat(NewAccount).Concat(new[]
                {
                    "click CMainMenuPage.OnWorldTourClick", "frames 2", "click CWorldTourProgressionMainMapPage.OnCountrySelected 0", "frames 2",
                    "click CWorldTourProgressionTrophySelectPage.OnTrophySelected 0", "frames 2",
                    "click CWorldTourProgressionTrophyFixturesPage.OnPlayButtonClicked", "frames 2",
                    "click CWorldTourProgressionTeamSelectPage.OnPlayButtonClicked", "frames 2", "click CTossPage.OnBattingSelected", "frames 40",
                }).ToArray());
                player.PlayUntil(() => player.Entered.Contains("WORLD_TOUR_RESULTS_STATE"));
                player.Do("frames 5");
            }
            // The first match of the first trophy has a result (won, lost or drawn), and both tutorials were seen.
            string fixtureTeam = Key(ServerDocument(phone, "UserProfileProCricket"), "fixtureTeam");

            Assert.Matches("^0,0,1,[1-3];", fixtureTeam);
            Assert.Equal(fixtureTeam, Key(PhoneDocument(phone, "UserProfileProCricket"), "fixtureTeam"));
            Assert.Contains(",Complete,", Key(ServerDocument(phone, "UserProfileProCricket"), "pro2"));

            // The server opens a promotion campaign, which a player past the first-time flow is shown at the start.
            string masters = Path.Combine(phone.DataFolder, "App42", "MAIN", "MasterTableData.json");
            File.WriteAllText(masters, File.ReadAllText(masters).Replace("\"promo2-101\": \"1\"", "\"promo2-101\": \"2\"")
                .Replace("\"m_startTime\": \"00/00/00,00:00:00\"", "\"m_startTime\": \"01/01/00,00:00:00\"")
                .Replace("\"m_endTime\": \"00/00/00,00:00:00\"", "\"m_endTime\": \"31/12/49,23:59:59\""));
            string second = phone.Run();

            Assert.Contains("\"fixtureTeam\":\"" + fixtureTeam + "\"", second);
            Assert.Contains("PROMOTION_POPUP_PAGE", second);
        }
    }
}
