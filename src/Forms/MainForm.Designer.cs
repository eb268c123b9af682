namespace galmeRo.mSecure.Forms
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            splitContainer1 = new System.Windows.Forms.SplitContainer();
            gridData = new System.Windows.Forms.DataGridView();
            ColumnIcon = new System.Windows.Forms.DataGridViewImageColumn();
            ColumnType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ColumnDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ctlFavoriteFilter = new Controls.ctlFavorites();
            tlpDetailView = new System.Windows.Forms.TableLayoutPanel();
            pnlBottomDetails = new System.Windows.Forms.Panel();
            lblDetailStatus = new System.Windows.Forms.Label();
            pnlTopDetails = new System.Windows.Forms.Panel();
            lblDescription = new System.Windows.Forms.Label();
            pbxFavorite = new System.Windows.Forms.PictureBox();
            pbxIcon = new System.Windows.Forms.PictureBox();
            _menuStrip = new System.Windows.Forms.MenuStrip();
            fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            NewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            OpenTtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            RecentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            setPasswordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            lockToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            mnuPrint = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            cSVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            splashIDVIDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            datavizPasswordsPlusCSVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            handySafe12XMLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            keePassXmlv20ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            turboToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            cSVFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            backupToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            restoreToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            synchronizeNowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            backupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            mSecureXMLFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            mSecureEmailBackupToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toDropboxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            restoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            mSecureXMLBackupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            mSecureEmailBackupToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            mSecureEmailBackupFromClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            fromDropboxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            synchronizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            SyncWithDropboxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            editToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            toolStripFindMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            preferencesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            editFontsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            itemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            newItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            editItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            deleteItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            typesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            editGroupsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            showDetailViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            maskSensitiveFieldsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            showFavoritesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            GroupFilterMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            TypesFilterMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            removeAllFiltersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            usersGuideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            mSecureSupportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            fAQsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            onlineVideoTutorialsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            galmeRoFacebookPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            galmeRoTwitterPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            checkForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            purchasemSecureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            DeactivatePaddleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            helpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            aboutSecureDesktopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            statusStrip1 = new System.Windows.Forms.StatusStrip();
            lblStatusError = new System.Windows.Forms.ToolStripStatusLabel();
            lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            toolStrip1 = new System.Windows.Forms.ToolStrip();
            cmbGroupsFilter = new System.Windows.Forms.ToolStripComboBox();
            cmbTypeFilter = new System.Windows.Forms.ToolStripComboBox();
            toolstripFavorites = new System.Windows.Forms.ToolStripButton();
            btnGroups = new System.Windows.Forms.ToolStripButton();
            btnTypes = new System.Windows.Forms.ToolStripButton();
            toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            btnAddCard = new System.Windows.Forms.ToolStripButton();
            btnEditCard = new System.Windows.Forms.ToolStripButton();
            btnDelCard = new System.Windows.Forms.ToolStripButton();
            toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            btnLock = new System.Windows.Forms.ToolStripButton();
            btnCancelSearch = new System.Windows.Forms.ToolStripButton();
            txtSearch = new System.Windows.Forms.ToolStripTextBox();
            lblSearch = new System.Windows.Forms.ToolStripLabel();
            btnSync = new System.Windows.Forms.ToolStripButton();
            btnPrint = new System.Windows.Forms.ToolStripButton();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            btnShowMask = new System.Windows.Forms.ToolStripButton();
            toolTip1 = new System.Windows.Forms.ToolTip(components);
            printDialog1 = new System.Windows.Forms.PrintDialog();
            printRecords = new System.Drawing.Printing.PrintDocument();
            dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            trayIcon = new System.Windows.Forms.NotifyIcon(components);
            ((System.ComponentModel.ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)gridData).BeginInit();
            pnlBottomDetails.SuspendLayout();
            pnlTopDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pbxFavorite).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pbxIcon).BeginInit();
            _menuStrip.SuspendLayout();
            statusStrip1.SuspendLayout();
            toolStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(splitContainer1, "splitContainer1");
            splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            splitContainer1.Panel1.Controls.Add(gridData);
            splitContainer1.Panel1.Controls.Add(ctlFavoriteFilter);
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.BackColor = System.Drawing.SystemColors.Window;
            splitContainer1.Panel2.BackgroundImage = Properties.Resources.noItemsSelected;
            resources.ApplyResources(splitContainer1.Panel2, "splitContainer1.Panel2");
            splitContainer1.Panel2.Controls.Add(tlpDetailView);
            splitContainer1.Panel2.Controls.Add(pnlBottomDetails);
            splitContainer1.Panel2.Controls.Add(pnlTopDetails);
            // 
            // gridData
            // 
            gridData.AllowUserToAddRows = false;
            gridData.AllowUserToDeleteRows = false;
            gridData.AllowUserToResizeRows = false;
            gridData.BackgroundColor = System.Drawing.SystemColors.Window;
            gridData.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.Beige;
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            gridData.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            gridData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            gridData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { ColumnIcon, ColumnType, ColumnDescription });
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            gridData.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(gridData, "gridData");
            gridData.Name = "gridData";
            gridData.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            gridData.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            gridData.RowHeadersVisible = false;
            gridData.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            gridData.CellDoubleClick += gridData_CellDoubleClick;
            gridData.RowEnter += gridData_RowEnter;
            // 
            // ColumnIcon
            // 
            ColumnIcon.Frozen = true;
            resources.ApplyResources(ColumnIcon, "ColumnIcon");
            ColumnIcon.Image = Properties.Resources.keys;
            ColumnIcon.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
            ColumnIcon.Name = "ColumnIcon";
            ColumnIcon.ReadOnly = true;
            // 
            // ColumnType
            // 
            resources.ApplyResources(ColumnType, "ColumnType");
            ColumnType.Name = "ColumnType";
            ColumnType.ReadOnly = true;
            // 
            // ColumnDescription
            // 
            resources.ApplyResources(ColumnDescription, "ColumnDescription");
            ColumnDescription.Name = "ColumnDescription";
            ColumnDescription.ReadOnly = true;
            // 
            // ctlFavoriteFilter
            // 
            ctlFavoriteFilter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(ctlFavoriteFilter, "ctlFavoriteFilter");
            ctlFavoriteFilter.Name = "ctlFavoriteFilter";
            // 
            // tlpDetailView
            // 
            resources.ApplyResources(tlpDetailView, "tlpDetailView");
            tlpDetailView.BackColor = System.Drawing.SystemColors.Window;
            tlpDetailView.Name = "tlpDetailView";
            tlpDetailView.Scroll += pnlDetailView_Scroll;
            tlpDetailView.Click += pnlDetailView_Click;
            // 
            // pnlBottomDetails
            // 
            pnlBottomDetails.BackgroundImage = Properties.Resources.detailFooter;
            resources.ApplyResources(pnlBottomDetails, "pnlBottomDetails");
            pnlBottomDetails.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            pnlBottomDetails.Controls.Add(lblDetailStatus);
            pnlBottomDetails.Name = "pnlBottomDetails";
            // 
            // lblDetailStatus
            // 
            lblDetailStatus.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(lblDetailStatus, "lblDetailStatus");
            lblDetailStatus.Name = "lblDetailStatus";
            lblDetailStatus.Click += pnlDetailView_Click;
            // 
            // pnlTopDetails
            // 
            pnlTopDetails.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            pnlTopDetails.BackgroundImage = Properties.Resources.detailHeader;
            resources.ApplyResources(pnlTopDetails, "pnlTopDetails");
            pnlTopDetails.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            pnlTopDetails.Controls.Add(lblDescription);
            pnlTopDetails.Controls.Add(pbxFavorite);
            pnlTopDetails.Controls.Add(pbxIcon);
            pnlTopDetails.Name = "pnlTopDetails";
            // 
            // lblDescription
            // 
            lblDescription.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(lblDescription, "lblDescription");
            lblDescription.Name = "lblDescription";
            lblDescription.UseMnemonic = false;
            lblDescription.Click += pnlDetailView_Click;
            // 
            // pbxFavorite
            // 
            pbxFavorite.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(pbxFavorite, "pbxFavorite");
            pbxFavorite.Name = "pbxFavorite";
            pbxFavorite.TabStop = false;
            toolTip1.SetToolTip(pbxFavorite, resources.GetString("pbxFavorite.ToolTip"));
            pbxFavorite.Click += pbxFavorite_Click;
            // 
            // pbxIcon
            // 
            pbxIcon.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(pbxIcon, "pbxIcon");
            pbxIcon.Name = "pbxIcon";
            pbxIcon.TabStop = false;
            pbxIcon.Click += pnlDetailView_Click;
            // 
            // _menuStrip
            // 
            _menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { fileToolStripMenuItem, editToolStripMenuItem1, itemToolStripMenuItem, viewToolStripMenuItem, helpToolStripMenuItem });
            resources.ApplyResources(_menuStrip, "_menuStrip");
            _menuStrip.Name = "_menuStrip";
            // 
            // fileToolStripMenuItem
            // 
            fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { NewToolStripMenuItem, OpenTtoolStripMenuItem, RecentToolStripMenuItem, toolStripSeparator12, setPasswordToolStripMenuItem, lockToolStripMenuItem, toolStripSeparator4, mnuPrint, toolStripSeparator5, importToolStripMenuItem, exportToolStripMenuItem, toolStripMenuItem1, backupToolStripMenuItem1, restoreToolStripMenuItem1, synchronizeNowToolStripMenuItem, backupToolStripMenuItem, restoreToolStripMenuItem, synchronizeToolStripMenuItem, toolStripSeparator11, exitToolStripMenuItem });
            fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // NewToolStripMenuItem
            // 
            NewToolStripMenuItem.Name = "NewToolStripMenuItem";
            resources.ApplyResources(NewToolStripMenuItem, "NewToolStripMenuItem");
            NewToolStripMenuItem.Click += NewToolStripMenuItem_Click;
            // 
            // OpenTtoolStripMenuItem
            // 
            OpenTtoolStripMenuItem.Name = "OpenTtoolStripMenuItem";
            resources.ApplyResources(OpenTtoolStripMenuItem, "OpenTtoolStripMenuItem");
            OpenTtoolStripMenuItem.Click += OpenToolStripMenuItem_Click;
            // 
            // RecentToolStripMenuItem
            // 
            RecentToolStripMenuItem.Name = "RecentToolStripMenuItem";
            resources.ApplyResources(RecentToolStripMenuItem, "RecentToolStripMenuItem");
            // 
            // toolStripSeparator12
            // 
            toolStripSeparator12.Name = "toolStripSeparator12";
            resources.ApplyResources(toolStripSeparator12, "toolStripSeparator12");
            // 
            // setPasswordToolStripMenuItem
            // 
            setPasswordToolStripMenuItem.Name = "setPasswordToolStripMenuItem";
            resources.ApplyResources(setPasswordToolStripMenuItem, "setPasswordToolStripMenuItem");
            setPasswordToolStripMenuItem.Click += setPasswordToolStripMenuItem_Click;
            // 
            // lockToolStripMenuItem
            // 
            lockToolStripMenuItem.Name = "lockToolStripMenuItem";
            resources.ApplyResources(lockToolStripMenuItem, "lockToolStripMenuItem");
            lockToolStripMenuItem.Click += lockToolStripMenuItem_Click;
            // 
            // toolStripSeparator4
            // 
            toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(toolStripSeparator4, "toolStripSeparator4");
            // 
            // mnuPrint
            // 
            resources.ApplyResources(mnuPrint, "mnuPrint");
            mnuPrint.Name = "mnuPrint";
            mnuPrint.Click += mnuPrint_Click;
            // 
            // toolStripSeparator5
            // 
            toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(toolStripSeparator5, "toolStripSeparator5");
            // 
            // importToolStripMenuItem
            // 
            importToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { cSVToolStripMenuItem, splashIDVIDToolStripMenuItem, datavizPasswordsPlusCSVToolStripMenuItem, handySafe12XMLToolStripMenuItem, keePassXmlv20ToolStripMenuItem, turboToolStripMenuItem });
            importToolStripMenuItem.Name = "importToolStripMenuItem";
            resources.ApplyResources(importToolStripMenuItem, "importToolStripMenuItem");
            // 
            // cSVToolStripMenuItem
            // 
            cSVToolStripMenuItem.Name = "cSVToolStripMenuItem";
            resources.ApplyResources(cSVToolStripMenuItem, "cSVToolStripMenuItem");
            cSVToolStripMenuItem.Click += cSVToolStripMenuItem_Click;
            // 
            // splashIDVIDToolStripMenuItem
            // 
            splashIDVIDToolStripMenuItem.Name = "splashIDVIDToolStripMenuItem";
            resources.ApplyResources(splashIDVIDToolStripMenuItem, "splashIDVIDToolStripMenuItem");
            splashIDVIDToolStripMenuItem.Click += splashIDVIDToolStripMenuItem_Click;
            // 
            // datavizPasswordsPlusCSVToolStripMenuItem
            // 
            datavizPasswordsPlusCSVToolStripMenuItem.Name = "datavizPasswordsPlusCSVToolStripMenuItem";
            resources.ApplyResources(datavizPasswordsPlusCSVToolStripMenuItem, "datavizPasswordsPlusCSVToolStripMenuItem");
            datavizPasswordsPlusCSVToolStripMenuItem.Click += datavizPasswordsPlusCSVToolStripMenuItem_Click;
            // 
            // handySafe12XMLToolStripMenuItem
            // 
            handySafe12XMLToolStripMenuItem.Name = "handySafe12XMLToolStripMenuItem";
            resources.ApplyResources(handySafe12XMLToolStripMenuItem, "handySafe12XMLToolStripMenuItem");
            handySafe12XMLToolStripMenuItem.Click += handySafe12XMLToolStripMenuItem_Click;
            // 
            // keePassXmlv20ToolStripMenuItem
            // 
            keePassXmlv20ToolStripMenuItem.Name = "keePassXmlv20ToolStripMenuItem";
            resources.ApplyResources(keePassXmlv20ToolStripMenuItem, "keePassXmlv20ToolStripMenuItem");
            keePassXmlv20ToolStripMenuItem.Click += keePassXmlv20ToolStripMenuItem_Click;
            // 
            // turboToolStripMenuItem
            // 
            turboToolStripMenuItem.Name = "turboToolStripMenuItem";
            resources.ApplyResources(turboToolStripMenuItem, "turboToolStripMenuItem");
            turboToolStripMenuItem.Click += turboToolStripMenuItem_Click;
            // 
            // exportToolStripMenuItem
            // 
            exportToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { cSVFileToolStripMenuItem });
            exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            resources.ApplyResources(exportToolStripMenuItem, "exportToolStripMenuItem");
            // 
            // cSVFileToolStripMenuItem
            // 
            cSVFileToolStripMenuItem.Name = "cSVFileToolStripMenuItem";
            resources.ApplyResources(cSVFileToolStripMenuItem, "cSVFileToolStripMenuItem");
            cSVFileToolStripMenuItem.Click += CSVExportMenuItem_Click;
            // 
            // toolStripMenuItem1
            // 
            toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // backupToolStripMenuItem1
            // 
            backupToolStripMenuItem1.Name = "backupToolStripMenuItem1";
            resources.ApplyResources(backupToolStripMenuItem1, "backupToolStripMenuItem1");
            backupToolStripMenuItem1.Click += BackupMenuItem_Click;
            // 
            // restoreToolStripMenuItem1
            // 
            restoreToolStripMenuItem1.Name = "restoreToolStripMenuItem1";
            resources.ApplyResources(restoreToolStripMenuItem1, "restoreToolStripMenuItem1");
            restoreToolStripMenuItem1.Click += RestoreMenuItem_Click;
            // 
            // synchronizeNowToolStripMenuItem
            // 
            synchronizeNowToolStripMenuItem.Name = "synchronizeNowToolStripMenuItem";
            resources.ApplyResources(synchronizeNowToolStripMenuItem, "synchronizeNowToolStripMenuItem");
            synchronizeNowToolStripMenuItem.Click += btnSync_Click;
            // 
            // backupToolStripMenuItem
            // 
            backupToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mSecureXMLFileToolStripMenuItem, mSecureEmailBackupToClipboardToolStripMenuItem, toDropboxToolStripMenuItem });
            backupToolStripMenuItem.Name = "backupToolStripMenuItem";
            resources.ApplyResources(backupToolStripMenuItem, "backupToolStripMenuItem");
            // 
            // mSecureXMLFileToolStripMenuItem
            // 
            mSecureXMLFileToolStripMenuItem.Name = "mSecureXMLFileToolStripMenuItem";
            resources.ApplyResources(mSecureXMLFileToolStripMenuItem, "mSecureXMLFileToolStripMenuItem");
            mSecureXMLFileToolStripMenuItem.Click += XmlExportMenuItem_Click;
            // 
            // mSecureEmailBackupToClipboardToolStripMenuItem
            // 
            mSecureEmailBackupToClipboardToolStripMenuItem.Name = "mSecureEmailBackupToClipboardToolStripMenuItem";
            resources.ApplyResources(mSecureEmailBackupToClipboardToolStripMenuItem, "mSecureEmailBackupToClipboardToolStripMenuItem");
            mSecureEmailBackupToClipboardToolStripMenuItem.Click += mSecureEmailBackupToClipboardToolStripMenuItem_Click;
            // 
            // toDropboxToolStripMenuItem
            // 
            toDropboxToolStripMenuItem.Name = "toDropboxToolStripMenuItem";
            resources.ApplyResources(toDropboxToolStripMenuItem, "toDropboxToolStripMenuItem");
            // 
            // restoreToolStripMenuItem
            // 
            restoreToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mSecureXMLBackupToolStripMenuItem, mSecureEmailBackupToolStripMenuItem1, mSecureEmailBackupFromClipboardToolStripMenuItem, fromDropboxToolStripMenuItem });
            restoreToolStripMenuItem.Name = "restoreToolStripMenuItem";
            resources.ApplyResources(restoreToolStripMenuItem, "restoreToolStripMenuItem");
            // 
            // mSecureXMLBackupToolStripMenuItem
            // 
            mSecureXMLBackupToolStripMenuItem.Name = "mSecureXMLBackupToolStripMenuItem";
            resources.ApplyResources(mSecureXMLBackupToolStripMenuItem, "mSecureXMLBackupToolStripMenuItem");
            mSecureXMLBackupToolStripMenuItem.Click += mSecureXMLToolStripMenuItem_Click;
            // 
            // mSecureEmailBackupToolStripMenuItem1
            // 
            mSecureEmailBackupToolStripMenuItem1.Name = "mSecureEmailBackupToolStripMenuItem1";
            resources.ApplyResources(mSecureEmailBackupToolStripMenuItem1, "mSecureEmailBackupToolStripMenuItem1");
            // 
            // mSecureEmailBackupFromClipboardToolStripMenuItem
            // 
            mSecureEmailBackupFromClipboardToolStripMenuItem.Name = "mSecureEmailBackupFromClipboardToolStripMenuItem";
            resources.ApplyResources(mSecureEmailBackupFromClipboardToolStripMenuItem, "mSecureEmailBackupFromClipboardToolStripMenuItem");
            // 
            // fromDropboxToolStripMenuItem
            // 
            fromDropboxToolStripMenuItem.Name = "fromDropboxToolStripMenuItem";
            resources.ApplyResources(fromDropboxToolStripMenuItem, "fromDropboxToolStripMenuItem");
            // 
            // synchronizeToolStripMenuItem
            // 
            synchronizeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { SyncWithDropboxToolStripMenuItem });
            synchronizeToolStripMenuItem.Name = "synchronizeToolStripMenuItem";
            resources.ApplyResources(synchronizeToolStripMenuItem, "synchronizeToolStripMenuItem");
            // 
            // SyncWithDropboxToolStripMenuItem
            // 
            SyncWithDropboxToolStripMenuItem.Name = "SyncWithDropboxToolStripMenuItem";
            resources.ApplyResources(SyncWithDropboxToolStripMenuItem, "SyncWithDropboxToolStripMenuItem");
            // 
            // toolStripSeparator11
            // 
            toolStripSeparator11.Name = "toolStripSeparator11";
            resources.ApplyResources(toolStripSeparator11, "toolStripSeparator11");
            // 
            // exitToolStripMenuItem
            // 
            exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(exitToolStripMenuItem, "exitToolStripMenuItem");
            exitToolStripMenuItem.Click += exitToolStripMenuItem_Click;
            // 
            // editToolStripMenuItem1
            // 
            editToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { cutToolStripMenuItem, copyToolStripMenuItem, pasteToolStripMenuItem, toolStripSeparator14, toolStripFindMenuItem, toolStripSeparator9, selectAllToolStripMenuItem, toolStripSeparator6, preferencesToolStripMenuItem, editFontsToolStripMenuItem });
            editToolStripMenuItem1.Name = "editToolStripMenuItem1";
            resources.ApplyResources(editToolStripMenuItem1, "editToolStripMenuItem1");
            // 
            // cutToolStripMenuItem
            // 
            resources.ApplyResources(cutToolStripMenuItem, "cutToolStripMenuItem");
            cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            cutToolStripMenuItem.Click += cutToolStripMenuItem_Click;
            // 
            // copyToolStripMenuItem
            // 
            resources.ApplyResources(copyToolStripMenuItem, "copyToolStripMenuItem");
            copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            copyToolStripMenuItem.Click += copyToolStripMenuItem_Click;
            // 
            // pasteToolStripMenuItem
            // 
            resources.ApplyResources(pasteToolStripMenuItem, "pasteToolStripMenuItem");
            pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            pasteToolStripMenuItem.Click += pasteToolStripMenuItem_Click;
            // 
            // toolStripSeparator14
            // 
            toolStripSeparator14.Name = "toolStripSeparator14";
            resources.ApplyResources(toolStripSeparator14, "toolStripSeparator14");
            // 
            // toolStripFindMenuItem
            // 
            toolStripFindMenuItem.Name = "toolStripFindMenuItem";
            resources.ApplyResources(toolStripFindMenuItem, "toolStripFindMenuItem");
            toolStripFindMenuItem.Click += toolStripFindMenuItem_Click;
            // 
            // toolStripSeparator9
            // 
            toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(toolStripSeparator9, "toolStripSeparator9");
            // 
            // selectAllToolStripMenuItem
            // 
            selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            resources.ApplyResources(selectAllToolStripMenuItem, "selectAllToolStripMenuItem");
            selectAllToolStripMenuItem.Click += selectAllToolStripMenuItem_Click;
            // 
            // toolStripSeparator6
            // 
            toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(toolStripSeparator6, "toolStripSeparator6");
            // 
            // preferencesToolStripMenuItem
            // 
            preferencesToolStripMenuItem.Name = "preferencesToolStripMenuItem";
            resources.ApplyResources(preferencesToolStripMenuItem, "preferencesToolStripMenuItem");
            preferencesToolStripMenuItem.Click += preferencesToolStripMenuItem_Click;
            // 
            // editFontsToolStripMenuItem
            // 
            editFontsToolStripMenuItem.Name = "editFontsToolStripMenuItem";
            resources.ApplyResources(editFontsToolStripMenuItem, "editFontsToolStripMenuItem");
            editFontsToolStripMenuItem.Click += editFontsToolStripMenuItem_Click;
            // 
            // itemToolStripMenuItem
            // 
            itemToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { newItemToolStripMenuItem, editItemToolStripMenuItem, deleteItemToolStripMenuItem, toolStripSeparator10, typesToolStripMenuItem, editGroupsToolStripMenuItem });
            itemToolStripMenuItem.Name = "itemToolStripMenuItem";
            resources.ApplyResources(itemToolStripMenuItem, "itemToolStripMenuItem");
            // 
            // newItemToolStripMenuItem
            // 
            newItemToolStripMenuItem.Name = "newItemToolStripMenuItem";
            resources.ApplyResources(newItemToolStripMenuItem, "newItemToolStripMenuItem");
            newItemToolStripMenuItem.Click += newItemToolStripMenuItem_Click;
            // 
            // editItemToolStripMenuItem
            // 
            editItemToolStripMenuItem.Name = "editItemToolStripMenuItem";
            resources.ApplyResources(editItemToolStripMenuItem, "editItemToolStripMenuItem");
            editItemToolStripMenuItem.Click += editItemToolStripMenuItem_Click;
            // 
            // deleteItemToolStripMenuItem
            // 
            deleteItemToolStripMenuItem.Name = "deleteItemToolStripMenuItem";
            resources.ApplyResources(deleteItemToolStripMenuItem, "deleteItemToolStripMenuItem");
            deleteItemToolStripMenuItem.Click += deleteItemToolStripMenuItem_Click;
            // 
            // toolStripSeparator10
            // 
            toolStripSeparator10.Name = "toolStripSeparator10";
            resources.ApplyResources(toolStripSeparator10, "toolStripSeparator10");
            // 
            // typesToolStripMenuItem
            // 
            typesToolStripMenuItem.Name = "typesToolStripMenuItem";
            resources.ApplyResources(typesToolStripMenuItem, "typesToolStripMenuItem");
            typesToolStripMenuItem.Click += typesToolStripMenuItem_Click;
            // 
            // editGroupsToolStripMenuItem
            // 
            editGroupsToolStripMenuItem.Name = "editGroupsToolStripMenuItem";
            resources.ApplyResources(editGroupsToolStripMenuItem, "editGroupsToolStripMenuItem");
            editGroupsToolStripMenuItem.Click += editGroupsToolStripMenuItem_Click;
            // 
            // viewToolStripMenuItem
            // 
            viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { showDetailViewToolStripMenuItem, maskSensitiveFieldsToolStripMenuItem, toolStripSeparator13, showFavoritesToolStripMenuItem, GroupFilterMenuItem, TypesFilterMenuItem, removeAllFiltersToolStripMenuItem });
            viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            resources.ApplyResources(viewToolStripMenuItem, "viewToolStripMenuItem");
            // 
            // showDetailViewToolStripMenuItem
            // 
            showDetailViewToolStripMenuItem.Checked = true;
            showDetailViewToolStripMenuItem.CheckOnClick = true;
            showDetailViewToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            showDetailViewToolStripMenuItem.Name = "showDetailViewToolStripMenuItem";
            resources.ApplyResources(showDetailViewToolStripMenuItem, "showDetailViewToolStripMenuItem");
            showDetailViewToolStripMenuItem.CheckedChanged += showDetailViewToolStripMenuItem_CheckedChanged;
            // 
            // maskSensitiveFieldsToolStripMenuItem
            // 
            maskSensitiveFieldsToolStripMenuItem.Checked = true;
            maskSensitiveFieldsToolStripMenuItem.CheckOnClick = true;
            maskSensitiveFieldsToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            maskSensitiveFieldsToolStripMenuItem.Name = "maskSensitiveFieldsToolStripMenuItem";
            resources.ApplyResources(maskSensitiveFieldsToolStripMenuItem, "maskSensitiveFieldsToolStripMenuItem");
            maskSensitiveFieldsToolStripMenuItem.CheckedChanged += maskSensitiveFieldsToolStripMenuItem_CheckedChanged;
            //
            // toolStripSeparator13
            // 
            toolStripSeparator13.Name = "toolStripSeparator13";
            resources.ApplyResources(toolStripSeparator13, "toolStripSeparator13");
            // 
            // showFavoritesToolStripMenuItem
            // 
            showFavoritesToolStripMenuItem.CheckOnClick = true;
            showFavoritesToolStripMenuItem.Name = "showFavoritesToolStripMenuItem";
            resources.ApplyResources(showFavoritesToolStripMenuItem, "showFavoritesToolStripMenuItem");
            showFavoritesToolStripMenuItem.Click += showFavoritesToolStripMenuItem_Click;
            // 
            // GroupFilterMenuItem
            // 
            GroupFilterMenuItem.Name = "GroupFilterMenuItem";
            resources.ApplyResources(GroupFilterMenuItem, "GroupFilterMenuItem");
            GroupFilterMenuItem.Click += GroupFilterMenuItem_Click;
            // 
            // TypesFilterMenuItem
            // 
            TypesFilterMenuItem.Name = "TypesFilterMenuItem";
            resources.ApplyResources(TypesFilterMenuItem, "TypesFilterMenuItem");
            TypesFilterMenuItem.Click += TypesFilterMenuItem_Click;
            // 
            // removeAllFiltersToolStripMenuItem
            // 
            removeAllFiltersToolStripMenuItem.Name = "removeAllFiltersToolStripMenuItem";
            resources.ApplyResources(removeAllFiltersToolStripMenuItem, "removeAllFiltersToolStripMenuItem");
            removeAllFiltersToolStripMenuItem.Click += removeAllFiltersToolStripMenuItem_Click;
            // 
            // helpToolStripMenuItem
            // 
            helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { usersGuideToolStripMenuItem, mSecureSupportToolStripMenuItem, fAQsToolStripMenuItem, onlineVideoTutorialsToolStripMenuItem, galmeRoFacebookPageToolStripMenuItem, galmeRoTwitterPageToolStripMenuItem, toolStripSeparator7, checkForUpdatesToolStripMenuItem, purchasemSecureToolStripMenuItem, DeactivatePaddleMenuItem, toolStripSeparator8, aboutToolStripMenuItem });
            helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(helpToolStripMenuItem, "helpToolStripMenuItem");
            // 
            // usersGuideToolStripMenuItem
            // 
            usersGuideToolStripMenuItem.Name = "usersGuideToolStripMenuItem";
            resources.ApplyResources(usersGuideToolStripMenuItem, "usersGuideToolStripMenuItem");
            usersGuideToolStripMenuItem.Click += usersGuideToolStripMenuItem_Click;
            // 
            // mSecureSupportToolStripMenuItem
            // 
            mSecureSupportToolStripMenuItem.Name = "mSecureSupportToolStripMenuItem";
            resources.ApplyResources(mSecureSupportToolStripMenuItem, "mSecureSupportToolStripMenuItem");
            mSecureSupportToolStripMenuItem.Click += mSecureSupportToolStripMenuItem_Click;
            // 
            // fAQsToolStripMenuItem
            // 
            fAQsToolStripMenuItem.Name = "fAQsToolStripMenuItem";
            resources.ApplyResources(fAQsToolStripMenuItem, "fAQsToolStripMenuItem");
            fAQsToolStripMenuItem.Click += fAQsToolStripMenuItem_Click;
            // 
            // onlineVideoTutorialsToolStripMenuItem
            // 
            onlineVideoTutorialsToolStripMenuItem.Name = "onlineVideoTutorialsToolStripMenuItem";
            resources.ApplyResources(onlineVideoTutorialsToolStripMenuItem, "onlineVideoTutorialsToolStripMenuItem");
            onlineVideoTutorialsToolStripMenuItem.Click += onlineVideoTutorialsToolStripMenuItem_Click;
            // 
            // galmeRoFacebookPageToolStripMenuItem
            // 
            galmeRoFacebookPageToolStripMenuItem.Name = "galmeRoFacebookPageToolStripMenuItem";
            resources.ApplyResources(galmeRoFacebookPageToolStripMenuItem, "galmeRoFacebookPageToolStripMenuItem");
            galmeRoFacebookPageToolStripMenuItem.Click += galmeRoFacebookPageToolStripMenuItem_Click;
            // 
            // galmeRoTwitterPageToolStripMenuItem
            // 
            galmeRoTwitterPageToolStripMenuItem.Name = "galmeRoTwitterPageToolStripMenuItem";
            resources.ApplyResources(galmeRoTwitterPageToolStripMenuItem, "galmeRoTwitterPageToolStripMenuItem");
            galmeRoTwitterPageToolStripMenuItem.Click += galmeRoTwitterPageToolStripMenuItem_Click;
            // 
            // toolStripSeparator7
            // 
            toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(toolStripSeparator7, "toolStripSeparator7");
            // 
            // checkForUpdatesToolStripMenuItem
            // 
            checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
            resources.ApplyResources(checkForUpdatesToolStripMenuItem, "checkForUpdatesToolStripMenuItem");
            checkForUpdatesToolStripMenuItem.Click += checkForUpdatesToolStripMenuItem_Click;
            // 
            // purchasemSecureToolStripMenuItem
            // 
            purchasemSecureToolStripMenuItem.Name = "purchasemSecureToolStripMenuItem";
            resources.ApplyResources(purchasemSecureToolStripMenuItem, "purchasemSecureToolStripMenuItem");
            purchasemSecureToolStripMenuItem.Click += purchasemSecureToolStripMenuItem_Click;
            // 
            // DeactivatePaddleMenuItem
            // 
            DeactivatePaddleMenuItem.Name = "DeactivatePaddleMenuItem";
            resources.ApplyResources(DeactivatePaddleMenuItem, "DeactivatePaddleMenuItem");
            DeactivatePaddleMenuItem.Click += DeactivatePaddleMenuItem_Click;
            // 
            // toolStripSeparator8
            // 
            toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(toolStripSeparator8, "toolStripSeparator8");
            toolStripSeparator8.Click += toolStripSeparator8_Click;
            // 
            // aboutToolStripMenuItem
            // 
            aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            resources.ApplyResources(aboutToolStripMenuItem, "aboutToolStripMenuItem");
            aboutToolStripMenuItem.Click += aboutSecureDesktopToolStripMenuItem_Click;
            // 
            // helpToolStripMenuItem1
            // 
            helpToolStripMenuItem1.Name = "helpToolStripMenuItem1";
            resources.ApplyResources(helpToolStripMenuItem1, "helpToolStripMenuItem1");
            // 
            // aboutSecureDesktopToolStripMenuItem
            // 
            aboutSecureDesktopToolStripMenuItem.Name = "aboutSecureDesktopToolStripMenuItem";
            resources.ApplyResources(aboutSecureDesktopToolStripMenuItem, "aboutSecureDesktopToolStripMenuItem");
            // 
            // statusStrip1
            // 
            statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { lblStatusError, lblStatus });
            resources.ApplyResources(statusStrip1, "statusStrip1");
            statusStrip1.Name = "statusStrip1";
            // 
            // lblStatusError
            // 
            lblStatusError.ForeColor = System.Drawing.SystemColors.ControlText;
            lblStatusError.IsLink = true;
            lblStatusError.LinkColor = System.Drawing.Color.Red;
            lblStatusError.Name = "lblStatusError";
            resources.ApplyResources(lblStatusError, "lblStatusError");
            lblStatusError.Click += lblStatusError_Click;
            // 
            // lblStatus
            // 
            lblStatus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            lblStatus.ForeColor = System.Drawing.SystemColors.ControlText;
            lblStatus.Name = "lblStatus";
            resources.ApplyResources(lblStatus, "lblStatus");
            // 
            // toolStrip1
            // 
            toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            toolStrip1.ImageScalingSize = new System.Drawing.Size(22, 22);
            toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { cmbGroupsFilter, cmbTypeFilter, toolstripFavorites, btnGroups, btnTypes, toolStripSeparator2, btnAddCard, btnEditCard, btnDelCard, toolStripSeparator3, btnLock, btnCancelSearch, txtSearch, lblSearch, btnSync, btnPrint, toolStripSeparator1, btnShowMask });
            resources.ApplyResources(toolStrip1, "toolStrip1");
            toolStrip1.Name = "toolStrip1";
            // 
            // cmbGroupsFilter
            // 
            cmbGroupsFilter.DropDownHeight = 600;
            cmbGroupsFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(cmbGroupsFilter, "cmbGroupsFilter");
            cmbGroupsFilter.Margin = new System.Windows.Forms.Padding(10, 0, 1, 0);
            cmbGroupsFilter.Name = "cmbGroupsFilter";
            cmbGroupsFilter.SelectedIndexChanged += cmbGroupsFilter_SelectedIndexChanged;
            // 
            // cmbTypeFilter
            // 
            cmbTypeFilter.DropDownHeight = 600;
            cmbTypeFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(cmbTypeFilter, "cmbTypeFilter");
            cmbTypeFilter.Name = "cmbTypeFilter";
            cmbTypeFilter.SelectedIndexChanged += cmbTypeFilter_SelectedIndexChanged;
            // 
            // toolstripFavorites
            // 
            toolstripFavorites.Image = Properties.Resources.favoritesIconOff;
            resources.ApplyResources(toolstripFavorites, "toolstripFavorites");
            toolstripFavorites.Name = "toolstripFavorites";
            toolstripFavorites.Click += toolstripFavorites_Click;
            // 
            // btnGroups
            // 
            btnGroups.Image = Properties.Resources.EditGroupsIcon;
            resources.ApplyResources(btnGroups, "btnGroups");
            btnGroups.Name = "btnGroups";
            btnGroups.Click += editGroupsToolStripMenuItem_Click;
            // 
            // btnTypes
            // 
            btnTypes.Image = Properties.Resources.EditTypesIcon;
            resources.ApplyResources(btnTypes, "btnTypes");
            btnTypes.Name = "btnTypes";
            btnTypes.Click += typesToolStripMenuItem_Click;
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(toolStripSeparator2, "toolStripSeparator2");
            // 
            // btnAddCard
            // 
            btnAddCard.Image = Properties.Resources.AddRecordIcon;
            resources.ApplyResources(btnAddCard, "btnAddCard");
            btnAddCard.Name = "btnAddCard";
            btnAddCard.Click += newItemToolStripMenuItem_Click;
            // 
            // btnEditCard
            // 
            btnEditCard.Image = Properties.Resources.EditRecordIcon;
            resources.ApplyResources(btnEditCard, "btnEditCard");
            btnEditCard.Name = "btnEditCard";
            btnEditCard.Click += editItemToolStripMenuItem_Click;
            // 
            // btnDelCard
            // 
            btnDelCard.Image = Properties.Resources.DeleteRecordIcon;
            resources.ApplyResources(btnDelCard, "btnDelCard");
            btnDelCard.Name = "btnDelCard";
            btnDelCard.Click += deleteItemToolStripMenuItem_Click;
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(toolStripSeparator3, "toolStripSeparator3");
            // 
            // btnLock
            // 
            btnLock.Image = Properties.Resources.LockIcon;
            resources.ApplyResources(btnLock, "btnLock");
            btnLock.Name = "btnLock";
            btnLock.Click += lockToolStripMenuItem_Click;
            // 
            // btnCancelSearch
            // 
            btnCancelSearch.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            btnCancelSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            btnCancelSearch.Image = Properties.Resources.searchXIcon;
            resources.ApplyResources(btnCancelSearch, "btnCancelSearch");
            btnCancelSearch.Name = "btnCancelSearch";
            btnCancelSearch.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            btnCancelSearch.Click += btnCancelSearch_Click;
            // 
            // txtSearch
            // 
            txtSearch.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            txtSearch.AutoToolTip = true;
            txtSearch.BackColor = System.Drawing.SystemColors.Window;
            txtSearch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(txtSearch, "txtSearch");
            txtSearch.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            txtSearch.Name = "txtSearch";
            txtSearch.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            txtSearch.TextChanged += txtSearch_TextChanged;
            // 
            // lblSearch
            // 
            lblSearch.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            lblSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            lblSearch.Name = "lblSearch";
            lblSearch.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            resources.ApplyResources(lblSearch, "lblSearch");
            // 
            // btnSync
            // 
            btnSync.Image = Properties.Resources.Dropbox;
            resources.ApplyResources(btnSync, "btnSync");
            btnSync.Name = "btnSync";
            btnSync.Click += btnSync_Click;
            // 
            // btnPrint
            // 
            btnPrint.Image = Properties.Resources.Printer1;
            resources.ApplyResources(btnPrint, "btnPrint");
            btnPrint.Name = "btnPrint";
            btnPrint.Click += mnuPrint_Click;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(toolStripSeparator1, "toolStripSeparator1");
            // 
            // btnShowMask
            // 
            btnShowMask.Image = Properties.Resources.maskIcon;
            resources.ApplyResources(btnShowMask, "btnShowMask");
            btnShowMask.Name = "btnShowMask";
            btnShowMask.Click += btnShowMask_Click;
            // 
            // printDialog1
            // 
            printDialog1.UseEXDialog = true;
            // 
            // printRecords
            // 
            printRecords.DocumentName = "mSecure Records";
            printRecords.PrintPage += printRecords_PrintPage;
            // 
            // dataGridViewImageColumn1
            // 
            dataGridViewImageColumn1.Frozen = true;
            resources.ApplyResources(dataGridViewImageColumn1, "dataGridViewImageColumn1");
            dataGridViewImageColumn1.Image = Properties.Resources.keys;
            dataGridViewImageColumn1.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
            dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            dataGridViewImageColumn1.ReadOnly = true;
            // 
            // trayIcon
            // 
            trayIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            resources.ApplyResources(trayIcon, "trayIcon");
            trayIcon.MouseDoubleClick += trayIcon_MouseDoubleClick;
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(splitContainer1);
            Controls.Add(toolStrip1);
            Controls.Add(statusStrip1);
            Controls.Add(_menuStrip);
            DoubleBuffered = true;
            KeyPreview = true;
            MainMenuStrip = _menuStrip;
            Name = "MainForm";
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            FormClosing += MainForm_FormClosing;
            Load += MainForm_Load;
            KeyDown += MainForm_KeyDown;
            Resize += MainForm_Resize;
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)gridData).EndInit();
            pnlBottomDetails.ResumeLayout(false);
            pnlTopDetails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)pbxFavorite).EndInit();
            ((System.ComponentModel.ISupportInitialize)pbxIcon).EndInit();
            _menuStrip.ResumeLayout(false);
            _menuStrip.PerformLayout();
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        private System.Windows.Forms.MenuStrip _menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem setPasswordToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cSVToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem splashIDVIDToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cSVFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem datavizPasswordsPlusCSVToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem handySafe12XMLToolStripMenuItem;
        public System.Windows.Forms.ToolStripStatusLabel lblStatus;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.DataGridView gridData;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripComboBox cmbTypeFilter;
        private System.Windows.Forms.ToolStripButton btnTypes;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton btnAddCard;
        private System.Windows.Forms.ToolStripButton btnEditCard;
        private System.Windows.Forms.ToolStripButton btnDelCard;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton btnShowMask;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripTextBox txtSearch;
        private System.Windows.Forms.ToolStripButton btnLock;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem aboutSecureDesktopToolStripMenuItem;
        private System.Windows.Forms.Panel pnlTopDetails;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.PictureBox pbxIcon;
        private System.Windows.Forms.TableLayoutPanel tlpDetailView;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStripLabel lblSearch;
        private System.Windows.Forms.ToolStripMenuItem lockToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem mnuPrint;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem preferencesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showDetailViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem maskSensitiveFieldsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem usersGuideToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem checkForUpdatesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem purchasemSecureToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.PrintDialog printDialog1;
        private System.Drawing.Printing.PrintDocument printRecords;
        private System.Windows.Forms.ToolStripMenuItem itemToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newItemToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editItemToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteItemToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem typesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem backupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem restoreToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mSecureXMLBackupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mSecureEmailBackupToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripMenuItem mSecureEmailBackupFromClipboardToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem keePassXmlv20ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem turboToolStripMenuItem;
        private System.Windows.Forms.DataGridViewImageColumn ColumnIcon;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnType;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDescription;
        private System.Windows.Forms.ToolStripButton btnCancelSearch;
        private System.Windows.Forms.ToolStripMenuItem editFontsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem NewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem OpenTtoolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripMenuItem RecentToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton btnPrint;
        private System.Windows.Forms.ToolStripMenuItem mSecureXMLFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mSecureEmailBackupToClipboardToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toDropboxToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fromDropboxToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editGroupsToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton btnGroups;
        private System.Windows.Forms.ToolStripComboBox cmbGroupsFilter;
        private System.Windows.Forms.ToolStripMenuItem synchronizeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SyncWithDropboxToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem backupToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem restoreToolStripMenuItem1;
        private System.Windows.Forms.ToolStripButton btnSync;
        private System.Windows.Forms.PictureBox pbxFavorite;
        private System.Windows.Forms.ToolStripMenuItem synchronizeNowToolStripMenuItem;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn1;
        private System.Windows.Forms.ToolStripMenuItem mSecureSupportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fAQsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem onlineVideoTutorialsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem galmeRoFacebookPageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem galmeRoTwitterPageToolStripMenuItem;
        private System.Windows.Forms.Panel pnlBottomDetails;
        private System.Windows.Forms.Label lblDetailStatus;
        private System.Windows.Forms.NotifyIcon trayIcon;
        private System.Windows.Forms.ToolStripStatusLabel lblStatusError;
        private System.Windows.Forms.ToolStripButton toolstripFavorites;
        private Controls.ctlFavorites ctlFavoriteFilter;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private System.Windows.Forms.ToolStripMenuItem removeAllFiltersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showFavoritesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        private System.Windows.Forms.ToolStripMenuItem toolStripFindMenuItem;
        private System.Windows.Forms.ToolStripMenuItem GroupFilterMenuItem;
        private System.Windows.Forms.ToolStripMenuItem TypesFilterMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DeactivatePaddleMenuItem;
    }
}
