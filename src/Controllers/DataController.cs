using System;
using System.IO;
using galmeRo.mSecure.Model;
using galmeRo.mSecure.Resources.DefaultTypes;
using galmeRo.mSecure.Utilities;

namespace galmeRo.mSecure.Controllers
{
    /// <summary>
    /// Creates and opens vault files and keeps the open one in DB.
    /// </summary>
    public static class DataController
    {
        /// <summary>
        /// The open vault; null when none is open.
        /// </summary>
        public static mSecureDB DB { get; private set; }

        /// <summary>
        /// Raised with the MRU list as sender whenever the list changes.
        /// </summary>
        public static event EventHandler UpdateMRUMenuEvent;

        public static string getDefaultDBFile()
        {
            return Path.Combine(DebugLogging.DataFolder, Constants.kAppName + ".mscw");
        }

        /// <summary>
        /// Returns the full path to use; a relative name is taken from the current folder.
        /// Throws for a name that can't be a path.
        /// </summary>
        public static string ValidateFileName(string filename)
        {
            return Path.GetFullPath(filename);
        }

        /// <summary>
        /// Creates a vault without a password, with the default types and groups, and opens it.
        /// </summary>
        public static void CreateNewDB(string filename)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(filename));
            MSecureData data = new MSecureData();
            DefaultTypes defaults = new DefaultTypes();
            defaults.AddDefaultTypes().ForEach(data.AddType);
            data.AddGroup(new MGroup { GroupID = Constants.kPersonalGroupID, Name = Constants.kPersonalGroup });
            data.AddGroup(new MGroup { GroupID = Constants.kBusinessGroupID, Name = Constants.kBusinessGroup });
            DBSettings defaultSettings = mSettings.Settings.DBDefaults;
            DB = new mSecureDB(filename, data, defaultSettings == null ? new DBSettings() : defaultSettings.CopyView());
            DB.Save();
            addToMRU(filename);
        }

        /// <summary>
        /// Reads a vault's hint, crib and settings. A vault without a password is opened at once
        /// and gives true; one with a password waits on the lock panel for Open and gives false. A missing file
        /// throws FileNotFoundException.
        /// </summary>
        public static bool TryOpen(string filename)
        {
            mSecureDB db = new mSecureDB(filename);
            DB = db;
            addToMRU(filename);
            if (string.IsNullOrEmpty(db.TmpCrib))
            {
                db.Load(string.Empty);
                return true;
            }
            if (LockController.Current != null)
            {
                LockController.Current.WaitPassword();
            }
            return false;
        }

        /// <summary>
        /// Reads the content of the vault that TryOpen left waiting for its password.
        /// </summary>
        public static void Open(string password)
        {
            DB.Load(password);
        }

        private static void addToMRU(string filename)
        {
            MRU list = mSettings.Settings.MRUList;
            list.Add(filename);
            if (UpdateMRUMenuEvent != null)
            {
                UpdateMRUMenuEvent(list, EventArgs.Empty);
            }
        }
    }
}
