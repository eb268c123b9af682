/*
 * Holds a record ID and a modification date that cannot change after construction. The pair
 * round-trips through the ISerializable constructor and GetObjectData under the keys "_ID" and
 * "_ModDate". It does not derive from MNotifier, so creating one never flags a database as dirty.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using galmeRo.mSecure.Utilities;

namespace galmeRo.mSecure.Model
{
    [Serializable()]
    public class MDeletedItem : ISerializable
    {
        private int _ID;
        private DateTime _ModDate;

        public MDeletedItem(int id, DateTime moddate)
        {
            this._ID = id;
            this._ModDate = moddate;
        }

        public MDeletedItem(int id)
        {
            this._ID = id;
            // Uses local time from DateTime.Now, so ModDate follows the machine's clock and time
            // zone.
            this._ModDate = DateTime.Now;
        }

        public int ID
        {
            get { return _ID; }
        }

        public DateTime ModDate
        {
            get { return _ModDate; }
        }


        public static bool IsEquals(MDeletedItem r1, MDeletedItem r2)
        {
            if (r1 == null && r2 == null)
            {
                return true;
            }

            if (r1 == null || r2 == null)
            {
                return false;
            }

            // Dates are compared as the strings GetXMLDateStringFromDate returns, so two dates
            // that give the same string count as equal even if their ticks differ.
            if ((r1.ID == r2.ID) && (Constants.GetXMLDateStringFromDate(r1.ModDate) == Constants.GetXMLDateStringFromDate(r2.ModDate)))
            {
                return true;
            }
            return false;

        }






        #region ISerializable Members

        protected MDeletedItem(SerializationInfo info, StreamingContext ctxt)
        {
            this._ID = (int)info.GetValue("_ID", typeof(int));
            _ModDate = (DateTime)info.GetValue("_ModDate", typeof(DateTime));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            MSecureData.Serialize(info, "_ID", _ID);
            MSecureData.Serialize(info, "_ModDate", _ModDate);
        }
        #endregion

    }
}
