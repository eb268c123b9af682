/*
 * Record model holding a description, a note, an icon, a group, a favorite flag, an ordered list
 * of MRecordField values, attachment names and an image password. Scalar setters go through
 * MNotifier.SetValue, and the Fields setter marks dirty only when IsEqualFields finds a
 * difference. UpdateFieldsByType and Reorder keep the field list in step with an MType, and
 * AddField links each field to this record's Db. Description, note and field values pass through
 * Converter on serialization, and the reading constructor copes with shorter streams by checking
 * MemberCount.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using galmeRo.mSecure.Utilities;
using galmeRo.mSecure.Resources.Localization;

namespace galmeRo.mSecure.Model
{
    [Serializable()]
    public class MRecord : MNotifier, ISerializable
    {
        #region Member variables

        private int _recordID;
        private int _typeID;
        private String _description = "";
        /// <summary>
        /// Kept in the owning type's field order: after UpdateFieldsByType, position i matches type
        /// field i.
        /// </summary>
        private List<MRecordField> _fields;
        private String _note = "";
        private String _Icon = "";

        private DateTime _modDate;
        private int _groupID;
        private bool _favorite;

        /// <summary>
        /// Never null after construction. The getter returns this list itself, so callers add and
        /// clear entries in place without any dirty tracking.
        /// </summary>
        private List<String> _Attachments;
        private String _ImagePassword;

        #endregion

        public MRecord()
            : base()
        {
            _modDate = DateTime.MinValue;
            _fields = new List<MRecordField>();
            _Attachments = new List<string>();
            _ImagePassword = string.Empty;
        }

        public int RecordID
        {
            get { return _recordID; }
            set { SetValue(ref _recordID, value); }
        }

        public int TypeID
        {
            get { return _typeID; }
            set { SetValue(ref _typeID, value); }
        }

        public String Description
        {
            get { return _description; }
            set { SetValue(ref _description, value); }
        }

        public List<MRecordField> Fields
        {
            get { return _fields; }
            set
            {
                // Assigning a list equal to the current one (same count, pairwise equal FieldID
                // and Value) keeps the old list and leaves the database clean.
                if (!MRecord.IsEqualFields(this.Fields, value))
                {
                    this._fields = value;
                    this.setDirty();
                }
            }
        }

        public String Note
        {
            get { return _note; }
            set { SetValue(ref _note, value); }
        }

        public DateTime ModDate
        {
            get { return _modDate; }
            set { SetValue(ref _modDate, value); }
        }

        public String Icon
        {
            get { return _Icon; }
            set { SetValue(ref _Icon, value); }
        }

        public int GroupID
        {
            get { return _groupID; }
            set { SetValue(ref _groupID, value); }
        }

        public bool Favorite
        {
            get { return _favorite; }
            set { SetValue(ref _favorite, value); }
        }

        public List<String> Attachments
        {
            get { return _Attachments; }
        }

        public String ImagePassword
        {
            get { return _ImagePassword; }
            set { SetValue(ref _ImagePassword, value); }
        }

        /// <summary>
        /// Each string becomes a field with FieldID 0, and the IDs stay 0 until something such as
        /// UpdateFieldsByType assigns them.
        /// </summary>
        internal void AddFields(List<String> fields)
        {
            for (int i = 0; i < fields.Count; i++)
            {
                AddField(0, fields[i]);
            }
        }

        internal void AddFields(List<MRecordField> fields)
        {
            foreach (MRecordField field in fields)
            {
                AddField(field);

            }
        }

        public void AddField(MRecordField field)
        {
            // The field is linked to the record's database before it is added. AddDbFlag marks
            // that database dirty when Db is set, and reports a field that already had a Db.
            field.AddDbFlag(Db);
            Fields.Add(field);
        }

        public void AddField(int fieldID, String value)
        {
            MRecordField field = new MRecordField(fieldID, value);
            AddField(field);
        }

        /// <summary>
        /// Returns true only when the record passes every active check. A null type or group
        /// filter, or isFavorite false, turns that check off. The text check is a case-insensitive
        /// substring match over Description, Note and each field Value; for example, filter "Bank"
        /// matches the description "My bank login". A null or empty filter matches every record
        /// that passed the first checks.
        /// </summary>
        public bool IsFiltered(MType typeFilter, MGroup groupFilter, bool isFavorite, String filter)
        {
            if ((typeFilter != null) && (typeFilter.TypeID != this.TypeID))
                return false;

            if ((groupFilter != null) && (groupFilter.GroupID != this.GroupID))
                return false;

            if (isFavorite && (Favorite == false))
                return false;

            if (string.IsNullOrEmpty(filter))
                return true;

            // The filter is lowercased once here, and contains lowercases each container, so both
            // sides compare in lower case.
            filter = filter.ToLower();
            if (contains(this.Description, filter) || contains(this.Note, filter))
                return true;

            if (this.Fields != null)
            {
                foreach (MRecordField f in this.Fields)
                {
                    if (contains(f.Value, filter))
                        return true;
                }
            }

            return false;
        }

        private bool contains(String container, String filter)
        {
            // Null or empty text never matches; an empty filter has already returned true earlier.
            if (string.IsNullOrEmpty(container))
                return false;

            container = container.ToLower();
            return container.Contains(filter);
        }

        public static bool IsEqualExceptModDate(MRecord r1, MRecord r2)
        {
            if (r1 == null && r2 == null)
            {
                return true;
            }

            if (r1 == null || r2 == null)
            {
                return false;
            }

            // ModDate is left out here and added by IsEquals. Fields and then attachments are
            // compared after these scalars.
            if ((r1.RecordID != r2.RecordID) || (r1.TypeID != r2.TypeID) || (r1.Description != r2.Description) || (r1.Note != r2.Note) ||
                (r1.Icon != r2.Icon) || (r1.GroupID != r2.GroupID) || (r1.Favorite != r2.Favorite) || (r1.ImagePassword != r2.ImagePassword))
            {
                return false;
            }

            // Fields
            if (!IsEqualFields(r1.Fields, r2.Fields))
            {
                return false;
            }

            return IsEqualAttachments(r1.Attachments, r2.Attachments);
        }

        private static bool IsEqualFields(List<MRecordField> f1, List<MRecordField> f2)
        {
            // Counts are compared only when both lists exist. Elements are then compared position
            // by position, so the same fields in another order count as different.
            if ((f1 != null) && (f2 != null) && (f1.Count != f2.Count))
            {
                return false;
            }

            for (int i = 0; i < f1.Count; i++)
            {
                if (!MRecordField.IsEquals(f1[i], f2[i]))
                {
                    return false;
                }
            }
            return true;
        }


        private static bool IsEqualAttachments(List<String> a1, List<String> a2)
        {
            if ((a1 != null) && (a2 != null) && (a1.Count != a2.Count))
            {
                return false;
            }

            for (int i = 0; i < a1.Count; i++)
            {
                if (!a1[i].Equals(a2[i]))
                {
                    return false;
                }
            }
            return true;
        }





        public static bool IsEquals(MRecord r1, MRecord r2)
        {
            if (r1 == null && r2 == null)
            {
                return true;
            }

            if (IsEqualExceptModDate(r1, r2) && (Constants.GetXMLDateStringFromDate(r1._modDate) == Constants.GetXMLDateStringFromDate(r2._modDate)))
            {
                return true;
            }
            return false;

        }





        /// <summary>
        /// Brings Fields into line with type by position: field i takes the ID of type field i,
        /// missing positions get new empty fields, and extra fields are removed. For example, a
        /// type with 3 fields and a record with 5 leaves 3 fields with reassigned IDs. A type with
        /// 4 fields and a record with 2 adds 2 empty fields. Values are not moved, only relabeled.
        /// </summary>
        internal void UpdateFieldsByType(MType type)
        {


            for (int i = 0; i < type.Fields.Count; i++)
            {
                MRecordField field;
                if (i < Fields.Count)
                {
                    field = Fields[i];
                }
                else
                {
                    field = new MRecordField(0, "");
                    AddField(field);
                }
                MTypeField typefield = type.Fields[i];
                field.FieldID = typefield.ID;
            }

            // RemoveRange bypasses the Fields setter, so setDirty has to be called here.
            if (type.Fields.Count < Fields.Count)
            {
                Fields.RemoveRange(type.Fields.Count, Fields.Count - type.Fields.Count);
                setDirty();
            }
        }

        /// <summary>
        /// Builds a new list in typeOut's field order by matching FieldID. A type field with no
        /// matching record field gets a new empty field from GetFieldByFieldID, and record fields
        /// whose IDs are not in the type are dropped. The setter marks dirty only if the new list
        /// differs.
        /// </summary>
        internal void Reorder(MType typeOut)
        {
            List<MRecordField> fieldsOut = new List<MRecordField>();
            foreach (MTypeField tf in typeOut.Fields)
            {

                MRecordField f = GetFieldByFieldID(tf.ID);
                fieldsOut.Add(f);
            }
            Fields = fieldsOut;
        }

        internal String GetFieldValueByFieldID(int fieldID)
        {
            MRecordField field = GetFieldByFieldID(fieldID);
            if (field != null)
            {
                return (field.Value);
            }
            else
            {
                return ("");
            }
        }

        /// <summary>
        /// Returns the first field with this ID. If there is none, it returns a new empty field
        /// with that ID, which is neither in Fields nor linked to Db, so callers never get null.
        /// </summary>
        internal MRecordField GetFieldByFieldID(int fieldID)
        {

            MRecordField foundfield = null;
            foreach (MRecordField field in Fields)
            {
                if (field.FieldID == fieldID)
                {
                    foundfield = field;
                    break;
                }
            }
            if (foundfield == null) { foundfield = new MRecordField(fieldID, ""); }
            return foundfield;


        }

        /// <summary>
        /// Copies every value through the setters, so dirty flags fire only on differences. Fields
        /// are rebuilt as new MRecordField objects linked to this record's Db. Attachment names are
        /// copied into this record's own list rather than sharing record's list.
        /// </summary>
        public void CopyFrom(MRecord record)
        {
            RecordID = record.RecordID;
            TypeID = record.TypeID;
            Description = record.Description;
            Note = record.Note;
            Icon = record.Icon;
            GroupID = record.GroupID;
            Favorite = record.Favorite;
            ModDate = record.ModDate;

            // Swapping in an empty list marks dirty only if the current list was not already
            // empty; each AddField below flags the database again through AddDbFlag.
            Fields = new List<MRecordField>();
            foreach (MRecordField mrf in record.Fields)
            {
                MRecordField newField = new MRecordField(mrf.FieldID, mrf.Value);
                AddField(newField);
            }

            this.ImagePassword = record.ImagePassword;
            this.Attachments.Clear();
            if (record.Attachments != null)
            {
                if (record.Attachments.Count > 0)
                {
                    this.Attachments.AddRange(record.Attachments);
                }
            }
        }

        #region ISerializable Members

        /// <summary>
        /// Fields are read directly, so deserializing never flags a database. Description, note and
        /// image password come back through Converter.UnencryptText, under keys that GetObjectData
        /// writes with Converter.EncryptString.
        /// </summary>
        protected MRecord(SerializationInfo info, StreamingContext ctxt)
            : this()
        {
            this._recordID = (int)info.GetValue("_recordID", typeof(int));
            this._typeID = (int)info.GetValue("_typeID", typeof(int));
            this._Icon = (string)info.GetValue("_Icon", typeof(string));
            this._description = Converter.UnencryptText(info, "b_description");
            this._description = Constants.RemoveBadChars(_description);
            this._note = Converter.UnencryptText(info, "b_note");
            this._note = Constants.RemoveBadChars(_note);
            this._fields = (List<MRecordField>)info.GetValue("_fields", typeof(List<MRecordField>));
            this._modDate = (DateTime)info.GetValue("_modDate", typeof(DateTime));

            // Shorter streams are handled by member count. With fewer than 8 members, group and
            // favorite are not read; with fewer than 10, image password and attachments are not
            // read. Those values keep their defaults.
            int valueCount = info.MemberCount;
            if (valueCount >= 8)
            {
                this._groupID = (int)info.GetValue("_groupID", typeof(int));
                this._favorite = (bool)info.GetValue("_favorite", typeof(bool));
            }
            // Any group ID of 0 or below, including the default 0 from a short stream, is mapped
            // to MSecureData.UnassignedGroup's ID.
            if (GroupID <= 0)
            {
                this._groupID = MSecureData.UnassignedGroup.GroupID;
            }

            if (valueCount >= 10)
            {
                this._ImagePassword = Converter.UnencryptText(info, "_imagePassword");

                // The array is copied into a new list; a null or empty array leaves the empty list
                // created by this().
                string[] attachments = info.GetValue("_attachments", typeof(string[])) as string[];
                if (attachments != null && attachments.Length > 0)
                {
                    this._Attachments = new List<string>(attachments);
                }
            }
            if (Attachments == null)
            {
                this._Attachments = new List<string>();
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            MSecureData.Serialize(info, "_recordID", this._recordID);
            MSecureData.Serialize(info, "_typeID", this._typeID);
            MSecureData.Serialize(info, "_Icon", this._Icon);
            Converter.EncryptString(info, "b_description", _description);
            Converter.EncryptString(info, "b_note", _note);
            MSecureData.Serialize(info, "_fields", this._fields);
            MSecureData.Serialize(info, "_modDate", this._modDate);
            MSecureData.Serialize(info, "_groupID", this._groupID);
            // This remap runs after "_groupID" has been written, so it changes only the in-memory
            // value, not what this call stores.
            if (_groupID < 1)
            {
                this._groupID = MSecureData.UnassignedGroup.GroupID;
            }
            MSecureData.Serialize(info, "_favorite", this._favorite);
            // Image password and attachments are written only when there is at least one
            // attachment. A record without attachments therefore yields fewer members, which the
            // reading constructor handles through MemberCount.
            if (Attachments != null && Attachments.Count > 0)
            {
                Converter.EncryptString(info, "_imagePassword", _ImagePassword);
                MSecureData.Serialize(info, "_attachments", _Attachments.ToArray());
            }
        }
        #endregion
    }
}
