/*
 * Photo mode exists only when TestBuild is set before Play, and it is entered from btnScreenShot.
 * Each drag changes one part of the camera line: TouchMove moves position z from 121.5 to 129.6,
 * TouchRotate moves yaw from 0 to 20, and RollWheel moves roll from 180 to 315. Continue returns
 * to the race with btnScreenShot shown, and a normal tutored run has no such button.
 */
using Xunit;

namespace Water.Tests
{
    /// <summary>The photo mode of test builds.</summary>
    public class PhotoTests
    {
        [Fact]
        public void ATestBuildsPhotoModeMovesTurnsAndRollsItsCameraThenReturnsToTheRace()
        {
            var run = GameRun.Tutored();
            // The flag must be set before Play, because the final check shows a run without it has
            // no btnScreenShot.
            run.TestBuild = true;
            var output = run.Play(RaceTests.FirstMap + "wait 1\nclick btnScreenShot\nwait 0.5\nshow\n"
                + "down TouchMove\ndrag TouchMove 0 80\nwait 1\nup TouchMove\nshow\ndown TouchRotate\ndrag TouchRotate 100 0\nup TouchRotate\nshow\n"
                + "down RollWheel\ndrag RollWheel 60 60\nwait 0.1\nshow\nclick btnContinue\nwait 0.5\nshow");
            var screens = output.Split("== 0 ==");
            Assert.Contains("buttons: btnContinue\n", screens[1]);
            Assert.Matches("camera: \\(-22.8, 2.0, 121.5\\) \\(0.0, 0.0, 180.0\\)", screens[1]);
            Assert.Matches("camera: \\(-22.8, 2.0, 129.6\\) \\(0.0, 0.0, 180.0\\)", screens[2]);
            Assert.Matches("camera: \\(-22.8, 2.0, 129.6\\) \\(0.0, 20.0, 180.0\\)", screens[3]);
            Assert.Matches("camera: \\(-22.8, 2.0, 129.6\\) \\(0.0, 20.0, 315.0\\)", screens[4]);
            Assert.Contains(" btnScreenShot ", screens[5]);
            Assert.DoesNotContain("btnScreenShot", GameRun.Tutored().Play(RaceTests.FirstMap + "show"));
        }
    }
}
