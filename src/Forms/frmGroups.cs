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
    /// Adds, renames and deletes groups, in DataController.DB.Data itself. A changed name is
    /// applied when another group is chosen, a group is added, or OK is clicked; Cancel drops only
    /// the name not yet applied. The caller saves.
    /// </summary>
    public partial class frmGroups : Form
    {
        #region Variables

        private readonly MSecureData data = DataController.DB.Data;

        /// <summary>The group shown; null for a new one not yet added.</summary>
        private MGroup original;

        private bool filling;

        #endregion

        public frmGroups()
        {
            InitializeComponent();
            showFirst();
        }

        /// <summary>
        /// True when a change was applied to the vault, which must then be saved.
        /// </summary>
        public bool GroupIsChanged { get; private set; }

        #region Methods

        private void showFirst()
        {
            MGroup first = data.Groups.FirstOrDefault();
            fillGroups(first);
            showGroup(first);
        }

        private void fillGroups(MGroup select)
        {
            filling = true;
            lstGroups.Items.Clear();
            lstGroups.Items.AddRange(data.Groups.ToArray());
            lstGroups.SelectedItem = select;
            filling = false;
        }

        private void showGroup(MGroup group)
        {
            original = group;
            txtName.Text = group == null ? string.Empty : group.Name;
        }

        /// <summary>
        /// Writes the shown name to the vault. Gives false, after a warning, when the name is empty
        /// or taken. A new group without a name is dropped.
        /// </summary>
        private bool applyGroup()
        {
            string name = txtName.Text.Trim();
            if (original == null && name.Length == 0)
            {
                return true;
            }
            if (name.Length == 0 || data.Groups.Exists(g => g != original && g.Name == name) || name == Constants.kGroupsShowAll || name == Constants.kUnassignedGroup)
            {
                MShow.Warning(Localization.You_must_supply_a_unique_name_for_this_group);
                return false;
            }
            if (original != null && original.Name == name)
            {
                return true;
            }
            if (original == null)
            {
                original = new MGroup();
                data.AddGroup(original);
            }
            original.Name = name;
            original.ModDate = DateTime.Now;
            GroupIsChanged = true;
            return true;
        }

        #endregion

        #region Event handlers

        private void lstGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (filling)
            {
                return;
            }
            MGroup next = lstGroups.SelectedItem as MGroup;
            if (applyGroup())
            {
                fillGroups(next);
                showGroup(next);
            }
            else
            {
                fillGroups(original);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (applyGroup())
            {
                fillGroups(null);
                showGroup(null);
                txtName.Focus();
            }
        }

        /// <summary>
        /// Asks first; the group leaves a deletion marker and its records become unassigned.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (original != null)
            {
                if (MShow.Question(Localization.Are_you_sure_you_want_to_delete_this_group, Localization.Confirm_Delete) != DialogResult.Yes)
                {
                    return;
                }
                data.DeleteGroup(original);
                GroupIsChanged = true;
            }
            showFirst();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (applyGroup())
            {
                DialogResult = DialogResult.OK;
            }
        }

        #endregion
    }
}
