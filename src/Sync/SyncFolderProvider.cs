/*
 * Syncs through a user-chosen local folder holding "mSecureSync.mscc", using plain file reads and
 * writes. The constructor copies folder, password and hint from DataController.DB.Settings, and
 * Link, SaveSettings and UnLink write back to those same settings. Link shows a folder browser;
 * picking a folder named "Dropbox" redirects to an "mSecure" subfolder inside it. Uploads are read
 * back and compared, with one rewrite on mismatch. Whether an auto-sync is needed is judged from
 * the file's last write time.
 */
using galmeRo.mSecure.Controllers;
using galmeRo.mSecure.Resources.Localization;
using galmeRo.mSecure.Utilities;
using System;
using System.IO;
using System.Windows.Forms;
using Dropbox.Api.Files;
using Dropbox.Api.Users;

namespace galmeRo.mSecure.Sync
{
    public class SyncFolderProvider : ISyncFileProvider
    {
        /// <summary>
        /// An empty value means the provider is not linked, as IsReady reports.
        /// </summary>
        private String sharedFolder { get; set; }
        public String Password { get; set; }

        public String Hint { get; set; }

        #region Constructors
        /// <summary>
        /// If DB or its Settings is null, folder, password and hint all stay empty.
        /// </summary>
        public SyncFolderProvider()
        {
            sharedFolder = String.Empty;
            Password = String.Empty;
            Hint = String.Empty;
            if (DataController.DB != null)
            {
                var stg = DataController.DB.Settings;
                if (stg != null)
                {
                    sharedFolder = stg.DropboxFolder;
                    Password = stg.DropboxSyncPassword;
                    Hint = stg.DropboxSyncHint;
                }
            }
        }
        #endregion

        #region ISyncFileProvider Members

        public SyncTypesEnum SyncType
        {
            get { return SyncTypesEnum.SharedFile; }
        }

        /// <summary>
        /// Marks the settings as shared-file sync and clears the token key and secret, so the
        /// settings keep only this provider's data.
        /// </summary>
        public void SaveSettings()
        {
            if (DataController.DB != null)
            {
                var stg = DataController.DB.Settings;
                stg.SyncType = SyncType;
                stg.DropboxFolder = sharedFolder;
                stg.DropboxSyncPassword = Password;
                stg.DropboxSyncHint = Hint;
                stg.DropboxTokenKey = String.Empty;
                stg.DropboxTokenSecret = String.Empty;
            }
        }

        public Boolean IsReady()
        {
            return !String.IsNullOrEmpty(sharedFolder);
        }
        /// <summary>
        /// Stores the folder in settings only when the dialog was accepted. Password and hint are
        /// written by SaveSettings, not here.
        /// </summary>
        public Boolean Link()
        {
            Boolean result = getSharedFolder();
            if (result)
            {
                var stg = DataController.DB.Settings;
                stg.DropboxFolder = sharedFolder;
            }
            return result;
        }

        private String getSyncFileName()
        {
            return Path.Combine(sharedFolder, "mSecureSync.mscc");
        }

        /// <summary>
        /// Clears only the stored settings. This instance keeps its folder, so IsReady on it can
        /// still return true.
        /// </summary>
        public void UnLink()
        {
            if (DataController.DB != null)
            {
                var stg = DataController.DB.Settings;
                stg.DropboxFolder = String.Empty;
                stg.DropboxSyncPassword = String.Empty;
                stg.DropboxSyncHint = String.Empty;
            }
        }

        public void GetAllInfo()
        {
        }

        /// <summary>
        /// The constructor takes value first, so Value is the folder and Info is the full sync file
        /// path.
        /// </summary>
        public SyncProviderInfo GetProviderInfo()
        {
            return new SyncProviderInfo(sharedFolder, Path.Combine(sharedFolder, "mSecureSync.mscc"));
        }

        /// <summary>
        /// A missing file returns the defaults: IsOK is false and DateModified is
        /// DateTime.MinValue, which IsAutoSyncNeeded treats as never synced.
        /// </summary>
        public SyncFileInfo GetSyncFileInfo()
        {
            SyncFileInfo result = new SyncFileInfo();

            String fn = getSyncFileName();
            if (File.Exists(fn))
            {
                result.FileName = Path.GetFileName(fn);
                result.FileSize = (Int32)new FileInfo(fn).Length;
                result.DateCreated = File.GetCreationTime(fn);
                result.DateModified = File.GetLastWriteTime(fn);
            }
            return result;
        }

        /// <summary>
        /// Returns null when the sync file does not exist.
        /// </summary>
        public byte[] LoadSyncFile()
        {
            Byte[] data = null;
            String fn = getSyncFileName();
            if (File.Exists(fn))
            {
                data = File.ReadAllBytes(fn);
            }
            return data;
        }

