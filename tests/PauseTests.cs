/*
 * Checks the in-race pause panel and the offer shown when nitro runs out, all starting from
 * RaceTests.FirstMap on a tutored run. Values saved through SavePreviewLabs before Play appear in
 * the pause panel, and changes made there are read back from PreviewLabsPlayerPrefs.txt. Screens
 * are split on the race header "== 0 ==".
 */
using Xunit;

namespace Water.Tests
{
    /// <summary>The pause panel and the out-of-nitro offer.</summary>
    public class PauseTests
    {
        [Fact]
        public void PauseFreezesTheRaceShowsTheSettingsAndResumeCountsDownBack()
        {
            var run = GameRun.Tutored();
            // The preset in-car camera and music volume must appear in the pause panel. Sound has
            // no preset here and is shown as 1.
            run.SavePreviewLabs("INT_CAMERATYPE", "1");
            run.SavePreviewLabs("FLOAT_MUSIC", "0.4");
            // Resume starts a countdown: count3 shows at 0.2 seconds and count2 at 0.6 seconds. At
            // 1.2 seconds the race timer reads 02: again.
            var output = run.Play(RaceTests.FirstMap + "wait 1.5\nclick btnPause\nwait 2\nshow\nclick btnResume\nwait 0.2\nshow\nwait 0.4\nshow\nwait 0.6\nshow");
            Assert.Contains("Android: zanting", output);
            var screens = output.Split("== 0 ==");
            Assert.Contains("musicSlider: 0.4\nsoundSlider: 1", screens[1]);
            Assert.Contains("imgNoSet1: [marker] at (740.0, 260.0)", screens[1]);
            Assert.Contains("buttons: btnResume btnMenu btnRestart", screens[1]);
            // The paused screen lists only its three buttons and hides the race HUD, so no txtRank
            // appears.
            Assert.DoesNotContain("txtRank", screens[1]);
            Assert.Contains("pauseAni: [count3]", screens[2]);
            Assert.Contains("pauseAni: [count2]", screens[3]);
            Assert.Contains("txtSecond: 02:", screens[4]);
        }

        [Fact]
        public void FromThePauseTheControlCameraAndVolumesChangeAndAreKept()
        {
            var run = GameRun.Tutored();
            // btnArrow switches to arrow steering (INT_CONTROLTYPE 1), and btnInCar switches to
            // the in-car camera. Each change is saved along with both volumes and still applies
            // after Resume.
            var output = run.Play(RaceTests.FirstMap + "click btnPause\nclick btnArrow\nclick btnInCar\nslide musicSlider 0.3\nslide soundSlider 0.7\nclick btnResume\nwait 1.5\nshow");
            Assert.Contains(" btnSteerLeft btnSteerRight ", GameRun.LastScreen(output));
            var saved = run.Saved("PreviewLabsPlayerPrefs.txt");
            Assert.Contains("INT_CONTROLTYPE\t1", saved);
            Assert.Contains("INT_CAMERATYPE\t1", saved);
            Assert.Contains("FLOAT_MUSIC\t0.3", saved);
            Assert.Contains("FLOAT_SOUND\t0.7", saved);
        }

        [Fact]
        public void RestartReloadsTheRaceAndMenuReturnsToTheGarage()
        {
            // Restart reloads the race: the rank is back at 6 and the timer text is gone. After
            // Menu, the last screen is the garage with btnUp.
            var output = GameRun.Tutored().Play(RaceTests.FirstMap + "wait 4\nclick btnPause\nclick btnRestart\nwait 0.5\nshow\nclick btnPause\nclick btnMenu\nwait 1\nshow");
            var restarted = output.Split("== 0 ==")[1];
            Assert.Contains("txtRank: 6", restarted);
            Assert.DoesNotContain("txtSecond", restarted);
            Assert.Contains(" btnUp ", GameRun.LastScreen(output));
        }

        [Fact]
        public void WithNoNitroLeftTheFullButtonOffersNitroForFreeOrForDiamonds()
        {
            var run = GameRun.Tutored();
            run.SavePreviewLabs("STR_NOS", "0");
            // STR_NOS is saved as 0 before the race, and a 26-second nitro hold is followed by a
            // press on the full button, which opens the offer. The free pick shows "Get 3 Nos",
            // while the diamond buys end on "Not enough diamonds". Afterwards the HUD shows 3 and
            // then X22, and the save holds 3 tickets and 22 nitro.
            var output = run.Play(RaceTests.FirstMap + "down btnNosG\nwait 26\ndown btnFullG\nshow\n"
                + "click btnGetFreeNos\nclick btnNos1\nclick btnNos2\nclick btnNos3\nshow\nclick btnNosResume\nwait 1.2\nshow\ndown btnFullG\nshow");
            var screens = output.Split("== 0 ==");
            Assert.Contains("buttons: btnGetFreeNos btnGetFreeNosP btnNosResume btnNos1 btnNos2 btnNos3", screens[1]);
            Assert.Contains(": Get 3 Nos", screens[2]);
            Assert.Contains(": Not enough diamonds", screens[2], System.StringComparison.OrdinalIgnoreCase);
            Assert.Contains("txtNos0: 3", screens[3]);
            Assert.Contains("txtNos0: X22", screens[4]);
            var saved = run.Saved("PreviewLabsPlayerPrefs.txt");
            Assert.Contains("STR_TICKETS\t3", saved);
            Assert.Contains("STR_NOS\t22", saved);
        }
    }
}
