using System;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using galmeRo.mSecure.Controllers;

namespace galmeRo.mSecure.Utilities
{
    /// <summary>
    /// The application settings, loaded on first use from a file in the user's application-data
    /// folder and written by Save.
    /// </summary>
    [Serializable]
    public class mSettings
    {
        #region Singleton

        private static mSettings settings;

        public static mSettings Settings
        {
            get
            {
                if (settings == null)
                {
                    settings = load();
                }
                return settings;
            }
        }

        private static string FileName
        {
            get { return Path.Combine(DebugLogging.DataFolder, "settings.bin"); }
        }

        /// <summary>
        /// A missing or unreadable file gives the defaults.
        /// </summary>
        private static mSettings load()
        {
            mSettings result = null;
            if (File.Exists(FileName))
            {
                try
                {
                    using (FileStream fs = File.OpenRead(FileName))
                    {
                        result = (mSettings)new BinaryFormatter().Deserialize(fs);
                    }
                }
                catch (Exception ex)
                {
                    DebugLogging.LogMessage("Settings not loaded: " + ex.Message);
                }
            }
            if (result == null)
            {
                result = new mSettings();
            }
            MRU.List.Load(result.mruList);
            return result;
        }

        public void Save()
        {
            mruList = MRU.List.ToString();
            Directory.CreateDirectory(DebugLogging.DataFolder);
            using (FileStream fs = File.Create(FileName))
            {
                new BinaryFormatter().Serialize(fs, this);
            }
        }

        #endregion

        #region Properties

        private string mruList = string.Empty;

        /// <summary>
        /// The recently opened vault files.
        /// </summary>
        public MRU MRUList
        {
            get { return MRU.List; }
        }

        public Point FormLocation { get; set; }

        public Size FormSize { get; set; } = new Size(1000, 700);

        /// <summary>
        /// The width of the detail view, measured from the form's right edge; 0 = not set.
        /// </summary>
        public int SplitterDistance { get; set; }

        public FormWindowState WindowState { get; set; } = FormWindowState.Normal;

        /// <summary>
        /// Minutes without input before the vault locks; 0 = never.
        /// </summary>
        public decimal AutoLockPeriod { get; set; } = 5;

        public bool IsWiFiEnabled { get; set; }

        /// <summary>
        /// The Wi-Fi link's port; 0 = a dynamic port.
        /// </summary>
        public int PortNumber { get; set; }

        public bool IsAutoCopyUserName { get; set; }

        public bool IsAutoCopyPassword { get; set; }

        /// <summary>
        /// A UILanguage code; empty for the system's language.
        /// </summary>
        public string UserLanguage { get; set; } = string.Empty;

        public bool IsAutoUpdate { get; set; }

        public DateTime LastCheckUpdatesDate { get; set; }

        /// <summary>
        /// The address of the update site's version file: the latest version on its first line,
        /// the download address on its second.
        /// </summary>
        public string UpdatesUrl { get; set; } = "https://vendor.example/security/version.txt";

        public string SerialNumber { get; set; } = string.Empty;

        /// <summary>
        /// The fonts and view choices that new vaults start with.
        /// </summary>
        public DBSettings DBDefaults { get; set; }

        #endregion
    }
}
