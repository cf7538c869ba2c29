// ExplorerItem.cs

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace FineBytes.MEX.Explorer
{
    /// <summary>
    /// Member names must match Environment.SpecialFolder members, because SpecialFolderPath parses
    /// them by name.
    /// </summary>
    public enum SpecialFolder
    {
        Desktop,
        MyDocuments,
        Favorites
    }

    /// <summary>
    /// A folder or file that a FileExplorer shows: one on disk, an entry inside a .zip archive, or
    /// the ".." item, which only moves up.
    /// </summary>
    public class ExplorerItem
    {
        internal readonly string Name;
        /// <summary>
        /// A disk path, or for an archive entry the .zip's path joined with the entry's path; the
        /// ".." item holds the folder it is shown in.
        /// </summary>
        internal readonly string FullPath;
        internal readonly bool IsFolder;
        /// <summary>
        /// False for archive entries and for "..", which keeps them out of delete, rename, drag and
        /// shell verbs.
        /// </summary>
        internal readonly bool IsFileSystem;
        internal readonly long Size;
        internal readonly DateTime Modified;
        internal readonly FileAttributes Attributes;
        /// <summary>
        /// Set only after construction, by Populate, on the ".." item.
        /// </summary>
        internal bool IsUp;

        internal ExplorerItem(string name, string fullPath, bool isFolder, bool isFileSystem,
            long size, DateTime modified, FileAttributes attributes)
        {
            Name = name;
            FullPath = fullPath;
            IsFolder = isFolder;
            IsFileSystem = isFileSystem;
            Size = size;
            Modified = modified;
            Attributes = attributes;
        }

        /// <summary>
        /// Set by Populate and replaced on each refill, so it is valid only until the next one.
        /// </summary>
        public ListViewItem ListViewItem { get; internal set; }

        public bool IsDesktopFolder()
        {
            // An exact string comparison, which works because both sides are normalized by
            // FileExplorer.FullPath.
            return IsFileSystem && FullPath == FileExplorer.SpecialFolderPath(SpecialFolder.Desktop);
        }

        /// <summary>
        /// The text of a column: 0 Name, 1 Size, 2 Type, 3 Date Modified, 4 Attributes. The ".."
        /// item shows its name alone.
        /// </summary>
        internal string Cell(int column, string dateFormat)
        {
            if (IsUp && column > 0) return string.Empty;
            switch (column)
            {
                case 0:
                    return Name;
                case 1:
                    // Rounds up to whole kilobytes: 1 byte gives "1 KB", 1025 bytes give "2 KB"
                    // and 0 gives "0 KB".
                    return IsFolder ? string.Empty : (Size + 1023) / 1024 + " KB";
                case 2:
                    string extension = Path.GetExtension(Name).TrimStart('.').ToUpperInvariant();
                    // "report.txt" gives "TXT File"; a name without an extension gives "File".
                    return IsFolder ? "File Folder" : extension.Length == 0 ? "File" : extension + " File";
                case 3:
                    // An empty format gives DateTime's general format.
                    return Modified.ToString(dateFormat);
            }
            // Any column past 3 falls through to here; ReadOnly plus Archive gives "RA".
            string letters = string.Empty;
            FileAttributes[] flags = { FileAttributes.ReadOnly, FileAttributes.Hidden, FileAttributes.System, FileAttributes.Archive };
            for (int i = 0; i < flags.Length; i++)
            {
                if ((Attributes & flags[i]) != 0) letters += "RHSA"[i];
            }
            return letters;
        }

        /// <summary>
        /// What a column sorts by: sizes and dates by value, the rest by their text.
        /// </summary>
        internal object Key(int column)
        {
            // Typed keys make sizes and dates compare by value; compared as text, "10 KB" would
            // sort before "9 KB".
            if (column == 1) return Size;
            if (column == 3) return Modified;
            return Cell(column, null);
        }
    }

    /// <summary>
    /// A snapshot of the rows taken when it is built; later refills do not change it.
    /// </summary>
    public class ExplorerItemCollection : IEnumerable<ExplorerItem>
    {
        private readonly List<ExplorerItem> items = new List<ExplorerItem>();

        internal ExplorerItemCollection(IEnumerable listViewItems)
        {
            foreach (ListViewItem item in listViewItems)
            {
                // Populate sets each row's Tag to its ExplorerItem, so every row is expected to
                // carry one.
                items.Add((ExplorerItem)item.Tag);
            }
        }

        public int Count
        {
            get { return items.Count; }
        }

        public ExplorerItem this[int index]
        {
            get { return items[index]; }
        }

        public void SelectAll()
        {
            foreach (ExplorerItem item in items)
            {
                // Selects only the rows this collection holds; on Items that is every row.
                item.ListViewItem.Selected = true;
            }
        }

        public IEnumerator<ExplorerItem> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
