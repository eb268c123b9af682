using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using galmeRo.mSecure.Model;
using galmeRo.mSecure.Utilities;

namespace galmeRo.mSecure.Conversion
{
    /// <summary>
    /// Imports a DataViz Passwords Plus CSV export. Its first line starts with the cell
    /// "Dataviz Passwords Plus Export" and the second names the columns. Each line after them is a
    /// template (first cell 1, passed over) or an entry: its title, its category, a label, value
    /// and hidden flag for each of its fields, and its note last. Each category becomes a type
    /// whose fields are the labels its entries use.
    /// </summary>
    public class ImporterPasswordsPlus : Importer
    {
        public ImporterPasswordsPlus()
            : base("Passwords Plus CSV Files (*.csv)|*.csv|All Files (*.*)|*.*")
        {
        }

        public override ImportResult ImportData(string filePath)
        {
            List<List<string>> rows = readCSVLines(File.ReadAllText(filePath)).Select(readCSVElementsFromLine).ToList();
            if (rows.Count > 0 && rows[0][0] != "Dataviz Passwords Plus Export")
            {
                return ImportResult.kImportInvalidFile;
            }

            Dictionary<MType, List<MRecord>> found = new Dictionary<MType, List<MRecord>>();
            foreach (List<string> row in rows.Skip(2).Where(r => r[0] != "1"))
            {
                if (row.Count < 4)
                {
                    return ImportResult.kImportInvalidFile;
                }
                MType type = found.Keys.FirstOrDefault(t => t.Name == row[2]);
                if (type == null)
                {
                    type = new MType { Name = row[2] };
                    found.Add(type, new List<MRecord>());
                }
                MRecord record = new MRecord { Description = row[1], Note = row[row.Count - 1] };
                for (int i = 3; i + 3 < row.Count; i += 3)
                {
                    addField(type, record, row[i], row[i + 1], i / 3);
                }
                found[type].Add(record);
            }
            return importRecords(found);
        }
    }
}
