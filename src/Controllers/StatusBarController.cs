using System;
using System.Windows.Forms;
using galmeRo.mSecure.Resources.Localization;

namespace galmeRo.mSecure.Controllers
{
    /// <summary>
    /// The main window's status bar: a status text, and an error link whose full message is kept
    /// in its Tag and shown when it is clicked.
    /// </summary>
    public class StatusBarController
    {
        private const int ClearAfterMilliseconds = 5000;

        private readonly StatusStrip strip;
        private readonly ToolStripStatusLabel status;
        private readonly ToolStripStatusLabel error;
        private readonly Timer clearTimer;

        public StatusBarController(StatusStrip strip, ToolStripStatusLabel status, ToolStripStatusLabel error)
        {
            this.strip = strip;
            this.status = status;
            this.error = error;
            clearTimer = new Timer { Interval = ClearAfterMilliseconds };
            clearTimer.Tick += (sender, e) => ResetStatus();
            ResetStatus();
            ResetError();
        }

        /// <summary>
        /// Shows a status text; a temporary one clears itself after a few seconds.
        /// </summary>
        public void DisplayStatus(string text, bool temporary)
        {
            clearTimer.Stop();
            status.Text = text;
            if (temporary)
            {
                clearTimer.Start();
            }
        }

        public void ResetStatus()
        {
            clearTimer.Stop();
            status.Text = string.Empty;
        }

        /// <summary>
        /// Shows a sync error as a link; clicking it shows the message.
        /// </summary>
        public void DisplayError(string message)
        {
            error.Text = Localization.Sync_Error_Tap_to_View;
            error.Tag = message;
            error.Visible = true;
        }

        public void ResetError()
        {
            error.Text = string.Empty;
            error.Tag = null;
            error.Visible = false;
        }
    }
}
