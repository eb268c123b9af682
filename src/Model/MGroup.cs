/*
 * Group model holding an ID, a name and a modification date. Each setter goes through
 * MNotifier.SetValue, so a real change flags the attached database as dirty. IsEqualsExceptModDate
 * compares ID and name, IsEquals adds the date compared as an XML date string, and CopyFrom copies
 * all three values through the setters. The serialization constructor and GetObjectData must use
 * the same keys, and the group ID is stored under "_typeID".
 */
using System;
using System.Runtime.Serialization;
using galmeRo.mSecure.Utilities;

namespace galmeRo.mSecure.Model
{
    [Serializable()]
    public class MGroup : MNotifier, ISerializable
    {
        #region Member variables

        private int _groupID;
        private String _name = "";

        private DateTime _modDate;
        #endregion

        public MGroup()
            : base()
        {
            // A new group keeps DateTime.MinValue until a date is set or copied in.
            _modDate = DateTime.MinValue;
        }

        public DateTime ModDate
        {
            get { return _modDate; }
            set { SetValue(ref _modDate, value); }
        }

        public int GroupID
        {
            get { return _groupID; }
            set { SetValue(ref _groupID, value); }
        }

        public String Name
        {
            get { return _name; }
            set { SetValue(ref _name, value); }
        }

        public static bool IsEqualsExceptModDate(MGroup t1, MGroup t2)
        {
            if (t1 == null && t2 == null)
            {
                return true;
            }

            if (t1 == null || t2 == null)
            {
                return false;
            }

            if ((t1.GroupID != t2.GroupID) || (t1.Name != t2.Name))
            {
                return false;
            }

            return true;
        }


        public static bool IsEquals(MGroup r1, MGroup r2)
        {
            if (r1 == null && r2 == null)
            {
                return true;
            }

            // If only one argument is null, IsEqualsExceptModDate returns false and the && stops
            // before either _modDate is read.
            if (IsEqualsExceptModDate(r1, r2) && (Constants.GetXMLDateStringFromDate(r1._modDate) == Constants.GetXMLDateStringFromDate(r2._modDate)))
            {
                return true;
            }
            return false;

        }


        /// <summary>
        /// Assigning through the properties means the database is flagged only for values that
        /// differ; group must not be null.
        /// </summary>
        public void CopyFrom(MGroup group)
        {
            this.GroupID = group.GroupID;
            this.Name = group.Name;
            this.ModDate = group.ModDate;
        }

        #region ISerializable Members

        protected MGroup(SerializationInfo info, StreamingContext ctxt)
            : this()
        {
            // Fields are written directly rather than through SetValue, so deserializing never
            // flags a database, and Db stays null from the base constructor.
            _groupID = (int)info.GetValue("_typeID", typeof(int));
            _name = (string)info.GetValue("_name", typeof(string));
            _name = Constants.RemoveBadChars(_name);
            _modDate = (DateTime)info.GetValue("_modDate", typeof(DateTime));

        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            MSecureData.Serialize(info, "_typeID", _groupID);
            MSecureData.Serialize(info, "_name", _name);
            MSecureData.Serialize(info, "_modDate", _modDate);
        }
        #endregion

    }
}
