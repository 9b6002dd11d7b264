/*
 * Plays the tutorial race on a new save, checking the hint shown after each control it teaches,
 * the results, and that STR_GUIDE_ED is saved as True, the key GameRun.Tutored sets to skip the
 * guide.
 */
using Xunit;

namespace Water.Tests
{
    /// <summary>The tutorial race of the Guide scene, the first race of a new save.</summary>
    public class GuideTests
    {
        [Fact]
        public void TheFirstRaceTeachesEveryControlEndsInTheResultsAndIsNotRepeated()
        {
            var run = new GameRun();
            // Each show follows the control it checks; the 40-second wait lets the race finish
            // before btnNext opens the results.
            var output = run.Play("click btnPlay\nwait 1\nclick btnNext\nwait 0.5\nclick btnClick\nwait 1\nshow\n"
                + "click btnG\nwait 2.5\nshow\ntilt 0.1\nwait 6\nshow\ndown btnFullG\nwait 1\nshow\ndown btnFullG\nwait 4\nshow\n"
                + "down btnBrakeG\nup btnBrakeG\nwait 4\nshow\ndown btnBrakeG\nwait 1\nup btnBrakeG\nwait 40\nclick btnNext\nwait 2\nshow\n"
                + "click btnContinue\nwait 1\nclick btnClick\nwait 0.5\nshow");
            // Seven shows print under "== Guide ==", the seventh being the results; the eighth,
            // after btnContinue, is under Loading and is read with LastScreen.
            var screens = output.Split("== Guide ==");
            Assert.Contains(" btnG btnA", screens[1]);
            Assert.Contains("txtDes: Tilt device to control direction", screens[2]);
            Assert.Contains("txtDes: Tap to use Nitro sprint", screens[3]);
            Assert.Contains("txtDes: Tap again to use", screens[4]);
            Assert.Matches("imgFuel: [0-9]{1,2}%", screens[4]);
            Assert.Contains("txtDes: Tap to brake or reserver", screens[5]);
            Assert.Contains("txtDes: Tilt device and brake gently to complete drift", screens[6]);
            Assert.Contains("txtRank: 1", screens[7]);
            Assert.Contains(" btnContinue", screens[7]);
            Assert.StartsWith("== Loading ==", GameRun.LastScreen(output));
            Assert.Contains("STR_GUIDE_ED\tTrue", run.Saved("PreviewLabsPlayerPrefs.txt"));
        }
    }
}
