// FileExplorer.cs

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using IOPath = System.IO.Path;

namespace FineBytes.MEX.Explorer
{
    /// <summary>
    /// Lists one folder: the Desktop (the top of the tree), a directory, or, with
    /// AllowArchiveNavigation, a .zip archive or a folder inside one.
    /// </summary>
    public class FileExplorer : ListView
    {
        /// <summary>
        /// Flag for ShellExecuteEx that lets it run verbs supplied by the item's shell menu
        /// handlers, such as Properties.
        /// </summary>
        private const uint SEE_MASK_INVOKEIDLIST = 0x0000000C;
        private const int SW_SHOWNORMAL = 1;

        private readonly ExplorerColumns columns;
        private readonly ExplorerFilter filter;
        private readonly FileSystemWatcher watcher = new FileSystemWatcher();
        private readonly ContextMenu shellMenu = new ContextMenu();
        /// <summary>
        /// Always a normalized full path, so == comparisons such as IsDesktopFolder hold; inside an
        /// archive it is the .zip's path with the inner folder appended, e.g. C:\a\b.zip\docs.
        /// </summary>
        private string folder = SpecialFolderPath(SpecialFolder.Desktop);
        // The .zip that holds the folder shown, or null, and that folder's entry prefix inside it
        // ("" at the archive's top, else ending in "/").
        private string archive;
        private string archiveDir = string.Empty;
        /// <summary>
        /// Depth of nested LockPopulate calls; Populate runs only when it is zero.
        /// </summary>
        private int lockCount;
        /// <summary>
        /// True until the first fill and after any change to a column's text, width or visibility;
        /// Populate rebuilds the ListView headers only while it is set.
        /// </summary>
        private bool headersStale = true;
        /// <summary>
        /// Null until a column is chosen; the list is then ordered only by the folders-first rule
        /// and the name.
        /// </summary>
        private ExplorerColumn sortBy;
        private bool showFoldersFirst;
        private bool markSelectedColumn;
        private bool allowArchiveNavigation;
        private bool enableAutoRefresh;
        private string dateFormat = string.Empty;

        public FileExplorer()
        {
            // The column and filter objects call back into this control through RequestPopulate
            // and ColumnChanged.
            columns = new ExplorerColumns(this);
            filter = new ExplorerFilter(this);
            View = View.Details;
            // Watcher events are raised on this control's thread, where Populate may touch the
            // list.
            watcher.SynchronizingObject = this;
            watcher.Created += OnFolderContentChanged;
            watcher.Deleted += OnFolderContentChanged;
            watcher.Changed += OnFolderContentChanged;
            watcher.Renamed += OnFolderContentChanged;
            string[,] verbs = { { "Open", "open" }, { "Open With", "openas" }, { "Edit", "edit" },
                { "Print", "print" }, { "Properties", "properties" } };
            for (int i = 0; i < verbs.GetLength(0); i++)
            {
                // Copied into a local on each pass so that each menu delegate captures its own
                // verb rather than the shared loop counter.
                string verb = verbs[i, 1];
                shellMenu.MenuItems.Add(verbs[i, 0], delegate { InvokeShellCommand(verb); });
            }
            shellMenu.Popup += delegate
            {
                foreach (MenuItem item in shellMenu.MenuItems)
                {
                    // The verbs act on the selection, so they are disabled when nothing is
                    // selected.
                    item.Enabled = SelectedItems.Count != 0;
                }
            };
        }

        public DriveExplorer DriveExplorer { get; set; }

        public bool AllowDelete { get; set; }

        public bool AllowDrag { get; set; }

        public bool AllowExecute { get; set; }

        public bool AllowNavigation { get; set; }

        public bool AllowRename { get; set; }

        public string LicenseCode { get; set; }

        public bool PopulateInDesignMode { get; set; }

        public bool AllowArchiveNavigation
        {
            get { return allowArchiveNavigation; }
            set { Set(ref allowArchiveNavigation, value); }
        }

        /// <summary>
        /// The shell verbs' menu is the list's own context menu while this is on.
        /// </summary>
        public bool AllowSystemContextMenu
        {
            get { return ContextMenu == shellMenu; }
            set { ContextMenu = value ? shellMenu : null; }
        }

