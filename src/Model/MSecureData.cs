using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using galmeRo.mSecure.Controllers;
using galmeRo.mSecure.Conversion;
using galmeRo.mSecure.Resources.Localization;
using galmeRo.mSecure.Utilities;

namespace galmeRo.mSecure.Model
{
    /// <summary>
    /// The content of a vault: its types, groups and records, and the deletion markers that sync
    /// passes on to other copies.
    /// </summary>
    [Serializable()]
    public class MSecureData : ISerializable
    {
        #region Static Members

        /// <summary>
        /// Stands for records whose type is not in Types. It is in no list.
        /// </summary>
        public static MType UnassignedType { get; } = new MType { TypeID = 1, Name = Constants.kUnassignedType };

        /// <summary>
        /// Replaces any group ID of 0 or less. It is in no list.
        /// </summary>
        public static MGroup UnassignedGroup { get; } = new MGroup { GroupID = 1, Name = Constants.kUnassignedGroup };

        /// <summary>
        /// Adds exactly one entry; the readers count the entries.
        /// </summary>
        public static void Serialize(SerializationInfo info, string name, object value)
        {
            info.AddValue(name, value);
        }

        #endregion

        #region Properties

        public List<MType> Types { get; private set; }

        public List<MGroup> Groups { get; private set; }

        public List<MRecord> Records { get; private set; }

        public List<MDeletedItem> DeletedTypesList { get; private set; }

        public List<MDeletedItem> DeletedGroupsList { get; private set; }

        public List<MDeletedItem> DeletedRecordsList { get; private set; }

        /// <summary>
        /// Set when anything in the vault changes; cleared when it is saved.
        /// </summary>
        public bool IsDirty { get; set; }

        #endregion

        #region Constructors

        public MSecureData()
        {
            Types = new List<MType>();
            Groups = new List<MGroup>();
            Records = new List<MRecord>();
            DeletedTypesList = new List<MDeletedItem>();
            DeletedGroupsList = new List<MDeletedItem>();
            DeletedRecordsList = new List<MDeletedItem>();
        }

        #endregion

        #region Adding and deleting

        /// <summary>
        /// Keeps the type's ID when it has one, else gives it a fresh one.
        /// </summary>
        public void AddType(MType type)
        {
            if (type.TypeID <= 0)
            {
                type.TypeID = newID(Types.Select(t => t.TypeID), DeletedTypesList, UnassignedType.TypeID);
            }
            setDbFlag(type);
            Types.Add(type);
            IsDirty = true;
        }

        public void AddGroup(MGroup group)
        {
            if (group.GroupID <= 0)
            {
                group.GroupID = newID(Groups.Select(g => g.GroupID), DeletedGroupsList, UnassignedGroup.GroupID);
            }
            group.Db = this;
            Groups.Add(group);
            IsDirty = true;
        }

        public void AddRecord(MRecord record)
        {
            if (record.RecordID <= 0)
            {
                record.RecordID = newID(Records.Select(r => r.RecordID), DeletedRecordsList, 0);
            }
            setDbFlag(record);
            Records.Add(record);
            IsDirty = true;
        }

        /// <summary>
        /// Returns the type that imported records use: an existing type of the same name whose
        /// fields of the same names have the same IDs, else the given type, added with a fresh ID.
        /// </summary>
        public MType ImportType(MType type)
        {
            MType existing = findTypeByName(type.Name);
            if (existing != null && type.Fields.TrueForAll(f => { MTypeField e = existing.FindField(f.Name); return e != null && e.ID == f.ID; }))
            {
                return existing;
            }
            type.TypeID = 0;
            type.ModDate = DateTime.Now;
            AddType(type);
            return type;
        }

        /// <summary>
        /// Adds a record as a new one: a fresh ID, modified now.
        /// </summary>
        public void ImportRecord(MRecord record)
        {
            record.RecordID = 0;
            record.ModDate = DateTime.Now;
            AddRecord(record);
        }

        /// <summary>
        /// Finds a type by name, or creates it with the given number of fields. An empty name gives
        /// the unassigned type.
        /// </summary>
        public MType AssignTypeByName(string name, int fieldCount)
        {
            if (string.IsNullOrEmpty(name) || name == UnassignedType.Name)
            {
                return UnassignedType;
            }
            MType type = findTypeByName(name);
            if (type == null)
            {
                type = new MType { Name = name, ModDate = DateTime.Now };
                for (int i = 0; i < fieldCount; i++)
                {
                    type.AddField(string.Format(Localization.Field_0, i + 1), false);
                }
                AddType(type);
            }
            return type;
        }

