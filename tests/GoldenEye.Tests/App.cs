using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GlobalScope;
using Xunit;

namespace GoldenEye.Tests
{
    /// <summary>
    /// Runs GoldenEye in the test process as its start does: Program.Main, through ExecuteAssembly so
    /// that GoldenEye.exe is the entry assembly that Load checks, on a thread of its own, with the
    /// server path pointed at a new folder. The tests act on the form through Invoke.
    /// </summary>
    sealed class App : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "GoldenEyeTest" + Guid.NewGuid().ToString("N"));
        public GoldenEye Form { get; private set; }
        private readonly Thread _Thread;

        public App(params string[] args)
        {
            string exe = typeof(GoldenEye).Assembly.Location;
            string updater = Path.Combine(Path.GetDirectoryName(exe), Globals.UpdaterExeFile);
            if (!File.Exists(updater))
                File.WriteAllText(updater, "");             // an install holds the Updater beside the program
            Directory.CreateDirectory(Folder);
            File.Copy(updater, Path.Combine(Folder, Globals.UpdaterExeFile));     // as old as the local one: nothing to update
            Globals.PathToServerVersion = Folder;
            _Thread = new Thread(() => AppDomain.CurrentDomain.ExecuteAssembly(exe, args)) { IsBackground = true };
            _Thread.Start();
            Assert.True(Until(() => (Form = Application.OpenForms.OfType<GoldenEye>().FirstOrDefault(f => f.IsHandleCreated)) != null));
            Do(() => { });                                  // returns once Load has run, or shows a message box
            if (Application.OpenForms.Count != 1)
            {
                Dispose();
                Assert.Fail("a message box was shown");
            }
        }

        public void Do(Action action)
        {
            Form.Invoke(action);
        }

        public T Get<T>(string field)
        {
            return (T)typeof(GoldenEye).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        /// <summary>Raises a control's own event, as a user's action does, through its protected On... method.</summary>
        public static void Raise(Control control, string onEvent, EventArgs e)
        {
            control.GetType().GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        public static bool Until(Func<bool> condition, int seconds = 30)
        {
            for (Stopwatch watch = Stopwatch.StartNew(); watch.Elapsed.TotalSeconds < seconds; Thread.Sleep(100))
            {
                if (condition())
                    return true;
            }
            return condition();
        }

        public void Dispose()
        {
            Form.BeginInvoke((Action)(() => { foreach (System.Windows.Forms.Form f in Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList()) f.Close(); }));
            _Thread.Join(10000);
            _ = Cursor.Position;                            // a round trip to the X server sends on the closed windows' removal
            Directory.Delete(Folder, true);
        }
    }
}
