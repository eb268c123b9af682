using System;
using System.Windows.Forms;
using galmeRo.mSecure.Resources.Localization;
using galmeRo.mSecure.Utilities;

namespace galmeRo.mSecure.Forms.Passwords
{
    /// <summary>
    /// Asks for a new cloud (sync file) password, twice, and its hint. OK means both entries match
    /// and are long enough; the caller stores Password and Hint.
    /// </summary>
    public partial class frmChangeSyncPassword : Form
    {
        public frmChangeSyncPassword()
            : this(Localization.Set_a_new_Cloud_Password, Localization.Please_set_up_the_password_for_sync_file)
        {
        }

        public frmChangeSyncPassword(string caption, string note)
        {
            InitializeComponent();
            Text = caption;
            lblNote.Text = note;
        }

        public string Password
        {
            get { return txtPassword.Text; }
        }

        public string Hint
        {
            get { return txtHint.Text; }
        }

        /// <summary>
        /// Warns and gives false when the new password is shorter than 4 characters or the
        /// confirmation differs.
        /// </summary>
        internal static bool CheckNewPassword(string password, string confirmation)
        {
            if (password.Length < 4)
            {
                MShow.Warning(Localization.Password_must_be_at_least_4_characters_long);
                return false;
            }
            if (password != confirmation)
            {
                MShow.Warning(Localization.Passwords_Dont_Match);
                return false;
            }
            return true;
        }

        private void txtPassword_TextChanged(object sender, EventArgs e)
        {
            ctlStrength.SetStrength(txtPassword.Text);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (CheckNewPassword(txtPassword.Text, txtConfirm.Text))
            {
                DialogResult = DialogResult.OK;
            }
        }
    }
}
