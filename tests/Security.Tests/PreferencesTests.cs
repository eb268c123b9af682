/*
 * Drives the preferences, change-sync-password and fonts forms, the update checker and the licence
 * controller directly, without a main window, and checks what each writes to the per-user settings
 * (mSettings) and the vault settings (DBSettings). Forms are shown, set through controls found by
 * name, and closed by clicking their buttons. Dialogs they raise are answered and captured through
 * Modal.Answer. Some tests put shared static state back at the end, such as IsAutoUpdate and the
 * Paddle activation flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Windows.Forms;
using galmeRo.mSecure.Controllers;
using galmeRo.mSecure.Forms;
using galmeRo.mSecure.Forms.Passwords;
using galmeRo.mSecure.Resources.Localization;
using galmeRo.mSecure.Sync;
using galmeRo.mSecure.Updates;
using galmeRo.mSecure.Utilities;
using Xunit;
using ZeroconfService;

namespace galmeRo.mSecure.Tests
{
    public class PreferencesTests
    {
        /// <summary>
        /// Each test instance gets its own folder for the vaults it creates.
        /// </summary>
        private readonly string folder = TestEnvironment.NewFolder();

        private static T find<T>(Form form, string name) where T : Control
        {
            // Searches nested controls too. Indexing [0] throws if no control has the name, so a
            // renamed control fails the test loudly.
            return (T)form.Controls.Find(name, true)[0];
        }

        private static void set(Form form, string name, bool value)
        {
            find<CheckBox>(form, name).Checked = value;
        }

        [Fact]
        public void PreferencesOkStoresTheSettingsAndRestartsTheWiFiLinkAndCancelLeavesThem()
        {
            // The forms read and write DataController.DB.Settings, so a vault must exist first.
            DataController.CreateNewDB(Path.Combine(folder, "x.mscw"));
            DBSettings db = DataController.DB.Settings;
            mSettings settings = mSettings.Settings;
            settings.IsWiFiEnabled = true;
            settings.PortNumber = 0;
            settings.UserLanguage = string.Empty;
            using (Form main = new Form())
            {
                // Reading Handle creates the form's window before the socket controller is given
                // the form.
                IntPtr handle = main.Handle;
                // The Wi-Fi link and Bonjour are started first, so the test can check that OK
                // later tears them down.
                Assert.True(SocketController.Create(main));
                BonjourController.Start(false);
                using (frmPreferences form = new frmPreferences())
                {
                    form.Show();
                    set(form, "chkAutoLock", true);
                    // NumericUpDown.Value is decimal, which is why the stored period is compared
                    // with 12m below.
                    find<NumericUpDown>(form, "txtAutoLock").Value = 12;
                    set(form, "chkShowSensitiveAtStart", true);
                    set(form, "chkAutoCopyUserName", true);
                    set(form, "chkAutoCopyPassword", true);
                    find<ComboBox>(form, "cmbLanguage").SelectedValue = "en-US";
                    set(form, "chkBackup", true);
                    // The backup combo is set by value, and the setting stores 20 as
                    // AutoBackupLength.
                    find<ComboBox>(form, "cmbBackup").SelectedValue = 20;
                    set(form, "chkUpdates", true);
                    find<RadioButton>(form, "rbStatic").Checked = true;
                    set(form, "chkWiFiEnable", true);
                    set(form, "chkWiFiEnable", false);
                    // While Static is chosen the port box stays enabled, even with Wi-Fi switched
                    // off.
                    Assert.True(find<NumericUpDown>(form, "ctlPortNumber").Enabled);
                    find<RadioButton>(form, "rbDynamic").Checked = true;
                    set(form, "chkWiFiEnable", true);
                    set(form, "chkAutoSync", true);
                    // OK raises one box about changed port settings.
                    Assert.Equal(new[] { Localization.Port_settings_were_changed }, Modal.Answer(find<Button>(form, "btnOK").PerformClick, DialogResult.OK));
                    // Closing the form afterwards raises one Warning box.
                    Assert.Equal(new[] { Localization.Warning }, Modal.Answer(form.Close, DialogResult.OK));
                }
            }
            Action stored = () =>
            {
                // The per-user values saved by OK are compared in one array, so a failure shows
                // every value at once.
                Assert.Equal(new object[] { 12m, true, true, "en-US", true, 0, false }, new object[] { settings.AutoLockPeriod, settings.IsAutoCopyUserName, settings.IsAutoCopyPassword, settings.UserLanguage, settings.IsAutoUpdate, settings.PortNumber, settings.IsWiFiEnabled });
                // These values are saved in the vault settings rather than the per-user ones.
                Assert.Equal(new object[] { true, 20, true }, new object[] { db.ShowSensitiveOnStart, db.AutoBackupLength, db.DropboxAutoSync });
            };
            stored();
            // After OK there is no socket and no Bonjour service published.
            Assert.Null(SocketController.Socket);
            Assert.Empty(NetService.Published);

            // Wi-Fi is off now, so there is no socket to publish when Dynamic is chosen.
            using (frmPreferences form = new frmPreferences())
            {
                form.Show();
                set(form, "chkWiFiEnable", false);
                find<RadioButton>(form, "rbStatic").Checked = true;
                find<RadioButton>(form, "rbDynamic").Checked = true;
                set(form, "chkAutoLock", false);
                set(form, "chkShowSensitiveAtStart", false);
                set(form, "chkBackup", false);
                // Cancel must discard every change made on this form, which the second call to
                // stored() checks.
                find<Button>(form, "btnCancel").PerformClick();
                form.Close();
            }
            stored();
            // Turns automatic updates back off, because the form saved them as on and the setting
            // is shared with other tests.
            settings.IsAutoUpdate = false;
        }

        [Fact]
        public void SyncPasswordChangeReachesTheSyncFileAndIsStoredOnlyOnceUploaded()
        {
            string shared = TestEnvironment.NewFolder();
            string file = Path.Combine(shared, "mSecureSync.mscc");
            DataController.CreateNewDB(Path.Combine(folder, "x.mscw"));
            DBSettings db = DataController.DB.Settings;
            db.SyncType = SyncTypesEnum.SharedFile;
            db.DropboxFolder = shared;
            db.DropboxSyncPassword = "cloud";
            db.DropboxAutoSync = true;
            // An initial upload creates the shared sync file under the old password, ready for the
            // password change.
            DataController.DB.SaveAndSync(1);
            Func<bool, List<string>> change = fail =>
            {
                using (frmPreferences form = new frmPreferences())
                {
                    form.Show();
                    // Tab 3 holds the sync password button.
                    find<TabControl>(form, "tabPreferences").SelectedIndex = 3;
                    // Answers every dialog OK. Only the change-password dialog gets values filled
                    // in.
                    List<string> shown = Modal.Answer(find<Button>(form, "btnSyncPassword").PerformClick, d =>
                    {
                        frmChangeSyncPassword dialog = d as frmChangeSyncPassword;
                        if (dialog != null && fail)
                        {
                            // On the failing run the sync file is replaced by a folder of the same
                            // name before the dialog closes, so the upload under the new password
                            // cannot write the file.
                            File.Delete(file);
                            Directory.CreateDirectory(file);
                        }
                        if (dialog != null)
                        {
                            // Password and confirmation are set to the same text, so the dialog
                            // accepts them.
                            dialog.txtPassword.Text = dialog.txtConfirm.Text = fail ? "lost" : "new1";
                            dialog.txtHint.Text = fail ? "lost hint" : "new hint";
                        }
                        return DialogResult.OK;
                    });
                    find<Button>(form, "btnCancel").PerformClick();
                    form.Close();
                    return shown;
                }
            };
            // A successful change shows only the dialog itself, stores the new password and
            // rewrites the file under it with the new hint.
            Assert.Equal(new[] { Localization.Set_a_new_Cloud_Password }, change(false));
            Assert.Equal("new1", db.DropboxSyncPassword);
            Assert.True(new SyncFileConverter(File.ReadAllBytes(file)).CheckPassword("new1"));
            Assert.Equal("new hint", new SyncFileConverter(File.ReadAllBytes(file)).GetHint());
            // The failed upload shows an Error box, and both the password and the hint keep their
            // earlier values.
            Assert.Equal(new[] { Localization.Set_a_new_Cloud_Password, Localization.Error }, change(true));
            Assert.Equal(new[] { "new1", "new hint" }, new[] { db.DropboxSyncPassword, db.DropboxSyncHint });
        }

        [Fact]
        public void FontsOkStoresTheFontsInTheVaultSettings()
        {
            DataController.CreateNewDB(Path.Combine(folder, "x.mscw"));
            using (FontsForm form = new FontsForm())
            {
                form.Show();
                find<Button>(form, "btnReset").PerformClick();
                find<Button>(form, "btnOK").PerformClick();
            }
            DBSettings db = DataController.DB.Settings;
            // Reset gives grid 8, description 12, detail field 10 and print 12 points.
            Assert.Equal(new[] { 8f, 12f, 10f, 12f }, new[] { db.GridFont.Size, db.DescriptionFont.Size, db.DetailFieldFont.Size, db.PrintFont.Size });
            // The detail value font is the same object as the detail field font.
            Assert.Same(db.DetailFieldFont, db.DetailValueFont);
        }

        [Fact]
        public void UpdateCheckTellsWhetherTheSiteHasANewerVersion()
        {
            string version = null;
            // The site reports whatever version holds when a request arrives, so each call to
            // check can change it.
            HttpListener site = TestEnvironment.UpdateSite(() => version);
            // The last-check date is set far in the past before the checks run.
            mSettings.Settings.LastCheckUpdatesDate = DateTime.MinValue;
            Func<string, bool, List<string>> check = (v, silent) =>
            {
                version = v;
                // Each check uses a new UpdatesController, and every dialog it opens is answered
                // OK.
                return Modal.Answer(new UpdatesController(silent).CheckForNewVerion, DialogResult.OK);
            };
            // A non-silent check reports the result under Version, both for an older version and
            // for the running assembly's own version.
            Assert.Equal(new[] { Localization.Version }, check("0.9.0", false));
            Assert.Equal(new[] { Localization.Version }, check(typeof(UpdatesController).Assembly.GetName().Version.ToString(), false));
            // A silent check with no newer version shows nothing.
            Assert.Empty(check("0.9.0", true));
            // Even a silent check shows Update Available for a newer version, and it records the
            // check time.
            Assert.Equal(new[] { "Update Available" }, check("99.0.0", true));
            Assert.True(mSettings.Settings.LastCheckUpdatesDate > DateTime.Now.AddMinutes(-1));

            site.Close();
            // With the site closed, a non-silent check reports Download_Error.
            Assert.Equal(new[] { Localization.Download_Error }, check("99.0.0", false));
        }

        [Fact]
        public void LicenceIsRegisteredOnlyWhenTheTestSetsThePaddleStandIn()
        {
            // Dialogs without a txtKey box are answered OK. The licence dialog gets a key and is
            // closed with the given choice.
            Func<DialogResult, List<string>> register = choice => Modal.Answer(() => PaddleController.ShowRegisterWindow(), form =>
            {
                Control[] key = form.Controls.Find("txtKey", true);
                if (key.Length == 0)
                    return DialogResult.OK;
                key[0].Text = "ABCD-EFGH-1234";
                return choice;
            });
            Assert.False(PaddleController.esellerateLicense);
            // Both OK and Yes end in Purchase_Error, and no registration follows.
            Assert.Equal(new[] { "Licence", Localization.Purchase_Error }, register(DialogResult.OK));
            Assert.Equal(new[] { "Licence", Localization.Purchase_Error }, register(DialogResult.Yes));
            Assert.False(PaddleController.IsRegistered);

            // Setting the Paddle activation flag alone makes the controller report a registration.
            Paddle.Licensing.SetActivatedForTest(true);
            Assert.True(PaddleController.IsRegistered);
            // Deactivate shows one box and clears the registration, which also puts the flag back
            // for later tests.
            Assert.Equal(new[] { Localization.Deactivate }, Modal.Answer(PaddleController.Deactivate, DialogResult.OK));
            Assert.False(PaddleController.IsRegistered);
        }
    }
}
