/*
 * Drives the main window's menu items and sync button against a vault built fresh in a per-test
 * folder, and checks the captions of the dialogs each click opens, the grid rows and the stored
 * records. Each test first builds its vault through vault(), and through phone() where it needs
 * phone documents. It then creates a MainWindow, clicks items by control name and answers their
 * dialogs through choose() or inline lambdas. Program.FileName, the Wi-Fi setting and the socket
 * are static state shared between tests, so Dispose resets them after each one. The Paddle
 * activation flag is also static and is restored in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using galmeRo.mSecure.Controllers;
using galmeRo.mSecure.Conversion;
using galmeRo.mSecure.Forms;
using galmeRo.mSecure.Model;
using galmeRo.mSecure.Resources.Localization;
using galmeRo.mSecure.Sync;
using galmeRo.mSecure.Utilities;
using Xunit;

namespace galmeRo.mSecure.Tests
{
    /// <summary>
    /// The main window's file, edit and help menu jobs, run from their menu items.
    /// </summary>
    public class MainWindowMenuTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own folder and its
        /// vault and export files never collide.
        /// </summary>
        private readonly string folder = TestEnvironment.NewFolder();

        /// <summary>
        /// Resets the static state that MainWindow and the Wi-Fi tests leave behind, so a later
        /// test starts with no open file, Wi-Fi off and no listening socket.
        /// </summary>
        public void Dispose()
        {
            Program.FileName = string.Empty;
            mSettings.Settings.IsWiFiEnabled = false;
            if (SocketController.Socket != null)
            {
                SocketController.Socket.Close();
            }
        }

        /// <summary>
        /// Creates the vault that the window opens, holding one record per description.
        /// </summary>
        private void vault(params string[] descriptions)
        {
            // Program.FileName is set before the vault is built, because MainWindow takes the file
            // it opens from there.
            Program.FileName = Path.Combine(folder, "vault.mscw");
            DataController.CreateNewDB(Program.FileName);
            foreach (string description in descriptions)
            {
                // Every record gets TypeID 12 and the personal group, so one template serves every
                // description and rows() can compare descriptions alone.
                DataController.DB.Data.AddRecord(new MRecord { TypeID = 12, GroupID = Constants.kPersonalGroupID, Description = description });
            }
            // The records are saved, so the window loads them from disk rather than only from the
            // in-memory DataController.DB.
            DataController.DB.Save();
        }

        private static string[] rows(MainWindow window)
        {
            // Reads cell 2 of each grid row as the description and sorts the values, so assertions
            // do not depend on the grid's row order.
            return window.Get<DataGridView>("gridData").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[2].Value).OrderBy(d => d).ToArray();
        }

        /// <summary>
        /// Answers the file dialog titled title with path, and every other dialog with other.
        /// </summary>
        private static Func<Form, DialogResult> choose(string title, string path, DialogResult other = DialogResult.OK)
        {
            // For example, choose(Restore_mSecure_Database, backup, DialogResult.No) answers the
            // restore file dialog with the backup path and the later confirmation with No.
            return f => f.Text == title ? MainWindow.ChooseFile(f, path) : other;
        }

        /// <summary>
        /// A document as the phone app sends it: the sync form, or else a backup, of a vault of
        /// one record.
        /// </summary>
        private string phone(string description, bool sync)
        {
            // This replaces DataController.DB with a throwaway vault named by a Guid, so the tests
            // call phone() before vault(), which then builds the vault the window opens.
            DataController.CreateNewDB(Path.Combine(folder, Guid.NewGuid() + ".mscw"));
            DataController.DB.Data.AddRecord(new MRecord { TypeID = 12, GroupID = Constants.kPersonalGroupID, Description = description });
            // The exporter's format follows the sync flag, and the same flag below picks the sync
            // message or the backup data.
            ExporterXML exporter = new ExporterXML(sync ? ExporterXML.EnumSyncFormat.Sync : ExporterXML.EnumSyncFormat.Backup, DataController.DB.Converter);
            // The backup branch writes the export and reads it back through
            // Importer.LoadDataXmlFromFile to get the text that is sent.
            return sync ? exporter.CreateMSyncMessage(DataController.DB.Converter, DataController.DB.Data) : Importer.LoadDataXmlFromFile(exporter.CreateMSyncData());
        }


        [Fact]
        public void ImportCsvFillsTheGridAndABadFileShowsTheImportError()
        {
            string csv = Path.Combine(folder, "in.csv"), bad = Path.Combine(folder, "bad.csv");
            // The file holds the exporter's own header and two Web Logins rows in different
            // groups, so a successful import adds exactly Bank and Mail.
            File.WriteAllText(csv, ExporterCSV.kHeader + "\r\nWeb Logins,Personal,Mail,http://mail,joe,pw,a note\r\nWeb Logins,Business,Bank,http://bank,ann,pw2,\r\n");
            // This file lacks the exporter's header line, so it is the input that must fail.
            File.WriteAllText(bad, "Name,User,Password\r\nMail,joe,pw\r\n");
            vault();
            using (MainWindow window = new MainWindow())
            {
                // On success only the file dialog appears, with no confirmation or error box.
                Assert.Equal(new[] { Localization.Import_File }, window.Click("cSVToolStripMenuItem", choose(Localization.Import_File, csv)));
                Assert.Equal(new[] { "Bank", "Mail" }, rows(window));
                // Both imported rows end up selected in the grid.
                Assert.Equal(2, window.Get<DataGridView>("gridData").SelectedRows.Count);
                // The failing import adds an Import_Error box after the file dialog, and the
                // record count staying at 2 shows it added nothing.
                Assert.Equal(new[] { Localization.Import_File, Localization.Import_Error }, window.Click("cSVToolStripMenuItem", choose(Localization.Import_File, bad)));
                Assert.Equal(2, DataController.DB.Data.Records.Count);
            }
        }

        [Fact]
        public void ExportCsvWarnsThenWritesTheFileAndAFailureIsCaptionedAsAnError()
        {
            string csv = Path.Combine(folder, "out.csv");
            vault("Kept");
            using (MainWindow window = new MainWindow())
            {
                // Cancelling the warning ends the export before any file dialog opens.
                Assert.Equal(new[] { Localization.Warning }, window.Click("cSVFileToolStripMenuItem", f => DialogResult.Cancel));
                // The full path runs through the warning, the file dialog and a Success box.
                Assert.Equal(new[] { Localization.Warning, Localization.Export_File, Localization.Success }, window.Click("cSVFileToolStripMenuItem", choose(Localization.Export_File, csv)));
                // The file may start with a byte order mark, so it is trimmed before the
                // comparison. The first data row is the type name for ID 12, the group name and
                // the description.
                Assert.StartsWith(ExporterCSV.kHeader + "\r\n" + DataController.DB.Data.findTypeNameByID(12) + ",Personal,Kept", File.ReadAllText(csv).TrimStart('\uFEFF'));
                // The target folder does not exist, so the write fails and the window reports it
                // under the Error caption.
                Assert.Equal(new[] { Localization.Warning, Localization.Export_File, Localization.Error }, window.Click("cSVFileToolStripMenuItem", choose(Localization.Export_File, Path.Combine(folder, "missing", "out.csv"))));
            }
        }

        [Fact]
        public void BackupThenRestoreFromMsimAndMscxAfterTheQuestion()
        {
            string msim = Path.Combine(folder, "b.msim"), mscx = Path.Combine(folder, "b.mscx"), junk = Path.Combine(folder, "junk.mscx");
            File.WriteAllText(junk, "not a backup");
            vault("Kept");
            using (MainWindow window = new MainWindow())
            {
                // The .msim backup comes from the menu item, while the .mscx backup below is
                // written straight by ExporterXML, so the restore loop covers both formats.
                Assert.Equal(new[] { Localization.Backup_Database }, window.Click("backupToolStripMenuItem1", choose(Localization.Backup_Database, msim)));
                new ExporterXML(ExporterXML.EnumSyncFormat.Backup, DataController.DB.Converter).ExportData(mscx);
                foreach (string backup in new[] { msim, mscx })
                {
                    // Each round adds an unsaved record, so a restore has something to undo and a
                    // declined one leaves two records.
                    DataController.DB.Data.AddRecord(new MRecord { TypeID = 12, Description = "Later" });
                    // The restore asks Restore_Data after the file dialog, and answering No keeps
                    // both records.
                    Assert.Equal(new[] { Localization.Restore_mSecure_Database, Localization.Restore_Data }, window.Click("restoreToolStripMenuItem1", choose(Localization.Restore_mSecure_Database, backup, DialogResult.No)));
                    Assert.Equal(2, DataController.DB.Data.Records.Count);
                    window.Click("restoreToolStripMenuItem1", choose(Localization.Restore_mSecure_Database, backup, DialogResult.Yes));
                    // After a Yes, both the grid and the data hold only the backed-up record.
                    Assert.Equal(new[] { "Kept" }, rows(window));
                    Assert.Equal(new[] { "Kept" }, DataController.DB.Data.Records.Select(r => r.Description));
                }
                Assert.Equal(new[] { Localization.Restore_mSecure_Database, Localization.Restore_Error }, window.Click("restoreToolStripMenuItem1", choose(Localization.Restore_mSecure_Database, junk)));
                Assert.Equal(new[] { "Kept" }, rows(window));
            }
        }

        [Fact]
        public void SynchronizeNowAndTheSyncButtonMergeWithTheSharedFolder()
        {
            // The window syncs with a file of this name in the shared folder, and the test also
            // writes and reads it there directly.
            string shared = TestEnvironment.NewFolder(), file = Path.Combine(shared, "mSecureSync.mscc");
            DataConversion cloud = new DataConversion("cloud");
            MSecureData remote = new MSecureData();
            remote.AddRecord(new MRecord { RecordID = 500, TypeID = 12, GroupID = Constants.kPersonalGroupID, Description = "Remote", ModDate = DateTime.Now });
            // The remote side is simulated by writing a zipped sync message built with a
            // DataConversion for the same password the vault uses. The closure is rerun after the
            // remote record changes.
            Action upload = () => File.WriteAllBytes(file, DataConversion.Zip2Bytes(new ExporterXML(ExporterXML.EnumSyncFormat.Sync, cloud).CreateMSyncMessage(cloud, remote)));
            upload();
            vault("Local");
            DBSettings settings = DataController.DB.Settings;
            settings.SyncType = SyncTypesEnum.SharedFile;
            settings.DropboxFolder = shared;
            // This must match the password passed to the cloud DataConversion, or the vault could
            // not read the uploaded file.
            settings.DropboxSyncPassword = "cloud";
            DataController.DB.Save();
            using (MainWindow window = new MainWindow())
            {
                // The menu item is enabled once the vault's sync type is SharedFile.
                Assert.True(window.Get<ToolStripMenuItem>("synchronizeNowToolStripMenuItem").Enabled);
                Assert.Equal(new[] { Localization.Success }, window.Click("synchronizeNowToolStripMenuItem"));
                Assert.Equal(new[] { "Local", "Remote" }, rows(window));
                // The merge goes both ways: the local record now appears in the shared file, read
                // back with the same password.
                Assert.Contains(new SyncFileConverter(File.ReadAllBytes(file)).GetDB("cloud").Records, r => r.Description == "Local");

                remote.Records[0].Description = "Remote, changed";
                // The ModDate is pushed two seconds ahead so that the remote edit is later than
                // the copy merged by the first sync and wins the next merge.
                remote.Records[0].ModDate = DateTime.Now.AddSeconds(2);
                upload();
                // The toolbar sync button reaches the same merge as the menu item.
                Assert.Equal(new[] { Localization.Success }, window.Click("btnSync"));
                Assert.Equal(new[] { "Local", "Remote, changed" }, rows(window));
            }
        }

        [Fact]
        public void WiFiSyncDocumentFillsTheGridAndABackupAsksFirst()
        {
            // Both phone documents are built before vault(), because phone() replaces the current
            // vault.
            string sync = phone("From phone", true), backup = phone("Phone backup", false);
            vault("Kept");
            mSettings.Settings.IsWiFiEnabled = true;
            mSettings.Settings.PortNumber = 0;
            using (MainWindow window = new MainWindow())
            {
                // The sync document is answered with OK and replaces the grid contents with the
                // phone's record.
                Assert.Equal("OK", WiFiTests.Send(sync));
                Assert.Equal(new[] { "From phone" }, rows(window));

                Assert.Equal(new[] { Localization.Backup_Received }, Modal.Answer(() => WiFiTests.Send(backup), DialogResult.No));
                Assert.Equal(new[] { "From phone" }, rows(window));
                Modal.Answer(() => WiFiTests.Send(backup), DialogResult.Yes);
                Assert.Equal(new[] { "Phone backup" }, rows(window));

                // A cancelled Open or a failed New leaves the link free.
                window.Click("OpenTtoolStripMenuItem", f => DialogResult.Cancel);
                Assert.Equal("OK", WiFiTests.Send(sync));
                Assert.Equal(new[] { "From phone" }, rows(window));
                // A plain file is created here, so a new vault path beneath it cannot be created.
                string plain = Path.Combine(folder, "plain");
                File.WriteAllText(plain, "");
                // Error boxes are answered OK and every other dialog gets the impossible path, so
                // New fails with an Error caption among those shown.
                Assert.Contains(Localization.Error, window.Click("NewToolStripMenuItem", f => f.Text == Localization.Error ? DialogResult.OK : MainWindow.ChooseFile(f, Path.Combine(plain, "new.mscw"))));
                // The link still answers OK after the failed New.
                Assert.Equal("OK", WiFiTests.Send(sync));
            }
        }

        [Fact]
        public void PreferencesTurnWiFiOnWithoutARestartAndWarnOfALanguageChange()
        {
            string sync = phone("From phone", true);
            vault("Kept");
            mSettings.Settings.IsWiFiEnabled = false;
            mSettings.Settings.PortNumber = 0;
            mSettings.Settings.UserLanguage = string.Empty;
            using (MainWindow window = new MainWindow())
            {
                System.Collections.Generic.List<string> shown = null;
                // The preferences dialog is set up inside the answer lambda, and its OK click runs
                // through a nested Modal.Answer, so the boxes it raises are caught in shown.
                window.Click("preferencesToolStripMenuItem", f =>
                {
                    ((CheckBox)f.Controls.Find("chkWiFiEnable", true)[0]).Checked = false;
                    ((ComboBox)f.Controls.Find("cmbLanguage", true)[0]).SelectedValue = "en-US";
                    shown = Modal.Answer(((Button)f.Controls.Find("btnOK", true)[0]).PerformClick, DialogResult.OK);
                    // Returns the result the OK click gave the form, so the outer answer closes
                    // the dialog with it.
                    return f.DialogResult;
                });
                // Two boxes follow OK: one about changed port settings and a warning about the
                // language change.
                Assert.Equal(new[] { Localization.Port_settings_were_changed, Localization.Warning }, shown);
                Assert.Equal("en-US", mSettings.Settings.UserLanguage);
                Assert.True(mSettings.Settings.IsWiFiEnabled);
                // The Wi-Fi link accepts a document at once, with no restart of the window.
                Assert.Equal("OK", WiFiTests.Send(sync));
                Assert.Equal(new[] { "From phone" }, rows(window));
            }
        }

        [Fact]
        public void GridFontSetsTheRowHeightAndFontsResetReachesTheGrid()
        {
            vault("Kept");
            // A 14 point grid font is stored before the window opens, so the window applies it on
            // load.
            DataController.DB.Settings.GridFont = new System.Drawing.Font("Arial", 14f);
            DataController.DB.Save();
            using (MainWindow window = new MainWindow())
            {
                // Rows are taller than the font's line height.
                Assert.True(window.Get<DataGridView>("gridData").Rows[0].Height > DataController.DB.Settings.GridFont.Height);
                window.Click("editFontsToolStripMenuItem", f =>
                {
                    ((Button)f.Controls.Find("btnReset", true)[0]).PerformClick();
                    ((Button)f.Controls.Find("btnOK", true)[0]).PerformClick();
                    return DialogResult.OK;
                });
                // Reset followed by OK leaves the grid font at 8 points.
                Assert.Equal(8f, DataController.DB.Settings.GridFont.Size);
                // The grid uses the same font object that is stored in the settings.
                Assert.Same(DataController.DB.Settings.GridFont, window.Get<DataGridView>("gridData").DefaultCellStyle.Font);
            }
        }

        [Fact]
        public void HelpMenuAboutUpdatesAndLinks()
        {
            // The update site reports version 99.0.0, newer than any build, so every check finds
            // an update.
            HttpListener site = TestEnvironment.UpdateSite(() => "99.0.0");
            mSettings.Settings.IsAutoUpdate = true;
            vault();
            System.Collections.Generic.List<string> atStart = new System.Collections.Generic.List<string>();
            // The constructor takes an answer for dialogs shown at start-up, and this one records
            // their captions so the automatic update check can be seen.
            using (MainWindow window = new MainWindow(f => { atStart.Add(f.Text); return DialogResult.OK; }))
            {
                // Automatic updates are switched off again right after start-up, so the setting
                // does not reach later tests.
                mSettings.Settings.IsAutoUpdate = false;
                Assert.Contains("Update Available", atStart);
                Assert.Equal(new[] { "Update Available" }, window.Click("checkForUpdatesToolStripMenuItem"));
                // The site is closed once the update checks are done.
                site.Close();

                string licence = null;
                window.Click("aboutToolStripMenuItem", f =>
                {
                    licence = ((AboutForm)f).lblLicence.Text;
                    return DialogResult.OK;
                });
                // With no licence the about box shows Trial_Mode.
                Assert.Equal(Localization.Trial_Mode, licence);

                // The links reach the recording xdg-open that the tests put on the PATH.
                string[] links = { "https://support.vendor.example/windows-user-guides/", "http://vendor.example/support", "http://vendor.example/faqs", "http://vendor.example/videos", "http://www.facebook.com/examplevendor", "https://twitter.com/examplevendor" };
                foreach (string item in new[] { "usersGuideToolStripMenuItem", "mSecureSupportToolStripMenuItem", "fAQsToolStripMenuItem", "onlineVideoTutorialsToolStripMenuItem", "galmeRoFacebookPageToolStripMenuItem", "galmeRoTwitterPageToolStripMenuItem" })
                {
                    window.Click(item);
                }
                // The clicks open the addresses asynchronously, so the test waits until every link
                // has been recorded and then asserts, so a timeout still fails.
                Func<bool> opened = () => links.All(TestEnvironment.OpenedAddresses().Contains);
                TestEnvironment.WaitFor(opened);
                Assert.True(opened());
            }
        }

        [Fact]
        public void PurchaseGrantsNoLicenceAndDeactivateIsOnlyForARegisteredOne()
        {
            vault();
            using (MainWindow window = new MainWindow())
            {
                // Deactivate is disabled while no licence is registered.
                Assert.False(window.Get<ToolStripMenuItem>("DeactivatePaddleMenuItem").Enabled);
                // Only the dialog that has a txtKey box gets a key typed in. The purchase ends in
                // Purchase_Error and the licence stays unregistered.
                Assert.Equal(new[] { "Licence", Localization.Purchase_Error }, window.Click("purchasemSecureToolStripMenuItem", f =>
                {
                    Control[] key = f.Controls.Find("txtKey", true);
                    if (key.Length > 0)
                    {
                        key[0].Text = "ABCD-EFGH-1234";
                    }
                    return DialogResult.OK;
                }));
                Assert.False(PaddleController.IsRegistered);
                Assert.True(window.Get<ToolStripMenuItem>("purchasemSecureToolStripMenuItem").Enabled);
                Assert.False(window.Get<ToolStripMenuItem>("DeactivatePaddleMenuItem").Enabled);
            }

            // The try/finally puts the activation flag back even if an assertion fails, so other
            // tests see an unregistered copy.
            Paddle.Licensing.SetActivatedForTest(true);
            try
            {
                using (MainWindow window = new MainWindow())
                {
                    // With a licence registered, Purchase is disabled.
                    Assert.False(window.Get<ToolStripMenuItem>("purchasemSecureToolStripMenuItem").Enabled);
                    // Declining the question keeps the licence.
                    window.Click("DeactivatePaddleMenuItem", f => DialogResult.No);
                    Assert.True(PaddleController.IsRegistered);
                    // Confirming shows two dialogs captioned Deactivate and clears the
                    // registration. The Purchase and Deactivate items then swap their enabled
                    // states.
                    Assert.Equal(new[] { Localization.Deactivate, Localization.Deactivate }, window.Click("DeactivatePaddleMenuItem", f => DialogResult.Yes));
                    Assert.False(PaddleController.IsRegistered);
                    Assert.False(window.Get<ToolStripMenuItem>("DeactivatePaddleMenuItem").Enabled);
                    Assert.True(window.Get<ToolStripMenuItem>("purchasemSecureToolStripMenuItem").Enabled);
                }
            }
            finally
            {
                Paddle.Licensing.SetActivatedForTest(false);
            }
        }
    }
}
