namespace galmeRo.mSecure.Forms
{
    partial class frmTypes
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
            this.lstTypes = new System.Windows.Forms.ListBox();
            this.btnAddType = new System.Windows.Forms.Button();
            this.btnDeleteType = new System.Windows.Forms.Button();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.grdFields = new System.Windows.Forms.DataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colSensitive = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colShow = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.btnAddField = new System.Windows.Forms.Button();
            this.btnRemoveField = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdFields)).BeginInit();
            this.SuspendLayout();
            // 
            // lstTypes
            // 
            this.lstTypes.DisplayMember = "Name";
            this.lstTypes.IntegralHeight = false;
            this.lstTypes.Location = new System.Drawing.Point(12, 12);
            this.lstTypes.Name = "lstTypes";
            this.lstTypes.Size = new System.Drawing.Size(170, 290);
            this.lstTypes.SelectedIndexChanged += new System.EventHandler(this.lstTypes_SelectedIndexChanged);
            // 
            // btnAddType
            // 
            this.btnAddType.Location = new System.Drawing.Point(12, 308);
            this.btnAddType.Name = "btnAddType";
            this.btnAddType.Size = new System.Drawing.Size(82, 23);
            this.btnAddType.Text = galmeRo.mSecure.Resources.Localization.Localization.Add_Type;
            this.btnAddType.Click += new System.EventHandler(this.btnAddType_Click);
            // 
            // btnDeleteType
            // 
            this.btnDeleteType.Location = new System.Drawing.Point(100, 308);
            this.btnDeleteType.Name = "btnDeleteType";
            this.btnDeleteType.Size = new System.Drawing.Size(82, 23);
            this.btnDeleteType.Text = "Delete";
            this.btnDeleteType.Click += new System.EventHandler(this.btnDeleteType_Click);
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(195, 15);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(60, 20);
            this.lblName.Text = "Name";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(260, 12);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(348, 20);
            // 
            // grdFields
            // 
            this.grdFields.AllowUserToAddRows = false;
            this.grdFields.AllowUserToDeleteRows = false;
            this.grdFields.AllowUserToResizeRows = false;
            this.grdFields.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grdFields.BackgroundColor = System.Drawing.SystemColors.Window;
            this.grdFields.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.colName, this.colType, this.colSensitive, this.colShow });
            this.grdFields.Location = new System.Drawing.Point(195, 40);
            this.grdFields.MultiSelect = false;
            this.grdFields.Name = "grdFields";
            this.grdFields.RowHeadersVisible = false;
            this.grdFields.Size = new System.Drawing.Size(413, 262);
            // 
            // colName
            // 
            this.colName.HeaderText = "Field";
            this.colName.Name = "colName";
            this.colName.FillWeight = 150F;
            // 
            // colType
            // 
            this.colType.HeaderText = "Field Type";
            this.colType.Name = "colType";
            this.colType.FillWeight = 120F;
            // 
            // colSensitive
            // 
            this.colSensitive.HeaderText = "Sensitive";
            this.colSensitive.Name = "colSensitive";
            this.colSensitive.FillWeight = 65F;
            // 
            // colShow
            // 
            this.colShow.HeaderText = "In List";
            this.colShow.Name = "colShow";
            this.colShow.FillWeight = 55F;
            // 
            // btnAddField
            // 
            this.btnAddField.Location = new System.Drawing.Point(195, 308);
            this.btnAddField.Name = "btnAddField";
            this.btnAddField.Size = new System.Drawing.Size(90, 23);
            this.btnAddField.Text = "Add Field";
            this.btnAddField.Click += new System.EventHandler(this.btnAddField_Click);
            // 
            // btnRemoveField
            // 
            this.btnRemoveField.Location = new System.Drawing.Point(291, 308);
            this.btnRemoveField.Name = "btnRemoveField";
            this.btnRemoveField.Size = new System.Drawing.Size(90, 23);
            this.btnRemoveField.Text = "Remove Field";
            this.btnRemoveField.Click += new System.EventHandler(this.btnRemoveField_Click);
            // 
            // btnUp
            // 
            this.btnUp.Location = new System.Drawing.Point(387, 308);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(60, 23);
            this.btnUp.Text = "Up";
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.Location = new System.Drawing.Point(453, 308);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(60, 23);
            this.btnDown.Text = "Down";
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(452, 342);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = galmeRo.mSecure.Resources.Localization.Localization.OK;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(533, 342);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "Cancel";
            // 
            // frmTypes
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(620, 377);
            this.Controls.Add(this.lstTypes);
            this.Controls.Add(this.btnAddType);
            this.Controls.Add(this.btnDeleteType);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.grdFields);
            this.Controls.Add(this.btnAddField);
            this.Controls.Add(this.btnRemoveField);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTypes";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = galmeRo.mSecure.Resources.Localization.Localization.Types;
            ((System.ComponentModel.ISupportInitialize)(this.grdFields)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        internal System.Windows.Forms.ListBox lstTypes;
        internal System.Windows.Forms.Button btnAddType;
        internal System.Windows.Forms.Button btnDeleteType;
        internal System.Windows.Forms.Label lblName;
        internal System.Windows.Forms.TextBox txtName;
        internal System.Windows.Forms.DataGridView grdFields;
        internal System.Windows.Forms.DataGridViewTextBoxColumn colName;
        internal System.Windows.Forms.DataGridViewComboBoxColumn colType;
        internal System.Windows.Forms.DataGridViewCheckBoxColumn colSensitive;
        internal System.Windows.Forms.DataGridViewCheckBoxColumn colShow;
        internal System.Windows.Forms.Button btnAddField;
        internal System.Windows.Forms.Button btnRemoveField;
        internal System.Windows.Forms.Button btnUp;
        internal System.Windows.Forms.Button btnDown;
        internal System.Windows.Forms.Button btnOK;
        internal System.Windows.Forms.Button btnCancel;
    }
}
