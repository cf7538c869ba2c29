// PermissionTests.cs: View > Permissions, archives, auto refresh, the context menu and dragging.

using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace FineBytes.MEX.ExplorerDemo.Tests
{
    public class PermissionTests
    {
        [Fact]
        public void DeleteRenameAndColumnReorderStopWhenNotAllowed()
        {
            using (App app = new App())
            {
                string folder = app.Folder("a.txt");
                app.Explorer.Path = folder;
                foreach (string permission in new[] { "Allow Delete", "Allow Rename", "Allow Column Re-order" })
                {
                    app.Click("View/Permissions/" + permission);
                    Assert.False(app.Menu("View/Permissions/" + permission).Checked);
                }
                Assert.False(app.Explorer.AllowColumnReorder);
                app.Select("a.txt");
                app.Click("File/Delete");
                app.Click("File/Rename");
                Assert.False(app.Form.ActiveControl is TextBox);
                Assert.True(File.Exists(Path.Combine(folder, "a.txt")));
                Assert.Equal(new[] { "..", "a.txt" }, app.Names);
            }
        }

        [Fact]
        public void DoubleClickOnAFileRunsItOnlyWhenExecuteIsAllowed()
        {
            using (App app = new App())
            {
                string folder = app.Folder("a.txt");
                app.Explorer.Path = folder;
                Assert.Equal("open " + Path.Combine(folder, "a.txt") + "\n", App.Output(() => app.Open("a.txt")));
                app.Click("View/Permissions/Allow Execute");
                Assert.Equal("", App.Output(() => app.Open("a.txt")));
            }
        }

        [Fact]
        public void WithoutNavigationDoubleClickStaysButTheNavigateMenuMoves()
        {
            using (App app = new App())
            {
                string folder = app.Folder("sub/");
                app.Explorer.Path = folder;
                app.Click("View/Permissions/Allow Navigation");
                app.Open("sub");
                app.Open("..");
                Assert.Equal(folder, app.Explorer.Path);
                app.Click("Navigate/Folder Up");
                Assert.Equal(app.Root, app.Explorer.Path);
            }
        }

        [Fact]
        public void ArchivesOpenAsFoldersOnlyWhenAllowed()
        {
            using (App app = new App())
            {
                string folder = app.Folder("src/top.md", "src/inner/a.txt");
                File.WriteAllBytes(Path.Combine(folder, "src", "inner", "a.txt"), new byte[3000]);
                string zip = Path.Combine(folder, "arc.zip");
                ZipFile.CreateFromDirectory(Path.Combine(folder, "src"), zip);
                app.Explorer.Path = folder;
                app.Open("arc.zip");
                Assert.Equal(zip, app.Status.Text);
                Assert.Equal(new[] { "..", "inner", "top.md" }, app.Names);
                app.Open("inner");
                Assert.Equal(new[] { "a.txt", "3 KB", "TXT File" }, app.Row("a.txt").Take(3));
                // A zip keeps times to two seconds.
                TimeSpan age = File.GetLastWriteTime(Path.Combine(folder, "src", "inner", "a.txt")) - DateTime.Parse(app.Row("a.txt")[3]);
                Assert.InRange(age.TotalSeconds, -2, 2);
                app.Select("a.txt");
                app.Click("File/Delete");
                Assert.Equal("", App.Output(() => app.Click("File/Open")));
                app.Click("View/Filter/File System Files Only");
                Assert.Equal(new[] { ".." }, app.Names);
                app.Open("..");
                app.Click("Navigate/Folder Up");
                Assert.Equal(folder, app.Explorer.Path);
                Assert.Equal(new[] { "..", "arc.zip", "src" }, app.Names);
                app.Click("View/Permissions/Allow Navigation inside Archives");
                Assert.Equal("ZIP File", app.Row("arc.zip")[2]);
                Assert.Equal("open " + zip + "\n", App.Output(() => app.Open("arc.zip")));
            }
        }

        [Fact]
        public void SystemContextMenuSendsTheShellVerbsOnlyWhenAllowed()
        {
            using (App app = new App())
            {
                string folder = app.Folder("a.txt");
                app.Explorer.Path = folder;
                app.Select("a.txt");
                Menu menu = app.Explorer.ContextMenu;
                Assert.Equal(new[] { "Open", "Open With", "Edit", "Print", "Properties" }, menu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
                Assert.Equal("properties " + Path.Combine(folder, "a.txt") + "\n", App.Output(() => menu.MenuItems[4].PerformClick()));
                app.Click("View/Permissions/Allow System Context Menu");
                Assert.Null(app.Explorer.ContextMenu);
            }
        }

        [DllImport("libX11.so.6")]
        private static extern IntPtr XOpenDisplay(IntPtr name);

        [DllImport("libX11.so.6")]
        private static extern int XFlush(IntPtr display);

        [DllImport("libXtst.so.6")]
        private static extern int XTestFakeMotionEvent(IntPtr display, int screen, int x, int y, UIntPtr delay);

        [DllImport("libXtst.so.6")]
        private static extern int XTestFakeButtonEvent(IntPtr display, uint button, bool press, UIntPtr delay);

        [Fact]
        public void DragCarriesTheSelectedPathsOnlyWhenAllowed()
        {
            using (App app = new App())
            {
                string folder = app.Folder("a.txt", "b.txt");
                app.Explorer.Path = folder;
                app.Select("..", "a.txt", "b.txt");
                string dropped = null;
                app.Drives.AllowDrop = true;
                app.Drives.DragEnter += (s, e) => e.Effect = DragDropEffects.Copy;
                app.Drives.DragDrop += (s, e) => dropped = string.Join(",", (string[])e.Data.GetData(DataFormats.FileDrop));
                ItemDragEventArgs drag = new ItemDragEventArgs(MouseButtons.Left, app.Item("a.txt").ListViewItem);
                App.Protected(app.Explorer, "OnItemDrag", drag);
                Assert.Null(dropped);
                app.Click("View/Permissions/Allow Drag");
                // The mouse, moved over the drive picker by the X server's test extension, drops there.
                System.Drawing.Point target = app.Drives.PointToScreen(new System.Drawing.Point(50, 5));
                new Thread(() =>
                {
                    IntPtr display = XOpenDisplay(IntPtr.Zero);
                    for (int i = 0; i < 3; i++)
                    {
                        Thread.Sleep(200);
                        XTestFakeMotionEvent(display, -1, target.X + i, target.Y, UIntPtr.Zero);
                        XFlush(display);
                    }
                    XTestFakeButtonEvent(display, 1, true, UIntPtr.Zero);
                    XTestFakeButtonEvent(display, 1, false, UIntPtr.Zero);
                    XFlush(display);
                }).Start();
                App.Protected(app.Explorer, "OnItemDrag", drag);
                Assert.Equal(Path.Combine(folder, "a.txt") + "," + Path.Combine(folder, "b.txt"), dropped);
            }
        }

        [Fact]
        public void AutoRefreshFollowsChangesMadeByOtherPrograms()
        {
            using (App app = new App())
            {
                string folder = app.Folder("a.txt");
                app.Explorer.Path = folder;
                File.Move(Path.Combine(folder, "a.txt"), Path.Combine(folder, "b.txt"));
                for (int i = 0; i < 100 && !app.Names.Contains("b.txt"); i++)
                {
                    Thread.Sleep(50);
                    Application.DoEvents();
                }
                Assert.Equal(new[] { "..", "b.txt" }, app.Names);
            }
        }
    }
}
