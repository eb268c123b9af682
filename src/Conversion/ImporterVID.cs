using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using galmeRo.mSecure.Controllers;
using galmeRo.mSecure.Model;
using galmeRo.mSecure.Utilities;

namespace galmeRo.mSecure.Conversion
{
    /// <summary>
    /// Imports a SplashID vID export (versions 3 and 4). After the line "SplashID vID File -v3.0"
    /// and a line holding "F" come CSV lines. A "T" line starts a type: an icon number, the type's
    /// name, then the labels of fields 1 to 10. Each "F" line after it is a record of that type:
    /// an icon number, the values of fields 1 to 10, and, counted from the end of the line, nine
    /// labels that replace the type's labels of fields 1 to 9 where they are not empty, then the
    /// category and the note. Field 1 is the description and field 10 the date of the last
    /// change; the category becomes the record's group.
    /// </summary>
    public class ImporterVID : Importer
    {
        public ImporterVID()
            : base("SplashID vID Files (*.vid)|*.vid|All Files (*.*)|*.*")
        {
        }

        public override ImportResult ImportData(string filePath)
        {
            List<string> lines = readCSVLines(File.ReadAllText(filePath, Encoding.Default));
            if (lines.Count > 0 && !lines[0].StartsWith("SplashID vID File"))
            {
                return ImportResult.kImportInvalidFile;
            }

            MSecureData data = DataController.DB.Data;
            Dictionary<MType, List<MRecord>> found = new Dictionary<MType, List<MRecord>>();
            MType type = null;
            List<string> labels = null;
            foreach (List<string> row in lines.Skip(1).Select(readCSVElementsFromLine))
            {
                if (row[0] == "T")
                {
                    labels = row;
                    type = new MType { Name = cell(row, 2) };
                    found.Add(type, new List<MRecord>());
                }
                // The "F" line under the first line comes before any type and is passed over.
                else if (row[0] == "F" && type != null)
                {
                    int n = row.Count;
                    MRecord record = new MRecord { Description = cell(row, 2), Note = cell(row, n - 1).Replace("\v", Environment.NewLine) };
                    record.GroupID = data.AssignGroupByName(cell(row, n - 2)).GroupID;
                    for (int field = 2; field <= 9; field++)
                    {
                        string label = cell(row, n - 12 + field);
                        addField(type, record, label != string.Empty ? label : cell(labels, field + 2), cell(row, field + 1), field);
                    }
                    found[type].Add(record);
                }
            }
            return importRecords(found);
        }

        /// <summary>
        /// Lines may hold fewer cells than the layout has; a missing cell is empty.
        /// </summary>
        private static string cell(List<string> row, int index)
        {
            return index >= 0 && index < row.Count ? row[index] : string.Empty;
        }
    }
}
