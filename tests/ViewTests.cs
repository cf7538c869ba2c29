// ViewTests.cs: the View menu: filter, columns and sorting, view styles, details mode.

using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FineBytes.MEX.ExplorerDemo.Tests
{
    public class ViewTests
    {
        [Fact]
        public void FilterMenuMasksAndShowsKindsOfItems()
        {
            using (App app = new App())
            {
                app.Explorer.Path = app.Folder("Sub/", "other/", "a.TXT", "b.log", "README", ".hidden");
                Assert.Equal(new[] { true, true, true, true, false },
                    new[] { "Show Folders", "Show Non-Folders", "Show Folder Up", "Show Folders First", "Show Hidden Items" }
                    .Select(m => app.Menu(m == "Show Folders First" ? "View/" + m : "View/Filter/" + m).Checked));
                Assert.Equal(new[] { "..", "other", "Sub", "a.TXT", "b.log", "README" }, app.Names);
                App.Answer("s*", () => app.Click("View/Filter/Edit Folder Mask"));
                App.Answer("?.txt", () => app.Click("View/Filter/Edit Non-Folder Mask"));
                Assert.Equal(new[] { "..", "Sub", "a.TXT" }, app.Names);
                App.Answer(null, () => app.Click("View/Filter/Edit Non-Folder Mask"));
                Assert.Equal("?.txt", app.Explorer.Filter.NonFolderMaskFilter);
                App.Answer("*.zip", () => app.Click("View/Filter/Edit Non-Folder Mask"));
                App.Answer("", () => app.Click("View/Filter/Edit Folder Mask"));
                Assert.Equal(new[] { "..", "other", "Sub" }, app.Names);
                App.Answer("*.*", () => app.Click("View/Filter/Edit Non-Folder Mask"));
                app.Click("View/Filter/Show Folders");
                app.Click("View/Filter/Show Folder Up");
                app.Click("View/Filter/Show Hidden Items");
                Assert.Equal(new[] { ".hidden", "a.TXT", "b.log", "README" }, app.Names);
                app.Click("View/Filter/Show Non-Folders");
                Assert.Empty(app.Names);
            }
        }

        [Fact]
        public void ColumnsShowTheirTextWidthAndCells()
        {
            using (App app = new App())
            {
                string folder = app.Folder();
                File.WriteAllBytes(Path.Combine(folder, "empty.bin"), new byte[0]);
                File.WriteAllBytes(Path.Combine(folder, "one.bin"), new byte[1024]);
                File.WriteAllBytes(Path.Combine(folder, "two"), new byte[1025]);
                app.Explorer.Path = folder;
                ListView list = app.Explorer;
                Assert.Equal(new[] { "Name", "Size", "Type", "Date Modified", "Attributes" },
                    list.Columns.Cast<ColumnHeader>().Select(c => c.Text));
                Assert.Equal(new[] { 120, 80, 120, 120, 80 }, list.Columns.Cast<ColumnHeader>().Select(c => c.Width));
                Assert.Equal(new[] { "0 KB", "1 KB", "2 KB" }, new[] { "empty.bin", "one.bin", "two" }.Select(n => app.Row(n)[1]));
                Assert.Equal(new[] { "BIN File", "File" }, new[] { "one.bin", "two" }.Select(n => app.Row(n)[2]));
                app.Explorer.Columns.SizeColumn.Visible = false;
                Assert.Equal(new[] { "two", "File" }, app.Row("two").Take(2));
                Assert.Equal(4, list.Columns.Count);
            }
        }

        [Fact]
        public void HeaderClicksSortAndFoldersStayFirstInBothOrders()
        {
            using (App app = new App())
            {
                string folder = app.Folder("b/", "d/", "c.txt");
                File.WriteAllBytes(Path.Combine(folder, "a.txt"), new byte[5000]);
                app.Explorer.Path = folder;
                Assert.Equal(new[] { "..", "b", "d", "a.txt", "c.txt" }, app.Names);
                App.Protected(app.Explorer, "OnColumnClick", new ColumnClickEventArgs(0));
                Assert.Equal(new[] { "..", "d", "b", "c.txt", "a.txt" }, app.Names);
                App.Protected(app.Explorer, "OnColumnClick", new ColumnClickEventArgs(1));
                Assert.Equal(new[] { "..", "b", "d", "c.txt", "a.txt" }, app.Names);
                App.Protected(app.Explorer, "OnColumnClick", new ColumnClickEventArgs(1));
                Assert.Equal(new[] { "a.txt", "c.txt" }, app.Names.Skip(3));
                app.Click("View/Show Folders First");
                Assert.False(app.Explorer.ShowFoldersFirst);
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
                Assert.Equal(View.Details, app.Explorer.View);
                app.Click("View/View Style/Label Wrap");
                app.Click("View/Details Mode/Grid Lines");
                app.Click("View/Details Mode/Full Row Select");
                app.Click("View/CheckBoxes");
                Assert.Equal(new[] { false, true, false, true },
                    new[] { app.Explorer.LabelWrap, app.Explorer.GridLines, app.Explorer.FullRowSelect, app.Explorer.CheckBoxes });
                App.Answer("yyyy", () => app.Click("View/Details Mode/Date Format String"));
                Assert.Equal(File.GetLastWriteTime(Path.Combine(app.Explorer.PathID, "a.txt")).Year.ToString(), app.Row("a.txt")[3]);
                ListViewItem.ListViewSubItem[] cells = app.Item("a.txt").ListViewItem.SubItems.Cast<ListViewItem.ListViewSubItem>().ToArray();
                Assert.NotEqual(cells[1].BackColor, cells[0].BackColor);
                app.Click("View/Details Mode/Mark Selected Column");
                Assert.Equal(app.Item("a.txt").ListViewItem.SubItems[1].BackColor, app.Item("a.txt").ListViewItem.SubItems[0].BackColor);
            }
        }
    }
}
