/*
 * Drives the garage menus of a fresh GameRun with scripted clicks, waits and slider moves, then
 * checks the text of each shown screen and the saved preference files. Each test splits the output
 * on the "== Garage ==" header, so index 1 is the first shown screen after it. Fixtures with a
 * count and a last sign-in time are written before Play, and a second Play on the same run is how
 * a new start is checked.
 */
using System;
using System.IO;
using Xunit;

namespace Water.Tests
{
    /// <summary>The shop, the bonus panel, the daily sign-in, settings, language, the web link and exit.</summary>
    public class MenuTests
    {
        /// <summary>
        /// Every garage test except the language and web ones opens with this prefix: a click on
        /// btnPlay and a one-second wait.
        /// </summary>
        const string Garage = "click btnPlay\nwait 1\n";

        [Fact]
        public void EachShopButtonOpensItsPageWithTheGoodsOfTheData()
        {
            // btnShop opens on the gift page and btnGetDiamond opens straight on the diamond page,
            // so screens 1 to 3 are the gift, nitro and diamond pages in that order.
            var output = new GameRun().Play(Garage + "click btnShop\nwait 1.2\nshow\nclick btnShowNos\nshow\nclick btnBack\nwait 0.5\nclick btnGetDiamond\nshow");
            var screens = output.Split("== Garage ==");
            Assert.Contains("btnShowGift: [selected]", screens[1]);
            // The price row carries the same #4 suffix that the app-store test clicks as
            // item(Clone)#4.
            Assert.Contains("Get the Thunder, 50000 coins, 100 diamonds and 20 nitro.\ntxtPrice#4: $14.99", screens[1]);
            Assert.Contains("btnShowNos: [selected]", screens[2]);
            Assert.Contains("txtDes: Trade 5 diamonds for 5 nitro.\ntxtPrice: 5", screens[2]);
            Assert.Contains("btnShowDiamond: [selected]", screens[3]);
            Assert.Contains("txtDes: A pack of 20 diamonds.\ntxtPrice: $0.99", screens[3]);
        }

        [Fact]
        public void AGoodSoldForDiamondsIsPaidWithDiamondsAndGivesWhatItsDataSays()
        {
            // Traced from the 5000 coins, 20 tickets and 3 nitro of a fresh run: the nitro good
            // takes tickets 20 to 15 and nitro 3 to 8, and the coin good takes tickets 15 to 5 and
            // coins 5000 to 10000. With 5 left, item(Clone)#1 fails and the balances stay as they
            // were.
            var output = new GameRun().Play(Garage + "click btnGetNos\nwait 1.2\nclick item(Clone)\nshow\n"
                + "click btnShowCoins\nclick item(Clone)\nshow\nclick item(Clone)#1\nshow");
            var screens = output.Split("== Garage ==");
            Assert.Contains("txtPlayerTickets: 15\ntxtPlayerNos: 8", screens[1]);
            Assert.Contains(": Success!", screens[1]);
            Assert.Contains("txtPlayerCoins: 10000\ntxtPlayerTickets: 5", screens[2]);
            // The failure message is matched case-insensitively, and the next assertion shows the
            // balances did not move.
            Assert.Contains(": Not enough diamonds", screens[3], StringComparison.OrdinalIgnoreCase);
            Assert.Contains("txtPlayerCoins: 10000\ntxtPlayerTickets: 5", screens[3]);
        }

        [Fact]
        public void RealMoneyGoodsGoToTheAppStoreWhichLeavesThemUnpaid()
        {
            var run = new GameRun();
            // The click hands item #4 to the app store, which reports it unpaid, so nothing is
            // granted.
            var output = run.Play(Garage + "click btnShop\nwait 1.2\nclick item(Clone)#4\nshow");
            Assert.Contains("App store: super.gift not paid", output);
            var screen = GameRun.LastScreen(output);
            // The balances match a fresh run, so a refused payment pays out nothing and writes no
            // C.active5 entry.
            Assert.Contains("txtPlayerCoins: 5000\ntxtPlayerTickets: 20\ntxtPlayerNos: 3", screen);
            Assert.Contains(": Sorry, we can't complete the purchase.", screen);
            Assert.DoesNotContain("C.active5", run.Saved("PreviewLabsPlayerPrefs.txt"));
        }

        [Fact]
        public void BackAndCloseLeaveTheShopForTheGarage()
        {
            // Back in the garage the sign-in panel opens by itself (a second visit); its close comes first.
            var output = new GameRun().Play(Garage + "click btnShop\nwait 1.2\nclick btnBack\nwait 0.5\nshow\nclick btnClose\nclick btnShop\nclick btnClose\nwait 0.5\nshow");
            // Both the screen after Back and the last screen after Close must be the garage: btnUp
            // is there and btnShowGift is gone.
            foreach (var screen in new[] { output.Split("== Garage ==")[1], GameRun.LastScreen(output) })
            {
                Assert.Contains(" btnUp ", screen);
                Assert.DoesNotContain("btnShowGift", screen);
            }
        }

        [Fact]
        public void TheBonusPanelOpensAndItsCloseReturnsToTheGarage()
        {
            var output = new GameRun().Play(Garage + "click btnBonus\nshow\nclick btnClose\nshow");
            var screens = output.Split("== Garage ==");
            // The first screen is cut at its first "> ", and that part must end with " btnClose",
            // so btnClose is the last entry before it.
            Assert.EndsWith(" btnClose\n", screens[1].Substring(0, screens[1].IndexOf("> ", StringComparison.Ordinal)));
            Assert.DoesNotContain("btnClose", screens[2]);
            Assert.Contains(" btnBonus ", screens[2]);
        }

