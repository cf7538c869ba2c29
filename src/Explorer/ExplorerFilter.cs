// ExplorerFilter.cs

using System.IO;
using System.Text.RegularExpressions;

namespace FineBytes.MEX.Explorer
{
    /// <summary>
    /// Which items a FileExplorer lists; a change refills the list.
    /// </summary>
    public class ExplorerFilter
    {
        private readonly FileExplorer owner;
        /// <summary>
        /// "*.*" and an empty mask let Matches pass every name, so the defaults list everything.
        /// </summary>
        private string folderMask = "*.*";
        private string nonFolderMask = "*.*";
        /// <summary>
        /// Items read from inside an archive have IsFileSystem false, so turning this on hides
        /// every entry of an archive.
        /// </summary>
        private bool fileSystemOnly;
        private bool showFolders = true;
        private bool showNonFolders = true;
        /// <summary>
        /// Shows never reads this; Populate checks it when it adds the ".." item after filtering.
        /// </summary>
        private bool showFolderUp = true;
        private bool showHidden;

        internal ExplorerFilter(FileExplorer owner)
        {
            this.owner = owner;
        }

        public string FolderMaskFilter
        {
            get { return folderMask; }
            set { Set(ref folderMask, value); }
        }

        public string NonFolderMaskFilter
        {
            get { return nonFolderMask; }
            set { Set(ref nonFolderMask, value); }
        }

        public bool ShowFileSystemFilesOnly
        {
            get { return fileSystemOnly; }
            set { Set(ref fileSystemOnly, value); }
        }

        public bool ShowFolders
        {
            get { return showFolders; }
            set { Set(ref showFolders, value); }
        }

        public bool ShowNonFolders
        {
            get { return showNonFolders; }
            set { Set(ref showNonFolders, value); }
        }

        public bool ShowFolderUp
        {
            get { return showFolderUp; }
            set { Set(ref showFolderUp, value); }
        }

        public bool ShowHiddenItems
        {
            get { return showHidden; }
            set { Set(ref showHidden, value); }
        }

        /// <summary>
        /// Every setter refills, even when the value is unchanged; inside LockPopulate the refill
        /// waits for the last unlock.
        /// </summary>
        private void Set<T>(ref T field, T value)
        {
            field = value;
            owner.RequestPopulate();
        }

        internal bool Shows(ExplorerItem item)
        {
            if (fileSystemOnly && !item.IsFileSystem) return false;
            // Archive entries carry only Directory or Normal, so this test hides only items on
            // disk.
            if (!showHidden && (item.Attributes & FileAttributes.Hidden) != 0) return false;
            // A .zip listed as a folder under archive navigation is tested against the folder
            // mask, not the file mask.
            return item.IsFolder
                ? showFolders && Matches(folderMask, item.Name)
                : showNonFolders && Matches(nonFolderMask, item.Name);
        }

        /// <summary>
        /// * stands for any run of characters and ? for one, in any case; "*.*" and an empty mask
        /// match every name, those without a dot too.
        /// </summary>
        internal static bool Matches(string mask, string name)
        {
            if (string.IsNullOrEmpty(mask) || mask == "*.*") return true;
            // Escaping turns * into \* and ? into \?, which are then widened; for example "*.txt"
            // becomes ^.*\.txt$ and "a?c" becomes ^a.c$.
            string pattern = "^" + Regex.Escape(mask).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
            return Regex.IsMatch(name, pattern, RegexOptions.IgnoreCase);
        }
    }
}
