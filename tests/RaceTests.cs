/*
 * Runs classic-mode races from the first map card to the results on tutored runs. Each input is
 * FirstMap plus tilt, touch and wait steps, and screens are split on the race header "== 0 ==" and
 * the garage header. Yaw and Speed pull numbers out of shown screens so steering, braking and
 * boost can be compared between screens. Rewards and unlocks are read back from the saved
 * PreviewLabsPlayerPrefs.txt.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Water.Tests
{
    /// <summary>A race of the classic mode from the map screen to the results, its HUD and its controls.</summary>
    public class RaceTests
    {
        /// <summary>From the start to the first map's race; the tilt that keeps the car round the track wins it.</summary>
        public const string FirstMap = "click btnPlay\nwait 1\nclick btnNext\nwait 0.5\nclick btnClick\nwait 3\n";
        /// <summary>
        /// Results presses Next, waits for the results screen and shows it.
        /// </summary>
        const string Results = "click btnNext\nwait 2\nshow\n";

        [Fact]
        public void AWonRaceScoresStarsPaysTheRewardAndOpensTheNextMap()
        {
            var run = GameRun.Tutored();
            // The 17.85-second sample catches the win badge after the moving banner has gone.
            // After the free coins and Continue, coins go from 5000 to 6000 and nitro from 3 to 6,
            // and the saved MAP_STAR0 is 3.
            var output = run.Play(FirstMap + "tilt 0.1\nwait 17.85\nshow\nwait 22.15\n" + Results + "wait 1\nclick btnGetFreeCoins\nclick btnContinue\nwait 1\nshow\nclick btnBack\nwait 0.5\nshow");
            // The banner has slid by and gone while the win badge is still shown.
            var screens = output.Split("== 0 ==");
            Assert.Contains("settleAni: [success]", screens[1]);
            Assert.DoesNotContain("moveAni", screens[1]);
            var results = screens[2];
            Assert.Contains("txtRank: 1", results);
            Assert.Contains("star0: [star]\nstar1: [star]\nstar2: [star]", results);
            Assert.Contains("imgRank: [first]", results);
            Assert.Contains("txtAllRecond: 1000", output);
            // After Continue, the map screen is the first one under the garage header. It shows
            // three bright stars for the first card, and the next card is unlocked.
            var map = output.Split("== Garage ==")[1];
            Assert.Contains("mapCard(Clone): [unlocked]", map);
            Assert.Matches("txtBestTime: 00:1[0-9]\\.[0-9]{2}\nstar0: \\[brightStar\\]\nstar1: \\[brightStar\\]\nstar2: \\[brightStar\\]", map);
            Assert.Contains("mapCard(Clone)#1: [unlocked]", map);
            Assert.Contains("txtPlayerCoins: 6000\ntxtPlayerTickets: 20\ntxtPlayerNos: 6", GameRun.LastScreen(output));
            var saved = run.Saved("PreviewLabsPlayerPrefs.txt");
            Assert.Contains("STR_COINS\t6000", saved);
            Assert.Contains("STR_NOS\t6", saved);
            Assert.Contains("MAP_STAR0\t3", saved);
        }

        [Fact]
        public void TheHudFollowsRankAndLapsAndTheResultsListEveryRacerAndLap()
        {
            var run = GameRun.Tutored();
            // With these two keys saved, the race has 7 cars and 2 laps, while the Run Again race
            // shows /6.
            run.SavePreviewLabs("EPISODE_LOCKED1", "False");
            run.SavePreviewLabs("MAP_LOCKED4", "False");
            var output = run.Play(FirstMap + "show\ntilt 0.1\ndown btnNosG\nup btnNosG\nwait 12\nshow\nwait 12\nshow\nwait 20\n" + Results);
            var screens = output.Split("== 0 ==");
            Assert.Contains("txtRank: 7\ntxtCarsNum: /7\ntxtLap: 1\ntxtLapNum: /2", screens[1]);
            Assert.Contains("txtRank: 1\ntxtCarsNum: /7\ntxtLap: 1", screens[2]);
            Assert.Contains("txtLap: 2\ntxtLapNum: /2", screens[3]);
            Assert.Contains("imgFuel: 0%", screens[3]);
            Assert.Contains(" btnFullG", screens[3]);
            var results = screens[4];
            Assert.Contains("playername: 你", results);
            // The regex counts carname lines with or without a #digit suffix, and the count must
            // equal the 7 in txtCarsNum.
            Assert.Equal(7, Regex.Matches(results, "(?m)^carname(#\\d)?: ").Count);
            Assert.Contains("lap: Lap1", results);
            Assert.Contains("lap#1: Lap2", results);
        }

        [Fact]
        public void RunAgainPaysAndRestartsAndALostRacePaysNothingFromTheWinBefore()
        {
            var run = GameRun.Tutored();
            // After a win, Run Again starts the race over. The softer 0.05 tilt then loses it, and
            // coins stay at the 6000 from the win.
            var output = run.Play(FirstMap + "tilt 0.1\nwait 40\n" + Results + "wait 1\nclick btnRunAgain\nwait 1\nshow\ntilt 0.05\nwait 50\n" + Results + "click btnContinue\nwait 1");
            Assert.Contains("txtRank: 6\ntxtCarsNum: /6\ntxtLap: 1", output);
            Assert.Contains("txtFirstPass: Fail", output);
            Assert.Contains("STR_COINS\t6000", run.Saved("PreviewLabsPlayerPrefs.txt"));
        }

        [Fact]
        public void DrivingTheWrongWayShowsTheWarningThenPutsTheCarBackOnTheTrack()
        {
            // A full reverse tilt for 1.6 seconds brings up the wrong-way image. The car is then
            // set back on the track, which the last screen's camera line shows as z between 110
            // and 129 and a rotation of (7.1, 90.0, 0.0).
            var output = GameRun.Tutored().Play(FirstMap + "wait 2\ntilt -1\nwait 1.6\ntilt 0\nwait 2.1\nshow\nwait 0.5\nshow\nwait 2\nshow");
            Assert.Contains("imgNixing: [wrongWay]", output);
            Assert.Matches("camera: \\([-0-9. ]+, 2.0, 1[12][0-9]\\.[0-9]\\) \\(7.1, 90.0, 0.0\\)", GameRun.LastScreen(output));
        }

        /// <summary>
        /// Takes the middle value of the camera's rotation triple and parses it with the invariant
        /// culture, so the decimal point parses under any locale.
        /// </summary>
        static float Yaw(string screen) { return float.Parse(Regex.Match(screen, "camera: \\(.*?\\) \\([-0-9.]+, ([-0-9.]+),").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture); }
        static int Speed(string screen) { return int.Parse(Regex.Match(screen, "txtCurrentSpeed: (\\d+)").Groups[1].Value); }

        [Fact]
        public void TheArrowsSteerTheBoostSpeedsUpBrakingSlowsAndTheCameraSwitches()
        {
            // btnControll switches to the arrow controls, which replace btnBrakeG. Holding right
            // for half a second raises yaw by more than 10, braking for a second cuts speed by
            // more than 30, and two seconds of boost use fuel and lift speed above the coasting
            // screen.
            var output = GameRun.Tutored().Play(FirstMap + "wait 2\nclick btnControll\nshow\ndown btnSteerRight\nwait 0.5\nup btnSteerRight\nwait 2\nshow\n"
                + "down btnBrakeA1\nwait 1\nshow\nup btnBrakeA1\ndown btnNosA1\nwait 2\nshow\nclick btnCamera\nwait 0.5\nshow");
            var screens = output.Split("== 0 ==");
            Assert.Contains(" btnSteerLeft btnSteerRight ", screens[1]);
            Assert.DoesNotContain("btnBrakeG", screens[1]);
            Assert.True(Yaw(screens[2]) > Yaw(screens[1]) + 10);
            Assert.True(Speed(screens[3]) < Speed(screens[2]) - 30);
            Assert.Matches("imgFuel: ([0-9]|[1-9][0-9])%", screens[4]);
            Assert.True(Speed(screens[4]) > Speed(screens[2]));
            // After btnCamera the camera line contains a 1.5 value, which marks the switched view.
            Assert.Contains(", 1.5, ", screens[5]);
        }

        [Fact]
        public void ADriftRefillsTheEmptyFuelAndEndsWithTheBrake()
        {
            var run = GameRun.Tutored();
            run.SavePreviewLabs("EPISODE_LOCKED1", "False");
            run.SavePreviewLabs("MAP_LOCKED4", "False");
            // Twelve seconds of nitro empty the fuel. A 0.3 tilt with the brake held for two
            // seconds refills it into the 30s. With the brake released, two screens a second apart
            // show the same fuel, so the refill stops.
            var output = run.Play(FirstMap + "tilt 0.1\ndown btnNosG\nup btnNosG\nwait 12\nshow\ntilt 0.3\ndown btnBrakeG\nwait 2\nshow\nup btnBrakeG\ntilt 0.1\nwait 1\nshow\nwait 1\nshow");
            var screens = output.Split("== 0 ==");
            Assert.Contains("imgFuel: 0%", screens[1]);
            Assert.Matches("imgFuel: 3[0-9]%", screens[2]);
            Assert.Equal(Regex.Match(screens[3], "imgFuel: \\d+").Value, Regex.Match(screens[4], "imgFuel: \\d+").Value);
        }
    }
}
