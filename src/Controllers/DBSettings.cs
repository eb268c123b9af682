using System;
using System.Drawing;
using galmeRo.mSecure.Sync;
using galmeRo.mSecure.Utilities;

namespace galmeRo.mSecure.Controllers
{
    /// <summary>
    /// The settings of one vault, kept in its file beside the content and readable without the
    /// password.
    /// </summary>
    [Serializable]
    public class DBSettings
    {
        #region Fonts

        public Font GridFont { get; set; } = new Font(FontFamily.GenericSansSerif, 9f);

        public Font DescriptionFont { get; set; } = new Font(FontFamily.GenericSansSerif, 14f, FontStyle.Bold);

        public Font DetailFieldFont { get; set; } = new Font(FontFamily.GenericSansSerif, 9f, FontStyle.Bold);

        public Font DetailValueFont { get; set; } = new Font(FontFamily.GenericSansSerif, 9f);

        public Font PrintFont { get; set; } = new Font(FontFamily.GenericSansSerif, 12f);

        #endregion

        #region View

        public bool ShowDetailView { get; set; } = true;

        public bool ShowSensitiveOnStart { get; set; }

        /// <summary>
        /// The type filter's name; empty for all types.
        /// </summary>
        public string TypesFilter { get; set; } = string.Empty;

        /// <summary>
        /// The group filter's name; empty for all groups.
        /// </summary>
        public string GroupsFilter { get; set; } = string.Empty;

        public bool FavoriteFilter { get; set; }

        /// <summary>
        /// Column widths per type, as ColumnsWidthController writes them.
        /// </summary>
        public string SColumnWidth { get; set; } = string.Empty;

        public int SortedColumnIndex { get; set; } = -1;

        #endregion

        #region Automatic backup

        /// <summary>
        /// While set, a negative AutoBackupLength makes the program ask at start.
        /// </summary>
        public bool AutoBackupWarning { get; set; } = true;

        /// <summary>
        /// How many automatic backups are kept: 0 none, -1 all.
        /// </summary>
        public int AutoBackupLength { get; set; } = -1;

        #endregion

        #region Sync

        public SyncTypesEnum SyncType { get; set; } = SyncTypesEnum.DontSync;

        /// <summary>
        /// The cloud password of the sync file; the shared-folder sync uses it too.
        /// </summary>
        public string DropboxSyncPassword { get; set; } = string.Empty;

        public string DropboxSyncHint { get; set; } = string.Empty;

        public string DropboxFolder { get; set; } = string.Empty;

        public string DropboxTokenKey { get; set; } = string.Empty;

        public string DropboxTokenSecret { get; set; } = string.Empty;

        public bool DropboxAutoSync { get; set; }

        #endregion

        /// <summary>
        /// Keeps the fonts and view choices in the application settings, where new vaults take
        /// them from.
        /// </summary>
        public void CopyTo(mSettings settings)
        {
            settings.DBDefaults = CopyView();
        }

        /// <summary>
        /// New settings with this one's fonts and view choices.
        /// </summary>
        internal DBSettings CopyView()
        {
            return new DBSettings
            {
                GridFont = GridFont,
                DescriptionFont = DescriptionFont,
                DetailFieldFont = DetailFieldFont,
                DetailValueFont = DetailValueFont,
                PrintFont = PrintFont,
                ShowDetailView = ShowDetailView,
                ShowSensitiveOnStart = ShowSensitiveOnStart
            };
        }
    }
}