        public bool EnableAutoRefresh
        {
            get { return enableAutoRefresh; }
            // Starts or stops watching the current folder; the listing itself does not change, so
            // there is no refill.
            set { enableAutoRefresh = value; Watch(); }
        }

        public bool ShowFoldersFirst
        {
            get { return showFoldersFirst; }
            set { Set(ref showFoldersFirst, value); }
        }

        public bool MarkSelectedColumn
        {
            get { return markSelectedColumn; }
            set { Set(ref markSelectedColumn, value); }
        }

        /// <summary>
        /// The Date Modified column's format; empty is the default one.
        /// </summary>
        public string DateFormatString
        {
            get { return dateFormat; }
            set { Set(ref dateFormat, value); }
        }

        public new ExplorerColumns Columns
        {
            get { return columns; }
        }

        public ExplorerFilter Filter
        {
            get { return filter; }
        }

        /// <summary>
        /// Setting it makes a column that has no order sort ascending.
        /// </summary>
        public ExplorerColumn SortBy
        {
            get { return sortBy; }
            set
            {
                // The lock folds the SortOrder change below and the field change into one refill
                // at the unlock; if the caller already holds a lock, the refill waits for that
                // caller's unlock.
                LockPopulate();
                sortBy = value;
                // A column whose order is None would add no ordering, so it is made Ascending;
                // that setter's refill is held back by the lock.
                if (value.SortOrder == SortOrder.None) value.SortOrder = SortOrder.Ascending;
                UnLockPopulate();
            }
        }

        public new ExplorerItemCollection Items
        {
            // A new wrapper on each read, holding the rows as they are at that moment; one kept
            // across a refill still holds the old rows.
            get { return new ExplorerItemCollection(base.Items); }
        }

        public new ExplorerItemCollection SelectedItems
        {
            get { return new ExplorerItemCollection(base.SelectedItems); }
        }

        public ExplorerItem CurrentFolder
        {
            get
            {
                // Built on each read. IsFileSystem is false inside an archive, so IsDesktopFolder,
                // and with it Path, reports the Desktop only for the real directory; for a drive
                // root the name is empty.
                return new ExplorerItem(IOPath.GetFileName(folder), folder, true, archive == null,
                    0, DateTime.MinValue, FileAttributes.Directory);
            }
        }

        /// <summary>
        /// "Desktop" at the Desktop, else the full path. It may be set to a SpecialFolder's name
        /// or a path; one that does not exist throws and the view stays.
        /// </summary>
        public string Path
        {
            get { return CurrentFolder.IsDesktopFolder() ? "Desktop" : folder; }
            set
            {
                // Enum.IsDefined compares names exactly, so "Desktop", which the getter returns,
                // leads back to the Desktop, and "MyDocuments" or "Favorites" select those
                // folders; any other text is taken as a path.
                if (Enum.IsDefined(typeof(SpecialFolder), value))
                {
                    MoveToSpecialFolder((SpecialFolder)Enum.Parse(typeof(SpecialFolder), value));
                }
                else
                {
                    MoveTo(value);
                }
            }
        }

        /// <summary>
        /// The full path of the folder shown; setting an empty one changes nothing.
        /// </summary>
        public string PathID
        {
            get { return folder; }
            set
            {
                if (!string.IsNullOrEmpty(value)) MoveTo(value);
            }
        }

        /// <summary>
        /// Locks nest: while any is held nothing fills the list, and the last unlock fills it once.
        /// </summary>
        public void LockPopulate()
        {
            lockCount++;
        }

        public void UnLockPopulate()
        {
            // Populates whenever the count returns to zero, whether or not anything changed while
            // the lock was held.
            if (--lockCount == 0) Populate();
        }

        /// <summary>
        /// The parent folder: from a drive root the Desktop, from an archive's top the folder that
        /// holds it; at the Desktop nothing.
        /// </summary>
        public void BackDir()
        {
            if (CurrentFolder.IsDesktopFolder()) return;
            // GetDirectoryName returns null for a root, so C:\ goes to the Desktop;
            // C:\a\b.zip\docs gives C:\a\b.zip, which MoveTo opens at the archive's top.
            MoveTo(IOPath.GetDirectoryName(folder) ?? SpecialFolderPath(SpecialFolder.Desktop));
        }

