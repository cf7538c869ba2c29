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
                string file = Path.Combine(app.Folder("a.txt"), "a.txt");
                app.Explorer.Path = Path.GetDirectoryName(file);
                // Nothing is selected yet, so the Popup that Click raises is expected to leave
                // Open disabled.
                app.Click("File/Open");
                Assert.False(app.Menu("File/Open").Enabled);
                // ".." is selected along with the file, yet the expected output names only a.txt,
                // so the folder-up item gets no verb.
                app.Select("..", "a.txt");
                string output = App.Output(() =>
                {
                    // Each verb should print one line, the verb, a space and the full path, in
                    // click order; Open With prints "openas".
                    foreach (string verb in new[] { "Open", "Open With", "Print", "Edit", "Properties" }) app.Click("File/" + verb);
                });
                Assert.Equal(string.Concat(new[] { "open", "openas", "print", "edit", "properties" }.Select(v => v + " " + file + "\n")), output);
            }
        }

        /// <summary>
        /// File > Rename, then the name typed into the label editor and Enter (null: Escape);
        /// returns the captions of the dialogs shown.
        /// </summary>
        private static string[] Rename(App app, string from, string to)
        {
            app.Select(from);
            // With "" as the answer, a dialog opened by a failed rename is answered with OK, and
            // its caption is returned.
            return App.Answer("", () =>
            {
                app.Click("File/Rename");
                // Rename is expected to focus the list's label editor. If no visible TextBox is
                // active, nothing is typed and no key is sent.
                TextBox box = app.Form.ActiveControl as TextBox;
                if (box == null || !box.Visible) return;
                // For Escape the text is replaced anyway, so the cancel is shown to discard a real
                // change.
                box.Text = to ?? "ignored";
                // The editor's protected OnKeyDown is called directly: Enter commits the name and
                // Escape cancels.
                App.Protected(box, "OnKeyDown", new KeyEventArgs(to == null ? Keys.Escape : Keys.Enter));
            });
        }

        [Fact]
        public void RenameRenamesOnDiskAndKeepsTheOldNameOnFailure()
        {
            using (App app = new App())
            {
                string folder = app.Folder("a.txt", "taken.txt", "sub/");
                // A refill ends a label edit: nothing but the renames may refill the list here.
                app.Explorer.EnableAutoRefresh = false;
                app.Explorer.Path = folder;
                Rename(app, "a.txt", "b.txt");
                Rename(app, "sub", "dir");
                // ".." must not be renamed; the name check that follows expects it to stay.
                Rename(app, "..", "up");
                // Folders come first and then files, each group by name, so the renamed folder dir
                // comes before b.txt.
                Assert.Equal(new[] { "..", "dir", "b.txt", "taken.txt" }, app.Names);
                // The disk has no "..". The entries are sorted here because GetFileSystemEntries
                // gives no fixed order.
                Assert.Equal(new[] { "b.txt", "dir", "taken.txt" }, Directory.GetFileSystemEntries(folder).Select(Path.GetFileName).OrderBy(n => n));
                // An empty name and Escape are both expected to leave the name alone without any
                // dialog.
                Assert.Empty(Rename(app, "b.txt", ""));
                Assert.Empty(Rename(app, "b.txt", null));
                // Renaming onto a taken name shows one dialog captioned Rename. The existing file
                // keeps the content App.Make wrote, which is its own name.
                Assert.Equal(new[] { "Rename" }, Rename(app, "b.txt", "taken.txt"));
                Assert.Equal("taken.txt", File.ReadAllText(Path.Combine(folder, "taken.txt")));
                Assert.Equal(new[] { "..", "dir", "b.txt", "taken.txt" }, app.Names);
            }
        }

        [Fact]
        public void DeleteRemovesSelectedFilesAndFoldersWithTheirContents()
        {
            using (App app = new App())
            {
                string folder = app.Folder("a.txt", "b.txt", "sub/c.txt");
                app.Explorer.Path = folder;
                // ".." is selected as well but is expected to survive, while sub goes along with
                // c.txt inside it.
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
                // Four items are selected: the three files plus "..".
                Assert.Equal(4, app.Explorer.SelectedItems.Count);
                app.Select("a.txt");
                app.Click("Selection/Invert Selection");
                // Invert flips every item, so with only a.txt selected, all the others end up
                // selected.
                Assert.Equal(new[] { "..", "b.txt", "c.txt" }, app.Explorer.SelectedItems.Select(i => i.ListViewItem.Text));
                // The toggle turns MultiSelect from on to off. Only the first selected item, "..",
                // should stay selected, and it should get focus.
                app.Click("Selection/Allow MultiSelect");
                Assert.False(app.Explorer.MultiSelect);
                Assert.Equal(new[] { ".." }, app.Explorer.SelectedItems.Select(i => i.ListViewItem.Text));
                Assert.True(app.Item("..").ListViewItem.Focused);
            }
        }
    }
}
