/*
 * Keeps a bounded list of recently used file paths as a queue, with the oldest at the front and
 * the newest at the back, through one lazily created shared instance. Load rebuilds the list from
 * a semicolon-separated string by passing each piece through Add, and ToString writes it back in
 * the same format. Add and Remove match paths while ignoring case and surrounding spaces. Callers
 * read the list newest first, take the newest entry, or get paths with the startup folder filled
 * in.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace galmeRo.mSecure.Utilities
{
    public class MRU : Queue<string>
    {
        #region Private constants

        /// <summary>
        /// The most entries kept; Add drops the oldest ones beyond this.
        /// </summary>
        private const int MRUnumber = 6;

        #endregion

        #region Singleton

        private static MRU _MRUList;
        public static MRU List
        {
            get
            {
                if (_MRUList == null)
                {
                    _MRUList = new MRU();
                }
                return _MRUList;
            }
        }

        #endregion

        #region Public functions

        public void Load(string slist)
        {
            // Clearing first makes Load replace the list rather than merge into it; a null or
            // empty string leaves the list empty.
            Clear();
            if (!string.IsNullOrEmpty(slist))
            {
                string[] paths = slist.Split(';');
                foreach (string item in paths)
                {
                    Add(item);
                }
            }
        }

        public override String ToString()
        {
            string[] paths = ToArray();
            return string.Join(";", paths);
        }

        /// <summary>
        /// Adds an item to the MRU list and remove the oldest one if more than MRUnumber
        /// </summary>
        /// <param name="path">The path of the file to add to the list</param>
        public void Add(string path)
        {
            var tempList = new Queue<string>();
            // For a list of a, b, c, Add("B ") keeps a and c and then appends "B ", giving a, c,
            // "B ", so the new spelling replaces the old one.
            string sComparePath = path.Trim().ToLower();
            foreach (var item in this)
            {
                if (item.Trim().ToLower() != sComparePath)
                {
                    tempList.Enqueue(item);
                }
            }
            Clear();
            foreach (var item in tempList)
            {
                Enqueue(item);
            }
            Enqueue(path);
            while (Count > MRUnumber)
            {
                Dequeue();
            }
        }

        public void Remove(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            var tempList = new Queue<string>();
            string sComparePath = path.Trim().ToLower();
            foreach (var item in this)
            {
                if (item.Trim().ToLower() != sComparePath)
                {
                    tempList.Enqueue(item);
                }
            }
            Clear();
            foreach (var item in tempList)
            {
                Enqueue(item);
            }
        }

        /// <summary>
        /// Returns an <see cref="IEnumerable{T}"/> of paths, most recent first
        /// </summary>
        public IEnumerable<string> GetReversedList()
        {
            return this.Reverse();
        }

        public string GetLast()
        {
            // Last returns the newest entry; on an empty list it throws InvalidOperationException.
            return this.Last();
        }

        /// <summary>
        /// Parses the queue and convert path that don't contain a container path to the full path
        /// </summary>
        public string[] GetFullFileNames()
        {
            var paths = ToArray();
            for (int i = 0; i < paths.Length; i++)
            {
                // A bare file name has an empty directory part, so it is resolved against the
                // application's startup folder; only the returned copy changes, not the queue.
                if (Path.GetDirectoryName(paths[i]) == "")
                {
                    paths[i] = Path.Combine(Application.StartupPath, paths[i]);
                }
            }
            return paths;
        }

        #endregion

    }
}
