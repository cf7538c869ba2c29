// ViewTests.cs: the View menu: filter, columns and sorting, view styles, details mode.

using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FineBytes.MEX.ExplorerDemo.Tests
{
    public class ViewTests
    {
        [Fact]
        public void FilterMenuMasksAndHidesKindsOfItems()
        {
            using (App app = new App())
            {
                // .hidden is expected to stay out of the list until Show Hidden Items is on.
                // Folder names sort without regard to case, so other comes before Sub.
                app.Explorer.Path = app.Folder("Sub/", "other/", "a.TXT", "b.log", "README", ".hidden");
                Assert.Equal(new[] { "..", "other", "Sub", "a.TXT", "b.log", "README" }, app.Names);
                // The folder mask s* keeps Sub, so matching ignores case; ".." is not subject to
                // the mask.
                App.Answer("s*", () => app.Click("View/Filter/Edit Folder Mask"));
                // ? matches exactly one character, so ?.txt keeps a.TXT and drops b.log and
                // README.
                App.Answer("?.txt", () => app.Click("View/Filter/Edit Non-Folder Mask"));
                // A null answer cancels the dialog, so the ?.txt mask stays in force.
                App.Answer(null, () => app.Click("View/Filter/Edit Non-Folder Mask"));
                Assert.Equal(new[] { "..", "Sub", "a.TXT" }, app.Names);
                // *.zip matches no file here, and an empty folder mask shows every folder again.
                App.Answer("*.zip", () => app.Click("View/Filter/Edit Non-Folder Mask"));
                App.Answer("", () => app.Click("View/Filter/Edit Folder Mask"));
                Assert.Equal(new[] { "..", "other", "Sub" }, app.Names);
                App.Answer("*.*", () => app.Click("View/Filter/Edit Non-Folder Mask"));
                // Each click flips one filter, which hides folders and ".." and shows hidden
                // items.
                foreach (string toggle in new[] { "Show Folders", "Show Folder Up", "Show Hidden Items" }) app.Click("View/Filter/" + toggle);
                Assert.Equal(new[] { ".hidden", "a.TXT", "b.log", "README" }, app.Names);
                // With non-folders hidden as well, nothing is left to list.
                app.Click("View/Filter/Show Non-Folders");
                Assert.Empty(app.Names);
            }
        }

        [Fact]
        public void ColumnsShowTheirTextsWidthsAndCells()
        {
            using (App app = new App())
            {
                string folder = app.Folder();
                // This makes files of 0, 1024 and 1025 bytes; the empty one has no extension and
                // is named "0".
                foreach (int size in new[] { 0, 1024, 1025 }) File.WriteAllBytes(Path.Combine(folder, size + (size > 0 ? ".bin" : "")), new byte[size]);
                app.Explorer.Path = folder;
                // The cast reaches ListView.Columns, the ColumnHeader collection. The explorer's
                // own Columns, used below, exposes named columns instead.
                ColumnHeader[] headers = ((ListView)app.Explorer).Columns.Cast<ColumnHeader>().ToArray();
                Assert.Equal(new[] { "Name", "Size", "Type", "Date Modified", "Attributes" }, headers.Select(c => c.Text));
                Assert.Equal(new[] { 120, 80, 120, 120, 80 }, headers.Select(c => c.Width));
                // Sizes round up to whole kilobytes: 1024 bytes gives 1 KB and 1025 bytes gives 2
                // KB.
                Assert.Equal(new[] { "0 KB", "1 KB", "2 KB" }, new[] { "0", "1024.bin", "1025.bin" }.Select(n => app.Row(n)[1]));
                // A file without an extension is typed "File"; otherwise the type is the
                // upper-cased extension plus " File".
                Assert.Equal(new[] { "File", "BIN File" }, new[] { "0", "1024.bin" }.Select(n => app.Row(n)[2]));
                app.Explorer.Columns.SizeColumn.Visible = false;
                // Hiding the Size column removes its cell, so Type moves to index 1.
                Assert.Equal(new[] { "1025.bin", "BIN File" }, app.Row("1025.bin").Take(2));
            }
        }

        [Fact]
        public void HeaderClicksSortAndFoldersStayFirstInBothOrders()
        {
            using (App app = new App())
            {
                string folder = app.Folder("b/", "d/", "c.txt");
                // At 5000 bytes, a.txt is larger than c.txt, which holds its 5-byte name, so a
                // size sort can tell the two apart.
                File.WriteAllBytes(Path.Combine(folder, "a.txt"), new byte[5000]);
                app.Explorer.Path = folder;
                Assert.Equal(new[] { "..", "b", "d", "a.txt", "c.txt" }, app.Names);
                // Clicking Name, the column already sorted, reverses the order. Folders stay ahead
                // of files, and ".." stays first.
                App.Protected(app.Explorer, "OnColumnClick", new ColumnClickEventArgs(0));
                Assert.Equal(new[] { "..", "d", "b", "c.txt", "a.txt" }, app.Names);
                // The first click on Size sorts ascending, so c.txt comes before a.txt. The
                // folders have no size and keep b before d.
                App.Protected(app.Explorer, "OnColumnClick", new ColumnClickEventArgs(1));
                Assert.Equal(new[] { "..", "b", "d", "c.txt", "a.txt" }, app.Names);
                // A second click on Size sorts descending; only the files swap places.
                App.Protected(app.Explorer, "OnColumnClick", new ColumnClickEventArgs(1));
                Assert.Equal(new[] { "..", "b", "d", "a.txt", "c.txt" }, app.Names);
                // With folders no longer kept first, the descending size sort puts both files
                // ahead of the size-less folders.
                app.Click("View/Show Folders First");
                Assert.Equal(new[] { "..", "a.txt", "c.txt" }, app.Names.Take(3));
            }
        }

        [Fact]
        public void ViewStyleAndDetailsModeMenusChangeTheList()
        {
            using (App app = new App())
            {
                app.Explorer.Path = app.Folder("a.txt");
                app.Click("View/View Style/Icons");
                Assert.Equal(View.LargeIcon, app.Explorer.View);
                app.Click("View/View Style/List");
                Assert.Equal(View.List, app.Explorer.View);
                app.Click("View/View Style/Details");
                // Each click flips one setting. The expected values show that LabelWrap and
                // FullRowSelect start on, while GridLines and CheckBoxes start off.
                foreach (string toggle in new[] { "View Style/Label Wrap", "Details Mode/Grid Lines", "Details Mode/Full Row Select", "CheckBoxes" })
                {
                    app.Click("View/" + toggle);
                }
                Assert.Equal(new[] { View.Details.ToString(), "False", "True", "False", "True" }, new object[] { app.Explorer.View,
                    app.Explorer.LabelWrap, app.Explorer.GridLines, app.Explorer.FullRowSelect, app.Explorer.CheckBoxes }.Select(o => o.ToString()));
                // The format string yyyy leaves only the year in the Date Modified cell.
                App.Answer("yyyy", () => app.Click("View/Details Mode/Date Format String"));
                Assert.Equal(File.GetLastWriteTime(Path.Combine(app.Explorer.PathID, "a.txt")).Year.ToString(), app.Row("a.txt")[3]);
                ListViewItem.ListViewSubItemCollection cells = app.Item("a.txt").ListViewItem.SubItems;
                // Mark Selected Column starts on, so the name and size cells differ in back colour
                // until the toggle below turns marking off.
                Assert.NotEqual(cells[1].BackColor, cells[0].BackColor);
                app.Click("View/Details Mode/Mark Selected Column");
                cells = app.Item("a.txt").ListViewItem.SubItems;
                Assert.Equal(cells[1].BackColor, cells[0].BackColor);
            }
        }
    }
}