        /// <summary>
        /// Finds a group by name, or creates it. An empty name gives the unassigned group.
        /// </summary>
        public MGroup AssignGroupByName(string name)
        {
            if (string.IsNullOrEmpty(name) || name == UnassignedGroup.Name)
            {
                return UnassignedGroup;
            }
            MGroup group = Groups.Find(g => g.Name == name);
            if (group == null)
            {
                group = new MGroup { Name = name, ModDate = DateTime.Now };
                AddGroup(group);
            }
            return group;
        }

        /// <summary>
        /// Removes the record and leaves a deletion marker for sync.
        /// </summary>
        public void DeleteRecord(MRecord record)
        {
            if (Records.Remove(record))
            {
                DeletedRecordsList.Add(new MDeletedItem(record.RecordID));
                IsDirty = true;
            }
        }

        /// <summary>
        /// Removes the type and leaves a deletion marker; its records become unassigned and keep
        /// their values.
        /// </summary>
        public void DeleteType(MType type)
        {
            if (Types.Remove(type))
            {
                DeletedTypesList.Add(new MDeletedItem(type.TypeID));
                foreach (MRecord record in Records.Where(r => r.TypeID == type.TypeID))
                {
                    record.TypeID = UnassignedType.TypeID;
                    record.ModDate = DateTime.Now;
                }
                IsDirty = true;
            }
        }

        /// <summary>
        /// Removes the group and leaves a deletion marker; its records become unassigned.
        /// </summary>
        public void DeleteGroup(MGroup group)
        {
            if (Groups.Remove(group))
            {
                DeletedGroupsList.Add(new MDeletedItem(group.GroupID));
                foreach (MRecord record in Records.Where(r => r.GroupID == group.GroupID))
                {
                    record.GroupID = UnassignedGroup.GroupID;
                    record.ModDate = DateTime.Now;
                }
                IsDirty = true;
            }
        }

        private static readonly Random random = new Random();

        /// <summary>
        /// A random ID above reserved that is neither in use nor deleted, so a deleted ID is never
        /// reused, and items that two copies of a vault add between syncs don't share an ID.
        /// </summary>
        private static int newID(IEnumerable<int> ids, List<MDeletedItem> deleted, int reserved)
        {
            HashSet<int> taken = new HashSet<int>(ids.Concat(deleted.Select(d => d.ID)));
            int id;
            do
            {
                id = random.Next(reserved + 1, int.MaxValue);
            }
            while (taken.Contains(id));
            return id;
        }

        #endregion

        #region Finding

        public MType findTypeByName(string name)
        {
            return Types.Find(t => t.Name == name);
        }

        /// <summary>
        /// Returns null when no type, not even the unassigned one, has the ID.
        /// </summary>
        public MType findTypeByID(int id)
        {
            MType type = Types.Find(t => t.TypeID == id);
            if (type == null && id == UnassignedType.TypeID)
            {
                type = UnassignedType;
            }
            return type;
        }

        public string findTypeNameByID(int id)
        {
            MType type = findTypeByID(id);
            return type == null ? string.Empty : type.Name;
        }

        public MGroup findGroupByID(int id)
        {
            MGroup group = Groups.Find(g => g.GroupID == id);
            if (group == null && id == UnassignedGroup.GroupID)
            {
                group = UnassignedGroup;
            }
            return group;
        }

        public string findGroupNameByID(int id)
        {
            MGroup group = findGroupByID(id);
            return group == null ? string.Empty : group.Name;
        }

        public int MaxFieldCount()
        {
            return Records.Select(r => r.Fields.Count).DefaultIfEmpty(0).Max();
        }

        #endregion

        #region Sorting and normalizing

        public void SortTypesByName()
        {
            Types.Sort((t1, t2) => string.Compare(t1.Name, t2.Name, StringComparison.CurrentCultureIgnoreCase));
        }

        public void SortGroupsByName()
        {
            Groups.Sort((g1, g2) => string.Compare(g1.Name, g2.Name, StringComparison.CurrentCultureIgnoreCase));
        }

        public void SortRecordsByTypeAndName()
        {
            Records.Sort((r1, r2) =>
            {
                int result = string.Compare(findTypeNameByID(r1.TypeID), findTypeNameByID(r2.TypeID), StringComparison.CurrentCultureIgnoreCase);
                return result != 0 ? result : string.Compare(r1.Description, r2.Description, StringComparison.CurrentCultureIgnoreCase);
            });
        }