        public void MoveToSpecialFolder(SpecialFolder specialFolder)
        {
            MoveTo(SpecialFolderPath(specialFolder));
        }

        /// <summary>
        /// Moves to the folder holding the path, then selects and shows its item; throws when no
        /// such item is listed.
        /// </summary>
        public void LocateFile(string path)
        {
            // Normalized so it compares equal to the FullPath of the listed item.
            string full = FullPath(path);
            MoveTo(IOPath.GetDirectoryName(full));
            // An item the Filter hides is not listed, so locating it throws below.
            ExplorerItem item = Items.FirstOrDefault(i => !i.IsUp && i.FullPath == full);
            if (item == null) throw new FileNotFoundException("Not listed", path);
            // Clears the old selection so only the located item stays selected.
            SelectedIndices.Clear();
            item.ListViewItem.Selected = true;
            item.ListViewItem.Focused = true;
            item.ListViewItem.EnsureVisible();
        }

        public void RenameSelectedItem()
        {
            // Needs both the ListView's LabelEdit and AllowRename; only the first selected item is
            // edited.
            if (AllowRename && LabelEdit && SelectedItems.Count != 0)
            {
                SelectedItems[0].ListViewItem.BeginEdit();
            }
        }

        public void DeleteSelectedItems()
        {
            if (!AllowDelete) return;
            // Archive entries and ".." are skipped; a folder is deleted together with everything
            // inside it.
            foreach (ExplorerItem item in SelectedItems.Where(i => i.IsFileSystem))
            {
                if (Directory.Exists(item.FullPath))
                {
                    Directory.Delete(item.FullPath, true);
                }
                else
                {
                    File.Delete(item.FullPath);
                }
            }
            // With auto refresh on, the watcher also triggers refills as the deletions happen.
            RequestPopulate();
        }

        /// <summary>
        /// Sends the verb and the full path of each selected file-system item to the shell.
        /// </summary>
        public void InvokeShellCommand(string verb)
        {
            foreach (ExplorerItem item in SelectedItems.Where(i => i.IsFileSystem))
            {
                ShellExecute(verb, item.FullPath);
            }
        }

