/*
 * Checks the first screens of a fresh run: the menu, the garage with its starting balances and the
 * upgrade page of the current car.
 */
using Xunit;

namespace Water.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheGarageShowsTheMenuThenTheCurrentCarWithTheBalances()
        {
            // The fresh-run balances of 5000 coins, 20 tickets and 3 nitro are the starting point
            // the shop and reward tests count from.
            var output = new GameRun().Play("show\nclick btnPlay\nwait 1\nshow\nclick btnUp\nwait 1\nshow");
            Assert.Contains("imgCurrentLanguage: [flagEnglish]", output);
            Assert.Contains("buttons: btnPlay", output);
            Assert.Contains("txtPlayerCoins: 5000", output);
            Assert.Contains("txtPlayerTickets: 20", output);
            Assert.Contains("txtPlayerNos: 3", output);
            Assert.Contains("imgUpSpeed: 38%", output);
            // The last screen, after btnUp, is the upgrade page: Falcon at level C with a speed of
            // 225.
            var upgrade = GameRun.LastScreen(output);
            Assert.Contains("txtCarName: Falcon", upgrade);
            Assert.Contains("imgLevel: [C]", upgrade);
            Assert.Contains("txtCurrentSpeed: 225", upgrade);
        }
    }
}
