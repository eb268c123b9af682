namespace galmeRo.mSecure.Forms.Passwords
{
    partial class frmChangeSyncPassword
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblNote = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblConfirm = new System.Windows.Forms.Label();
            this.txtConfirm = new System.Windows.Forms.TextBox();
            this.lblHint = new System.Windows.Forms.Label();
            this.txtHint = new System.Windows.Forms.TextBox();
            this.lblStrength = new System.Windows.Forms.Label();
            this.ctlStrength = new galmeRo.mSecure.Controls.ctlPasswordMeter();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblNote
            // 
            this.lblNote.Location = new System.Drawing.Point(12, 9);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(356, 32);
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(12, 50);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(122, 20);
            this.lblPassword.Text = galmeRo.mSecure.Resources.Localization.Localization.Password;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(140, 47);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(228, 20);
            this.txtPassword.TextChanged += new System.EventHandler(this.txtPassword_TextChanged);
            // 
            // lblConfirm
            // 
            this.lblConfirm.Location = new System.Drawing.Point(12, 77);
            this.lblConfirm.Name = "lblConfirm";
            this.lblConfirm.Size = new System.Drawing.Size(122, 20);
            this.lblConfirm.Text = "Confirm Password";
            // 
            // txtConfirm
            // 
            this.txtConfirm.Location = new System.Drawing.Point(140, 74);
            this.txtConfirm.Name = "txtConfirm";
            this.txtConfirm.PasswordChar = '*';
            this.txtConfirm.Size = new System.Drawing.Size(228, 20);
            // 
            // lblHint
            // 
            this.lblHint.Location = new System.Drawing.Point(12, 104);
            this.lblHint.Name = "lblHint";
            this.lblHint.Size = new System.Drawing.Size(122, 20);
            this.lblHint.Text = galmeRo.mSecure.Resources.Localization.Localization.Hint;
            // 
            // txtHint
            // 
            this.txtHint.Location = new System.Drawing.Point(140, 101);
            this.txtHint.Name = "txtHint";
            this.txtHint.Size = new System.Drawing.Size(228, 20);
            // 
            // lblStrength
            // 
            this.lblStrength.Location = new System.Drawing.Point(12, 131);
            this.lblStrength.Name = "lblStrength";
            this.lblStrength.Size = new System.Drawing.Size(122, 20);
            this.lblStrength.Text = galmeRo.mSecure.Resources.Localization.Localization.Strength;
            // 
            // ctlStrength
            // 
            this.ctlStrength.Location = new System.Drawing.Point(140, 128);
            this.ctlStrength.Name = "ctlStrength";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(212, 185);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = galmeRo.mSecure.Resources.Localization.Localization.OK;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(293, 185);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "Cancel";
            // 
            // frmChangeSyncPassword
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(380, 220);
            this.Controls.Add(this.lblNote);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.lblConfirm);
            this.Controls.Add(this.txtConfirm);
            this.Controls.Add(this.lblHint);
            this.Controls.Add(this.txtHint);
            this.Controls.Add(this.lblStrength);
            this.Controls.Add(this.ctlStrength);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmChangeSyncPassword";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        internal System.Windows.Forms.Label lblNote;
        internal System.Windows.Forms.Label lblPassword;
        internal System.Windows.Forms.TextBox txtPassword;
        internal System.Windows.Forms.Label lblConfirm;
        internal System.Windows.Forms.TextBox txtConfirm;
        internal System.Windows.Forms.Label lblHint;
        internal System.Windows.Forms.TextBox txtHint;
        internal System.Windows.Forms.Label lblStrength;
        internal galmeRo.mSecure.Controls.ctlPasswordMeter ctlStrength;
        internal System.Windows.Forms.Button btnOK;
        internal System.Windows.Forms.Button btnCancel;
    }
}
