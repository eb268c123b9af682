/*
 * Keeps the vault's sync file in the root folder of a Dropbox account, and waits for each call to
 * the async Dropbox API to finish before going on. The constructor copies the token, cloud
 * password and hint from the open vault's settings. Link replaces the token through the OAuth code
 * flow and writes it into the settings at once; the password and hint reach the settings only when
 * SaveSettings runs. Each file operation opens its own DropboxClient with the current token and
 * disposes it afterwards. Loading, deleting and the auto-sync check first list the root folder to
 * learn whether the file is there.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Dropbox.Api;
using Dropbox.Api.Files;
using Dropbox.Api.Users;
using galmeRo.mSecure.Controllers;
using galmeRo.mSecure.Resources.Localization;
using galmeRo.mSecure.Utilities;

namespace galmeRo.mSecure.Sync
{
    /// <summary>
    /// Keeps the sync file in the user's Dropbox through the Dropbox API. The access token is kept
    /// in DBSettings.DropboxTokenKey.
    /// </summary>
    public class DropNetProvider : ISyncFileProvider
    {
        private const string AppKey = "security-desktop";
        private const string AppSecret = "security-desktop";
        /// <summary>
        /// The leading slash roots the path, so the file sits in the same root folder that
        /// getSyncFileInfo lists.
        /// </summary>
        private const string SyncFilePath = "/" + Constants.kDropBoxFile;

        /// <summary>
        /// An empty token means not linked. IsReady checks only that the token is not empty, not
        /// that Dropbox still accepts it.
        /// </summary>
        private string token;

        public string Password { get; set; }

        public string Hint { get; set; }

        #region Constructors

        public DropNetProvider()
        {
            token = string.Empty;
            Password = string.Empty;
            Hint = string.Empty;
            // With no open vault all three stay empty, so IsReady is false until Link succeeds.
            if (DataController.DB != null)
            {
                DBSettings stg = DataController.DB.Settings;
                token = stg.DropboxTokenKey;
                Password = stg.DropboxSyncPassword;
                Hint = stg.DropboxSyncHint;
            }
        }

        #endregion

        #region ISyncFileProvider Members

        public SyncTypesEnum SyncType
        {
            get { return SyncTypesEnum.Dropbox; }
        }

        public string linkButtonText
        {
            get { return IsReady() ? Localization.Relink : Localization.Setup_Dropbox; }
        }

        public string LinkErrorDescription
        {
            get { return Localization.Data_has_not_synced_Error_in_Dropbox_settings; }
        }

        /// <summary>
        /// Opens Dropbox's page where the user allows access, and asks for the code it shows.
        /// </summary>
        public bool Link()
        {
            // With no redirect address, Dropbox shows the code on its own page instead of sending
            // it back, and the user pastes it into the box below.
            Uri uri = DropboxOAuth2Helper.GetAuthorizeUri(OAuthResponseType.Code, AppKey, null);
            try
            {
                // A failed browser start is only logged; the address is also shown in the input
                // box, so the user can still open it by hand.
                Process.Start(uri.ToString());
            }
            catch (Exception ex)
            {
                DebugLogging.LogMessage("Browser not started: " + ex.Message);
            }
            string code = Microsoft.VisualBasic.Interaction.InputBox(uri + "\r\n\r\nAllow access in Dropbox, then paste the code it shows:", Localization.Setup_Dropbox, string.Empty);
            // A cancelled box returns an empty string and is treated as a cancel, so the old token
            // stays.
            if (string.IsNullOrEmpty(code))
            {
                return false;
            }
            try
            {
                // Trim drops any whitespace pasted with the code. The call blocks until Dropbox
                // answers.
                token = DropboxOAuth2Helper.ProcessCodeFlowAsync(code.Trim(), AppKey, AppSecret).GetAwaiter().GetResult().AccessToken;
            }
            catch (Exception ex)
            {
                MShow.Error(ex.Message, Localization.Dropbox_connection_cant_be_established);
                return false;
            }
            DataController.DB.Settings.DropboxTokenKey = token;
            return true;
        }

        public void UnLink()
        {
            if (DataController.DB != null)
            {
                DBSettings stg = DataController.DB.Settings;
                // Only the stored settings are cleared; this object's token field keeps its value.
                stg.DropboxTokenKey = string.Empty;
                stg.DropboxTokenSecret = string.Empty;
                stg.DropboxSyncPassword = string.Empty;
                stg.DropboxSyncHint = string.Empty;
            }
        }

        public bool IsReady()
        {
            return !string.IsNullOrEmpty(token);
        }

        public void SaveSettings()
        {
            if (DataController.DB != null)
            {
                DBSettings stg = DataController.DB.Settings;
                stg.SyncType = SyncType;
                stg.DropboxTokenKey = token;
                // An OAuth 2 access token alone authorizes the calls, so the secret and folder are
                // stored empty.
                stg.DropboxTokenSecret = string.Empty;
                stg.DropboxSyncPassword = Password;
                stg.DropboxSyncHint = Hint;
                stg.DropboxFolder = string.Empty;
            }
        }

        /// <summary>
        /// The account's e-mail as value, its name and e-mail as info; empty when Dropbox can't be
        /// reached.
        /// </summary>
        public SyncProviderInfo GetProviderInfo()
        {
            try
            {
                using (DropboxClient client = new DropboxClient(token))
                {
                    FullAccount account = client.Users.GetCurrentAccountAsync().GetAwaiter().GetResult();
                    // The value is the e-mail, which LinkErrorText checks for emptiness.
                    return new SyncProviderInfo(account.Email, string.Format("{0}: {1} ({2})", Localization.Dropbox_account, account.Name.DisplayName, account.Email));
                }
            }
            catch (Exception ex)
            {
                DebugLogging.LogMessage("Dropbox account not read: " + ex.Message);
                // Any failure, including an empty token, gives an empty info, which LinkErrorText
                // turns into the connection error.
                return new SyncProviderInfo();
            }
        }

        public string LinkErrorText(SyncProviderInfo spi)
        {
            return (spi == null || string.IsNullOrEmpty(spi.Value)) ? Localization.Dropbox_connection_cant_be_established : string.Empty;
        }

        public byte[] LoadSyncFile()
        {
            // Checking the listing first makes a missing file return null instead of a failed
            // download.
            if (!getSyncFileInfo().IsOK())
            {
                return null;
            }
            using (DropboxClient client = new DropboxClient(token))
            using (IDownloadResponse<FileMetadata> response = client.Files.DownloadAsync(SyncFilePath).GetAwaiter().GetResult())
            {
                return response.GetContentAsByteArrayAsync().GetAwaiter().GetResult();
            }
        }

        public void UploadSyncFile(byte[] bdata)
        {
            using (DropboxClient client = new DropboxClient(token))
            using (MemoryStream body = new MemoryStream(bdata))
            {
                // Overwrite replaces any existing sync file at the path.
                client.Files.UploadAsync(SyncFilePath, WriteMode.Overwrite, body: body).GetAwaiter().GetResult();
            }
        }

        public void DeleteSyncFile()
        {
            if (getSyncFileInfo().IsOK())
            {
                using (DropboxClient client = new DropboxClient(token))
                {
                    client.Files.DeleteV2Async(SyncFilePath).GetAwaiter().GetResult();
                }
            }
        }

        /// <summary>
        /// A sync is needed when there is no sync file yet or it changed after the last sync.
        /// </summary>
        public void IsAutoSyncNeeded(DateTime lastSyncTime, Action<bool> callback)
        {
            SyncFileInfo sfi = getSyncFileInfo();
            // A missing file always asks for a sync. Otherwise lastSyncTime is turned into UTC
            // before it is compared, so a local 10:00 at UTC+2 becomes 08:00, and a file time of
            // 08:30 asks for a sync.
            callback(!sfi.IsOK() || lastSyncTime.ToUniversalTime() < sfi.DateModified);
        }

        #endregion

        private SyncFileInfo getSyncFileInfo()
        {
            using (DropboxClient client = new DropboxClient(token))
            {
                // An empty path lists the root folder. The name must match exactly, and the entry
                // is null when the file is absent.
                ListFolderResult list = client.Files.ListFolderAsync(string.Empty).GetAwaiter().GetResult();
                return new SyncFileInfo(list.Entries.FirstOrDefault(e => e.Name == Constants.kDropBoxFile));
            }
        }
    }
}
