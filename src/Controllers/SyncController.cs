using System;
using System.Linq;
using System.Windows.Forms;
using galmeRo.mSecure.Conversion;
using galmeRo.mSecure.Forms;
using galmeRo.mSecure.Model;
using galmeRo.mSecure.Resources.Localization;
using galmeRo.mSecure.Sync;
using galmeRo.mSecure.Utilities;

namespace galmeRo.mSecure.Controllers
{
    /// <summary>
    /// Whether a sync has been asked for.
    /// </summary>
    public enum AutoSyncStateEnum
    {
        Stable,
        Needed
    }

    /// <summary>
    /// Merges the open vault with the sync file that its provider keeps, and uploads the result.
    /// Per type, group and record the newer ModDate wins; deletion markers delete on the other
    /// side.
    /// </summary>
    public static class SyncController
    {
        /// <summary>
        /// When this program last merged with the sync file.
        /// </summary>
        private static DateTime lastSyncTime = DateTime.MinValue;

        public static event EventHandler SyncSettingsChanged;

        /// <summary>
        /// The toolbar's Sync button, shown while syncing is set up and checked while a sync is
        /// due.
        /// </summary>
        public static ToolStripButton BtnSync { get; set; }

        public static AutoSyncStateEnum AutoSyncState { get; set; }

