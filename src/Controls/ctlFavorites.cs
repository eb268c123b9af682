/*
 * A strip with a localized favorites label and a close button; clicking the button raises
 * CloseFavoritesBarEvent, and whatever turns the filter off lives in the subscriber.
 */
using System;
using System.Windows.Forms;
using galmeRo.mSecure.Resources.Localization;

namespace galmeRo.mSecure.Controls
{
    /// <summary>
    /// The bar shown above the grid while only favorites are listed; its close button turns the
    /// favorites filter off.
    /// </summary>
    public class ctlFavorites : UserControl
    {
        private System.ComponentModel.IContainer components;
        private Label lblFavorites;
        internal Button btnClose;

        public event EventHandler CloseFavoritesBarEvent;

        public ctlFavorites()
        {
            InitializeComponent();
            // The label exists only after InitializeComponent, so its text can be set only here,
            // from the localized resources.
            lblFavorites.Text = Localization.GName_Favorites;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // With no subscriber a click does nothing; the event always carries EventArgs.Empty.
            if (CloseFavoritesBarEvent != null)
            {
                CloseFavoritesBarEvent(this, EventArgs.Empty);
            }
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
            this.lblFavorites = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblFavorites
            // 
            this.lblFavorites.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblFavorites.Image = galmeRo.mSecure.Properties.Resources.favoritesIconOn;
            this.lblFavorites.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblFavorites.Name = "lblFavorites";
            this.lblFavorites.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnClose
            // 
            this.btnClose.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(24, 24);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "X";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // ctlFavorites
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblFavorites);
            this.Controls.Add(this.btnClose);
            this.Name = "ctlFavorites";
            this.Size = new System.Drawing.Size(300, 26);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
