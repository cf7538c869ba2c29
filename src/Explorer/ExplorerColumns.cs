// ExplorerColumns.cs

namespace FineBytes.MEX.Explorer
{
    /// <summary>
    /// None gives the column no ordering of its own, so Populate falls back to the folders-first
    /// rule and then the name.
    /// </summary>
    public enum SortOrder
    {
        None,
        Ascending,
        Descending
    }

    /// <summary>
    /// One of a FileExplorer's columns; a change refills the list.
    /// </summary>
    public class ExplorerColumn
    {
        private readonly FileExplorer owner;
        /// <summary>
        /// Position in ExplorerColumns.All and the column number that ExplorerItem.Cell and Key
        /// take; it stays fixed when other columns are hidden, unlike the ListView's own column
        /// index.
        /// </summary>
        internal readonly int Index;
        private string text;
        private int width;
        private bool visible = true;
        private SortOrder sortOrder;

        internal ExplorerColumn(FileExplorer owner, int index, string text, int width)
        {
            this.owner = owner;
            Index = index;
            this.text = text;
            this.width = width;
        }

        public string Text
        {
            get { return text; }
            // Text, Width and Visible go through ColumnChanged, which also marks the headers for
            // rebuild; SortOrder below only refills.
            set { text = value; owner.ColumnChanged(); }
        }

        public int Width
        {
            get { return width; }
            set { width = value; owner.ColumnChanged(); }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; owner.ColumnChanged(); }
        }

        public SortOrder SortOrder
        {
            get { return sortOrder; }
            // The order takes effect only while this column is the owner's SortBy; the list is
            // refilled either way.
            set { sortOrder = value; owner.RequestPopulate(); }
        }
    }

    /// <summary>
    /// The columns in the order the list shows them.
    /// </summary>
    public class ExplorerColumns
    {
        internal readonly ExplorerColumn[] All;

        internal ExplorerColumns(FileExplorer owner)
        {
            // The array order sets each Index and the left-to-right order of the headers; the
            // indexes must match the cases in ExplorerItem.Cell.
            All = new ExplorerColumn[]
            {
                new ExplorerColumn(owner, 0, "Name", 120),
                new ExplorerColumn(owner, 1, "Size", 80),
                new ExplorerColumn(owner, 2, "Type", 120),
                new ExplorerColumn(owner, 3, "Date Modified", 120),
                new ExplorerColumn(owner, 4, "Attributes", 80)
            };
        }

        public ExplorerColumn NameColumn
        {
            get { return All[0]; }
        }

        public ExplorerColumn SizeColumn
        {
            get { return All[1]; }
        }

        public ExplorerColumn FileTypeColumn
        {
            get { return All[2]; }
        }

        public ExplorerColumn ModifiedDateColumn
        {
            get { return All[3]; }
        }

        public ExplorerColumn AttributsColumn
        {
            get { return All[4]; }
        }
    }
}
