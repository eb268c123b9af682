/*
 * Imports a TurboPasswords v3 CSV export into the store held by DataController.DB.Data. ImportData
 * checks the header line, then uses mergeBrokenLines to join physical lines that belong to one
 * quoted record. For each record it builds a type from the Type column and the Label2 to Label6
 * columns, lets the store import that type, and fills a record whose fields are looked up on the
 * imported type by label.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace galmeRo.mSecure.Conversion
{
	public class ImporterTurboPassword : Importer
	{
		/// <summary>
		/// Zero-based column positions of one parsed CSV record; labels and data alternate, so
		/// Label n sits just before Data n.
		/// </summary>
		private enum enumFields
		{
			Category = 0,
			Type = 1,
			Label1 = 2,
			Data1 = 3,
			Label2 = 4,
			Data2 = 5,
			Label3 = 6,
			Data3 = 7,
			Label4 = 8,
			Data4 = 9,
			Label5 = 10,
			Data5 = 11,
			Label6 = 12,
			Data6 = 13,
			Label7 = 14,
			Data7 = 15,
			Label8 = 16,
			Data8 = 17,
			Label9 = 18,
			Data9 = 19,
			Note = 20,
			URL = 21,
			TopURL = 22,
			FormNumber = 23
		}

		public ImporterTurboPassword()
		 : base("TurboPasswords CSV Export File v3 (*.csv)|*.csv|All Files (*.*)|*.*")
		{
		}

		public override Utilities.ImportResult ImportData(string filePath)
		{
			string[] lines = File.ReadAllLines(filePath, System.Text.Encoding.Default);
			if (lines.Length < 3)
			{
				return Utilities.ImportResult.kImportNoData;
			}
			string firstLine = lines[0];
			if (!this.isTurboPasswordHeader(firstLine))
			{
				return Utilities.ImportResult.kImportInvalidFile;
			}
			List<string> records = this.mergeBrokenLines(lines);
			Model.MSecureData data = Controllers.DataController.DB.Data;
			foreach (string line in records)
			{
				List<string> elements = this.readCSVElementsFromLine(line);
				Model.MType mType = this.getMType(elements);
				// ImportType returns the type the store will use, and the record must take its
				// TypeID and fields from that returned type.
				mType = data.ImportType(mType);
				Model.MRecord @record = this.getMRecord(mType, elements);
				data.ImportRecord(@record);
			}
			return Utilities.ImportResult.kImportSuccess;
		}

		private Model.MRecord getMRecord(Model.MType type, List<string> elements)
		{
			Model.MRecord mRecord = new Model.MRecord();
			// Data1 becomes the description rather than a field; only pairs 2 to 6 become fields,
			// matching the labels getMType added.
			mRecord.Description = elements[(int)ImporterTurboPassword.enumFields.Data1];
			mRecord.TypeID = type.TypeID;
			mRecord.Note = elements[(int)ImporterTurboPassword.enumFields.Note];
			this.addRecordField(mRecord, elements, type, ImporterTurboPassword.enumFields.Label2, ImporterTurboPassword.enumFields.Data2);
			this.addRecordField(mRecord, elements, type, ImporterTurboPassword.enumFields.Label3, ImporterTurboPassword.enumFields.Data3);
			this.addRecordField(mRecord, elements, type, ImporterTurboPassword.enumFields.Label4, ImporterTurboPassword.enumFields.Data4);
			this.addRecordField(mRecord, elements, type, ImporterTurboPassword.enumFields.Label5, ImporterTurboPassword.enumFields.Data5);
			this.addRecordField(mRecord, elements, type, ImporterTurboPassword.enumFields.Label6, ImporterTurboPassword.enumFields.Data6);
			return mRecord;
		}

		private void addRecordField(Model.MRecord record, List<string> elements, Model.MType type, ImporterTurboPassword.enumFields label, ImporterTurboPassword.enumFields data)
		{
			string fieldname = elements[(int)label];
			string value = elements[(int)data];
			ImporterTurboPassword.addRecordField(record, type, fieldname, value);
		}

		private static void addRecordField(Model.MRecord record, Model.MType type, string fieldname, string value)
		{
			// Expects the label to be a field of the type, since getMType adds each label that
			// getMRecord passes here.
			Model.MTypeField mTypeField = type.FindField(fieldname);
			record.AddField(mTypeField.ID, value);
		}

		private Model.MType getMType(List<string> elements)
		{
			Model.MType mType = new Model.MType();
			mType.Name = elements[(int)ImporterTurboPassword.enumFields.Type];
			mType.AddField(elements[(int)ImporterTurboPassword.enumFields.Label2]);
			mType.AddField(elements[(int)ImporterTurboPassword.enumFields.Label3]);
			mType.AddField(elements[(int)ImporterTurboPassword.enumFields.Label4]);
			mType.AddField(elements[(int)ImporterTurboPassword.enumFields.Label5]);
			mType.AddField(elements[(int)ImporterTurboPassword.enumFields.Label6]);
			return mType;
		}

		private List<string> mergeBrokenLines(string[] lines)
		{
			List<string> records = new List<string>();
			string record = "";
			for (int i = 2; i < lines.Length; i++)
			{
				string line = lines[i];
				// A pending record means the previous line ended inside quotes, so scanning
				// resumes in that state, and a doubled quote toggles twice and changes nothing.
				// Example: 'a,"first' leaves a quote open, so 'second",b' is joined after a
				// newline and both lines are emitted as one record; a record still open at the end
				// of the file is not added.
				bool inQuotes = record.Length > 0;
				for (int j = 0; j < line.Length; j++)
				{
					if (line[j] == '"')
					{
						inQuotes = !inQuotes;
					}
				}
				if (record.Length > 0)
				{
					record = record + Environment.NewLine + line;
				}
				else
				{
					record = line;
				}
				if (!inQuotes)
				{
					records.Add(record);
					record = "";
				}
			}
			return records;
		}

		private bool isTurboPasswordHeader(string firstLine)
		{
			// Only a prefix match, so text after the version on the header line is accepted.
			return firstLine != null && firstLine.StartsWith("TurboPasswords CSV Export File v3");
		}
	}
}
