/*
 * Syncs vaults through a shared folder and through the Dropbox provider, reopening vaults through
 * DataController so that each one merges the other's changes. createSyncedVault makes a vault the
 * current DataController.DB with automatic sync and a fixed password. find looks up records by
 * description in whichever vault is current. The tests assert on records added, edited and deleted
 * across the vaults, and on the captions of the dialogs a sync raises.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using galmeRo.mSecure.Controllers;
using galmeRo.mSecure.Model;
using galmeRo.mSecure.Resources.Localization;
using galmeRo.mSecure.Sync;
using Xunit;

namespace galmeRo.mSecure.Tests
{
    public class SyncTests
    {
        private readonly string folder = TestEnvironment.NewFolder();

        private void createSyncedVault(string name, SyncTypesEnum type, string shared)
        {
            DataController.CreateNewDB(Path.Combine(folder, name));
            DBSettings settings = DataController.DB.Settings;
            settings.SyncType = type;
            settings.DropboxFolder = shared;
            settings.DropboxSyncPassword = "cloud";
            settings.DropboxAutoSync = true;
        }

        private static MRecord find(string description)
        {
            // SingleOrDefault gives null when no record matches, which is how deletions are
            // checked, and throws if two records share the description.
            return DataController.DB.Data.Records.SingleOrDefault(r => r.Description == description);
        }

        [Fact]
        public void TwoVaultsSyncThroughASharedFolder()
        {
            string shared = TestEnvironment.NewFolder();
            createSyncedVault("a.mscw", SyncTypesEnum.SharedFile, shared);
            DataController.DB.Data.AddRecord(new MRecord { TypeID = 12, GroupID = 3, Description = "Shared", ModDate = DateTime.Now });
            // The first save with sync writes the sync file into the shared folder.
            DataController.DB.SaveAndSync(1);
            Assert.True(File.Exists(Path.Combine(shared, "mSecureSync.mscc")));
            SyncFileInfo info = new SyncFolderProvider().GetSyncFileInfo();
            Assert.True(info.IsOK());
            // The folder provider reports the sync file's actual size on disk.
            Assert.Equal(new FileInfo(Path.Combine(shared, "mSecureSync.mscc")).Length, info.FileSize);

            // The second vault uses the same folder and password, so its sync pulls in the record
            // from vault a.
            createSyncedVault("b.mscw", SyncTypesEnum.SharedFile, shared);
            DataController.DB.SaveAndSync(0);
            MRecord record = find("Shared");
            Assert.NotNull(record);
            record.Note = "edited on b";
            // The edit is dated two seconds later, so it is newer than a's copy when a merges.
            record.ModDate = DateTime.Now.AddSeconds(2);
            DataController.DB.SaveAndSync(1);
            DataController.DB.Data.AddRecord(new MRecord { TypeID = 12, Description = "Echo Bank" });
            // Saved without sync, so Echo Bank only reaches the shared file on b's next sync.
            DataController.DB.Save();

            DataController.TryOpen(Path.Combine(folder, "a.mscw"));
            DataController.DB.Data.AddRecord(new MRecord { TypeID = 12, Description = "Foxtrot Bank" });
            DataController.DB.SaveAndSync(0);
            Assert.Equal("edited on b", find("Shared").Note);
            // The deletion is made on a and synced, so b must drop the record too.
            DataController.DB.Data.DeleteRecord(find("Shared"));
            DataController.DB.SaveAndSync(1);

            DataController.TryOpen(Path.Combine(folder, "b.mscw"));
            Assert.NotNull(find("Shared"));
            SyncController.AskAutoSync();
            // The background sync removes the record deleted on a, keeps b's local Echo Bank, adds
            // Foxtrot Bank from a and reports Success.
            var shown = Modal.Answer(SyncController.DoBackgroundSync, DialogResult.OK);
            Assert.Null(find("Shared"));
            Assert.NotNull(find("Echo Bank"));
            Assert.NotNull(find("Foxtrot Bank"));
            Assert.Equal(new[] { Localization.Success }, shown);

            // A wrong password makes the sync fail with Sync_Error, and the record added locally
            // is still present.
            DataController.DB.Settings.DropboxSyncPassword = "wrong";
            DataController.DB.Data.AddRecord(new MRecord { TypeID = 12, Description = "Local only" });
            shown = Modal.Answer(() => DataController.DB.SaveAndSync(1), DialogResult.OK);
            Assert.Equal(new[] { Localization.Sync_Error }, shown);
            Assert.NotNull(find("Local only"));
        }

        [Fact]
        public void DropboxProviderRoundTripsTheSyncFile()
        {
            // The Dropbox provider is pointed at a fresh folder through this environment variable,
            // so each run starts with no sync file.
            Environment.SetEnvironmentVariable("DROPBOX_STUB_FOLDER", TestEnvironment.NewFolder());
            createSyncedVault("d.mscw", SyncTypesEnum.Dropbox, string.Empty);
            DataController.DB.Settings.DropboxTokenKey = "local-token";
            ISyncFileProvider provider = SyncTypes.GetSyncFileProvider();
            Assert.IsType<DropNetProvider>(provider);
            // With nothing uploaded the provider loads null and reports no link error.
            Assert.Null(provider.LoadSyncFile());
            Assert.Equal(string.Empty, provider.LinkErrorText(provider.GetProviderInfo()));

            DataController.DB.Data.AddRecord(new MRecord { TypeID = 12, Description = "Via Dropbox" });
            DataController.DB.SaveAndSync(1);
            byte[] uploaded = provider.LoadSyncFile();
            Assert.Contains(new SyncFileConverter(uploaded).GetDB("cloud").Records, r => r.Description == "Via Dropbox");
            // After a sync no further sync is needed, and once the file is deleted one is needed
            // again.
            Assert.False(SyncController.IsSyncNeeded());

            provider.DeleteSyncFile();
            Assert.Null(provider.LoadSyncFile());
            Assert.True(SyncController.IsSyncNeeded());
        }
    }
}
