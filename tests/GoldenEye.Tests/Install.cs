/*
 * Sets up a separate GoldenEye process for the start tests. The constructor makes a fresh
 * temporary folder and copies the built program and the System assemblies into it. ServerFile
 * places files in the fixed server folder, dated one hour ahead. Start launches the copy under
 * mono and keeps the process, and Run executes a helper program and returns its output. Dispose
 * kills a copy that is still running, removes only the server files it wrote and deletes its own
 * temporary root.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace GoldenEye.Tests
{
    /// <summary>
    /// A copy of the built GoldenEye.exe in a folder of its own, started as a user starts it (mono,
    /// MONO_IOMAP=all), against the local folder that stands in for the file server.
    /// </summary>
    sealed class Install : IDisposable
    {
        /// <summary>
        /// This folder is created on the local disk if it is missing and is kept between tests;
        /// only the files written through ServerFile are removed from it.
        /// </summary>
        public const string Server = "/fileserver.example/software/Company software/Released/GoldenEye";
        private readonly string _Root = Path.Combine(Path.GetTempPath(), "GoldenEyeTest" + Guid.NewGuid().ToString("N"));
        private readonly List<string> _ServerFiles = new List<string>();
        private Process _Program;
        public readonly string Folder;

        public Install(string subfolder)
        {
            Folder = Path.Combine(_Root, subfolder);
            Directory.CreateDirectory(Folder);
            Directory.CreateDirectory(Server);
            string bin = Path.GetDirectoryName(typeof(GoldenEye).Assembly.Location);
            // The pattern takes every file whose name starts with GoldenEye.exe, not only the exe
            // itself.
            foreach (string file in Directory.GetFiles(bin, "GoldenEye.exe*").Concat(Directory.GetFiles(bin, "System.*.dll")))
                File.Copy(file, Path.Combine(Folder, Path.GetFileName(file)));
        }

        /// <summary>Puts a file on the server that is newer than the program's own.</summary>
        public void ServerFile(string name, string text)
        {
            string path = Path.Combine(Server, name);
            File.WriteAllText(path, text);
            // One hour ahead, so the server file is later than any file just copied into the
            // install.
            File.SetLastWriteTimeUtc(path, DateTime.UtcNow.AddHours(1));
            _ServerFiles.Add(path);
        }

        public Process Start(string args)
        {
            // The exe path is quoted because the folder path may hold spaces; UseShellExecute must
            // be false for the environment variable below to reach the process.
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(Folder, "GoldenEye.exe") + "\" " + args) { UseShellExecute = false };
            // MONO_IOMAP=all lets Mono resolve paths whatever their letter case and with
            // backslashes.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            return _Program = Process.Start(info);
        }

        public static string Run(string program, string args)
        {
            using (Process p = Process.Start(new ProcessStartInfo(program, args) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                // A helper that hangs is killed after ten seconds and the test fails, instead of
                // the run being blocked.
                bool ended = p.WaitForExit(10000);
                if (!ended)
                    p.Kill();
                Assert.True(ended);
                return p.StandardOutput.ReadToEnd();
            }
        }

        public void Dispose()
        {
            if (_Program != null && !_Program.HasExited)
                _Program.Kill();
            foreach (string path in _ServerFiles)
                File.Delete(path);
            Directory.Delete(_Root, true);
        }
    }
}
