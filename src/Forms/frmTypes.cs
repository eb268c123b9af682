using System;
using System.Linq;
using System.Windows.Forms;
using galmeRo.mSecure.Controllers;
using galmeRo.mSecure.Model;
using galmeRo.mSecure.Resources.Localization;
using galmeRo.mSecure.Utilities;

namespace galmeRo.mSecure.Forms
{
    /// <summary>
    /// Adds, renames and deletes types and edits their fields, in DataController.DB.Data itself.
    /// The shown type's edits are applied when another type is chosen, a type is added, or OK is
    /// clicked; Cancel drops only the edits not yet applied. The caller saves.
    /// </summary>
    public partial class frmTypes : Form
    {
        #region Variables

        private readonly MSecureData data = DataController.DB.Data;

        /// <summary>The type shown; null for a new one not yet added.</summary>
        private MType original;

        /// <summary>
        /// The ID for the next added field. It starts above the shown type's IDs, so a field that
        /// replaces a removed one never takes over the removed one's values.
        /// </summary>
        private int nextFieldID;

        private bool filling;

        #endregion

        public frmTypes()
        {
            InitializeComponent();
            colType.Items.AddRange(MTypeField.MSFormats.ToArray());
            showFirst();
        }

        /// <summary>
        /// The number of changes applied to the vault; more than 0 means it must be saved.
        /// </summary>
        public int TypeIsChanged { get; private set; }

        #region Methods

        private void showFirst()
        {
            MType first = data.Types.FirstOrDefault();
            fillTypes(first);
            showType(first);
        }

        private void fillTypes(MType select)
        {
            filling = true;
            lstTypes.Items.Clear();
            lstTypes.Items.AddRange(data.Types.ToArray());
            lstTypes.SelectedItem = select;
            filling = false;
        }

        private void showType(MType type)
        {
            original = type;
            nextFieldID = type == null ? 1 : type.GetNewFieldID();
            txtName.Text = type == null ? string.Empty : type.Name;
            grdFields.Rows.Clear();
            if (type != null)
            {
                foreach (MTypeField field in type.Fields)
                {
                    addRow(field.ID, field.Name, field.FieldTypeText, field.Sensitive, field.ShowInMain);
                }
            }
        }

        private int addRow(int id, string name, string fieldType, bool sensitive, bool showInMain)
        {
            int index = grdFields.Rows.Add(name, fieldType, sensitive, showInMain);
            grdFields.Rows[index].Tag = id;
            return index;
        }

        /// <summary>
        /// Writes the shown type's edits to the vault. Gives false, after a warning, when a name is
        /// missing or taken. A new type without a name or fields is dropped.
        /// </summary>
        private bool applyType()
        {
            grdFields.EndEdit();
            string name = txtName.Text.Trim();
            if (original == null && name.Length == 0 && grdFields.Rows.Count == 0)
            {
                return true;
            }
            if (name.Length == 0)
            {
                MShow.Warning(Localization.You_must_supply_a_name_for_this_type);
                return false;
            }
            if (data.Types.Exists(t => t != original && t.Name == name) || name == Constants.kTypeShowAll || name == Constants.kUnassignedType)
            {
                MShow.Warning(Localization.You_must_supply_a_unique_name_for_this_type);
                return false;
            }

            MType edit = new MType { TypeID = original == null ? 0 : original.TypeID, Name = name, Icon = original == null ? string.Empty : original.Icon };
            foreach (DataGridViewRow row in grdFields.Rows)
            {
                string fieldName = Convert.ToString(row.Cells[0].Value).Trim();
                if (fieldName.Length == 0)
                {
                    MShow.Warning(Localization.You_must_supply_a_name_for_each_field);
                    return false;
                }
                edit.AddField(new MTypeField(fieldName, Convert.ToBoolean(row.Cells[2].Value), (string)row.Cells[1].Value) { ID = (int)row.Tag, ShowInMain = Convert.ToBoolean(row.Cells[3].Value) });
            }

            if (original != null && MType.IsEqualsExceptModDate(original, edit) &&
                original.Fields.Select(f => f.ShowInMain).SequenceEqual(edit.Fields.Select(f => f.ShowInMain)))
            {
                return true;
            }
            edit.ModDate = DateTime.Now;
            if (original == null)
            {
                data.AddType(edit);
                original = edit;
            }
            else
            {
                // Records keep their values by field ID: new fields come in empty, removed ones go.
                if (original.HasNewOrder(edit))
                {
                    foreach (MRecord record in data.Records.Where(r => r.TypeID == original.TypeID))
                    {
                        record.Reorder(edit);
                        record.ModDate = edit.ModDate;
                    }
                }
                original.CopyFrom(edit);
            }
            TypeIsChanged++;
            return true;
        }

        private void moveField(int step)
        {
            DataGridViewRow row = grdFields.CurrentRow;
            if (row == null || row.Index + step < 0 || row.Index + step >= grdFields.Rows.Count)
            {
                return;
            }
            grdFields.EndEdit();
            int index = row.Index + step;
            grdFields.Rows.Remove(row);
            grdFields.Rows.Insert(index, row);
            grdFields.CurrentCell = row.Cells[0];
        }

        #endregion

        #region Event handlers

        private void lstTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (filling)
            {
                return;
            }
            MType next = lstTypes.SelectedItem as MType;
            if (applyType())
            {
                fillTypes(next);
                showType(next);
            }
            else
            {
                fillTypes(original);
            }
        }

        private void btnAddType_Click(object sender, EventArgs e)
        {
            if (applyType())
            {
                fillTypes(null);
                showType(null);
                txtName.Focus();
            }
        }

        /// <summary>
        /// Asks first; the type leaves a deletion marker and its records become unassigned.
        /// </summary>
        private void btnDeleteType_Click(object sender, EventArgs e)
        {
            if (original != null)
            {
                if (MShow.Question(Localization.Are_you_sure_you_want_to_delete_this_type, Localization.Confirm_Delete) != DialogResult.Yes)
                {
                    return;
                }
                data.DeleteType(original);
                TypeIsChanged++;
            }
            showFirst();
        }

        private void btnAddField_Click(object sender, EventArgs e)
        {
            int index = addRow(nextFieldID++, string.Empty, MTypeField.MSFormats[MTypeField.CONST_TYPE_Text_Field], false, true);
            grdFields.CurrentCell = grdFields.Rows[index].Cells[0];
            grdFields.BeginEdit(true);
        }

        private void btnRemoveField_Click(object sender, EventArgs e)
        {
            if (grdFields.CurrentRow != null)
            {
                grdFields.EndEdit();
                grdFields.Rows.Remove(grdFields.CurrentRow);
            }
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            moveField(-1);
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            moveField(1);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (applyType())
            {
                DialogResult = DialogResult.OK;
            }
        }

        #endregion
    }
}
