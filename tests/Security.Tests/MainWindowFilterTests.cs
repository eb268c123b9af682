/*
 * Checks the main window's search, type, group and favorites filters, masking, clipboard editing,
 * and what it keeps across a restart; each test uses the three-record vault built by open. Keys
 * arrive as the window's message loop would deliver them, either through raise, which calls a
 * control's protected key handler, or through press, which calls the form's ProcessCmdKey. Menu
 * items and buttons are clicked through MainWindow.Click. Dialogs raised by any of these are
 * answered through Modal, which returns their captions. Results are read back with descriptions,
 * which takes column 2 of each grid row, so the assertions see the grid as it is displayed.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using galmeRo.mSecure.Controllers;
using galmeRo.mSecure.Controls;
using galmeRo.mSecure.Model;
using galmeRo.mSecure.Resources.Localization;
using galmeRo.mSecure.Utilities;
using Xunit;

namespace galmeRo.mSecure.Tests
{
    /// <summary>
    /// Each test opens its window inside using and afterwards sets Program.FileName back to empty,
    /// so neither the window nor the vault carries over into the next test.
    /// </summary>
    public class MainWindowFilterTests
    {
        private readonly string folder = TestEnvironment.NewFolder();

        /// <summary>
        /// A vault of two bank accounts (one a favorite) and a mail account whose password and
        /// note hold a tab, line breaks and a backslash; the window opens it.
        /// </summary>
        private MainWindow open()
        {
            // Program.FileName is set before the vault is created, so the MainWindow built at the
            // end opens this file.
            Program.FileName = Path.Combine(folder, "filters.mscw");
            DataController.CreateNewDB(Program.FileName);
            add(2, Constants.kPersonalGroupID, true, "City Bank", "", "1234", "9911", "John Smith");
            add(2, Constants.kBusinessGroupID, false, "Post Bank", "", "4444", "1357", "Mary Jones");
            // The note's line break and the password's tab and backslash are what the copy and
            // paste test checks survive the clipboard.
            add(8, Constants.kPersonalGroupID, false, "Home mail", "first\r\nsecond", "me@example.org", "pa\tss\\word");
            DataController.DB.Save();
            return new MainWindow();
        }

        private static void add(int type, int group, bool favorite, string description, string note, params string[] values)
        {
            MRecord record = new MRecord { TypeID = type, GroupID = group, Favorite = favorite, Description = description, Note = note };
            for (int i = 0; i < values.Length; i++)
            {
                // Field IDs are simply 1, 2, 3 by position here, without looking at the type's
                // field list.
                record.AddField(i + 1, values[i]);
            }
            DataController.DB.Data.AddRecord(record);
        }

        private static string[] descriptions(MainWindow window)
        {
            // Column 2 holds the description; 0 and 1 hold other cells.
            return window.Get<DataGridView>("gridData").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[2].Value).ToArray();
        }

        /// <summary>
        /// Raises a protected handler (OnKeyUp, OnKeyPress, OnKeyDown) as the key's message would.
        /// </summary>
        private static void raise(Control control, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }

        /// <summary>
        /// Presses a key in the window as its message loop does: ProcessCmdKey first.
        /// </summary>
        private static System.Collections.Generic.List<string> press(MainWindow window, Keys keys, DialogResult answer = DialogResult.OK)
        {
            // wParam carries only the key code, while keyData keeps the modifiers, so Control+V
            // reaches ProcessCmdKey as both V and Control.
            object[] args = { Message.Create(window.Form.Handle, 0x100, (IntPtr)(int)(keys & Keys.KeyCode), IntPtr.Zero), keys };
            return Modal.Answer(() => typeof(Form).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window.Form, args), answer);
        }

        [Fact]
        public void SearchFiltersByDescriptionNoteAndFieldsAndKeysLeaveOrClearIt()
        {
            using (MainWindow window = open())
            {
                ToolStripTextBox search = window.Get<ToolStripTextBox>("txtSearch");
                DataGridView grid = window.Get<DataGridView>("gridData");
                // SMITH matches John Smith in a field value, so the search ignores case and looks
                // inside fields.
                search.Text = "SMITH";
                Assert.Equal(new[] { "City Bank" }, descriptions(window));
                // second is found only in Home mail's note.
                search.Text = "second";
                Assert.Equal(new[] { "Home mail" }, descriptions(window));
                search.Text = "bank";
                Assert.Equal(new[] { "City Bank", "Post Bank" }, descriptions(window));

                // Down released in the search box moves focus to the grid.
                raise(search.TextBox, "OnKeyUp", new KeyEventArgs(Keys.Down));
                Assert.True(grid.Focused);
                search.Focus();
                // Enter typed in the search box moves focus to the grid as well.
                raise(search.TextBox, "OnKeyPress", new KeyPressEventArgs('\r'));
                Assert.True(grid.Focused);

                search.Focus();
                // Escape goes through ProcessCmdKey and clears the search, which brings back all
                // three rows.
                press(window, Keys.Escape);
                Assert.Equal(3, descriptions(window).Length);
                search.Text = "post";
                window.Click("btnCancelSearch");
                Assert.Equal(string.Empty, search.Text);
                Assert.Equal(3, descriptions(window).Length);
            }
            Program.FileName = string.Empty;
        }

        [Fact]
        public void TypeAndGroupCombosFilterWithCountsAndRemoveAllFiltersShowsAll()
        {
            using (MainWindow window = open())
            {
                ToolStripComboBox types = window.Get<ToolStripComboBox>("cmbTypeFilter"), groups = window.Get<ToolStripComboBox>("cmbGroupsFilter");
                // Each combo item shows its name with a record count in parentheses, so show all
                // reads (3).
                Assert.Equal(Constants.kTypeShowAll + " (3)", types.Text);
                MAmount bank = types.Items.Cast<MAmount>().Single(a => a.NameAmount == Localization.TName_Bank_Accounts + " (2)");
                types.SelectedItem = bank;
                Assert.Equal(new[] { "City Bank", "Post Bank" }, descriptions(window));
                DataGridView grid = window.Get<DataGridView>("gridData");
                // With one type selected, the grid's columns 3 and 4 take the names of that type's
                // fields.
                Assert.Equal(new[] { Localization.TField_Account_Number, Localization.TField_PIN }, new[] { grid.Columns[3].Name, grid.Columns[4].Name });

                groups.SelectedItem = groups.Items.Cast<MAmount>().Single(a => a.NameAmount == Constants.kBusinessGroup + " (1)");
                // The group filter applies on top of the type filter, which leaves only the
                // business bank account.
                Assert.Equal(new[] { "Post Bank" }, descriptions(window));

                window.Click("removeAllFiltersToolStripMenuItem");
                Assert.Equal(3, descriptions(window).Length);
                Assert.Equal(Constants.kTypeShowAll + " (3)", types.Text);
                Assert.Equal(Constants.kGroupsShowAll + " (3)", groups.Text);
            }
            Program.FileName = string.Empty;
        }

        [Fact]
        public void FavoritesFilterFromTheButtonTheMenuAndTheBarsCloseButton()
        {
            using (MainWindow window = open())
            {
                ctlFavorites bar = window.Get<ctlFavorites>("ctlFavoriteFilter");
                ToolStripMenuItem menu = window.Get<ToolStripMenuItem>("showFavoritesToolStripMenuItem");
                window.Click("toolstripFavorites");
                Assert.Equal(new[] { "City Bank" }, descriptions(window));
                // The toolbar button and the menu item share one state, so the bar and the check
                // mark appear together.
                Assert.True(bar.Visible && menu.Checked);

                // Closing the bar turns the filter off and clears the menu check, which brings all
                // three rows back.
                bar.btnClose.PerformClick();
                Assert.Equal(3, descriptions(window).Length);
                Assert.False(bar.Visible || menu.Checked);

                window.Click("showFavoritesToolStripMenuItem");
                Assert.Equal(new[] { "City Bank" }, descriptions(window));
                Assert.True(bar.Visible);
            }
            Program.FileName = string.Empty;
        }

        [Fact]
        public void SensitiveFieldsAreMaskedUntilShownFromTheToolbarOrTheMenu()
        {
            using (MainWindow window = open())
            {
                DataGridView grid = window.Get<DataGridView>("gridData");
                // Row 0 is City Bank and cell 4 its PIN, 9911; the mask has six asterisks
                // regardless of the PIN's four digits.
                Func<object> pin = () => grid.Rows[0].Cells[4].Value;
                Assert.Equal("******", pin());
                window.Click("btnShowMask");
                Assert.Equal("9911", pin());
                // The toolbar button's text switches to say what the next click will do.
                Assert.Equal(Localization.Hide_Sensitive, window.Get<ToolStripButton>("btnShowMask").Text);
                // The menu item toggles the same mask, so it hides the values the toolbar showed.
                window.Click("maskSensitiveFieldsToolStripMenuItem");
                Assert.Equal("******", pin());
            }
            Program.FileName = string.Empty;
        }

        [Fact]
        public void CopyPasteAndCutKeepEveryValueAndGiveNewItems()
        {
            using (MainWindow window = open())
            {
                MSecureData data = DataController.DB.Data;
                MRecord mail = data.Records[2];
                DataGridView grid = window.Get<DataGridView>("gridData");
                grid.Focus();
                // Row 2 is Home mail, whose values hold the tab and line break.
                grid.CurrentCell = grid.Rows[2].Cells[1];
                window.Click("copyToolStripMenuItem");
                Assert.Equal(1, MClipboard.Get().Count(c => c == '\n'));
                // Home mail has two fields, so the copy has 6 + 2 = 8 tab-separated parts; a raw
                // tab in the password would make it 9.
                Assert.Equal(6 + mail.Fields.Count, MClipboard.Get().Split('\t').Length);

                press(window, Keys.Control | Keys.V);
                MRecord copy = data.Records.Last();
                Assert.Equal(4, data.Records.Count);
                // The pasted record gets a RecordID no existing record has.
                Assert.Equal(4, data.Records.Select(r => r.RecordID).Distinct().Count());
                Assert.Equal(new[] { mail.Description, mail.Note, "me@example.org", "pa\tss\\word" }, new[] { copy.Description, copy.Note }.Concat(copy.Fields.Take(2).Select(f => f.Value)));
                // After pasting, only the new record's row is selected.
                Assert.Same(copy, grid.SelectedRows.Cast<DataGridViewRow>().Single().Tag);

                window.Click("selectAllToolStripMenuItem");
                window.Click("cutToolStripMenuItem");
                Assert.Empty(data.Records);
                // Cut moves all four records to the deleted list, and the type combo's count drops
                // to (0).
                Assert.Equal(4, data.DeletedRecordsList.Count);
                Assert.Equal(Constants.kTypeShowAll + " (0)", window.Get<ToolStripComboBox>("cmbTypeFilter").Text);
                window.Click("pasteToolStripMenuItem");
                Assert.Equal(4, data.Records.Count);
                Assert.Equal(4, grid.SelectedRows.Count);
                // The original mail record and its copy both come back with the tab and backslash
                // intact.
                Assert.Equal(2, data.Records.Count(r => r.Fields.Any(f => f.Value == "pa\tss\\word")));

                // Delete asks exactly one Confirm_Delete question and removes all four selected
                // records once it is answered Yes.
                Assert.Equal(new[] { Localization.Confirm_Delete }, press(window, Keys.Delete, DialogResult.Yes));
                Assert.Empty(data.Records);
            }
            Program.FileName = string.Empty;
        }

        [Fact]
        public void PlaceSizeSplitterFiltersAndWidthsAreKeptAcrossARestartAndCtrlAltLWritesStatistics()
        {
            using (MainWindow window = open())
            {
                window.Form.Size = new Size(900, 650);
                window.Form.Location = new Point(40, 50);
                window.Get<SplitContainer>("splitContainer1").SplitterDistance = 500;
                ToolStripComboBox types = window.Get<ToolStripComboBox>("cmbTypeFilter");
                types.SelectedItem = types.Items.Cast<MAmount>().Single(a => a.Name == Localization.TName_Bank_Accounts);
                ToolStripComboBox groups = window.Get<ToolStripComboBox>("cmbGroupsFilter");
                groups.SelectedItem = groups.Items.Cast<MAmount>().Single(a => a.Name == Constants.kPersonalGroup);
                window.Click("toolstripFavorites");
                // Set after the filters, this width is the one the restart must bring back.
                window.Get<DataGridView>("gridData").Columns[2].Width = 321;
            }
            // Program.FileName still names the vault, so this second window reopens it and the
            // saved state must come back.
            using (MainWindow window = new MainWindow())
            {
                // Bounds, splitter, filters, favorites and column width all return, even though
                // MainWindow clears FilterController before building the form.
                Assert.Equal(new Rectangle(40, 50, 900, 650), window.Form.Bounds);
                Assert.Equal(500, window.Get<SplitContainer>("splitContainer1").SplitterDistance);
                Assert.Equal(Localization.TName_Bank_Accounts + " (2)", window.Get<ToolStripComboBox>("cmbTypeFilter").Text);
                // Personal (2) counts City Bank and Home mail; with the bank type and favorites
                // also applied, only City Bank shows.
                Assert.Equal(Constants.kPersonalGroup + " (2)", window.Get<ToolStripComboBox>("cmbGroupsFilter").Text);
                Assert.True(window.Get<ctlFavorites>("ctlFavoriteFilter").Visible);
                Assert.Equal(new[] { "City Bank" }, descriptions(window));
                Assert.Equal(321, window.Get<DataGridView>("gridData").Columns[2].Width);

                string stat = Path.Combine(folder, "stat.txt");
                // Control+Alt+L writes stat.txt into the vault's folder and shows one dialog.
                Assert.Single(Modal.Answer(() => raise(window.Form, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.Alt | Keys.L)), DialogResult.OK));
                Assert.Contains(Localization.Records + ": 3", File.ReadAllText(stat));
            }
            // The stored size, place and splitter are set back to fixed values so later windows do
            // not open with this test's layout.
            mSettings.Settings.FormSize = new Size(1000, 700);
            mSettings.Settings.FormLocation = Point.Empty;
            mSettings.Settings.SplitterDistance = 0;
            Program.FileName = string.Empty;
        }
    }
}
