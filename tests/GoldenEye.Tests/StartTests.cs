/*
 * Checks what GoldenEye does when it starts. Through App it checks the form's contents, the log
 * and the command line inside the test process. Through Install it runs separate mono processes
 * for the path check and for the two update paths. Those separate-process tests can only watch
 * side effects: a window found by xdotool, files appearing beside the program, or the exit code.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using GlobalScope;
using Xunit;

namespace GoldenEye.Tests
{
    public class StartTests
    {
        /// <summary>
        /// F1 is sent through ProcessCmdKey by reflection, as the key would reach the form; it must
        /// return true and show the help panel.
        /// </summary>
        [Fact]
        public void Start_ShowsFormWithItsResources_AndF1ShowsHelp()
        {
            using (App app = new App())
            {
                app.Do(() =>
                {
                    Assert.NotNull(app.Form.Icon);
                    Assert.NotNull(app.Get<PictureBox>("pictureBox1").Image);
                    Assert.Contains("JPG or BMP", app.Get<Label>("lblHelp").Text);
                    Assert.False(app.Get<Panel>("pnlHelp").Visible);
                    Message msg = Message.Create(app.Form.Handle, 0x100, (IntPtr)Keys.F1, IntPtr.Zero);
                    object[] args = { msg, Keys.F1 };
                    Assert.True((bool)typeof(Form).GetMethod("ProcessCmdKey", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(app.Form, args));
                    Assert.True(app.Get<Panel>("pnlHelp").Visible);
                    // The build label carries the exe's last write date in UTC as yyyyMMdd, so the
                    // expected text is taken from the same file.
                    DateTime built = File.GetLastWriteTimeUtc(typeof(GoldenEye).Assembly.Location);
                    Assert.Equal("GoldenEye\nNorthwind Labs\nJ. Doe\nBuild v" + built.ToString("yyyyMMdd"), app.Get<Label>("lblBuild").Text);
                    // lblSource names the server folder, which App points at its own folder.
                    Assert.Contains(app.Folder, app.Get<Label>("lblSource").Text);
                });
            }
        }

        /// <summary>
        /// Each start writes UserRegistration.txt into the server folder: four lines, the first
        /// unchecked, then user, machine and version.
        /// </summary>
        [Fact]
        public void Start_LogsFourLines()
        {
            using (App app = new App())
            {
                string[] lines = File.ReadAllLines(Path.Combine(app.Folder, "UserRegistration.txt"));
                Assert.Equal(4, lines.Length);
                Assert.Equal("   [User] " + Environment.UserName, lines[1]);
                Assert.Equal("   [Machine] " + Environment.MachineName, lines[2]);
                Assert.Equal("   GoldenEye (v" + Globals.BuildVersion + ")", lines[3]);
            }
        }

        [Fact]
        public void CommandLine_HandsOnUpdaterFlagAndFile()
        {
            // The updater keyword followed by the spaced-out name must set the flag and give back
            // the name with its space; a bare argument is taken as the file alone.
            using (App app = new App(Globals.CalledByUpdaterKeyWord + Globals.SpaceOut("my bond.bmp")))
            {
                Assert.True(app.Get<bool>("_CalledByUpdater"));
                Assert.Equal("my bond.bmp", app.Get<string>("_FileFromCommandLine"));
            }
            using (App app = new App("bond.bmp"))
            {
                Assert.False(app.Get<bool>("_CalledByUpdater"));
                Assert.Equal("bond.bmp", app.Get<string>("_FileFromCommandLine"));
            }
        }

        /// <summary>
        /// A folder path without c: or debug counts as a remote start: a window titled exactly
        /// GoldenEye appears, and after Return the program must end.
        /// </summary>
        [Fact]
        public void RemoteStart_IsRefused_AndTheProgramEnds()
        {
            using (Install install = new Install("ge"))       // neither "c:" nor "debug" in its path
            {
                Process program = install.Start("");
                // Polls for up to 30 seconds; xdotool prints window ids, so empty output means no
                // such window yet.
                Assert.True(App.Until(() => Xdotool("search --onlyvisible --name ^GoldenEye$") != ""), "no refusal shown");
                Xdotool("search --onlyvisible --name ^GoldenEye$ windowfocus key Return");
                Assert.True(program.WaitForExit(15000), "the program goes on after the refusal");
            }
        }

        [Fact]
        public void NewerServerUpdater_IsCopiedBesideTheProgram()
        {
            // With debug in its path the start goes ahead, so the update check runs.
            using (Install install = new Install("debug"))
            {
                install.ServerFile(Globals.UpdaterExeFile, "newer updater");
                install.Start("");
                string local = Path.Combine(install.Folder, Globals.UpdaterExeFile);
                Assert.True(App.Until(() => File.Exists(local) && File.ReadAllText(local) == "newer updater"));
            }
        }

        [Fact]
        public void NewerServerProgram_StartsTheUpdater_AndEnds()
        {
            using (Install install = new Install("debug"))
            {
                string record = Path.Combine(install.Folder, "updater-args.txt");
                // The server updater here is a shell script that writes its first argument to
                // updater-args.txt, so the handed-on argument can be read back.
                install.ServerFile(Globals.UpdaterExeFile, "#!/bin/sh\necho \"$1\" > '" + record + "'\n");
                Install.Run("chmod", "+x '" + Path.Combine(Install.Server, Globals.UpdaterExeFile) + "'");
                install.ServerFile(Globals.FileNameOfSoftware, "newer program");
                Process program = install.Start("\"my bond.bmp\"");
                // After starting the updater the program must end by itself, with code 0, within
                // 30 seconds.
                Assert.True(program.WaitForExit(30000));
                Assert.Equal(0, program.ExitCode);
                Assert.True(App.Until(() => File.Exists(record)));
                // Trim drops the newline that echo adds; the argument is the update keyword
                // followed by the file name in spaced-out form.
                Assert.Equal(Globals.LegalUpdateKeyWord + Globals.SpaceOut("my bond.bmp"), File.ReadAllText(record).Trim());
            }
        }

        /// <summary>
        /// Returns xdotool's trimmed output, which is empty when a search finds nothing.
        /// </summary>
        private static string Xdotool(string args)
        {
            return Install.Run("xdotool", args).Trim();
        }
    }
}
