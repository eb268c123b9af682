/*
 * A lock panel that only collects input: OK, or Return in the password box, raises PressedOK with
 * the typed text, and the Quit button raises PressedCancel. It checks no password itself; a host
 * that finds the text wrong calls ShowError, which shows the message and selects the text so the
 * next try replaces it. The Hint setter keeps the hint in a field, and the hint is shown only when
 * its link is clicked. ShowPasswordFields resets the error, the box and the hint each time it
 * runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using galmeRo.mSecure.Resources.Localization;
using galmeRo.mSecure.Utilities;

namespace galmeRo.mSecure.Controls
{
    /// <summary>
    /// The lock panel: asks for the vault's password, shows its hint on request, and quits on
    /// Cancel.
    /// </summary>
    public class ctlLogin : UserControl
    {
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel layout;
        private Label lblTitle;
        private Label lblPrompt;
        internal TextBox txtPassword;
        private FlowLayoutPanel buttons;
        internal Button btnOK;
        internal Button btnCancel;
        internal LinkLabel lnkShowHint;
        internal Label lblHint;
        internal Label lblError;

        /// <summary>
        /// Starts empty, so clicking the link before any hint is set shows the not-set text.
        /// </summary>
        private string hint = string.Empty;

        /// <summary>
        /// Raised by OK with the password typed in.
        /// </summary>
        public event EventHandler<EventArgs<string>> PressedOK;

        public event EventHandler PressedCancel;

        public ctlLogin()
        {
            InitializeComponent();
            lblTitle.Text = Localization.Unlock_mSecure;
            lblPrompt.Text = Localization.Please_enter_your_password;
            btnOK.Text = Localization.OK;
            btnCancel.Text = Localization.Quit;
            lnkShowHint.Text = Localization.Show_Hint;
        }

        /// <summary>
        /// The vault's password hint, shown when the user asks for it.
        /// </summary>
        public string Hint
        {
            set
            {
                hint = value;
                // Hides a hint revealed for the previous value, so the new one shows only after
                // another click.
                lblHint.Visible = false;
            }
        }

        /// <summary>
        /// Shows or hides the password box, the buttons that use it and the hint; an empty panel
        /// only shows its message.
        /// </summary>
        public void ShowPasswordFields(bool show)
        {
            lblPrompt.Visible = show;
            txtPassword.Visible = show;
            btnOK.Visible = show;
            lnkShowHint.Visible = show;
            // These run on hide as well as show, so no earlier hint, error or typed password
            // survives a switch.
            lblHint.Visible = false;
            lblError.Text = string.Empty;
            txtPassword.Text = string.Empty;
        }

        public void SetPasswordFocus()
        {
            txtPassword.Focus();
        }

        /// <summary>
        /// Tells that the password was wrong.
        /// </summary>
        public void ShowError()
        {
            ShowError(Localization.Incorrect_Password);
            txtPassword.SelectAll();
            txtPassword.Focus();
        }

        public void ShowError(string message)
        {
            lblError.Text = message;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Clears any earlier error first, so the host's reply to this attempt is the only one
            // shown.
            lblError.Text = string.Empty;
            if (PressedOK != null)
            {
                PressedOK(this, new EventArgs<string>(txtPassword.Text));
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (PressedCancel != null)
            {
                PressedCancel(this, EventArgs.Empty);
            }
        }

        private void txtPassword_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Keeps the Return from also being handled by the box as a keystroke.
                e.SuppressKeyPress = true;
                btnOK_Click(sender, e);
            }
        }

        private void lnkShowHint_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // With no hint set, the label shows the localized word for hint, a colon and the
            // not-set text.
            lblHint.Text = string.Format("{0}: {1}", Localization.Hint, string.IsNullOrEmpty(hint) ? Localization.hint_text_not_set : hint);
            lblHint.Visible = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.layout = new System.Windows.Forms.TableLayoutPanel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblPrompt = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.buttons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lnkShowHint = new System.Windows.Forms.LinkLabel();
            this.lblHint = new System.Windows.Forms.Label();
            this.lblError = new System.Windows.Forms.Label();
            this.layout.SuspendLayout();
            this.buttons.SuspendLayout();
            this.SuspendLayout();
            // 
            // layout
            // 
            this.layout.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.layout.AutoSize = true;
            this.layout.ColumnCount = 1;
            this.layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 300F));
            this.layout.Controls.Add(this.lblTitle, 0, 0);
            this.layout.Controls.Add(this.lblPrompt, 0, 1);
            this.layout.Controls.Add(this.txtPassword, 0, 2);
            this.layout.Controls.Add(this.buttons, 0, 3);
            this.layout.Controls.Add(this.lnkShowHint, 0, 4);
            this.layout.Controls.Add(this.lblHint, 0, 5);
            this.layout.Controls.Add(this.lblError, 0, 6);
            this.layout.Name = "layout";
            this.layout.RowCount = 7;
            this.layout.TabIndex = 0;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 14F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Margin = new System.Windows.Forms.Padding(3, 0, 3, 12);
            this.lblTitle.Name = "lblTitle";
            // 
            // lblPrompt
            // 
            this.lblPrompt.AutoSize = true;
            this.lblPrompt.Name = "lblPrompt";
            // 
            // txtPassword
            // 
            this.txtPassword.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.TabIndex = 0;
            this.txtPassword.UseSystemPasswordChar = true;
            this.txtPassword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPassword_KeyDown);
            // 
            // buttons
            // 
            this.buttons.AutoSize = true;
            this.buttons.Controls.Add(this.btnOK);
            this.buttons.Controls.Add(this.btnCancel);
            this.buttons.Name = "buttons";
            this.buttons.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(90, 25);
            this.btnOK.TabIndex = 0;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 25);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lnkShowHint
            // 
            this.lnkShowHint.AutoSize = true;
            this.lnkShowHint.Name = "lnkShowHint";
            this.lnkShowHint.TabIndex = 2;
            this.lnkShowHint.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkShowHint_LinkClicked);
            // 
            // lblHint
            // 
            this.lblHint.AutoSize = true;
            this.lblHint.Name = "lblHint";
            this.lblHint.Visible = false;
            // 
            // lblError
            // 
            this.lblError.AutoSize = true;
            this.lblError.ForeColor = System.Drawing.Color.Red;
            this.lblError.MaximumSize = new System.Drawing.Size(300, 0);
            this.lblError.Name = "lblError";
            // 
            // ctlLogin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layout);
            this.Name = "ctlLogin";
            this.Size = new System.Drawing.Size(600, 400);
            this.buttons.ResumeLayout(false);
            this.layout.ResumeLayout(false);
            this.layout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
