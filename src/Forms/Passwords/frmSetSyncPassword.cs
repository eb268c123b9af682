using System.Windows.Forms;
using galmeRo.mSecure.Resources.Localization;

namespace galmeRo.mSecure.Forms.Passwords
{
    /// <summary>
    /// Asks for the password of an existing sync file, showing its hint. ShowDialog gives OK when
    /// a password was entered (the caller checks it), Abort when the user asks to reset the sync
    /// file, and Cancel otherwise.
    /// </summary>
    public partial class frmSetSyncPassword : Form
    {
        public frmSetSyncPassword(string hint)
        {
            InitializeComponent();
            lblHintText.Text = string.IsNullOrEmpty(hint) ? Localization.hint_text_not_set : hint;
        }

        public string Password
        {
            get { return txtPassword.Text; }
        }
    }
}
