/*
 * Counts what a sync added, changed and deleted for groups, types and records, plus how many of
 * each the remote side held, and turns these counts into user-facing text. The sync code fills it
 * through the setters and increment methods. ToString gives one localized message per non-zero
 * count. ToShortString groups the counts per kind through format_changes. IsChanged sums the nine
 * change counters. The three remote counts are only stored, and none of the text or totals use
 * them.
 */
using System.Text;
using galmeRo.mSecure.Resources.Localization;

namespace galmeRo.mSecure.Model
{
    public class MSyncResults
    {

        #region fields

        private int _NumGroupsAdded;
        private int _NumGroupsChanged;
        private int _NumGroupsDeleted;

        private int _NumTypesAdded;
        private int _NumTypesChanged;
        private int _NumTypesDeleted;

        private int _NumRecordsAdded;
        private int _NumRecordsChanged;
        private int _NumRecordsDeleted;

        /// <summary>
        /// These are kept apart from the change counters and never reach ToString, ToShortString or
        /// IsChanged.
        /// </summary>
        private int _RemoteRecordCount;
        private int _RemoteTypeCount;
        private int _RemoteGroupCount;


        #endregion fields

        /// <summary>
        /// Every int field already defaults to 0; these assignments only make the starting state
        /// explicit.
        /// </summary>
        public MSyncResults()
        {
            this._NumGroupsAdded = 0;
            this._NumGroupsChanged = 0;
            this._NumGroupsDeleted = 0;

            this._NumTypesAdded = 0;
            this._NumTypesChanged = 0;
            this._NumTypesDeleted = 0;

            this._NumRecordsAdded = 0;
            this._NumRecordsChanged = 0;
            this._NumRecordsDeleted = 0;

            this._RemoteRecordCount = 0;
            this._RemoteTypeCount = 0;
            this._RemoteGroupCount = 0;
        }






        public int NumGroupsAdded
        {
            get { return _NumGroupsAdded; }
            set { _NumGroupsAdded = value; }
        }

        public int NumGroupsChanged
        {
            get { return _NumGroupsChanged; }
            set { _NumGroupsChanged = value; }
        }

        public int NumGroupsDeleted
        {
            get { return _NumGroupsDeleted; }
            set { _NumGroupsDeleted = value; }
        }

        public int NumTypesAdded
        {
            get { return _NumTypesAdded; }
            set { _NumTypesAdded = value; }
        }

        public int NumTypesChanged
        {
            get { return _NumTypesChanged; }
            set { _NumTypesChanged = value; }
        }

        public int NumTypesDeleted
        {
            get { return _NumTypesDeleted; }
            set { _NumTypesDeleted = value; }
        }

        public int NumRecordsAdded
        {
            get { return _NumRecordsAdded; }
            set { _NumRecordsAdded = value; }
        }

        public int NumRecordsChanged
        {
            get { return _NumRecordsChanged; }
            set { _NumRecordsChanged = value; }
        }

        public int NumRecordsDeleted
        {
            get { return _NumRecordsDeleted; }
            set { _NumRecordsDeleted = value; }
        }

        public int RemoteRecordCount
        {
            get { return _RemoteRecordCount; }
            set { _RemoteRecordCount = value; }
        }

        public int RemoteTypeCount
        {
            get { return _RemoteTypeCount; }
            set { _RemoteTypeCount = value; }
        }

        public int RemoteGroupCount
        {
            get { return _RemoteGroupCount; }
            set { _RemoteGroupCount = value; }
        }



        public void incrementGroupsAdded()
        {
            _NumGroupsAdded++;
        }

        /// <summary>
        /// Zero or negative counts are ignored, so a batch increment can never lower the total. The
        /// other batch increments use the same guard.
        /// </summary>
        public void incrementGroupsAdded(int count)
        {
            if (count > 0)
            {
                _NumGroupsAdded += count;
            }
        }

        public void incrementGroupsChanged()
        {
            _NumGroupsChanged++;
        }

        public void incrementGroupsDeleted()
        {
            _NumGroupsDeleted++;
        }

        public void incrementTypesAdded()
        {
            _NumTypesAdded++;
        }

        public void incrementTypesAdded(int count)
        {
            if (count > 0)
            {
                _NumTypesAdded += count;
            }
        }

        public void incrementTypesChanged()
        {
            _NumTypesChanged++;
        }

        public void incrementTypesDeleted()
        {
            _NumTypesDeleted++;
        }

        public void incrementRecordsAdded()
        {
            _NumRecordsAdded++;
        }

        public void incrementRecordsAdded(int count)
        {
            if (count > 0)
            {
                _NumRecordsAdded += count;
            }
        }

        public void incrementRecordsChanged()
        {
            _NumRecordsChanged++;
        }

        public void incrementRecordsDeleted()
        {
            _NumRecordsDeleted++;
        }

        public void incrementRemoteRecordCount()
        {
            _RemoteRecordCount++;
        }

        public void incrementRemoteTypeCount()
        {
            _RemoteTypeCount++;
        }

