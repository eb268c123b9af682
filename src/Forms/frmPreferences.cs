/*
 * Runs the preferences dialog. The constructor fills the language, backup and sync-type lists,
 * copies the stored mSettings and DBSettings values into the controls, and only then attaches the
 * handlers that react to user changes. OK runs saveSettings, which writes the controls back and
 * reports whether the port or Wi-Fi state changed, so the socket and BonjourController can be
 * restarted. The Sync tab keeps the chosen ISyncFileProvider in currentSyncFileProvider. Changing
 * the type, linking or changing the cloud password goes through dialogs that set the provider's
 * Password and Hint, and validateSyncControls then re-checks the provider and shows any error. The
 * socket state is marked busy on load and cleared on close.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;

using galmeRo.mSecure.Utilities;
using galmeRo.mSecure.Forms.Passwords;
using galmeRo.mSecure.Controllers;
using galmeRo.mSecure.Model;
using galmeRo.mSecure.Resources.Localization;
using galmeRo.mSecure.Sync;

#endregion Using Directives

namespace galmeRo.mSecure.Forms
{
    public partial class frmPreferences : Form
    {
        #region Fields (5)

        /// <summary>
        /// Makes tabSync_Enter run validateSyncControls only on the first visit to the Sync tab. It
        /// is cleared even if that validation throws.
        /// </summary>
        bool firstEnter = true;
        /// <summary>
        /// Set by saveSettings when the chosen language differs from the stored one, and read on
        /// close to ask for a restart. It is reset to false on load.
        /// </summary>
        bool language_Changed = false;
        /// <summary>
        /// Local IPv4 address from getIP, computed once in the constructor and shown by fillIP_Port
        /// together with the port.
        /// </summary>
        IPAddress ip;
        /// <summary>
        /// Provider for the selected sync type, or null for no sync. The commit handler takes the
        /// old type from it. saveSyncSettings either lets it save its own settings or, when it is
        /// null, clears the stored sync fields.
        /// </summary>
        ISyncFileProvider currentSyncFileProvider = null;
        /// <summary>
        /// True only while the sync-type combo is being put back to its previous value, so the
        /// commit handler returns at once instead of re-running its checks.
        /// </summary>
        bool silentSyncTypeChange = false;

        #endregion Fields

        #region Constructors (1)

        public frmPreferences()
        {
            InitializeComponent();

            lblAutoCopy.Text = lblAutoCopy.Text.CRLF();
            lblConnectionDescription.Text = lblConnectionDescription.Text.CRLF();

            // Each list binds SelectedValue to one member of its items: the language code, the
            // backup length and the sync type value, which saveSettings and the commit handler
            // read back.
            cmbLanguage.DataSource =  UILanguage.LanguageList;
            cmbLanguage.ValueMember = "Code";
            cmbLanguage.DisplayMember = "Name";

            cmbBackup.DataSource = AutoBackupLength.ABLList;
            cmbBackup.ValueMember = "Length";
            cmbBackup.DisplayMember = "Text";

            cmbSyncType.DataSource = SyncTypes.STList;
            cmbSyncType.ValueMember = "Value";
            cmbSyncType.DisplayMember = "Text";

            // The controls are filled before the radio, port and tab handlers below are attached.
            // Setting a stored static port or dynamic mode therefore neither starts
            // BonjourController through rb_CheckedChanged nor formats the address before ip is
            // known. Check box handlers wired in InitializeComponent do run during loading.
            loadSettings();

            // fillIP_Port runs only once ip is set, so the box shows the address with the loaded
            // port, for example the address followed by ":4070" in static mode.
            ip = getIP();
            fillIP_Port();

            rbStatic.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            rbDynamic.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            ctlPortNumber.ValueChanged += new System.EventHandler(this.ctlPortNumber_ValueChanged);
            this.tabSync.Enter += new System.EventHandler(this.tabSync_Enter);
        }


        #endregion Constructors

        #region Event Handlers (19)

        /// <summary>
        /// saveSettings writes every setting. When it reports a port or Wi-Fi change, the user is
        /// told, BonjourController is stopped and the socket restarted so the new values take
        /// effect.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                bool isNewPort = saveSettings();  // isNewPort = true if we've changed the PortNumber or turned Wi-Fi on or off
                if (isNewPort)
                {
                    MShow.Exclamation(Localization.You_have_changed_port_settings, Localization.Port_settings_were_changed);
                    BonjourController.Stop();
                    SocketController.Restart();
                }
                // Closes only now: Mono closes on a button's DialogResult before its Click runs.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MShow.Error(ex.Message, Localization.Preferences_Error);
                // The dialog stays open, as only a successful save sets its DialogResult. Settings
                // assigned before the failure stay assigned.
            }
        }

        /// <summary>
        /// Runs an update check on demand through UpdatesController.
        /// </summary>
        private void btnUpdates_Click(object sender, EventArgs e)
        {
            Updates.UpdatesController controller = new Updates.UpdatesController(false);
            controller.CheckForNewVerion();
        }
        
        private void chkAutoLock_CheckedChanged_1(object sender, EventArgs e)
        {
            refreshAutoLock();
        }

        /// <summary>
        /// The period list is shown only while automatic backup is on. saveSettings stores 0 when
        /// it is off.
        /// </summary>
        private void chkBackup_CheckedChanged(object sender, EventArgs e)
        {
            bool used = chkBackup.Checked;
            cmbBackup.Visible = used;
        }

        /// <summary>
        /// Ends the busy socket state set in frmPreferences_Load, whether the dialog was confirmed
        /// or cancelled.
        /// </summary>
        private void frmPreferences_FormClosed(object sender, FormClosedEventArgs e)
        {
            SocketController.ClearSocketState();
            
            if (language_Changed)
                MShow.Warning(Localization.Please_restart_the_application_for_language_change_to_take_effect);
        }
        
        /// <summary>
        /// Marks the socket state busy while the dialog is open. FormClosed clears it.
        /// </summary>
        private void frmPreferences_Load(object sender, EventArgs e)
        {
            SocketController.SetSocketStateBusy();

            language_Changed = false;
        }

        /// <summary>
        /// Keeps the address box in step with the port spinner.
        /// </summary>
        private void ctlPortNumber_ValueChanged(object sender, EventArgs e)
        {
            fillIP_Port();
        }

        /// <summary>
        /// Both radio buttons are subscribed, so one switch raises this twice: once for the button
        /// losing its check and once for the one gaining it. Both calls end with the same enabling
        /// and refresh.
        /// </summary>
        private void rb_CheckedChanged(object sender, EventArgs e)
        {
            if (rbDynamic.Checked)
            {  // set connections to DYNAMIC and restart sockets/Bonjour if the required assemblies can start them
               // They may not be able to start if the system doesn't have the necessary assemblies
               // With no socket (Wi-Fi off at start-up) there is nothing to publish yet: the choice
               // takes effect when the socket starts.
                bool success = SocketController.Socket == null || BonjourController.Start(true);
                // If BonjourController cannot start, the choice falls back to static. Checking
                // rbStatic raises this handler again, and that call only re-enables the port
                // spinner and refreshes the box.
                if (!success)
                    rbStatic.Checked = true;   // AND set them to STATIC if the required assemblies can't start
            }
            
            // The port can be edited only in static mode. In dynamic mode saveSettings stores port
            // 0.
            ctlPortNumber.Enabled = rbStatic.Checked;         
            fillIP_Port();
        }

        /// <summary>
        /// The check box is inverted: checked means Wi-Fi is off, matching loadSettings and
        /// saveSettings. The connection controls are therefore enabled when it is cleared.
        /// </summary>
        private void chkWiFiEnable_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chk = sender as CheckBox;
            bool enableWiFi = !chk.Checked;
                        
            enableWiFiControls(enableWiFi);
        }

        /// <summary>
        /// A wait cursor is shown during the first validation, which may contact the sync service.
        /// Later visits keep the last result until another sync action revalidates.
        /// </summary>
        private void tabSync_Enter(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                if (firstEnter)
                {
                    validateSyncControls();
                }
            }
            finally
            {
                firstEnter = false;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Handles a user's change of sync type. The switch is accepted only after the needed
        /// warnings are confirmed and, for a new provider, after setupNewSyncFileProvider has
        /// linked it and set a password. A rejected switch puts the combo back to the old type.
        /// </summary>
        private void cmbSyncType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (silentSyncTypeChange)
                return;

            try
            {
                // The old type comes from the current provider, not from the stored settings, so a
                // switch accepted earlier in this dialog counts as the old type.
                SyncTypesEnum oldsyncType = SyncTypes.GetSyncType(currentSyncFileProvider);
                ISyncFileProvider newSyncFileProvider = null;

                SyncTypesEnum newsyncType = (SyncTypesEnum)cmbSyncType.SelectedValue;
                if (oldsyncType != newsyncType)
                {
                    bool OKtoChange = false;
                    // Starting from no sync, SyncTypesEnum.Dropbox needs no warning, while a
                    // shared file first asks WarnNewSharedFile.
                    if (oldsyncType == SyncTypesEnum.DontSync)
                    {
                        switch (newsyncType)
                        {
                            case SyncTypesEnum.Dropbox:
                                OKtoChange = true;
                                if (OKtoChange)
                                    newSyncFileProvider = new DropNetProvider();
                                break;

                            case SyncTypesEnum.SharedFile:
                                OKtoChange = SyncTypes.WarnNewSharedFile();
                                if (OKtoChange)
                                    newSyncFileProvider = new SyncFolderProvider();
                                break;

                            default:
                                OKtoChange = false;
                                break;
                        }

                        if (OKtoChange)
                            OKtoChange = setupNewSyncFileProvider(newSyncFileProvider);
                    }
                    else
                    {
                        // Moving away from an active type always asks for confirmation first.
                        // Choosing DontSync leaves newSyncFileProvider null, so an accepted switch
                        // unlinks the old provider and leaves none.
                        switch (newsyncType)
                        {
                            case SyncTypesEnum.DontSync:
                                OKtoChange = SyncTypes.WarnRemoveSync();
                                break;

                            case SyncTypesEnum.Dropbox:
                                OKtoChange = SyncTypes.WarnChangeSyncType();
                                if (OKtoChange)
                                {
                                    OKtoChange = true;
                                    if (OKtoChange)
                                    {
                                        newSyncFileProvider = new DropNetProvider();
                                        OKtoChange = setupNewSyncFileProvider(newSyncFileProvider);
                                    }
                                }
                                break;
                            case SyncTypesEnum.SharedFile:
                                OKtoChange = SyncTypes.WarnChangeSyncType();
                                if (OKtoChange)
                                {
                                    OKtoChange = SyncTypes.WarnNewSharedFile();
                                    if (OKtoChange)
                                    {
                                        newSyncFileProvider = new SyncFolderProvider();
                                        OKtoChange = setupNewSyncFileProvider(newSyncFileProvider);
                                    }
                                }
                                else
                                    OKtoChange = false;
                                break;

                            default:
                                OKtoChange = false;
                                break;
                        }
                    }
                    // The old provider is unlinked only after the new one is fully set up, so a
                    // failure leaves the previous link in place.
                    if (OKtoChange)
                    {
                        if (currentSyncFileProvider != null)
                            currentSyncFileProvider.UnLink();

                        currentSyncFileProvider = newSyncFileProvider;
                    }
                    else
                    {
                        // Restoring the old value with the flag set keeps this handler from
                        // treating the reset as a new user choice.
                        try
                        {
                            silentSyncTypeChange = true;
                            cmbSyncType.SelectedValue = oldsyncType;
                        }
                        finally
                        {
                            silentSyncTypeChange = false;
                        }
                    }
                }
                // Runs whether or not the type changed, so the group and the error text always
                // match the current provider.
                validateSyncControls();
            }
            catch (Exception err)
            {
                MShow.Error(err.Message);
            }
        }

        /// <summary>
        /// The result of Link is not checked here. validateSyncControls then reports any link or
        /// password problem.
        /// </summary>
        private void btnLink_Click(object sender, EventArgs e)
        {
            if (currentSyncFileProvider != null)
                currentSyncFileProvider.Link();

            try
            {
                this.Cursor = Cursors.WaitCursor;
                validateSyncControls();
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Shows a loading message while the provider reads its file, and clears it even if the
        /// read throws; the exception still reaches the caller. Returns null when no provider is
        /// given or the provider returns nothing.
        /// </summary>
        byte[] loadSyncFile(ISyncFileProvider isfp)
        {
            byte[] data = null;
            try
            {
                showProgressInfo(Localization.Loading_file_from_service);
                Refresh();
                if (isfp != null)
                    data = isfp.LoadSyncFile();
            }
            finally
            {
                clearProgressInfo();
            }
            return data;
        }

        /// <summary>
        /// There are three cases, decided by what the service holds. If the stored password opens
        /// the file, a new password is chosen and the file is re-encrypted and uploaded. If it does
        /// not, the user is asked for the file's password. If there is no file, a new password is
        /// created. Controls are revalidated only when one of these succeeded, and any exception is
        /// shown as an error.
        /// </summary>
        private void btnChangePassword_Click(object sender, EventArgs e)
        {
            bool TryReloadSettings = false;
            try
            {
                if (currentSyncFileProvider != null)
                {
                    this.Cursor = Cursors.WaitCursor;
                    byte[] data = loadSyncFile(currentSyncFileProvider);
                    if (data != null)
                    {
                        SyncFileConverter isfc = new SyncFileConverter(data);

                        // If the stored password does not open the file, the user is asked for the
                        // remote file's password instead of changing it.
                        bool happy = isfc.CheckPassword(currentSyncFileProvider.Password);
                        if (happy)
                        {
                            frmChangeSyncPassword csp = new frmChangeSyncPassword(Localization.Set_a_new_Cloud_Password, Localization.Note_Youll_need_to_change_the_Cloud_Password_for_all_devices_youre_syncing_with_to_match);
                            DialogResult dlgResult = csp.ShowDialog();
                            TryReloadSettings = (dlgResult == DialogResult.OK);
                            if (TryReloadSettings)
                            {
                                DBSettings dbsettings = DataController.DB.Settings;
                                string newPassword = csp.Password;
                                string newHint = csp.Hint;
                                string oldHint = dbsettings.DropboxSyncHint;

                                // The re-encrypted file carries the stored hint, so the new one is
                                // stored while ChangePassword runs.
                                dbsettings.DropboxSyncHint = newHint;
                                try
                                {
                                    TryReloadSettings = isfc.ChangePassword(currentSyncFileProvider.Password, newPassword);
                                }
                                finally
                                {
                                    dbsettings.DropboxSyncHint = oldHint;
                                }
                                // The re-encrypted data is uploaded, and the provider and the
                                // stored settings updated, only after ChangePassword succeeds.
                                if (TryReloadSettings)
                                {
                                    byte[] newdata = isfc.GetFile();
                                    currentSyncFileProvider.UploadSyncFile(newdata);
                                    dbsettings.DropboxSyncPassword = newPassword;
                                    dbsettings.DropboxSyncHint = newHint;
                                    currentSyncFileProvider.Password = newPassword;
                                    currentSyncFileProvider.Hint = newHint;
                                }
                            }
                        }
                        else
                        {
                            TryReloadSettings = trySyncFilePassword(currentSyncFileProvider, data);
                        }
                    }
                    else
                    {
                        TryReloadSettings = createNewSyncPassword(currentSyncFileProvider);
                    }
                }
                this.Cursor = Cursors.WaitCursor;
            }
            catch (Exception err)
            {
                MShow.Error(err.Message);
            }
            finally
            {
                if (TryReloadSettings)
                    validateSyncControls();
                
                this.Cursor = Cursors.Default;
            }
        }
        #endregion Event Handlers

        #region Methods (8)

        // Private Methods (8) 
        private bool setupNewSyncFileProvider(ISyncFileProvider isfp)
        {
            // Links the new provider, then settles the password: an existing file needs the
            // password that opens it, and no file means a new password. Returns false for a null
            // provider, a failed link or a cancelled dialog.
            bool success = false;

            if (isfp != null)
            {
                success = isfp.Link();

                if (success)
                {
                    byte[] data = loadSyncFile(isfp);
                    if (data != null)
                    {   // If the sync file contains mSecure info, try to set a password it can open
                        success = trySyncFilePassword(isfp, data);
                    }
                    else    // If file doesn't contain mSecure info or doesn't exist, create a new password for it
                    {
                        success = createNewSyncPassword(isfp);
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Maps the password dialog's result to success. OK accepts and Cancel rejects. Reset asks
        /// whether to delete the remote file; if confirmed, the file is deleted and the provider's
        /// password cleared, so validateSyncControls will ask for a new one.
        /// </summary>
        private bool trySyncFilePassword(ISyncFileProvider isfp, byte[] data)
        {
            bool resolved = true;
            SyncFileConverter isfcSrc = new SyncFileConverter(data);
            SetSyncPasswordResultEnum spr = GetPasswordForm(isfp, isfcSrc);
            switch (spr)
            {
                case SetSyncPasswordResultEnum.OK:
                    resolved = true;
                    break;

                case SetSyncPasswordResultEnum.Cancel:
                    resolved = false;
                    break;

                case SetSyncPasswordResultEnum.Reset:
                    bool YNReset = SyncTypes.AskResetSyncFile();
                    if (YNReset)
                    {
                        isfp.DeleteSyncFile();
                        isfp.Password = string.Empty;
                    }
                    resolved = YNReset;
                    break;
            }
            return resolved;
        }

        /// <summary>
        /// Repeats the password dialog until the entered password opens the file or the user leaves
        /// it. Abort means reset, and any other result that is not OK means cancel. On success the
        /// file's hint and the entered password are stored on the provider, a step skipped when sfp
        /// is null.
        /// </summary>
        SetSyncPasswordResultEnum GetPasswordForm(ISyncFileProvider sfp, SyncFileConverter sfc)
        {
            // Get a crib from the passed in sfc, which may have originated from a foreign source
            sfc.GetCrib();
            string hint = sfc.GetHint();
            SetSyncPasswordResultEnum spr = SetSyncPasswordResultEnum.Cancel;
            bool doWhile = true;

            while (doWhile)
            {
                using (frmSetSyncPassword sspf = new frmSetSyncPassword(hint))
                {
                    DialogResult dlgResult = sspf.ShowDialog();
                    if (dlgResult == DialogResult.OK)
                    {
                        string syncPassword = sspf.Password;
                        bool happy = sfc.CheckPassword(syncPassword);

                        if (happy)
                        {
                            if (sfp != null)
                            {
                                sfp.Hint = hint;
                                sfp.Password = syncPassword;
                            }
                            doWhile = false;
                            spr = SetSyncPasswordResultEnum.OK;
                        }
                        else
                        {
                            // The loop continues, so the dialog reopens after this message.
                            MShow.Error(Localization.Password_does_not_match_remote_sync_file, Localization.Incorrect_Password);
                        }
                    }
                    else if (dlgResult == DialogResult.Abort)
                    {
                        doWhile = false;
                        spr = SetSyncPasswordResultEnum.Reset;
                    }
                    else
                    {
                        doWhile = false;
                        spr = SetSyncPasswordResultEnum.Cancel;
                    }
                }
            }
            return spr;
        }

        /// <summary>
        /// Shows the dialog for a fresh password and hint. Only OK copies them to the provider.
        /// </summary>
        private bool createNewSyncPassword(ISyncFileProvider isfp)
        {
            frmChangeSyncPassword csp = new frmChangeSyncPassword();
            DialogResult dlgResult = csp.ShowDialog();
            bool success = (dlgResult == DialogResult.OK);
            if (success)
            {
                isfp.Password = csp.Password;
                isfp.Hint = csp.Hint;
            }
            return success;
        }

        /// <summary>
        /// Takes the Wi-Fi state, not the inverted check box. The port stays disabled in dynamic
        /// mode even with Wi-Fi on.
        /// </summary>
        private void enableWiFiControls(bool enableWiFi)
        {
            rbDynamic.Enabled = enableWiFi;
            rbStatic.Enabled = enableWiFi;
            ctlPortNumber.Enabled = enableWiFi && rbStatic.Checked;
        }

        /// <summary>
        /// Dynamic mode shows only the address. Static mode adds ":" and the spinner value, so port
        /// 4070 shows as the address followed by ":4070".
        /// </summary>
        private void fillIP_Port()
        {
            string formatString = rbDynamic.Checked ? "{0}" : "{0}:{1}";
            txtIPAddress.Text = string.Format(formatString, ip, ctlPortNumber.Value);
        }

        /// <summary>
        /// Returns the first IPv4 address the host name resolves to. When there is none, for
        /// example when only IPv6 addresses are listed, it returns address 0.
        /// </summary>
        private IPAddress getIP()
        {
            string strHostName = Dns.GetHostName();

            IPHostEntry enteries = Dns.GetHostEntry(strHostName);
            IPAddress[] addr = enteries.AddressList;

            if (addr.Length > 0)
            {
                foreach (IPAddress address in addr)
                {
                    if (address.AddressFamily == AddressFamily.InterNetwork)
                        return address;
                }
            }
            return new IPAddress(0);
        }

        private void loadSyncSettings(DBSettings dbsettings)
        {
            currentSyncFileProvider = SyncTypes.GetSyncFileProvider();
            cmbSyncType.SelectedValue = SyncTypes.GetSyncType(currentSyncFileProvider);
            // The commit handler is attached only after the stored type has been selected.
            cmbSyncType.SelectionChangeCommitted += new System.EventHandler(this.cmbSyncType_SelectionChangeCommitted);

            chkAutoSync.Checked = dbsettings.DropboxAutoSync;
        }

        /// <summary>
        /// Saves the settings.
        /// </summary>
        /// <returns>true if port was changed, or Wi-Fi was turned on or off</returns>
        private bool saveSettings()
        {
            mSettings settings = mSettings.Settings;

            // An enabled auto-lock stores the spinner value, raised to the spinner's minimum if it
            // is lower. A disabled one stores 0, which loadSettings reads back as off.
            if (chkAutoLock.Checked)
                settings.AutoLockPeriod = txtAutoLock.Value < txtAutoLock.Minimum ? txtAutoLock.Minimum : txtAutoLock.Value;
            else
                settings.AutoLockPeriod = 0;

            settings.IsAutoUpdate = chkUpdates.Checked;

            DBSettings dbsettings = DataController.DB.Settings;
            dbsettings.ShowSensitiveOnStart = this.chkShowSensitiveAtStart.Checked;

            // The port is compared before and after saving. Static stores the spinner value and
            // dynamic stores 0, so switching from static 4070 to dynamic turns 4070 into 0 and
            // makes the method return true.
            int oldPort = settings.PortNumber;
            if (rbStatic.Checked)  // if we are using STATIC port assignment
            {  // set the port
                settings.PortNumber = (int)ctlPortNumber.Value;
            }
            else
            {
                settings.PortNumber = 0;
            }

            bool wasWiFiEnabled = settings.IsWiFiEnabled;
            // Stored as the inverse of the check box.
            settings.IsWiFiEnabled = !chkWiFiEnable.Checked;

            settings.IsAutoCopyUserName = chkAutoCopyUserName.Checked;
            settings.IsAutoCopyPassword = chkAutoCopyPassword.Checked;

            // Sync settings are saved before the language and backup values, and
            // FireSyncSettingsChanged is raised from there.
            saveSyncSettings(dbsettings);

            string languageCode = cmbLanguage.SelectedValue as string;
            // A changed language is stored and applied at once, and language_Changed makes
            // FormClosed ask for a restart.
            if (languageCode != settings.UserLanguage)
            {
                language_Changed = true;
                settings.UserLanguage = languageCode;
                //need to restart application for some changes to take effect.
                UILanguage.SetLanguage(languageCode);
            }            

            // A length of 0 means backup is off. Turning backup on also clears the backup warning
            // flag.
            int synctime = 0;
            if (chkBackup.Checked)
            {
                synctime = (int)cmbBackup.SelectedValue;
                dbsettings.AutoBackupWarning = false;
            }

            dbsettings.AutoBackupLength = synctime;

            return (oldPort != settings.PortNumber) || (wasWiFiEnabled != settings.IsWiFiEnabled);
        }
        
        /// <summary>
        /// Copies stored values into the controls. It runs from the constructor, before the radio,
        /// port and sync-type handlers are attached.
        /// </summary>
        private void loadSettings()
        {
            DBSettings dbsettings = DataController.DB.Settings;
            mSettings settings = mSettings.Settings;

            // AutoLock
            if (settings.AutoLockPeriod != 0)
            {
                // A nonzero period means auto-lock is on. When it is off the spinner still gets 1,
                // its minimum, so it holds a valid value if the user turns auto-lock on.
                txtAutoLock.Value = settings.AutoLockPeriod;
                chkAutoLock.Checked = true;
            }
            else
            {
                txtAutoLock.Value = 1;
                chkAutoLock.Checked = false;
            }
            // Called directly, because setting Checked to its current value raises no
            // CheckedChanged.
            refreshAutoLock();

            // WiFi connections
            chkWiFiEnable.Checked = !settings.IsWiFiEnabled;

            // Port number 
            if (settings.PortNumber == 0)
            {
                rbDynamic.Checked = true;
            }
            else
            {
                rbStatic.Checked = true;
                ctlPortNumber.Value = (decimal)settings.PortNumber;
            }
            // Called directly, as CheckedChanged is not raised when Wi-Fi is on.
            enableWiFiControls(settings.IsWiFiEnabled);

            // AutoUpdates
            chkUpdates.Checked = settings.IsAutoUpdate;

            // Only a check date later than a fixed threshold is shown. An unset or older date
            // leaves the label empty.
            if (settings.LastCheckUpdatesDate > new DateTime(2000, 1, 1))
            {
                lblLastChecked.Text = string.Format(Localization.LastChecked_0_F, settings.LastCheckUpdatesDate);
            }
            else
            {
                lblLastChecked.Text = "";
            }

            // sensitive at start
            chkShowSensitiveAtStart.Checked = dbsettings.ShowSensitiveOnStart;

            // auto copy
            chkAutoCopyUserName.Checked = settings.IsAutoCopyUserName;
            chkAutoCopyPassword.Checked = settings.IsAutoCopyPassword;

            // Sync settings are loaded before the language and backup controls are set.
            loadSyncSettings(dbsettings);

            // Languages
            string languageCode = UILanguage.FindLanguage(settings.UserLanguage);
            // The stored code goes through FindLanguage before it is selected in the bound list.
            cmbLanguage.SelectedValue = languageCode;


            // Any nonzero length turns backup on. The list is then set to the smallest of its
            // values at or above the stored one, with negatives mapped to -1 and anything over 20
            // to 30. For example, 15 selects 20, and 0 selects 10 while the list is hidden.
            int backupLength = dbsettings.AutoBackupLength;
            if (backupLength == 0)
            {
                chkBackup.Checked = false;
                cmbBackup.Visible = false;
            }
            else
            {
                chkBackup.Checked = true;
                cmbBackup.Visible = true;
            }

            if (backupLength < 0)
                cmbBackup.SelectedValue = -1;
            else if (backupLength <= 10)
                cmbBackup.SelectedValue = 10;
            else if (backupLength <= 20)
                cmbBackup.SelectedValue = 20;
            else
                cmbBackup.SelectedValue = 30;
        }

        /// <summary>
        /// Shows the period spinner and its labels only while auto-lock is checked.
        /// </summary>
        private void refreshAutoLock()
        {
            bool yesAuto = chkAutoLock.Checked;
            lblAutoLock.Visible = yesAuto;
            lblMinutes.Visible = yesAuto;
            txtAutoLock.Visible = yesAuto;
        }

        /// <summary>
        /// A provider saves its own settings. With none, the sync type is set to no sync and the
        /// stored password, hint, token and folder are cleared. The auto-sync flag is stored either
        /// way, and listeners are notified.
        /// </summary>
        private void saveSyncSettings(DBSettings dbsettings)
        {
            if (currentSyncFileProvider != null)
                currentSyncFileProvider.SaveSettings();
            else
            {

                dbsettings.SyncType = SyncTypesEnum.DontSync;
                dbsettings.DropboxSyncPassword = string.Empty;
                dbsettings.DropboxSyncHint = string.Empty;
                dbsettings.DropboxTokenKey = string.Empty;
                dbsettings.DropboxTokenSecret = string.Empty;
                dbsettings.DropboxFolder = string.Empty;
            }
            dbsettings.DropboxAutoSync = chkAutoSync.Checked;

            SyncController.FireSyncSettingsChanged();
        }

        private void showProgressInfo(string s)
        {
            // Refresh repaints at once, so the message shows during the blocking work that
            // follows.
            lblProgress.Text = s;
            this.Refresh();
        }

        private void clearProgressInfo()
        {
            lblProgress.Text = string.Empty;
            this.Refresh();
        }
    
        /// <summary>
        /// Recomputes the sync group, which is hidden while checking and shown again only when
        /// there is a provider. The error text is, in order of checks, a missing password, the
        /// provider's link error, or a file the stored password cannot open. An exception's message
        /// replaces it, and the group stays hidden if the exception is thrown before it is shown.
        /// </summary>
        private void validateSyncControls()
        {
            grpSyncSettings.Visible = false;
            this.Refresh();
            string syncPasswordRequiredMsg = string.Empty;
            string currentSyncPassword = string.Empty;
            try
            {
                if (currentSyncFileProvider != null)
                {
                    btnSharedFolder.Text = currentSyncFileProvider.linkButtonText;
                    currentSyncPassword = currentSyncFileProvider.Password;

                    // With no password set, the service is not contacted at all.
                    if (string.IsNullOrEmpty(currentSyncPassword))
                    {
                        syncPasswordRequiredMsg = Localization.Please_set_up_the_password_for_sync_file;
                    }
                    else if (currentSyncFileProvider.IsReady())
                    {
                        showProgressInfo(Localization.Linking_to_service);
                        SyncProviderInfo providerInfo = currentSyncFileProvider.GetProviderInfo();
                        // The folder box is updated only when the provider reports a value.
                        // Otherwise it keeps its previous text.
                        if (providerInfo != null && !string.IsNullOrEmpty(providerInfo.Value))
                        {
                            txtSharedFolder.Text = providerInfo.Info;
                        }

                        syncPasswordRequiredMsg = currentSyncFileProvider.LinkErrorText(providerInfo);
                        if (string.IsNullOrEmpty(syncPasswordRequiredMsg))
                        {
                            byte[] data = loadSyncFile(currentSyncFileProvider);
                            if (data != null)
                            {
                                SyncFileConverter isfc = new SyncFileConverter(data);
                                bool happy = isfc.CheckPassword(currentSyncFileProvider.Password);
                                if (!happy)
                                {
                                    syncPasswordRequiredMsg = Localization.Sync_File_exists_but_secured_with_another_password;
                                }
                            }
                        }
                    }
                    grpSyncSettings.Visible = true;
                }
            }
            catch (Exception ex)
            {
                syncPasswordRequiredMsg = ex.Message;
            }
            lblSyncError.Text = syncPasswordRequiredMsg;
            // The label shows the provider's current password in full, or Not_Set when it is
            // empty.
            lblSyncCurrentPassword.Text = string.Format("{0}: {1}", Localization.Current_Password,
                (string.IsNullOrEmpty(currentSyncPassword) ? Localization.Not_Set : currentSyncPassword));

            // Also clears the Linking_to_service message shown during the check.
            clearProgressInfo();
        }
        #endregion Methods

        /// <summary>
        /// Outcome of GetPasswordForm, which trySyncFilePassword turns into success or failure.
        /// </summary>
        private enum SetSyncPasswordResultEnum
        {
            OK = 0,
            Cancel = 1,
            Reset = 2
        }
    }
}
