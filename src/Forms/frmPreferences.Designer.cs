namespace galmeRo.mSecure.Forms
{
    partial class frmPreferences
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPreferences));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblAutoLock = new System.Windows.Forms.Label();
            this.txtAutoLock = new System.Windows.Forms.NumericUpDown();
            this.chkAutoLock = new System.Windows.Forms.CheckBox();
            this.lblMinutes = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.rbDynamic = new System.Windows.Forms.RadioButton();
            this.rbStatic = new System.Windows.Forms.RadioButton();
            this.ctlPortNumber = new System.Windows.Forms.NumericUpDown();
            this.lblConnectionDescription = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtIPAddress = new System.Windows.Forms.TextBox();
            this.groupAutolock = new System.Windows.Forms.GroupBox();
            this.chkShowSensitiveAtStart = new System.Windows.Forms.CheckBox();
            this.lblLastChecked = new System.Windows.Forms.Label();
            this.btnUpdates = new System.Windows.Forms.Button();
            this.chkUpdates = new System.Windows.Forms.CheckBox();
            this.btnSyncPassword = new System.Windows.Forms.Button();
            this.btnSharedFolder = new System.Windows.Forms.Button();
            this.txtSharedFolder = new System.Windows.Forms.TextBox();
            this.chkAutoSync = new System.Windows.Forms.CheckBox();
            this.tabPreferences = new System.Windows.Forms.TabControl();
            this.tabGeneral = new System.Windows.Forms.TabPage();
            this.grpAutoBackup = new System.Windows.Forms.GroupBox();
            this.cmbBackup = new System.Windows.Forms.ComboBox();
            this.chkBackup = new System.Windows.Forms.CheckBox();
            this.grpLanguage = new System.Windows.Forms.GroupBox();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.cmbLanguage = new System.Windows.Forms.ComboBox();
            this.groupAutoCopy = new System.Windows.Forms.GroupBox();
            this.chkAutoCopyPassword = new System.Windows.Forms.CheckBox();
            this.chkAutoCopyUserName = new System.Windows.Forms.CheckBox();
            this.lblAutoCopy = new System.Windows.Forms.Label();
            this.tabUpdates = new System.Windows.Forms.TabPage();
            this.tabConnections = new System.Windows.Forms.TabPage();
            this.tabSync = new System.Windows.Forms.TabPage();
            this.grpSyncSettings = new System.Windows.Forms.GroupBox();
            this.lblSyncError = new System.Windows.Forms.Label();
            this.lblSyncCurrentPassword = new System.Windows.Forms.Label();
            this.cmbSyncType = new System.Windows.Forms.ComboBox();
            this.lblProgress = new System.Windows.Forms.Label();
            this.chkWiFiEnable = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.txtAutoLock)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctlPortNumber)).BeginInit();
            this.groupAutolock.SuspendLayout();
            this.tabPreferences.SuspendLayout();
            this.tabGeneral.SuspendLayout();
            this.grpAutoBackup.SuspendLayout();
            this.grpLanguage.SuspendLayout();
            this.groupAutoCopy.SuspendLayout();
            this.tabUpdates.SuspendLayout();
            this.tabConnections.SuspendLayout();
            this.tabSync.SuspendLayout();
            this.grpSyncSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // lblAutoLock
            // 
            resources.ApplyResources(this.lblAutoLock, "lblAutoLock");
            this.lblAutoLock.Name = "lblAutoLock";
            // 
            // txtAutoLock
            // 
            resources.ApplyResources(this.txtAutoLock, "txtAutoLock");
            this.txtAutoLock.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.txtAutoLock.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.txtAutoLock.Name = "txtAutoLock";
            this.txtAutoLock.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // chkAutoLock
            // 
            resources.ApplyResources(this.chkAutoLock, "chkAutoLock");
            this.chkAutoLock.Name = "chkAutoLock";
            this.chkAutoLock.UseVisualStyleBackColor = true;
            this.chkAutoLock.CheckedChanged += new System.EventHandler(this.chkAutoLock_CheckedChanged_1);
            // 
            // lblMinutes
            // 
            resources.ApplyResources(this.lblMinutes, "lblMinutes");
            this.lblMinutes.Name = "lblMinutes";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // rbDynamic
            // 
            resources.ApplyResources(this.rbDynamic, "rbDynamic");
            this.rbDynamic.Name = "rbDynamic";
            this.rbDynamic.TabStop = true;
            this.rbDynamic.UseVisualStyleBackColor = true;
            // 
            // rbStatic
            // 
            resources.ApplyResources(this.rbStatic, "rbStatic");
            this.rbStatic.Name = "rbStatic";
            this.rbStatic.TabStop = true;
            this.rbStatic.UseVisualStyleBackColor = true;
            // 
            // ctlPortNumber
            // 
            resources.ApplyResources(this.ctlPortNumber, "ctlPortNumber");
            this.ctlPortNumber.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.ctlPortNumber.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.ctlPortNumber.Name = "ctlPortNumber";
            this.ctlPortNumber.Value = new decimal(new int[] {
            4070,
            0,
            0,
            0});
            // 
            // lblConnectionDescription
            // 
            resources.ApplyResources(this.lblConnectionDescription, "lblConnectionDescription");
            this.lblConnectionDescription.Name = "lblConnectionDescription";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // txtIPAddress
            // 
            resources.ApplyResources(this.txtIPAddress, "txtIPAddress");
            this.txtIPAddress.Name = "txtIPAddress";
            this.txtIPAddress.ReadOnly = true;
            // 
            // groupAutolock
            // 
            resources.ApplyResources(this.groupAutolock, "groupAutolock");
            this.groupAutolock.Controls.Add(this.chkAutoLock);
            this.groupAutolock.Controls.Add(this.chkShowSensitiveAtStart);
            this.groupAutolock.Controls.Add(this.lblAutoLock);
            this.groupAutolock.Controls.Add(this.txtAutoLock);
            this.groupAutolock.Controls.Add(this.lblMinutes);
            this.groupAutolock.Name = "groupAutolock";
            this.groupAutolock.TabStop = false;
            // 
            // chkShowSensitiveAtStart
            // 
            resources.ApplyResources(this.chkShowSensitiveAtStart, "chkShowSensitiveAtStart");
            this.chkShowSensitiveAtStart.Name = "chkShowSensitiveAtStart";
            this.chkShowSensitiveAtStart.UseVisualStyleBackColor = true;
            // 
            // lblLastChecked
            // 
            resources.ApplyResources(this.lblLastChecked, "lblLastChecked");
            this.lblLastChecked.Name = "lblLastChecked";
            // 
            // btnUpdates
            // 
            resources.ApplyResources(this.btnUpdates, "btnUpdates");
            this.btnUpdates.Name = "btnUpdates";
            this.btnUpdates.UseVisualStyleBackColor = true;
            this.btnUpdates.Click += new System.EventHandler(this.btnUpdates_Click);
            // 
            // chkUpdates
            // 
            resources.ApplyResources(this.chkUpdates, "chkUpdates");
            this.chkUpdates.Name = "chkUpdates";
            this.chkUpdates.UseVisualStyleBackColor = true;
            // 
            // btnSyncPassword
            // 
            resources.ApplyResources(this.btnSyncPassword, "btnSyncPassword");
            this.btnSyncPassword.Name = "btnSyncPassword";
            this.btnSyncPassword.UseVisualStyleBackColor = true;
            this.btnSyncPassword.Click += new System.EventHandler(this.btnChangePassword_Click);
            // 
            // btnSharedFolder
            // 
            resources.ApplyResources(this.btnSharedFolder, "btnSharedFolder");
            this.btnSharedFolder.Name = "btnSharedFolder";
            this.btnSharedFolder.UseVisualStyleBackColor = true;
            this.btnSharedFolder.Click += new System.EventHandler(this.btnLink_Click);
            // 
            // txtSharedFolder
            // 
            resources.ApplyResources(this.txtSharedFolder, "txtSharedFolder");
            this.txtSharedFolder.Name = "txtSharedFolder";
            this.txtSharedFolder.ReadOnly = true;
            // 
            // chkAutoSync
            // 
            resources.ApplyResources(this.chkAutoSync, "chkAutoSync");
            this.chkAutoSync.Name = "chkAutoSync";
            this.chkAutoSync.UseVisualStyleBackColor = true;
            // 
            // tabPreferences
            // 
            resources.ApplyResources(this.tabPreferences, "tabPreferences");
            this.tabPreferences.Controls.Add(this.tabGeneral);
            this.tabPreferences.Controls.Add(this.tabUpdates);
            this.tabPreferences.Controls.Add(this.tabConnections);
            this.tabPreferences.Controls.Add(this.tabSync);
            this.tabPreferences.Name = "tabPreferences";
            this.tabPreferences.SelectedIndex = 0;
            // 
            // tabGeneral
            // 
            this.tabGeneral.Controls.Add(this.grpAutoBackup);
            this.tabGeneral.Controls.Add(this.grpLanguage);
            this.tabGeneral.Controls.Add(this.groupAutoCopy);
            this.tabGeneral.Controls.Add(this.groupAutolock);
            resources.ApplyResources(this.tabGeneral, "tabGeneral");
            this.tabGeneral.Name = "tabGeneral";
            this.tabGeneral.UseVisualStyleBackColor = true;
            // 
            // grpAutoBackup
            // 
            this.grpAutoBackup.Controls.Add(this.cmbBackup);
            this.grpAutoBackup.Controls.Add(this.chkBackup);
            resources.ApplyResources(this.grpAutoBackup, "grpAutoBackup");
            this.grpAutoBackup.Name = "grpAutoBackup";
            this.grpAutoBackup.TabStop = false;
            // 
            // cmbBackup
            // 
            this.cmbBackup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBackup.FormattingEnabled = true;
            resources.ApplyResources(this.cmbBackup, "cmbBackup");
            this.cmbBackup.Name = "cmbBackup";
            // 
            // chkBackup
            // 
            resources.ApplyResources(this.chkBackup, "chkBackup");
            this.chkBackup.Name = "chkBackup";
            this.chkBackup.UseVisualStyleBackColor = true;
            this.chkBackup.CheckedChanged += new System.EventHandler(this.chkBackup_CheckedChanged);
            // 
            // grpLanguage
            // 
            this.grpLanguage.Controls.Add(this.lblLanguage);
            this.grpLanguage.Controls.Add(this.cmbLanguage);
            resources.ApplyResources(this.grpLanguage, "grpLanguage");
            this.grpLanguage.Name = "grpLanguage";
            this.grpLanguage.TabStop = false;
            // 
            // lblLanguage
            // 
            resources.ApplyResources(this.lblLanguage, "lblLanguage");
            this.lblLanguage.Name = "lblLanguage";
            // 
            // cmbLanguage
            // 
            this.cmbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLanguage.FormattingEnabled = true;
            resources.ApplyResources(this.cmbLanguage, "cmbLanguage");
            this.cmbLanguage.Name = "cmbLanguage";
            // 
            // groupAutoCopy
            // 
            this.groupAutoCopy.Controls.Add(this.chkAutoCopyPassword);
            this.groupAutoCopy.Controls.Add(this.chkAutoCopyUserName);
            this.groupAutoCopy.Controls.Add(this.lblAutoCopy);
            resources.ApplyResources(this.groupAutoCopy, "groupAutoCopy");
            this.groupAutoCopy.Name = "groupAutoCopy";
            this.groupAutoCopy.TabStop = false;
            // 
            // chkAutoCopyPassword
            // 
            resources.ApplyResources(this.chkAutoCopyPassword, "chkAutoCopyPassword");
            this.chkAutoCopyPassword.Name = "chkAutoCopyPassword";
            this.chkAutoCopyPassword.UseVisualStyleBackColor = true;
            // 
            // chkAutoCopyUserName
            // 
            resources.ApplyResources(this.chkAutoCopyUserName, "chkAutoCopyUserName");
            this.chkAutoCopyUserName.Name = "chkAutoCopyUserName";
            this.chkAutoCopyUserName.UseVisualStyleBackColor = true;
            // 
            // lblAutoCopy
            // 
            resources.ApplyResources(this.lblAutoCopy, "lblAutoCopy");
            this.lblAutoCopy.Name = "lblAutoCopy";
            // 
            // tabUpdates
            // 
            this.tabUpdates.Controls.Add(this.lblLastChecked);
            this.tabUpdates.Controls.Add(this.btnUpdates);
            this.tabUpdates.Controls.Add(this.chkUpdates);
            resources.ApplyResources(this.tabUpdates, "tabUpdates");
            this.tabUpdates.Name = "tabUpdates";
            this.tabUpdates.UseVisualStyleBackColor = true;
            // 
            // tabConnections
            // 
            this.tabConnections.Controls.Add(this.chkWiFiEnable);
            this.tabConnections.Controls.Add(this.lblConnectionDescription);
            this.tabConnections.Controls.Add(this.label2);
            this.tabConnections.Controls.Add(this.rbDynamic);
            this.tabConnections.Controls.Add(this.txtIPAddress);
            this.tabConnections.Controls.Add(this.ctlPortNumber);
            this.tabConnections.Controls.Add(this.rbStatic);
            this.tabConnections.Controls.Add(this.label4);
            resources.ApplyResources(this.tabConnections, "tabConnections");
            this.tabConnections.Name = "tabConnections";
            this.tabConnections.UseVisualStyleBackColor = true;
            // 
            // tabSync
            // 
            this.tabSync.Controls.Add(this.grpSyncSettings);
            this.tabSync.Controls.Add(this.cmbSyncType);
            resources.ApplyResources(this.tabSync, "tabSync");
            this.tabSync.Name = "tabSync";
            this.tabSync.UseVisualStyleBackColor = true;
            // 
            // grpSyncSettings
            // 
            this.grpSyncSettings.Controls.Add(this.lblSyncError);
            this.grpSyncSettings.Controls.Add(this.lblSyncCurrentPassword);
            this.grpSyncSettings.Controls.Add(this.txtSharedFolder);
            this.grpSyncSettings.Controls.Add(this.btnSyncPassword);
            this.grpSyncSettings.Controls.Add(this.chkAutoSync);
            this.grpSyncSettings.Controls.Add(this.btnSharedFolder);
            resources.ApplyResources(this.grpSyncSettings, "grpSyncSettings");
            this.grpSyncSettings.Name = "grpSyncSettings";
            this.grpSyncSettings.TabStop = false;
            // 
            // lblSyncError
            // 
            this.lblSyncError.ForeColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.lblSyncError, "lblSyncError");
            this.lblSyncError.Name = "lblSyncError";
            // 
            // lblSyncCurrentPassword
            // 
            resources.ApplyResources(this.lblSyncCurrentPassword, "lblSyncCurrentPassword");
            this.lblSyncCurrentPassword.Name = "lblSyncCurrentPassword";
            this.lblSyncCurrentPassword.UseMnemonic = false;
            // 
            // cmbSyncType
            // 
            this.cmbSyncType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSyncType.FormattingEnabled = true;
            resources.ApplyResources(this.cmbSyncType, "cmbSyncType");
            this.cmbSyncType.Name = "cmbSyncType";
            // 
            // lblProgress
            // 
            resources.ApplyResources(this.lblProgress, "lblProgress");
            this.lblProgress.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblProgress.Name = "lblProgress";
            // 
            // chkWiFiEnable
            // 
            resources.ApplyResources(this.chkWiFiEnable, "chkWiFiEnable");
            this.chkWiFiEnable.Name = "chkWiFiEnable";
            this.chkWiFiEnable.UseVisualStyleBackColor = true;
            this.chkWiFiEnable.CheckedChanged += new System.EventHandler(this.chkWiFiEnable_CheckedChanged);
            // 
            // frmPreferences
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.tabPreferences);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmPreferences";
            this.ShowInTaskbar = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmPreferences_FormClosed);
            this.Load += new System.EventHandler(this.frmPreferences_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txtAutoLock)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctlPortNumber)).EndInit();
            this.groupAutolock.ResumeLayout(false);
            this.groupAutolock.PerformLayout();
            this.tabPreferences.ResumeLayout(false);
            this.tabGeneral.ResumeLayout(false);
            this.grpAutoBackup.ResumeLayout(false);
            this.grpAutoBackup.PerformLayout();
            this.grpLanguage.ResumeLayout(false);
            this.groupAutoCopy.ResumeLayout(false);
            this.groupAutoCopy.PerformLayout();
            this.tabUpdates.ResumeLayout(false);
            this.tabUpdates.PerformLayout();
            this.tabConnections.ResumeLayout(false);
            this.tabConnections.PerformLayout();
            this.tabSync.ResumeLayout(false);
            this.grpSyncSettings.ResumeLayout(false);
            this.grpSyncSettings.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblAutoLock;
        private System.Windows.Forms.NumericUpDown txtAutoLock;
        private System.Windows.Forms.CheckBox chkAutoLock;
        private System.Windows.Forms.Label lblMinutes;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton rbDynamic;
        private System.Windows.Forms.RadioButton rbStatic;
        private System.Windows.Forms.NumericUpDown ctlPortNumber;
        private System.Windows.Forms.Label lblConnectionDescription;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtIPAddress;
        private System.Windows.Forms.GroupBox groupAutolock;
        private System.Windows.Forms.Button btnUpdates;
        private System.Windows.Forms.CheckBox chkUpdates;
        private System.Windows.Forms.Label lblLastChecked;
        private System.Windows.Forms.CheckBox chkShowSensitiveAtStart;
        private System.Windows.Forms.Button btnSharedFolder;
        private System.Windows.Forms.TextBox txtSharedFolder;
        private System.Windows.Forms.CheckBox chkAutoSync;
        private System.Windows.Forms.Button btnSyncPassword;
        private System.Windows.Forms.TabControl tabPreferences;
        private System.Windows.Forms.TabPage tabGeneral;
        private System.Windows.Forms.TabPage tabConnections;
        private System.Windows.Forms.TabPage tabUpdates;
        private System.Windows.Forms.TabPage tabSync;
        private System.Windows.Forms.GroupBox groupAutoCopy;
        private System.Windows.Forms.Label lblAutoCopy;
        private System.Windows.Forms.CheckBox chkAutoCopyPassword;
        private System.Windows.Forms.CheckBox chkAutoCopyUserName;
        private System.Windows.Forms.GroupBox grpLanguage;
        private System.Windows.Forms.ComboBox cmbLanguage;
        private System.Windows.Forms.Label lblLanguage;
        private System.Windows.Forms.GroupBox grpAutoBackup;
        private System.Windows.Forms.ComboBox cmbBackup;
        private System.Windows.Forms.CheckBox chkBackup;
        private System.Windows.Forms.GroupBox grpSyncSettings;
        private System.Windows.Forms.ComboBox cmbSyncType;
        private System.Windows.Forms.Label lblSyncCurrentPassword;
        private System.Windows.Forms.Label lblSyncError;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.CheckBox chkWiFiEnable;
    }
}
