using System;
using System.Linq;
using galmeRo.mSecure.Model;
using galmeRo.mSecure.Utilities;

namespace galmeRo.mSecure.Controllers
{
    /// <summary>
    /// Which filter changed.
    /// </summary>
    public enum EnumFilterChangeSource
    {
        Text,
        Type,
        Group,
        Favorite
    }

    public class FilterChangedEventArgs : EventArgs
    {
        public FilterChangedEventArgs(EnumFilterChangeSource message)
        {
            Message = message;
        }

        public EnumFilterChangeSource Message { get; private set; }
    }

    /// <summary>
    /// The main window's filters: the type and group (by name), the search text and favorites,
    /// and the record shown. Setting a filter raises FilterChanged unless SupressFilterChanged is
    /// set. An empty type or group filter stands for all, as the show-all names do.
    /// </summary>
    public static class FilterController
    {
        private static string typeFilter = Constants.kTypeShowAll;
        private static string groupFilter = Constants.kGroupsShowAll;
        private static string textFilter = string.Empty;
        private static bool favoriteFilter;

        public static event EventHandler<FilterChangedEventArgs> FilterChanged;

        public static bool SupressFilterChanged { get; set; }

        /// <summary>
        /// While set, the grid's row changes don't change the record shown.
        /// </summary>
        public static bool SupressCurrentRecordChanged { get; set; }

        /// <summary>
        /// The ID of the record shown; -1 for none.
        /// </summary>
        public static int CurrentRecordID { get; set; } = -1;

        public static string TypeFilter
        {
            get { return typeFilter; }
            set
            {
                typeFilter = string.IsNullOrEmpty(value) ? Constants.kTypeShowAll : value;
                fire(EnumFilterChangeSource.Type);
            }
        }

        public static string GroupFilter
        {
            get { return groupFilter; }
            set
            {
                groupFilter = string.IsNullOrEmpty(value) ? Constants.kGroupsShowAll : value;
                fire(EnumFilterChangeSource.Group);
            }
        }

        public static string TextFilter
        {
            get { return textFilter; }
            set
            {
                textFilter = value ?? string.Empty;
                fire(EnumFilterChangeSource.Text);
            }
        }

        public static bool FavoriteFilter
        {
            get { return favoriteFilter; }
            set
            {
                favoriteFilter = value;
                fire(EnumFilterChangeSource.Favorite);
            }
        }

        /// <summary>
        /// True when the record passes every filter of the open vault.
        /// </summary>
        public static bool IsMatched(MRecord record)
        {
            MSecureData data = DataController.DB.Data;
            MType type = typeFilter == Constants.kTypeShowAll ? null : data.Types.Concat(new[] { MSecureData.UnassignedType }).FirstOrDefault(t => t.Name == typeFilter);
            MGroup group = groupFilter == Constants.kGroupsShowAll ? null : data.Groups.Concat(new[] { MSecureData.UnassignedGroup }).FirstOrDefault(g => g.Name == groupFilter);
            return record.IsFiltered(type, group, favoriteFilter, textFilter);
        }

        /// <summary>
        /// Shows everything again, without raising FilterChanged; the caller refills the grid.
        /// </summary>
        public static void Clear()
        {
            typeFilter = Constants.kTypeShowAll;
            groupFilter = Constants.kGroupsShowAll;
            textFilter = string.Empty;
            favoriteFilter = false;
        }

        private static void fire(EnumFilterChangeSource source)
        {
            if (!SupressFilterChanged && FilterChanged != null)
            {
                FilterChanged(null, new FilterChangedEventArgs(source));
            }
        }
    }
}