        public static void FireSyncSettingsChanged()
        {
            if (BtnSync != null)
            {
                BtnSync.Visible = SyncTypes.GetSyncFileProvider() != null;
            }
            if (SyncSettingsChanged != null)
            {
                SyncSettingsChanged(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Asks for a sync, which DoBackgroundSync then runs.
        /// </summary>
        public static void AskAutoSync()
        {
            AutoSyncState = AutoSyncStateEnum.Needed;
        }

        /// <summary>
        /// Runs the sync that was asked for and shows what it changed.
        /// </summary>
        public static void DoBackgroundSync()
        {
            if (AutoSyncState == AutoSyncStateEnum.Needed)
            {
                MSyncResults results = sync(true);
                if (results != null)
                {
                    MShow.Info(results.ToString(), Localization.Success);
                }
            }
        }

        /// <summary>
        /// The sync after a save, when auto-sync is on; the main window's status bar shows what it
        /// changed.
        /// </summary>
        internal static void SyncAfterSave()
        {
            mSecureDB db = DataController.DB;
            if (db != null && db.Settings.DropboxAutoSync)
            {
                MSyncResults results = sync(MainForm.StatusLine == null);
                if (results != null && MainForm.StatusLine != null)
                {
                    MainForm.StatusLine.DisplayStatus(results.ToShortString(), true);
                }
            }
        }

        /// <summary>
        /// True when the sync file changed after this program's last sync; the Sync button then
        /// shows that a sync is due.
        /// </summary>
        public static bool IsSyncNeeded()
        {
            bool needed = false;
            ISyncFileProvider provider = SyncTypes.GetSyncFileProvider();
            if (provider != null && provider.IsReady())
            {
                try
                {
                    provider.IsAutoSyncNeeded(lastSyncTime, result => needed = result);
                }
                catch (Exception ex)
                {
                    DebugLogging.LogMessage("Sync check failed: " + ex.Message);
                }
            }
            if (BtnSync != null)
            {
                BtnSync.Checked = needed;
            }
            return needed;
        }

        /// <summary>
        /// Loads the sync file, merges it into the open vault, saves, and uploads the merged data;
        /// with no sync file yet, uploads the vault. A failure gives null; it is shown in a message
        /// box, or else as the status bar's error link.
        /// </summary>
        private static MSyncResults sync(bool showError)
        {
            mSecureDB db = DataController.DB;
            ISyncFileProvider provider = SyncTypes.GetSyncFileProvider();
            try
            {
                if (db == null || provider == null || !db.Loaded)
                {
                    return null;
                }
                string linkError = provider.LinkErrorText(provider.GetProviderInfo());
                if (!provider.IsReady() || !string.IsNullOrEmpty(linkError))
                {
                    throw new InvalidOperationException(provider.LinkErrorDescription + " " + linkError);
                }
                string password = db.Settings.DropboxSyncPassword;
                MSyncResults results = new MSyncResults();
                byte[] remote = provider.LoadSyncFile();
                if (remote != null)
                {
                    merge(db.Data, new SyncFileConverter(remote).GetDB(password), results);
                    db.Save();
                }
                DataConversion cloud = new DataConversion(password);
                provider.UploadSyncFile(DataConversion.Zip2Bytes(new ExporterXML(ExporterXML.EnumSyncFormat.Sync, cloud).CreateMSyncMessage(cloud, db.Data)));
                lastSyncTime = DateTime.Now;
                if (BtnSync != null)
                {
                    BtnSync.Checked = false;
                }
                if (MainForm.StatusLine != null)
                {
                    MainForm.StatusLine.ResetError();
                }
                return results;
            }
            catch (Exception ex)
            {
                DebugLogging.LogMessage("Sync failed: " + ex);
                if (showError)
                {
                    MShow.Error(Localization.Data_has_not_synced_Reason + ex.Message, Localization.Sync_Error);
                }
                else
                {
                    MainForm.StatusLine.DisplayError(Localization.Data_has_not_synced_Reason + ex.Message);
                }
                return null;
            }
            finally
            {
                AutoSyncState = AutoSyncStateEnum.Stable;
            }
        }

        #region Merging

        /// <summary>
        /// Applies the remote deletion markers, then adds what is new on the remote side and takes
        /// what is newer there. What is only local stays, and is uploaded with the result.
        /// </summary>
        private static void merge(MSecureData local, MSecureData remote, MSyncResults results)
        {
            foreach (MDeletedItem deleted in remote.DeletedTypesList.Where(d => !local.DeletedTypesList.Any(l => l.ID == d.ID)))
            {
                MType type = local.Types.Find(t => t.TypeID == deleted.ID);
                if (type != null)
                {
                    local.DeleteType(type);
                    results.incrementTypesDeleted();
                }
                else
                {
                    local.DeletedTypesList.Add(deleted);
                }
            }
            foreach (MDeletedItem deleted in remote.DeletedGroupsList.Where(d => !local.DeletedGroupsList.Any(l => l.ID == d.ID)))
            {
                MGroup group = local.Groups.Find(g => g.GroupID == deleted.ID);
                if (group != null)
                {
                    local.DeleteGroup(group);
                    results.incrementGroupsDeleted();
                }
                else
                {
                    local.DeletedGroupsList.Add(deleted);
                }
            }
            foreach (MDeletedItem deleted in remote.DeletedRecordsList.Where(d => !local.DeletedRecordsList.Any(l => l.ID == d.ID)))
            {
                MRecord record = local.Records.Find(r => r.RecordID == deleted.ID);
                if (record != null)
                {
                    local.DeleteRecord(record);
                    results.incrementRecordsDeleted();
                }
                else
                {
                    local.DeletedRecordsList.Add(deleted);
                }
            }

            foreach (MType type in remote.Types)
            {
                results.incrementRemoteTypeCount();
                MType mine = local.Types.Find(t => t.TypeID == type.TypeID);
                if (mine == null && !local.DeletedTypesList.Any(d => d.ID == type.TypeID))
                {
                    local.AddType(type);
                    results.incrementTypesAdded();
                }
                else if (mine != null && isNewer(type.ModDate, mine.ModDate) && !MType.IsEqualsExceptModDate(type, mine))
                {
                    mine.CopyFrom(type);
                    results.incrementTypesChanged();
                }
            }
            foreach (MGroup group in remote.Groups)
            {
                results.incrementRemoteGroupCount();
                MGroup mine = local.Groups.Find(g => g.GroupID == group.GroupID);
                if (mine == null && !local.DeletedGroupsList.Any(d => d.ID == group.GroupID))
                {
                    local.AddGroup(group);
                    results.incrementGroupsAdded();
                }
                else if (mine != null && isNewer(group.ModDate, mine.ModDate) && !MGroup.IsEqualsExceptModDate(group, mine))
                {
                    mine.CopyFrom(group);
                    results.incrementGroupsChanged();
                }
            }
            foreach (MRecord record in remote.Records)
            {
                results.incrementRemoteRecordCount();
                MRecord mine = local.Records.Find(r => r.RecordID == record.RecordID);
                if (mine == null && !local.DeletedRecordsList.Any(d => d.ID == record.RecordID))
                {
                    local.AddRecord(record);
                    results.incrementRecordsAdded();
                }
                else if (mine != null && isNewer(record.ModDate, mine.ModDate) && !MRecord.IsEqualExceptModDate(record, mine))
                {
                    mine.CopyFrom(record);
                    results.incrementRecordsChanged();
                }
            }
            local.UpdateTypeFields();
        }

        /// <summary>
        /// The sync file keeps dates to the second, so only a later second counts as newer.
        /// </summary>
        private static bool isNewer(DateTime remote, DateTime local)
        {
            return remote > local.AddTicks(-(local.Ticks % TimeSpan.TicksPerSecond));
        }

        #endregion
    }
}