        /// <summary>
        /// Attaches every type, group, record and field to this vault, so their changes mark it
        /// dirty.
        /// </summary>
        public void SetDbFlagForAll()
        {
            Types.ForEach(setDbFlag);
            Groups.ForEach(g => g.Db = this);
            Records.ForEach(setDbFlag);
        }

        private void setDbFlag(MType type)
        {
            type.Db = this;
            type.Fields.ForEach(f => f.Db = this);
        }

        private void setDbFlag(MRecord record)
        {
            record.Db = this;
            record.Fields.ForEach(f => f.Db = this);
        }

        /// <summary>
        /// Gives fields without an ID one, and lines each record's fields up with its type's
        /// fields by position. Records of an unknown type keep their fields.
        /// </summary>
        public void UpdateTypeFields()
        {
            foreach (MType type in Types)
            {
                type.UpdateFieldIDs();
                foreach (MRecord record in Records.Where(r => r.TypeID == type.TypeID))
                {
                    record.UpdateFieldsByType(type);
                }
            }
        }

        /// <summary>
        /// Makes records of unknown groups and types unassigned, then updates the type fields.
        /// </summary>
        public void Normalize()
        {
            foreach (MRecord record in Records)
            {
                if (findGroupByID(record.GroupID) == null)
                {
                    record.GroupID = UnassignedGroup.GroupID;
                }
                if (findTypeByID(record.TypeID) == null)
                {
                    record.TypeID = UnassignedType.TypeID;
                }
            }
            SetDbFlagForAll();
            UpdateTypeFields();
        }

        #endregion

        #region Loading

        /// <summary>
        /// Replaces the content with a backup's, read with the open vault's password.
        /// </summary>
        public void LoadFromXml(string xml)
        {
            replaceWith(new ImporterXML(DataController.DB.Converter).GetData(xml));
        }

        /// <summary>
        /// Replaces the content with a sync file's; an empty password means the stored cloud
        /// password.
        /// </summary>
        public void LoadFromDropbox(string xml, string password)
        {
            replaceWith(new ImporterDropbox(password).GetData(xml));
        }

        private void replaceWith(MSecureData data)
        {
            Types = data.Types;
            Groups = data.Groups;
            Records = data.Records;
            DeletedTypesList = data.DeletedTypesList;
            DeletedGroupsList = data.DeletedGroupsList;
            DeletedRecordsList = data.DeletedRecordsList;
            SetDbFlagForAll();
            IsDirty = true;
        }

        #endregion

        #region Statistics

        /// <summary>
        /// The statistics: counts of types, groups, records and deletion markers, then the number
        /// of records of each type and each group.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0}: {1}", Localization.Types, Types.Count).AppendLine();
            sb.AppendFormat("{0}: {1}", Localization.Groups, Groups.Count).AppendLine();
            sb.AppendFormat("{0}: {1}", Localization.Records, Records.Count).AppendLine();
            sb.AppendFormat("{0} {1}/{2}/{3}: {4}/{5}/{6}", Localization.deleted, Localization.Types, Localization.Groups, Localization.Records,
                DeletedTypesList.Count, DeletedGroupsList.Count, DeletedRecordsList.Count).AppendLine();
            foreach (MType type in Types)
            {
                sb.AppendFormat("{0}: {1}", type.Name, Records.Count(r => r.TypeID == type.TypeID)).AppendLine();
            }
            foreach (MGroup group in Groups)
            {
                sb.AppendFormat("{0}: {1}", group.Name, Records.Count(r => r.GroupID == group.GroupID)).AppendLine();
            }
            return sb.ToString();
        }

        #endregion

        #region ISerializable Members

        protected MSecureData(SerializationInfo info, StreamingContext ctxt)
        {
            Types = (List<MType>)info.GetValue("_types", typeof(List<MType>));
            Groups = (List<MGroup>)info.GetValue("_groups", typeof(List<MGroup>));
            Records = (List<MRecord>)info.GetValue("_records", typeof(List<MRecord>));
            DeletedTypesList = (List<MDeletedItem>)info.GetValue("_deletedTypes", typeof(List<MDeletedItem>));
            DeletedGroupsList = (List<MDeletedItem>)info.GetValue("_deletedGroups", typeof(List<MDeletedItem>));
            DeletedRecordsList = (List<MDeletedItem>)info.GetValue("_deletedRecords", typeof(List<MDeletedItem>));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Serialize(info, "_types", Types);
            Serialize(info, "_groups", Groups);
            Serialize(info, "_records", Records);
            Serialize(info, "_deletedTypes", DeletedTypesList);
            Serialize(info, "_deletedGroups", DeletedGroupsList);
            Serialize(info, "_deletedRecords", DeletedRecordsList);
        }

        #endregion
    }
}
