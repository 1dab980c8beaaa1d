/*
 * Covers the two plain first starts: a new player taking the starter pack through to the main
 * menu, and a returning player landing on it directly. The index passed to ExampleRun.Pages counts
 * the pages commands in order, from 0.
 */
using System.IO;
using Xunit;

public class StartTests
{
    [Fact]
    public void NewPlayerGetsTheStarterPackThenTheMainMenu()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            string output = phone.Run("pages", "click CFTUEStarterPackTap.OnTapToOpenClicked", "frames 2", "pages",
                "click CFTUEStarterPackOpen.OnOpenClicked", "frames 2", "pages");

            Assert.Contains("CGameFSM : - -> NETWORK_LOADING", output);
            Assert.Contains("CGameFSM : NETWORK_LOADING -> FTUE_STARTER_PACK", output);
            Assert.Equal(new[] { "FTUE_STARTER_PACK_TAP" }, ExampleRun.Pages(output, 0));
            Assert.Equal(new[] { "FTUE_STARTER_PACK_OPEN" }, ExampleRun.Pages(output, 1));
            Assert.Contains("CGameFSM : FTUE_STARTER_PACK -> MAINMENU_STATE", output);
            Assert.Contains("MAIN_MENU_PAGE", ExampleRun.Pages(output, 2));
            // The profile sits in PlayerPrefs.json as an escaped JSON string, hence the
            // backslashes, and a guest's name field is empty between the commas.
            Assert.Contains("\\\"pro2\\\":\\\"0,0,0,0,,Start,-1,True", File.ReadAllText(Path.Combine(phone.DataFolder, "PlayerPrefs.json")));
        }
    }

    [Fact]
    public void ReturningPlayerLandsOnTheMainMenu()
    {
        using (ExampleRun phone = new ExampleRun())
        {
            // The first start has no commands; it only leaves the saved profile that the second
            // Run loads.
            phone.StartNewPlayer();
            string output = phone.Run("pages");

            Assert.Contains("Profile loaded from the device", output);
            Assert.Contains("CGameFSM : NETWORK_LOADING -> MAINMENU_STATE", output);
            Assert.DoesNotContain("FTUE_STARTER_PACK", output);
            Assert.Contains("MAIN_MENU_PAGE", ExampleRun.Pages(output));
        }
    }
}
