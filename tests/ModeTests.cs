/*
 * Checks the limit-time, elimination and exam race modes of a tutored run. Map builds the input
 * that goes from the garage to a map card and then waits for the race to start. Opened saves
 * MAP_LOCKED plus the map number as False before any Play, so that card can be chosen. Race
 * screens are headed "== 1 ==" or "== 3 ==", and results are read from the last screen.
 */
using Xunit;

namespace Water.Tests
{
    /// <summary>The other race modes: limit time, elimination and the exam.</summary>
    public class ModeTests
    {
        /// <summary>
        /// The card number becomes the btnClick# suffix, and the 3-second wait lets the race get
        /// under way.
        /// </summary>
        static string Map(int card) { return "click btnPlay\nwait 1\nclick btnNext\nwait 0.5\nclick btnClick#" + card + "\nwait 3\n"; }

        static GameRun Opened(string map)
        {
            var run = GameRun.Tutored();
            run.SavePreviewLabs("MAP_LOCKED" + map, "False");
            return run;
        }

        [Fact]
        public void LimitTimeShowsTheLimitAndPastItTheRaceIsLost()
        {
            // With no tilt the car is not steered round, so after 44.3 more seconds the 45-second
            // limit passes. The results show Fail and a time of exactly 00:45.0.
            var output = Opened("1").Play(Map(1) + "show\nwait 44.3\nshow\nwait 3\nclick btnNext\nwait 2\nshow");
            Assert.Contains("txtOneStar: 00:45:00", output.Split("== 1 ==")[1]);
            Assert.Contains("txtPlayerOutTime: Out", output.Split("== 1 ==")[2]);
            var results = GameRun.LastScreen(output);
            Assert.Contains("txtFirstPass: Fail", results);
            Assert.Contains("txtTime: 00:45.0", results);
        }

        [Fact]
        public void LimitTimeStarsFollowTheTimeAgainstTheLimits()
        {
            var output = Opened("1").Play(Map(1) + "tilt 0.1\nwait 40\nclick btnNext\nwait 2\nshow");
            var results = GameRun.LastScreen(output);
            // With a 0.1 tilt the finishing time falls between 00:15 and 00:24, and that earns all
            // three stars.
            Assert.Matches("txtTime: 00:(1[5-9]|2[0-4])", results);
            Assert.Contains("star0: [star]\nstar1: [star]\nstar2: [star]", results);
        }

        [Fact]
        public void EliminationKnocksOutTheLastCarAndThePlayerWhenLast()
        {
            // A nitro start followed by 16 half-second shows gives eight seconds of samples. In
            // that time another racer is knocked out, and the player, whose name is 你, never is.
            var leading = "tilt 0.1\ndown btnNosG\nup btnNosG\nwait 5\nshow\n";
            for (int i = 0; i < 16; i++) leading += "wait 0.5\nshow\n";
            var output = Opened("2").Play(Map(2) + leading);
            Assert.Contains("txtNexteltminationTime: ", output);
            Assert.Matches("txtOut: \\w+ Out", output);
            Assert.DoesNotContain("txtOut: 你 Out", output);

            // Giving no input for 10.5 seconds leaves the player last, so the player is the one
            // knocked out and the race is a Fail.
            var last = "wait 10.5\n";
            for (int i = 0; i < 8; i++) last += "wait 0.5\nshow\n";
            output = Opened("2").Play(Map(2) + last + "wait 3\nclick btnNext\nwait 2\nshow");
            Assert.Contains("txtOut: 你 Out", output);
            Assert.Contains("txtFirstPass: Fail", GameRun.LastScreen(output));
        }

        [Fact]
        public void APlayerKnockedOutWhileAheadOfOthersLosesTheRace()
        {
            var run = Opened("2");
            // The player leads for 24 seconds, then brakes for 28 seconds. They finish rank 3 with
            // a Fail, and EPISODE_LOCKED1 is never saved as False.
            var output = run.Play(Map(2) + "tilt 0.1\ndown btnNosG\nup btnNosG\nwait 24\ntilt 0\ndown btnBrakeG\nwait 28\nclick btnNext\nwait 2\nshow");
            var results = GameRun.LastScreen(output);
            Assert.Contains("txtRank: 3", results);
            Assert.Contains("txtFirstPass: Fail", results);
            Assert.DoesNotContain("EPISODE_LOCKED1\tFalse", run.Saved("PreviewLabsPlayerPrefs.txt"));
        }

        [Fact]
        public void TheFirstEpisodesExamIsOfferedWhileAMapIsLockedAndPassingItOpensTheMaps()
        {
            var run = GameRun.Tutored();
            // The first shown garage screen offers the exam at a price of 3000. After a pass and
            // Continue, the map screen shows Harbour Coast with card #3 unlocked and no btnExam.
            var output = run.Play("click btnPlay\nwait 1\nclick btnNext\nwait 0.5\nshow\nclick btnExam\nwait 3\n"
                + "tilt 0.1\ndown btnNosG\nup btnNosG\nwait 40\nclick btnNext\nwait 1\nshow\nwait 1\nclick btnContinue\nwait 1\nshow");
            Assert.Contains("txtExamPrice: 3000", output.Split("== Garage ==")[1]);
            Assert.Contains(": You've passed the exam", output, System.StringComparison.OrdinalIgnoreCase);
            var map = GameRun.LastScreen(output);
            Assert.Contains("txtEpisodeName: Harbour Coast", map);
            Assert.Contains("mapCard(Clone)#3: [unlocked]", map);
            Assert.DoesNotContain("btnExam", map);
        }

        [Fact]
        public void ALockedEpisodesExamIsPaidForAndPassingItOpensTheEpisode()
        {
            var run = GameRun.Tutored();
            // btnNextEpisode moves to the locked episode before the exam. Its race has the "== 3
            // ==" header and two laps.
            var output = run.Play("click btnPlay\nwait 1\nclick btnNext\nwait 0.5\nclick btnNextEpisode\nclick btnExam\nwait 3\nshow\n"
                + "tilt 0.1\ndown btnNosG\nup btnNosG\nwait 60\nclick btnNext\nwait 1\nshow\nwait 1\nclick btnContinue\nwait 1\nshow");
            Assert.Contains("== 3 ==", output);
            Assert.Contains("txtLapNum: /2", output);
            Assert.Contains(": You've passed the exam", output, System.StringComparison.OrdinalIgnoreCase);
            var map = GameRun.LastScreen(output);
            Assert.Contains("txtEpisodeName: Canyon Rush", map);
            Assert.Contains("mapCard(Clone)#2: [unlocked]", map);
            // After the exam is paid and passed, 10 tickets remain in the saved file.
            Assert.Contains("STR_TICKETS\t10", run.Saved("PreviewLabsPlayerPrefs.txt"));
        }
    }
}
