/*
 * Parses an mSecure XML export, a plist-like stream of key and value elements, into the inherited
 * TempData container. It decrypts record text with the inherited Converter once the file's
 * password check has passed. GetData is the entry point: it picks the sync or plain record-field
 * format from the opening tag and runs one forward-only pass with an XmlTextReader. On success it
 * returns TempData, and otherwise it throws with the localized import error. The pass dispatches
 * on each key's text to list loaders, which call per-item loaders, which call the readXMLKey
 * helpers; every level advances the one shared reader and must consume its own closing element so
 * the level above resumes at the right node. The heuristic and hint keys must come before the
 * type, group and record lists, because the password check and decryption depend on state those
 * keys set.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using galmeRo.mSecure.Model;
using System.IO;
using System.Windows.Forms;
using galmeRo.mSecure.Utilities;
using galmeRo.mSecure.Resources.Localization;
using galmeRo.mSecure.Controllers;
using galmeRo.mSecure.Forms;

namespace galmeRo.mSecure.Conversion
{
    public class ImporterXML : Importer 
    {
        /// <summary>
        /// True when the data string starts with an mSecureData element; loadRecordFromXML then
        /// reads record fields as dicts with ID and val instead of a plain string array.
        /// </summary>
        protected bool mSyncFormat = false;
		/// <summary>
		/// Set when a heuristic key is read during the current load; it gates both the password
		/// check and UnencryptString, so a file with no heuristic key is read as unencrypted text.
		/// </summary>
		private bool crib_updated = false;
        /// <summary>
        /// Set after the first password check and not cleared by a load, so one importer instance
        /// checks the password at most once.
        /// </summary>
        private bool already_checked = false;

        /// <summary>
        /// Uses the XML file filter for the open dialog and otherwise behaves like the two-argument
        /// constructor.
        /// </summary>
        public ImporterXML(galmeRo.mSecure.Utilities.DataConversion converter) : this("mSecure XML Files (*.xml)|*.xml|All Files (*.*)|*.*", converter)
        {
            
        }
        /// <summary>
        /// Password hint read from the file's hint key and shown in the password prompt; it stays
        /// empty if no hint key came before the first checked list.
        /// </summary>
        protected string tmpHint = string.Empty;
        protected string tmpPwd = string.Empty;
        protected string tmpImageContext = string.Empty;

        /// <summary>
        /// Gives the base importer a new DataConversion built from the given converter;
        /// ImporterDropbox passes null here.
        /// </summary>
        public ImporterXML(string filetypesfilter, galmeRo.mSecure.Utilities.DataConversion converter) : base(filetypesfilter, new galmeRo.mSecure.Utilities.DataConversion(converter)) 
        {           

        }
        /// <summary>
        /// Importing by file path is not handled by this class: every path reports an invalid file,
        /// and parsing goes through GetData instead.
        /// </summary>
        public override ImportResult ImportData(string filePath)
        {
            return ImportResult.kImportInvalidFile; 
        }
        /// <summary>
        /// Gets parsed data from xmf string
        /// </summary>
        /// <param name="dataStr">Xml data string to be parsed</param>
        /// <returns></returns>
        public MSecureData GetData(string dataStr)
        {
            // Only an exact "<mSecureData " prefix selects the sync record-field format; leading
            // whitespace or any other first element leaves it false.
            mSyncFormat = dataStr.StartsWith("<mSecureData ");
            var res = loadDataFromDataStr(dataStr);

            // Any code other than kImportSuccess, such as kImportInvalidFile or kImportBadVersion,
            // leads to the exception below.
            if (res == ImportResult.kImportSuccess)
            {
                // Runs only after a complete successful pass, once every list is in TempData.
                TempData.UpdateTypeFields();
                return TempData;
            }
            else
            {
                // The result code is turned into a localized message and raised, so callers of
                // GetData see an exception rather than a code.
                var error_message = GetImportError(res);
                throw new Exception(error_message);
            }
        }

        /// <summary>
        /// Runs the single reading pass and returns kImportSuccess, kImportInvalidFile when neither
        /// an XML declaration nor a DOCTYPE is found, or kImportBadVersion. Password failures and
        /// malformed numbers surface as exceptions rather than result codes.
        /// </summary>
        private ImportResult loadDataFromDataStr(string dataStrRaw)
        {
            var dataStr = Constants.RemoveBadChars(dataStrRaw);

            // Reset on every load, so decryption is enabled only by a heuristic key in this data.
            crib_updated = false;
            string heuristic = string.Empty;

            // Anything before the first "<?xml", or failing that the first "<!DOCTYPE", is
            // dropped; for example, three stray characters before "<?xml" mean parsing starts at
            // index 3.
            int l = dataStr.IndexOf("<?xml", 0);
            if (l == -1)
            {
                l = dataStr.IndexOf("<!DOCTYPE", 0);
                if (l == -1)
                {
                    return ImportResult.kImportInvalidFile;
                }
            }
            string string_str = dataStr.Substring(l);
            // The trimmed string is re-encoded as UTF-8 bytes and read from memory, so no file is
            // opened here.
            MemoryStream mem_xml_stream = new MemoryStream(Encoding.UTF8.GetBytes(string_str));
            XmlTextReader xmlReader = new XmlTextReader(mem_xml_stream);
            // With no resolver, the reader does not fetch external entities or DTDs that the
            // document refers to.
            xmlReader.XmlResolver = null;

            // The loaders advance this same reader, so after a list loader returns, this loop
            // resumes just past that list's closing array element.
            while (xmlReader.Read())
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        // At this level only key elements matter. The reader is moved onto the
                        // key's text so that Value names the key, and the helper chosen below
                        // consumes the value elements that follow.
                        if (xmlReader.Name == "key")
                        {
                            xmlReader.Read();
                            if (xmlReader.Value == "version")
                            {
                                int converterVersion = 0;
                                // readXMLKeyInteger always returns 0, so the version is always
                                // applied to the converter before the range check; a non-numeric
                                // version throws instead.
                                var rs = readXMLKeyInteger(xmlReader, ref converterVersion);
                                if (rs == 0)
                                {
                                    updateConverterVersion(converterVersion);
                                }

                                // if file xml create with version 10 and up we will reject import
                                if (converterVersion > 9)
                                {
                                    // The converter already holds the rejected version, so version
                                    // 12 logs "File has wrong version: 12". The pass then ends
                                    // with kImportBadVersion, and anything loaded before that
                                    // point stays in TempData.
                                    DebugLogging.LogMessage(string.Format("File has wrong version: {0}", Converter.XmlVersion));

                                    return ImportResult.kImportBadVersion;
                                }
                            }

                            if (xmlReader.Value == "heuristic")
                            {
                                // Reading the heuristic does not check it; the check waits until
                                // the first type, group or record list.
                                heuristic = GetHeuristic(xmlReader);
                                crib_updated = true;
                            }

                            if (xmlReader.Value == "hint")
                            {
                                // Kept only for the password prompt; it reaches the prompt only if
                                // read before the check runs.
                                readXMLKeyString(xmlReader, ref tmpHint);
                            }

                            if (xmlReader.Value == "typesList")
                            {
                                // The heuristic is verified before the first type, group or record
                                // list is loaded; after that, analyse_heuristic does nothing for
                                // the rest of the pass.
                                analyse_heuristic(heuristic);
                                DebugLogging.LogMessage("Loading types");
                                loadTypesListFromXML(xmlReader);
                            }
                            else if (xmlReader.Value == "groupsList")
                            {
                                analyse_heuristic(heuristic);
                                DebugLogging.LogMessage("Loading groups");
                                loadGroupsListFromXML(xmlReader);
                            }
                            else if (xmlReader.Value == "recordsList")
                            {
                                analyse_heuristic(heuristic);
                                DebugLogging.LogMessage("Loading records");
                                loadRecordsListFromXML(xmlReader);
                            }
                            else if (xmlReader.Value == "deletedTypesList")
                            {
                                // Deleted-item lists are loaded without a password check; their
                                // loader reads only IDs and dates.
                                DebugLogging.LogMessage("Loading deleted types");
                                loadDeletedTypesListFromXML(xmlReader);
                            }
                            else if (xmlReader.Value == "deletedGroupsList")
                            {
                                DebugLogging.LogMessage("Loading deleted groups");
                                loadDeletedGroupsListFromXML(xmlReader);
                            }
                            else if (xmlReader.Value == "deletedRecordsList")
                            {
                                DebugLogging.LogMessage("Loading deleted records");
                                loadDeletedRecordsListFromXML(xmlReader);
                            }
                        }
                        break;
                }
            }
            DebugLogging.LogMessage("Loading data done");

            return ImportResult.kImportSuccess;
        }

        /// <summary>
        /// Checks the password only when this load has seen a heuristic key and no check has yet
        /// run on this instance; a file without a heuristic key is never checked.
        /// </summary>
        private void analyse_heuristic(string heuristic)
        {
            if (crib_updated && !already_checked)
            {
                checkPassword(heuristic);
                already_checked = true;
            }
        }

        /// <summary>
        /// Returns the text of the heuristic key's value element; an empty element yields an empty
        /// string.
        /// </summary>
        private string GetHeuristic(XmlTextReader xmlReader)
        {
            string heuristic = "";
            if (readXMLKeyString(xmlReader, ref heuristic) == 0)
            {
                return heuristic;
            }
            return "";
        }

        private void updateConverterVersion(int version)
        {
            // Assigns only when the value differs, so a matching version leaves XmlVersion
            // untouched.
            if (Converter.XmlVersion != version) Converter.XmlVersion = version;
        }

        /// <summary>
        /// Validates the file's heuristic against the converter. With a password set, CheckCrib
        /// decides; with none, only an empty heuristic passes. On a mismatch the user is prompted
        /// with the file's hint, the converter takes the entered password, and the check repeats.
        /// It loops until a password fits or the dialog is cancelled, which throws. ImporterDropbox
        /// overrides this with a version that throws without prompting.
        /// </summary>
        protected virtual void checkPassword(string gribString)
        {
            bool correctHeuristic = false;
            if (Converter.HasPassword())
            {
                correctHeuristic = Converter.CheckCrib(gribString);
            }
            else
            {
                correctHeuristic = string.IsNullOrEmpty(gribString);
            }

            if (!correctHeuristic)
            {
                var pwd = new frmSetImportPassword(tmpHint);

                // show modul password again
                if (pwd.ShowDialog() == DialogResult.OK)
                {
                    string curr_password = pwd.Password;

                    // The converter is updated before the recursive check, so the new password is
                    // what the retry tests and what later decryption uses.
                    Converter.Update(curr_password);

                    checkPassword(gribString);
                }
                else
                {
                    throw new Exception(Localization.This_file_has_protected_with_another_password);
                }
            }
        }

        /// <summary>
        /// Decrypts only if this load read a heuristic key; otherwise the text is returned as
        /// stored.
        /// </summary>
        protected string UnencryptString(string text)
        {
            if (crib_updated)
            {
                return Converter.UnencryptText(text);
            }
            return text;
        }

        #region Loading Data
        /// <summary>
        /// Collects deleted-group entries until the closing array element. Dicts whose ID is
        /// missing or not positive come back null and are skipped. If no closing array arrives, it
        /// stops at the end of the stream.
        /// </summary>
        private void loadDeletedGroupsListFromXML(XmlTextReader xmlReader)
        {
            while (xmlReader.Read())
            {
                if (xmlReader.NodeType == XmlNodeType.Element) 
                {
                    if(xmlReader.Name == "dict") 
                    {
                        MDeletedItem delItem = loadDeletedItemFromXML(xmlReader);
                        if (delItem != null)
                        {
                            DebugLogging.LogMessage(string.Format("Loaded deleted group {0}", delItem.ID));
                            TempData.DeletedGroupsList.Add(delItem);
                        }
                    }
                }
                if (xmlReader.NodeType == XmlNodeType.EndElement)
                {
                    if(xmlReader.Name == "array") 
                    {
                        return; //End Read Array
                    }
                }
            }
            return;
        }

        /// <summary>
        /// Same pattern as the deleted-groups loader, filling DeletedTypesList.
        /// </summary>
        private void loadDeletedTypesListFromXML(XmlTextReader xmlReader)
        {
            while (xmlReader.Read())
            {
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    if (xmlReader.Name == "dict")
                    {
                        MDeletedItem delItem = loadDeletedItemFromXML(xmlReader);
                        if (delItem != null)
                        {
                            DebugLogging.LogMessage(string.Format("Loaded deleted type {0}", delItem.ID));
                            TempData.DeletedTypesList.Add(delItem);
                        }
                    }
                }
                if (xmlReader.NodeType == XmlNodeType.EndElement)
                {
                    if (xmlReader.Name == "array")
                    {
                        return; //End Read Array
                    }
                }
            }
            return;
        }

        /// <summary>
        /// Reads the ID and modDate keys of one dict and stops at its end element. A missing
        /// modDate leaves DateTime.MinValue.
        /// </summary>
        private MDeletedItem loadDeletedItemFromXML(XmlTextReader xmlReader)
        {
            int id = 0;
            DateTime modDate = DateTime.MinValue;
            while (xmlReader.Read())
            {
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    if (xmlReader.Name == "key")
                    {
                        xmlReader.Read();
                        //handle key
                        if (xmlReader.Value == "ID")
                        {
                            readXMLKeyInteger(xmlReader, ref id);
                        }
                        else if (xmlReader.Value == "modDate")
                        {
                            readXMLKeyDateTime(xmlReader, ref modDate);
                        }
                    }
                }
                else if (xmlReader.NodeType == XmlNodeType.EndElement)
                {
                    if (xmlReader.Name == "dict")
                    {
                        break;
                    }
                }
            }
            // Zero is the starting value, so a dict with no ID, an ID of 0 or a negative ID yields
            // null and the entry is dropped by its caller.
            if (id > 0)
            {
                return new MDeletedItem(id, modDate);
            }
            return null;
        }

        /// <summary>
        /// Same pattern as the deleted-groups loader, filling DeletedRecordsList.
        /// </summary>
        private void loadDeletedRecordsListFromXML(XmlTextReader xmlReader)
        {
            while (xmlReader.Read())
            {
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    if (xmlReader.Name == "dict")
                    {
                        MDeletedItem delItem = loadDeletedItemFromXML(xmlReader);
                        if (delItem != null)
                        {
                            DebugLogging.LogMessage(string.Format("Loaded deleted record {0}", delItem.ID));
                            TempData.DeletedRecordsList.Add(delItem);
                        }
                    }
                }
                if (xmlReader.NodeType == XmlNodeType.EndElement)
                {
                    if (xmlReader.Name == "array")
                    {
                        return; //End Loadimg Array
                    }
                }
            }
            return;
        }

        /// <summary>
        /// Adds the text of every key element up to the closing array to record.Attachments and
        /// passes over other elements. It consumes the array's end element, so loadRecordFromXML
        /// carries on inside the record dict.
        /// </summary>
        private void loadAttachmentsListFromXML(XmlTextReader xmlReader, MRecord record)
        {
            while (xmlReader.Read())
            {
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    if (xmlReader.Name == "key")
                    {
                        xmlReader.Read();
                        record.Attachments.Add(xmlReader.Value);
                    }
                }
                if (xmlReader.NodeType == XmlNodeType.EndElement)
                {
                    if (xmlReader.Name == "array")
                    {
                        return; //End Loadimg Array
                    }
                }
            }
            return;
        }

        /// <summary>
        /// Loads each dict in the groups array into TempData and returns on the array's closing
        /// element.
        /// </summary>
        protected void loadGroupsListFromXML(XmlTextReader xmlReader) 
        {
            while (xmlReader.Read())
            {
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    if (xmlReader.Name == "dict")
                    {
                        MGroup group = loadGroupFromXML(xmlReader);
                        // loadGroupFromXML always returns an object, so the group can be logged
                        // and added without a null check.
                        DebugLogging.LogMessage(string.Format("Loaded group {0}", group.Name));
                        TempData.AddGroup(group);
                    }
                }
                if (xmlReader.NodeType == XmlNodeType.EndElement)
                {
                    if (xmlReader.Name == "array")
                    {
                        return; //End Loadimg Array
                    }
                }
            }
            return;
        }

        /// <summary>
        /// Loads each type dict into TempData. A type's fields array is consumed by
        /// readTypeFieldsFromXML, so the end-of-array test here fires only on the types list's own
        /// closing element.
        /// </summary>
        protected void loadTypesListFromXML(XmlTextReader xmlReader)
        {
            while (xmlReader.Read())
            {
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    if (xmlReader.Name == "dict")
                    {
                        MType type = loadTypeFromXML(xmlReader);
                        DebugLogging.LogMessage(string.Format("Loaded type {0}", type.Name));
                        TempData.AddType(type);
                    }
                }
                if (xmlReader.NodeType == XmlNodeType.EndElement)
                {
                    if (xmlReader.Name == "array")
                    {
                        return; //End Loadimg Array
                    }
                }
            }
            return;
        }

        /// <summary>
        /// Loads each record dict into TempData. The fields and attachments arrays inside a record
        /// are consumed by their own readers, so only the records array's own end stops this loop.
        /// </summary>
        protected void loadRecordsListFromXML(XmlTextReader xmlReader)
        {
            while (xmlReader.Read())
            {
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    if (xmlReader.Name == "dict")
                    {
                        MRecord record = loadRecordFromXML(xmlReader);
                        DebugLogging.LogMessage(string.Format("Loaded record {0}", record.Description));
                        TempData.AddRecord(record);
                    }
                }
                if (xmlReader.NodeType == XmlNodeType.EndElement)
                {
                    if (xmlReader.Name == "array")
                    {
                        return; //End Loadimg Array
                    }
                }
            }
            return;
        }

        /// <summary>
        /// Builds a group from the ID, name and modDate keys of one dict. Keys that are not handled
        /// here are passed over, and missing keys leave the MGroup defaults. It stops on the dict's
        /// end element.
        /// </summary>
        private MGroup loadGroupFromXML(XmlTextReader xmlReader)
        {
            MGroup group = new MGroup();
            while (xmlReader.Read())
            {
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    if (xmlReader.Name == "key")
                    {
                        xmlReader.Read();
                        //handle key
                        if (xmlReader.Value == "ID")
                        {
                            int value = 0;
                            if(readXMLKeyInteger(xmlReader, ref value)==0)
                            {
                                group.GroupID = value;
                            }
                        }
                        else if (xmlReader.Value == "name")
                        {
                            string value = "";
                            var rs = readXMLKeyString(xmlReader, ref value);
                            if (rs == 0)
                            {
                                group.Name = value;
                            }
                        }
                        else if (xmlReader.Value == "modDate")
                        {
                            DateTime d = DateTime.MinValue;
                            var rs = readXMLKeyDateTime(xmlReader, ref d);
                            if (rs == 0)
                            {
                                group.ModDate = d;
                            }
                        }
                    }
                }
                else if (xmlReader.NodeType == XmlNodeType.EndElement)
                {
                    if (xmlReader.Name == "dict")
                    {
                        break;
                    }
                }
            }
            return group;
        }

        /// <summary>
        /// Builds a type from one dict: ID, name, modDate, icon and the fields array. The name and
        /// icon are stored as read, not decrypted, and Fields is replaced only when a fields key is
        /// present.
        /// </summary>
        private MType loadTypeFromXML(XmlTextReader xmlReader)
        {
            MType type = new MType();
            while (xmlReader.Read())
            {
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    if (xmlReader.Name == "key")
                    {
                        xmlReader.Read();
                        //handle key
                        if (xmlReader.Value == "ID")
                        {
                            int value = 0;
                            if (readXMLKeyInteger(xmlReader, ref value) == 0)
                            {
                                type.TypeID = value;
                            }
                        }
                        else if (xmlReader.Value == "name")
                        {
                            string value = "";
                            var rs = readXMLKeyString(xmlReader, ref value);
                            if (rs == 0)
                            {
                                type.Name = value;
                            }
                        }
                        else if (xmlReader.Value == "modDate")
                        {
                            DateTime d = DateTime.MinValue;
                            var rs = readXMLKeyDateTime(xmlReader, ref d);
                            if (rs == 0)
                            {
                                type.ModDate = d;
                            }
                        }
                        else if (xmlReader.Value == "icon")
                        {
                            string icon = "";
                            var rs = readXMLKeyString(xmlReader, ref icon);
                            if (rs == 0)
                            {
                                type.Icon = icon;
                            }
                        }
                        else if (xmlReader.Value == "fields")
                        {
                            List<MTypeField> TypeFields = new List<MTypeField>();
                            var rs = readTypeFieldsFromXML(xmlReader, ref TypeFields);
                            if (rs == 0)
                            {
                                type.Fields = TypeFields;
                            }
                        }
                    }
                }
                else if (xmlReader.NodeType == XmlNodeType.EndElement)
                {
                    if (xmlReader.Name == "dict")
                    {
                        break;
                    }
                }
            }
            return type;
        }
        /// <summary>
        /// Builds a record from one dict. Description, note, imageContext and field values go
        /// through UnencryptString, while the IDs, favorite, modDate, icon and attachments are
        /// stored as read.
        /// </summary>
        private MRecord loadRecordFromXML(XmlTextReader xmlReader)
        {
            MRecord record = new MRecord();
            while (xmlReader.Read())
            {
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    if (xmlReader.Name == "key")
                    {
                        xmlReader.Read();
                        //handle key
                        if (xmlReader.Value == "ID")
                        {
                            int value = 0;
                            if (readXMLKeyInteger(xmlReader, ref value) == 0)
                            {
                                record.RecordID = value;
                            }
                        }
                        else if (xmlReader.Value == "typeID")
                        {
                            int value = 0;
                            if (readXMLKeyInteger(xmlReader, ref value) == 0)
                            {
                                record.TypeID = value;
                            }
                        }
                        else if (xmlReader.Value == "groupID")
                        {
                            int value = 0;
                            if (readXMLKeyInteger(xmlReader, ref value) == 0)
                            {
                                record.GroupID = value;
                            }
                        }
                        else if (xmlReader.Value == "favorite")
                        {
                            bool value = false;
                            if (readXMLKeyBool(xmlReader, ref value) == 0)
                            {
                                record.Favorite = value;
                            }
                        }
                        else if (xmlReader.Value == "modDate")
                        {
                            DateTime d = DateTime.MinValue;
                            if (readXMLKeyDateTime(xmlReader, ref d) == 0)
                            {
                                record.ModDate = d;
                            }
                        }
                        else if (xmlReader.Value == "icon")
                        {
                            string icon = "";
                            var rs = readXMLKeyString(xmlReader, ref icon);
                            if (rs == 0)
                            {
                                record.Icon = icon;
                            }
                        }
                        else if (xmlReader.Value == "description")
                        {
                            string value = "";
                            var rs = readXMLKeyString(xmlReader, ref value);
                            if (rs == 0)
                            {
                                record.Description = UnencryptString(value);
                            }
                        }
                        else if (xmlReader.Value == "fields")
                        {
                            // Sync data stores fields as dicts with ID and val, while plain XML
                            // stores them as an ordered string array; each form goes to its own
                            // AddFields overload.
                            if (mSyncFormat)
                            {
                                List<MRecordField> Fields = new List<MRecordField>();
                                var rs = readXMLFieldsArray(xmlReader, ref Fields);
                                if (rs == 0)
                                {
                                    record.AddFields(Fields);
                                }

                            }
                            else
                            {
                                List<string> Fields = new List<string>();
                                var rs = readXMLKeyArray(xmlReader, ref Fields);
                                if (rs == 0)
                                {
                                    record.AddFields(Fields);
                                }
                            }
                        }
                        else if (xmlReader.Value == "note")
                        {
                            string value = "";
                            var rs = readXMLKeyString(xmlReader, ref value);
                            if (rs == 0)
                            {
                                record.Note = UnencryptString(value);
                            }
                        }
                        else if (xmlReader.Value == "imageContext")
                        {
                            string value = "";
                            var rs = readXMLKeyString(xmlReader, ref value);
                            if (rs == 0)
                            {
                                // The imageContext key is what fills ImagePassword.
                                record.ImagePassword = UnencryptString(value);
                            }
                        }
                        else if (xmlReader.Value == "attachments")
                        {
                            loadAttachmentsListFromXML(xmlReader, record);
                        }
                    }
                }
                else if (xmlReader.NodeType == XmlNodeType.EndElement)
                {
                    if (xmlReader.Name == "dict")
                    {
                        break;
                    }
                }
            }
            return record;
        }


        /// <summary>
        /// Reads each dict of a sync-format fields array into an MRecordField until the array
        /// closes; always returns 0.
        /// </summary>
        private int readXMLFieldsArray(XmlTextReader xmlReader, ref List<MRecordField> fields)
        {
            while (xmlReader.Read())
            {
                if ((xmlReader.NodeType == XmlNodeType.Element) && (xmlReader.Name == "dict"))
                {
                    MRecordField recField = loadRecordFieldFromXML(xmlReader);
                    fields.Add(recField);
                }
                if ((xmlReader.NodeType == XmlNodeType.EndElement) && (xmlReader.Name == "array"))
                {
                    break;
                }
            }
            return (0);
        }

        /// <summary>
        /// Reads ID and val from one field dict. The val text is decrypted, and a dict without val
        /// leaves the MRecordField default value.
        /// </summary>
        private MRecordField loadRecordFieldFromXML(XmlTextReader xmlReader)
        {
            MRecordField recField = new MRecordField();
            while (xmlReader.Read())
            {
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    if (xmlReader.Name == "key")
                    {
                        xmlReader.Read();
                        //handle key
                        if (xmlReader.Value == "ID")
                        {
                            int value = 0;
                            var rs = readXMLKeyInteger(xmlReader, ref value);
                            if (rs == 0)
                            {
                                recField.FieldID = value;
                            }
                        }
                        else if (xmlReader.Value == "val")
                        {
                            string value = "";
                            var rs = readXMLKeyString(xmlReader, ref value);
                            if (rs == 0)
                            {
                                recField.Value = UnencryptString(value);
                            }
                        }
                    }
                }
                else if (xmlReader.NodeType == XmlNodeType.EndElement)
                {
                    if (xmlReader.Name == "dict")
                    {
                        break;
                    }
                }
            }
            return recField;
        }

        /// <summary>
        /// Reads each dict of a type's fields array into an MTypeField until the array closes,
        /// consuming that closing element; always returns 0.
        /// </summary>
        private int readTypeFieldsFromXML(XmlTextReader xmlReader, ref List<MTypeField> values)
        {
            while (xmlReader.Read())
            {
                if ((xmlReader.NodeType == XmlNodeType.Element) && (xmlReader.Name == "dict"))
                {
                    MTypeField tField = loadTypeFieldFromXML(xmlReader);
                    values.Add(tField);
                }
                if ((xmlReader.NodeType == XmlNodeType.EndElement) && (xmlReader.Name == "array"))
                {
                    break;
                }
            }
            return (0);
        }

        /// <summary>
        /// Reads one type-field dict. The sensitive and show locals start as true, so a value that
        /// readXMLKeyBool does not recognise sets both to true.
        /// </summary>
        private MTypeField loadTypeFieldFromXML(XmlTextReader xmlReader)
        {
            MTypeField tField = new MTypeField();
            while (xmlReader.Read())
            {
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    if (xmlReader.Name == "key")
                    {
                        xmlReader.Read();
                        //handle key
                        if (xmlReader.Value == "name")
                        {
                            string value = "";
                            var rs = readXMLKeyString(xmlReader, ref value);
                            if (rs == 0)
                            {
                                tField.Name = value;
                            }
                        }
                        else if (xmlReader.Value == "ID")
                        {
                            int value = 0;
                            var rs = readXMLKeyInteger(xmlReader, ref value);
                            if (rs == 0)
                            {
                                tField.ID = value;
                            }
                        }
                        else if (xmlReader.Value == "sensitive")
                        {
                            bool value = true;
                            var rs = readXMLKeyBool(xmlReader, ref value);
                            if (rs == 0)
                            {
                                tField.Sensitive = value;
                            }
                        }
                        else if (xmlReader.Value == "show")
                        {
                            bool show = true;
                            var rs = readXMLKeyBool(xmlReader, ref show);
                            if (rs == 0)
                            {
                                tField.ShowInMain = show;
                            }
                        }
                        else if (xmlReader.Value == "type")
                        {
                            int value = 0;
                            var rs = readXMLKeyInteger(xmlReader, ref value);
                            if (rs == 0)
                            {
                                tField.FieldType = value;
                            }
                        }
                    }
                }
                else if (xmlReader.NodeType == XmlNodeType.EndElement)
                {
                    if (xmlReader.Name == "dict")
                    {
                        break;
                    }
                }
            }
            return tField;
        }
        #endregion Parsing Helpers
    
        #region Xml Helpers
        /// <summary>
        /// Reads the integer element after a key, with the reader starting on the key's text. For
        /// "&lt;key&gt;version&lt;/key&gt;", a newline, then "&lt;integer&gt;3&lt;/integer&gt;",
        /// the reads land on the key end, the newline, the integer element, the text "3" (parsed to
        /// 3) and the integer end. Without the newline, the whitespace step is skipped. Non-numeric
        /// text throws FormatException. Always returns 0.
        /// </summary>
        private int readXMLKeyInteger(XmlTextReader xmlReader, ref int value)
        {
            xmlReader.Read(); //should be a whitespace
            xmlReader.Read(); //should be the KEY start element
            if (xmlReader.NodeType == XmlNodeType.Whitespace)
            {
                xmlReader.Read(); //read the key text
            }
            xmlReader.Read(); //The end element
            value = Convert.ToInt32(xmlReader.Value);
            xmlReader.Read(); //read the end element for kay or string
            return 0;
        }

        /// <summary>
        /// Same walk as readXMLKeyInteger, keeping the text as it is. For
        /// "&lt;string&gt;&lt;/string&gt;" the node reached is the end element, so the value is an
        /// empty string. Always returns 0.
        /// </summary>
        protected int readXMLKeyString(XmlTextReader xmlReader, ref string value)
        {
            xmlReader.Read(); //should be a whitespace
            xmlReader.Read(); //should be the KEY start element
            if (xmlReader.NodeType == XmlNodeType.Whitespace)
            {
                xmlReader.Read(); //read the key text
            }
            xmlReader.Read(); //The end element
            value = xmlReader.Value;
            xmlReader.Read(); //read the end element for kay or string
            return 0;
        }

        /// <summary>
        /// Accepts the plist forms true and false as empty elements, matched by element name, or a
        /// string element whose text is true or false in any letter case. Any other value leaves
        /// the caller's value unchanged; for example, "&lt;string&gt;yes&lt;/string&gt;" keeps the
        /// default. Always returns 0.
        /// </summary>
        private int readXMLKeyBool(XmlTextReader xmlReader, ref bool value)
        {
            xmlReader.Read(); //should be a whitespace
            xmlReader.Read(); //should be the KEY start element
            if (xmlReader.NodeType == XmlNodeType.Whitespace)
            {
                xmlReader.Read(); //read the key text
            }
            if (xmlReader.Name == "true")
            {
                value = true;
            }
            else if (xmlReader.Name == "false")
            {
                value = false;
            }
            else if (xmlReader.Name == "string")
            {
                xmlReader.Read();
                if (xmlReader.Value.ToLower() == "true") value = true;
                else if (xmlReader.Value.ToLower() == "false") value = false;
                xmlReader.Read();
            }
            return 0;
        }

        /// <summary>
        /// Same walk as readXMLKeyString, converting the text with
        /// Constants.GetDateTimeFromXMLDateString.
        /// </summary>
        private int readXMLKeyDateTime(XmlTextReader xmlReader, ref DateTime dtvalue)
        {
            xmlReader.Read(); //should be a whitespace
            xmlReader.Read(); //should be the KEY start element
            if (xmlReader.NodeType == XmlNodeType.Whitespace)
            {
                xmlReader.Read(); //read the key text
            }
            xmlReader.Read(); //The end element
            string value = xmlReader.Value;

            dtvalue = Constants.GetDateTimeFromXMLDateString(value);

            xmlReader.Read(); //read the end element for kay or string
            return 0;
        }
        /// <summary>
        /// Reads a plain-format fields array. After four unconditional reads past the key text, it
        /// decrypts the text of each string element and adds it in order until the array closes.
        /// Always returns 0.
        /// </summary>
        private int readXMLKeyArray(XmlTextReader xmlReader, ref List<string> values)
        {
            xmlReader.Read();
            xmlReader.Read();
            xmlReader.Read();
            xmlReader.Read();
            while (xmlReader.Read())
            {
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    if (xmlReader.Name == "string")
                    {
                        xmlReader.Read();
                        values.Add(UnencryptString(xmlReader.Value));
                        xmlReader.Read();
                    }
                }
                if (xmlReader.NodeType == XmlNodeType.EndElement)
                {
                    if (xmlReader.Name == "array")
                    {
                        break;
                    }
                }
            }
            return (0);
        }

        #endregion
    }
}
