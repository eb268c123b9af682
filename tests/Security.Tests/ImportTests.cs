/*
 * Checks the import paths: a CSV written by ExporterCSV and read back by ImporterCSV, and, through
 * one theory, each importer for another program's export. import gives every call its own new
 * vault and input file, then normalizes as the File menu does. describe flattens one record of the
 * current vault into a single comparable line. Each case also feeds faulty input and checks both
 * the returned code and that no record was added.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using galmeRo.mSecure.Controllers;
using galmeRo.mSecure.Conversion;
using galmeRo.mSecure.Model;
using galmeRo.mSecure.Resources.Localization;
using galmeRo.mSecure.Utilities;
using Xunit;

namespace galmeRo.mSecure.Tests
{
    public class ImportTests
    {
        private readonly string folder = TestEnvironment.NewFolder();

        /// <summary>
        /// Imports the text as the File menu does: a new vault, ImportData, then Normalize.
        /// </summary>
        private ImportResult import(Importer importer, string text)
        {
            // Random names stop repeated imports within one test from sharing a vault or an input
            // file.
            DataController.CreateNewDB(Path.Combine(folder, Guid.NewGuid() + ".mscw"));
            string file = Path.Combine(folder, Guid.NewGuid().ToString("N"));
            File.WriteAllText(file, text);
            ImportResult result = importer.ImportData(file);
            DataController.DB.Data.Normalize();
            return result;
        }

        /// <summary>
        /// "type/group: field=value, ... | note" of the record with that description.
        /// </summary>
        private static string describe(string description)
        {
            MSecureData data = DataController.DB.Data;
            MRecord record = data.Records.Single(r => r.Description == description);
            MType type = data.findTypeByID(record.TypeID);
            // Record values are paired with the type's fields by position, so a record with fewer
            // fields than its type makes Fields[i] throw.
            return type.Name + "/" + data.findGroupNameByID(record.GroupID) + ": "
                + string.Join(", ", type.Fields.Select((f, i) => f.Name + "=" + record.Fields[i].Value)) + " | " + record.Note;
        }

        [Fact]
        public void CsvExportThenImportGivesTheRecordsBack()
        {
            DataController.CreateNewDB(Path.Combine(folder, "source.mscw"));
            MSecureData data = DataController.DB.Data;
            MType type = data.AssignTypeByName("Door codes", 2);
            // The commas, quotes and CR LF in the group name, description, note and value exercise
            // the CSV quoting.
            MRecord record = new MRecord { TypeID = type.TypeID, GroupID = data.AssignGroupByName("Family, friends").GroupID, Description = "Front \"door\"", Note = "line 1, more\r\nline 2" };
            record.AddField(type.Fields[0].ID, "");
            record.AddField(type.Fields[1].ID, "12,34");
            data.AddRecord(record);
            string csv = Path.Combine(folder, "out.csv");
            ExporterCSV exporter = new ExporterCSV(DataController.DB.Converter);
            Assert.Equal(ExportResult.Success, exporter.ExportData(csv));
            // Export into a folder that doesn't exist gives Failed.
            Assert.Equal(ExportResult.Failed, exporter.ExportData(Path.Combine(folder, "missing", "out.csv")));

            DateTime start = DateTime.Now;
            Assert.Equal(ImportResult.kImportSuccess, import(new ImporterCSV(), File.ReadAllText(csv)));
            Assert.Equal("Door codes/Family, friends: Field 1=, Field 2=12,34 | line 1, more\r\nline 2", describe("Front \"door\""));
            // The imported record's ModDate is no earlier than the moment the import started.
            Assert.True(DataController.DB.Data.Records.Single().ModDate >= start);

            Assert.Equal(ImportResult.kImportNoData, import(new ImporterCSV(), ""));
            // A header that isn't this export's header is refused, and so is a valid export
            // followed by a short extra line. The whole file is dropped in both cases, so the new
            // vault stays empty.
            Assert.Equal(ImportResult.kImportInvalidFile, import(new ImporterCSV(), "Name,User,Password,Note\r\nMail,joe,pw,n\r\n"));
            Assert.Equal(ImportResult.kImportInvalidFile, import(new ImporterCSV(), File.ReadAllText(csv) + "Door codes,Personal\r\n"));
            Assert.Empty(DataController.DB.Data.Records);
        }

        /// <summary>
        /// Each row gives an importer, a sample export, the expected describe line with {0}
        /// standing for the unassigned group's name, faulty input, and the code that input must
        /// give.
        /// </summary>
        public static IEnumerable<object[]> OtherPrograms()
        {
            yield return new object[] { new ImporterKeePass(),
                "<KeePassFile><Root><Group><Name>Web</Name><Entry>"
                + "<String><Key>Title</Key><Value>Mail</Value></String><String><Key>UserName</Key><Value>joe</Value></String>"
                + "<String><Key>Password</Key><Value>pw</Value></String><String><Key>Notes</Key><Value>a note</Value></String>"
                + "</Entry></Group></Root></KeePassFile>",
                "Web/{0}: UserName=joe, Password=pw | a note",
                "<Database/>", ImportResult.kImportInvalidFile };
            // A quoted CR LF in the note comes back as Environment.NewLine, and the expected line
            // lists only the labels from User to L6.
            yield return new object[] { new ImporterTurboPassword(),
                "TurboPasswords CSV Export File v3\r\nCategory,Type,Label1,Data1\r\n"
                + "Personal,Web,Name,Mail,User,joe,Password,pw,L4,,L5,,L6,,L7,x,L8,,L9,,\"line 1\r\nline 2\",http://mail,,0\r\n",
                "Web/{0}: User=joe, Password=pw, L4=, L5=, L6= | line 1" + Environment.NewLine + "line 2",
                "Other Export\r\nCategory\r\nPersonal,Web\r\n", ImportResult.kImportInvalidFile };
            // A vertical tab inside the quoted note becomes a line break, and this record lands in
            // the Business group rather than the unassigned one.
            yield return new object[] { new ImporterVID(),
                "SplashID vID File -v3.0\rF\rT,21,Web Logins,Description,Username,Password,URL,,,,,,Date Mod,,\r"
                + "F,21,Mail,joe,pw,http://mail,1234,,,,,\"Jan 01,2014\",0,,,,,,PIN,,,,,Business,\"line 1\vline 2\"\r",
                "Web Logins/Business: Username=joe, Password=pw, URL=http://mail, PIN=1234 | line 1" + Environment.NewLine + "line 2",
                "Other File\rF\r", ImportResult.kImportInvalidFile };
            // The row flagged as a template supplies the field labels, and the quoted "p,w" keeps
            // its comma. Input with a header but no rows gives kImportNoData rather than
            // kImportInvalidFile.
            yield return new object[] { new ImporterPasswordsPlus(),
                "Dataviz Passwords Plus Export,,Version 1\r\nIs Template,Title,Category,Field 1 Label,Field 1 Value,Field 1 Hidden,Note\r\n"
                + "1,Website,Unfiled,Username,,0,Password,,1,\r\n0,Mail,Web,Username,joe,0,Password,\"p,w\",1,,,0,a note\r\n",
                "Web/{0}: Username=joe, Password=p,w | a note",
                "Dataviz Passwords Plus Export,,Version 1\r\nIs Template,Title\r\n", ImportResult.kImportNoData };
            // A field with an empty name is imported as "Field 2".
            yield return new object[] { new ImporterHandySafeXML(),
                "<HandySafe name=\"Safe\"><Folder name=\"Web\"><Card name=\"Mail\" icon=\"3\">"
                + "<Field name=\"Login\">joe</Field><Field name=\"\">pw</Field><Note>a note</Note></Card></Folder></HandySafe>",
                "Web/{0}: Login=joe, Field 2=pw | a note",
                "<KeePassFile/>", ImportResult.kImportInvalidFile };
        }

        [Theory]
        [MemberData(nameof(OtherPrograms))]
        public void OtherProgramsExportsBecomeTypesAndRecords(Importer importer, string sample, string expected, string mistake, ImportResult error)
        {
            Assert.Equal(ImportResult.kImportSuccess, import(importer, sample));
            Assert.Equal(string.Format(expected, MSecureData.UnassignedGroup.Name), describe("Mail"));
            Assert.Single(DataController.DB.Data.Records);

            Assert.Equal(error, import(importer, mistake));
            Assert.Empty(DataController.DB.Data.Records);
        }

        [Fact]
        public void HandySafeFileThatIsNotXmlGivesItsOwnError()
        {
            // Text that isn't XML does not return an ImportResult; it raises an exception carrying
            // this importer's own localized message.
            Exception ex = Assert.ThrowsAny<Exception>(() => import(new ImporterHandySafeXML(), "Card: Mail"));
            Assert.Equal(Localization.This_is_an_invalid_HandySafe_Pro_file, ex.Message);
        }
    }
}