        /// <summary>
        /// Writes the bytes and reads them back for comparison. On a mismatch it rewrites once and
        /// appends a line with the time and length to "winsync.log" in the folder stored in
        /// settings.
        /// </summary>
        public void UploadSyncFile(Byte[] bdata)
        {
            String fn = getSyncFileName();
            File.WriteAllBytes(fn, bdata);
            Byte[] readBack = File.ReadAllBytes(fn);

            Boolean result = compareBytes(bdata, readBack);
            if (!result)
            {
                // Lets pending window messages run before the second write.
                Application.DoEvents();
                File.WriteAllBytes(fn, bdata);
                var stg = DataController.DB.Settings;
                String logFile = Path.Combine(stg.DropboxFolder, "winsync.log");
                string logmessage = String.Format("Synced on second attempt at {0}, File length={1}\r\n", DateTime.Now, bdata.Length);
                File.AppendAllText(logFile, logmessage);
            }
        }

        /// <summary>
        /// Either array null gives false, different lengths give false, and otherwise it compares
        /// byte by byte. For example, {1,2} against {1,3} returns false at index 1.
        /// </summary>
        static private Boolean compareBytes(Byte[] b1, Byte[] b2)
        {
            if (b1 == null || b2 == null)
                return false;

            if (b1.Length != b2.Length)
                return false;

            for (int pos = 0; pos < b1.Length; pos++)
            {
                if (b1[pos] != b2[pos])
                    return false;
            }

            return true;
        }
        public void DeleteSyncFile()
        {
            String fn = getSyncFileName();
            if (File.Exists(fn))
            {
                File.Delete(fn);
            }

        }
        #endregion

        /// <summary>
        /// Returns an empty string when the folder exists. The localized error is returned for a
        /// null info, an empty Value or a directory that does not exist.
        /// </summary>
        public string LinkErrorText(SyncProviderInfo spi)
        {
            string result = String.Empty;
            if (spi == null || String.IsNullOrEmpty(spi.Value) ||
                  !Directory.Exists(spi.Value))
            {
                result = Localization.Shared_Sync_folder_doesnt_exist;
            }
            return result;
        }

        public string LinkErrorDescription
        {
            get { return Localization.Data_has_not_synced_Error_in_Sync_Folder_settings; }
        }

        /// <summary>
        /// The dialog opens at the current folder and offers no new-folder button. sharedFolder
        /// changes only when OK is chosen.
        /// </summary>
        private Boolean getSharedFolder()
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.SelectedPath = sharedFolder;
            dlg.ShowNewFolderButton = false;
            dlg.Description = Localization.Select_folder_which_is_syncronized_with_mSecure_Sync_shared_folder;
            DialogResult answer = dlg.ShowDialog();
            Boolean result = (answer == DialogResult.OK);
            if (result)
            {
                sharedFolder = dlg.SelectedPath;
                fixSharedFolder();
            }
            return result;
        }

        /// <summary>
        /// For example, "D:\Dropbox" becomes "D:\Dropbox\mSecure", and the name match ignores case
        /// through ToLower. A path ending in a separator yields an empty file name and is left
        /// unchanged. Any exception is swallowed.
        /// </summary>
        private void fixSharedFolder()
        {
            try
            {
                //This function checks if the selected folder
                //in sharedFolder is the actual dropbox folder
                //And adds a \mSecure folder to the end of the path
                //This should only happen when the dropbox folder
                //is selected.  Trailing logic.
                string folderName = Path.GetFileName(sharedFolder);
                if (folderName != null && (folderName.ToLower() == "dropbox"))
                {
                    //The currently selected folder is the dropbox folder
                    string subfolder = Path.Combine(sharedFolder, "mSecure");
                    // The path is switched before the directory is created, so if creation throws,
                    // the subfolder path is kept anyway.
                    sharedFolder = subfolder;
                    if (!Directory.Exists(subfolder))
                    {
                        Directory.CreateDirectory(sharedFolder);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Looks for "Dropbox" under USERPROFILE first, then under the Personal special folder, and
        /// returns String.Empty if neither exists.
        /// </summary>
        private String getDefaultDropboxFolder()
        {
            String result = Environment.GetEnvironmentVariable("USERPROFILE");
            if (!String.IsNullOrEmpty(result))
            {
                String dirname = Path.Combine(result, "Dropbox");
                if (Directory.Exists(dirname))
                {
                    return dirname;
                }
            }

            String personalFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            if (Directory.Exists(personalFolder))
            {
                String dirname2 = Path.Combine(personalFolder, "Dropbox");
                if (Directory.Exists(dirname2))
                {
                    return dirname2;
                }
            }
            return String.Empty;
        }

        public string linkButtonText
        {
            get { return Localization.Browse; }
        }

        /// <summary>
        /// Calls the callback synchronously. For example, last sync at 10:00 with the file modified
        /// at 10:05 gives true, while equal times give false.
        /// </summary>
        public void IsAutoSyncNeeded(DateTime lastSyncTime, Action<Boolean> callback)
        {
            bool needSync = false;
            SyncFileInfo sfi = GetSyncFileInfo();
            DateTime syncTime = sfi.DateModified;
            if (syncTime == DateTime.MinValue)
            {
                // Never synced
                needSync = true;
            }
            else
            {
                // Otherwise compare the dates
                needSync = lastSyncTime < syncTime;
            }
            callback(needSync);
        }
    }
}
