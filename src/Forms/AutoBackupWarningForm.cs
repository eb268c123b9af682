using System.Windows.Forms;

namespace galmeRo.mSecure.Forms
{
    /// <summary>
    /// Asks whether the vault should be backed up automatically: Yes keeps the last ten backups,
    /// No turns them off, Retry asks again at the next start.
    /// </summary>
    public partial class AutoBackupWarningForm : Form
    {
        public AutoBackupWarningForm()
        {
            InitializeComponent();
        }
    }
}
