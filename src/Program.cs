using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using galmeRo.mSecure.Forms;
using galmeRo.mSecure.Resources.Localization;
using galmeRo.mSecure.Utilities;

namespace galmeRo.mSecure
{
    /// <summary>
    /// The program's start.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The vault file named on the command line; empty when none.
        /// </summary>
        public static string FileName = string.Empty;

        /// <summary>
        /// Runs one instance at a time: the first holds a lock on a file in the application-data
        /// folder for as long as it runs.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Directory.CreateDirectory(DebugLogging.DataFolder);
            using (FileStream instance = new FileStream(Path.Combine(DebugLogging.DataFolder, "instance.lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                try
                {
                    instance.Lock(0, 1);
                }
                catch (IOException)
                {
                    MessageBox.Show(Localization.Another_instance_of_mSecure_is_already_running, Localization.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                UILanguage.DefaultCode = CultureInfo.CurrentUICulture.Name;
                UILanguage.SetLanguage(mSettings.Settings.UserLanguage);
                if (args.Length > 0)
                {
                    FileName = args[0];
                }
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new MainForm());
            }
        }
    }
}
