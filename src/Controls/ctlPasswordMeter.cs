/*
 * Shows a password's strength as an image above a centred text label, with both taken from one
 * score band. SetStrength scores the text with Utilities.Password_Meter.Check and passes the score
 * to reDraw. reDraw maps the score to one of six localized text and image resource pairs. The
 * control is fixed at 190x40, with the picture in the top 20 pixels and the label in the bottom
 * 20.
 */
using System.Windows.Forms;

namespace galmeRo.mSecure.Controls
{
    /// <summary>
    /// A User Control that provides a visual reference to the strength of a password.
    /// </summary>
    public class ctlPasswordMeter : UserControl
    {
        private System.ComponentModel.IContainer components;
        /// <summary>A Picture Box that holds the password strength image</summary>
        private PictureBox pbox;
        /// <summary>A label that shows the password strength as text</summary>
        private Label lblText;

        public ctlPasswordMeter()
        {
            InitializeComponent();
            // This call must come after InitializeComponent, because reDraw writes to pbox and
            // lblText, which stay null until InitializeComponent creates them.
            SetStrength(string.Empty);
        }

        /// <summary>
        /// Keeps no score between calls. Each call recomputes the score and replaces both the image
        /// and the text.
        /// </summary>
        public void SetStrength(string password)
        {
            int score = Utilities.Password_Meter.Check(password);
            reDraw(score);
        }

        /// <summary>
        /// Bands are 20 points wide, include their lower bound and exclude their upper bound, with
        /// the last band closed at 100. For example, 39 gives Weak, 40 gives Good, and 80 and 100
        /// both give Very Strong.
        /// </summary>
        private void reDraw(int nScore)
        {
            // Scores above 100 are clamped so that they land in the top band instead of matching
            // no branch.
            if (nScore > 100)
            {
                nScore = 100;
            }

            // Any negative score shows the empty-password state.
            if (nScore < 0)
            {
                showText(Resources.Localization.Localization.PasswordEmpty);
                showImage(Properties.Resources.PasswordEmpty);
            }
            else if ((nScore >= 0) && (nScore < 20))
            {
                showText(Resources.Localization.Localization.Password_Very_Weak);
                showImage(Properties.Resources.PasswordVeryWeak);
            }
            else if ((nScore >= 20) && (nScore < 40))
            {
                showText(Resources.Localization.Localization.Password_Weak);
                showImage(Properties.Resources.PasswordWeak);
            }
            else if ((nScore >= 40) && (nScore < 60))
            {
                showText(Resources.Localization.Localization.Password_Good);
                showImage(Properties.Resources.PasswordGood);
            }
            else if ((nScore >= 60) && (nScore < 80))
            {
                showText(Resources.Localization.Localization.Password_Strong);
                showImage(Properties.Resources.PasswordStrong);
            }
            else if ((nScore >= 80) && (nScore <= 100))
            {
                showText(Resources.Localization.Localization.Password_Very_Strong);
                showImage(Properties.Resources.PasswordVeryStrong);
            }
        }

        private void showText(string text)
        {
            lblText.Text = text;
        }

        private void showImage(System.Drawing.Image img)
        {
            pbox.Image = img;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pbox = new System.Windows.Forms.PictureBox();
            this.lblText = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pbox)).BeginInit();
            this.SuspendLayout();
            // 
            // pbox
            // 
            this.pbox.Location = new System.Drawing.Point(0, 0);
            this.pbox.Name = "pbox";
            this.pbox.Size = new System.Drawing.Size(190, 20);
            this.pbox.TabIndex = 0;
            this.pbox.TabStop = false;
            // 
            // lblText
            // 
            this.lblText.Location = new System.Drawing.Point(0, 20);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(190, 20);
            this.lblText.TabIndex = 1;
            this.lblText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ctlPasswordMeter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.pbox);
            this.MaximumSize = new System.Drawing.Size(190, 40);
            this.MinimumSize = new System.Drawing.Size(190, 40);
            this.Name = "ctlPasswordMeter";
            this.Size = new System.Drawing.Size(190, 40);
            ((System.ComponentModel.ISupportInitialize)(this.pbox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
