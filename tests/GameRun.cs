// Runs the host as a player would: a fresh process on its own save folder, fed a script of typed
// commands; the test reads what it printed and what it saved.
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Water.Tests
{
    public sealed class GameRun
    {
        public readonly string Data = Path.Combine(Path.GetTempPath(), "water-" + Guid.NewGuid().ToString("N"));
        public bool TestBuild;

        public GameRun()
        {
            Directory.CreateDirectory(Data);
        }

        /// <summary>A save in which the tutorial is done, so the first map is a normal race.</summary>
        public static GameRun Tutored()
        {
            var run = new GameRun();
            run.SavePreviewLabs("STR_GUIDE_ED", "True");
            return run;
        }

        public void SavePreviewLabs(string key, string value)
        {
            File.AppendAllText(Path.Combine(Data, "PreviewLabsPlayerPrefs.txt"), key + "\t" + value + "\n");
        }

        public string Saved(string file) { return File.ReadAllText(Path.Combine(Data, file)); }

        /// <summary>Plays the commands (one a line) and returns the output; no exception may be printed.</summary>
        public string Play(string commands)
        {
            var host = Path.Combine(AppContext.BaseDirectory, "host.dll");
            var start = new ProcessStartInfo("dotnet", "\"" + host + "\" --data \"" + Data + "\"" + (TestBuild ? " --test" : ""))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                StandardOutputEncoding = System.Text.Encoding.UTF8,
                UseShellExecute = false,
            };
            using (var process = Process.Start(start))
            {
                process.StandardInput.Write(commands.Replace("\r", "") + "\nquit\n");
                process.StandardInput.Close();
                var output = process.StandardOutput.ReadToEndAsync();
                Assert.True(process.WaitForExit(120000), "the game did not end");
                Assert.DoesNotContain("Exception", output.Result);
                return output.Result;
            }
        }

        /// <summary>The lines of the last `show` in the output.</summary>
        public static string LastScreen(string output)
        {
            return output.Substring(output.LastIndexOf("== ", StringComparison.Ordinal));
        }
    }
}