        public void incrementRemoteGroupCount()
        {
            _RemoteGroupCount++;
        }

        /// <summary>
        /// Starts with the success message and appends a localized "{0}" message for each counter
        /// above zero, in the order records, types, then groups. If all nine change counters are
        /// zero, the no-changes text is appended instead.
        /// </summary>
        public override string ToString()
        {
            StringBuilder results = new StringBuilder(Localization.The_sync_was_completed_successfully);
            if (_NumRecordsAdded > 0) { results.AppendFormat(Localization._0_records_added, _NumRecordsAdded); }
            if (_NumRecordsChanged > 0) { results.AppendFormat(Localization._0_records_changed, _NumRecordsChanged); }
            if (_NumRecordsDeleted > 0) { results.AppendFormat(Localization._0_records_deleted, _NumRecordsDeleted); }
            if (_NumTypesAdded > 0) { results.AppendFormat(Localization._0_types_added, _NumTypesAdded); }
            if (_NumTypesChanged > 0) { results.AppendFormat(Localization._0_types_changed, _NumTypesChanged); }
            if (_NumTypesDeleted > 0) { results.AppendFormat(Localization._0_types_deleted, _NumTypesDeleted); }
            if (_NumGroupsAdded > 0) { results.AppendFormat(Localization._0_groups_added, _NumGroupsAdded); }
            if (_NumGroupsChanged > 0) { results.AppendFormat(Localization._0_groups_changed, _NumGroupsChanged); }
            if (_NumGroupsDeleted > 0) { results.AppendFormat(Localization._0_groups_deleted, _NumGroupsDeleted); }

            // The leading + is unary and has no effect, and the remote counts are not part of this
            // total.
            int totalChanges =
                +_NumTypesAdded + _NumTypesChanged + _NumTypesDeleted
                + _NumRecordsAdded + _NumRecordsChanged + _NumRecordsDeleted
                + _NumGroupsAdded + _NumGroupsChanged + _NumGroupsDeleted;
            if (totalChanges == 0)
            {
                results.Append(Localization._No_changes);
            }

            return results.ToString();
        }

        /// <summary>
        /// Uses the shorter completion text followed by one segment per kind. For example, 2
        /// records added, 1 deleted and no other changes gives the completion text, a space, then
        /// "Records: 2 added, 1 deleted; " in the localized words.
        /// </summary>
        public string ToShortString()
        {
            StringBuilder results = new StringBuilder(Localization.The_sync_was_completed + " ");
            results.Append(format_changes(Localization.Records, _NumRecordsAdded, _NumRecordsChanged, _NumRecordsDeleted));
            results.Append(format_changes(Localization.Types, _NumTypesAdded, _NumTypesChanged, _NumTypesDeleted));
            results.Append(format_changes(Localization.Groups, _NumGroupsAdded, _NumGroupsChanged, _NumGroupsDeleted));


            int totalChanges =
                +_NumTypesAdded + _NumTypesChanged + _NumTypesDeleted
                + _NumRecordsAdded + _NumRecordsChanged + _NumRecordsDeleted
                + _NumGroupsAdded + _NumGroupsChanged + _NumGroupsDeleted;
            if (totalChanges == 0)
            {
                // Unlike ToString, this appends Localization.No_changes rather than _No_changes.
                results.Append(Localization.No_changes);
            }

            return results.ToString();
        }

        /// <summary>
        /// Returns an empty string when all three counts are zero, so a kind with no changes adds
        /// nothing. Otherwise it writes "name: ", then each non-zero count with its word, separated
        /// by ", " and ended by "; ". For example, added 0, changed 3 and deleted 4 gives "name: 3
        /// changed, 4 deleted; ".
        /// </summary>
        private string format_changes(string name, int added, int changed, int deleted)
        {
            StringBuilder results = new StringBuilder();
            if (added > 0 || changed > 0 || deleted > 0)
            {
                results.AppendFormat("{0}: ", name);
                // comma stays empty until the first part is written, so the first count never gets
                // a leading separator.
                string comma = "";
                if (added > 0) { results.AppendFormat("{0} {1}", added, Localization.added); comma = ", "; }
                if (changed > 0) { results.AppendFormat("{0}{1} {2}", comma, changed, Localization.changed); comma = ", "; }
                if (deleted > 0) { results.AppendFormat("{0}{1} {2}", comma, deleted, Localization.deleted); }
                results.Append("; ");
            }
            return results.ToString();
        }
        /// <summary>
        /// Returns the sum of the nine change counters as an int, leaving out the remote counts.
        /// With non-negative counters, zero means nothing was added, changed or deleted.
        /// </summary>
        public int IsChanged()
        {
            return
                this.NumGroupsAdded +
                this.NumGroupsChanged +
                this.NumGroupsDeleted +
                this.NumTypesAdded +
                this.NumTypesChanged +
                this.NumTypesDeleted +
                this.NumRecordsAdded +
                this.NumRecordsChanged +
                this.NumRecordsDeleted;
        }
    }
}
