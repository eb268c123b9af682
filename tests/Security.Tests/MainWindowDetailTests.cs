/*
 * Drives the main window over a newly created vault file to check its detail view, its copy icons
 * and links, and printing. Each test creates a vault, fills it through add or webLogin, and opens
 * a window on it through open, which saves the vault and points Program.FileName at it. select
 * then picks a record by moving the grid's current cell and returns the detail panel's controls in
 * order. Protected handlers such as OnClick, OnLinkClicked and OnPrintPage are called by
 * reflection through invoke, and any dialog they raise is answered through Modal. Each test sets
 * Program.FileName back to empty so the next window starts with no vault.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using galmeRo.mSecure.Controllers;
using galmeRo.mSecure.Model;
using galmeRo.mSecure.Resources.Localization;
using galmeRo.mSecure.Utilities;
using Xunit;

namespace galmeRo.mSecure.Tests
{
    /// <summary>
    /// The main window's detail view, its copy icons and links, and print.
    /// </summary>
    public class MainWindowDetailTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder and its vault
        /// files never collide.
        /// </summary>
        private readonly string folder = TestEnvironment.NewFolder();

        /// <summary>
        /// A record of the given type with a value for each field, in the type's order.
        /// </summary>
        private static MRecord add(int typeID, string description, string note, params string[] values)
        {
            // The fixed ModDate gives later assertions a known value to compare against or to see
            // increase.
            MRecord record = new MRecord { TypeID = typeID, GroupID = Constants.kPersonalGroupID, Description = description, Note = note, ModDate = new DateTime(2024, 5, 6, 7, 8, 9) };
            MType type = DataController.DB.Data.findTypeByID(typeID);
            // Values are matched to the type's fields by position, and missing ones become empty
            // strings; for example webLogin passes three values, and any further fields of its
            // type are added empty.
            for (int i = 0; i < type.Fields.Count; i++)
            {
                record.AddField(type.Fields[i].ID, i < values.Length ? values[i] : "");
            }
            // DataController.DB must already exist, so a test calls CreateNewDB before the first
            // add.
            DataController.DB.Data.AddRecord(record);
            return record;
        }

        private static MRecord webLogin(string description, string url)
        {
            // The note's bare \n line break shows up as \r\n in the detail view and in the print
            // text.
            return add(17, description, "first line\nsecond", url, "alice", "s3cret");
        }

        private MainWindow open()
        {
            // The vault is saved first so the window loads these records from the file named by
            // Program.FileName.
            DataController.DB.Save();
            Program.FileName = DataController.DB.Filename;
            return new MainWindow();
        }

        /// <summary>
        /// Selects the record's row as a click on it does; gives the detail view's controls.
        /// </summary>
        private static List<Control> select(MainWindow window, string description)
        {
            DataGridView grid = window.Get<DataGridView>("gridData");
            // Single throws unless exactly one row carries a record with this description, so
            // descriptions must be unique within a test.
            grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => ((MRecord)r.Tag).Description == description).Cells[1];
            return window.Get<TableLayoutPanel>("tlpDetailView").Controls.Cast<Control>().ToList();
        }

        private static void invoke(object control, string method, EventArgs e)
        {
            // The handler is looked up on the control's runtime type, so protected OnX methods of
            // subclasses such as LinkLabel and PrintDocument are reachable.
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }

        [Fact]
        public void DetailViewShowsTheItemWithLinksMaskingNoteFooterAndFavorite()
        {
            DataController.CreateNewDB(Path.Combine(folder, "detail.mscw"));
            webLogin("Example", "www.example.org");
            add(18, "Me", "").Fields[14].Value = "alice@example.org";
            add(2, "Bank", "line 1\r\nline 2", "", "", " Visit http://a.example and www.b.example today");
            DataController.DB.Data.AddRecord(new MRecord { TypeID = 999, GroupID = Constants.kPersonalGroupID, Description = "Loose" });
            using (MainWindow window = open())
            {
                List<Control> rows = select(window, "Example");
                MRecord web = DataController.DB.Data.Records.Single(r => r.Description == "Example");
                Assert.Equal("Example", window.Get<Label>("lblDescription").Text);
                Assert.Same(window.Get<DataGridView>("gridData").CurrentRow.Cells[0].Value, window.Get<PictureBox>("pbxIcon").Image);
                // The password shows as eight asterisks even though s3cret has six, so the mask
                // does not reveal its length; the empty string after the note label belongs to the
                // note's label row.
                Assert.Equal(new[] { "URL:", "www.example.org", "Username:", "alice", "Password:", "********", Localization.Note + ":", "", "first line\r\nsecond" },
                    rows.Where(c => !(c is PictureBox)).Select(c => c.Text));
                // Besides the labels and values there are four picture boxes; within the list,
                // rows[5] and rows[8] are the username's and password's copy icons, which the copy
                // test relies on.
                Assert.Equal(4, rows.OfType<PictureBox>().Count());
                Assert.Equal("www.example.org", ((LinkLabel)rows[1]).Links[0].LinkData);
                // rows[4] is the username's LinkLabel, which shows plain text without a link.
                Assert.Empty(((LinkLabel)rows[4]).Links);
                Assert.Equal(string.Format(MString.CRLF(Localization.Group_0_Last_modified), Constants.kPersonalGroup, web.ModDate), window.Get<Label>("lblDetailStatus").Text);

                window.Click("btnShowMask");
                Assert.Equal("s3cret", select(window, "Example")[7].Text);

                LinkLabel email = select(window, "Me").OfType<LinkLabel>().Single(l => l.Text == "alice@example.org");
                Assert.Equal("alice@example.org", email.Links.Cast<LinkLabel.Link>().Single().LinkData);
                LinkLabel words = (LinkLabel)select(window, "Bank")[1];
                Assert.Equal(new object[] { 7, 16, "http://a.example", 28, 13, "www.b.example" },
                    words.Links.Cast<LinkLabel.Link>().SelectMany(l => new[] { l.Start, l.Length, l.LinkData }));
                Assert.Equal("line 1\r\nline 2", select(window, "Bank").Last().Text);

                // A record of an unknown type is listed, and showing it leaves the window's layout working.
                select(window, "Loose");
                SplitContainer split = window.Get<SplitContainer>("splitContainer1");
                int width = split.Width;
                // The split container must grow with the form, so showing a record of type 999 has
                // not broken the docking or anchoring.
                window.Form.Width += 40;
                Assert.Equal(width + 40, split.Width);

                select(window, "Example");
                DateTime before = web.ModDate;
                invoke(window.Get<PictureBox>("pbxFavorite"), "OnClick", EventArgs.Empty);
                // Marking the favorite changes the record's ModDate, and the check after the
                // window is closed shows the change was also written to the file.
                Assert.True(web.ModDate > before);
            }
            Assert.True(DataController.TryOpen(Program.FileName));
            Assert.True(DataController.DB.Data.Records.Single(r => r.Description == "Example").Favorite);
            Program.FileName = string.Empty;
        }

        [Fact]
        public void CopyIconsPutTheValueAndASensitiveOneIsClearedAfterItsTime()
        {
            DataController.CreateNewDB(Path.Combine(folder, "copy.mscw"));
            webLogin("Example", "www.example.org");
            // The clipboard's clear timer is static and shared, so its interval is shortened here
            // and set back in finally.
            System.Windows.Forms.Timer timer = (System.Windows.Forms.Timer)typeof(MClipboard).GetField("fTimer", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            timer.Interval = 100;
            try
            {
                using (MainWindow window = open())
                {
                    List<Control> rows = select(window, "Example");
                    // The password is copied first and the username second; after three timer
                    // intervals the clipboard still holds alice, so the password's clear timer did
                    // not wipe a value copied later.
                    invoke(rows[8], "OnClick", EventArgs.Empty);
                    invoke(rows[5], "OnClick", EventArgs.Empty);
                    Thread.Sleep(300);
                    Application.DoEvents();
                    Assert.Equal("alice", Clipboard.GetText());

                    invoke(rows[8], "OnClick", EventArgs.Empty);
                    Assert.Equal("s3cret", Clipboard.GetText());
                    // Copying the password alone lets its timer run, which replaces the clipboard
                    // text with a single space.
                    TestEnvironment.WaitFor(() => Clipboard.GetText() == " ");
                    Assert.Equal(" ", Clipboard.GetText());
                }
            }
            finally
            {
                timer.Interval = 180000;
                Program.FileName = string.Empty;
            }
        }

        [Fact]
        public void LinksOpenTheirAddressCopyTheLoginWhenThePreferencesAskAndRunStartsAProgramWithFieldValues()
        {
            DataController.CreateNewDB(Path.Combine(folder, "links.mscw"));
            // %2 in the run command is replaced with the record's second field value, so touch
            // creates alice.txt in the folder.
            webLogin("Run", "run:/usr/bin/touch " + folder + "/%2.txt");
            webLogin("Broken", "run:" + folder + "/missing");
            webLogin("Web", "www.web.example");
            add(18, "Me", "").Fields[14].Value = "me@web.example";
            mSettings.Settings.IsAutoCopyUserName = mSettings.Settings.IsAutoCopyPassword = true;
            try
            {
                using (MainWindow window = open())
                {
                    LinkLabel link = (LinkLabel)select(window, "Run")[1];
                    // Because both auto-copy preferences are on, following the link puts
                    // username/password on the clipboard, and a working run command raises no
                    // dialog.
                    Assert.Empty(Modal.Answer(() => invoke(link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0])), DialogResult.OK));
                    Assert.Equal("alice/s3cret", Clipboard.GetText());
                    TestEnvironment.WaitFor(() => File.Exists(Path.Combine(folder, "alice.txt")));
                    Assert.True(File.Exists(Path.Combine(folder, "alice.txt")));

                    link = (LinkLabel)select(window, "Broken")[1];
                    // A run command whose program is missing raises exactly one dialog, captioned
                    // Error.
                    Assert.Equal(new[] { Localization.Error }, Modal.Answer(() => invoke(link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0])), DialogResult.OK));

                    foreach (LinkLabel address in new[] { (LinkLabel)select(window, "Web")[1], select(window, "Me").OfType<LinkLabel>().Single(l => l.Text == "me@web.example") })
                    {
                        Assert.Empty(Modal.Answer(() => invoke(address, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(address.Links[0])), DialogResult.OK));
                    }
                    TestEnvironment.WaitFor(() => TestEnvironment.OpenedAddresses().Contains("mailto:me@web.example"));
                    Assert.Contains("http://www.web.example", TestEnvironment.OpenedAddresses());
                    Assert.Contains("mailto:me@web.example", TestEnvironment.OpenedAddresses());
                }
            }
            finally
            {
                mSettings.Settings.IsAutoCopyUserName = mSettings.Settings.IsAutoCopyPassword = false;
                Program.FileName = string.Empty;
            }
        }

        [Fact]
        public void PrintAsksForAPrinterAndItsPagesHoldTheShownItems()
        {
            DataController.CreateNewDB(Path.Combine(folder, "print.mscw"));
            webLogin("Example", "www.example.org");
            for (int i = 0; i < 80; i++)
            {
                add(12, "Note " + i, "line " + i);
            }
            using (MainWindow window = open())
            {
                FieldInfo text = typeof(Forms.MainForm).GetField("stringToPrint", BindingFlags.Instance | BindingFlags.NonPublic);
                // The printer dialog is the only dialog and is cancelled, yet stringToPrint
                // already holds the whole text by then.
                Assert.Single(window.Click("btnPrint", f => DialogResult.Cancel));
                string all = (string)text.GetValue(window.Form);
                Assert.Contains(string.Join(Environment.NewLine, "Web Logins - Example", "URL: www.example.org", "Username: alice", "Password: s3cret", Localization.Note + ":", "first line\r\nsecond", "-"), all);
                Assert.Contains("Note - Note 79", all);

                List<string> pages = new List<string>();
                using (Bitmap page = new Bitmap(850, 1100))
                using (Graphics graphics = Graphics.FromImage(page))
                {
                    PrintPageEventArgs e;
                    do
                    {
                        string before = (string)text.GetValue(window.Form);
                        e = new PrintPageEventArgs(graphics, new Rectangle(50, 50, 750, 1000), new Rectangle(0, 0, 850, 1100), null);
                        invoke(window.Get<PrintDocument>("printRecords"), "OnPrintPage", e);
                        // Each page consumes text from the front of stringToPrint, so this page's
                        // text is the prefix that was removed: the text before printing, cut to
                        // the length that was consumed.
                        pages.Add(before.Substring(0, before.Length - ((string)text.GetValue(window.Form)).Length));
                    }
                    while (e.HasMorePages && pages.Count < 20);
                }
                // 81 records must take more than one page, and finishing under the cap shows
                // paging ended by itself.
                Assert.InRange(pages.Count, 2, 19);
                // Joining the pages gives back the full text, so no text was lost or repeated at a
                // page break.
                Assert.Equal(all, string.Concat(pages));
            }
            Program.FileName = string.Empty;
        }
    }
}
