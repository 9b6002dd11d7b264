/*
 * Drives the garage through the host with one typed script per test, then checks the printed
 * screens and the saved prefs file. Each show prints a block headed by its scene, and the menu,
 * garage and map screens all print under "== Garage ==", so after a split on that header
 * screens[n] is the n-th such show. A fresh save holds 5000 coins and btnGetFree adds 3000, and
 * the prices and balances below follow from that start. Tests that call Play twice on one GameRun
 * share its save folder, which is how saved progress is checked.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Water.Tests
{
    /// <summary>The garage (CarsView): switching, buying, upgrading and painting cars, free coins, toasts and saved progress.</summary>
    public class GarageTests
    {
        /// <summary>
        /// Clicking btnPlay on the menu and waiting one second opens the garage, where every test
        /// here starts.
        /// </summary>
        const string Garage = "click btnPlay\nwait 1\n";

        [Fact]
        public void NextAndPreviousGoRoundEveryCar()
        {
            // One btnNextCar reaches a car priced 8000 coins, seven in all land on Falcon, and one
            // btnPreCar back from there shows a car priced 300 diamonds, so these figures fix the
            // order of the cars.
            var output = new GameRun().Play(Garage + "click btnNextCar\nshow\n"
                + "click btnNextCar\nclick btnNextCar\nclick btnNextCar\nclick btnNextCar\nclick btnNextCar\nclick btnNextCar\nclick btnUp\nwait 0.5\nshow\n"
                + "click btnBack\nclick btnPreCar\nshow");
            var screens = output.Split("== Garage ==");
            // The newline in the expected text requires imgCarPrice to be printed on the line
            // right after txtCarCoin.
            Assert.Contains("txtCarCoin: 8000\nimgCarPrice: [coin]", screens[1]);
            Assert.Contains("txtCarName: Falcon", screens[2]);
            Assert.Contains("txtCarCoin: 300\nimgCarPrice: [diamond]", screens[3]);
        }

        [Fact]
        public void FreeCoinsAdd3000()
        {
            var output = new GameRun().Play(Garage + "click btnGetFree\nshow");
            Assert.Contains("txtPlayerCoins: 8000", output);
        }

        [Fact]
        public void BuyingACarPaysItsPriceAndUnlocksItForGood()
        {
            var run = new GameRun();
            // The second car costs 8000, exactly 5000 plus one free 3000, so the purchase leaves 0
            // coins.
            var output = run.Play(Garage + "click btnNextCar\nclick btnGetFree\nclick btnBuyCar\nshow");
            var screen = GameRun.LastScreen(output);
            Assert.Contains("txtPlayerCoins: 0", screen);
            Assert.Contains("Viper unlocked!", screen);
            Assert.Contains(" btnNext ", screen);
            // Saved lines are key, tab, value, as GameRun writes them; after the buy the entry
            // C.active1 must read False.
            Assert.Contains("C.active1\tFalse", run.Saved("PreviewLabsPlayerPrefs.txt"));
        }

        [Fact]
        public void ShortOfMoneyTheDialogOffersTheShopPageOfThatCurrency()
        {
            // 5000 coins fall short of the second car's 8000, so its dialog's btnBuy opens the
            // shop on the coins page; two more btnNextCar reach a car priced in diamonds, whose
            // dialog opens the diamonds page.
            var output = new GameRun().Play(Garage + "click btnNextCar\nclick btnBuyCar\nshow\nclick btnBuy\nshow\n"
                + "click btnBack\nclick btnNextCar\nclick btnNextCar\nclick btnBuyCar\nclick btnBuy\nshow");
            var screens = output.Split("== Garage ==");
            Assert.Contains("txtMessageTanKuang: Insufficient Coins. Want to buy some?", screens[1]);
            Assert.Contains("btnShowCoins: [selected]", screens[2]);
            Assert.Contains("btnShowDiamond: [selected]", screens[3]);
            // The balance is still 5000, so neither refused purchase took any coins.
            Assert.Contains("txtPlayerCoins: 5000", screens[3]);
        }

        [Fact]
        public void UpgradesRaiseOneLevelForTheirPriceUpToTheTopAndNotOnALockedCar()
        {
            var run = new GameRun();
            // Three grants make 14000 and the first speed upgrade costs 800, leaving 13200. Speed
            // rises 10.5 a level, so 235.5 to 277.5 is four steps to level 5, the top; of the five
            // further clicks the last is refused.
            var output = run.Play(Garage + "click btnGetFree\nclick btnGetFree\nclick btnGetFree\nclick btnUp\nwait 0.5\nclick btnUpSpeed\nshow\n"
                + "click btnUpSpeed\nclick btnUpSpeed\nclick btnUpSpeed\nclick btnUpSpeed\nclick btnUpSpeed\nshow\n"
                + "click btnBack\nwait 0.5\nclick btnNextCar\nclick btnUp\nshow");
            var screens = output.Split("== Garage ==");
            Assert.Contains("txtPlayerCoins: 13200", screens[1]);
            Assert.Contains("txtCurrentSpeed: 235.5\ntxtNextSpeed: 246\ntxtSpeedUpCoins: 1100", screens[1]);
            Assert.Contains("txtCurrentSpeed: 277.5\ntxtNextSpeed: Max\ntxtSpeedUpCoins: Max", screens[2]);
            Assert.Contains(": Highest Level", screens[2]);
            // After btnBack and btnNextCar the garage shows a car not yet bought, whose upgrade
            // panel reads Locked and shows no speed figures.
            Assert.Contains(": Locked", screens[3]);
            Assert.DoesNotContain("txtCurrentSpeed", screens[3]);
            Assert.Contains("INT_SPEEDLEVEL0\t5", run.Saved("PreviewLabsPlayerPrefs.txt"));
        }

        [Fact]
        public void PaintBuysALockedColourSavesAPickedOwnedColourAndRestoresTheFirst()
        {
            var run = new GameRun();
            // One grant makes 8000 and colour 5 costs 1000, leaving 7000; the padlocks are counted
            // on the second show, with the colour layer reopened.
            var output = run.Play(Garage + "click btnGetFree\nclick btnColor\nwait 0.5\nclick btnColor5\nclick btnApplyColor\nshow\n"
                + "click btnColor\nwait 0.5\nshow\nclick btnColor3\nclick btnApplyColor\nclick btnColor\nwait 0.5\nclick btnColor5");
            Assert.Contains("txtPlayerCoins: 7000", output);
            Assert.Contains(": Success!", output);
            // A padlock stays on each of the nine slots still to be bought.
            Assert.Equal(9, Regex.Matches(output.Split("== Garage ==")[2], "imgColorlocked(#\\d)?: \\[padlock\\]").Count);
            Assert.Contains("STR_COLOR0\t0,1,1,1", run.Saved("PreviewLabsPlayerPrefs.txt"));

            // A second Play on the same save: btnColorInit alone must write STR_COLOR0 back to
            // 1,0,0,1.
            run.Play(Garage + "click btnColor\nwait 0.5\nclick btnColorInit");
            Assert.Contains("STR_COLOR0\t1,0,0,1", run.Saved("PreviewLabsPlayerPrefs.txt"));
        }

        [Fact]
        public void ShortOfCoinsForPaintTheShopOpensOnTheCoinsPage()
        {
            // The four upgrades first bring the 5000 starting coins below the price of colour 1;
            // the first two speed upgrades alone cost 800 and 1100.
            var output = new GameRun().Play(Garage + "click btnUp\nwait 0.5\nclick btnUpSpeed\nclick btnUpSpeed\nclick btnUpSpeed\nclick btnUpBrake\n"
                + "click btnColor\nwait 0.5\nclick btnColor1\nclick btnApplyColor\nshow");
            var screen = GameRun.LastScreen(output);
            Assert.Contains("Not enough coins", screen, System.StringComparison.OrdinalIgnoreCase);
            Assert.Contains("btnShowCoins: [selected]", screen);
        }

        [Fact]
        public void BackClosesTheOpenLayerOrTheFreeCameraThenLeavesForTheMenu()
        {
            // The last btnBack reaches the menu, which still prints under "== Garage ==", so
            // screens[4] exists.
            var output = new GameRun().Play(Garage + "click btnUp\nwait 0.5\nclick btnBack\nwait 0.5\nshow\n"
                + "drag DragCamera 50 0\nshow\nclick btnBack\nwait 0.5\nshow\nclick btnBack\nwait 0.5\nshow");
            var screens = output.Split("== Garage ==");
            Assert.DoesNotContain("txtCurrentSpeed", screens[1]);
            Assert.Contains(" btnUp ", screens[1]);
            // In the free camera only btnBack and btnBonusStart are listed; leaving it brings back
            // the full button row.
            Assert.Contains("buttons: btnBack btnBonusStart", screens[2]);
            Assert.Contains("imgUpSpeed: 38%", screens[3]);
            Assert.Contains("buttons: btnBack btnSet btnShop", screens[3]);
            Assert.Contains(" btnGetFree btnBonus btnPreCar btnNextCar btnNext ", screens[3]);
            Assert.Contains("buttons: btnPlay", screens[4]);
        }

        [Fact]
        public void ToastsStillShowAfterAConfirmDialog()
        {
            // Cancelling the short-of-coins dialog must not keep the later btnGetFree toast from
            // showing.
            var output = new GameRun().Play(Garage + "click btnNextCar\nclick btnBuyCar\nclick btnCanel\nclick btnPreCar\nclick btnGetFree\nshow");
            Assert.Contains(": Get 3000Coins", GameRun.LastScreen(output));
        }

        [Fact]
        public void CarsLevelsColoursAndBalancesAreThereAfterANewStart()
        {
            var run = new GameRun();
            // Two grants make 11000 and Viper costs 8000, leaving 3000; one acceleration upgrade
            // and colour 2 on Viper take another 2100.
            run.Play(Garage + "click btnGetFree\nclick btnGetFree\nclick btnNextCar\nclick btnBuyCar\nclick btnUp\nwait 0.5\nclick btnUpAcc\n"
                + "click btnBack\nwait 0.5\nclick btnColor\nwait 0.5\nclick btnColor2\nclick btnApplyColor");
            var output = run.Play(Garage + "show\nclick btnNextCar\nclick btnUp\nwait 0.5\nshow");
            var screens = output.Split("== Garage ==");
            // 900 coins on the second run's first show means the balance was saved rather than
            // reset to 5000.
            Assert.Contains("txtPlayerCoins: 900", screens[1]);
            Assert.Contains(" btnNext ", screens[1]);
            Assert.Contains("txtCarName: Viper", screens[2]);
            Assert.Contains("txtAccUpCoins: 1550", screens[2]);
            // STR_COLOR1 is written for Viper, one btnNextCar from the start, as STR_COLOR0 is for
            // the first car.
            Assert.Contains("STR_COLOR1", run.Saved("PreviewLabsPlayerPrefs.txt"));
        }
    }
}
