/*
 * A single record value: a FieldID that matches an MTypeField ID, and a text Value. The value goes
 * through Constants.RemoveBadChars in the two-argument constructor, the setter and the
 * deserializer. Setters flag the attached database through MNotifier, and the value is written and
 * read through Converter under "b_Value".
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace galmeRo.mSecure.Model
{
    [Serializable()]
    public class MRecordField : MNotifier, ISerializable
    {
        #region Member variables

        private int _FieldID;
        private String _Value;

        #endregion

        public MRecordField()
            : base()
        {

        }

        public MRecordField(int fieldID, String value)
            : this()
        {
            _FieldID = fieldID;
            // The value is written directly, so constructing a field never flags a database.
            _Value = Utilities.Constants.RemoveBadChars(value);
        }

        public int FieldID
        {
            get { return _FieldID; }
            set { SetValue(ref _FieldID, value); }
        }



        public String Value
        {
            get { return _Value; }
            set { SetValue(ref _Value, value); }
        }






        public static bool IsEquals(MRecordField f1, MRecordField f2)
        {
            if (f1 == null && f2 == null)
            {
                return true;
            }

            if (f1 == null || f2 == null)
            {
                return false;
            }

            // Value is compared with string ==, which is ordinal and case-sensitive, and null
            // equals only null.
            if (f1.FieldID != f2.FieldID || f1.Value != f2.Value)
            {
                return false;
            }

            return true;
        }


        #region ISerializable Members

        /// <summary>
        /// This constructor does not chain to this(), but the base MNotifier constructor still runs
        /// and leaves Db null.
        /// </summary>
        protected MRecordField(SerializationInfo info, StreamingContext ctxt)
        {
            this._FieldID = (int)info.GetValue("_FieldID", typeof(int));
            this._Value = Converter.UnencryptText(info, "b_Value");
            this._Value = Utilities.Constants.RemoveBadChars(this._Value);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            MSecureData.Serialize(info, "_FieldID", this._FieldID);
            Converter.EncryptString(info, "b_Value", _Value);
        }
        #endregion

    }
}
