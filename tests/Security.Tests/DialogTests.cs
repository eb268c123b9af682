/*
 * Drives the item, types, groups and password dialogs without showing them modally. Each test
 * builds a fresh vault with newVault, opens a form with Show, sets its controls and clicks its
 * buttons, and answers any message box through answered. The asserts check both the form's result
 * and the vault's model, such as field values moved by position, deleted-type lists, and the
 * unassigned type or group taking over orphaned records.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using galmeRo.mSecure.Controllers;
using galmeRo.mSecure.Forms;
using galmeRo.mSecure.Forms.Passwords;
using galmeRo.mSecure.Model;
using galmeRo.mSecure.Resources.Localization;
using galmeRo.mSecure.Utilities;
using Xunit;

namespace galmeRo.mSecure.Tests
{
    public class DialogTests
    {
        private readonly string folder = TestEnvironment.NewFolder();

        /// <summary>
        /// Runs the action; a message box it shows is answered with the result. Gives the box's
        /// caption, or null when none was shown.
        /// </summary>
        private static string answered(DialogResult result, Action action)
        {
            // Modal.Answer yields the captions of the boxes shown while the action ran;
            // FirstOrDefault keeps the first caption, or null when no box appeared.
            return Modal.Answer(action, result).FirstOrDefault();
        }

        private MSecureData newVault()
        {
            // The tests rely on the new vault's default content: a type with more than two fields
            // whose second field is sensitive, a one-field type, a five-field type, and the
            // Business and Personal groups.
            DataController.CreateNewDB(Path.Combine(folder, "x.mscw"));
            return DataController.DB.Data;
        }

        [Fact]
        public void ItemDialogMakesANewRecordAndKeepsValuesByPositionOnATypeChange()
        {
            MSecureData data = newVault();
            MType login = data.Types.First(t => t.Fields.Count > 2 && t.Fields[1].Sensitive);
            MType fewer = data.Types.First(t => t.Fields.Count == 1);
            MRecord record;
            using (frmItem form = new frmItem())
            {
                form.SetDefaultType(login.Name);
                form.SetDefaultGroup(Constants.kPersonalGroup);
                // PutValue(null) starts a new record using the type and group set just before it.
                form.PutValue(null);
                form.Show();
                // The sensitive second field is masked with '*', and checking chkShow clears the
                // mask to '\0'.
                Assert.Equal('*', form.fieldBoxes[1].PasswordChar);
                form.chkShow.Checked = true;
                Assert.Equal('\0', form.fieldBoxes[1].PasswordChar);
                for (int i = 0; i < form.fieldBoxes.Count; i++)
                {
                    form.fieldBoxes[i].Text = "v" + i;
                }
                // The first OK is refused while the description is still empty: a Warning box
                // appears and DialogResult stays None, so the dialog would stay open.
                Assert.Equal(Localization.Warning, answered(DialogResult.OK, form.btnOK.PerformClick));
                Assert.Equal(DialogResult.None, form.DialogResult);
                form.txtDescription.Text = "Bank";
                form.txtNote.Text = "line 1" + Environment.NewLine + "line 2";
                form.btnOK.PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                record = form.GetValue();
            }
            // A record made by the dialog has RecordID 0 until the vault takes it.
            Assert.Equal(0, record.RecordID);
            Assert.Equal(new[] { login.TypeID, Constants.kPersonalGroupID }, new[] { record.TypeID, record.GroupID });
            // The record holds one field per type field, in the type's order.
            Assert.Equal(login.Fields.Select(f => f.ID), record.Fields.Select(f => f.FieldID));
            Assert.Equal("v1", record.Fields[1].Value);
            data.AddRecord(record);

            using (frmItem form = new frmItem())
            {
                form.PutValue(record);
                form.Show();
                Assert.True(MRecord.IsEqualExceptModDate(form.GetValue(), record));
                // Answering No to the type-change question puts the old type back and keeps one
                // box per field of the old type.
                Assert.Equal(Localization.Type_changing, answered(DialogResult.No, () => form.cmbType.SelectedItem = fewer));
                Assert.Same(login, form.cmbType.SelectedItem);
                Assert.Equal(login.Fields.Count, form.fieldBoxes.Count);
                answered(DialogResult.Yes, () => form.cmbType.SelectedItem = fewer);
                form.btnOK.PerformClick();
                MRecord changed = form.GetValue();
                Assert.Equal(record.RecordID, changed.RecordID);
                Assert.Equal(fewer.TypeID, changed.TypeID);
                // Values move by position: the one-field type keeps the first box's value, "v0".
                Assert.Equal(fewer.Fields[0].ID, changed.Fields.Single().FieldID);
                Assert.Equal("v0", changed.Fields.Single().Value);
                // The record passed to PutValue is unchanged, so GetValue returns a separate
                // record.
                Assert.Equal("v1", record.Fields[1].Value);
            }
        }

        [Fact]
        public void TypesDialogReordersFieldsByIDAddsAndDeletesTypes()
        {
            MSecureData data = newVault();
            // The expected values show that the field IDs here are 1 to 5, so each value names its
            // own field.
            MType type = data.Types.First(t => t.Fields.Count == 5);
            MRecord record = new MRecord { TypeID = type.TypeID, Description = "r" };
            type.Fields.ForEach(f => record.AddField(f.ID, "v" + f.ID));
            data.AddRecord(record);
            using (frmTypes form = new frmTypes())
            {
                form.Show();
                form.lstTypes.SelectedItem = type;
                // Row 3 (ID 4) moves up above ID 3, and row 4 (ID 5) is removed. A new empty field
                // named Extra takes its place, so the order becomes 1, 2, 4, 3, new and the
                // record's values become v1, v2, v4, v3 and "".
                form.grdFields.CurrentCell = form.grdFields.Rows[3].Cells[0];
                form.btnUp.PerformClick();
                form.grdFields.CurrentCell = form.grdFields.Rows[4].Cells[0];
                form.btnRemoveField.PerformClick();
                form.btnAddField.PerformClick();
                // EndEdit commits the new grid row before its cell is written.
                form.grdFields.EndEdit();
                form.grdFields.Rows[4].Cells[0].Value = "Extra";
                form.txtName.Text = "Renamed";

                form.btnAddType.PerformClick();
                form.txtName.Text = "Pets";
                form.btnAddField.PerformClick();
                form.grdFields.EndEdit();
                // OK is refused with a Warning while the new type's only field has no name.
                Assert.Equal(Localization.Warning, answered(DialogResult.OK, form.btnOK.PerformClick));
                form.grdFields.Rows[0].Cells[0].Value = "Pet name";
                form.btnOK.PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.True(form.TypeIsChanged > 0);
            }
            Assert.Equal("Renamed", type.Name);
            Assert.True(type.ModDate > DateTime.Now.AddMinutes(-1));
            Assert.Equal(new[] { "v1", "v2", "v4", "v3", "" }, record.Fields.Select(f => f.Value));
            Assert.Equal(type.Fields.Select(f => f.ID), record.Fields.Select(f => f.FieldID));
            MType pets = data.findTypeByName("Pets");
            // A new type gets an ID above every existing one.
            Assert.True(pets.TypeID > data.Types.Where(t => t != pets).Max(t => t.TypeID));
            Assert.Equal("Pet name", pets.Fields.Single().Name);

            using (frmTypes form = new frmTypes())
            {
                form.Show();
                form.lstTypes.SelectedItem = type;
                // Answering No to Confirm_Delete keeps the type and leaves TypeIsChanged at 0.
                Assert.Equal(Localization.Confirm_Delete, answered(DialogResult.No, form.btnDeleteType.PerformClick));
                Assert.Contains(type, data.Types);
                Assert.Equal(0, form.TypeIsChanged);
                answered(DialogResult.Yes, form.btnDeleteType.PerformClick);
            }
            Assert.DoesNotContain(type, data.Types);
            // The deleted type's ID goes to DeletedTypesList, and its record moves to the
            // unassigned type.
            Assert.Equal(type.TypeID, data.DeletedTypesList.Single().ID);
            Assert.Equal(MSecureData.UnassignedType.TypeID, record.TypeID);
        }

        [Fact]
        public void GroupsDialogAddsRenamesAndDeletesGroups()
        {
            MSecureData data = newVault();
            MGroup business = data.findGroupByID(Constants.kBusinessGroupID);
            MRecord record = new MRecord { Description = "r", GroupID = Constants.kPersonalGroupID };
            data.AddRecord(record);
            using (frmGroups form = new frmGroups())
            {
                form.Show();
                form.lstGroups.SelectedItem = business;
                form.txtName.Text = Constants.kPersonalGroup;
                // Clicking Add with the name the Personal group already has shows a Warning.
                Assert.Equal(Localization.Warning, answered(DialogResult.OK, form.btnAdd.PerformClick));
                form.txtName.Text = "Work";
                form.btnAdd.PerformClick();
                form.txtName.Text = "Family";
                form.lstGroups.SelectedItem = data.findGroupByID(Constants.kPersonalGroupID);
                answered(DialogResult.Yes, form.btnDelete.PerformClick);
                Assert.True(form.GroupIsChanged);
            }
            Assert.Equal("Work", business.Name);
            Assert.True(business.ModDate > DateTime.Now.AddMinutes(-1));
            // Only Work (the renamed Business group) and Family remain, in that order, and the
            // record of the deleted Personal group moves to the unassigned group.
            Assert.Equal(new[] { "Work", "Family" }, data.Groups.Select(g => g.Name));
            Assert.Equal(MSecureData.UnassignedGroup.GroupID, record.GroupID);
        }

        [Fact]
        public void PasswordDialogsCheckTheNewPasswordAndTheVaultOpensWithIt()
        {
            newVault();
            using (SetPasswordForm form = new SetPasswordForm())
            {
                form.Show();
                // With no password set yet, the current-password box is hidden.
                Assert.False(form.txtCurrent.Visible);
                form.txtPassword.Text = "abcd";
                form.txtConfirm.Text = "abce";
                form.txtHint.Text = "letters";
                // The password and its confirmation differ, so OK warns and the dialog stays open.
                Assert.Equal(Localization.Warning, answered(DialogResult.OK, form.btnOK.PerformClick));
                Assert.Equal(DialogResult.None, form.DialogResult);
                form.txtConfirm.Text = "abcd";
                form.btnOK.PerformClick();
            }
            // Once the password is set, TryOpen fails without it, but the hint can still be read.
            Assert.False(DataController.TryOpen(Path.Combine(folder, "x.mscw")));
            Assert.Equal("letters", DataController.DB.Hint);
            DataController.Open("abcd");

            using (frmChangeSyncPassword form = new frmChangeSyncPassword("caption", "note"))
            {
                form.Show();
                form.txtPassword.Text = form.txtConfirm.Text = "cloud";
                form.txtHint.Text = "sky";
                form.btnOK.PerformClick();
                // The change-sync dialog hands back the typed password and hint.
                Assert.Equal(new[] { "OK", "cloud", "sky" }, new[] { form.DialogResult.ToString(), form.Password, form.Hint });
            }
            using (frmSetSyncPassword form = new frmSetSyncPassword("sky"))
            {
                form.Show();
                Assert.Equal("sky", form.lblHintText.Text);
                // The set-sync dialog shows the hint it was given, and Reset closes it with Abort.
                form.btnReset.PerformClick();
                Assert.Equal(DialogResult.Abort, form.DialogResult);
            }
        }
    }
}
