namespace galmeRo.mSecure.Forms
{
    partial class SetPasswordForm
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
            this.lblMessage = new System.Windows.Forms.Label();
            this.lblCurrent = new System.Windows.Forms.Label();
            this.txtCurrent = new System.Windows.Forms.TextBox();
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
            // lblMessage
            // 
            this.lblMessage.Location = new System.Drawing.Point(12, 9);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(356, 32);
            this.lblMessage.Text = galmeRo.mSecure.Resources.Localization.Localization.SetPasswordForm_Message;
            // 
            // lblCurrent
            // 
            this.lblCurrent.Location = new System.Drawing.Point(12, 50);
            this.lblCurrent.Name = "lblCurrent";
            this.lblCurrent.Size = new System.Drawing.Size(122, 20);
            this.lblCurrent.Text = galmeRo.mSecure.Resources.Localization.Localization.Current_Password;
            // 
            // txtCurrent
            // 
            this.txtCurrent.Location = new System.Drawing.Point(140, 47);
            this.txtCurrent.Name = "txtCurrent";
            this.txtCurrent.PasswordChar = '*';
            this.txtCurrent.Size = new System.Drawing.Size(228, 20);
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(12, 77);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(122, 20);
            this.lblPassword.Text = galmeRo.mSecure.Resources.Localization.Localization.Password;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(140, 74);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(228, 20);
            this.txtPassword.TextChanged += new System.EventHandler(this.txtPassword_TextChanged);
            // 
            // lblConfirm
            // 
            this.lblConfirm.Location = new System.Drawing.Point(12, 104);
            this.lblConfirm.Name = "lblConfirm";
            this.lblConfirm.Size = new System.Drawing.Size(122, 20);
            this.lblConfirm.Text = "Confirm Password";
            // 
            // txtConfirm
            // 
            this.txtConfirm.Location = new System.Drawing.Point(140, 101);
            this.txtConfirm.Name = "txtConfirm";
            this.txtConfirm.PasswordChar = '*';
            this.txtConfirm.Size = new System.Drawing.Size(228, 20);
            // 
            // lblHint
            // 
            this.lblHint.Location = new System.Drawing.Point(12, 131);
            this.lblHint.Name = "lblHint";
            this.lblHint.Size = new System.Drawing.Size(122, 20);
            this.lblHint.Text = galmeRo.mSecure.Resources.Localization.Localization.Hint;
            // 
            // txtHint
            // 
            this.txtHint.Location = new System.Drawing.Point(140, 128);
            this.txtHint.Name = "txtHint";
            this.txtHint.Size = new System.Drawing.Size(228, 20);
            // 
            // lblStrength
            // 
            this.lblStrength.Location = new System.Drawing.Point(12, 158);
            this.lblStrength.Name = "lblStrength";
            this.lblStrength.Size = new System.Drawing.Size(122, 20);
            this.lblStrength.Text = galmeRo.mSecure.Resources.Localization.Localization.Strength;
            // 
            // ctlStrength
            // 
            this.ctlStrength.Location = new System.Drawing.Point(140, 155);
            this.ctlStrength.Name = "ctlStrength";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(212, 212);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = galmeRo.mSecure.Resources.Localization.Localization.OK;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(293, 212);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "Cancel";
            // 
            // SetPasswordForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(380, 247);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.lblCurrent);
            this.Controls.Add(this.txtCurrent);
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
            this.Name = "SetPasswordForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        internal System.Windows.Forms.Label lblMessage;
        internal System.Windows.Forms.Label lblCurrent;
        internal System.Windows.Forms.TextBox txtCurrent;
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
