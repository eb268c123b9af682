/*
 * Defines one field of a record type: its name, sensitivity, whether it shows in the main view,
 * its input format and its ID, with property changes routed through the inherited SetValue. The
 * integer FieldType is tied to the MSFormats display list by position, and FieldTypeText converts
 * between the two. Custom serialization writes five named entries and reads them back in the
 * deserialization constructor. The Sensitive flag is stored inverted under "_showInMain", and the
 * true ShowInMain value is stored under "_showInMainReal".
 */
using System;

using System.Xml.Serialization;
using System.Collections.Generic;
using System.Xml.Schema;

using galmeRo.mSecure.Resources.Localization;

using System.Runtime.Serialization;
using galmeRo.mSecure.Utilities;

namespace galmeRo.mSecure.Model
{

    [Serializable]
    public class MTypeField : MNotifier, ISerializable
    {
        #region Full Properties

        /// <summary>
        /// The order here is the mapping for FieldType: each CONST_TYPE value below is the index of
        /// its display name in this list. Reordering or inserting entries changes what stored
        /// FieldType numbers mean.
        /// </summary>
        public static readonly List<string> MSFormats = new List<string>(new string[] {
            Localization.Text_Field ,
            Localization.Text_Field_no_auto_correct,
            Localization.URL_Field ,
            Localization.Alpha_Numeric_Field,
            Localization.Phone_Number_Field ,
            Localization.Email_Field ,
            Localization.Number_Field ,
            Localization.Username,
            Localization.Password});

        /// <summary>
        /// The values 0 to 8 match the nine MSFormats positions, so each constant doubles as an
        /// index into that list.
        /// </summary>
        public const int CONST_TYPE_Text_Field = 0;
        public const int CONST_TYPE_Text_Field_no_auto_correct = 1;
        public const int CONST_TYPE_URL_Field = 2;
        public const int CONST_TYPE_Alpha_Numeric_Field = 3;
        public const int CONST_TYPE_Phone_Number_Field = 4;
        public const int CONST_TYPE_Email_Field = 5;
        public const int CONST_TYPE_Number_Field = 6;
        public const int CONST_TYPE_Username = 7;
        public const int CONST_TYPE_Password = 8;
                
        private string _name;
        private bool _sensitive;
        private bool _showInMain;
        private int _fieldType;
        private int _ID;






        public string Name
        {
            get { return _name; }
            set { SetValue(ref _name, value); }
        }

        public bool Sensitive
        {
            get { return _sensitive; }
            set { SetValue(ref _sensitive, value); }
        }

        public bool ShowInMain
        {
            get { return _showInMain; }
            set { SetValue(ref _showInMain, value); }
        }

        public int FieldType
        {
            get { return _fieldType; }
            set { SetValue(ref _fieldType, value); }
        }

        public int ID
        {
            get { return _ID; }
            set { SetValue(ref _ID, value); }
        }


        #endregion


        #region Constructors

        /// <summary>
        /// New fields start as plain text, not sensitive and visible in the main view.
        /// </summary>
        public MTypeField()
        {
            _sensitive = false;
            _showInMain = true;
            _fieldType = CONST_TYPE_Text_Field;
        }

        /// <summary>
        /// Chains through the name constructor to the default one, so ShowInMain stays true and the
        /// name is passed through RemoveBadChars before these two fields are set.
        /// </summary>
        public MTypeField(string fieldname, bool sensitive, int fieldtype) : this(fieldname)
        {
            _sensitive = sensitive;
            _fieldType = fieldtype;
        }

        /// <summary>
        /// The format is given by its display text and mapped through FieldTypeText. Text not found
        /// in MSFormats stores -1.
        /// </summary>
        public MTypeField(string fieldname, bool sensitive, string fieldtypename) : this(fieldname)
        {
            _sensitive = sensitive;
            FieldTypeText = fieldtypename;
        }

        public MTypeField(string fieldName) : this()
        {
            _name = Constants.RemoveBadChars(fieldName);
        }

        #endregion


        #region Equals

        /// <summary>
        /// Two nulls count as equal and one null as unequal. ShowInMain is not compared, so fields
        /// differing only in visibility are equal.
        /// </summary>
        public static bool IsEquals(MTypeField f1, MTypeField f2)
        {
            if (f1 == null && f2 == null)
                return true;

            if (f1 == null || f2 == null)
                return false;

            if (f1.Name != f2.Name) return false;
            if (f1.ID != f2.ID) return false;
            if (f1.Sensitive != f2.Sensitive) return false;
            if (f1.FieldType != f2.FieldType) return false;

            return true;
        }

        #endregion


        #region Serialization & Formatting

        public string FieldTypeText
        {
            // The getter indexes MSFormats by FieldType; for example, FieldType 5 yields the
            // Email_Field text. The setter does the reverse lookup with IndexOf.
            get { return MSFormats[FieldType]; }
            set { FieldType = MSFormats.IndexOf(value); }
        }


        /// <summary>
        /// This constructor does not chain to the default one, so any field not read here keeps its
        /// language default (false, 0 or null).
        /// </summary>
        protected MTypeField(SerializationInfo info, StreamingContext ctxt)
        {
            #region xml
            _ID = (int)info.GetValue("_ID", typeof(int));
            _name = (string)info.GetValue("_name", typeof(string));

            _name = Constants.RemoveBadChars(_name);

            _fieldType = (int)info.GetValue("_fieldType", typeof(int));
            // The "_showInMain" entry holds the inverse of Sensitive, which matches how
            // GetObjectData writes it.
            _sensitive = ! (bool)info.GetValue("_showInMain", typeof(bool));

            int count = info.MemberCount;
            // With only the four older entries present, _showInMain keeps false. "_showInMainReal"
            // is read only when at least five members exist.
            if (count >= 5)
                _showInMain = (bool)info.GetValue("_showInMainReal", typeof(bool));

            #endregion xml
        }


        /// <summary>
        /// Writes the same five keys the deserialization constructor reads; the key names and the
        /// inversion of _sensitive must stay in step with it.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            MSecureData.Serialize(info, "_ID", _ID);
            MSecureData.Serialize(info, "_name", _name);
            MSecureData.Serialize(info, "_fieldType", _fieldType);
            MSecureData.Serialize(info, "_showInMain", !_sensitive);
            MSecureData.Serialize(info, "_showInMainReal", _showInMain);
        }
        #endregion


    }
}
