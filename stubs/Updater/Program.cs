// Stand-in for the GoldenEye Updater (Updater.exe), a separate program that is not part of this
// project. It does only what GoldenEye asks of it: copy the GoldenEye.exe on the server over the
// one beside it, and start that copy again with the file it was handed.
using System;
using System.Diagnostics;
using System.IO;
using GlobalScope;

namespace Updater
{
    static class Program
    {
        static int Main(string[] args)
        {
            string arg = args.Length > 0 ? args[0] : "";
            if (!arg.StartsWith(Globals.LegalUpdateKeyWord))
            {
                Console.Error.WriteLine("{0} is started by {1} only.", Globals.UpdaterModuleDescription, Globals.SoftwareDescription);
                return 1;
            }
            string serverExe = Globals.PathToServerVersion + "\\" + Globals.FileNameOfSoftware;
            string localExe = Path.Combine(Globals.CurrentExe.DirectoryName, Globals.FileNameOfSoftware);
            File.Delete(localExe);              // a new file, so that a GoldenEye still ending keeps its own
            File.Copy(serverExe, localExe);
            Process.Start(localExe, Globals.CalledByUpdaterKeyWord + arg.Substring(Globals.LegalUpdateKeyWord.Length));
            return 0;
        }
    }
}
