using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using galmeRo.mSecure.Controllers;
using galmeRo.mSecure.Model;
using galmeRo.mSecure.Resources.Localization;
using galmeRo.mSecure.Utilities;

namespace galmeRo.mSecure.Forms
{
    /// <summary>
    /// Adds or edits one record: its type, group, description, favorite flag, the values of its
    /// type's fields (one row per field, by position) and its note. GetValue returns a new record;
    /// the one given to PutValue is left as it is.
    /// </summary>
    public partial class frmItem : Form
    {
        #region Variables

        /// <summary>The record being edited; null for a new one.</summary>
        private MRecord record;

        /// <summary>The type whose fields are shown.</summary>
        private MType shownType;

        /// <summary>One box per field row; each box's Tag holds the field ID.</summary>
        internal readonly List<TextBox> fieldBoxes = new List<TextBox>();

        #endregion

        #region Constructors

        /// <summary>
        /// Lists the vault's types and groups, each followed by the unassigned one. A new item
        /// starts with the first type and the unassigned group.
        /// </summary>
        public frmItem()
        {
            InitializeComponent();
            MSecureData data = DataController.DB.Data;
            cmbType.Items.AddRange(data.Types.ToArray());
            cmbType.Items.Add(MSecureData.UnassignedType);
            cmbGroup.Items.AddRange(data.Groups.ToArray());
            cmbGroup.Items.Add(MSecureData.UnassignedGroup);
            cmbType.SelectedIndex = 0;
            cmbGroup.SelectedItem = MSecureData.UnassignedGroup;
            Text = Localization.Add_Item;
        }

        #endregion

        #region Public members

        /// <summary>
        /// Selects the type of that name; any other name (the "All Types" filter, "") changes nothing.
        /// </summary>
        public void SetDefaultType(string typeName)
        {
            foreach (MType type in cmbType.Items)
            {
                if (type.Name == typeName)
                {
                    cmbType.SelectedItem = type;
                }
            }
        }

        public void SetDefaultGroup(string groupName)
        {
            foreach (MGroup group in cmbGroup.Items)
            {
                if (group.Name == groupName)
                {
                    cmbGroup.SelectedItem = group;
                }
            }
        }

        /// <summary>
        /// Shows the record to edit; null keeps the form for a new item.
        /// </summary>
        public void PutValue(MRecord value)
        {
            record = value;
            if (value == null)
            {
                return;
            }
            MSecureData data = DataController.DB.Data;
            Text = value.Description;
            txtDescription.Text = value.Description;
            chkFavorite.Checked = value.Favorite;
            txtNote.Text = value.Note;
            cmbGroup.SelectedItem = data.findGroupByID(value.GroupID) ?? MSecureData.UnassignedGroup;
            shownType = data.findTypeByID(value.TypeID) ?? MSecureData.UnassignedType;
            showFields(value.Fields.ConvertAll(f => f.Value), value.Fields.ConvertAll(f => f.FieldID));
            cmbType.SelectedItem = shownType;
        }

        /// <summary>
        /// A new record holding the form's values. An edited record's ID, icon, attachments and
        /// ModDate carry over; a new one has RecordID 0.
        /// </summary>
        public MRecord GetValue()
        {
            MRecord value = new MRecord();
            if (record != null)
            {
                value.CopyFrom(record);
            }
            value.TypeID = shownType.TypeID;
            value.GroupID = ((MGroup)cmbGroup.SelectedItem).GroupID;
            value.Description = txtDescription.Text;
            value.Favorite = chkFavorite.Checked;
            value.Note = txtNote.Text;
            value.Fields = fieldBoxes.ConvertAll(b => new MRecordField((int)b.Tag, b.Text));
            return value;
        }

        #endregion

        #region Fields

        /// <summary>
        /// One row per field of the shown type, filled by position from values. The unassigned type
        /// has no fields, so it shows every value as "Field n" and keeps its ID.
        /// </summary>
        private void showFields(List<string> values, List<int> ids)
        {
            bool loose = shownType == MSecureData.UnassignedType;
            int count = loose ? values.Count : shownType.Fields.Count;
            pnlFields.Controls.Clear();
            fieldBoxes.Clear();
            // Rows line up with the controls above, whatever the scaling made of them.
            int left = cmbType.Left - pnlFields.Left;
            int height = txtDescription.Height + 6;
            for (int i = 0; i < count; i++)
            {
                MTypeField field = loose ? null : shownType.Fields[i];
                Label label = new Label();
                label.Text = loose ? string.Format(Localization.Field_0, i + 1) : field.Name;
                label.Location = new Point(0, 3 + i * height);
                label.Size = new Size(left - 5, height - 6);
                label.AutoEllipsis = true;
                label.UseMnemonic = false;
                TextBox box = new TextBox();
                box.Location = new Point(left, i * height);
                box.Width = cmbType.Width - SystemInformation.VerticalScrollBarWidth;
                box.Text = i < values.Count ? values[i] : string.Empty;
                box.Tag = loose ? ids[i] : field.ID;
                pnlFields.Controls.Add(label);
                pnlFields.Controls.Add(box);
                fieldBoxes.Add(box);
            }
            maskFields();
        }

        private void maskFields()
        {
            for (int i = 0; i < fieldBoxes.Count; i++)
            {
                bool sensitive = i < shownType.Fields.Count && shownType.Fields[i].Sensitive;
                fieldBoxes[i].PasswordChar = (sensitive && !chkShow.Checked) ? '*' : '\0';
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Keeps the values by position. When values would be lost because the new type has fewer
        /// fields, asks first; No keeps the old type.
        /// </summary>
        private void cmbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            MType type = cmbType.SelectedItem as MType;
            if (type == null || type == shownType)
            {
                return;
            }
            List<string> values = fieldBoxes.ConvertAll(b => b.Text);
            List<int> ids = fieldBoxes.ConvertAll(b => (int)b.Tag);
            if (type != MSecureData.UnassignedType && values.Skip(type.Fields.Count).Any(v => v.Length > 0)
                && MShow.Question(Localization.This_type_has_fewer_fields_than_prevoius, Localization.Type_changing) != DialogResult.Yes)
            {
                cmbType.SelectedItem = shownType;
                return;
            }
            shownType = type;
            showFields(values, ids);
        }

        private void chkShow_CheckedChanged(object sender, EventArgs e)
        {
            maskFields();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (txtDescription.Text.Trim().Length == 0)
            {
                MShow.Warning(Localization.You_must_supply_description_for_the_item);
                return;
            }
            DialogResult = DialogResult.OK;
        }

        #endregion
    }
}
