/*
 * Lets the user choose five fonts and keeps the choices in working fields until OK writes them
 * back. The constructor copies the current fonts from DataController.DB.Settings into these
 * fields, then shows each font on its label. Each font button opens a font dialog that starts on
 * that field's font, and changes the field and label only if the dialog is accepted. Reset swaps
 * in built-in defaults without saving. Only the OK click calls saveSettings, and Cancel closes the
 * form with the settings unchanged.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using galmeRo.mSecure.Controllers;
using galmeRo.mSecure.Utilities;

namespace galmeRo.mSecure.Forms
{
	public class FontsForm : Form
	{
		#region Variables

		/// <summary>
		/// These are working copies of the chosen fonts, and nothing reaches the shared settings
		/// until saveSettings runs.
		/// </summary>
		private Font gridFont;
		private Font descriptionFont;
		private Font detailFieldFont;
		private Font detailValueFont;
		private Font printFont;

		#endregion

		#region Components

		private System.ComponentModel.IContainer components;
		private Label lblGridFont;
		private Label lblDescriptionFont;
		private Label lblDetailFieldFont;
		private Label lblDetailValueFont;
		private Button btnCancel;
		private Button btnOK;
		private Button btnReset;
		private Button btnGridFont;
		private Button btnDescriptionFont;
		private Button btnDetailFieldFont;
		private Button btnDetailValueFont;
		private ToolTip toolTips;
		private Button btnPrintFont;
		private Label lblPrintFont;

		#endregion

		#region Constructors

		public FontsForm()
		{
			InitializeComponent();

			// The fields must be loaded before fillLabels runs, because fillLabel calls ToString
			// on each font and would fail on a null one.
			loadSettings();
			fillLabels();
		}

		#endregion

		#region Methods

		private void fillLabels()
		{
			fillLabel(lblGridFont, gridFont);
			fillLabel(lblDescriptionFont, descriptionFont);
			fillLabel(lblDetailFieldFont, detailFieldFont);
			fillLabel(lblDetailValueFont, detailValueFont);
			fillLabel(lblPrintFont, printFont);
		}

		private void loadSettings()
		{
			DBSettings dbSettings = DataController.DB.Settings;

			gridFont = dbSettings.GridFont;
			descriptionFont = dbSettings.DescriptionFont;
			detailFieldFont = dbSettings.DetailFieldFont;
			detailValueFont = dbSettings.DetailValueFont;
			printFont = dbSettings.PrintFont;
		}

		private void saveSettings()
		{
			DBSettings dbSettings = DataController.DB.Settings;

			dbSettings.GridFont = gridFont;
			dbSettings.DescriptionFont = descriptionFont;
			dbSettings.DetailFieldFont = detailFieldFont;
			dbSettings.DetailValueFont = detailValueFont;
			dbSettings.PrintFont = printFont;
		}

		/// <summary>
		/// Returns the font picked in a dialog that opens on f, or null for any result other than
		/// OK, so callers keep their old font.
		/// </summary>
		private Font getFont(Font f)
		{
			using (FontDialog fd = new FontDialog())
			{
				fd.Font = f;

				if (fd.ShowDialog() == DialogResult.OK)
					return fd.Font;
				else
					return null;
			}
		}

		private void fillLabel(Label label, Font f)
		{
			label.Font = f;
			// The tooltip holds the font's ToString text, so its family, size and style can be
			// read on hover.
			toolTips.SetToolTip(label, f.ToString());
		}

		#endregion

		#region Event Methods

		/// <summary>
		/// btnOK also has DialogResult OK, so the form closes after this handler saves.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			saveSettings();
		}

		private void btnReset_Click(object sender, EventArgs e)
		{
			gridFont = new Font(@"Microsoft Sans Serif", 8);
			descriptionFont = new Font(@"Microsoft Sans Serif", 12, FontStyle.Bold);
			detailFieldFont = new Font(@"Microsoft Sans Serif", 10, FontStyle.Bold);
			// After a reset, both detail fonts refer to the same Font instance.
			detailValueFont = detailFieldFont;
			printFont = new Font(@"Arial", 12);

			fillLabels();
		}

		private void btnGridFont_Click(object sender, EventArgs e)
		{
			Font temp = getFont(gridFont);
			if (temp != null)
			{
				gridFont = temp;
				fillLabel(lblGridFont, temp);
			}
		}

		private void btnDescriptionFont_Click(object sender, EventArgs e)
		{
			Font temp = getFont(descriptionFont);
			if (temp != null)
			{
				descriptionFont = temp;
				fillLabel(lblDescriptionFont, temp);
			}
		}

		private void btnDetailFieldFont_Click(object sender, EventArgs e)
		{
			Font temp = getFont(detailFieldFont);
			if (temp != null)
			{
				detailFieldFont = temp;
				fillLabel(lblDetailFieldFont, temp);
			}
		}

		private void btnDetailValueFont_Click(object sender, EventArgs e)
		{
			Font temp = getFont(detailValueFont);
			if (temp != null)
			{
				detailValueFont = temp;
				fillLabel(lblDetailValueFont, temp);
			}
		}

		private void btnPrintFont_Click(object sender, EventArgs e)
		{
			Font temp = getFont(printFont);
			if (temp != null)
			{
				printFont = temp;
				fillLabel(lblPrintFont, temp);
			}
		}

		private void FontsForm_Load(object sender, EventArgs e)
		{

		}

		#endregion

		#region Windows Form Designer Controls

		/// <summary>
		/// The tooltip was created with components as its container, so disposing components
		/// releases it with the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FontsForm));
			this.lblGridFont = new System.Windows.Forms.Label();
			this.lblDescriptionFont = new System.Windows.Forms.Label();
			this.lblDetailFieldFont = new System.Windows.Forms.Label();
			this.lblDetailValueFont = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnReset = new System.Windows.Forms.Button();
			this.btnGridFont = new System.Windows.Forms.Button();
			this.btnDescriptionFont = new System.Windows.Forms.Button();
			this.btnDetailFieldFont = new System.Windows.Forms.Button();
			this.btnDetailValueFont = new System.Windows.Forms.Button();
			this.toolTips = new System.Windows.Forms.ToolTip(this.components);
			this.btnPrintFont = new System.Windows.Forms.Button();
			this.lblPrintFont = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblGridFont
			// 
			resources.ApplyResources(this.lblGridFont, "lblGridFont");
			this.lblGridFont.Name = "lblGridFont";
			// 
			// lblDescriptionFont
			// 
			resources.ApplyResources(this.lblDescriptionFont, "lblDescriptionFont");
			this.lblDescriptionFont.Name = "lblDescriptionFont";
			// 
			// lblDetailFieldFont
			// 
			resources.ApplyResources(this.lblDetailFieldFont, "lblDetailFieldFont");
			this.lblDetailFieldFont.Name = "lblDetailFieldFont";
			// 
			// lblDetailValueFont
			// 
			resources.ApplyResources(this.lblDetailValueFont, "lblDetailValueFont");
			this.lblDetailValueFont.Name = "lblDetailValueFont";
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnReset
			// 
			resources.ApplyResources(this.btnReset, "btnReset");
			this.btnReset.Name = "btnReset";
			this.btnReset.UseVisualStyleBackColor = true;
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			// 
			// btnGridFont
			// 
			resources.ApplyResources(this.btnGridFont, "btnGridFont");
			this.btnGridFont.Name = "btnGridFont";
			this.btnGridFont.UseVisualStyleBackColor = true;
			this.btnGridFont.Click += new System.EventHandler(this.btnGridFont_Click);
			// 
			// btnDescriptionFont
			// 
			resources.ApplyResources(this.btnDescriptionFont, "btnDescriptionFont");
			this.btnDescriptionFont.Name = "btnDescriptionFont";
			this.btnDescriptionFont.UseVisualStyleBackColor = true;
			this.btnDescriptionFont.Click += new System.EventHandler(this.btnDescriptionFont_Click);
			// 
			// btnDetailFieldFont
			// 
			resources.ApplyResources(this.btnDetailFieldFont, "btnDetailFieldFont");
			this.btnDetailFieldFont.Name = "btnDetailFieldFont";
			this.btnDetailFieldFont.UseVisualStyleBackColor = true;
			this.btnDetailFieldFont.Click += new System.EventHandler(this.btnDetailFieldFont_Click);
			// 
			// btnDetailValueFont
			// 
			resources.ApplyResources(this.btnDetailValueFont, "btnDetailValueFont");
			this.btnDetailValueFont.Name = "btnDetailValueFont";
			this.btnDetailValueFont.UseVisualStyleBackColor = true;
			this.btnDetailValueFont.Click += new System.EventHandler(this.btnDetailValueFont_Click);
			// 
			// btnPrintFont
			// 
			resources.ApplyResources(this.btnPrintFont, "btnPrintFont");
			this.btnPrintFont.Name = "btnPrintFont";
			this.btnPrintFont.UseVisualStyleBackColor = true;
			this.btnPrintFont.Click += new System.EventHandler(this.btnPrintFont_Click);
			// 
			// lblPrintFont
			// 
			resources.ApplyResources(this.lblPrintFont, "lblPrintFont");
			this.lblPrintFont.Name = "lblPrintFont";
			// 
			// FontsForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.btnPrintFont);
			this.Controls.Add(this.lblPrintFont);
			this.Controls.Add(this.btnDetailValueFont);
			this.Controls.Add(this.btnDetailFieldFont);
			this.Controls.Add(this.btnDescriptionFont);
			this.Controls.Add(this.btnGridFont);
			this.Controls.Add(this.btnReset);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lblDetailValueFont);
			this.Controls.Add(this.lblDetailFieldFont);
			this.Controls.Add(this.lblDescriptionFont);
			this.Controls.Add(this.lblGridFont);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "FontsForm";
			this.Load += new System.EventHandler(this.FontsForm_Load);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
