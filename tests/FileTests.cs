// FileTests.cs: the File and Selection menus: shell verbs, rename, delete, selection.

using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FineBytes.MEX.ExplorerDemo.Tests
{
    public class FileTests
    {
        [Fact]
        public void ShellVerbsGoToTheShellForSelectedFilesOnly()
        {
            using (App app = new App())
            {
                string folder = app.Folder("a.txt");
                app.Explorer.Path = folder;
                app.Select();
                app.Click("File/Open");
                Assert.False(app.Menu("File/Open").Enabled);
                app.Select("..", "a.txt");
                string output = App.Output(() =>
                {
                    foreach (string verb in new[] { "Open", "Open With", "Print", "Edit", "Properties" }) app.Click("File/" + verb);
                });
                string file = Path.Combine(folder, "a.txt");
                Assert.Equal(new[] { "open", "openas", "print", "edit", "properties" }.Select(v => v + " " + file + "\n"),
                    output.Split(new[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries).Select(l => l + "\n"));
            }
        }

        /// <summary>
        /// Types the name into the label editor that File > Rename opens and presses Enter (null
        /// presses Escape); returns the captions of any dialogs shown.
        /// </summary>
        private static string[] Rename(App app, string from, string to)
        {
            app.Select(from);
            return App.Answer("", () =>
            {
                app.Click("File/Rename");
                TextBox box = app.Form.ActiveControl as TextBox;
                if (box == null || !box.Visible) return;
                box.Text = to ?? "ignored";
                App.Protected(box, "OnKeyDown", new KeyEventArgs(to == null ? Keys.Escape : Keys.Enter));
            });
        }

        [Fact]
        public void RenameRenamesOnDiskAndKeepsTheOldNameOnFailure()
        {
            using (App app = new App())
            {
                string folder = app.Folder("a.txt", "taken.txt", "sub/");
                // A refill ends a label edit; no change on disk may refill the list during these.
                app.Explorer.EnableAutoRefresh = false;
                app.Explorer.Path = folder;
                Rename(app, "a.txt", "b.txt");
                Assert.Empty(Rename(app, "sub", "dir"));
                Assert.Equal(new[] { "..", "dir", "b.txt", "taken.txt" }, app.Names);
                Assert.True(File.Exists(Path.Combine(folder, "b.txt")));
                Assert.True(Directory.Exists(Path.Combine(folder, "dir")));
                Assert.Empty(Rename(app, "b.txt", ""));
                Assert.Empty(Rename(app, "b.txt", null));
                Assert.Equal(new[] { "Rename" }, Rename(app, "b.txt", "taken.txt"));
                Assert.Equal("a.txt", File.ReadAllText(Path.Combine(folder, "b.txt")));
                Assert.Equal("taken.txt", File.ReadAllText(Path.Combine(folder, "taken.txt")));
                Assert.Equal(new[] { "..", "dir", "b.txt", "taken.txt" }, app.Names);
                Rename(app, "..", "up");
                Assert.Equal("..", app.Names[0]);
            }
        }

        [Fact]
        public void DeleteRemovesSelectedFilesAndFoldersWithTheirContents()
        {
            using (App app = new App())
            {
                string folder = app.Folder("a.txt", "b.txt", "sub/c.txt");
                app.Explorer.Path = folder;
                app.Select("..", "a.txt", "sub");
                app.Click("File/Delete");
                Assert.Equal(new[] { "..", "b.txt" }, app.Names);
                Assert.Equal(new[] { "b.txt" }, Directory.GetFileSystemEntries(folder).Select(Path.GetFileName));
            }
        }

        [Fact]
        public void SelectionMenuSelectsAllInvertsAndKeepsOneWithoutMultiSelect()
        {
            using (App app = new App())
            {
                app.Explorer.Path = app.Folder("a.txt", "b.txt", "c.txt");
                app.Click("Selection/Select All");
                Assert.Equal(4, app.Explorer.SelectedItems.Count);
                app.Select("a.txt");
                app.Click("Selection/Invert Selection");
                Assert.Equal(new[] { "..", "b.txt", "c.txt" }, app.Explorer.SelectedItems.Select(i => i.ListViewItem.Text));
                Assert.True(app.Menu("Selection/Allow MultiSelect").Checked);
                app.Click("Selection/Allow MultiSelect");
                Assert.False(app.Explorer.MultiSelect);
                Assert.Equal(new[] { ".." }, app.Explorer.SelectedItems.Select(i => i.ListViewItem.Text));
                Assert.True(app.Item("..").ListViewItem.Focused);
            }
        }
    }
}