        /// <summary>
        /// Environment's folder, or where the system names none, the folder of that name in the
        /// user's profile; made when missing.
        /// </summary>
        internal static string SpecialFolderPath(SpecialFolder specialFolder)
        {
            // Maps by name onto Environment.SpecialFolder, so each SpecialFolder member needs a
            // namesake there; GetFolderPath returns an empty string when the system has no such
            // folder.
            string path = Environment.GetFolderPath((Environment.SpecialFolder)Enum.Parse(
                typeof(Environment.SpecialFolder), specialFolder.ToString()));
            if (path.Length == 0)
            {
                path = IOPath.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile),
                    specialFolder.ToString());
            }
            // Creates the folder when missing and leaves an existing one as it is, so the returned
            // path is a directory MoveTo can enter.
            Directory.CreateDirectory(path);
            // Normalized like every other path so equality checks against the folder field hold.
            return FullPath(path);
        }

        internal void RequestPopulate()
        {
            // While locked, the request is dropped; the last UnLockPopulate refills anyway.
            if (lockCount == 0) Populate();
        }

        internal void ColumnChanged()
        {
            headersStale = true;
            RequestPopulate();
        }

        private void Set<T>(ref T field, T value)
        {
            field = value;
            RequestPopulate();
        }

        private static string FullPath(string path)
        {
            string full = IOPath.GetFullPath(path);
            // Trailing separators are cut so C:\dir\ and C:\dir compare equal; a root keeps its
            // separator, because C: alone means the drive's current directory.
            return full == IOPath.GetPathRoot(full)
                ? full : full.TrimEnd(IOPath.DirectorySeparatorChar, IOPath.AltDirectorySeparatorChar);
        }

        private static bool IsArchive(string path)
        {
            return string.Equals(IOPath.GetExtension(path), ".zip", StringComparison.OrdinalIgnoreCase);
        }

        private static string EntryName(ZipArchiveEntry entry)
        {
            // Entry names may contain backslashes; turning them into / lets the prefix tests
            // against archiveDir match.
            return entry.FullName.Replace('\\', '/');
        }

        private void MoveTo(string path)
        {
            string full = FullPath(path);
            string zip = null;
            string inner = string.Empty;
            // An existing directory is entered directly, with zip null and an empty inner prefix.
            if (!Directory.Exists(full))
            {
                // A path inside an archive: the .zip is the nearest file above it.
                for (zip = full; zip != null && !File.Exists(zip); zip = IOPath.GetDirectoryName(zip))
                {
                }
                if (zip == null || !allowArchiveNavigation || !IsArchive(zip))
                {
                    throw new DirectoryNotFoundException(path);
                }
                // For C:\a\b.zip\docs\img, removing C:\a\b.zip leaves \docs\img, which is trimmed
                // and converted to docs/img and then given a trailing slash: docs/img/.
                inner = full.Substring(zip.Length).Trim(IOPath.DirectorySeparatorChar, IOPath.AltDirectorySeparatorChar)
                    .Replace('\\', '/');
                if (inner.Length != 0) inner += "/";
                using (ZipArchive archiveFile = ZipFile.OpenRead(zip))
                {
                    // The folder counts as existing only if some entry lies under the prefix; at
                    // the archive's top the empty prefix matches any entry.
                    if (!archiveFile.Entries.Any(e => EntryName(e).StartsWith(inner, StringComparison.Ordinal)))
                    {
                        throw new DirectoryNotFoundException(path);
                    }
                }
            }
            // State changes only after every check has passed, so a throw leaves the view on the
            // old folder.
            folder = full;
            archive = zip;
            archiveDir = inner;
            Watch();
            RequestPopulate();
            // Comes last because ShowFolder reads Path back; the selection change it makes while
            // filling is ignored, so it does not move this control again.
            if (DriveExplorer != null) DriveExplorer.ShowFolder();
        }

        private List<ExplorerItem> ReadFolder()
        {
            if (archive == null)
            {
                // On disk a .zip counts as a folder while archive navigation is on, so activating
                // it moves into the archive; directories get size 0.
                return new DirectoryInfo(folder).GetFileSystemInfos().Select(info => new ExplorerItem(
                    info.Name, info.FullName, info is DirectoryInfo || allowArchiveNavigation && IsArchive(info.Name),
                    true, info is FileInfo ? ((FileInfo)info).Length : 0, info.LastWriteTime, info.Attributes)).ToList();
            }
            List<ExplorerItem> items = new List<ExplorerItem>();
            HashSet<string> folders = new HashSet<string>();
            using (ZipArchive zip = ZipFile.OpenRead(archive))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    string name = EntryName(entry);
                    // Skips entries outside the folder and the folder's own directory entry, e.g.
                    // docs/ when archiveDir is docs/.
                    if (name.Length == archiveDir.Length || !name.StartsWith(archiveDir, StringComparison.Ordinal)) continue;
                    name = name.Substring(archiveDir.Length);
                    int slash = name.IndexOf('/');
                    if (slash >= 0) name = name.Substring(0, slash);
                    // With archiveDir docs/, the entry docs/a.txt yields the file a.txt, while
                    // docs/img/p.png and docs/img/q.png yield one folder, img, which the HashSet
                    // admits once; a folder is implied by deeper entries even when it has no entry
                    // of its own.
                    if (slash < 0 || folders.Add(name))
                    {
                        // FullPath joins the shown folder and the name, e.g. C:\a\b.zip\docs\img,
                        // which MoveTo maps back to the prefix; a folder takes the size and date
                        // of the first entry under it.
                        items.Add(new ExplorerItem(name, IOPath.Combine(folder, name), slash >= 0, false, entry.Length,
                            entry.LastWriteTime.LocalDateTime, slash >= 0 ? FileAttributes.Directory : FileAttributes.Normal));
                    }
                }
            }
            return items;
        }

        /// <summary>
        /// Fills the list: the filtered items, folders first while ShowFoldersFirst, then in the
        /// SortBy column's order, then by name, with the ".." item on top everywhere but the Desktop.
        /// </summary>
        private void Populate()
        {
            // OrderBy puts false before true: with ShowFoldersFirst, folders get false and come
            // first; otherwise every key is false and the later keys decide.
            IOrderedEnumerable<ExplorerItem> sorted = ReadFolder().Where(filter.Shows)
                .OrderBy(i => showFoldersFirst && !i.IsFolder);
            if (sortBy != null && sortBy.SortOrder == SortOrder.Ascending)
            {
                // Key returns a long for Size and a DateTime for Date Modified, so those columns
                // compare by value.
                sorted = sorted.ThenBy(i => i.Key(sortBy.Index));
            }
            else if (sortBy != null && sortBy.SortOrder == SortOrder.Descending)
            {
                sorted = sorted.ThenByDescending(i => i.Key(sortBy.Index));
            }
            // The name breaks any remaining ties.
            List<ExplorerItem> items = sorted.ThenBy(i => i.Name).ToList();
            if (filter.ShowFolderUp && !CurrentFolder.IsDesktopFolder())
            {
                // Inserted after filtering and sorting, so the filter never hides it and it stays
                // first; its FullPath is the shown folder.
                items.Insert(0, new ExplorerItem("..", folder, true, false, 0, DateTime.MinValue, FileAttributes.Directory) { IsUp = true });
            }
            // A refill of the same folder keeps the selection.
            HashSet<string> selected = new HashSet<string>(SelectedItems.Select(i => i.FullPath));
            // Only the visible columns get headers and cells.
            ExplorerColumn[] shown = columns.All.Where(c => c.Visible).ToArray();
            // Position of the sort column among the visible ones; -1 when marking is off, when
            // nothing is sorted or when that column is hidden.
            int tinted = markSelectedColumn ? Array.IndexOf(shown, sortBy) : -1;
            // Redrawing is suspended until EndUpdate.
            BeginUpdate();
            if (headersStale)
            {
                base.Columns.Clear();
                foreach (ExplorerColumn column in shown)
                {
                    base.Columns.Add(column.Text, column.Width);
                }
                headersStale = false;
            }
            base.Items.Clear();
            foreach (ExplorerItem item in items)
            {
                // Each cell uses the column's fixed Index, so hiding a column shifts positions
                // without changing what each column shows.
                ListViewItem row = new ListViewItem(shown.Select(c => item.Cell(c.Index, dateFormat)).ToArray());
                // Tag and ListViewItem link row and item both ways; ExplorerItemCollection reads
                // the Tag.
                row.Tag = item;
                item.ListViewItem = row;
                if (tinted >= 0)
                {
                    // Sub-items use their own colours only while this is off.
                    row.UseItemStyleForSubItems = false;
                    row.SubItems[tinted].BackColor = Color.FromArgb(247, 247, 247);
                }
                base.Items.Add(row);
                // Matched by FullPath: after leaving C:\a\b through "..", whose FullPath is
                // C:\a\b, the row b in C:\a comes up selected.
                row.Selected = selected.Contains(item.FullPath);
            }
            EndUpdate();
        }

        private void Watch()
        {
            // Stopped first so no events arrive from the folder being left.
            watcher.EnableRaisingEvents = false;
            // Only a real directory is watched; a folder inside an archive does not exist on disk.
            if (enableAutoRefresh && archive == null)
            {
                watcher.Path = folder;
                watcher.EnableRaisingEvents = true;
            }
        }

        private void OnFolderContentChanged(object sender, FileSystemEventArgs e)
        {
            // Any create, delete, change or rename refills the whole list, subject to the lock.
            RequestPopulate();
        }

        /// <summary>
        /// Double-click or Enter: folders and ".." move in or up with AllowNavigation; files run
        /// the shell's default verb with AllowExecute.
        /// </summary>
        protected override void OnItemActivate(EventArgs e)
        {
            base.OnItemActivate(e);
            if (SelectedItems.Count == 0) return;
            // Only the first selected item is acted on.
            ExplorerItem item = SelectedItems[0];
            if (!item.IsFolder)
            {
                // Archive entries are never run.
                if (AllowExecute && item.IsFileSystem) ShellExecute(null, item.FullPath);
            }
            else if (AllowNavigation)
            {
                if (item.IsUp)
                {
                    BackDir();
                }
                else
                {
                    // Covers subfolders, .zip files listed as folders, and folders inside an
                    // archive.
                    MoveTo(item.FullPath);
                }
            }
        }

        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            base.OnColumnClick(e);
            // e.Column counts the displayed headers, which Populate builds from the visible
            // columns in order, so the nth visible column is the one clicked.
            ExplorerColumn column = columns.All.Where(c => c.Visible).ElementAt(e.Column);
            if (column != sortBy)
            {
                // A newly chosen column keeps its own order, or becomes Ascending if it had None.
                SortBy = column;
            }
            else
            {
                // Clicking the current column toggles its order; from None it goes to Ascending.
                column.SortOrder = column.SortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            }
        }

        protected override void OnBeforeLabelEdit(LabelEditEventArgs e)
        {
            // Archive entries and ".." have IsFileSystem false, so they cannot be renamed.
            e.CancelEdit = !AllowRename || !((ExplorerItem)base.Items[e.Item].Tag).IsFileSystem;
            base.OnBeforeLabelEdit(e);
        }

        /// <summary>
        /// Renames the file or folder on disk; an empty or cancelled edit leaves it, and a failed
        /// rename keeps the old name and shows why.
        /// </summary>
        protected override void OnAfterLabelEdit(LabelEditEventArgs e)
        {
            base.OnAfterLabelEdit(e);
            ExplorerItem item = (ExplorerItem)base.Items[e.Item].Tag;
            // Nothing happens for a cancelled edit, an empty or null label, or an unchanged name.
            bool rename = !e.CancelEdit && !string.IsNullOrEmpty(e.Label) && e.Label != item.Name;
            // The refill below shows the new name.
            e.CancelEdit = true;
            if (!rename) return;
            try
            {
                // The new name stays in the same parent folder.
                string target = IOPath.Combine(IOPath.GetDirectoryName(item.FullPath), e.Label);
                if (Directory.Exists(item.FullPath))
                {
                    Directory.Move(item.FullPath, target);
                }
                else
                {
                    File.Move(item.FullPath, target);
                }
            }
            catch (Exception ex)
            {
                // The refill is skipped, and because the edit was cancelled the row keeps its old
                // label.
                MessageBox.Show(this, ex.Message, "Rename");
                return;
            }
            RequestPopulate();
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            base.OnItemDrag(e);
            // Only real files and folders can be dragged; archive entries and ".." are left out.
            string[] paths = SelectedItems.Where(i => i.IsFileSystem).Select(i => i.FullPath).ToArray();
            if (AllowDrag && paths.Length != 0)
            {
                // Offers the paths as a file drop and lets the target choose between copy and
                // move.
                DoDragDrop(new DataObject(DataFormats.FileDrop, paths), DragDropEffects.Copy | DragDropEffects.Move);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The watcher and the menu belong to this control.
                watcher.Dispose();
                shellMenu.Dispose();
            }
            base.Dispose(disposing);
        }

        private void ShellExecute(string verb, string path)
        {
            ShellExecuteInfo info = new ShellExecuteInfo();
            // The API requires cbSize to hold the size of the struct.
            info.cbSize = Marshal.SizeOf(info);
            info.fMask = SEE_MASK_INVOKEIDLIST;
            info.hwnd = Handle;
            // A null verb runs the file's default action, which is how OnItemActivate calls it.
            info.lpVerb = verb;
            info.lpFile = path;
            info.nShow = SW_SHOWNORMAL;
            ShellExecuteEx(ref info);
        }

        /// <summary>
        /// The fields must keep this order and these types to match the native SHELLEXECUTEINFOW
        /// layout; strings are marshalled as UTF-16.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct ShellExecuteInfo
        {
            public int cbSize;
            public uint fMask;
            public IntPtr hwnd;
            public string lpVerb;
            public string lpFile;
            public string lpParameters;
            public string lpDirectory;
            public int nShow;
            public IntPtr hInstApp;
            public IntPtr lpIDList;
            public string lpClass;
            public IntPtr hkeyClass;
            public uint dwHotKey;
            public IntPtr hIcon;
            public IntPtr hProcess;
        }

        /// <summary>
        /// The W entry point matches the Unicode struct.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "ShellExecuteExW", CharSet = CharSet.Unicode)]
        private static extern bool ShellExecuteEx(ref ShellExecuteInfo info);
    }
}
