using System;
using System.Windows.Forms;
using galmeRo.mSecure.Resources.Localization;

namespace galmeRo.mSecure.Forms
{
    /// <summary>
    /// Asks for the password of a file that was saved with another password than the vault's.
    /// </summary>
    public partial class frmSetImportPassword : Form
    {
        public frmSetImportPassword(string hint)
        {
            InitializeComponent();
            Text = Localization.This_file_has_protected_with_another_password;
            lblPrompt.Text = Localization.Please_enter_your_password;
            lblHint.Text = string.Format("{0}: {1}", Localization.Hint, string.IsNullOrEmpty(hint) ? Localization.hint_text_not_set : hint);
            btnOK.Text = Localization.OK;
        }

        /// <summary>
        /// The password typed in.
        /// </summary>
        public string Password
        {
            get { return txtPassword.Text; }
        }
    }
}
