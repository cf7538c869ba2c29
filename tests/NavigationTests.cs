// NavigationTests.cs: start, drive picker, moving between folders, the Navigate and File > Close
// commands, and population locking.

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
                Assert.Equal("Desktop", app.Explorer.Path);
                Assert.Equal(app.Desktop, app.Explorer.PathID);
                Assert.Equal("Desktop", app.Status.Text);
                Assert.Equal(View.Details, app.Explorer.View);
                Assert.Equal(new[] { "sub", "a.txt" }, app.Names);
                string[] row = app.Row("a.txt");
                Assert.Equal(new[] { "a.txt", "1 KB", "TXT File" }, row.Take(3));
                Assert.Equal(File.GetLastWriteTime(Path.Combine(app.Desktop, "a.txt")).ToString(), row[3]);
                Assert.Equal(new[] { "sub", "", "File Folder" }, app.Row("sub").Take(3));
            }
        }

        [Fact]
        public void DrivePickerMovesTheListAndFollowsIt()
        {
            using (App app = new App())
            {
                string folder = app.Folder("x.txt");
                Assert.Contains("/", app.Drives.Items.Cast<string>());
                app.Drives.SelectedItem = "/";
                Assert.Equal("/", app.Explorer.Path);
                Assert.Equal("/", app.Status.Text);
                app.Explorer.Path = folder;
                Assert.Equal(folder, app.Drives.SelectedItem);
                Assert.Equal(folder, app.Drives.Text);
                Assert.Equal(folder, app.Status.Text);
                app.Drives.SelectedItem = "Desktop";
                Assert.Equal("Desktop", app.Status.Text);
                Assert.Equal(DrawMode.OwnerDrawFixed, app.Drives.DrawMode);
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
                Assert.Equal(Path.Combine(folder, "sub"), app.Status.Text);
                Assert.Equal(new[] { "..", "b.txt" }, app.Names);
                app.Open("..");
                Assert.Equal(folder, app.Explorer.Path);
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
                app.Click("Navigate/Folder Up");
                Assert.Equal("Desktop", app.Status.Text);
                app.Click("Navigate/Folder Up");
                Assert.False(app.Menu("Navigate/Folder Up").Enabled);
                Assert.Equal("Desktop", app.Explorer.Path);
            }
        }

        [Fact]
        public void NavigateMenuMovesToTheFoldersItNames()
        {
            using (App app = new App())
            {
                string folder = app.Folder("sub/");
                App.Answer(folder, () => app.Click("Navigate/Path"));
                Assert.Equal(folder, app.Status.Text);
                App.Answer("MyDocuments", () => app.Click("Navigate/Special Folder"));
                Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), app.Explorer.PathID);
                app.Click("Navigate/Desktop");
                Assert.Equal("Desktop", app.Explorer.Path);
                app.Click("Navigate/My Documents");
                Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), app.Explorer.PathID);
                app.Click("Navigate/Favorites");
                Assert.True(Directory.Exists(app.Explorer.PathID));
                Assert.Equal("Favorites", Path.GetFileName(app.Explorer.PathID));
                Assert.Equal(new[] { app.Form.Text }, App.Answer("", () => app.Click("Navigate/Show PathID")));
            }
        }

        [Fact]
        public void LocateFileSelectsTheItemInItsFolder()
        {
            using (App app = new App())
            {
                string folder = app.Folder("a.txt", "b.txt");
                App.Answer(Path.Combine(folder, "b.txt"), () => app.Click("Navigate/Locate File"));
                Assert.Equal(folder, app.Explorer.Path);
                Assert.Equal("b.txt", app.Explorer.SelectedItems[0].ListViewItem.Text);
                Assert.Equal(1, app.Explorer.SelectedItems.Count);
                Assert.True(app.Item("b.txt").ListViewItem.Focused);
            }
        }

        [Fact]
        public void MissingPathsReportNotFoundAndTheViewStays()
        {
            using (App app = new App())
            {
                string folder = app.Folder("a.txt");
                app.Explorer.Path = folder;
                string[] notFound = { "Input", "Error" };
                Assert.Equal(notFound, App.Answer(Path.Combine(folder, "none"), () => app.Click("Navigate/Path")));
                Assert.Equal(folder, app.Explorer.Path);
                Assert.Equal(notFound, App.Answer(Path.Combine(folder, "none.txt"), () => app.Click("Navigate/Locate File")));
            }
        }

        [Fact]
        public void LockedPopulationFillsOnceAtTheLastUnlock()
        {
            using (App app = new App())
            {
                string folder = app.Folder("a.txt");
                app.Explorer.LockPopulate();
                app.Explorer.LockPopulate();
                app.Explorer.Path = folder;
                Assert.DoesNotContain("a.txt", app.Names);
                app.Explorer.UnLockPopulate();
                Assert.DoesNotContain("a.txt", app.Names);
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
                Assert.False(app.Form.Visible);
            }
        }
    }
}
