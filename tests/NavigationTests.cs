// NavigationTests.cs: start, the drive picker, moving between folders, the Navigate menu,
// population locking and File > Close.

using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FineBytes.MEX.ExplorerDemo.Tests
{
    public class NavigationTests
    {
        [Fact]
        public void StartsAtTheDesktopWithItsItemsInFiveColumns()
        {
            using (App app = new App("a.txt", "sub/"))
            {
                // At start Path holds the display name Desktop while PathID holds the real folder,
                // and the status bar shows Path.
                Assert.Equal(new[] { "Desktop", app.Desktop, "Desktop" }, new[] { app.Explorer.Path, app.Explorer.PathID, app.Status.Text });
                Assert.Equal(View.Details, app.Explorer.View);
                // The Desktop shows no ".." row, and the folder sorts before the file.
                Assert.Equal(new[] { "sub", "a.txt" }, app.Names);
                string date = File.GetLastWriteTime(Path.Combine(app.Desktop, "a.txt")).ToString();
                // a.txt holds its 5-byte name yet shows "1 KB", because sizes round up to whole
                // kilobytes. The date uses DateTime's default ToString, and the Attributes cell is
                // empty.
                Assert.Equal(new[] { "a.txt", "1 KB", "TXT File", date, "" }, app.Row("a.txt"));
                // Folders leave Size empty. Only the first three cells are compared, which leaves
                // out the date.
                Assert.Equal(new[] { "sub", "", "File Folder" }, app.Row("sub").Take(3));
            }
        }

        [Fact]
        public void DrivePickerMovesTheListAndFollowsIt()
        {
            using (App app = new App())
            {
                string folder = app.Folder();
                // Choosing in the drive picker moves the explorer, and setting Path moves the
                // picker's text, so each follows the other.
                app.Drives.SelectedItem = "/";
                Assert.Equal(new[] { "/", "/" }, new[] { app.Explorer.Path, app.Status.Text });
                app.Explorer.Path = folder;
                Assert.Equal(new[] { folder, folder }, new[] { app.Drives.Text, app.Status.Text });
                // Choosing Desktop by its display name returns there, which the status bar
                // confirms.
                app.Drives.SelectedItem = "Desktop";
                Assert.Equal("Desktop", app.Status.Text);
            }
        }

        [Fact]
        public void DoubleClickMovesIntoAFolderAndDotDotMovesUp()
        {
            using (App app = new App())
            {
                string folder = app.Folder("sub/b.txt");
                app.Explorer.Path = folder;
                app.Open("sub");
                Assert.Equal(new[] { "..", "b.txt" }, app.Names);
                // ".." in sub leads back to folder, which the status bar shows as the full path.
                app.Open("..");
                Assert.Equal(folder, app.Status.Text);
            }
        }

        [Fact]
        public void FolderUpGoesToTheParentAndFromARootToTheDesktopWhereItIsOff()
        {
            using (App app = new App())
            {
                string folder = app.Folder("sub/");
                app.Explorer.Path = Path.Combine(folder, "sub");
                app.Click("Navigate/Folder Up");
                Assert.Equal(folder, app.Explorer.Path);
                app.Explorer.Path = "/";
                // From "/" the first Folder Up reaches the Desktop. The second does nothing there,
                // and the menu item then stays disabled.
                app.Click("Navigate/Folder Up");
                app.Click("Navigate/Folder Up");
                Assert.Equal("Desktop", app.Explorer.Path);
                Assert.False(app.Menu("Navigate/Folder Up").Enabled);
            }
        }

        [Fact]
        public void NavigateMenuMovesToThePathsAndFoldersItNames()
        {
            using (App app = new App())
            {
                string folder = app.Folder("a.txt", "b.txt");
                string documents = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                // The Path dialog is answered with the folder and OK.
                App.Answer(folder, () => app.Click("Navigate/Path"));
                Assert.Equal(folder, app.Status.Text);
                // Locate File moves to the file's folder, then selects and focuses that file
                // alone.
                App.Answer(Path.Combine(folder, "b.txt"), () => app.Click("Navigate/Locate File"));
                Assert.Equal(new[] { "b.txt" }, app.Explorer.SelectedItems.Select(i => i.ListViewItem.Text));
                Assert.True(app.Item("b.txt").ListViewItem.Focused);
                // The special-folder list is answered by enum name. The resulting PathID must
                // equal the folder that Environment reports for MyDocuments.
                App.Answer("MyDocuments", () => app.Click("Navigate/Special Folder"));
                Assert.Equal(documents, app.Explorer.PathID);
                app.Click("Navigate/Desktop");
                Assert.Equal("Desktop", app.Explorer.Path);
                app.Click("Navigate/My Documents");
                Assert.Equal(documents, app.Explorer.PathID);
                app.Click("Navigate/Favorites");
                // Favorites is checked only by its last path segment and by existing on disk.
                Assert.Equal("Favorites", Path.GetFileName(app.Explorer.PathID));
                Assert.True(Directory.Exists(app.Explorer.PathID));
                // Show PathID opens exactly one dialog, whose caption is the main window's title.
                Assert.Equal(new[] { app.Form.Text }, App.Answer("", () => app.Click("Navigate/Show PathID")));
            }
        }

        [Fact]
        public void MissingPathsReportNotFoundAndTheViewStays()
        {
            using (App app = new App())
            {
                string folder = app.Folder();
                app.Explorer.Path = folder;
                // Each missing path is expected to produce the Input dialog followed by an Error
                // dialog, and Answer dismisses both.
                string[] notFound = { "Input", "Error" };
                Assert.Equal(notFound, App.Answer(Path.Combine(folder, "none"), () => app.Click("Navigate/Path")));
                Assert.Equal(notFound, App.Answer(Path.Combine(folder, "none.txt"), () => app.Click("Navigate/Locate File")));
                // After both failures the explorer still shows folder.
                Assert.Equal(folder, app.Explorer.Path);
            }
        }

        [Fact]
        public void LockedPopulationFillsOnceAtTheLastUnlock()
        {
            using (App app = new App())
            {
                // Locks are counted: two locks need two unlocks. A Path set while locked fills
                // nothing until the count is back at zero, and then it fills once.
                app.Explorer.LockPopulate();
                app.Explorer.LockPopulate();
                app.Explorer.Path = app.Folder("a.txt");
                app.Explorer.UnLockPopulate();
                // The explorer is still locked once here, so the new folder has not been listed
                // yet.
                Assert.Empty(app.Names);
                app.Explorer.UnLockPopulate();
                Assert.Equal(new[] { "..", "a.txt" }, app.Names);
            }
        }

        [Fact]
        public void CloseClosesTheWindow()
        {
            using (App app = new App())
            {
                app.Click("File/Close");
                // Only visibility is checked after Close; App.Dispose still runs on the form
                // afterwards.
                Assert.False(app.Form.Visible);
            }
        }
    }
}
