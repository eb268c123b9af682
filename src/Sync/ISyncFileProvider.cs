using System;

namespace galmeRo.mSecure.Sync
{
    /// <summary>
    /// A place that keeps the sync file: a shared folder or a Dropbox account.
    /// </summary>
    public interface ISyncFileProvider
    {
        SyncTypesEnum SyncType { get; }

        /// <summary>
        /// The cloud password that the sync file is encrypted with.
        /// </summary>
        string Password { get; set; }

        string Hint { get; set; }

        /// <summary>
        /// The text of the button that links the provider.
        /// </summary>
        string linkButtonText { get; }

        /// <summary>
        /// The message shown when a sync fails on the provider's settings.
        /// </summary>
        string LinkErrorDescription { get; }

        /// <summary>
        /// Lets the user choose the folder or account; false when cancelled.
        /// </summary>
        bool Link();

        void UnLink();

        bool IsReady();

        void SaveSettings();

        SyncProviderInfo GetProviderInfo();

        /// <summary>
        /// Empty when the provider's place can be used, else why not.
        /// </summary>
        string LinkErrorText(SyncProviderInfo spi);

        /// <summary>
        /// The sync file's bytes; null when there is no sync file.
        /// </summary>
        byte[] LoadSyncFile();

        void UploadSyncFile(byte[] bdata);

        void DeleteSyncFile();

        /// <summary>
        /// Tells the callback whether the sync file changed after the given time.
        /// </summary>
        void IsAutoSyncNeeded(DateTime lastSyncTime, Action<bool> callback);
    }
}
