using System;
using System.Windows.Forms;
using galmeRo.mSecure.Controllers;
using galmeRo.mSecure.Forms.Passwords;
using galmeRo.mSecure.Resources.Localization;
using galmeRo.mSecure.Utilities;

namespace galmeRo.mSecure.Forms
{
    /// <summary>
    /// Sets or changes the open vault's password and hint, and saves the vault under the new
    /// password on OK. The current password is asked for only when one is set.
    /// </summary>
    public partial class SetPasswordForm : Form
    {
        public SetPasswordForm()
        {
            InitializeComponent();
            mSecureDB db = DataController.DB;
            bool hasPassword = db.Converter.HasPassword();
            lblCurrent.Visible = hasPassword;
            txtCurrent.Visible = hasPassword;
            txtHint.Text = db.Hint;
            Text = (hasPassword ? Localization.Change_password : Localization.Set_password).Replace("&", string.Empty).TrimEnd('.');
        }

        private void txtPassword_TextChanged(object sender, EventArgs e)
        {
            ctlStrength.SetStrength(txtPassword.Text);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            mSecureDB db = DataController.DB;
            if (db.Converter.HasPassword() && !db.Converter.CheckPassword(txtCurrent.Text))
            {
                MShow.Error(Localization.Incorrect_Password);
                return;
            }
            if (!frmChangeSyncPassword.CheckNewPassword(txtPassword.Text, txtConfirm.Text))
            {
                return;
            }
            db.Converter.Update(txtPassword.Text);
            db.Hint = txtHint.Text;
            db.Save();
            DialogResult = DialogResult.OK;
        }
    }
}
