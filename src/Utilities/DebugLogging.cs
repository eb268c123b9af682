using System;
using System.IO;

namespace galmeRo.mSecure.Utilities
{
    /// <summary>
    /// Appends time-stamped lines to a log file in the user's application-data folder.
    /// </summary>
    public static class DebugLogging
    {
        private static readonly object logLock = new object();

        /// <summary>
        /// The folder that holds the log and the application settings.
        /// </summary>
        public static string DataFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Constants.kAppName); }
        }

        public static void LogMessage(string message)
        {
            // Logging must never break the caller, so a log that can't be written is skipped.
            try
            {
                lock (logLock)
                {
                    Directory.CreateDirectory(DataFolder);
                    File.AppendAllText(Path.Combine(DataFolder, "debug.log"), string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1}{2}", DateTime.Now, message, Environment.NewLine));
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
