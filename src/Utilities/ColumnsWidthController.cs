/*
 * Keeps DataGridView column widths for each record type in one string. Entries are separated by
 * '#', and each holds a type name followed by ';'-separated widths. Stored widths are applied to a
 * grid only when their count matches the grid's column count. A single resize updates one entry in
 * place, or recaptures the whole grid when the entry does not fit. ToString rebuilds the string
 * form.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace galmeRo.mSecure.Utilities
{
    public class ColumnsWidthController
    {
        
        /// <summary>
        /// Null when built from a null or empty string. UpdateAllWidth creates it on first use.
        /// </summary>
        private Dictionary<String, Int32[]> cWidth { get; set; }

        private const Char typeseparator = '#';
        private const Char widthseparator = ';';

        /// <summary>
        /// "Login;120;80#Note;200" yields Login→[120,80] and Note→[200]. An entry whose first part
        /// parses as a number has no name and goes under Constants.kTypeShowAll with every part as
        /// a width, so "90;60" gives [90,60]. An empty entry gives an empty name with no widths,
        /// and a repeated name keeps its last widths.
        /// </summary>
        public ColumnsWidthController(String sWidth)
        {
            if (String.IsNullOrEmpty(sWidth))
            {
                cWidth = null;
                return;
            }
            cWidth = new Dictionary<String, Int32[]>();
            String[] recordTypes = sWidth.Split(typeseparator);
            foreach (String rec in recordTypes)
            {
                String[] parts = rec.Split(widthseparator);
                if (parts.Length > 0)
                {
                    Int32 len;
                    Int32 pos;
                    String typename;

                    if (Int32.TryParse(parts[0], out pos))
                    {
                        len = parts.Length;
                        typename = Constants.kTypeShowAll;
                        pos = 0;
                    }
                    else
                    {
                        len = parts.Length - 1;
                        typename = parts[0];
                        pos = 1;
                    }
                    Int32[] widths = new Int32[len];
                    for (Int32 i = 0; i < len; i++)
                    {
                        widths[i] = toInt(parts[i + pos]);

                    }
                    cWidth[typename] = widths;
                }
            }
        }

        /// <summary>
        /// Falls back to 100 for text that is not an integer, so "abc" becomes 100.
        /// </summary>
        private static Int32 toInt(String s)
        {
            Int32 result;
            Boolean parsed = Int32.TryParse(s, out result);
            if (!parsed)
            {
                result = 100;
            }
            return result;
        }

        /// <summary>
        /// The separator goes before every entry except the first, so Login [120,80] and Note [200]
        /// become "Login;120;80#Note;200". Entry order follows dictionary enumeration.
        /// </summary>
        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            if (cWidth != null)
            {
                String sep = string.Empty;
                foreach (KeyValuePair<String, Int32[]> entry in cWidth)
                {
                    sb.Append(sep);
                    if (String.IsNullOrEmpty(sep))
                    {
                        sep = typeseparator.ToString();
                    }
                    sb.Append(entry.Key);
                    foreach (Int32 width in entry.Value)
                    {
                        sb.Append(widthseparator);
                        sb.Append(width);
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Does nothing when there is no entry or the counts differ. For example, 3 stored widths
        /// leave a 4-column grid unchanged.
        /// </summary>
        public void SetGridColumnWidth(DataGridView grid, String typename)
        {
            if (cWidth != null)
            {
                Int32[] widths = getValue(typename);
                if (widths != null && widths.Length == grid.Columns.Count)
                {
                    for (Int32 i = 0; i < grid.Columns.Count; i++)
                    {
                        DataGridViewColumn column = grid.Columns[i];
                        column.Width = widths[i];
                    }
                }
            }
        }
        /// <summary>
        /// Replaces the entry for typename with the grid's current widths.
        /// </summary>
        public void UpdateAllWidth(DataGridView grid, String typename)
        {
            Int32[] widths = new Int32[grid.Columns.Count];
            for (Int32 i = 0; i < grid.Columns.Count; i++)
            {
                DataGridViewColumn column = grid.Columns[i];
                widths[i] = column.Width;
            }
            if (cWidth == null)
            {
                cWidth = new Dictionary<String, Int32[]>();
            }
            cWidth[typename] = widths;
        }

        /// <summary>
        /// Writes into the array held by the dictionary, so the change takes effect without
        /// reassignment. A missing entry, an index past the array or a column count mismatch
        /// triggers a full recapture.
        /// </summary>
        public void UpdateWidth(DataGridView grid, String typename, Int32 index, Int32 width)
        {
            Int32[] widths = getValue(typename);
            if ((widths == null) ||
                (widths.Length <= index) ||
                (widths.Length != grid.Columns.Count)
                )
            {
                UpdateAllWidth(grid, typename);
                return;
            }
            widths[index] = width;
        }

        /// <summary>
        /// Returns null when no dictionary exists or the key is absent.
        /// </summary>
        private Int32[] getValue(String key)
        {
            Int32[] result = null;
            if (cWidth != null)
            {
                Boolean found = cWidth.TryGetValue(key, out result);
                if (!found)
                {
                    result = null;
                }
            }
            return result;
        }

    }
}
