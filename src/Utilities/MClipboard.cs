using System.Windows.Forms;

namespace galmeRo.mSecure.Utilities
{
    /// <summary>
    /// Clears clipboard text copied with secure=true once 180000 ms (3 minutes) have passed.
    /// </summary>
    public static class MClipboard
    {
        static Timer fTimer;
        static string saved_text;
        static MClipboard()
        {
            saved_text = string.Empty;
            fTimer = new Timer();
            fTimer.Interval = 180000;
            fTimer.Tick += new System.EventHandler(fTimer_Tick);
        }

        public static void Put(string text, bool secure)
        {
            // Each Put restarts the timer, so the 3 minutes count from the latest copy. A
            // non-secure Put stops any pending clear.
            saved_text = text;
            if (fTimer.Enabled)
            {
                fTimer.Stop();
            }
            if (secure)
            {
                fTimer.Start();
            }
            // Clipboard.SetText throws on a null or empty string.
            Clipboard.SetText(text);
            DebugLogging.LogMessage("Copied to clipboard");
        }

        public static string Get()
        {
            return Clipboard.GetText();
        }

        public static void Clear()
        {
            if (fTimer.Enabled)
            {
                fTimer.Stop();
            }
            try
            {
                // this will only clear out the
                // clipboard iff the value is still what
                // was originally placed in the clipboard.
                // this is to loosly verify that someone else
                // hasn't put something in while the original
                // value was in
                string clip_text = Clipboard.GetText();
                if (clip_text == saved_text)
                {
                    // Puts a single space instead of clearing the clipboard.
                    Clipboard.SetText(" ");
                    DebugLogging.LogMessage("Clipboard is cleared");
                }
            }
            catch (System.Exception ex)
            {
                // theoretically this shouldn't happen, but in
                // case, ensure that we don't crash, we just have
                // to live with the potentially visible sensitive data
                // in the clipboard
                DebugLogging.LogMessage("Clipboard.SetText Error in MClipboard.Clear(). Reason:" + ex.Message);
            }
            // Reset even when the clipboard was not cleared, so a later Clear will not touch it.
            saved_text = string.Empty; // don't need to check this anymore
        }

        private static void fTimer_Tick(object sender, System.EventArgs e)
        {
            Clear();
        }
    }
}
