using System;
using System.Collections.Generic;
using System.Xml;
using galmeRo.mSecure.Model;
using galmeRo.mSecure.Resources.Localization;
using galmeRo.mSecure.Utilities;

namespace galmeRo.mSecure.Conversion
{
    /// <summary>
    /// Imports a HandySafe 1.2 XML export. The root HandySafe element and the Folder elements in
    /// it, at any depth, hold Card elements; a card has a name attribute, Field elements that
    /// carry their name in an attribute and their value as text, and a Note element. Each folder
    /// with cards becomes a type named after it, whose fields are the names its cards use.
    /// </summary>
    public class ImporterHandySafeXML : Importer
    {
        public ImporterHandySafeXML()
            : base("HandySafe XML Files (*.xml)|*.xml|All Files (*.*)|*.*")
        {
        }

        /// <summary>
        /// A file that is not XML throws, with the text the File menu shows.
        /// </summary>
        public override ImportResult ImportData(string filePath)
        {
            XmlDocument xmlfile = new XmlDocument();
            // With no resolver, external resources the file refers to are not fetched.
            xmlfile.XmlResolver = null;
            try
            {
                xmlfile.Load(filePath);
            }
            catch (XmlException)
            {
                throw new Exception(Localization.This_is_an_invalid_HandySafe_Pro_file);
            }
            if (xmlfile.DocumentElement.Name != "HandySafe")
            {
                return ImportResult.kImportInvalidFile;
            }

            Dictionary<MType, List<MRecord>> found = new Dictionary<MType, List<MRecord>>();
            foreach (XmlElement folder in xmlfile.SelectNodes("/HandySafe | //Folder"))
            {
                MType type = new MType { Name = folder.GetAttribute("name") };
                List<MRecord> records = new List<MRecord>();
                foreach (XmlElement card in folder.SelectNodes("Card"))
                {
                    MRecord record = new MRecord { Description = card.GetAttribute("name") };
                    XmlNodeList fields = card.SelectNodes("Field");
                    for (int i = 0; i < fields.Count; i++)
                    {
                        addField(type, record, ((XmlElement)fields[i]).GetAttribute("name"), fields[i].InnerText, i + 1);
                    }
                    XmlNode note = card.SelectSingleNode("Note");
                    record.Note = note == null ? string.Empty : note.InnerText;
                    records.Add(record);
                }
                found.Add(type, records);
            }
            return importRecords(found);
        }
    }
}
