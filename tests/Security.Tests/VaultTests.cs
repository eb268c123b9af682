/*
 * Exercises the vault through DataController: creating, saving and reopening password-protected
 * and open vaults, record deletion and per-type and per-group counts, automatic backups and
 * reloading of the application settings. DataController.DB is shared static state: each
 * CreateNewDB or TryOpen replaces it, so every test captures the instance it needs straight after
 * the call that sets it. Each test class instance gets its own temporary folder, so vault files
 * from different tests never collide.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using galmeRo.mSecure.Controllers;
using galmeRo.mSecure.Model;
using galmeRo.mSecure.Utilities;
using Xunit;

namespace galmeRo.mSecure.Tests
{
    public class VaultTests
    {
        private readonly string folder = TestEnvironment.NewFolder();

        /// <summary>
        /// Builds a login-like record from the first type that has a sensitive field, putting the
        /// password into every sensitive field and an empty string into the rest, so it can later
        /// be found by that value.
        /// </summary>
        private static MRecord addLogin(MSecureData data, string description, string password)
        {
            MType type = data.Types.First(t => t.Fields.Any(f => f.Sensitive));
            MRecord record = new MRecord { TypeID = type.TypeID, GroupID = Constants.kPersonalGroupID, Description = description };
            foreach (MTypeField field in type.Fields)
            {
                record.AddField(field.ID, field.Sensitive ? password : "");
            }
            data.AddRecord(record);
            return record;
        }

        [Fact]
        public void PasswordVaultKeepsSecretsAndOpensOnlyWithItsPassword()
        {
            string file = Path.Combine(folder, "vault.mscw");
            DataController.CreateNewDB(file);
            mSecureDB db = DataController.DB;
            db.Converter.Update("correct horse");
            db.Hint = "the horse";
            MRecord record = addLogin(db.Data, "Bank", "s3cr3t-PIN-value");
            Assert.True(record.RecordID > 0);
            db.SaveAndSync(1);

            // Decoding the raw bytes as both UTF-8 and UTF-16 lets the checks catch the password
            // or secret stored as plain text in either encoding.
            string bytes = Encoding.UTF8.GetString(File.ReadAllBytes(file)) + Encoding.Unicode.GetString(File.ReadAllBytes(file));
            Assert.DoesNotContain("correct horse", bytes);
            Assert.DoesNotContain("s3cr3t-PIN-value", bytes);

            // For a protected vault TryOpen returns false and leaves DB holding a waiting instance
            // whose hint and TmpCrib are readable before any password is given.
            Assert.False(DataController.TryOpen(file));
            mSecureDB waiting = DataController.DB;
            Assert.Equal("the horse", waiting.Hint);
            Assert.False(waiting.Converter.CheckPassword("wrong", waiting.TmpCrib));
            // A wrong password makes Open throw and leaves the waiting vault unloaded with no
            // data.
            Assert.ThrowsAny<Exception>(() => DataController.Open("wrong"));
            Assert.Null(waiting.Data);
            Assert.False(waiting.Loaded);

            Assert.True(waiting.Converter.CheckPassword("correct horse", waiting.TmpCrib));
            DataController.Open("correct horse");
            MRecord back = waiting.Data.Records.Single(r => r.Description == "Bank");
            Assert.Contains(back.Fields, f => f.Value == "s3cr3t-PIN-value");
            // Once the vault is open the password can be checked without TmpCrib.
            Assert.True(waiting.Converter.CheckPassword("correct horse"));
        }

        [Fact]
        public void VaultWithoutPasswordOpensAtOnceAndMissingFileThrows()
        {
            string file = Path.Combine(folder, "open.mscw");
            DataController.CreateNewDB(file);
            addLogin(DataController.DB.Data, "Mail", "pw");
            DataController.DB.Save();

            // A vault with no password opens straight away and is recorded as the most recent
            // entry of the MRU list.
            Assert.True(DataController.TryOpen(file));
            Assert.True(DataController.DB.Loaded);
            Assert.Single(DataController.DB.Data.Records);
            Assert.Equal(file, mSettings.Settings.MRUList.GetLast());

            Assert.Throws<FileNotFoundException>(() => DataController.TryOpen(Path.Combine(folder, "missing.mscw")));
        }

        [Fact]
        public void DeleteLeavesATombstoneAndAmountsCountPerTypeAndGroup()
        {
            DataController.CreateNewDB(Path.Combine(folder, "count.mscw"));
            MSecureData data = DataController.DB.Data;
            MRecord first = addLogin(data, "One", "a");
            addLogin(data, "Two", "b");
            // Type 999 and group 0 match no known type or group, so after Normalize the record is
            // counted under the unassigned type and group.
            MRecord loose = new MRecord { TypeID = 999, GroupID = 0, Description = "Loose" };
            data.AddRecord(loose);
            data.Normalize();

            MAmounts amounts = new MAmounts();
            // Id -1 in ListTypes counts all three records: two logins of the first sensitive type
            // plus the loose one.
            Assert.Equal(3, amounts.ListTypes.Single(a => a.Id == -1).Amount);
            Assert.Equal(2, amounts.ListTypes.Single(a => a.Id == first.TypeID).Amount);
            Assert.Equal(1, amounts.ListTypes.Single(a => a.Id == MSecureData.UnassignedType.TypeID).Amount);
            Assert.Equal(2, amounts.ListGroups.Single(a => a.Id == Constants.kPersonalGroupID).Amount);
            Assert.Equal(1, amounts.ListGroups.Single(a => a.Id == MSecureData.UnassignedGroup.GroupID).Amount);

            data.DeleteRecord(first);
            Assert.DoesNotContain(first, data.Records);
            Assert.Equal(first.RecordID, data.DeletedRecordsList.Single().ID);
            MRecord next = new MRecord { TypeID = first.TypeID, Description = "Three" };
            data.AddRecord(next);
            // Deleting leaves a tombstone with the old ID, and a later record gets a different ID,
            // so deleted IDs are not handed out again.
            Assert.NotEqual(first.RecordID, next.RecordID);
        }

        [Fact]
        public void AutomaticBackupsKeepTheNewest()
        {
            string file = Path.Combine(folder, "backed.mscw");
            DataController.CreateNewDB(file);
            mSecureDB db = DataController.DB;
            db.SaveAndSync(1);
            // With default settings a save makes no backup folder.
            Assert.False(Directory.Exists(Path.Combine(folder, "backed_Backups")));
            db.Settings.AutoBackupLength = 2;
            for (int i = 0; i < 3; i++)
            {
                addLogin(db.Data, "Item " + i, "x");
                db.SaveAndSync(1);
                // The pause keeps the backup files of successive saves from sharing a name.
                System.Threading.Thread.Sleep(20);
            }

            string[] backups = Directory.GetFiles(Path.Combine(folder, "backed_Backups")).OrderBy(f => f).ToArray();
            Assert.Equal(2, backups.Length);
            // The test expects the backup that sorts last to be the newest and to hold all three
            // records; copying it over the vault and reopening checks that.
            File.Copy(backups[1], file, true);
            Assert.True(DataController.TryOpen(file));
            Assert.Equal(3, DataController.DB.Data.Records.Count);

            DataController.DB.Settings.AutoBackupLength = 0;
            DataController.DB.SaveAndSync(0);
            // Setting the length to 0 stops new backups but leaves the existing two in place.
            Assert.Equal(2, Directory.GetFiles(Path.Combine(folder, "backed_Backups")).Length);
        }

        [Fact]
        public void SettingsSurviveSaveAndReload()
        {
            mSettings.Settings.AutoLockPeriod = 7;
            mSettings.Settings.PortNumber = 4071;
            mSettings.Settings.MRUList.Add(Path.Combine(folder, "recent.mscw"));
            mSettings.Settings.Save();

            // Clearing the private static field makes the next Settings access load afresh from
            // disk; the MRU list cleared in between is never saved, so the second reload shows
            // that unsaved changes are dropped.
            typeof(mSettings).GetField("settings", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            mSettings.Settings.MRUList.Clear();
            typeof(mSettings).GetField("settings", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

            // AutoLockPeriod is compared as a decimal.
            Assert.Equal(7m, mSettings.Settings.AutoLockPeriod);
            Assert.Equal(4071, mSettings.Settings.PortNumber);
            Assert.Equal(Path.Combine(folder, "recent.mscw"), mSettings.Settings.MRUList.GetLast());
        }
    }
}
