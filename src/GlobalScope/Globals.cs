/*
 * Supplies application-wide file names, keyword strings and install and server paths, plus helpers
 * based on the running program's entry assembly. The two path fields are the only mutable state,
 * and UserRegistrationFilePath is derived from the server path, so assigning PathToServerVersion
 * also moves where RegisterUser writes. RegisterUser and UserInfo both stamp the current local
 * time and the user and machine names. SpaceOut and SpaceIn swap spaces for a marker string and
 * back.
 */
using System;
using System.IO;
using System.Reflection;

namespace GlobalScope
{
    public static class Globals
    {
        #region " Private Constants "
        private const string _FileNameOfSoftware = "GoldenEye.exe";
        private const string _UpdaterExeFile = "Updater.exe";
        private const string _LegalUpdateKeyWord = "DoUpdateGoldenEye";
        private const string _UpdaterModuleDescription = "GoldenEye Updater";
        private const string _SoftwareDescription = "GoldenEye";
        private const string _UserRegistrationFile = "UserRegistration.txt";
        private const string _CalledByUpdaterKeyWord = "CalledByGoldenEyeUpdater";
        private const string _SpaceReplace = "!@#$%^&*()";
        #endregion " Private Constants "

        #region " Public Constants "
        public const string AdministratorEmail = "administrator@company.example";      // email address of administrator
        #endregion " Public Constants "

    #region " Private Static Variables "
        private static string _PathToServerVersion = @"\\fileserver.example\software\Company software\Released\GoldenEye";
        private static string _PathToPreferredInstall = @"C:\GoldenEye";
        #endregion " Private Static Variables "

        #region " Public Static Methods "
        public static string CurrentDir
        {
            get
            {
                Assembly MyAssembly = Assembly.GetEntryAssembly();
                // The directory is lowercased, so compare other paths against it
                // case-insensitively or lowercase them first.
                return System.IO.Path.GetDirectoryName(MyAssembly.Location).ToLower();
            }
        }
        public static string BuildVersion
        {
            get
            {
                Assembly MyAssembly = Assembly.GetEntryAssembly();
                string FPath = System.IO.Path.GetFullPath(MyAssembly.Location);
                DateTime lastWriteTime = (new FileInfo(FPath)).LastWriteTimeUtc;
                // The build stamp is the executable's last write time in UTC, formatted as a
                // four-digit year, two-digit month and day, a dot, then the two-digit hour, so two
                // builds within the same UTC hour yield the same string.
                return string.Format("{0:0000}{1:00}{2:00}.{3:00}", lastWriteTime.Year, lastWriteTime.Month, lastWriteTime.Day, lastWriteTime.Hour);
            }
        }
        public static FileInfo CurrentExe
        {
            get
            {
                Assembly MyAssembly = Assembly.GetEntryAssembly();
                return new FileInfo(System.IO.Path.GetFullPath(MyAssembly.Location));
            }
        }
        public static void RegisterUser(string Description)
        {
            // Any failure, such as an unreachable share or a missing permission, is swallowed, so
            // registration is best-effort and the caller gets no signal that nothing was written.
            try
            {
                DateTime d = DateTime.Now;
                // Uses local time, unlike BuildVersion, which uses UTC.
                string datum = string.Format("{0:0000}/{1:00}/{2:00} @ {3:00}:{4:00}", d.Year, d.Month, d.Day, d.Hour, d.Minute);
                string Line1 = datum;
                string Line2 = string.Format("   [User] {0}", Environment.UserName);
                string Line3 = string.Format("   [Machine] {0}", Environment.MachineName);
                string Line4 = string.Format("   {0}", Description);
                // AppendText creates the file if it is absent and appends otherwise, so each call
                // adds one four-line entry after any earlier ones.
                using (StreamWriter sw = File.AppendText(GlobalScope.Globals.UserRegistrationFilePath))
                {
                    sw.WriteLine(Line1);
                    sw.WriteLine(Line2);
                    sw.WriteLine(Line3);
                    sw.WriteLine(Line4);
                }
            }
            catch { }
        }
        public static string PathToServerVersion
        {
            get { return _PathToServerVersion; }
            set { _PathToServerVersion = value; }
        }
        public static string PathToPreferredInstall
        {
            get { return _PathToPreferredInstall; }
            set { _PathToPreferredInstall = value; }
        }
        public static string UpdaterModuleDescription
        { get { return _UpdaterModuleDescription; } }
        public static string SoftwareDescription
        { get { return _SoftwareDescription; } }
        public static string LegalUpdateKeyWord
        { get { return _LegalUpdateKeyWord; } }
        public static string UpdaterExeFile
        { get { return _UpdaterExeFile; } }
        public static string FileNameOfSoftware
        { get { return _FileNameOfSoftware; } }
        /// <summary>
        /// A backslash is always inserted, so a PathToServerVersion that already ends in a
        /// backslash yields a doubled separator.
        /// </summary>
        public static string UserRegistrationFilePath
        { get { return _PathToServerVersion + @"\" + _UserRegistrationFile; } }
        public static string CalledByUpdaterKeyWord
        { get { return _CalledByUpdaterKeyWord; } }
        public static string UserInfo
        {
            get 
            {
                DateTime d = DateTime.Now;
                string datum = string.Format("{0:0000}/{1:00}/{2:00} @ {3:00}:{4:00}", d.Year, d.Month, d.Day, d.Hour, d.Minute);
                // This fallback is returned if reading the user or machine name throws; the
                // timestamp is present in both forms.
                string s = "unknown user @ unknown machine on "+ datum;
                try
                {
                    string user = Environment.UserName;
                    string machine = Environment.MachineName;
                    s = string.Format("{0} @ machine {1} on {2}", user, machine, datum);
                }
                catch { }
                return s;
            }
        }
        public static string SpaceOut(string s)
        {
            // The round trip only restores the input when the input did not already contain the
            // marker, because SpaceIn turns every occurrence of the marker into a space.
            return s.Replace(" ", _SpaceReplace);
        }
        public static string SpaceIn(string s) 
        {
            return s.Replace(_SpaceReplace, " ");
        }
        #endregion " Public Static Methods "
    }
}
