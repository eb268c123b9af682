/*
 * Base for model objects that track changes. Each SetValue overload stores a new value only when
 * it differs from the old one, and first sets IsDirty on the attached MSecureData. Db is linked
 * through AddDbFlag when the object joins a database; until then changes flag nothing.
 */
using System;
using galmeRo.mSecure.Utilities;


namespace galmeRo.mSecure.Model
{
    public abstract class MNotifier
    {
        private MSecureData _db;

        public MSecureData Db
        {
            get { return _db; }
            set { _db = value; }
        }

        public MNotifier()
        {
            _db = null;

        }

        /// <summary>
        /// AddDbFlag calls this before replacing _db, so an object that is already linked is
        /// reported through MShow.Error.
        /// </summary>
        public void CheckNullDb()
        {
            if (_db != null)
            {
                MShow.Error("Database property must be null while adding to the database!");
            }
        }

        public void AddDbFlag(MSecureData db)
        {
            CheckNullDb();
            _db = db;
            // Joining a database itself counts as a change.
            setDirty();
        }

        protected void setDirty()
        {
            if (Db != null)
                Db.IsDirty = true;
        }

        protected void SetValue(ref bool property, bool value)
        {
            if (property != value)
            {
                this.setDirty();
                property = value;
            }
        }

        protected void SetValue(ref int property, int value)
        {
            if (property != value)
            {
                this.setDirty();
                property = value;
            }
        }

        protected void SetValue(ref string property, string value)
        {
            // The write is skipped only when both sides are null. The comparison uses the raw
            // value, while the stored value is the one returned by RemoveBadChars.
            if (null != property || null != value)
            {
                if (property != value)
                {
                    setDirty();
                    property = Constants.RemoveBadChars(value);
                }
            }
        }

        protected void SetValue(ref DateTime property, DateTime value)
        {
            if (property != value)
            {
                setDirty();
                property = value;
            }
        }
    }


}
