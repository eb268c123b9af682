/*
 * Switches the main form between a login panel and the main content panel according to a lock
 * state, and handles the login panel's OK and Cancel presses. Lock, WaitPassword, Unlock,
 * ShowDatabase and EmptyScreen each set that state, and its setter flips panel visibility and, for
 * Lock, WaitPassword and Empty, puts the socket controller into its lock state. What an OK press
 * does depends on the current state: in Lock the password is checked against the loaded database,
 * and in WaitPassword a matching password also opens the database. The constructor builds the
 * login control that the state setter relies on.
 */
using System;
using System.Windows.Forms;
using galmeRo.mSecure.Controls;
using galmeRo.mSecure.Forms;
using galmeRo.mSecure.Model;
using galmeRo.mSecure.Resources.Localization;
using galmeRo.mSecure.Utilities;

namespace galmeRo.mSecure.Controllers
{
    public class LockController
    {
        /// <summary>
        /// Each constructor call sets this to the instance being built, so it refers to the most
        /// recently created controller.
        /// </summary>
        public static LockController Current;
        public enum LockStateEnum { Unlocked, Lock, WaitPassword, Empty}
        private ctlLogin ctl;
        private Control mainPanel;
        private MainForm mform;
        /// <summary>
        /// Exactly one of the two panels is visible after any assignment: Unlocked shows the main
        /// panel and every other state shows the login control. Unlocked has no switch branch, so
        /// the socket state is left untouched.
        /// </summary>
        public LockStateEnum LockState
        {
            get { return _LockState; }
            set
            {
                _LockState = value;
                bool unlocked = (_LockState == LockStateEnum.Unlocked);
                ctl.Visible = !unlocked;
                mainPanel.Visible = unlocked;

                switch (_LockState)
                {
                    case LockStateEnum.Lock:
                        SocketController.SetSocketStateLock();
                        ctl.ShowPasswordFields(true);
                        break;
                    case LockStateEnum.WaitPassword:
                        SocketController.SetSocketStateLock();
                        ctl.ShowPasswordFields(true);
                        break;
                    // Empty hides the password fields, and EmptyScreen pairs it with a message
                    // pointing to the File menu.
                    case LockStateEnum.Empty:
                        SocketController.SetSocketStateLock();
                        ctl.ShowPasswordFields(false);
                        break;
                }
            }
        }
        private LockStateEnum _LockState;

        public LockController( MainForm form, Control mainpanel)
        {
            Current = this;
            mform = form;
            mainPanel = mainpanel;
            ctl = new ctlLogin();
            mform.Controls.Add(ctl);
            ctl.Dock = DockStyle.Fill;
            // This is assigned only after ctl and mainPanel exist, because the setter uses both.
            // It starts the form with the main panel shown.
            LockState = LockStateEnum.Unlocked;
            ctl.PressedCancel += ctl_PressedQuit;
            ctl.PressedOK += ctl_PressedOK;
        }

        void ctl_PressedOK(object sender, EventArgs<string> e)
        {
            // Unlocked and Empty fall to the default branch, so an OK press does nothing in those
            // states.
            switch (LockState)
            {
                default:
                    break;
                case LockStateEnum.WaitPassword:
                    ctl_PressedCheckPassword(sender, e);
                    break;
                case LockStateEnum.Lock:
                    ctl_PressedUnLock(sender, e);
                    break;
            }
        }

        public void Lock()
        {
            // The hint is refreshed only when a database is loaded; otherwise the previous hint
            // stays on the control.
            if (DataController.DB != null)
                ctl.Hint = DataController.DB.Hint;

            LockState = LockStateEnum.Lock;
            mform.ShowLock();
            this.SetPasswordFocus();
        }
        
        public void SetPasswordFocus()
        {
            ctl.SetPasswordFocus();
           
        }
        public void Unlock()
        {
            LockState = LockStateEnum.Unlocked;
            mform.UnLock();
        }

        public void ShowDatabase()
        {
            LockState = LockStateEnum.Unlocked;
            mform.ShowDb();
        }
        public void WaitPassword()
        {
            mSecureDB db = DataController.DB;
            if(db!= null)
                ctl.Hint = db.Hint;
            LockState = LockStateEnum.WaitPassword;
            mform.ShowTitle();
            mform.EnableMenu(false);
            mform.EnableFileMenuItems(true);
        }

        public void EmptyScreen()
        {
            LockState = LockStateEnum.Empty;
            string message = Localization.Please_use_File_menu_for_opening_existing_database_or_creaitng_a_new_one;
            ctl.ShowError(message);
            mform.ShowTitle();
            mform.EnableMenu(false);
            mform.EnableFileMenuItems(true);
        }

        private void ctl_PressedQuit(object sender, EventArgs e)
        {
            mform.Close();
        }

        private void ctl_PressedUnLock(object sender, EventArgs<string> e)
        {
            try
            {
                string pass = e.Data;
                // With no database loaded the press is ignored and the login panel stays up.
                if (DataController.DB != null)
                {
                    bool ok = DataController.DB.Converter.CheckPassword(pass);
                    if (ok == true)
                        Unlock();
                    else
                        ctl.ShowError();
                }
            }
            catch (Exception ex)
            {
                // Errors from the check are shown in a message box and are not passed on from the
                // event handler.
                MShow.Error(ex.Message);
            }
        }
        private void ctl_PressedCheckPassword(object sender, EventArgs<string> e)
        {
            string pass = e.Data;
            mSecureDB db = DataController.DB;
            try
            {
                if (db != null)
                {
                    // Unlike the Lock path, this check also passes the database's TmpCrib.
                    bool ok = db.Converter.CheckPassword(pass, db.TmpCrib);
                    if (ok == true)
                    {
                        // ShowDatabase sets Unlocked only after Open, so an exception from Open
                        // leaves the login panel showing while an error is reported.
                        DataController.Open(pass);
                        ShowDatabase();
                    }
                    else
                        ctl.ShowError();
                }
            }
            catch (Exception ex)
            {
                MShow.Error(ex.Message);
            }
        }
    }
}
