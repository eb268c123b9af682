using System;
using System.Windows.Forms;

namespace galmeRo.mSecure.Utilities
{
    /// <summary>
    /// Every box shown through MessageBox_Show also logs its text and caption.
    /// </summary>
    public static class MShow
    {
        // Centralize all the error messages into one place
        public static void Error(String errortext)
        {
            Error(errortext, Resources.Localization.Localization.Error);
        }

        public static void Error(String errortext, String capture)
        {
            MessageBox_Show(errortext, capture, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        public static void Warning(String warningtext)
        {
            Warning(warningtext, Resources.Localization.Localization.Warning);
        }

        public static void Warning(String warningtext, String capture)
        {
            MessageBox_Show(warningtext, capture, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        public static void Info(String infotext)
        {
            // A fixed, unlocalized caption is used when none is given.
            Info(infotext, "mSecure for Windows");
        }

        public static void Info(String infotext, String capture)
        {
            MessageBox_Show(infotext, capture, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        public static DialogResult WarningOkCancel(String qtext, String capture)
        {
            return MessageBox_Show(qtext, capture, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
        }

        public static DialogResult Question(String qtext, String capture)
        {
            return MessageBox_Show(qtext, capture, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
        public static void Exclamation(String etext, String capture)
        {
            // Calls MessageBox.Show directly, so this message is not logged.
            MessageBox.Show(etext, capture, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        private static DialogResult MessageBox_Show(String text, String capture, MessageBoxButtons button, MessageBoxIcon icon)
        {
            DebugLogging.LogMessage(String.Format("MessageBox: {0} - {1}", text, capture));
            return MessageBox.Show(text, capture, button, icon);
        }


    }
}
