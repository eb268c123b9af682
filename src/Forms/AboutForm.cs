/*
 * Fills the About dialog's labels when it is built: the version, the localized description, and
 * either a registered line or the trial notice, chosen by the registration state.
 */
using System;
using System.Windows.Forms;
using galmeRo.mSecure.Controllers;
using galmeRo.mSecure.Resources.Localization;
using galmeRo.mSecure.Utilities;

namespace galmeRo.mSecure.Forms
{
    /// <summary>
    /// Shows the program's version and licence state.
    /// </summary>
    public partial class AboutForm : Form
    {
        public AboutForm()
        {
            // Creates the labels, so the texts below must be set after this call.
            InitializeComponent();
            lblVersion.Text = Constants.GetCurrentVersion();
            lblDescription.Text = Localization.mSecure_Description;
            // The Windows account name fills the registered text's placeholder.
            lblLicence.Text = PaddleController.IsRegistered ? string.Format(Localization.Registered_0, Environment.UserName) : Localization.Trial_Mode;
            btnOK.Text = Localization.OK;
        }
    }
}
