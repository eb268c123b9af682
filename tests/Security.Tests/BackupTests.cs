/*
 * Builds a password-protected vault with awkward content, writes it out in the backup and sync
 * forms, reads each form back and compares every type, group, record and deleted-record ID with
 * the source. makeVault leaves its vault current in DataController.DB, and assertSame does the
 * comparison for both tests.
 */
using System;
using System.IO;
using System.Linq;
using galmeRo.mSecure.Controllers;
using galmeRo.mSecure.Conversion;
using galmeRo.mSecure.Model;
using galmeRo.mSecure.Sync;
using galmeRo.mSecure.Utilities;
using Xunit;

namespace galmeRo.mSecure.Tests
{
    public class BackupTests
    {
        private readonly string folder = TestEnvironment.NewFolder();

        /// <summary>
        /// A vault with a password, a new group and type, and a record whose values need escaping.
        /// </summary>
        private MSecureData makeVault(string name)
        {
            // CreateNewDB must run first, because every later step reaches the new vault through
            // DataController.DB.
            DataController.CreateNewDB(Path.Combine(folder, name));
            mSecureDB db = DataController.DB;
            db.Converter.Update("pass1234");
            db.Hint = "usual";
            MSecureData data = db.Data;
            MGroup group = data.AssignGroupByName("Family & friends");
            MType type = data.AssignTypeByName("Door codes", 2);
            // Marking the second field sensitive is what the DoesNotContain check in the first
            // test relies on.
            type.Fields[1].Sensitive = true;
            // The angle brackets, the CR LF in the note and the quote in the second field's value
            // must come back unchanged through the XML and Base64 round trips.
            MRecord record = new MRecord { TypeID = type.TypeID, GroupID = group.GroupID, Description = "Front <door>", Note = "line 1\r\nline 2", Favorite = true, ModDate = new DateTime(2020, 5, 6, 7, 8, 9) };
            record.AddField(type.Fields[0].ID, "");
            record.AddField(type.Fields[1].ID, "12\"34");
            data.AddRecord(record);
            // Adding and then deleting a record leaves one ID in DeletedRecordsList, which
            // assertSame compares too.
            MRecord old = new MRecord { TypeID = type.TypeID, Description = "Old" };
            data.AddRecord(old);
            data.DeleteRecord(old);
            db.Save();
            return data;
        }

        /// <summary>
        /// Types and groups are compared as ordered sequences of name, ID and fields, so a restore
        /// that reorders them fails. Records are matched by RecordID, and Single throws when an ID
        /// is lost or doubled.
        /// </summary>
        private static void assertSame(MSecureData expected, MSecureData actual)
        {
            Assert.Equal(expected.Types.Select(t => t.Name + t.TypeID + string.Join(",", t.Fields.Select(f => f.Name + f.ID + f.Sensitive))),
                actual.Types.Select(t => t.Name + t.TypeID + string.Join(",", t.Fields.Select(f => f.Name + f.ID + f.Sensitive))));
            Assert.Equal(expected.Groups.Select(g => g.Name + g.GroupID), actual.Groups.Select(g => g.Name + g.GroupID));
            Assert.Equal(expected.Records.Count, actual.Records.Count);
            foreach (MRecord record in expected.Records)
            {
                MRecord other = actual.Records.Single(r => r.RecordID == record.RecordID);
                Assert.True(MRecord.IsEquals(record, other), record.Description);
            }
            Assert.Equal(expected.DeletedRecordsList.Select(d => d.ID), actual.DeletedRecordsList.Select(d => d.ID));
        }

        [Fact]
        public void BackupRestoresThroughMsimXmlAndTxt()
        {
            MSecureData original = makeVault("backup.mscw");
            string expectedText = original.Records.Single(r => r.Description == "Front <door>").Fields[1].Value;
            byte[] backup = new ExporterXML(ExporterXML.EnumSyncFormat.Backup, DataController.DB.Converter).CreateMSyncData();
            string msim = Path.Combine(folder, "backup.msim");
            new ImporterMSIM().Backup(msim, backup);
            string xml = Importer.LoadDataXmlFromFile(backup);
            // The sensitive value must not appear as plain text in the XML taken from the backup
            // bytes.
            Assert.DoesNotContain(expectedText, xml);
            File.WriteAllText(Path.Combine(folder, "backup.xml"), xml);
            // The same backup is kept in three forms (.msim, bare XML and Base64 text with line
            // breaks), and the loop restores each one.
            File.WriteAllText(Path.Combine(folder, "backup.txt"), Convert.ToBase64String(backup, Base64FormattingOptions.InsertLineBreaks));

            foreach (string restored in new[] {
                new ImporterMSIM().Restore(msim),
                Importer.LoadDataXmlFromPureXml(Path.Combine(folder, "backup.xml")),
                Importer.LoadDataXmlFromTxt(Path.Combine(folder, "backup.txt")) })
            {
                // Each form is loaded into a fresh vault that is given the source's password first
                // and normalized afterwards, in the same order as an import.
                DataController.CreateNewDB(Path.Combine(folder, "target.mscw"));
                DataController.DB.Converter.Update("pass1234");
                DataController.DB.Data.LoadFromXml(restored);
                DataController.DB.Data.Normalize();
                assertSame(original, DataController.DB.Data);
            }
        }

        [Fact]
        public void SyncFormOpensOnlyWithTheCloudPassword()
        {
            MSecureData original = makeVault("sync.mscw");
            // The sync message is built under a separate cloud password. The file opens with that
            // password, refuses the vault's own password, and GetDB with the wrong one throws.
            DataConversion cloud = new DataConversion("cloud-pw");
            string message = new ExporterXML(ExporterXML.EnumSyncFormat.Sync, cloud).CreateMSyncMessage(cloud, original);
            SyncFileConverter file = new SyncFileConverter(DataConversion.Zip2Bytes(message));

            Assert.True(file.CheckPassword("cloud-pw"));
            Assert.False(file.CheckPassword("pass1234"));
            assertSame(original, file.GetDB("cloud-pw"));
            Assert.ThrowsAny<Exception>(() => file.GetDB("pass1234"));
        }
    }
}
