/*
 * Lists the sync choices as value and text pairs for binding to a list control. It creates the
 * provider matching the saved SyncType and wraps the confirmation and info dialogs used when sync
 * is set up, changed, removed or reset. The Warn methods return true only on OK, and
 * AskResetSyncFile returns true only on Yes.
 */
using galmeRo.mSecure.Controllers;
using galmeRo.mSecure.Resources.Localization;
using galmeRo.mSecure.Utilities;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace galmeRo.mSecure.Sync
{
    public class SyncTypes
    {
        /// <summary>
        /// The names of the Text and Value properties, for use as a bound control's display and
        /// value members.
        /// </summary>
        public const String DisplayMember = "Text";
        public const String ValueMember = "Value";

        /// <summary>
        /// Filled once by the static constructor, so the localized texts are the ones read at type
        /// initialization.
        /// </summary>
        public static List<SyncTypes> STList;

        public SyncTypesEnum Value
        {
            get;
            private set;
        }

        public String Text
        {
            get;
            private set;
        }

        public SyncTypes(SyncTypesEnum value, String text)
        {
            Value = value;
            Text = text;
        }

        static SyncTypes()
        {
            STList = new List<SyncTypes>();
            STList.Add(new SyncTypes(SyncTypesEnum.DontSync, Localization.Dont_Sync));
            STList.Add(new SyncTypes(SyncTypesEnum.Dropbox, Localization.Sync_with_Dropbox));
            STList.Add(new SyncTypes(SyncTypesEnum.SharedFile, Localization.Sync_with_a_shared_File));
        }

        /// <summary>
        /// A null provider counts as DontSync.
        /// </summary>
        public static SyncTypesEnum GetSyncType(ISyncFileProvider isfp)
        {
            if (isfp == null)
            {
                return SyncTypesEnum.DontSync;
            }
            return isfp.SyncType;
        }

        /// <summary>
        /// Returns null when DB is null or the saved type is DontSync or any other unlisted value.
        /// Each call creates a new provider, and the folder provider reads its settings during
        /// construction.
        /// </summary>
        public static ISyncFileProvider GetSyncFileProvider()
        {
            ISyncFileProvider result = null;
            if (DataController.DB != null)
            {
                var stg = DataController.DB.Settings;
                switch (stg.SyncType)
                {
                    case SyncTypesEnum.Dropbox:
                        result = new DropNetProvider();
                        break;
                    case SyncTypesEnum.SharedFile:
                        result = new SyncFolderProvider();
                        break;
                }
            }
            return result;
        }

        public static Boolean WarnNewSharedFile()
        {
            DialogResult dlgres = MShow.WarningOkCancel(Localization.You_ve_chosen_to_setup_synching_to_a_shared_file, Localization.Setup_Shared_File_Syncing);
            return (dlgres == DialogResult.OK);
        }

        public static Boolean WarnNewDropbox()
        {
            DialogResult dlgres = MShow.WarningOkCancel(Localization.You_ve_chosen_to_setup_synching_to_a_Dropbox, Localization.Setup_Dropbox);
            return (dlgres == DialogResult.OK);
        }
        public static Boolean WarnChangeSyncType()
        {
            DialogResult dlgres = MShow.WarningOkCancel(Localization.You_can_only_sync_with_one_Cloud_Service_at_a_time, Localization.Warning);
            return (dlgres == DialogResult.OK);
        }

        public static Boolean WarnRemoveSync()
        {
            DialogResult dlgres = MShow.WarningOkCancel(Localization.Turning_off_synching_will_remove_your_settings_for_this_cloud_service, Localization.Warning);
            return (dlgres == DialogResult.OK);
        }

        public static void InfoPasswordChanged()
        {
            MShow.Info(Localization.Sync_Password_was_changed_successfully, Localization.Password_Changed);
        } 

        public static void InfoSyncPasswordsDontMatched()
        {
            MShow.Info(Localization.The_password_in_the_remote_sync_file_doesnt_match_your_Cloud_Password, Localization.Passwords_Dont_Match);
        }

        /// <summary>
        /// Only Yes returns true; No returns false.
        /// </summary>
        public static Boolean AskResetSyncFile()
        {
            DialogResult dlgres = MShow.Question(Localization.Resetting_the_sync_file_will_delete_it_from_the_cloud_server_but_your_local_data_will_remain_intact, Localization.Reset_Sync_File);
            return (dlgres == DialogResult.Yes);
        }
    }
}
