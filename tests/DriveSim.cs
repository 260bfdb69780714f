using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MyDrive.Tests
{
    /// <summary>
    /// Runs stubs/drive/drivesim for one model on a fresh link in a temporary folder; Stop ends it
    /// the way a user does (SIGTERM), which also removes the link.
    /// </summary>
    public sealed class DriveSim : IDisposable
    {
        public readonly string Link;
        private readonly Process process;

        public DriveSim(string model)
        {
            string dir = Path.Combine(Path.GetTempPath(), "drivesim-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Link = Path.Combine(dir, "ttyUSB0");
            process = Process.Start(new ProcessStartInfo(Find("stubs/drive/drivesim"), model + " " + Link)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            string line = process.StandardOutput.ReadLine();
            Assert.True(line != null && line.Contains("ready"), "drivesim did not start: " + line);
        }

        public static string Find(string relativePath)
        {
            for (DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
                if (File.Exists(Path.Combine(dir.FullName, relativePath)))
                    return Path.Combine(dir.FullName, relativePath);
            throw new FileNotFoundException(relativePath);
        }

        public void Stop()
        {
            if (process.HasExited) return;
            Process.Start("kill", "-TERM " + process.Id).WaitForExit();
            process.WaitForExit(5000);
        }

        /// <summary>Freezes the drive, so that it stops answering until Resume.</summary>
        public void Pause() { Process.Start("kill", "-STOP " + process.Id).WaitForExit(); }

        public void Resume() { Process.Start("kill", "-CONT " + process.Id).WaitForExit(); }

        public void Dispose()
        {
            Stop();
        }

        /// <summary>Waits until the condition holds or the time is up; returns the last result.</summary>
        public static bool WaitFor(Func<bool> condition, int timeoutMs = 5000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!condition())
            {
                if (sw.ElapsedMilliseconds > timeoutMs) return condition();
                Thread.Sleep(50);
            }
            return true;
        }
    }
}
