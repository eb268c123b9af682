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
    /// Writes the open vault's records as plain, unencrypted CSV, which ImporterCSV reads back:
    /// the header line kHeader, then one line per record with its type, group, description, the
    /// values of its fields in the type's order, and its note. A cell that holds a comma, a quote
    /// or a line break is quoted, with its quotes doubled.
    /// </summary>
    public class ExporterCSV : Exporter
    {
        /// <summary>
        /// The first line of the file; ImporterCSV reads only files that start with it.
        /// </summary>
        internal const string kHeader = "Type,Group,Description,Fields,Note";

        public ExporterCSV(DataConversion converter)
            : base("CSV Files (*.csv)|*.csv|All Files (*.*)|*.*", converter)
        {
        }

        public override ExportResult ExportData(string filePath)
        {
            MSecureData data = DataController.DB.Data;
            StringBuilder sb = new StringBuilder(kHeader).Append("\r\n");
            foreach (MRecord record in data.Records)
            {
                List<string> cells = new List<string> { data.findTypeNameByID(record.TypeID), data.findGroupNameByID(record.GroupID), record.Description };
                cells.AddRange(record.Fields.Select(f => f.Value));
                cells.Add(record.Note);
                sb.Append(string.Join(",", cells.Select(quote))).Append("\r\n");
            }
            try
            {
                File.WriteAllText(filePath, sb.ToString(), Encoding.UTF8);
            }
            catch (IOException)
            {
                return ExportResult.Failed;
            }
            return ExportResult.Success;
        }

        private static string quote(string cell)
        {
            cell = cell ?? string.Empty;
            if (cell.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) < 0)
            {
                return cell;
            }
            return "\"" + cell.Replace("\"", "\"\"") + "\"";
        }
    }
}
