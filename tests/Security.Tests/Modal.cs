using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace galmeRo.mSecure.Tests
{
    /// <summary>
    /// Answers the modal dialogs (message boxes included) that an action opens, so no test
    /// waits on one.
    /// </summary>
    internal static class Modal
    {
        /// <summary>
        /// Runs the action; each dialog it opens is handed to answer, which sets it up and returns
        /// the result that closes it. Gives the captions of the dialogs answered.
        /// </summary>
        public static List<string> Answer(Action action, Func<Form, DialogResult> answer)
        {
            List<string> captions = new List<string>();
            HashSet<Form> before = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => !before.Contains(f) && f.Modal && f.Visible);
                if (dialog != null)
                {
                    // Stopped meanwhile, so the dialogs that answer opens are left to its own Answer.
                    timer.Stop();
                    captions.Add(dialog.Text);
                    dialog.DialogResult = answer(dialog);
                    timer.Start();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            return captions;
        }

        /// <summary>
        /// Answers every dialog with the same result.
        /// </summary>
        public static List<string> Answer(Action action, DialogResult result)
        {
            return Answer(action, f => result);
        }
    }
}
