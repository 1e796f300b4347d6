using System;
using System.Windows.Forms;

namespace GoldenEye
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application; the command line is handed on to the form.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new GoldenEye(args));
        }
    }
}
