using System.Collections.Generic;

using galmeRo.mSecure.Controllers;
using galmeRo.mSecure.Utilities;

namespace galmeRo.mSecure.Model
{
    /// <summary> Stores the item counts for the respective types and groups. </summary>
    public class MAmounts
    {
        /// <summary>
        /// Each MAmount's Id is matched against record TypeID and GroupID. The first match wins and
        /// a record counts once per list.
        /// </summary>
        private MSecureData data;
        private List<MAmount> listTypes;
        private List<MAmount> listGroups;

        ///<summary> Amounts for each type. </summary>
        public List<MAmount> ListTypes { get { return listTypes; } }
        
        ///<summary> Amounts for each group. </summary>
        public List<MAmount> ListGroups { get { return listGroups; } }
                

        /// <summary> Calculates type/group amounts from PRIMARY mSecureDB. </summary>
        public MAmounts() : this(DataController.DB) { }

        /// <summary> Calculates type/group amounts from a specified mSecureDB. </summary>
        public MAmounts(mSecureDB db)
        {
            listTypes = new List<MAmount>();
            listGroups = new List<MAmount>();

            // With no database or no data, only the show-all and unassigned entries are produced,
            // all with zero counts.
            if (db != null && db.Data != null)
            {
                data = db.Data;
                // Missing records count as zero, for the show-all entries and in the loop below.
                int recordCount = data.Records == null ? 0 : data.Records.Count;

                //Init types
                listTypes.Add(new MAmount(-1, Constants.kTypeShowAll, recordCount));
                foreach (var t in data.Types)
                    listTypes.Add(new MAmount(t.TypeID, t.Name));
                // The unassigned entry goes last, so records whose TypeID matches no defined type
                // are counted only if it shares their ID.
                if(MSecureData.UnassignedType != null)
                listTypes.Add(new MAmount(MSecureData.UnassignedType.TypeID, MSecureData.UnassignedType.Name));

                //Init groups
                listGroups.Add(new MAmount(-1, Constants.kGroupsShowAll, recordCount));
                foreach (var g in data.Groups)
                    listGroups.Add(new MAmount(g.GroupID, g.Name));
                if(MSecureData.UnassignedGroup != null)
                listGroups.Add(new MAmount(MSecureData.UnassignedGroup.GroupID, MSecureData.UnassignedGroup.Name));

                //Init amounts               
                int tid;
                // Every record adds 1 to exactly one type entry and one group entry at most.
                // Records with unknown IDs are counted only in the show-all totals. For example, 3
                // records of type 7 give the type-7 entry an Amount of 3, and show-all stays at
                // the total record count.
                foreach (MRecord r in data.Records ?? new List<MRecord>())
                {
                    tid = r.TypeID;

                    foreach (MAmount tinfo in listTypes)
                    {
                        // The show-all entry has Id -1, so a record with TypeID -1 would be
                        // counted there twice, once in its total and once here.
                        if (tinfo.Id == tid)
                        {
                            tinfo.Amount += 1;
                            break;
                        }
                    }

                    int gid = r.GroupID;

                    foreach (MAmount ginfo in listGroups)
                    {
                        if (ginfo.Id == gid)
                        {
                            ginfo.Amount += 1;
                            break;
                        }
                    }
                }

            }           
            else
            {
                //Init types
                listTypes.Add(new MAmount(-1, Constants.kTypeShowAll, 0));
                if (MSecureData.UnassignedType != null)
                listTypes.Add(new MAmount(MSecureData.UnassignedType.TypeID, MSecureData.UnassignedType.Name, 0));

                //Init groups
                listGroups.Add(new MAmount(-1, Constants.kGroupsShowAll, 0));
                if (MSecureData.UnassignedGroup != null)
                listGroups.Add(new MAmount(MSecureData.UnassignedGroup.GroupID, MSecureData.UnassignedGroup.Name, 0));
                
            }
        }
    }
}
