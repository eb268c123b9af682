/*
 * Type model: an ID, a name, an icon and an ordered list of MTypeField definitions that records
 * follow by position and ID. New field IDs come from GetNewFieldID, one more than the highest
 * current ID, both in AddField and in UpdateFieldIDs. Setters flag the attached database through
 * MNotifier, and AddField links each new field to the same Db. Equality compares ID, name, icon
 * and fields position by position, and IsEquals adds ModDate compared as an XML date string.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using galmeRo.mSecure.Utilities;
using galmeRo.mSecure.Resources.Localization;

namespace galmeRo.mSecure.Model
{
    [Serializable()]
    public class MType : MNotifier, ISerializable
    {
        #region Member variables

        private int _typeID;
        private String _name = "";
        private String _iconName = "";

        private List<MTypeField> _fields;

        private DateTime _modDate;
        #endregion

        public MType()
            : base()
        {
            _modDate = DateTime.MinValue;
            _fields = new List<MTypeField>();
        }

        public DateTime ModDate
        {
            get { return _modDate; }
            set { SetValue(ref _modDate, value); }
        }

        public int TypeID
        {
            get { return _typeID; }
            set { SetValue(ref _typeID, value); }
        }

        public String Name
        {
            get { return _name; }
            set { SetValue(ref _name, value); }
        }

        public List<MTypeField> Fields
        {
            get { return _fields; }
            // Unlike MRecord.Fields, any assignment marks dirty, even assigning the same list.
            set
            {
                _fields = value;
                setDirty();
            }
        }

        public String Icon
        {
            get { return _iconName; }
            set { SetValue(ref _iconName, value); }
        }

        /// <summary>
        /// Returns one more than the highest ID in Fields. For IDs 1, 4 and 2 it gives 5; for an
        /// empty list, or one with only non-positive IDs, it gives 1. IDs below the maximum are
        /// never handed out again.
        /// </summary>
        public int GetNewFieldID()
        {
            int maxFieldID = 0;
            foreach (MTypeField field in Fields)
            {
                if (maxFieldID < field.ID)
                {
                    maxFieldID = field.ID;
                }
            }
            return maxFieldID + 1;
        }

        /// <summary>
        /// Uses an exact, case-sensitive name match and returns the first hit, or null if there is
        /// none.
        /// </summary>
        internal MTypeField FindField(String fieldname)
        {
            MTypeField foundfield = null;
            foreach (MTypeField field in Fields)
            {
                if (field.Name == fieldname)
                {
                    foundfield = field;
                    break;
                }
            }
            return foundfield;
        }

        internal MTypeField AddField(string fieldName)
        {
            bool secureTypeField = false;
            string lowerName = fieldName.ToLower();
            // Marks a field sensitive when its lowercased name contains "password" or equals
            // "pin". So "Email Password" and "PIN" are sensitive, while "Pin code" is not.
            if (lowerName.Contains("password") || lowerName == "pin") { secureTypeField = true; }
            return AddField(fieldName, secureTypeField);
        }

        public MTypeField AddField(string fieldName, bool bSensitive)
        {
            return AddField(fieldName, bSensitive, false);
        }

        public MTypeField AddField(string fieldName, bool bSensitive, bool showInMain)
        {
            // New fields default to the text field type.
            return AddField(fieldName, bSensitive, showInMain, MTypeField.CONST_TYPE_Text_Field);
        }

        public MTypeField AddField(string fieldName, bool bSensitive, bool showInMain, int fieldType)
        {
            MTypeField typeField = new MTypeField(fieldName);
            // The ID is taken before the field joins Fields, so it is above every current ID.
            typeField.ID = GetNewFieldID();

            typeField.Sensitive = bSensitive;
            typeField.ShowInMain = showInMain;
            typeField.FieldType = fieldType;

            return AddField(typeField);
        }

        public MTypeField AddField(MTypeField field)
        {
            // The field is linked to this type's database first. AddDbFlag marks that database
            // dirty, and reports a field that already had a Db.
            field.AddDbFlag(Db);
            Fields.Add(field);

            return field;
        }

        public static bool IsEqualsExceptModDate(MType t1, MType t2)
        {
            if (t1 == null && t2 == null)
            {
                return true;
            }

            if (t1 == null || t2 == null)
            {
                return false;
            }

            if ((t1.TypeID != t2.TypeID) || (t1.Name != t2.Name) || (t1.Icon != t2.Icon))
            {
                return false;
            }

            return HasSameFields(t1, t2);
        }


        /// <summary>
        /// Both types must be non-null, which IsEqualsExceptModDate checks before calling. Fields
        /// are compared in order, so a reordered list does not count as the same.
        /// </summary>
        public static bool HasSameFields(MType t1, MType t2)
        {
            if (t1.Fields.Count != t2.Fields.Count)
            {
                return false;
            }

            for (int i = 0; i < t1.Fields.Count; i++)
            {
                if (!MTypeField.IsEquals(t1.Fields[i], t2.Fields[i]))
                {
                    return false;
                }
            }
            return true;
        }


        public static bool IsEquals(MType r1, MType r2)
        {
            if (r1 == null && r2 == null)
            {
                return true;
            }

            if (IsEqualsExceptModDate(r1, r2) && (Constants.GetXMLDateStringFromDate(r1._modDate) == Constants.GetXMLDateStringFromDate(r2._modDate)))
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// Gives each field with ID 0 or below a fresh ID, in list order, starting at
        /// GetNewFieldID. For example, IDs 3, 0, -1 become 3, 4, 5. Fields with positive IDs keep
        /// them.
        /// </summary>
        internal void UpdateFieldIDs()
        {
            int newFieldID = GetNewFieldID();
            foreach (MTypeField field in Fields)
            {
                if (field.ID <= 0)
                {
                    field.ID = newFieldID++;
                }
            }
        }

        /// <summary>
        /// Returns true when the count differs or any position holds a different ID. Only IDs are
        /// compared, so renamed fields in the same order do not count as a new order.
        /// </summary>
        internal bool HasNewOrder(MType othertype)
        {
            if (this.Fields.Count != othertype.Fields.Count)
            {
                return true;
            }

            for (int i = 0; i < this.Fields.Count; i++)
            {
                if (this.Fields[i].ID != othertype.Fields[i].ID)
                {
                    return true;
                }
            }

            return false;
        }


        public void CopyFrom(MType type)
        {
            TypeID = type.TypeID;
            Name = type.Name;
            Icon = type.Icon;
            // Fields is replaced before copying, so the copies go into a fresh list. Each copy is
            // a new MTypeField that AddField links to this type's Db.
            Fields = new List<MTypeField>();
            ModDate = type.ModDate;

            foreach (MTypeField tf in type.Fields)
            {
                MTypeField fieldCopy = new MTypeField { ID = tf.ID, Name = tf.Name, Sensitive = tf.Sensitive, ShowInMain = tf.ShowInMain, FieldType = tf.FieldType, FieldTypeText = tf.FieldTypeText };
                AddField(fieldCopy);
            }
        }

        #region ISerializable Members

        /// <summary>
        /// Fields are read directly rather than through setters, so deserializing never flags a
        /// database; the keys must match those in GetObjectData.
        /// </summary>
        protected MType(SerializationInfo info, StreamingContext ctxt)
            : this()
        {
            _typeID = (int)info.GetValue("_typeID", typeof(int));
            _name = (string)info.GetValue("_name", typeof(string));
            _name = Constants.RemoveBadChars(_name);
            _iconName = (string)info.GetValue("_iconName", typeof(string));
            _fields = (List<MTypeField>)info.GetValue("_fields", typeof(List<MTypeField>));
            _modDate = (DateTime)info.GetValue("_modDate", typeof(DateTime));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            MSecureData.Serialize(info, "_typeID", _typeID);
            MSecureData.Serialize(info, "_name", _name);
            MSecureData.Serialize(info, "_iconName", _iconName);
            MSecureData.Serialize(info, "_fields", _fields);
            MSecureData.Serialize(info, "_modDate", _modDate);
        }
        #endregion

    }
}