        [Fact]
        public void TheDailyRewardIsClaimedOnceADay()
        {
            var run = new GameRun();
            // Nitro rises from 3 to 8, and on the second visit the panel has no btnSign, so one
            // claim per day is allowed and SIGNNUM becomes 1.
            var output = run.Play(Garage + "click btnShowSign\nwait 1\nclick btnSign\nshow\nclick btnShowSign\nwait 1\nshow");
            var screens = output.Split("== Garage ==");
            Assert.Contains("txtPlayerNos: 8", screens[1]);
            Assert.DoesNotContain("btnSign", screens[2]);
            Assert.Contains("\"SIGNNUM\": 1", run.Saved("PlayerPrefs.json"));
        }

        /// <summary>
        /// Writes PlayerPrefs.json into run.Data with a sign-in count and the last sign-in time
        /// split into fields, with seconds set to zero. Both callers write it before Play, so the
        /// run starts from this state.
        /// </summary>
        static void SignedBefore(GameRun run, int days, DateTime last)
        {
            File.WriteAllText(Path.Combine(run.Data, "PlayerPrefs.json"), "{\"isfristfrist\": 2, \"SIGNNUM\": " + days + ", \"Year_STR\": " + last.Year
                + ", \"Month_STR\": " + last.Month + ", \"Day_STR\": " + last.Day + ", \"Hour_STR\": " + last.Hour + ", \"Minute_STR\": " + last.Minute + ", \"Second_STR\": 0}");
        }

        [Fact]
        public void ADayLaterTheSignInOpensByItselfWithTheNextRewardAndTheSeventhDayGivesTheCar()
        {
            var run = new GameRun();
            // A count of 1 and a last sign-in 25 hours ago make the panel open by itself within
            // 1.5 seconds. Signing takes coins from 5000 to 11000.
            SignedBefore(run, 1, DateTime.Now.AddDays(-1).AddHours(-1));
            var output = run.Play(Garage + "wait 1.5\nshow\nclick btnSign\nshow\ndown DragCamera\ndrag DragCamera 100 0\nup DragCamera\nshow");
            var screens = output.Split("== Garage ==");
            Assert.Contains(" btnSign ", screens[1]);
            Assert.Contains("txtPlayerCoins: 11000", screens[2]);
            // Once the panel closes, a drag turns the camera into the free view again.
            Assert.DoesNotContain(" btnNext ", GameRun.LastScreen(output));

            var seventh = new GameRun();
            // With six days signed two days ago, the next claim is the seventh day. It gives the
            // Vortex message and saves C.active6 as False.
            SignedBefore(seventh, 6, DateTime.Now.AddDays(-2));
            output = seventh.Play(Garage + "wait 1.5\nclick btnSign\nshow");
            Assert.Contains(": Log in 7 days to get Vortex", output);
            Assert.Contains("C.active6\tFalse", seventh.Saved("PreviewLabsPlayerPrefs.txt"));
        }

        [Fact]
        public void SettingsAreKeptAndShownAgainOnANewStart()
        {
            var run = new GameRun();
            // The first Play sets the values and closes the panel. The second Play on the same run
            // is the new start that reads them back.
            run.Play(Garage + "click btnSet\nslide musicSlider 0.3\nslide soundSlider 0.6\nclick btnInCar\nclick btnClose");
            var output = run.Play(Garage + "click btnSet\nshow");
            Assert.Contains("musicSlider: 0.3\nsoundSlider: 0.6", output);
            // The in-car view is kept (1), and the marker goes on the other button, btnOutCar.
            Assert.Contains("INT_CAMERATYPE\t1", run.Saved("PreviewLabsPlayerPrefs.txt"));
            Assert.Contains("imgNoSet1: [marker] at (740.0, 260.0)", output);
        }

        [Fact]
        public void TheChosenLanguageShowsItsFlagAndSurvivesANewStart()
        {
            var run = new GameRun();
            // No garage prefix is used: the language button is clicked on the first screen. The
            // first shown screen lists btnLgGerman, and after the choice the list is gone.
            var output = run.Play("click btnSelecteLanguage\nshow\nclick btnLgGerman\nshow");
            Assert.Contains(" btnLgGerman ", output.Split("== Garage ==")[1]);
            Assert.Contains("imgCurrentLanguage: [flagGerman]", GameRun.LastScreen(output));
            Assert.DoesNotContain("btnLgGerman", GameRun.LastScreen(output));
            // A fresh Play with only "show" still shows the German flag, so the choice was saved.
            Assert.Contains("imgCurrentLanguage: [flagGerman]", run.Play("show"));
        }

        [Fact]
        public void TheWebButtonOpensTheAddressAndExitEndsTheGame()
        {
            // After exit the final show prints no garage header.
            var output = new GameRun().Play("click btnOpenWeb\nclick btnExit\nshow");
            Assert.Contains("OpenURL: https://www.racing-games.example/", output);
            Assert.Contains("Android: tuichu", output);
            Assert.DoesNotContain("== Garage ==", output);
        }
    }
}
