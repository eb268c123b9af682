using galmeRo.mSecure.Controllers;
using galmeRo.mSecure.Model;
using galmeRo.mSecure.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Xml;

namespace galmeRo.mSecure.Conversion
{
	/// <summary>
	/// Imports a KeePass 2 XML export. Each Group becomes one MType, and each of its Entry elements
	/// becomes an MRecord.
	/// </summary>
	class ImporterKeePass : Importer
	{
		public ImporterKeePass() :
			base("KeePass XML (v2.0) Files (*.xml)|*.xml|All Files (*.*)|*.*")
		{
		}

		public override ImportResult ImportData(string filePath)
		{
			DebugLogging.LogMessage("Initilizing Import from KeePass Xml File");
			XmlDocument xmlfile = new XmlDocument();
			// With no resolver, external resources the file refers to are not fetched while it
			// loads.
			xmlfile.XmlResolver = null;
			xmlfile.Load(filePath);
			if (xmlfile.DocumentElement.Name != "KeePassFile")
			{
				return ImportResult.kImportInvalidFile;
			}

			// "//Group" matches groups at every depth, nested ones included. ImportGroup reads
			// only direct Entry children, so each entry is imported once, under its nearest group.
			var groups = xmlfile.SelectNodes("//Group");

			// Start to import each group
			foreach (var group in groups)
			{
                ImportGroup((XmlNode)group);
            }
			
			DebugLogging.LogMessage("Finising import from KeePass Xml File");
			return ImportResult.kImportSuccess;
		}

		/// <summary>
		/// Imports one group. Groups without Entry children add no type and no records.
		/// </summary>
		private void ImportGroup(XmlNode group)
		{
            MSecureData dataStore = DataController.DB.Data;
			string groupName = "Unknown";
			// Only direct Name children count. If there are several, the last one wins, and
			// "Unknown" is used when none exists.
			foreach (XmlNode childNode in group.ChildNodes)
			{
				if (childNode.Name == "Name")
				{
					groupName = childNode.InnerText;
				}
			}

			MType groupType = new MType();
			groupType.Name = groupName;

			// We will keep the data as we need to figure out the fields and types first.
			List<MRecord> records = new List<MRecord>();

			// First look for any Entry Elements in this group
			const string xpath_entry = "Entry";
			XmlNodeList children = group.SelectNodes(xpath_entry);
			if (children != null && children.Count != 0)
			{
                // Start processing each entry				
                foreach (XmlNode child in children)
                {
                    var entryDictionary = ImportEntry(child);
                    // Entries with no keyed String elements produce no record.
                    if (entryDictionary.Count != 0)
                    {
                        MRecord record = new MRecord();
                        
                        // We need to determine if any fields match previous fields.
                        foreach (var keyValuePair in entryDictionary)
                        {
	                        // Title and Notes fill the record's own properties and never become
	                        // type fields. The continue statements skip to the next pair.
	                        switch (keyValuePair.Key)
	                        {
		                        case "Title":
                                    record.Description = removeWhiteSpaces(keyValuePair.Value);
			                        continue;
				                case "Notes":
					                // The note keeps its text unchanged, while titles and field
					                // values pass through removeWhiteSpaces.
					                record.Note = keyValuePair.Value;
					                continue;
                             
	                        }

	                        // Entries in the same group share fields by key name, so a key seen in
	                        // an earlier entry reuses that field's ID.
	                        MTypeField field = groupType.FindField(keyValuePair.Key);
	                        if (field == null)
	                        {
		                        // add the new field.
		                        field = groupType.AddField(keyValuePair.Key);
	                        }
	                        record.AddField(field.ID, removeWhiteSpaces(keyValuePair.Value));
                        }

                        records.Add(record);
                    }
                }

                // Add the type and update the typeIDs
                MType finalType = dataStore.ImportType(groupType);
                foreach (var record in records)
                {
	                // TypeID can only be set now, from the type ImportType returned.
	                record.TypeID = finalType.TypeID;
	                record.Reorder(finalType);
                    dataStore.ImportRecord(record);
                }
            }
		}

		/// <summary>
		/// Maps each direct String child's Key text to its Value text.
		/// </summary>
		private Dictionary<string, string> ImportEntry(XmlNode entry)
		{
			// We need to parse the entries. We just make a dictionary
			Dictionary<string, string> entryDictionary = new Dictionary<string, string>();

			// Child elements are all nested aptly named Strings
			XmlNodeList children = entry.SelectNodes("String");
			if(children != null)
			{
				// Process each node
				foreach (XmlNode child in children)
				{
					string key = "";
					string val = "";

					// Each contains a Key Element and a Value Element
					foreach (XmlNode subNode in child.ChildNodes)
					{
						// If Key or Value is repeated inside one String, the last one wins.
						switch (subNode.Name)
						{
							case "Key":
								key = subNode.InnerText;
								break;
							case "Value":
								val = subNode.InnerText;
								break;
						}
					}

					// The value can be empty but there must be a key
					if (!string.IsNullOrEmpty(key))
					{
						// Dictionary.Add throws ArgumentException if the same key appears twice in
						// one entry.
						entryDictionary.Add(key, val);
					}
				}
			}

			return entryDictionary;
		}
	}
}
