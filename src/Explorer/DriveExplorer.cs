// DriveExplorer.cs

using System;
using System.IO;
using System.Windows.Forms;

namespace FineBytes.MEX.Explorer
{
    /// <summary>
    /// A drive picker for a FileExplorer: the Desktop, each ready drive, and the folder shown when
    /// it is none of those. It follows every move of its FileExplorer.
    /// </summary>
    public class DriveExplorer : ComboBox
    {
        private FileExplorer fileExplorer;
        private bool filling;

        public event EventHandler FolderChanged;

        public FileExplorer FileExplorer
        {
            get { return fileExplorer; }
            set
            {
                fileExplorer = value;
                ShowFolder();
            }
        }

        public string Path
        {
            get { return fileExplorer.Path; }
            set { fileExplorer.Path = value; }
        }

        public string PathID
        {
            get { return fileExplorer.PathID; }
            set { fileExplorer.PathID = value; }
        }

        public bool PopulateInDesignMode { get; set; }

        /// <summary>
        /// Lists the entries with the folder shown chosen, then raises FolderChanged.
        /// </summary>
        internal void ShowFolder()
        {
            string path = fileExplorer.Path;
            filling = true;
            Items.Clear();
            Items.Add("Desktop");
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if (drive.IsReady) Items.Add(drive.Name);
            }
            if (!Items.Contains(path)) Items.Add(path);
            SelectedItem = path;
            filling = false;
            if (FolderChanged != null) FolderChanged(this, EventArgs.Empty);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!filling && SelectedItem != null) fileExplorer.Path = (string)SelectedItem;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                TextRenderer.DrawText(e.Graphics, Items[e.Index].ToString(), e.Font, e.Bounds, e.ForeColor,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }
}
