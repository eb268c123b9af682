/*
 * Builds the program's XML by hand in one pass. createXml writes the header, then one dict with
 * the version, the converter's crib and the hint, then the types with their fields, the groups,
 * the records and the three deleted lists, in that order. ExportData and CreateMSyncData zip the
 * result in the format chosen at construction, while CreateMSyncMessage builds the sync form with
 * a converter passed in and returns it unzipped. Small helpers put each key, value and array tag
 * on a line of its own and escape every text value. Only descriptions, field values, notes and the
 * image password pass through EncryptText; names, icons, IDs and dates stay plain.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Text;
using galmeRo.mSecure.Controllers;
using galmeRo.mSecure.Model;
using galmeRo.mSecure.Utilities;

namespace galmeRo.mSecure.Conversion
{
    /// <summary>
    /// Writes the program's own XML, which ImporterXML reads: the backup form, whose record
    /// fields are plain arrays of values in the type's order, and the sync form, whose fields
    /// carry their IDs. Descriptions, notes and values are encrypted with the converter, whose
    /// crib goes under "heuristic". ImporterXML reads keys and values in a fixed layout, so every
    /// element stands on a line of its own and every array holds a line break.
    /// </summary>
    public class ExporterXML : Exporter
    {
        public enum EnumSyncFormat
        {
            Backup,
            Sync
        }

        /// <summary>
        /// Set once in the constructor; in CreateMSyncData it decides the root element, the leading
        /// sync header and whether record fields carry their IDs.
        /// </summary>
        private EnumSyncFormat format;

        public ExporterXML(EnumSyncFormat format, DataConversion converter)
            : base(Constants.kMSIMFileFilter, converter)
        {
            this.format = format;
        }

        /// <summary>
        /// Writes the open vault's backup data to a file.
        /// </summary>
        public override ExportResult ExportData(string filePath)
        {
            // File errors are not caught here; they reach the caller as exceptions, and no path
            // returns Failed.
            File.WriteAllBytes(filePath, CreateMSyncData());
            return ExportResult.Success;
        }

        /// <summary>
        /// The open vault in the backup form, zipped.
        /// </summary>
        public byte[] CreateMSyncData()
        {
            mSecureDB db = DataController.DB;
            // Uses the converter given at construction and the open vault; with the Sync format
            // this yields the zipped sync form, not the backup form.
            return DataConversion.Zip2Bytes(createXml(Converter, db.Data, db.Hint, format == EnumSyncFormat.Sync));
        }

        /// <summary>
        /// The data in the sync form, encrypted with the cloud password's converter; the hint is
        /// the cloud password's.
        /// </summary>
        public string CreateMSyncMessage(DataConversion converter, MSecureData data)
        {
            // With no vault open the hint is empty; the sync hint from the settings is written,
            // not the vault's own hint.
            string hint = DataController.DB == null ? string.Empty : DataController.DB.Settings.DropboxSyncHint;
            return createXml(converter, data, hint, true);
        }

        #region Writing

        private static string createXml(DataConversion conv, MSecureData data, string hint, bool sync)
        {
            StringBuilder sb = new StringBuilder();
            // Only the sync form opens with kMSyncXmlHeader plus a version attribute closed by
            // '>'; the backup form goes straight to the common XML header.
            if (sync)
            {
                sb.Append(Constants.kMSyncXmlHeader).Append("version=\"").Append(conv.XmlVersion).Append("\">\n");
            }
            sb.Append(Constants.kXmlHeader);
            // The backup root comes from kMBackupXmlHeader and is closed here with '>', and its
            // end tag is written literally near the end, so the two must agree.
            sb.Append(sync ? "<mSecureData>\n" : Constants.kMBackupXmlHeader + ">\n");
            sb.Append("<dict>\n");
            key(sb, "version").Append("<integer>").Append(conv.XmlVersion).Append("</integer>\n");
            // Unlike the record texts, the crib is written as the converter gives it, without
            // EncryptText.
            keyString(sb, "heuristic", conv.Crib);
            keyString(sb, "hint", hint);

            startArray(sb, "typesList");
            foreach (MType type in data.Types)
            {
                sb.Append("<dict>\n");
                keyInteger(sb, "ID", type.TypeID);
                keyString(sb, "name", type.Name);
                keyString(sb, "icon", type.Icon);
                keyString(sb, "modDate", Constants.GetXMLDateStringFromDate(type.ModDate));
                startArray(sb, "fields");
                foreach (MTypeField field in type.Fields)
                {
                    sb.Append("<dict>\n");
                    keyInteger(sb, "ID", field.ID);
                    keyString(sb, "name", field.Name);
                    keyInteger(sb, "type", field.FieldType);
                    key(sb, "sensitive").Append(field.Sensitive ? "<true/>\n" : "<false/>\n");
                    key(sb, "show").Append(field.ShowInMain ? "<true/>\n" : "<false/>\n");
                    sb.Append("</dict>\n");
                }
                // Closes the type's fields array and then the type's dict.
                sb.Append("</array>\n</dict>\n");
            }
            sb.Append("</array>\n");

            startArray(sb, "groupsList");
            foreach (MGroup group in data.Groups)
            {
                sb.Append("<dict>\n");
                keyInteger(sb, "ID", group.GroupID);
                keyString(sb, "name", group.Name);
                keyString(sb, "modDate", Constants.GetXMLDateStringFromDate(group.ModDate));
                sb.Append("</dict>\n");
            }
            sb.Append("</array>\n");

            startArray(sb, "recordsList");
            foreach (MRecord record in data.Records)
            {
                sb.Append("<dict>\n");
                keyInteger(sb, "ID", record.RecordID);
                keyInteger(sb, "typeID", record.TypeID);
                keyInteger(sb, "groupID", record.GroupID);
                key(sb, "favorite").Append(record.Favorite ? "<true/>\n" : "<false/>\n");
                keyString(sb, "modDate", Constants.GetXMLDateStringFromDate(record.ModDate));
                keyString(sb, "icon", record.Icon);
                keyString(sb, "description", conv.EncryptText(record.Description));
                startArray(sb, "fields");
                foreach (MRecordField field in record.Fields)
                {
                    // The sync form names each value's field ID; the backup form writes bare
                    // string elements, so a reader can match values to fields only by their
                    // position in the type's order.
                    if (sync)
                    {
                        sb.Append("<dict>\n");
                        keyInteger(sb, "ID", field.FieldID);
                        keyString(sb, "val", conv.EncryptText(field.Value));
                        sb.Append("</dict>\n");
                    }
                    else
                    {
                        element(sb, "string", conv.EncryptText(field.Value));
                    }
                }
                sb.Append("</array>\n");
                keyString(sb, "note", conv.EncryptText(record.Note));
                // Records without attachments get neither an imageContext key nor an attachments
                // array.
                if (record.Attachments.Count > 0)
                {
                    keyString(sb, "imageContext", conv.EncryptText(record.ImagePassword));
                    startArray(sb, "attachments");
                    // Attachment names are written as key elements, not encrypted.
                    record.Attachments.ForEach(a => element(sb, "key", a));
                    sb.Append("</array>\n");
                }
                sb.Append("</dict>\n");
            }
            sb.Append("</array>\n");

            // All three deleted lists are written even when empty, each as an array of dicts
            // holding an ID and a modification date.
            deletedList(sb, "deletedTypesList", data.DeletedTypesList);
            deletedList(sb, "deletedGroupsList", data.DeletedGroupsList);
            deletedList(sb, "deletedRecordsList", data.DeletedRecordsList);
            sb.Append("</dict>\n");
            // Must match the root element opened above for the same form.
            sb.Append(sync ? "</mSecureData>\n" : "</mBackupData>\n");
            return sb.ToString();
        }

        private static void deletedList(StringBuilder sb, string name, List<MDeletedItem> items)
        {
            startArray(sb, name);
            foreach (MDeletedItem item in items)
            {
                sb.Append("<dict>\n");
                keyInteger(sb, "ID", item.ID);
                keyString(sb, "modDate", Constants.GetXMLDateStringFromDate(item.ModDate));
                sb.Append("</dict>\n");
            }
            sb.Append("</array>\n");
        }

        private static StringBuilder key(StringBuilder sb, string name)
        {
            return element(sb, "key", name);
        }

        private static void keyString(StringBuilder sb, string name, string value)
        {
            element(key(sb, name), "string", value);
        }

        /// <summary>
        /// For example, keyInteger(sb, "ID", 5) writes "&lt;key&gt;ID&lt;/key&gt;" and
        /// "&lt;integer&gt;5&lt;/integer&gt;", each on a line of its own.
        /// </summary>
        private static void keyInteger(StringBuilder sb, string name, int value)
        {
            key(sb, name).Append("<integer>").Append(value).Append("</integer>\n");
        }

        /// <summary>
        /// Opens an array after its key; each caller writes the matching end tag itself.
        /// </summary>
        private static void startArray(StringBuilder sb, string name)
        {
            key(sb, name).Append("<array>\n");
        }

        /// <summary>
        /// An empty value is written with an end tag, never as an empty element.
        /// </summary>
        private static StringBuilder element(StringBuilder sb, string name, string value)
        {
            // SecurityElement.Escape turns &, <, >, quotes and apostrophes into entities, so "a<b"
            // is written as "a&lt;b"; a null value becomes "<string></string>".
            return sb.Append('<').Append(name).Append('>').Append(SecurityElement.Escape(value ?? string.Empty)).Append("</").Append(name).Append(">\n");
        }

        #endregion
    }
}
