using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using galmeRo.mSecure.Controllers;
using galmeRo.mSecure.Forms;
using galmeRo.mSecure.Utilities;

namespace galmeRo.mSecure.Tests
{
    /// <summary>
    /// The main window as the program starts it, for tests that use it as a user would: its own
    /// controls by name, its menu items by PerformClick, its dialogs answered through Modal.
    /// </summary>
    internal sealed class MainWindow : IDisposable
    {
        public MainForm Form { get; private set; }

        /// <summary>
        /// Starts the window with no vault open, as the program does; dialogs shown while it loads
        /// (the automatic backup question) are answered by answer, else with No.
        /// </summary>
        public MainWindow(Func<Form, DialogResult> answer = null)
        {
            typeof(DataController).GetProperty("DB").SetValue(null, null);
            FilterController.Clear();
            FilterController.CurrentRecordID = -1;
            mSettings.Settings.AutoLockPeriod = 0;
            Form = new MainForm();
            Modal.Answer(() => { Form.Show(); Application.DoEvents(); }, answer ?? (f => DialogResult.No));
        }

        /// <summary>
        /// A control or component of the window by its field name.
        /// </summary>
        public T Get<T>(string name)
        {
            return (T)typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Form);
        }

        /// <summary>
        /// Clicks a menu item or tool strip button; the dialogs it opens are answered by answer.
        /// Gives their captions.
        /// </summary>
        public System.Collections.Generic.List<string> Click(string name, Func<Form, DialogResult> answer = null)
        {
            return Modal.Answer(() => { Get<ToolStripItem>(name).PerformClick(); Application.DoEvents(); }, answer ?? (f => DialogResult.OK));
        }

        /// <summary>
        /// Answers a file dialog with the given path, as a user typing it and pressing its button.
        /// </summary>
        public static DialogResult ChooseFile(Form dialog, string path)
        {
            ComboBox name = all(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown);
            name.Text = path;
            ((IButtonControl)dialog.AcceptButton).PerformClick();
            return dialog.DialogResult;
        }

        private static System.Collections.Generic.IEnumerable<Control> all(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(all(c)));
        }

        /// <summary>
        /// Closes the window, and lets go of the program's static events, which the program
        /// itself never needs to, having one window.
        /// </summary>
        public void Dispose()
        {
            Get<ApplicationIdleData.ApplicationIdle>("appAutoLock").Stop();
            Form.Close();
            Form.Dispose();
            MainForm.StatusLine = null;
            foreach (Type type in new[] { typeof(FilterController), typeof(SyncController), typeof(DataController), typeof(SocketController) })
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic).Where(f => typeof(Delegate).IsAssignableFrom(f.FieldType)))
                {
                    field.SetValue(null, null);
                }
            }
        }
    }
}
