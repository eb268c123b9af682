// Stand-in for the Paddle licensing SDK, a billing and licence service that these machines can't
// reach. It knows no licence: IsActivated is false, its window never grants one, a purchase can't
// be opened and every key is refused. Only a test may set IsActivated (SetActivatedForTest).
using System.Windows.Forms;

namespace Paddle
{
    /// <summary>
    /// What the user chose in the licence window.
    /// </summary>
    public enum LicenceWindowChoice
    {
        Cancel,
        Purchase,
        Activate
    }

    public static class Licensing
    {
        private static bool activated;

        /// <summary>
        /// Whether this computer holds an activated licence.
        /// </summary>
        public static bool IsActivated
        {
            get { return activated; }
        }

        /// <summary>
        /// For tests only; the program never calls it.
        /// </summary>
        public static void SetActivatedForTest(bool value)
        {
            activated = value;
        }

        /// <summary>
        /// Shows the window that offers to buy a licence (Yes) or to activate one with a key (OK).
        /// </summary>
        public static LicenceWindowChoice ShowLicenceWindow(out string licenceKey)
        {
            using (Form form = new Form { Text = "Licence", ClientSize = new System.Drawing.Size(330, 110), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent })
            {
                TextBox txtKey = new TextBox { Name = "txtKey", Left = 10, Top = 36, Width = 310 };
                Button btnBuy = new Button { Text = "Buy...", Left = 10, Top = 74, DialogResult = DialogResult.Yes };
                Button btnActivate = new Button { Text = "Activate", Left = 164, Top = 74, DialogResult = DialogResult.OK };
                Button btnCancel = new Button { Text = "Cancel", Left = 245, Top = 74, DialogResult = DialogResult.Cancel };
                form.Controls.AddRange(new Control[] { new Label { Text = "Licence key:", Left = 10, Top = 14, AutoSize = true }, txtKey, btnBuy, btnActivate, btnCancel });
                form.AcceptButton = btnActivate;
                form.CancelButton = btnCancel;
                DialogResult result = form.ShowDialog();
                licenceKey = txtKey.Text;
                return result == DialogResult.Yes ? LicenceWindowChoice.Purchase : result == DialogResult.OK ? LicenceWindowChoice.Activate : LicenceWindowChoice.Cancel;
            }
        }

        /// <summary>
        /// Opens the checkout page; false when it can't be opened. Opening a web address is not
        /// possible here, so this is always false.
        /// </summary>
        public static bool OpenCheckout()
        {
            return false;
        }

        /// <summary>
        /// Activates the licence key; gives null on success, else why not. The licence server can't
        /// be reached here, so every key is refused.
        /// </summary>
        public static string Activate(string licenceKey)
        {
            return "The licence server can't be reached, so the key can't be activated.";
        }

        /// <summary>
        /// Gives up the licence on this computer.
        /// </summary>
        public static void Deactivate()
        {
            activated = false;
        }
    }
}
