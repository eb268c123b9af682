using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using galmeRo.mSecure.Controllers;
using galmeRo.mSecure.Model;
using galmeRo.mSecure.Resources.Localization;
using galmeRo.mSecure.Utilities;

namespace galmeRo.mSecure.Conversion
{
    /// <summary>
    /// Base for importers that read other programs' files into the vault, and the readers of the
    /// program's own backup files.
    /// </summary>
    public abstract class Importer
    {
        private string _ImporterFilter;
        private DataConversion _Converter;
        private MSecureData _TempData;

        public Importer(string fileFilter)
            : this(fileFilter, null)
        {
        }

        public Importer(string fileFilter, DataConversion converter)
        {
            _ImporterFilter = fileFilter;
            _Converter = converter;
            _TempData = new MSecureData();
        }

        public abstract ImportResult ImportData(string filePath);

        /// <summary>
        /// The open-file dialog's filter.
        /// </summary>
        public string ImporterFilter
        {
            get { return _ImporterFilter; }
        }

        public bool WarningRestore { get; set; }

        protected DataConversion Converter
        {
            get { return _Converter; }
        }

        /// <summary>
        /// Collects what a reader of the program's own XML loads.
        /// </summary>
        protected MSecureData TempData
        {
            get { return _TempData; }
        }

        #region Parsing helpers

        protected string removeWhiteSpaces(string text)
        {
            return text == null ? string.Empty : text.Trim();
        }

        /// <summary>
        /// Splits one CSV line into its cells. A cell in double quotes may hold commas, and a
        /// doubled quote inside it stands for one quote.
        /// </summary>
        protected List<string> readCSVElementsFromLine(string line)
        {
            List<string> cells = new List<string>();
            StringBuilder cell = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < line.Length && line[i + 1] == '"')
                    {
                        cell.Append('"');
                        i++;
                    }
                    else if (c == '"')
                    {
                        quoted = false;
                    }
                    else
                    {
                        cell.Append(c);
                    }
                }
                else if (c == '"')
                {
                    quoted = true;
                }
                else if (c == ',')
                {
                    cells.Add(cell.ToString());
                    cell.Clear();
                }
                else
                {
                    cell.Append(c);
                }
            }
            cells.Add(cell.ToString());
            return cells;
        }

        /// <summary>
        /// Splits CSV text into its lines. A line break inside a quoted cell stays in the cell, so
        /// that line runs on. Empty lines are dropped.
        /// </summary>
        protected List<string> readCSVLines(string text)
        {
            List<string> lines = new List<string>();
            bool quoted = false;
            int start = 0;
            for (int i = 0; i <= text.Length; i++)
            {
                char c = i < text.Length ? text[i] : '\n';
                if (c == '"')
                {
                    quoted = !quoted;
                }
                else if ((c == '\r' || c == '\n') && (!quoted || i == text.Length))
                {
                    if (i > start)
                    {
                        lines.Add(text.Substring(start, i - start));
                    }
                    start = i + 1;
                }
            }
            return lines;
        }

        #endregion

        #region Adding what was read

        /// <summary>
        /// Puts a value into the record under the type's field of that name, and adds the field to
        /// the type when it lacks it. A value without a name goes under "Field n"; nothing is added
        /// when both are empty.
        /// </summary>
        protected static void addField(MType type, MRecord record, string name, string value, int number)
        {
            if (name == string.Empty && value == string.Empty)
            {
                return;
            }
            if (name == string.Empty)
            {
                name = string.Format(Localization.Field_0, number);
            }
            MTypeField field = type.FindField(name) ?? type.AddField(name);
            record.AddField(field.ID, value);
        }

        /// <summary>
        /// Adds the types that were read, each with its records, to the open vault. The records
        /// take the ID of the type that ImportType returns, and their fields its order. Types
        /// without records are left out.
        /// </summary>
        protected ImportResult importRecords(Dictionary<MType, List<MRecord>> found)
        {
            if (found.Values.All(records => records.Count == 0))
            {
                return ImportResult.kImportNoData;
            }
            MSecureData data = DataController.DB.Data;
            foreach (KeyValuePair<MType, List<MRecord>> pair in found.Where(p => p.Value.Count > 0))
            {
                MType type = data.ImportType(pair.Key);
                foreach (MRecord record in pair.Value)
                {
                    record.TypeID = type.TypeID;
                    record.Reorder(type);
                    data.ImportRecord(record);
                }
            }
            return ImportResult.kImportSuccess;
        }

        #endregion

        #region Static Members

        public static string GetImportError(ImportResult result)
        {
            switch (result)
            {
                case ImportResult.kImportInvalidFile:
                    return Localization.That_is_not_a_valid_file;
                case ImportResult.kImportNoData:
                    return Localization.This_file_doesnt_contain_any_data;
                case ImportResult.kImportBadVersion:
                    return Localization.The_sync_file_is_from_a_newer_version_of_mSecure;
                default:
                    return Localization.There_was_an_unknown_error_during_import;
            }
        }

        /// <summary>
        /// Reads a backup file (.mscx): the zipped XML that ExporterXML writes.
        /// </summary>
        public static string LoadDataXmlFromFile(string filePath)
        {
            return LoadDataXmlFromFile(File.ReadAllBytes(filePath));
        }

        /// <summary>
        /// Unzips backup data, as ExporterXML.CreateMSyncData makes it.
        /// </summary>
        public static string LoadDataXmlFromFile(byte[] data)
        {
            return DataConversion.UnZip2String(data);
        }

        /// <summary>
        /// Reads a backup saved as plain XML.
        /// </summary>
        public static string LoadDataXmlFromPureXml(string filePath)
        {
            return File.ReadAllText(filePath, Encoding.UTF8);
        }

        /// <summary>
        /// Reads a backup sent as text (e-mail): the backup data in base64.
        /// </summary>
        public static string LoadDataXmlFromTxt(string filePath)
        {
            return LoadDataXmlFromFile(Convert.FromBase64String(File.ReadAllText(filePath)));
        }

        #endregion
    }
}
