using System.Windows.Forms;
using galmeRo.mSecure.Resources.Localization;

namespace galmeRo.mSecure.Forms
{
    /// <summary>
    /// Tells the user that the Wi-Fi service could not be advertised on the network.
    /// </summary>
    public partial class BonjourWarningForm : Form
    {
        public BonjourWarningForm()
        {
            InitializeComponent();
            this.Text = Localization.Warning;
            btnOK.Text = Localization.OK;
        }
    }
}
