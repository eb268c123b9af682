using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using galmeRo.mSecure.Controllers;
using galmeRo.mSecure.Model;
using galmeRo.mSecure.Utilities;

namespace galmeRo.mSecure.Conversion
{
    /// <summary>
    /// Reads the CSV that ExporterCSV writes. Each line after the header becomes a new record: its
    /// type and group are found by name or made, and its values go to the type's fields by
    /// position, as pasted rows do.
    /// </summary>
    public class ImporterCSV : Importer
    {
        public ImporterCSV()
            : base("CSV Files (*.csv)|*.csv|All Files (*.*)|*.*")
        {
        }

        /// <summary>
        /// Checks every line before it adds anything: a line needs at least the type, group,
        /// description and note.
        /// </summary>
        public override ImportResult ImportData(string filePath)
        {
            List<string> lines = readCSVLines(File.ReadAllText(filePath));
            if (lines.Count > 0 && lines[0] != ExporterCSV.kHeader)
            {
                return ImportResult.kImportInvalidFile;
            }
            List<List<string>> rows = lines.Skip(1).Select(readCSVElementsFromLine).ToList();
            if (rows.Count == 0)
            {
                return ImportResult.kImportNoData;
            }
            if (rows.Exists(cells => cells.Count < 4))
            {
                return ImportResult.kImportInvalidFile;
            }

            MSecureData data = DataController.DB.Data;
            foreach (List<string> cells in rows)
            {
                MType type = data.AssignTypeByName(cells[0], cells.Count - 4);
                MRecord record = new MRecord { TypeID = type.TypeID, GroupID = data.AssignGroupByName(cells[1]).GroupID, Description = cells[2], Note = cells[cells.Count - 1] };
                for (int i = 3; i < cells.Count - 1; i++)
                {
                    record.AddField(0, cells[i]);
                }
                record.UpdateFieldsByType(type);
                data.ImportRecord(record);
            }
            return ImportResult.kImportSuccess;
        }
    }
}
