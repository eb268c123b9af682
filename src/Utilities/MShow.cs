/*
 * Wraps MessageBox.Show to give error, warning, info and question dialogs their default captions
 * and icons. Every method except Exclamation goes through MessageBox_Show, which logs the text and
 * caption before showing the box. Exclamation calls MessageBox.Show directly, so it is not logged.
 */
using System;
using System.Windows.Forms;

namespace galmeRo.mSecure.Utilities
{
    public static class MShow
    {
        // Centralize all the error messages into one place
        public static void Error(String errortext)
        {
            Error(errortext, Resources.Localization.Localization.Error);
        }

        public static void Error(String errortext, String caption)
        {
            MessageBox_Show(errortext, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        public static void Warning(String warningtext)
        {
            Warning(warningtext, Resources.Localization.Localization.Warning);
        }

        public static void Warning(String warningtext, String caption)
        {
            MessageBox_Show(warningtext, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Uses a fixed caption rather than a localized one.
        /// </summary>
        public static void Info(String infotext)
        {
            Info(infotext, "mSecure for Windows");
        }

        public static void Info(String infotext, String caption)
        {
            MessageBox_Show(infotext, caption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Returns OK or Cancel, and callers compare the result to DialogResult.OK.
        /// </summary>
        public static DialogResult WarningOkCancel(String qtext, String caption)
        {
            return MessageBox_Show(qtext, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Returns Yes or No.
        /// </summary>
        public static DialogResult Question(String qtext, String caption)
        {
            return MessageBox_Show(qtext, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
        public static void Exclamation(String etext, String caption)
        {
            MessageBox.Show(etext, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Logs first, then blocks until the user closes the box and returns the button pressed.
        /// </summary>
        private static DialogResult MessageBox_Show(String text, String caption, MessageBoxButtons button, MessageBoxIcon icon)
        {
            DebugLogging.LogMessage(String.Format("MessageBox: {0} - {1}", text, caption));
            return MessageBox.Show(text, caption, button, icon);
        }


    }
}
