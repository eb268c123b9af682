/*
 * Runs the main window end to end: creating, opening and reopening vaults, the recent-files menu,
 * passwords, locking and auto-lock, items, types and groups. A MainWindow is built with a function
 * that answers each dialog it opens. window.Click triggers a named menu item or button and returns
 * the captions of the boxes shown, and login reads the lock panel's control so a test can type a
 * password. Program.FileName, the recent list and DataController.DB are static, so tests set or
 * reset them around each use.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using galmeRo.mSecure.Controllers;
using galmeRo.mSecure.Controls;
using galmeRo.mSecure.Forms;
using galmeRo.mSecure.Model;
using galmeRo.mSecure.Resources.Localization;
using galmeRo.mSecure.Utilities;
using Xunit;

namespace galmeRo.mSecure.Tests
{
    public class MainFormTests
    {
        private readonly string folder = TestEnvironment.NewFolder();

        private static ctlLogin login()
        {
            // The login control is the private field ctl of LockController.Current, read by
            // reflection, so renaming that field breaks every test that calls login.
            return (ctlLogin)typeof(LockController).GetField("ctl", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(LockController.Current);
        }

        private static void unlockWith(string password)
        {
            login().txtPassword.Text = password;
            login().btnOK.PerformClick();
        }

        private static int rows(MainWindow window)
        {
            return window.Get<DataGridView>("gridData").Rows.Count;
        }

        [Fact]
        public void FirstStartCreatesTheDefaultVaultAndTheNextStartOpensTheLast()
        {
            // Deleting the default vault and clearing the recent list and Program.FileName leaves
            // the window nothing to open, so it offers the default vault.
            File.Delete(DataController.getDefaultDBFile());
            mSettings.Settings.MRUList.Clear();
            Program.FileName = string.Empty;
            string last = Path.Combine(folder, "last.mscw");
            // "Ask me later" asks again at the next start.
            new MainWindow(f => DialogResult.Retry).Dispose();
            // Answering Yes creates the default vault and makes it current.
            using (MainWindow window = new MainWindow(f => DialogResult.Yes))
            {
                Assert.Equal(DataController.getDefaultDBFile(), DataController.DB.Filename);
                Assert.Equal(10, DataController.DB.Settings.AutoBackupLength);
                // The type filter lists every type plus two more entries.
                Assert.Equal(DataController.DB.Data.Types.Count + 2, window.Get<ToolStripComboBox>("cmbTypeFilter").Items.Count);
                window.Click("NewToolStripMenuItem", f => MainWindow.ChooseFile(f, last));
                // The record is added without a call to Save, yet the next window still shows it
                // in one row.
                DataController.DB.Data.AddRecord(new MRecord { TypeID = 12, Description = "Kept" });
            }
            // With no file named, the window reopens the vault that was last made current.
            using (MainWindow window = new MainWindow())
            {
                Assert.Equal(last, DataController.DB.Filename);
                Assert.Equal(1, rows(window));
            }
        }

        [Fact]
        public void FileMenuNewOpenRecentAndClearRecents()
        {
            string first = Path.Combine(folder, "first.mscw"), second = Path.Combine(folder, "second.mscw");
            using (MainWindow window = new MainWindow())
            {
                window.Click("NewToolStripMenuItem", f => MainWindow.ChooseFile(f, first));
                window.Click("NewToolStripMenuItem", f => MainWindow.ChooseFile(f, second));
                Assert.Equal(second, DataController.DB.Filename);
                window.Click("OpenTtoolStripMenuItem", f => MainWindow.ChooseFile(f, first));
                Assert.Equal(first, DataController.DB.Filename);

                ToolStripMenuItem recent = window.Get<ToolStripMenuItem>("RecentToolStripMenuItem");
                // The recent menu lists the most recently opened vault first.
                Assert.Equal(new[] { first, second }, recent.DropDownItems.OfType<ToolStripMenuItem>().Take(2).Select(i => i.Text));
                recent.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == second).PerformClick();
                Assert.Equal(second, DataController.DB.Filename);
                // Clear Recents keeps only the vault that is open now.
                recent.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == Localization.Clear_Recents).PerformClick();
                Assert.Equal(new[] { second }, mSettings.Settings.MRUList.ToArray());
            }
        }

        [Fact]
        public void AVaultShowsAfterAFailedOpenAndOneNamedWithoutAFolderIsTakenFromTheCurrentFolder()
        {
            string broken = Path.Combine(folder, "broken.mscw"), good = Path.Combine(folder, "alpha.mscw");
            File.WriteAllText(broken, "not a vault");
            DataController.CreateNewDB(good);
            DataController.DB.Data.AddRecord(new MRecord { TypeID = 12, Description = "Alpha" });
            DataController.DB.Save();
            string current = Environment.CurrentDirectory;
            // A vault name without a folder is looked up in the current directory. The finally
            // block restores that directory and Program.FileName so that later tests start clean.
            Environment.CurrentDirectory = folder;
            Program.FileName = "alpha.mscw";
            try
            {
                using (MainWindow window = new MainWindow())
                {
                    Assert.Equal(good, DataController.DB.Filename);
                    foreach (Action open in new Action[] { () => window.Click("OpenTtoolStripMenuItem", f => MainWindow.ChooseFile(f, good)), () => window.Click("NewToolStripMenuItem", f => MainWindow.ChooseFile(f, Path.Combine(folder, "new.mscw"))) })
                    {
                        // The answer function answers the Error box with OK and every file chooser
                        // with the broken file; the failed open leaves the lock state Empty.
                        window.Click("OpenTtoolStripMenuItem", f => f.Text == Localization.Error ? DialogResult.OK : MainWindow.ChooseFile(f, broken));
                        Assert.Equal(LockController.LockStateEnum.Empty, LockController.Current.LockState);
                        // Opening an existing vault and creating a new one each bring back the
                        // Unlocked state and the visible split container.
                        open();
                        Assert.Equal(LockController.LockStateEnum.Unlocked, LockController.Current.LockState);
                        Assert.True(window.Get<SplitContainer>("splitContainer1").Visible);
                    }
                    window.Click("OpenTtoolStripMenuItem", f => MainWindow.ChooseFile(f, good));
                    Assert.Equal(1, rows(window));
                }
            }
            finally
            {
                Environment.CurrentDirectory = current;
                Program.FileName = string.Empty;
            }
        }

        [Fact]
        public void SetAndChangePasswordThenLockAndUnlock()
        {
            Program.FileName = Path.Combine(folder, "locked.mscw");
            DataController.CreateNewDB(Program.FileName);
            using (MainWindow window = new MainWindow())
            {
                // Locking a vault that has no password only shows an Error box.
                Assert.Equal(new[] { Localization.Error }, window.Click("lockToolStripMenuItem"));
                window.Click("setPasswordToolStripMenuItem", f =>
                {
                    SetPasswordForm form = (SetPasswordForm)f;
                    form.txtPassword.Text = form.txtConfirm.Text = "first-pw";
                    form.txtHint.Text = "one";
                    form.btnOK.PerformClick();
                    return form.DialogResult;
                });
                Assert.True(DataController.DB.Converter.CheckPassword("first-pw"));
                // Changing an existing password needs the current one in txtCurrent.
                window.Click("setPasswordToolStripMenuItem", f =>
                {
                    SetPasswordForm form = (SetPasswordForm)f;
                    form.txtCurrent.Text = "first-pw";
                    form.txtPassword.Text = form.txtConfirm.Text = "second-pw";
                    form.btnOK.PerformClick();
                    return form.DialogResult;
                });
                Assert.True(DataController.DB.Converter.CheckPassword("second-pw"));

                foreach (string locker in new[] { "lockToolStripMenuItem", "btnLock" })
                {
                    // The menu item and the toolbar button both lock the vault and hide the data.
                    // The old password is refused with Incorrect_Password, and the new one
                    // unlocks.
                    window.Click(locker);
                    Assert.Equal(LockController.LockStateEnum.Lock, LockController.Current.LockState);
                    Assert.False(window.Get<SplitContainer>("splitContainer1").Visible);
                    unlockWith("first-pw");
                    Assert.Equal(Localization.Incorrect_Password, login().lblError.Text);
                    unlockWith("second-pw");
                    Assert.Equal(LockController.LockStateEnum.Unlocked, LockController.Current.LockState);
                }

                ApplicationIdleData.ApplicationIdle idle = window.Get<ApplicationIdleData.ApplicationIdle>("appAutoLock");
                // Short idle and tick times let the auto-lock fire within the wait; once it has
                // locked, the idle timer is stopped.
                idle.IdleTime = TimeSpan.FromMilliseconds(200);
                idle.TickInterval = TimeSpan.FromMilliseconds(50);
                idle.Start();
                TestEnvironment.WaitFor(() => LockController.Current.LockState == LockController.LockStateEnum.Lock);
                Assert.Equal(LockController.LockStateEnum.Lock, LockController.Current.LockState);
                Assert.False(idle.IsRunning);
            }
        }

        [Fact]
        public void VaultWithAPasswordOpensOnTheLockPanel()
        {
            string file = Path.Combine(folder, "secret.mscw");
            DataController.CreateNewDB(file);
            DataController.DB.Data.AddRecord(new MRecord { TypeID = 12, Description = "Hidden" });
            DataController.DB.Converter.Update("open-sesame");
            DataController.DB.Hint = "cave";
            DataController.DB.Save();
            Program.FileName = file;
            using (MainWindow window = new MainWindow())
            {
                // A protected vault opens on the password prompt and stays unloaded until the
                // right password is typed.
                Assert.Equal(LockController.LockStateEnum.WaitPassword, LockController.Current.LockState);
                Assert.False(DataController.DB.Loaded);
                login().lnkShowHint.Links[0].Enabled = true;
                unlockWith("wrong");
                Assert.False(DataController.DB.Loaded);
                unlockWith("open-sesame");
                Assert.Equal(LockController.LockStateEnum.Unlocked, LockController.Current.LockState);
                Assert.Equal(1, rows(window));
            }
            // Program.FileName is reset so that the next window doesn't open this file.
            Program.FileName = string.Empty;
        }

        [Fact]
        public void NewEditAndDeleteItems()
        {
            Program.FileName = Path.Combine(folder, "items.mscw");
            DataController.CreateNewDB(Program.FileName);
            using (MainWindow window = new MainWindow())
            {
                window.Click("newItemToolStripMenuItem", f =>
                {
                    frmItem item = (frmItem)f;
                    item.txtDescription.Text = "Mail";
                    item.fieldBoxes[0].Text = "me@example.org";
                    item.btnOK.PerformClick();
                    return item.DialogResult;
                });
                MRecord record = DataController.DB.Data.Records.Single();
                Assert.Equal("Mail", record.Description);
                Assert.Equal(1, rows(window));

                DataGridView grid = window.Get<DataGridView>("gridData");
                // The current cell picks the row that Edit works on.
                grid.CurrentCell = grid.Rows[0].Cells[1];
                window.Click("editItemToolStripMenuItem", f =>
                {
                    frmItem item = (frmItem)f;
                    Assert.Equal("Mail", item.txtDescription.Text);
                    item.txtDescription.Text = "Mail box";
                    item.btnOK.PerformClick();
                    return item.DialogResult;
                });
                Assert.Equal("Mail box", record.Description);
                // Column 2 shows the description and column 1 shows the type name.
                Assert.Equal("Mail box", grid.Rows[0].Cells[2].Value);
                Assert.Equal(DataController.DB.Data.findTypeNameByID(record.TypeID), grid.Rows[0].Cells[1].Value);

                // Delete asks Confirm_Delete. Yes removes the record, stores its ID in
                // DeletedRecordsList and empties the grid.
                Assert.Equal(new[] { Localization.Confirm_Delete }, window.Click("deleteItemToolStripMenuItem", f => DialogResult.Yes));
                Assert.Empty(DataController.DB.Data.Records);
                Assert.Equal(record.RecordID, DataController.DB.Data.DeletedRecordsList.Single().ID);
                Assert.Equal(0, rows(window));
            }
            Program.FileName = string.Empty;
        }

        [Fact]
        public void EditTypesAndGroups()
        {
            Program.FileName = Path.Combine(folder, "types.mscw");
            DataController.CreateNewDB(Program.FileName);
            using (MainWindow window = new MainWindow())
            {
                window.Click("typesToolStripMenuItem", f =>
                {
                    frmTypes types = (frmTypes)f;
                    types.btnAddType.PerformClick();
                    types.txtName.Text = "Wi-Fi";
                    types.btnOK.PerformClick();
                    return types.DialogResult;
                });
                // The filter combos are rebuilt after each dialog and include the new type and
                // group.
                Assert.Contains(window.Get<ToolStripComboBox>("cmbTypeFilter").Items.Cast<MAmount>(), a => a.Name == "Wi-Fi");

                window.Click("editGroupsToolStripMenuItem", f =>
                {
                    frmGroups groups = (frmGroups)f;
                    groups.btnAdd.PerformClick();
                    groups.txtName.Text = "Travel";
                    groups.btnOK.PerformClick();
                    return groups.DialogResult;
                });
                Assert.Contains(window.Get<ToolStripComboBox>("cmbGroupsFilter").Items.Cast<MAmount>(), a => a.Name == "Travel");
                // TryOpen succeeds on this vault, which has no password, and the data it reloads
                // from the file still has the new type.
                Assert.True(DataController.TryOpen(Program.FileName));
                Assert.NotNull(DataController.DB.Data.findTypeByName("Wi-Fi"));
            }
            Program.FileName = string.Empty;
        }
    }
}
