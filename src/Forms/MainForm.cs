/*
 * Main window of the record store: it opens or creates a database through DataController, lists
 * records in a grid filtered by type, group, favourite flag and search text, and shows the
 * selected record in a detail panel with copy buttons and links. Most changes (edit, paste,
 * import, restore, sync, favourite) take one path: change DataController.DB.Data, call
 * SaveAndSync, then fillCombos and fillGrid. FilterController holds the shared filter state and
 * current record ID, and its FilterChanged event drives fillGrid. LockController, the idle timer
 * and SocketController state decide when menus are enabled and when the vault locks.
 */
using galmeRo.mSecure.Conversion;
using galmeRo.mSecure.Controllers;
using galmeRo.mSecure.Model;
using galmeRo.mSecure.Properties;
using galmeRo.mSecure.Updates;
using galmeRo.mSecure.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace galmeRo.mSecure.Forms
{

    public partial class MainForm : Form
    {
        /// <summary>
        /// Time of the last printable key typed in the grid; a gap of two seconds or more starts a
        /// new type-ahead prefix.
        /// </summary>
        private DateTime lastTimePressed = DateTime.Now;
        /// <summary>
        /// Type-ahead prefix built from keys typed in the grid; selectRowByFirstLetters jumps to
        /// the first row whose text starts with it.
        /// </summary>
        private string lastKeys = "";

        // first time the Detail View is created, its height is equal to its maximum height.
        // Then it is corrected by setting its minimum height, allowing to see the scroll bars.
        private bool tempSize = true;

        /// <summary>
        /// Fonts for detail values and field names, read from the database settings by changeFonts
        /// and applied to each label the detail panel creates.
        /// </summary>
        private Font detailValueFont;
        private Font detailFieldFont;
        /// <summary>
        /// True while fillCombos rebuilds the filter combo boxes, so their SelectedIndexChanged
        /// handlers return early instead of rewriting the filters.
        /// </summary>
        private bool supress_CmbFilter_Event;
        /// <summary>
        /// Shared status bar helper, built in the constructor and used statically by the handlers
        /// to show counts and errors.
        /// </summary>
        public static StatusBarController StatusLine;
        /// <summary>
        /// Idle timer that locks the vault; initAutoLock configures it and only Restart_IdleTimer
        /// starts it.
        /// </summary>
        private ApplicationIdleData.ApplicationIdle appAutoLock;
        /// <summary>
        /// Column widths kept per type filter, rebuilt from the settings string on each database
        /// load and written back by saveSettings; null until a database has been loaded.
        /// </summary>
        private ColumnsWidthController columnWidth;

        #region [ main form ]

        /// <summary>
        /// Font and text shared by the print steps: PrepareRecordsForPrint fills stringToPrint, and
        /// each PrintPage call draws what fits and cuts that part off.
        /// </summary>
        private Font printFont = new Font("Arial", 12);
        private string stringToPrint = string.Empty;
        public MainForm()
        {
            DebugLogging.LogMessage("Initializing component");
            InitializeComponent();
            // Mono's tool strip layout leaves a hosted text box no width unless it has a minimum.
            txtSearch.TextBox.MinimumSize = new Size(120, 0);

            // The instance is not kept in a field; other handlers reach the lock state through
            // LockController.Current.
            new LockController(this, splitContainer1);
            this.StartPosition = FormStartPosition.CenterScreen;

            #region grid event handlers
            // Grid handlers not set up in InitializeComponent are added here: sorting, type-ahead
            // and column width tracking.
            gridData.Sorted += new System.EventHandler(this.gridData_Sorted);
            gridData.SortCompare += new DataGridViewSortCompareEventHandler(this.gridData_SortCompare);
            gridData.KeyPress += new KeyPressEventHandler(this.gridData_KeyPress);
            gridData.ColumnWidthChanged += gridData_ColumnWidthChanged;
            #endregion

            #region search event handlers
            // Search box and filter combo key handlers move focus to the grid on Enter or Down,
            // and the search box clears the grid selection while it has focus.
            txtSearch.Enter += txtSearch_Enter;
            txtSearch.Leave += txtSearch_Leave;
            txtSearch.KeyUp += txtSearch_KeyUp;
            txtSearch.KeyPress += new KeyPressEventHandler(this.txtSearch_KeyPress);
            cmbTypeFilter.KeyDown += cmbTypeFilter_KeyDown;
            cmbGroupsFilter.KeyDown += cmbGroupsFilter_KeyDown;
            #endregion

            // The idle timer is only configured here; it starts once a database is shown or
            // opened, through Restart_IdleTimer.
            initAutoLock();
            SyncController.SyncSettingsChanged += MDatabaseSync_SyncSettingsChanged;
            
            #region Filter events & controls
            // Every filter change raised by the controller rebuilds the grid and updates the
            // highlight of the control whose filter changed.
            FilterController.FilterChanged +=new EventHandler<FilterChangedEventArgs>(this.FilterController_FilterChanged);
            #endregion

            // Built after InitializeComponent because it needs the status strip and both labels to
            // exist.
            MainForm.StatusLine = new StatusBarController(statusStrip1, lblStatus, lblStatusError);

            // Keeps the detail panel at least 200 pixels along the split whenever it is shown.
            splitContainer1.Panel2MinSize = 200;

            // The recent-files menu follows every change DataController makes to its list.
            DataController.UpdateMRUMenuEvent += new System.EventHandler(this.DataController_UpdateMRUMenuEvent);

            // Hands the toolbar sync button to SyncController so sync code outside this form can
            // change its state.
            SyncController.BtnSync = this.btnSync;

            // Favorites Bar stuff
            ctlFavoriteFilter.CloseFavoritesBarEvent += ctlFavoriteFilter_CloseFavoritesBarEvent;

            // With this licence flag set, both the purchase and the deactivate entries are hidden;
            // showHidePurchaseMenuItems later only changes their enabled state.
            if (PaddleController.esellerateLicense)
            {
                purchasemSecureToolStripMenuItem.Visible = false;
                DeactivatePaddleMenuItem.Visible = false;
            }
        }

        private void DataController_UpdateMRUMenuEvent(object sender, EventArgs e)
        {
            // The event's sender carries the new list; any sender that is not an MRU is ignored.
            var newMRUList = sender as MRU;
            if (newMRUList != null)
            {
                fill_MenuItems(newMRUList, RecentToolStripMenuItem);
            }
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Startup order: window placement and recent files first, then the network link, then
            // the database, so the link exists before data can arrive and filters are refreshed
            // only after a database is loaded. The finally block marks sync as stable and sets the
            // purchase items even if a step fails.
            try
            {
                loadCommonSettings();

                // start the bonjour service
                SocketController.DataIsChanged += SocketController_DataIsChanged;
                // With Wi-Fi enabled the listener is created and BonjourController is started only
                // if creation succeeds.
                if (mSettings.Settings.IsWiFiEnabled)
                {
                    if (SocketController.Create(this))
                    {
                        BonjourController.Start(false);
                        DebugLogging.LogMessage("Bonjour started");
                    }
                }
                else
                {
                    // Keeps this form for the link, which Preferences may turn on later.
                    SocketController.Create(this);
                    DebugLogging.LogMessage("Bonjour disabled");
                }

                // open database
                if (DataController.DB == null)
                {
                    // Set only when neither a file name on Program nor a recent file was found.
                    bool createDefaultDB = false;
                    // open or create default database
                    string filename = DataController.getDefaultDBFile();
                    try
                    {
                        // File choice: a file name set on Program wins, then the last entry of the
                        // recent list; only when neither exists may the default file be created.
                        if (!string.IsNullOrEmpty(Program.FileName))
                        {
                            filename = Program.FileName;
                        }
                        else if (mSettings.Settings.MRUList.Count > 0)
                        {
                            filename = mSettings.Settings.MRUList.GetLast();
                        }
                        else
                        {
                            createDefaultDB = true;
                        }

                        // The chosen name is passed through ValidateFileName before it is checked
                        // or opened.
                        filename = DataController.ValidateFileName(filename);

                        // A new default database is created only when nothing else was asked for
                        // and the default file is missing; an existing default file is opened like
                        // any other.
                        if (createDefaultDB && !File.Exists(filename))
                        {
                            createDatabase(filename);
                        }
                        else
                        {
                            openDatabase(filename);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed open leaves an empty lock screen and reports the file name with
                        // the error message.
                        LockController.Current.EmptyScreen();
                        MShow.Error(string.Format(MString.CRLF(Resources.Localization.Localization.Error_while_opening_database), filename, ex.Message));
                    }
                    finally
                    {
                        createDefaultDB = false;
                    }
                }

                // Type fields are brought up to date and the auto-backup question asked only when
                // a database actually loaded.
                if (DataController.DB != null && DataController.DB.Data != null)
                {
                    DataController.DB.Data.UpdateTypeFields();
                    askAutoBackup();
                }

                // Filter highlights are set from the restored filter state before focus goes to
                // the search box.
                this.FiltersRefresh();
                txtSearch.Focus();

                // the check at start shows only a newer version
                if (mSettings.Settings.IsAutoUpdate)
                {
                    // The startup check passes true, the menu command false; the update controller
                    // decides what each reports.
                    new UpdatesController(true).CheckForNewVerion();
                }
            }
            finally
            {
                DebugLogging.LogMessage("Main form loaded");
                SyncController.AutoSyncState = AutoSyncStateEnum.Stable;
                showHidePurchaseMenuItems();
            }
        }

        private static void askAutoBackup()
        {
            // Asks only while AutoBackupWarning is set and AutoBackupLength is negative. Yes sets
            // the length to 10 and No to 0, both clearing the warning; Retry, Ignore or closing
            // the form change nothing, so the question returns at the next load.
            if (DataController.DB != null)
            {
                DBSettings settings = DataController.DB.Settings;
                if (settings.AutoBackupWarning && settings.AutoBackupLength < 0)
                {
                    AutoBackupWarningForm frmAutoBackupWarning = new AutoBackupWarningForm();
                    DialogResult btn = frmAutoBackupWarning.ShowDialog();
                    switch (btn)
                    {
                        case DialogResult.No: // disable automatic backup
                            settings.AutoBackupWarning = false;
                            settings.AutoBackupLength = 0;
                            break;
                        case DialogResult.Yes: // enable automatic backup
                            settings.AutoBackupWarning = false;
                            settings.AutoBackupLength = 10;
                            break;
                        case DialogResult.Retry: // continue to warn
                        case DialogResult.Ignore: // continue to warn
                        default: // forced close
                            break;
                    }
                }
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // stop the bonjour service
            BonjourController.Stop();
            MClipboard.Clear();

            mSecureDB db = DataController.DB;
            if (db != null && db.Loaded)
            {
                saveSettings();
                db.Save();
            }
        }

        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so the form sees keys before the focused control. Shortcuts act
            // only while unlocked: Ctrl+S selects the search text, Ctrl+Alt+L writes a statistics
            // file. Errors go only to the debug log.
            try
            {
                if (LockController.Current.LockState == LockController.LockStateEnum.Unlocked)
                {
                    if (e.KeyCode == Keys.S && e.Control)
                    {
                        txtSearch.TextBox.Select();
                        txtSearch.SelectAll();
                    }
                    else if (e.KeyCode == Keys.L && e.Control && e.Alt)
                    {
                        PrintStat(DataController.DB.Data, "stat.txt");
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLogging.LogMessage("Error in MainForm_KeyDown: " + ex.Message);
            }
        }

        private static void PrintStat(MSecureData dbdata, string statfile)
        {
            // Writes the data's ToString text to statfile in the folder of the open database,
            // replacing any older copy; the first line holds the database path and the current
            // time. The folder is created if it is missing.
            string path = Path.GetDirectoryName(DataController.DB.Filename);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            string filename = Path.Combine(path, statfile);
            string statistics = dbdata.ToString();

            if (File.Exists(filename))
            {
                File.Delete(filename);
            }

            using (StreamWriter writer = File.CreateText(filename))
            {
                writer.WriteLine("{0} - {1}", DataController.DB.Filename, DateTime.Now);
                writer.Write(statistics);
                writer.Close();
            }
            MShow.Info(Resources.Localization.Localization.Statistics_saved_in + filename);
        }

        /// <summary>
        /// controls the settings that are common no matter what database is opened
        /// </summary>
        private void loadCommonSettings()    
        {
            // Saved window place and size decide how the form opens.
            Point location  = mSettings.Settings.FormLocation;
            Size size   = mSettings.Settings.FormSize;
            DebugLogging.LogMessage("Checking last screen location");
            Rectangle virtualScreen = SystemInformation.VirtualScreen;
            DebugLogging.LogMessage($"screen = {virtualScreen}");

            // A place of 0,0 with a size of 1000 x 700 is taken as the never-saved default, so the
            // form is centred.
            if (location.X == 0 && location.Y == 0 &&  size.Width == 1000 && size.Height == 700)
            {//defaults
                this.StartPosition = FormStartPosition.CenterScreen;
            }
            else if (MScreen.IsFormFitScreen(location, size))
            {
                // Mono centers a CenterScreen form after its Load event, which would undo the saved place.
                this.StartPosition = FormStartPosition.Manual;
                this.DesktopLocation = location;
                this.Size = size;
            }
            else
            {
                // A saved place that no longer fits any screen is dropped: the form is centred at
                // the default size.
                this.StartPosition = FormStartPosition.CenterScreen;
                this.Size = new Size(1000, 700);
            }
            // read splitContainer last position
            if (mSettings.Settings.SplitterDistance != 0)
            {
                // The splitter is stored as its distance from the window's right edge, so the
                // detail panel keeps its width. A saved 300 with a width of 1000 puts the splitter
                // at 700; a saved 990 with a width of 1000 is cut to 970 first, giving 30.
                if (this.Width < mSettings.Settings.SplitterDistance + 30)
                {
                    mSettings.Settings.SplitterDistance = this.Width - 30;
                }
                splitContainer1.SplitterDistance = this.Width - mSettings.Settings.SplitterDistance;
            }

            // read window state
            this.WindowState = mSettings.Settings.WindowState;

            // fill recent files menu 
            MRU list = mSettings.Settings.MRUList;
            // The recent list is common to all databases, so it is filled here rather than per
            // database.
            fill_MenuItems(list, RecentToolStripMenuItem);
        }

        /// <summary>
        /// loads settings that are particular to the selected database
        /// </summary>
        private void loadDBSettings()
        {
            // Refreshes everything tied to the open database: password menu text, fonts, detail
            // view, mask state, saved filters, column widths, combos and grid. Without a database
            // the combos, grid and detail view are emptied instead.
            if (DataController.DB != null)
            {
                if (DataController.DB.Converter.HasPassword())
                {
                    setPasswordToolStripMenuItem.Text = Resources.Localization.Localization.Change_password;
                }
                else
                {
                    setPasswordToolStripMenuItem.Text = Resources.Localization.Localization.Set_password;
                }

                DBSettings Settings = DataController.DB.Settings;
                // Fonts are applied before the grid is filled, since addRowsToGrid takes its row
                // height from the grid font.
                changeFonts();

                showDetailViewToolStripMenuItem.Checked = Settings.ShowDetailView;
                // The flag makes the CheckedChanged handler skip its fillGrid if the mask state
                // changes here, since fillGrid runs below anyway; it is reset right after in case
                // the state did not change and the handler never ran.
                initmaskSensitiveFieldsOnly = true;
                this.maskSensitiveFields = !Settings.ShowSensitiveOnStart;
                initmaskSensitiveFieldsOnly = false;

                // Filter events are suppressed while the saved filters and current record are
                // restored, so the grid is not rebuilt once per value; fillGrid below rebuilds it
                // once.
                FilterController.SupressFilterChanged = true;
                    FilterController.TypeFilter = Settings.TypesFilter;
                    FilterController.GroupFilter = Settings.GroupsFilter;
                    FilterController.FavoriteFilter = Settings.FavoriteFilter;

                    FilterController.CurrentRecordID = -1;
                    this.txtSearch.Text = string.Empty;
                    setFilterBackColor(txtSearch, false);
                FilterController.SupressFilterChanged = false;

                // Widths saved for this database replace any left from the previous one.
                columnWidth = new ColumnsWidthController(Settings.SColumnWidth);

                // Combos come before the grid because the index lookups may replace a saved filter
                // that no longer exists, and the grid then uses that filter.
                fillCombos();
                fillGrid();
                this.FiltersRefresh();
                ShowTitle();
            }
            else
            {
                cmbTypeFilter.Items.Clear();
                cmbGroupsFilter.Items.Clear();
                gridData.Rows.Clear();
                clearDetailView();
            }
        }

        public void ShowTitle()
        {
            // The title shows the full path of the open database; with none it is left as it was.
            if (DataController.DB != null)
            {
                this.Text = $"mSecure - {DataController.DB.Filename}";
            }
        }

        private void fill_MenuItems(MRU list, ToolStripMenuItem mruMenu)
        {
            // Rebuilds the recent-files menu with the newest file first; the separator and the
            // clear entry are added only when the list is not empty. Each entry's text is the path
            // RecentFile_click opens.
            mruMenu.DropDownItems.Clear();

            foreach (String item in list.GetReversedList())
            {
                ToolStripMenuItem newitem = new ToolStripMenuItem(item, null, new EventHandler(RecentFile_click));
                mruMenu.DropDownItems.Add(newitem);
            }
            if (list.Count > 0)
            {
                mruMenu.DropDownItems.Add(new ToolStripSeparator());
                ToolStripMenuItem clearMenu = new ToolStripMenuItem(Resources.Localization.Localization.Clear_Recents, null, new EventHandler(ClearRecentFiles_click));
                mruMenu.DropDownItems.Add(clearMenu);
            }
        }

        /// <summary>
        /// the Click event handler for the recent files menu items
        /// </summary>
        private void RecentFile_click(object sender, EventArgs e)
        {
            // A menu item's ToString returns its text, here the stored path.
            openDatabase(sender.ToString());
        }

        private void ClearRecentFiles_click(object sender, EventArgs e)
        {
            // Empties the recent list but adds the open database back so it is still remembered. A
            // database in the program's own folder is stored by bare file name, with folders
            // compared case-insensitively.
            try
            {
                MRU list = mSettings.Settings.MRUList;
                list.Clear();
                RecentToolStripMenuItem.DropDownItems.Clear();    
                mSecureDB db = DataController.DB;
                if (db != null)
                {
                    string appDir = Application.StartupPath;
                    string dbFullFileName = db.Filename;
                    string dbDir = Path.GetDirectoryName(dbFullFileName);
                    if (appDir.ToLower() == dbDir.ToLower())
                    {
                        dbFullFileName = Path.GetFileName(dbFullFileName);
                    }

                    list.Add(dbFullFileName);
                }
            }
            catch (Exception ex)
            {
                MShow.Error(ex.Message);
            }
        }

        private void saveSettings()
        {
            // Saves window and per-database settings and writes them; without a database nothing
            // is saved. When maximized or minimized the bounds come from RestoreBounds, so the
            // next start restores a normal window. The splitter is stored as its distance from the
            // right edge: width 1000 with splitter 700 stores 300.
            if (DataController.DB != null)
            {
                DBSettings Settings = DataController.DB.Settings;

                // save window state
                mSettings.Settings.WindowState = this.WindowState;
                // save form position and size
                switch (this.WindowState)
                {
                    case FormWindowState.Maximized:
                        mSettings.Settings.FormLocation = this.RestoreBounds.Location;
                        mSettings.Settings.FormSize = this.RestoreBounds.Size;
                        mSettings.Settings.SplitterDistance = this.Width - splitContainer1.SplitterDistance;
                        break;
                    case FormWindowState.Minimized:
                        mSettings.Settings.FormLocation = this.RestoreBounds.Location;
                        mSettings.Settings.FormSize = this.RestoreBounds.Size;
                        mSettings.Settings.SplitterDistance = this.RestoreBounds.Size.Width - splitContainer1.SplitterDistance;
                        break;
                    case FormWindowState.Normal:
                        mSettings.Settings.FormLocation = this.DesktopLocation;
                        mSettings.Settings.FormSize = this.Size;                    
                        mSettings.Settings.SplitterDistance = this.Width - splitContainer1.SplitterDistance;
                        break;
                }

                if (Settings != null)
                {
                    // The show-all type and group entries are stored as empty strings.
                    string typeName = getTypeFilterName();
                    Settings.TypesFilter = (typeName == Constants.kTypeShowAll) ? "" : typeName;

                    string groupName = getGroupFilterName();
                    Settings.GroupsFilter = (groupName == Constants.kGroupsShowAll) ? "" : groupName;
                    
                    // Filter state, column widths and these values are copied into the shared
                    // settings before they are saved.
                    Settings.FavoriteFilter = FilterController.FavoriteFilter;
                    Settings.SColumnWidth = columnWidth == null ? string.Empty : columnWidth.ToString();
                    Settings.CopyTo(mSettings.Settings);
                }
                mSettings.Settings.Save();
            }
        }

        private void gridData_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Entering a row selects it, shows it and makes its record current. While fillGrid
                // replaces rows the flag skips this, so the remembered record is not overwritten
                // by rows entered one after another.
                if (!FilterController.SupressCurrentRecordChanged)
                {
                    DataGridViewRow Row = gridData.Rows[e.RowIndex];
                    Row.Selected = true;
                    int id = showItem(Row);
                    FilterController.CurrentRecordID = id;
                }
            }
            catch (Exception ex)
            {
                DebugLogging.LogMessage("Error in gridData_RowEnter: " + ex.Message);
            }
        }

        private void gridData_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // start editing record
            try
            {
                // Header double-clicks arrive with a row index of -1 and are ignored.
                if (e.RowIndex >= 0)
                {
                    var row = gridData.Rows[e.RowIndex];
                    editRecord(row);
                }
            }
            catch (Exception ex)
            {
                MShow.Error(ex.Message);
            }
        }

        

        private void gridData_Sorted(object sender, EventArgs e)
        {
            try
            {
                // Stores the sorted column, or -1, so fillGrid can sort by it again after the next
                // rebuild.
                int sortedColumnIndex = -1;
                DataGridViewColumn sortedColumn = gridData.SortedColumn;
                if (sortedColumn != null)
                {
                    sortedColumnIndex = gridData.Columns.IndexOf(sortedColumn);
                }

                if (DataController.DB != null)
                {
                    DBSettings Settings = DataController.DB.Settings;
                    Settings.SortedColumnIndex = sortedColumnIndex;
                }
            }
            catch (Exception ex)
            {
                DebugLogging.LogMessage("Error in gridData_Sorted. " + ex.Message);
            }
        }

        private void gridData_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            // Compares cells as strings, with null as empty. Ties on any column other than the
            // description (index 2) are broken by the description, so two rows with the same type
            // sort by description. Handled tells the grid to use this result.
            object val = e.CellValue1;
            string cellValue1 = val == null ? "" : val.ToString();

            val = e.CellValue2;
            string cellValue2 = val == null ? "" : val.ToString();

            e.SortResult = string.Compare(cellValue1, cellValue2);

            if (e.SortResult == 0 && e.Column.Index != 2)
            {
                val = gridData.Rows[e.RowIndex1].Cells[2].Value;
                cellValue1 = val == null ? "" : val.ToString();

                val = gridData.Rows[e.RowIndex2].Cells[2].Value;
                cellValue2 = val == null ? "" : val.ToString();
                e.SortResult = string.Compare(cellValue1, cellValue2);
            }

            e.Handled = true;
        }

        private void gridData_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            try
            {
                if (columnWidth != null)
                {
                    columnWidth.UpdateWidth(gridData, FilterController.TypeFilter, e.Column.Index, e.Column.Width);
                }
            }
            catch (Exception ex)
            {
                DebugLogging.LogMessage("Error in gridData_ColumnWidthChanged. " + ex.Message);
            }
        }

        private void gridData_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Type-ahead: control characters (below 32) reset the prefix; a printable key
                // within two seconds of the previous one extends it, otherwise it starts a new
                // one. Typing "a" then "b" quickly searches for "ab"; a pause before "b" searches
                // for "b".
                DateTime nowTime = DateTime.Now;
                if (e.KeyChar < 32)
                {
                    lastKeys = "";
                }
                else
                {
                    if ((nowTime - lastTimePressed).TotalSeconds >= 2)
                    {
                        lastKeys = e.KeyChar.ToString();
                    }
                    else
                    {
                        lastKeys += e.KeyChar.ToString();
                    }

                    selectRowByFirstLetters();
                }
                lastTimePressed = nowTime;
            }
            catch (Exception ex)
            {
                DebugLogging.LogMessage("Error in gridData_KeyPress. " + ex.Message);
            }
        }

        private void selectRowByFirstLetters()
        {
            // Scans rows from the top and makes the first match current, ignoring case. Without a
            // sorted column the record description from the row tag is matched; with one, the text
            // of the sorted column. Setting CurrentCell fires RowEnter, which shows the record.
            int sortedColumnIndex = -1;
            DataGridViewColumn sortedColumn = gridData.SortedColumn;
            if (sortedColumn != null)
            {
                sortedColumnIndex = gridData.Columns.IndexOf(sortedColumn);
            }

            DataGridViewRowCollection rows = gridData.Rows;
            if (rows != null)
            {
                for (int rowIndex = 0; rowIndex < rows.Count; rowIndex++)
                {
                    if (sortedColumnIndex < 0)
                    {
                        var record = rows[rowIndex].Tag as MRecord;
                        if (record != null)
                        {
                            if (record.Description.StartsWith(lastKeys, StringComparison.InvariantCultureIgnoreCase))
                            {
                                gridData.CurrentCell = gridData[0, rowIndex];
                                break;
                            }
                        }
                    }
                    else
                    {
                        object val = rows[rowIndex].Cells[sortedColumnIndex].Value;
                        if (val != null)
                        {
                            if (val.ToString().StartsWith(lastKeys, StringComparison.InvariantCultureIgnoreCase))
                            {
                                gridData.CurrentCell = gridData[0, rowIndex];
                                break;
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region [ update data from different sources ]
        /// <summary>
        /// This event is rised when remote computer sends NEW data to this computer.
        /// Data is saved to XML file
        /// </summary>
        private void SocketController_DataIsChanged(object sender, EventArgs<MSecureData> e)
        {
            try
            {
                // get and save to file data from iPad
                MSecureData data = e.Data;

                // Replaces the whole database content with the received data, after its types and
                // groups are sorted by name and flags set on every entry.
                if (data != null && data.Records != null)
                {
                    // The sender carries a reason string: data tagged "mSecureData" is taken
                    // without asking, any other reason needs a Yes from the user.
                    string reason = sender as string;                    
                    if (reason == "mSecureData" || MShow.Question(MString.CRLF(Resources.Localization.Localization.mSecure_for_iPhone_has_sent_a_backup_to_this_computer), Resources.Localization.Localization.Backup_Received) == DialogResult.Yes)
                    {
                        data.SortTypesByName();
                        data.SortGroupsByName();
                        data.UpdateTypeFields();
                        data.SetDbFlagForAll();
                        DataController.DB.Data = data;
                        DataController.DB.SaveAndSync(1000);

                        // Combos and grid are rebuilt so the new data is shown at once.
                        fillCombos();
                        fillGrid();
                    }
                }                
            }
            catch (Exception ex)
            {
                MShow.Error(ex.Message);
            }
        }
        #endregion

        #region [ filling grid ]
        /// <summary>
        /// find and select row selected by user
        /// and show its parameters in the right
        /// </summary>
        private void fillGrid()
        {
            try
            {
                // Rebuilds the grid: the first three columns (icon, type, description) stay and
                // the field columns after them are recreated. A type filter gives one column per
                // field of that type; otherwise the widest record's field count, or 6 when that is
                // 0. A type with 4 fields gives 7 columns. The flag stops RowEnter while rows are
                // replaced, so SetCurrentRow can reselect the remembered record.
                FilterController.SupressCurrentRecordChanged = true;

                MSecureData data = DataController.DB.Data;
                DBSettings settings = DataController.DB.Settings;

                // The first visible row is remembered so the scroll position survives the rebuild.
                int prevFirstRowIndex = gridData.FirstDisplayedScrollingRowIndex;
                this.SuspendLayout();
                gridData.Rows.Clear();
                while (gridData.ColumnCount > 3)
                {
                    gridData.Columns.RemoveAt(gridData.ColumnCount - 1);
                }

                string typename = FilterController.TypeFilter;
                MType type = null;
                if (data.Types != null)
                {
                    if (typename != Constants.kTypeShowAll)
                    {
                        type = data.findTypeByName(typename);
                    }
                }
                
                int fieldCount, columnNumber = 3;
                if (type != null)
                {
                    fieldCount = 0;
                    if (type.Fields != null)
                    {
                        fieldCount = type.Fields.Count;
                    }
                    gridData.ColumnCount = 3 + fieldCount;
                    foreach (MTypeField field in type.Fields)
                    {
                        DataGridViewColumn column = gridData.Columns[columnNumber++];
                        column.Name = field.Name;
                    }
                }
                else
                {
                    // Without a type filter the columns are named by number only, since records of
                    // different types share them.
                    fieldCount = data.MaxFieldCount();
                    if (fieldCount == 0) { fieldCount = 6; }
                    gridData.ColumnCount = 3 + fieldCount;
                    for (int i = 0; i < fieldCount; i++)
                    {
                        DataGridViewColumn column = gridData.Columns[columnNumber++];
                        column.Name = string.Format(Resources.Localization.Localization.Field_0, i + 1);
                    }
                }

                addRowsToGrid(data, type, columnNumber);

                // Saved widths for the current type filter are applied after the rows are in
                // place.
                if (columnWidth != null)
                {
                    columnWidth.SetGridColumnWidth(gridData, typename);
                }
                // maxim width for description columns
                int widthall = 0;
                // Width left over at the right goes to the description column: columns of 500 in a
                // grid of 600 widen it by 98.
                foreach (DataGridViewColumn gridDataColumn in gridData.Columns)
                {
                    widthall += gridDataColumn.Width;
                }
                if (widthall < gridData.Width)
                {
                    gridData.Columns[2].Width += gridData.Width - widthall - 2;
                }

                // The saved sort column is applied again, always ascending, when it still exists
                // in the new column set.
                int sortedColumnIndex = settings.SortedColumnIndex;
                if (0 <= sortedColumnIndex && sortedColumnIndex < gridData.Columns.Count)
                {
                    DataGridViewColumn sortedColumn = gridData.Columns[sortedColumnIndex];
                    if (sortedColumn != null)
                    {
                        gridData.Sort(sortedColumn, System.ComponentModel.ListSortDirection.Ascending);
                    }
                }

                SetCurrentRow(prevFirstRowIndex);
            }
            catch (Exception ex)
            {
                DebugLogging.LogMessage("Error in fillGrid. " + ex.Message);
            }
            finally
            {
                FilterController.SupressCurrentRecordChanged = false;
                this.ResumeLayout();
            }
        }

        private void SetCurrentRow(int firstRowIndex)
        {
            try
            {
                // Reselects the remembered record after a rebuild. While the search box has focus
                // nothing is selected. Otherwise the row with the matching record ID is made
                // current; if none matches, the first row is used and its ID stored. With no rows
                // the detail view is cleared and the ID set to -1.
                if (txtSearch.Focused)
                {
                    gridData.ClearSelection();
                }
                else
                {
                    int currentRecordID = FilterController.CurrentRecordID;
                    DataGridViewRowCollection rows = gridData.Rows;
                    if (rows != null && rows.Count > 0)
                    {
                        var rowIndex = 0;
                        if (currentRecordID > 0)
                        {
                            bool recordFound = false;
                            for (int i = 0; i < rows.Count; i++)
                            {
                                MRecord record = rows[i].Tag as MRecord;
                                if (record != null && record.RecordID == currentRecordID)
                                {
                                    rowIndex = i;
                                    recordFound = true;
                                    break;
                                }
                            }

                            if (!recordFound)
                            {
                                MRecord record = rows[0].Tag as MRecord;
                                if (record != null)
                                {
                                    FilterController.CurrentRecordID = record.RecordID;
                                }
                            }
                        }

                        var cell = gridData[0, rowIndex];

                        // The old first visible row is restored only if it still exists in the
                        // rebuilt grid.
                        if (firstRowIndex >= 0 && firstRowIndex < gridData.Rows.Count)
                        {
                            gridData.FirstDisplayedScrollingRowIndex = firstRowIndex;
                        }

                        gridData.CurrentCell = cell;
                        gridData.CurrentRow.Selected = true;
                        showItem(gridData.Rows[rowIndex]);
                    }
                    else
                    {
                        gridData.CurrentCell = null;
                        showItem(null);
                        FilterController.CurrentRecordID = -1;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private void GetCurrentRow()
        {
            // Stores the current row's record ID in FilterController; with no current row nothing
            // changes.
            DataGridViewRowCollection rows = gridData.Rows;
            if (rows != null && gridData.CurrentRow != null)
            {
                int currentRowIndex = gridData.CurrentRow.Index;
                MRecord record = rows[currentRowIndex].Tag as MRecord;
                if (record != null)
                {
                    FilterController.CurrentRecordID = record.RecordID;
                }
            }            
        }

        private void GetNextRow()
        {
            // Picks the record to show after the current row is deleted: the next row, or the
            // previous one when the current row is last. With a single row the index becomes -1
            // and the ID is cleared to -1.
            DataGridViewRowCollection rows = gridData.Rows;
            if (rows != null && rows.Count > 0 && gridData.CurrentRow != null)
            {
                int currentRowIndex = gridData.CurrentRow.Index;
                if (currentRowIndex == rows.Count - 1)
                {
                    currentRowIndex--;
                }
                else
                {
                    currentRowIndex++;
                }

                if (currentRowIndex >= 0 && currentRowIndex < rows.Count)
                {
                    MRecord record = rows[currentRowIndex].Tag as MRecord;
                    if (record != null)
                    {
                        FilterController.CurrentRecordID = record.RecordID;
                    }
                }
                else
                {
                    FilterController.CurrentRecordID = -1;
                }
            }
            else
            {
                FilterController.CurrentRecordID = -1;
            }
        }

        private void addRowsToGrid(MSecureData data, MType type, int columnnumber)
        {
            // Adds a row for each record that passes the filters: icon, type name, description,
            // then field values in order. Without a type filter each record uses its own type for
            // masking and naming. Sensitive fields show six asterisks while masking is on, and
            // values beyond the grid's column count are dropped.
            SocketController.ClearSocketState();
            // Mono draws no text that doesn't fit in its row, so the rows' height follows the grid font.
            int rowHeight = gridData.DefaultCellStyle.Font.Height + 9;
            foreach (var record in data.Records)
            {
                if (FilterController.IsMatched(record))
                {
                    var rowData = new object[columnnumber];
                    var recordType = type;
                    if (type == null)
                    {
                        recordType = data.findTypeByID(record.TypeID);
                    }
                    int cellIndex = 0;

                    // Icon choice: the record's own icon, then its type's icon, then "blank.png".
                    string iconName = "blank.png";
                    if (!string.IsNullOrEmpty(record.Icon))
                    {
                        iconName = record.Icon;
                    }
                    else if (recordType != null && !string.IsNullOrEmpty(recordType.Icon))
                    {
                        iconName = recordType.Icon;
                    }
                    // The first cell stays empty here; an image cell replaces it after
                    // CreateCells.
                    rowData[cellIndex++] = null;
                    rowData[cellIndex++] = recordType == null ? string.Empty : recordType.Name;
                    rowData[cellIndex++] = record.Description.ToString();
                    for (int i = 0; i < record.Fields.Count; i++)
                    {
                        string recordValue = record.Fields[i].Value;
                        if (recordType != null)
                        {
                            if (recordType.Fields != null)
                            {
                                if (i < recordType.Fields.Count)
                                {
                                    MTypeField field = recordType.Fields[i];
                                    if (maskSensitiveFields)
                                    {
                                        if (field.Sensitive)
                                        {
                                            recordValue = "******";
                                        }
                                    }
                                }
                            }
                        }
                        if (cellIndex < gridData.ColumnCount)
                        {
                            rowData[cellIndex++] = recordValue;
                        }
                    }

                    var rowGrid = new DataGridViewRow();
                    rowGrid.Height = rowHeight;
                    rowGrid.CreateCells(gridData, rowData);
                    var cell = new DataGridViewImageCell(false);
                    cell.ImageLayout = DataGridViewImageCellLayout.Zoom;
                    cell.Value = TypeIcon.GetImage(iconName);
                    // Mono's cell collection inserts on assignment, so the first cell is replaced explicitly.
                    rowGrid.Cells.RemoveAt(0);
                    rowGrid.Cells.Insert(0, cell);

                    // The row tag holds the record, which the detail view, selection, copy and
                    // delete code read back.
                    rowGrid.Tag = record;
                    gridData.Rows.Add(rowGrid);
                }
            }
        }

        private void pbxFavorite_Click(object sender, EventArgs e)
        {
            try
            {
                // Toggles the favourite flag of the record shown in the detail panel, stamps its
                // change time and saves. Combos are refilled because their counts may change. With
                // the favourite filter on, the grid is rebuilt so an unmarked record leaves the
                // list; otherwise only the star icon is redrawn.
                var picFavorite = sender as PictureBox;
                if (picFavorite != null)
                {
                    MRecord record = picFavorite.Tag as MRecord;
                    if (record != null)
                    {
                        record.Favorite = !record.Favorite;
                        record.ModDate = DateTime.Now;
                        DataController.DB.SaveAndSync(0);
                        fillCombos();

                        if (!FilterController.FavoriteFilter)
                        {
                            drawFavoriteIcon(record);
                        }
                        else
                        {
                            fillGrid();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MShow.Error(ex.Message);
            }
        }
        #endregion

        #region Details View
        private void pnlDetailView_Click(object sender, EventArgs e)
        {
            // Clicks on the detail panel and its labels focus the panel, but only when its content
            // is taller than the panel, so there is something to scroll.
            setFocusForpnlDetailView();
        }

        private void pnlDetailView_Scroll(object sender, ScrollEventArgs e)
        {
            setFocusForpnlDetailView();
        }

        private void setFocusForpnlDetailView()
        {
            if (tlpDetailView.PreferredSize.Height > tlpDetailView.Height)
            {
                tlpDetailView.Focus();
            }
        }

        private void drawFavoriteIcon(MRecord record)
        {
            // Shows the on or off star for a record, and no image for null.
            if (record != null)
            {
                if (record.Favorite)
                {
                    pbxFavorite.Image = Properties.Resources.favoritesIconOn;
                }
                else
                {
                    pbxFavorite.Image = Properties.Resources.favoritesIconOff;
                }
            }
            else
            {
                pbxFavorite.Image = null;
            }
        }

        private int showItem(DataGridViewRow row)
        {
            // Fills the detail panel from a grid row and returns its record ID, or -1 when the row
            // has no record, the panel is collapsed, or an error occurs. The icon is taken from
            // the row's image cell, and the group line is shown only for records with a set change
            // time.
            int id = -1;
            try
            {
                if (!splitContainer1.Panel2Collapsed)
                {
                    MRecord record = null;
                    if (row != null)
                    {
                        record = row.Tag as MRecord;
                    }

                    // hide the Detail View when the list is empty
                    tlpDetailView.Visible = record != null;

                    if (record != null)
                    {
                        id = record.RecordID;
                        MSecureData data = DataController.DB.Data;
                        if (data != null)
                        {
                            var imageCell = row.Cells[0] as DataGridViewImageCell;
                            if (imageCell != null)
                            {
                                pbxIcon.Image = imageCell.Value as Image;
                            }
                            else
                            {
                                pbxIcon.Image = null;
                            }
                            lblDescription.AutoEllipsis = true;
                            lblDescription.Text = record.Description;
                            // The favourite icon's tag holds the shown record; the favourite
                            // toggle and the run: link arguments read it from there.
                            pbxFavorite.Tag = record;
                            drawFavoriteIcon(record);
                            MType type = data.findTypeByID(record.TypeID);
                            showRecordInDetailView(record, type);

                            if (record.ModDate != DateTime.MinValue )
                            {
                                var groupName =  data.findGroupNameByID(record.GroupID);                                
                                setDetailStatus(groupName, record.ModDate);
                            }
                            else
                            {
                                lblDetailStatus.Text = string.Empty;
                            }
                        }
                    }
                    else
                    {
                        clearDetailView();
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLogging.LogMessage("Error in showItem: " + ex.Message);
            }
            return id;
        }

        private void setDetailStatus(string sgroup, DateTime moddate)
        {
            // The status line shows group and change time only when the group name is not empty;
            // otherwise it is blank.
            var statustext = string.Empty;

            if (!string.IsNullOrEmpty(sgroup))
            {
                statustext = string.Format(MString.CRLF(Resources.Localization.Localization.Group_0_Last_modified), sgroup, moddate);
            }

            lblDetailStatus.Text = statustext;
        }

        private void clearDetailView()
        {
            // Empties every part of the detail panel, including the record kept in the favourite
            // icon's tag.
            pbxIcon.Image = null;
            pbxFavorite.Tag = null;
            drawFavoriteIcon(null);

            lblDescription.Text = "";
            tlpDetailView.Controls.Clear();
            removeClickEventsFromtlpDetailView();
            lblDetailStatus.Text = string.Empty;
        }

        /// <summary>
        /// Data in each copy button's Tag: the full value to copy, the shown value, and whether the
        /// clipboard should treat it as secure.
        /// </summary>
        private class clipboard_data
        {
            public bool Secure;
            public string ShowValue;
            public string CopyValue;
            
            public clipboard_data(bool secure, string showvalue, string copyvalue)
            {
                this.Secure = secure;
                this.ShowValue = showvalue;
                this.CopyValue = copyvalue;
            }
        }
        private void showRecordInDetailView(MRecord record, MType type)
        {
            // Builds detail rows in the type's field order: name, value and copy button for each
            // non-empty field. A sensitive field shows eight asterisks while masking is on, but
            // its copy button keeps the real value. A present note gets its own row, and its text
            // is added below across all three columns. Click handlers are hooked onto the new
            // controls at the end.
            this.SuspendLayout();

            tlpDetailView.Controls.Clear();
            removeClickEventsFromtlpDetailView();
            if (type != null && type.Fields != null)
            {
                foreach (MTypeField field in type.Fields)
                {
                    string val = record.GetFieldValueByFieldID(field.ID);
                    string maskedVal = val;

                    if (maskSensitiveFields && field.Sensitive)
                    {
                        maskedVal = "********";
                    }
                    if (!string.IsNullOrEmpty(val))
                    {
                        addDetailRow(record, field.FieldType, field.Name, maskedVal, val, field.Sensitive);
                    }
                }

                if (!string.IsNullOrEmpty(record.Note))
                {
                    addDetailRow(record, -1, Resources.Localization.Localization.Note, "", record.Note, false);
                }

                addDetailNote(record.Note);

                addClickEventsTotlpDetailView();

                // Fast solution to get a maximum height for the Detail View.
                if (tempSize)
                {
                    tlpDetailView.Size = tlpDetailView.PreferredSize;
                    tempSize = false;
                }

                // Each record is shown scrolled to the top.
                tlpDetailView.AutoScrollPosition = new Point(0);

                if (tlpDetailView.VerticalScroll.Visible)
                {
                    // "Dock" seems to force the recalc of position and size of the contained controls.
                    tlpDetailView.Dock = DockStyle.None;
                    tlpDetailView.Size = tlpDetailView.DisplayRectangle.Size;
                    tlpDetailView.Dock = DockStyle.Fill;
                }

                if (tlpDetailView.HorizontalScroll.Visible)
                {
                    // Widening and narrowing by 30 pixels leaves the width unchanged but makes the
                    // panel lay out its contents again.
                    tlpDetailView.Width += 30;
                    tlpDetailView.Width -= 30;
                }
            }
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void addClickEventsTotlpDetailView()
        {
            // Hooks each child control's click to the panel handler, so clicking any label can
            // focus the panel.
            if (tlpDetailView != null && tlpDetailView.Controls != null)
            {
                foreach (Control ctl in tlpDetailView.Controls)
                {
                    ctl.Click += pnlDetailView_Click;
                }
            }
        }

        private void removeClickEventsFromtlpDetailView()
        {
            if (tlpDetailView != null && tlpDetailView.Controls != null)
            {
                foreach (Control ctl in tlpDetailView.Controls)
                {
                    ctl.Click -= pnlDetailView_Click;
                }
            }
        }

        private void addDetailRow(MRecord record, int field_type, string typename, string showvalue, string copyvalue, bool sensitive)
        {

            // Adds the three cells of a detail row in table order: the field name with a colon,
            // the value as a link label, and a copy icon. The copy icon keeps the shown and the
            // copied value apart, so a masked value is still copied in full; its colour changes on
            // hover, press and release.
            var labelType = new Label();
            labelType.AutoSize = true;
            labelType.AutoEllipsis = true;
            labelType.Text = typename + ":";

            labelType.Margin = new Padding(0, 10, 0, 0);
            labelType.Font = detailFieldFont;
            labelType.ForeColor = Color.Black;
            labelType.Dock = DockStyle.Top;
            labelType.UseMnemonic = false;
            var labelValue = CreateLinkLabel(record, field_type, typename, showvalue);
            labelValue.Margin = new Padding(0, 10, 0, 0);
            labelValue.UseMnemonic = false;
            var pbxCopy = new PictureBox();
            pbxCopy.Image = Properties.Resources.copyTextIcon;
            pbxCopy.SizeMode = PictureBoxSizeMode.AutoSize;
            pbxCopy.Tag = new clipboard_data(sensitive, showvalue, copyvalue);
            pbxCopy.Click += picCopy_Click;
            pbxCopy.MouseDown += picCopy_MouseDown;
            pbxCopy.MouseUp += picCopy_MouseUp;
            pbxCopy.MouseLeave += picCopy_MouseUp;
            pbxCopy.MouseEnter += picCopy_MouseEnter;
            pbxCopy.Margin = new Padding(0, 10, 0, 0);
            toolTip1.SetToolTip(pbxCopy, string.Format(Resources.Localization.Localization.Click_to_copy_0_to_the_clipboard, typename));
            tlpDetailView.Controls.AddRange(new Control[] { labelType, labelValue, pbxCopy });
        }

        private void addDetailNote(string note)
        {
            // Adds the note as one label spanning the three columns, with its line endings
            // normalised.
            string noteText = Constants.NormalizeEndLines(note);
            var noteLabel = new Label();
            noteLabel.UseMnemonic = false;
            tlpDetailView.Controls.Add(noteLabel);
            this.tlpDetailView.SetColumnSpan(noteLabel, 3);
            noteLabel.AutoSize = true;
            noteLabel.Padding = new Padding(10, 0, 5, 5);
            noteLabel.Font = detailValueFont;
            noteLabel.Text = noteText;
        }

        private LinkLabel CreateLinkLabel(MRecord record,  int field_type, string typename, string text)
        {
            // Builds the value label. The default link over the whole text is removed, so only
            // links added here react. URL fields link the whole text and carry clipboard
            // credentials; email fields link the whole text; other fields link each word starting
            // with a web prefix, or every word when the field name is "url" in any case.
            var linkLabel = new LinkLabel();
            linkLabel.AutoSize = true;
            linkLabel.Text = text;
            linkLabel.Font = detailValueFont;
            linkLabel.Links.RemoveAt(0);
            linkLabel.TextAlign = ContentAlignment.TopLeft;
            if (!string.IsNullOrEmpty(text))
            {
                if (field_type == MTypeField.CONST_TYPE_URL_Field)
                {
                    var link = new LinkLabel.Link(0, text.Length, text);
                    linkLabel.Links.Add(link);
                    linkLabel.LinkClicked += MainForm_LinkClicked;
                    link.Tag = getClipboardTextForURL(record);
                }
                else if (field_type == MTypeField.CONST_TYPE_Email_Field)
                {
                    var link = new LinkLabel.Link(0, text.Length, text);
                    linkLabel.Links.Add(link);
                    linkLabel.LinkClicked += MainForm_EMailLinkClicked;
                }    
                else 
                {
                    // start counts one separator before each word except the first: for words of
                    // lengths 3 and 7 the second link starts at 4. Runs of separators give empty
                    // words, each still adding one, so the offsets stay right.
                    var wordSeparators = new[] { ' ', '\t', '\n', '\r' };
                    string[] words = text.Split(wordSeparators);
 
                    int start = -1;
                    foreach (var word in words)
                    {
                        start++; // added space (none before the first word)
                        var commonUrlPrefixes = new[] { "http://", "www.", "https://" };
                        foreach (var p in commonUrlPrefixes)
                        {
                            if (word.StartsWith(p) || typename.ToLower() == "url")
                            {
                                var link = new LinkLabel.Link(start, word.Length, word);
                                linkLabel.Links.Add(link);
                                linkLabel.LinkClicked += MainForm_LinkClicked;
                                link.Tag = getClipboardTextForURL(record);
                                break;
                            }
                        }
                        start += word.Length;
                    }
                }
            }
            return linkLabel;
        }

        private string getClipboardTextForURL(MRecord record)
        {          
            // Returns what a URL click puts on the clipboard, set by two options: username and
            // password joined by "/" when both are on and a password exists, else the username, or
            // the password alone. Fields are paired with the type's fields by position. Username
            // "bob" and password "pw" with both on give "bob/pw"; both off give an empty string.
            bool isAutoCopyUserName = mSettings.Settings.IsAutoCopyUserName;
            bool isAutoCopyPassword = mSettings.Settings.IsAutoCopyPassword;
            string userName = string.Empty;
            string password = string.Empty;
            string copyvalue = string.Empty;
            
            if (isAutoCopyUserName || isAutoCopyPassword)
            {
                var type = DataController.DB.Data.findTypeByID(record.TypeID);
                for (int n = 0; n < type.Fields.Count && n < record.Fields.Count; n ++)
                {
                    MTypeField field = type.Fields[n];
                    MRecordField recordField = record.Fields[n];
                    if (recordField != null && field != null && field.Name != null)
                    {
                        int fieldType = field.FieldType;
                        if (isAutoCopyUserName && fieldType == MTypeField.CONST_TYPE_Username) 
                        {
                            userName = recordField.Value;
                        }
                        if (isAutoCopyPassword && fieldType == MTypeField.CONST_TYPE_Password) 
                        {
                            password = recordField.Value;
                        }
                    }
                }

                if (isAutoCopyUserName)
                {
                    copyvalue = userName;
                    if (isAutoCopyPassword && !string.IsNullOrEmpty(password))
                    {
                        copyvalue = copyvalue + "/" + password;
                    }
                }
                else if (isAutoCopyPassword)
                {
                    copyvalue = password;
                }
            }
            return copyvalue;
        }

        private void MainForm_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                var linkTarget = e.Link.LinkData as string;
                if (!string.IsNullOrEmpty(linkTarget))
                {
                    string copyvalue = e.Link.Tag as string;
                    if (!string.IsNullOrEmpty(copyvalue))
                    {
                        MClipboard.Put(copyvalue, true);
                    }

                    e.Link.Visited = true;
                    if (linkTarget.StartsWith("run:"))
                    {
                        string linkProgramOrFile = linkTarget.Substring("run:".Length);
                        int iPos = linkProgramOrFile.IndexOf(" ");
                        if (iPos == -1)
                        {   // file
                            Process.Start(linkProgramOrFile);
                        }
                        else
                        {   // program + parameters
                            // The argument specifier %nn will be replaced by the content of the field with ID nn
                            var arguments = linkProgramOrFile.Substring(iPos);
                            // "%" followed by a field ID in the arguments is replaced with that
                            // field's value in the record shown in the detail panel: "run:tool %3"
                            // starts "tool" with field 3's value. The record comes from the
                            // favourite icon's tag, set by showItem.
                            linkProgramOrFile = linkProgramOrFile.Substring(0, iPos);
                            var record = pbxFavorite.Tag as MRecord;
                            if (record != null && arguments.Contains("%"))
                            {
                                var type = DataController.DB.Data.findTypeByID(record.TypeID);
                                if (type != null)
                                {
                                    if (type.Fields != null)
                                    {
                                        if (record.Fields != null)
                                        {
                                            if (record.Fields.Count > 0)
                                            {
                                                // arg extraction
                                                foreach (MTypeField field in type.Fields)
                                                {
                                                    var argid = string.Format("%{0}", field.ID);

                                                    if (arguments.Contains(argid))
                                                    {
                                                        foreach (MRecordField argument in record.Fields)
                                                        {
                                                            if (argument.FieldID == field.ID)
                                                            {
                                                                arguments = arguments.Replace(argid, argument.Value);
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // end of arg extraction
                            Process.Start(linkProgramOrFile, arguments);
                        }
                    }
                    else
                    {
                        // A target without a scheme, such as a bare host name, is opened as an
                        // http address.
                        if (!linkTarget.StartsWith("http://") && !linkTarget.StartsWith("https://") && !linkTarget.StartsWith("ftp://") && !linkTarget.StartsWith("mailto:"))
                        {
                            linkTarget = "http://" + linkTarget;
                        }
                        startAddress(linkTarget);
                    }
                }
            }
            catch
            {
                MShow.Error(Resources.Localization.Localization.Unable_to_open_link_that_was_clicked);
            }
        }

        /// <summary>
        /// Opens a web or e-mail address with the system's handler.
        /// </summary>
        private static void startAddress(string address)
        {
            try
            {
                // When starting the address throws a Win32Exception, it is handed to xdg-open
                // instead.
                Process.Start(address);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // Mono starts programs only, not addresses, so xdg-open is handed the address there.
                Process.Start("xdg-open", address);
            }
        }

        private void MainForm_EMailLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Email links get "mailto:" in front when it is missing before being opened.
                e.Link.Visited = true;
                var linkTarget = e.Link.LinkData as string;
                if (!linkTarget.StartsWith("mailto:"))
                {
                    linkTarget = "mailto:" + linkTarget;
                }
                if (!string.IsNullOrEmpty(linkTarget))
                {
                    startAddress(linkTarget);
                }
            }
            catch
            {
                MShow.Error(Resources.Localization.Localization.Unable_to_open_link_that_was_clicked);
            }
        }

        private void picCopy_MouseEnter(object sender, EventArgs e)
        {
            // Copy icon colours: light blue on hover, blue while pressed, transparent on release
            // or leave.
            try
            {
                ((PictureBox)sender).BackColor = Color.LightBlue;
            }
            catch
            {
            }
        }

        private void picCopy_MouseUp(object sender, EventArgs e)
        {
            try
            {
                ((PictureBox)sender).BackColor = Color.Transparent;
            }
            catch
            {
            }
        }

        private void picCopy_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                ((PictureBox)sender).BackColor = Color.Blue;
            }
            catch
            {
            }
        }

        private void picCopy_Click(object sender, EventArgs e)
        {
            try
            {
                // Puts the stored full value on the clipboard with its secure flag.
                var pbxCopy = sender as PictureBox;
                if (pbxCopy != null)
                {
                    clipboard_data clipBrdData = pbxCopy.Tag as clipboard_data;
                    MClipboard.Put(clipBrdData.CopyValue, clipBrdData.Secure);
                }
            }
            catch (Exception ex)
            {
                MShow.Error(ex.Message);
            }
        }
        #endregion
    }
    #region [ *** menu *** ]
    public partial class  MainForm : Form
    {
        #region [ file ]
        private void setPasswordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The socket is marked busy and the idle timer stopped while the password dialog
                // is open, so the link stays busy and auto-lock cannot fire; the timer restarts
                // afterwards and the socket is freed even if the dialog throws.
                SocketController.SetSocketStateBusy();
                using (SetPasswordForm frmSetPass = new SetPasswordForm())
                {
                    appAutoLock.Stop();
                    frmSetPass.ShowDialog();
                    Restart_IdleTimer();
                }
            }
            finally
            {
                SocketController.ClearSocketState();
            }
        }

        private void lockToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Lock returns false when the database has no password; that case is reported
                // instead of locking.
                if (!Lock())
                {
                    MShow.Error(Resources.Localization.Localization.You_havent_set_the_password);
                }
            }
            catch (Exception ex)
            {
                MShow.Error(ex.Message);
            }
        }

        private void mnuPrint_Click(object sender, EventArgs e)
        {
            try
            {
                // The whole text is built before the print dialog opens; margins of 50 hundredths
                // of an inch give half an inch on each side.
                stringToPrint = string.Empty;
                PrepareRecordsForPrint();
                printRecords.DefaultPageSettings.Margins = new Margins(50, 50, 50, 50);
                printDialog1.Document = printRecords;
                DialogResult result = printDialog1.ShowDialog();
                if (result == DialogResult.OK)
                {
                    printRecords.Print();
                }
            }
            catch (Exception ex)
            {
                MShow.Error(ex.Message);
            }
        }

        private void PrepareRecordsForPrint()
        {
            // Builds the printed text from the rows now in the grid, so only filtered records
            // appear, in grid order. The window title heads the text; each record prints its type
            // and description, each non-empty field by position, the note, and a dashed separator.
            var data = DataController.DB.Data;
            printFont = DataController.DB.Settings.PrintFont;

            var s = new StringBuilder();
            s.AppendLine(this.Text);
            s.AppendLine();
            data.SortRecordsByTypeAndName();
            foreach (DataGridViewRow row in gridData.Rows)
            {
                if (row.Tag != null)
                {
                    var record = row.Tag as MRecord;
                    if (record != null)
                    {
                        var type = data.findTypeByID(record.TypeID);
                        var typeName = type == null ? "" : type.Name;
                        s.AppendFormat("{0} - {1}", typeName, record.Description);
                        s.AppendLine();
                        if (type != null && type.Fields != null)
                        {
                            // Only positions present in both the type and the record are printed.
                            var numOfFields = type.Fields.Count > record.Fields.Count ? record.Fields.Count : type.Fields.Count;
                            for (int i = 0; i < numOfFields; i++)
                            {
                                string value = record.Fields[i].Value;
                                if (!string.IsNullOrEmpty(value))
                                {
                                    var field = type.Fields[i];
                                    if (field != null)
                                    {
                                        s.AppendFormat("{0}: {1}", field.Name, Constants.NormalizeEndLinesAndTabs(value));
                                        s.AppendLine();
                                    }
                                }
                            }

                            if (!string.IsNullOrEmpty(record.Note))
                            {
                                s.AppendLine(Resources.Localization.Localization.Note + ":");  
                                s.AppendLine(Constants.NormalizeEndLinesAndTabs(record.Note));
                            }
                            s.AppendLine("----------------");
                        }
                    }
                }
            }
            stringToPrint = s.ToString();
        }

        private void printRecords_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Draws as much of the remaining text as fits the margin rectangle, removes those
            // characters and asks for another page while text is left. Bounds go from hundredths
            // of an inch to points by 0.72: a margin of 50 becomes 36 points.
            int charactersOnPage = 0;
            int linesPerPage = 0;

            // Sets the value of charactersOnPage to the number of characters 
            // of stringToPrint that will fit within the bounds of the page.
            // Mono draws a printer's text in points while its page is in hundredths of an inch, so
            // the page is drawn in points on either runtime.
            e.Graphics.PageUnit = GraphicsUnit.Point;
            RectangleF bounds = new RectangleF(e.MarginBounds.X * 0.72f, e.MarginBounds.Y * 0.72f, e.MarginBounds.Width * 0.72f, e.MarginBounds.Height * 0.72f);
            e.Graphics.MeasureString(stringToPrint, printFont, bounds.Size, StringFormat.GenericTypographic, out charactersOnPage, out linesPerPage);

            e.Graphics.DrawString(stringToPrint, printFont, Brushes.Black, bounds, StringFormat.GenericTypographic);
            stringToPrint = stringToPrint.Substring(charactersOnPage);
            e.HasMorePages = stringToPrint.Length > 0;
        }

        private void CSVExportMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Export starts only after the user accepts the warning with OK.
                DialogResult result = MessageBox.Show(Resources.Localization.Localization.CSV_Export_Warning, Resources.Localization.Localization.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (result == DialogResult.OK)
                {
                    var exporter = new Conversion.ExporterCSV(DataController.DB.Converter);
                    exportFile(exporter);
                }
            }
            catch (Exception ex)
            {
                MShow.Error(ex.Message);
            }
        }

        private void XmlExportMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void exportFile(Exporter exporter)
        {
            // Warns and stops when there are no records; otherwise asks for a file name with the
            // exporter's filter and reports the result.
            if (DataController.DB.Data == null || DataController.DB.Data.Records.Count == 0)
            {
                MShow.Warning(Resources.Localization.Localization.There_are_nothing_to_export);
                return;
            }

            var dlg = new SaveFileDialog();
            dlg.Title = Resources.Localization.Localization.Export_File;
            dlg.Filter = exporter.FileFilter;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                ExportResult result = exporter.ExportData(dlg.FileName);
                if (result == ExportResult.Success)
                {
                    MShow.Info(Resources.Localization.Localization.Export_completed_successfully, Resources.Localization.Localization.Success);
                }
                else
                {
                    DisplayExportError(result);
                }
            }
        }

        private void DisplayExportError(ExportResult error)
        {
            // Every failure code shows the same generic message.
            MShow.Error(Resources.Localization.Localization.There_was_an_unknown_error_during_export, Resources.Localization.Localization.Error);
        }

        private void mSecureEmailBackupToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void cSVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Records imported from CSV are selected afterwards: each row whose change time is at
            // or after the start of the import.
            DateTime importStartTime = DateTime.Now;
            this.import<Conversion.ImporterCSV>();
            selectNewRecords(importStartTime);
        }

        private void mSecureXMLToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }


        private void splashIDVIDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.import<Conversion.ImporterVID>();
        }

        private void datavizPasswordsPlusCSVToolStripMenuItem_Click(object sender, EventArgs e)
        {
           this.import<Conversion.ImporterPasswordsPlus>();
        }

        private void handySafe12XMLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.import<Conversion.ImporterHandySafeXML>();
        }

        private void keePassXmlv20ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.import<Conversion.ImporterKeePass>();
        }

        private void turboToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.import<Conversion.ImporterTurboPassword>();
        }

        private void import<TImporter>() where TImporter : Importer, new()
        {
            // Imports run without the restore warning unless the flag overload asks for it.
            this.import<TImporter>(false);
        }

        private void import<TImporter>(bool warningRestore) where TImporter : Importer, new()
        {
            try
            {
                // The importer is created through its parameterless constructor; any exception
                // shows as an import error.
                var importer = new TImporter();
                importer.WarningRestore = warningRestore;
                importFile(importer);
            }
            catch (Exception ex)
            {
                MShow.Error(ex.Message, Resources.Localization.Localization.Import_Error);
            }
        }

        public void DisplayImportError(ImportResult error)
        {
            var strError = Importer.GetImportError(error);
            MShow.Error(strError, Resources.Localization.Localization.Import_Error);
        }
        private void importFile(Importer importer)
        {
            // After a successful import the data is normalised and saved with the number of added
            // records, and the search text and filters are cleared so new records are not hidden:
            // 100 records before and 120 after pass 20 to SaveAndSync.
            var dlg = new OpenFileDialog();
            dlg.Title = Resources.Localization.Localization.Import_File;
            dlg.Filter = importer.ImporterFilter;
            dlg.Multiselect = false;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                int recordsCount = DataController.DB.Data.Records.Count;
                ImportResult result = importer.ImportData(dlg.FileName);
                if (result == ImportResult.kImportSuccess)
                {
                    DataController.DB.Data.Normalize();
                    int recordsCountAfterImport = DataController.DB.Data.Records.Count;                    
                    DataController.DB.SaveAndSync(recordsCountAfterImport - recordsCount);
                    txtSearch.Text = string.Empty;
                    FilterController.Clear();
                    fillCombos();
                    fillGrid();
                }
                else
                {
                    DisplayImportError(result);
                }
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region [ edit ]
        private void cutToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                copyRowsToClipboard(true);
            }
            catch(Exception ex)
            {
                MShow.Error(ex.Message);
            }
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                copyRowsToClipboard(false);
            }
            catch (Exception ex)
            {
                MShow.Error(ex.Message);
            }
        }

        private void copyRowsToClipboard(bool cut)
        {
            // Copies selected rows as tab-separated lines: type, icon, group, favourite as 1 or 0,
            // description, note, then each field value, all but the flag passed through
            // Data2Clipboard. pasteRowsFormClipboard reads the same layout. With cut the records
            // are also deleted, saved and the grid rebuilt. The copy is not marked secure.
            DataGridViewSelectedRowCollection rows = gridData.SelectedRows;
            var count = rows.Count;
            MSecureData data = DataController.DB.Data;
            StringBuilder text =new StringBuilder();            
            if (count > 0)
            {
                foreach(DataGridViewRow row in rows)
                {
                    if (row != null)
                    {
                        MRecord record = row.Tag as MRecord;
                        if (record != null)
                        {
                            string typeName = data.findTypeNameByID(record.TypeID);
                            string groupName = data.findGroupNameByID(record.GroupID);
                            string iconName = record.Icon;
                            text.AppendFormat("{0}\t{1}\t{2}\t{3}\t{4}\t{5}",
                                DataConversion.Data2Clipboard(typeName),
                                DataConversion.Data2Clipboard(iconName),
                                DataConversion.Data2Clipboard(groupName),
                                record.Favorite ? "1" : "0",
                                DataConversion.Data2Clipboard(record.Description),
                                DataConversion.Data2Clipboard(record.Note));
                            foreach(MRecordField field in record.Fields)
                            {
                                string fieldValue = DataConversion.Data2Clipboard(field.Value);
                                text.Append("\t" + fieldValue);
                            }
                            text.AppendLine();
                        }
                        if (cut)
                        {
                            data.DeleteRecord(record);
                        }
                    }
                }
                MClipboard.Put(text.ToString(), false);
                if (cut)
                {
                    DataController.DB.SaveAndSync(count);
                    fillCombos();
                    fillGrid();
                }
                MainForm.StatusLine.DisplayStatus(string.Format(Resources.Localization.Localization.items_were_copied_to_the_clipboard, count), true);
            }
            else
            {
                MShow.Warning(Resources.Localization.Localization.There_are_no_selected_items);
            }
        }

        private void pasteToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Paste goes into the search box when it has focus; otherwise records are pasted
                // from the clipboard.
                if (this.txtSearch.Focused)
                {
                    this.txtSearch.Paste();

                }
                else
                {
                    pasteRowsFormClipboard();
                }
            }
            catch (Exception ex)
            {
                MShow.Error(ex.Message);
            }
        }

        private void pasteRowsFormClipboard()
        {
            // Builds records from clipboard lines in the copy layout; carriage returns are dropped
            // and lines split on line feeds. Lines with fewer than six columns are skipped. The
            // type is found or made by name with one field per extra column, so a line of 9
            // columns gives a type with 3 fields. Pasted records are saved, then selected by
            // change time.
            string text = MClipboard.Get();
            MSecureData data = DataController.DB.Data;
            text = text.Replace("\r", "");
            DateTime now = DateTime.Now;
            var lines = text.Split('\n');
            int n = 0;
            foreach (string line in lines)
            {
                if (!string.IsNullOrEmpty(line))
                {
                    var fields = line.Split('\t').Select(DataConversion.Clipboard2Data).ToArray();
                    if (fields.Length >= 6)
                    {
                        MRecord record = new MRecord();
                        var typename = fields[0];
                        MType type = data.AssignTypeByName(typename, fields.Length - 6);
                        record.TypeID = type.TypeID;
                        record.Icon = fields[1];
                        var groupname = fields[2];
                        MGroup group = data.AssignGroupByName(groupname);
                        record.GroupID = group.GroupID;
                        var favorite = fields[3];
                        record.Favorite = favorite == "1";
                        record.Description = fields[4];
                        if (fields.Length >= 6)
                        {
                            record.Note = fields[5];
                        }
                        for (var i = 6; i < fields.Length; i++)
                        {
                            record.AddField(0, fields[i]);
                        }
                        record.UpdateFieldsByType(type);
                        data.ImportRecord(record);
                        n++;
                    }
                }
            }
            DataController.DB.SaveAndSync(n);
            fillCombos();
            fillGrid();
            selectNewRecords(now);
            MainForm.StatusLine.DisplayStatus(string.Format(Resources.Localization.Localization._0_item_s_were_pasted_from_the_clipboard, n), true);
        }

        private void selectNewRecords(DateTime fromTime)
        {
            // find first row with new data and select all rows matches filter
            bool rowSelected = false;

            foreach (DataGridViewRow row in gridData.Rows)
            {
                var record = row.Tag as MRecord;
                if (record != null)
                {
                    bool newRecord = record.ModDate >= fromTime;
                    if (newRecord && !rowSelected)
                    {
                        gridData.CurrentCell = row.Cells[0];
                        row.Visible = true;
                        rowSelected = true;
                    }
                    row.Selected = newRecord;
                }
            }
        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.gridData.SelectAll();
        }
        #endregion

        #region [ view ]
        private void toolStripFindMenuItem_Click(object sender, EventArgs e)
        {
            // Find moves focus into the search box and selects its text, like Ctrl+S.
            this.txtSearch.TextBox.Select();
            this.txtSearch.SelectAll();
        }
        #endregion

        #region [ items ]
        private void preferencesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Preferences are saved and the grid rebuilt only on OK, but the idle timer restarts
            // either way since the auto-lock period may have changed, and the detail view is shown
            // again.
            try
            {
                frmPreferences frm = new frmPreferences();

                DialogResult result = frm.ShowDialog();
                if (result == DialogResult.OK)
                {
                    DataController.DB.Save();
                    fillGrid();
                }

                // reset autolock
                Restart_IdleTimer();

                if (gridData.CurrentRow != null)
                {
                    showItem(gridData.CurrentRow);
                }
            }
            catch (Exception ex)
            {
                MShow.Error(ex.Message);
            }
        }

        private void editFontsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // New fonts are applied and the grid rebuilt so row heights follow the grid font;
            // errors are ignored.
            try
            {                
                var form = new FontsForm();
                DialogResult result = form.ShowDialog();
                if (result == DialogResult.OK)
                {
                    changeFonts();
                    fillGrid();
                }
            }
            catch 
            {}
        }

        private void changeFonts()
        {
            // Column headers keep the default control font whatever grid font is chosen.
            DBSettings Settings = DataController.DB.Settings;
            lblDescription.Font = Settings.DescriptionFont;
            detailFieldFont = Settings.DetailFieldFont;
            detailValueFont = Settings.DetailValueFont;
            gridData.DefaultCellStyle.Font = Settings.GridFont;
            gridData.ColumnHeadersDefaultCellStyle.Font = Control.DefaultFont;
        }

        private void newItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A new record is added, saved and made current before the grid is rebuilt, so
            // fillGrid selects it.
            try
            {
                MRecord record = editORaddRecord(null);

                if (record != null)
                {
                    MSecureData data = DataController.DB.Data;
                    data.AddRecord(record);
                    DataController.DB.SaveAndSync(1);
                    FilterController.CurrentRecordID = record.RecordID;

                    fillCombos();
                    fillGrid();
                }
            }
            catch (Exception ex)
            {
                MShow.Error(ex.Message);
            }
        }

        private void editItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (gridData.CurrentRow != null)
                {
                    editRecord(gridData.CurrentRow);
                }
                else
                {
                    MShow.Warning(Resources.Localization.Localization.There_are_no_selected_items);
                }
            }
            catch (Exception ex)
            {
                MShow.Error(ex.Message);
            }
        }

        private void deleteItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Allow deleting letters in search
                if (txtSearch.Focused)
                {
                    var searchText = txtSearch.Text;
                    var selectionStart = txtSearch.SelectionStart;

                    if (selectionStart < searchText.Length)
                    {
                        var deleteLength = txtSearch.SelectionLength;
                        if (deleteLength == 0)
                        {
                            deleteLength = 1;
                        }
                        var remainingText = searchText.Substring(0, selectionStart);
                        remainingText += searchText.Substring(selectionStart + deleteLength);
                        txtSearch.Text = remainingText;
                        txtSearch.SelectionStart = selectionStart;
                    }

                    return;
                }
                
                StatusLine.ResetStatus();
                DataGridViewSelectedRowCollection rows = gridData.SelectedRows;

                if (rows.Count > 0)
                {
                    string msg = Resources.Localization.Localization.Are_you_sure_you_want_to_delete_the_selected_item;
                    if (rows.Count > 1)
                    {
                        msg = Resources.Localization.Localization.Are_you_sure_you_want_to_delete_the_selected_items;
                    }
                    // Asks before deleting, with singular or plural wording by the number of
                    // selected rows.
                    if (MShow.Question(msg, Resources.Localization.Localization.Confirm_Delete) == DialogResult.Yes)
                    {
                        int count = rows.Count;
                        // The neighbouring record is chosen before deleting, so after the rebuild
                        // the selection moves next to the removed rows.
                        GetNextRow();
                        foreach (DataGridViewRow row in rows)
                        {
                            if (row != null)
                            {
                                MRecord record = row.Tag as MRecord;
                                if (record != null)
                                {
                                    MSecureData data = DataController.DB.Data;
                                    data.DeleteRecord(record);
                                }
                            }
                        }
                        DataController.DB.SaveAndSync(rows.Count);
                        fillCombos();
                        fillGrid();
                        StatusLine.DisplayStatus(string.Format(Resources.Localization.Localization.items_were_deleted, count), true);
                    }
                }
                else
                {
                    MShow.Warning(Resources.Localization.Localization.There_are_no_selected_items);
                }
            }
            catch (Exception ex)
            {
                MShow.Error(ex.Message);
            }
        }

        private void typesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Saves and refreshes only when the types dialog reports a change.
                frmTypes frmTypes = new frmTypes();
                frmTypes.ShowDialog();
                if (frmTypes.TypeIsChanged > 0)
                {
                    DataController.DB.SaveAndSync(0);
                    fillCombos();
                    this.fillGrid();
                }
            }
            catch (Exception ex)
            {
                MShow.Error(ex.Message);
            }
        }

        private void editGroupsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Saves and refreshes only when the groups dialog reports a change.
                frmGroups frmGroups = new frmGroups();
                frmGroups.ShowDialog();
                if (frmGroups.GroupIsChanged)
                {
                    DataController.DB.SaveAndSync(0);
                    fillCombos();
                    this.fillGrid();
                }
            }
            catch (Exception ex)
            {
                MShow.Error(ex.Message);
            }
        }
        #endregion

        #region [ view ]
        private void showDetailViewToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            // Collapses or shows the detail panel and stores the choice; when shown again the
            // current row is drawn, since showItem does nothing while collapsed.
            bool show = showDetailViewToolStripMenuItem.Checked;

            if (show)
            {                
                splitContainer1.Panel2Collapsed = false;
            }
            else
            {                
                splitContainer1.Panel2Collapsed = true;
            }

            if (DataController.DB != null)
            {
                DataController.DB.Settings.ShowDetailView = show;
                if (show)
                {
                    // this will refill layoutPanel, otherwise it is just empty
                    showItem(gridData.CurrentRow);
                }
            }
        }

        /// <summary>
        /// it is handler for menu item and for button
        /// we should make sure that both these controls are synchronized
        /// while only one handler takes action (otherwise it will make an infinite recursion of calls)
        /// </summary>
        public bool maskSensitiveFields
        {
            // Mask state lives in the menu item's check, so menu and toolbar button share one
            // value; setting it fires the item's CheckedChanged.
            get { return this.maskSensitiveFieldsToolStripMenuItem.Checked; }
            set { this.maskSensitiveFieldsToolStripMenuItem.Checked = value; }
        }

        /// <summary>
        /// Set by loadDBSettings to skip one refill while the saved mask state is applied.
        /// </summary>
        private bool initmaskSensitiveFieldsOnly;
        private void maskSensitiveFieldsToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            // The button text names the action it now offers, then the grid is rebuilt so values
            // are masked or shown, except during the setup in loadDBSettings.
            btnShowMask.Text = maskSensitiveFields ? 
                            Resources.Localization.Localization.Show_Sensitive : Resources.Localization.Localization.Hide_Sensitive;
            if (initmaskSensitiveFieldsOnly)
            {
                initmaskSensitiveFieldsOnly = false;
                return;
            }
            this.fillGrid();
        }

        private void showFavoritesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item checks itself on click; its new state becomes the favourite filter.
            bool show = showFavoritesToolStripMenuItem.Checked;
            FilterController.FavoriteFilter = show;
        }

        private void GroupFilterMenuItem_Click(object sender, EventArgs e)
        {
            // These items move focus to the matching filter combo box.
            this.cmbGroupsFilter.ComboBox.Select();
        }

        private void TypesFilterMenuItem_Click(object sender, EventArgs e)
        {
            this.cmbTypeFilter.ComboBox.Select();
        }

        private void removeAllFiltersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Errors while clearing filters are ignored.
                FiltersClear();
            }
            catch
            { }

        }
        #endregion

        #region [ help ]
        private void usersGuideToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each help entry opens a fixed web page through OpenLink.
            this.OpenLink("https://support.vendor.example/windows-user-guides/");
        }

        private void mSecureSupportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OpenLink("http://vendor.example/support");
        }

        private void fAQsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OpenLink("http://vendor.example/faqs");
        }

        private void onlineVideoTutorialsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OpenLink("http://vendor.example/videos");
        }

        private void galmeRoFacebookPageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OpenLink("http://www.facebook.com/examplevendor");
        }

        private void galmeRoTwitterPageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OpenLink("https://twitter.com/examplevendor");
        }

        public void OpenLink(string sUrl)
        {
            // Tries the system handler first. If that throws anything other than a Win32Exception,
            // a browser executable is started with the address; its failure is ignored.
            try
            {
                startAddress(sUrl);
            }
            catch (Exception ex)
            {
                if (ex.GetType().ToString() != "System.ComponentModel.Win32Exception")
                {
                    try
                    {
                        ProcessStartInfo sInfo = new ProcessStartInfo("IExplore.exe", sUrl);
                        Process.Start(sInfo);
                    }
                    catch { }
                }
            }
        }
        
        private void checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A manual check for updates.
            UpdatesController checkForUpdates = new UpdatesController(false);
            checkForUpdates.CheckForNewVerion();
        }

        private void purchasemSecureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // After registering, the purchase and deactivate entries are enabled to match the
                // new state.
                PaddleController.ShowRegisterWindow();
                showHidePurchaseMenuItems();
            }
            catch (Exception ex)
            {
                MShow.Error(ex.Message);
            }
        }

        private void DeactivatePaddleMenuItem_Click(object sender, EventArgs e)
        {
            // Deactivates only after a Yes in the confirmation box.
            if (System.Windows.Forms.MessageBox.Show(this, Resources.Localization.Localization.Deactivate_confirmation, Resources.Localization.Localization.Deactivate, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes)
            {
                PaddleController.Deactivate();
                showHidePurchaseMenuItems();
            }
        }

        private void showHidePurchaseMenuItems()
        {
            // Exactly one of the two entries is enabled: deactivate when registered, purchase when
            // not.
            DeactivatePaddleMenuItem.Enabled = PaddleController.IsRegistered;
            purchasemSecureToolStripMenuItem.Enabled = !PaddleController.IsRegistered;
        }

        private void aboutSecureDesktopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                AboutForm form = new AboutForm();
                form.ShowDialog();
            }
            catch (Exception ex)
            {
                MShow.Error(ex.Message);
            }
        }
        #endregion
    }
    #endregion

    #region [ *** menu state *** ]
    public partial class  MainForm
    {
        public void ShowLock()
        {
            // Lock screen menu state: everything is disabled, then the File menu with New, Open
            // and Recent is enabled again so another database can be chosen.
            EnableMenu(false);
            EnableFileMenuItems(true);
        }

        private void enableMenu()
        {
            // Enables the menus only when a database is open.
            bool noDatabase = DataController.DB == null;
            EnableMenu(!noDatabase);
        }

        public void EnableFileMenuItems(bool enabled)
        {
            // The File menu and its open entries, which stay usable on the lock screen.
            fileToolStripMenuItem.Enabled = enabled;
            NewToolStripMenuItem.Enabled = enabled;
            OpenTtoolStripMenuItem.Enabled = enabled;
            RecentToolStripMenuItem.Enabled = enabled;
        }

        public void EnableMenu(bool enabled)
        {
            // Enables or disables each menu entry that needs an open, unlocked database and each
            // toolbar button. The sync controls are then set again by showSyncButton, which also
            // checks sync settings, and the search box is shown only when enabled.
            editToolStripMenuItem1.Enabled = enabled;
            cutToolStripMenuItem.Enabled = enabled;
            copyToolStripMenuItem.Enabled = enabled;
            pasteToolStripMenuItem.Enabled = enabled;
            fileToolStripMenuItem.Enabled = enabled;
            selectAllToolStripMenuItem.Enabled = enabled;
            preferencesToolStripMenuItem.Enabled = enabled;
            editFontsToolStripMenuItem.Enabled = enabled;
            itemToolStripMenuItem.Enabled = enabled;
            newItemToolStripMenuItem.Enabled = enabled;
            editItemToolStripMenuItem.Enabled = enabled;
            deleteItemToolStripMenuItem.Enabled = enabled;
            typesToolStripMenuItem.Enabled = enabled;
            editGroupsToolStripMenuItem.Enabled = enabled;
            viewToolStripMenuItem.Enabled = enabled;
            showDetailViewToolStripMenuItem.Enabled = enabled;
            maskSensitiveFieldsToolStripMenuItem.Enabled = enabled;
            showFavoritesToolStripMenuItem.Enabled = enabled;
            GroupFilterMenuItem.Enabled = enabled;
            TypesFilterMenuItem.Enabled = enabled;
            removeAllFiltersToolStripMenuItem.Enabled = enabled;
            setPasswordToolStripMenuItem.Enabled = enabled;
            lockToolStripMenuItem.Enabled = enabled;
            mnuPrint.Enabled = enabled;
            importToolStripMenuItem.Enabled = enabled;
            exportToolStripMenuItem.Enabled = enabled;
            backupToolStripMenuItem.Enabled = enabled;
            restoreToolStripMenuItem.Enabled = enabled;
            restoreToolStripMenuItem1.Enabled = enabled;
            backupToolStripMenuItem1.Enabled = enabled;
            synchronizeNowToolStripMenuItem.Enabled = enabled;
            if (enabled)
            {
                EnableFileMenuItems(true);
            }
            foreach (ToolStripItem item in toolStrip1.Items)
            {
                item.Enabled = enabled;
            }
            showSyncButton(enabled);
            lblSearch.Visible = enabled;
            txtSearch.Visible = enabled;
        }

        public void ShowDb()
        {
            // Loads the database's settings, lets pending window messages run, then enables menus,
            // starts the idle timer and frees the link.
            loadDBSettings();
            Application.DoEvents();
            EnableMenu(true);
            Restart_IdleTimer();
            SocketController.ClearSocketState();
            SyncController.FireSyncSettingsChanged();
            txtSearch.Focus();
        }

        public void UnLock()
        {
            // After unlocking the grid is rebuilt and the windows hidden at lock time are shown
            // again.
            EnableMenu(true);
            fillGrid();
            showModalForms();
            Restart_IdleTimer();
            SocketController.ClearSocketState();
            SyncController.FireSyncSettingsChanged();
            txtSearch.Focus();
        }
    }
    #endregion

    #region [ *** tool strip *** ]
    public partial class  MainForm
    {
        private void btnShowMask_Click(object sender, EventArgs e)
        {
            try
            {
                // Toggling the property updates the menu item and, through its CheckedChanged, the
                // button text and grid.
                maskSensitiveFields = !maskSensitiveFields;
            }
            catch (Exception ex)
            {
                MShow.Error(ex.Message);
            }
        }

        #region [ ***** editing ***** ]
        private void editRecord(DataGridViewRow row)
        {
            // Edits a record in place: the edited values are copied into the existing record
            // object, so references to it elsewhere stay valid. Nothing is saved when the dialog
            // is cancelled or only the change time differs.
            MRecord record = row.Tag as MRecord;
            if (record != null)
            {
                MRecord newRecord = editORaddRecord(record);
                if (newRecord != null)
                {
                    MSecureData data = DataController.DB.Data;
                    int index = data.Records.IndexOf(record);
                    if (index >= 0)
                    {
                        record.CopyFrom(newRecord);
                        FilterController.CurrentRecordID = record.RecordID;
                    }
                    DataController.DB.SaveAndSync(1);
                    fillCombos();
                    fillGrid();
                }
            }
        }

        /// <summary>
        /// used when EditItem or NewItem is clicked
        /// </summary>
        private MRecord editORaddRecord(MRecord record)
        {
            // Shows the item dialog with the current type and group filters as defaults, filled
            // from record (null for a new one). On OK returns the new values with a fresh change
            // time, or null when they match the input apart from change time; cancel returns null.
            using (frmItem item = new frmItem())
            {
                string typeName = getTypeFilterName();
                item.SetDefaultType(typeName);
                string groupName = getGroupFilterName();
                item.SetDefaultGroup(groupName);
                item.PutValue(record);
                DialogResult result = item.ShowDialog();
                if (result == DialogResult.OK)
                {
                    MRecord newRecord = item.GetValue();              
                    if (MRecord.IsEqualExceptModDate(newRecord, record))
                    {
                        return null;
                    }     
                    newRecord.ModDate = DateTime.Now;               
                    return newRecord;
                }
                else
                {
                    // If the dialog closes without OK while the lock screen shows, focus goes to
                    // the password box.
                    if (LockController.Current != null)
                    {
                        if (LockController.Current.LockState == LockController.LockStateEnum.Lock)
                        {
                            LockController.Current.SetPasswordFocus();
                        }
                    }
                }
            }
            return null;
        }
        #endregion
    }
    #endregion

    #region [ *** auto-lock *** ]
    public partial class  MainForm
    {
        private bool Lock()
        {
            // stop idle timer
            if (this.appAutoLock.IsRunning)
            {
                this.appAutoLock.Stop();
            }

            bool hasPassword = DataController.DB != null && DataController.DB.Converter != null && DataController.DB.Converter.HasPassword();
            if (hasPassword) // without password this program never locks
            {
                if (!SocketController.Working)
                {
                    hideModalForms();
                    MClipboard.Clear();
                    SocketController.SetSocketStateLock();
                    LockController.Current.Lock();
                }
                else
                {
                    // restart idle timer
                    this.Restart_IdleTimer();
                }
            }
            return hasPassword;
        }


        private void showModalForms()
        {
            // Shows again each open window other than this one, as hidden by hideModalForms at
            // lock time.
            foreach (Form form in Application.OpenForms)
            {
                if (form != this)
                { 
                    form.Show(); 
                }
            }
        }

        private void hideModalForms()
        {
            // Hides each open window other than this one so nothing stays visible on the lock
            // screen.
            foreach (Form form in Application.OpenForms)
            {
                if (form != this)
                {
                    form.Hide();
                }
            }
        }

        /// <summary>
        /// this method is executed during loading of the applicaiton
        /// initialization/creation of the idle timer that takes care of the lock menu command
        /// </summary>
        private void initAutoLock()
        {
            // Configures the timer without starting it; the one-minute idle time is replaced by
            // the user's period in Restart_IdleTimer.
            appAutoLock = new ApplicationIdleData.ApplicationIdle();
            appAutoLock.IdleTime = new TimeSpan(0, 1, 0);    // 00:01:00
            appAutoLock.TickInterval = new TimeSpan(0, 0, 10);   // 00:00:10
            appAutoLock.WarnSetting = ApplicationIdleData.WarnSettings.Off;
            appAutoLock.WarnTime = new TimeSpan(0, 1, 0);    // 00:01:00
            appAutoLock.IdleAsync += appAutoLock_IdleAsync;
            
        }

        private void appAutoLock_Idle(object sender, EventArgs e)
        {
            // Runs on the window's thread, posted there by appAutoLock_IdleAsync.
            Lock(); // will lock and stop timer in case of success
        }

        /// <summary>
        /// called from application initialization or while changing the program settings
        /// AutoLockTime not equal to zero
        /// </summary>
        public void Restart_IdleTimer() 
        {
            // stop idle timer
            if (this.appAutoLock.IsRunning)
            {
                this.appAutoLock.Stop();
            }

            // restart idle timer
            if (mSettings.Settings.AutoLockPeriod > 0)
            {
                // The period is in minutes: 5 gives an idle time of five minutes. A period of 0
                // leaves the timer stopped, so the vault never locks on its own.
                appAutoLock.IdleTime = new TimeSpan(0, (int)mSettings.Settings.AutoLockPeriod, 0);
                appAutoLock.Start();                
            }
        }

        /// <summary>
        /// Invokes event on the window thread rather than the caller thread. Prevent crashing while 
        /// updating GUI from the various application threads.
        /// </summary>
        private void appAutoLock_IdleAsync(object sender, EventArgs e)
        {
            // The idle event may come from another thread, so locking is posted to the window's
            // thread.
            this.BeginInvoke((MethodInvoker)(() => 
                {
                    appAutoLock_Idle(sender, e);
                }
            ));
        }
    }
    #endregion

    #region [ *** open/save/create *** ]
    public partial class  MainForm
    {
        private void NewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Creating a database deletes an existing file of that name after the dialog's
                // overwrite prompt. The socket is busy during the dialog and freed afterwards only
                // if the vault is unlocked.
                SocketController.SetSocketStateBusy();
                var dlg = new SaveFileDialog();
                dlg.Filter = "mSecure files (*.mscw)|*.mscw|All files (*.*)|*.*";
                dlg.FilterIndex = 1;
                dlg.RestoreDirectory = true;
                dlg.OverwritePrompt = true;

                DialogResult result = dlg.ShowDialog();
                if (result == DialogResult.OK)
                {
                    if (File.Exists(dlg.FileName))
                    {
                        File.Delete(dlg.FileName);
                    }
                    createDatabase(dlg.FileName);
                }
                // after a cancelled or failed New, an unlocked vault frees the link again
                if (LockController.Current.LockState == LockController.LockStateEnum.Unlocked)
                {
                    SocketController.ClearSocketState();
                }

            }
            catch (Exception ex)
            {
                MShow.Error(ex.Message);
            }
        }

        private void OpenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The link is held busy while the file dialog is open; a cancel frees it only when
                // the vault is unlocked.
                SocketController.SetSocketStateBusy();
                var dlg = new OpenFileDialog();
                dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                dlg.Filter = "mSecure files (*.mscw)|*.mscw|All files (*.*)|*.*";
                dlg.FilterIndex = 1;
                dlg.RestoreDirectory = true;
                dlg.CheckFileExists = true;
                dlg.CheckPathExists = true;

                DialogResult result = dlg.ShowDialog();
                if (result == DialogResult.OK)
                {
                    openDatabase(dlg.FileName);
                }
                else if (LockController.Current.LockState == LockController.LockStateEnum.Unlocked)
                {
                    SocketController.ClearSocketState();
                }
            }
            catch (Exception ex)
            {
                MShow.Error(ex.Message);
            }
        }

        private void createDatabase(string filename)
        {
            try
            {
                // save previous database if it is open
                if (DataController.DB != null && DataController.DB.Loaded)
                {
                    saveSettings();
                    DataController.DB.SaveAndSync(0);
                }
                
                DataController.CreateNewDB(filename);
                
                EnableMenu(true);
                loadDBSettings();

                // reset autolock
                Restart_IdleTimer();

                if (LockController.Current.LockState != LockController.LockStateEnum.Unlocked)
                {
                    // there is no password in the database
                    LockController.Current.LockState = LockController.LockStateEnum.Unlocked;
                    UnLock();
                }
                SocketController.ClearSocketState();
            }
            catch (Exception ex)
            {
                MShow.Error(ex.Message);
            }
        }

        private void openDatabase(string filename)
        {
            // Saves the current database, then opens filename. A missing file is dropped from the
            // recent list and the default database opened or created instead; any other error
            // leaves an empty lock screen.
            bool defaultOpened = false;
            if (DataController.DB != null && DataController.DB.Loaded)
            {
                saveSettings();
                DataController.DB.SaveAndSync(0);
            }
            try
            {
                // Only a true result refreshes settings, menus, timer and sync state here.
                bool opened = DataController.TryOpen(filename);
                if (opened)
                {
                    // a vault without a password shows at once, whatever the lock panel showed
                    LockController.Current.LockState = LockController.LockStateEnum.Unlocked;
                    loadDBSettings();
                    EnableMenu(true);
                    Restart_IdleTimer();
                    SyncController.FireSyncSettingsChanged();
                    SocketController.ClearSocketState();
                }
            }
            catch (FileNotFoundException ex)
            {
                mSettings.Settings.MRUList.Remove(filename); // cannot open file - removed it from MRU
                MShow.Error(ex.Message + "\nDefault database will be opened");
                defaultOpened = true;
            }
            catch (Exception ex)
            {
                LockController.Current.EmptyScreen();
                MShow.Error(string.Format(MString.CRLF(Resources.Localization.Localization.Error_while_opening_database), filename, ex.Message));
            }

            if (defaultOpened)
            {
                string defFilename = DataController.getDefaultDBFile();
                try
                {
                    defFilename = DataController.ValidateFileName(defFilename);
                    if (!File.Exists(defFilename))
                    {
                        createDatabase(defFilename);
                    }
                    else
                    {
                        openDatabase(defFilename);
                    }
                }
                catch (Exception ex)
                {
                    LockController.Current.EmptyScreen();
                    MShow.Error(string.Format(MString.CRLF(Resources.Localization.Localization.Error_while_opening_database), defFilename, ex.Message));
                }
            }
        }
    }
    #endregion

    #region [ *** backup / restore *** ]
    public partial class  MainForm
    {
        private void BackupMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The backup data is built before the file dialog and written only when a file
                // name is chosen; the cursor is reset and the socket freed in every case.
                SocketController.SetSocketStateBusy();
                var exporter = new Conversion.ExporterXML(Conversion.ExporterXML.EnumSyncFormat.Backup, DataController.DB.Converter);
                byte[] backupData = exporter.CreateMSyncData();

                var dlg = new SaveFileDialog();
                dlg.Title = Resources.Localization.Localization.Backup_Database;
                dlg.Filter = exporter.FileFilter;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    var msim = new Conversion.ImporterMSIM();
                    msim.Backup(dlg.FileName, backupData);
                }
            }
            catch (Exception ex)
            {
                MShow.Error(Resources.Localization.Localization.Data_has_not_saved_Reason + ex.Message, Resources.Localization.Localization.Backup_Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
                SocketController.ClearSocketState();
            }
        }

        private void RestoreMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Restore by extension, compared in lower case: .mscx, .xml and .txt each load XML
                // their own way and ask before replacing; .msim adds a photo warning when
                // CheckPhotos reports images. Other extensions, or none, are refused with an
                // error.
                SocketController.SetSocketStateBusy();
                if (DataController.DB == null )
                {
                    throw new Exception(Resources.Localization.Localization.There_are_no_active_database);
                }

                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Title = Resources.Localization.Localization.Restore_mSecure_Database;
                dlg.Filter = "mSecure Files (*.mscx;*.xml;*.txt;*.msim)|*.mscx;*.xml;*.txt;*.msim|All Files (*.*)|*.*;";
                dlg.Multiselect = false;
                string xml = string.Empty;

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    string ext = Path.GetExtension(dlg.FileName);
                    if (!string.IsNullOrEmpty(ext))
                    {
                        ext = ext.ToLower();
                    }

                    switch (ext)
                    {
                        case ".mscx":
                        {
                            xml = Importer.LoadDataXmlFromFile(dlg.FileName);
                            promptAndRestore(xml);
                            break;
                        }

                        case ".xml":
                        {
                            xml = Importer.LoadDataXmlFromPureXml(dlg.FileName);
                            promptAndRestore(xml);
                            break;
                        }

                        case ".txt":
                        {
                            xml = Importer.LoadDataXmlFromTxt(dlg.FileName);
                            promptAndRestore(xml);
                            break;
                        }

                        case ".msim":
                        {
                            Conversion.ImporterMSIM msim = new Conversion.ImporterMSIM();
                            bool hasImages = msim.CheckPhotos(false);
                            if (PromptToConfirm(hasImages))
                            {
                                xml = msim.Restore(dlg.FileName);
                                restoreAndSave(xml);
                            }
                            break;
                        }

                        default:
                            {
                                throw new Exception(Resources.Localization.Localization.Cant_restore_database_from_this_type_of_file);
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                MShow.Error(Resources.Localization.Localization.Data_has_not_restored_Reason + ex.Message, Resources.Localization.Localization.Restore_Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
                SocketController.ClearSocketState();
            }
        }

        private void promptAndRestore(string xml) {
            // Restores only after the user confirms, without the photo warning.
            if (PromptToConfirm(false))
            {
                restoreAndSave(xml);
            }
        }

        private void restoreAndSave(string xml)
        {
            // Replaces all data with the restored XML, saves, clears search and filters and
            // rebuilds the view.
            DataController.DB.Data.LoadFromXml(xml);
            DataController.DB.Data.Normalize();
            DataController.DB.SaveAndSync(0);
            txtSearch.Text = string.Empty;
            FilterController.Clear();
            fillCombos();
            fillGrid();
        }
    }
    #endregion

    #region [ *** wifi sync *** ]
    public partial class  MainForm
    {
        private void btnSync_Click(object sender, EventArgs e)
        {
            try
            {
                // Manual sync: asks about auto-sync, runs the sync, refreshes combos with filter
                // events suppressed and rebuilds the grid once. Any error shows one generic sync
                // message.
                SocketController.SetSocketStateBusy();
                SyncController.AskAutoSync();                
                if (DataController.DB != null)
                {
                    SyncController.DoBackgroundSync();
                    FilterController.SupressFilterChanged = true;
                    fillCombos();
                    FilterController.SupressFilterChanged = false;
                    fillGrid();
                }
            }
            catch 
            {
                MShow.Error(Resources.Localization.Localization.Sync_Error);
            }
            finally
            {
                SocketController.ClearSocketState();
            }
        }

        private void MDatabaseSync_SyncSettingsChanged(object sender, EventArgs e)
        {
            // A sync-needed check runs only when the sync controls apply to the current state.
            bool syncShown = showSyncButton(true);
            if (syncShown)
            {
                SyncController.IsSyncNeeded();
            }            
        }

        private bool showSyncButton(bool menuEnabled)
        {
            // Sync controls apply only with a database, a lock controller and a state other than
            // waiting for a password; otherwise they are left as they are and false is returned.
            // When they apply, they are enabled only with a sync type chosen, a sync password set
            // and menus enabled.
            bool syncShown = DataController.DB != null && LockController.Current != null && LockController.Current.LockState != LockController.LockStateEnum.WaitPassword;
            if (syncShown)
            {

                DBSettings Settings = DataController.DB.Settings;
                bool syncActive = Settings.SyncType != Sync.SyncTypesEnum.DontSync && !string.IsNullOrEmpty(Settings.DropboxSyncPassword);
                synchronizeNowToolStripMenuItem.Enabled = syncActive && menuEnabled;
                btnSync.Enabled = syncActive && menuEnabled;
            }
            return syncShown;
        }

        /// <summary>
        /// Confirmation prompt for replacing data with backup
        /// </summary>
        private bool PromptToConfirm(bool hasImages)
        {
            // The photo warning is added only for backups that report images; only Yes confirms.
            string msg = Resources.Localization.Localization.Are_you_sure_you_want_to_replace_the_current_data_with_the_data_from_this_backup;

            if (hasImages)
            {
                msg += "\n\n" + Resources.Localization.Localization.NOTE_Any_photos_or_custom_icons_you_currently_have_will_also_be_removed;
            }

            if (MShow.Question(msg, Resources.Localization.Localization.Restore_Data) != DialogResult.Yes)
            {
                return false;
            }

            return true;
        }

        private void trayIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        private void MainForm_Resize(object sender, EventArgs e)
        {
        }
    }
    #endregion

    #region [ *** filters *** ]
    public partial class  MainForm
    {
        private void lblStatusError_Click(object sender, EventArgs e)
        {
            // The error label's Tag holds the full message; clicking shows it and clears the
            // error.
            var msg = lblStatusError.Tag as string;
            if (!string.IsNullOrEmpty(msg))
            {
                MShow.Error(msg);
                StatusLine.ResetError();
            }
        }

        private void FilterController_FilterChanged(object sender, FilterChangedEventArgs e)
        {
            // Rebuilds the grid, then highlights only the control whose filter changed, or updates
            // the favourites bar.
            fillGrid();

            switch (e.Message)
            {
                case EnumFilterChangeSource.Text:
                    setFilterBackColor(txtSearch, !string.IsNullOrEmpty(FilterController.TextFilter));  
                    break;
                case EnumFilterChangeSource.Type:
                    setFilterBackColor(cmbTypeFilter, FilterController.TypeFilter != Constants.kTypeShowAll);
                    break;
                case EnumFilterChangeSource.Group:
                    setFilterBackColor(cmbGroupsFilter, FilterController.GroupFilter != Constants.kGroupsShowAll);
                    break;
                case EnumFilterChangeSource.Favorite:
                    this.ShowFavorites();
                    break;
            }
        }

        /// <summary>
        /// clears users filter - set to all and clears text search box
        /// </summary>
        private void FiltersClear()
        {
            // Clears all filters and the search text, moves both combos to the index matching the
            // cleared filters, rebuilds the grid and focuses it.
            FilterController.Clear();
            txtSearch.Text = string.Empty;
            cmbGroupsFilter.SelectedIndex = findComboGroupIndex();
            cmbTypeFilter.SelectedIndex = findComboTypeIndex();
            fillGrid();
            FiltersRefresh();
            gridData.Select();
        }

        private void FiltersRefresh()
        {
            // Sets every filter highlight and the favourites bar from the current filter state.
            setFilterBackColor(txtSearch, !string.IsNullOrEmpty(FilterController.TextFilter));
            setFilterBackColor(cmbTypeFilter, FilterController.TypeFilter != Constants.kTypeShowAll);
            setFilterBackColor(cmbGroupsFilter, FilterController.GroupFilter != Constants.kGroupsShowAll);
            this.ShowFavorites();
        }

        private void setFilterBackColor(ToolStripItem control, bool isActive)
        {
            if (control != null)
            {
                // An active filter gets the info colour, an inactive one the normal window colour.
                control.BackColor = isActive ? SystemColors.Info : SystemColors.Window;
            }
        }

        private int findComboGroupIndex()
        {
            // Returns the combo index for the group filter, or 0. A filter name no longer in the
            // list is replaced by the first entry's name, so filter and combo agree. An empty
            // filter or empty list gives 0 and changes nothing.
            int index = 0;
            string groupFilter = FilterController.GroupFilter;
            if (!string.IsNullOrEmpty(groupFilter) && cmbGroupsFilter.Items.Count > 0)
            {
                bool found = false;
                for (int i = 0; i < cmbGroupsFilter.Items.Count; i++)
                {
                    MAmount amount = cmbGroupsFilter.Items[i] as MAmount;
                    if (amount != null && amount.Name == groupFilter)
                    {
                        index = i;
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    MAmount first = cmbGroupsFilter.Items[index] as MAmount;
                    FilterController.GroupFilter = first.Name;
                }
            }
            return index;
        }

        private int findComboTypeIndex()
        {
            // Same lookup for the type filter: a missing type name falls back to the first entry,
            // whose name becomes the type filter.
            int index = 0;
            string typeFilter = FilterController.TypeFilter;
            if (!string.IsNullOrEmpty(typeFilter) && cmbTypeFilter.Items.Count > 0)
            {
                bool found = false;
                for (int i = 0; i < cmbTypeFilter.Items.Count; i++)
                {
                    MAmount amount = cmbTypeFilter.Items[i] as MAmount;
                    if (amount != null && amount.Name == typeFilter)
                    {
                        index = i;
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    MAmount first = cmbTypeFilter.Items[index] as MAmount;
                    FilterController.TypeFilter = first.Name;
                }
            }
            return index;
        }

        private void fillCombos()
        {
            try
            {
                // Reloads both combos from a fresh MAmounts while their events are suppressed;
                // items show NameAmount and hold Name. Each combo has its own try block, so a
                // failure in one still fills the other.
                if (DataController.DB != null)
                {
                    MSecureData data = DataController.DB.Data;
                    if (data != null && data.Groups != null)
                    {
                        MAmounts amounts = new MAmounts();
                        supress_CmbFilter_Event = true;
                        try
                        {
                            cmbTypeFilter.Items.Clear();
                            foreach (MAmount amount in amounts.ListTypes)
                            {
                                cmbTypeFilter.Items.Add(amount);
                            }
                            cmbTypeFilter.ComboBox.ValueMember = "Name";
                            cmbTypeFilter.ComboBox.DisplayMember = "NameAmount";
                            cmbTypeFilter.SelectedIndex = findComboTypeIndex();
                        }
                        catch
                        {
                        }

                        try
                        {
                            cmbGroupsFilter.Items.Clear();
                            foreach (MAmount amount in amounts.ListGroups)
                            {
                                cmbGroupsFilter.Items.Add(amount);
                            }
                            cmbGroupsFilter.ComboBox.ValueMember = "Name";
                            cmbGroupsFilter.ComboBox.DisplayMember = "NameAmount";
                            cmbGroupsFilter.SelectedIndex = findComboGroupIndex();
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLogging.LogMessage("Error in fillCombos. " + ex.Message);
            }
            finally
            {
                supress_CmbFilter_Event = false;
            }
        }

        private string getTypeFilterName()
        {
            // Returns the selected type entry's name, or an empty string when nothing is selected.
            MAmount amount = cmbTypeFilter.SelectedItem as MAmount;
            string name = string.Empty;
            if (amount != null)
            {
                name = amount.Name;
            }
            return name;
        }

        private string getGroupFilterName()
        {
            // Returns the selected group entry's name, or an empty string when nothing is
            // selected.
            MAmount amount = cmbGroupsFilter.SelectedItem as MAmount;
            string name = string.Empty;
            if (amount != null)
            {
                name = amount.Name;
            }
            return name;
        }

        private void txtSearch_KeyUp(object sender, KeyEventArgs e)
        {            
            // Down arrow in the search box moves focus to the grid.
            if (e.KeyData == (Keys.Down))
            {
                gridData.Select();
            }
        }

        private void txtSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter moves focus to the grid; Handled keeps the key out of the search box.
            if (e.KeyChar == (char)Keys.Return)
            {
                e.Handled = true;
                gridData.Select();
            }
        }

        private void txtSearch_Leave(object sender, System.EventArgs e)
        {            
        }

        //register Escape as a shortcut key for the Clear text
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape clears the search only while the box has focus and is then consumed; other
            // keys take normal processing.
            if (keyData == Keys.Escape)
            {
                if (txtSearch.Focused)
                {
                    txtSearch.Text = string.Empty;
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void txtSearch_Enter(object sender, EventArgs e)
        {
            // While a search is typed nothing is selected and the detail panel is cleared.
            gridData.ClearSelection();
            showItem(null);
        }

        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The search text becomes the filter's text part.
                FilterController.TextFilter = txtSearch.Text;
            }
            catch (Exception ex)
            {
                MShow.Error(ex.Message);
            }
        }

        private void btnCancelSearch_Click(object sender, EventArgs e)
        {
            // Clears the search and returns focus to the grid.
            txtSearch.Text = string.Empty;
            gridData.Select();
        }

        private void cmbGroupsFilter_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl combinations are suppressed in the combo box; Enter moves focus to the grid.
            if (e.Control) {
                e.SuppressKeyPress = true;
                return;
            }
            if (e.KeyCode == Keys.Return)
            {
                gridData.Select();
            }
        }

        private void cmbGroupsFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Ignored while fillCombos rebuilds the list or without data. Show-all clears the
                // group filter; any other entry is looked up by ID and its name used, or an empty
                // string when not found.
                if (supress_CmbFilter_Event)
                {
                    return;
                }
                if (DataController.DB == null || DataController.DB.Data == null)
                {
                    return;
                }

                MAmount amount = cmbGroupsFilter.SelectedItem as MAmount;
                if (amount != null)
                {
                    if (amount.Name == Constants.kGroupsShowAll)
                    {
                        FilterController.GroupFilter = string.Empty;
                        setFilterBackColor(cmbGroupsFilter, false);
                    }
                    else
                    {
                        MGroup group = DataController.DB.Data.findGroupByID(amount.Id);
                        FilterController.GroupFilter = (group == null) ? string.Empty : group.Name;
                        setFilterBackColor(cmbGroupsFilter, true);
                    }
                }
            }
            catch (Exception ex)
            {
                MShow.Error(ex.Message);
            }
        }

        private void cmbTypeFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Same handling for types: show-all or an unknown ID clears the type filter, any
                // other entry sets it to the type's name.
                if (supress_CmbFilter_Event)
                {
                    return;
                }

                if (DataController.DB == null || DataController.DB.Data == null)
                {
                    return;
                }

                MAmount amount = cmbTypeFilter.SelectedItem as MAmount;
                if (amount!= null)
                {
                    MType type = null;
                    if (amount.Name != Constants.kTypeShowAll)
                    {
                        type = DataController.DB.Data.findTypeByID(amount.Id);
                        setFilterBackColor(cmbTypeFilter,  true);
                    }
                    else
                    {
                        setFilterBackColor(cmbTypeFilter, false);
                    }
                    FilterController.TypeFilter = (type == null) ? string.Empty : type.Name;
                }

            }
            catch (Exception ex)
            {
                MShow.Error(ex.Message);
            }
        }

        private void cmbTypeFilter_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl combinations are suppressed in the combo box; Enter moves focus to the grid.
            if (e.Control) {
                e.SuppressKeyPress = true;
                return;
            }
            if (e.KeyCode == Keys.Return)
            {
                gridData.Select();
            }
        }

        private void toolstripFavorites_Click(object sender, EventArgs e)
        {
            try
            {
                // Toggles the favourite filter; the FilterChanged handler then updates the bar and
                // grid.
                FilterController.FavoriteFilter = !FilterController.FavoriteFilter;

            }
            catch (Exception ex)
            {
                MShow.Error(ex.Message);
            }
        }

        /// <summary>
        /// Shows/hide the faves control and refresh it if it is shown
        /// </summary>
        public void ShowFavorites()
        {
            // The bar, the toolbar star and the menu check all follow the favourite filter.
            bool show = FilterController.FavoriteFilter;
            ctlFavoriteFilter.Visible = show;
            
            // set the faves shortcut image on the toolstrip button
            toolstripFavorites.Image = show ? Properties.Resources.favoritesIconOn : Properties.Resources.favoritesIconOff;
            this.showFavoritesToolStripMenuItem.Checked = show;
        }

        private void ctlFavoriteFilter_CloseFavoritesBarEvent(object sender, EventArgs e)
        {
            try
            {
                // The favourites bar's close button turns the favourite filter off.
                FilterController.FavoriteFilter = false;
            }
            catch (Exception ex)
            {
                MShow.Error(ex.Message);
            }
        }

        private void toolStripSeparator8_Click(object sender, EventArgs e)
        {

        }
    }
    #endregion
}
