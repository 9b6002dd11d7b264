/*
 * Walks from the menu through the garage to the map screen and checks its episode and map cards,
 * the episode arrows and exam offer, and the loading screen that an open map passes through. Cards
 * are clones, printed as mapCard(Clone) with #n added for later copies.
 */
using Xunit;

namespace Water.Tests
{
    /// <summary>The map screen (MapView with MapSelect cards) and the loading screen.</summary>
    public class MapTests
    {
        /// <summary>
        /// btnNext in the garage opens the map screen, still printed under "== Garage ==".
        /// </summary>
        const string MapScreen = "click btnPlay\nwait 1\nclick btnNext\nwait 0.5\n";

        [Fact]
        public void TheFirstEpisodeShowsItsMapsWithOnlyTheFirstOpenAndALockedCardDoesNothing()
        {
            var output = new GameRun().Play(MapScreen + "show\nclick btnClick#1\nwait 0.5\nshow");
            var screen = output.Split("== Garage ==")[1];
            Assert.Contains("txtEpisodeName: Harbour Coast", screen);
            Assert.Contains("mapCard(Clone): [unlocked]\nmapSprite: [Maps/0]\nlevelName: Harbour Sprint\nsceneName: Classics", screen);
            Assert.Contains("mapCard(Clone)#1: [locked]", screen);
            Assert.Contains("mapCard(Clone)#3: [locked]", screen);
            // The button list of the first show, the text before the first "> ", must end with
            // btnClick btnExam.
            Assert.EndsWith(" btnClick btnExam\n", screen.Substring(0, screen.IndexOf("> ", System.StringComparison.Ordinal)));
            // The locked second card is clicked by its #1 name; the host reports it not
            // interactable, and the screen stays in the Garage scene.
            Assert.Contains("btnClick#1 is not interactable", output);
            Assert.Contains("== Garage ==", GameRun.LastScreen(output));
        }

        [Fact]
        public void TheArrowsMoveBetweenEpisodesAndALockedEpisodeOffersItsExam()
        {
            var output = new GameRun().Play(MapScreen + "click btnNextEpisode\nshow\nclick btnPreEpisode\nshow");
            var next = output.Split("== Garage ==")[1];
            Assert.Contains("mapCard(Clone): [locked]", next);
            Assert.DoesNotContain("[unlocked]", next);
            Assert.Contains("txtExamPrice: 10", next);
            Assert.Contains(" btnExam", next);
            // On the next episode every card is locked, an exam costing 10 is offered and the
            // forward arrow is no longer listed.
            Assert.DoesNotContain("btnNextEpisode", next);
            var back = GameRun.LastScreen(output);
            Assert.Contains("txtEpisodeName: Harbour Coast", back);
        }

        [Fact]
        public void AnOpenMapStartsThroughTheLoadingScreenAndReachesItsRaceScene()
        {
            // Tutored marks the guide done, so the card starts a normal race: at 0.2 seconds the
            // loading screen shows the map's details and a progress from 1 to 99 percent, and 3
            // seconds later the scene named 0 is shown.
            var output = GameRun.Tutored().Play(MapScreen + "click btnClick\nwait 0.2\nshow\nwait 3\nshow");
            var loading = output.Split("== Loading ==")[1];
            Assert.Contains("txtName: Harbour Sprint", loading);
            Assert.Contains("txtDesc: Race one lap", loading);
            Assert.Contains("txtPrice: 800", loading);
            Assert.Matches("txtTs: .+", loading);
            Assert.Matches("txtJindu: [1-9][0-9]?%", loading);
            Assert.StartsWith("== 0 ==", GameRun.LastScreen(output));
        }
    }
}
