// PermissionTests.cs: View > Permissions, archives, the context menu, dragging and auto refresh.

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
        public void DoubleClickOnAFileRunsTheShellsDefaultVerb()
        {
            using (App app = new App("a.txt"))
            {
                // Opening a file runs its default verb, which prints open followed by the full
                // path.
                Assert.Equal("open " + Path.Combine(app.Desktop, "a.txt") + "\n", App.Output(() => app.Open("a.txt")));
            }
        }

        [Fact]
        public void PermissionsTurnedOffStopTheirActions()
        {
            using (App app = new App())
            {
                string folder = app.Folder("a.txt", "sub/");
                app.Explorer.Path = folder;
                // Each click toggles a permission that starts on; the checks below expect all six
                // of them to be off.
                foreach (string permission in new[] { "Allow Delete", "Allow Rename", "Allow Column Re-order", "Allow Execute",
                    "Allow Navigation", "Allow System Context Menu" })
                {
                    app.Click("View/Permissions/" + permission);
                }
                Assert.False(app.Menu("View/Permissions/Allow Delete").Checked);
                Assert.False(app.Explorer.AllowColumnReorder);
                // With the system context menu off, the list has no ContextMenu at all.
                Assert.Null(app.Explorer.ContextMenu);
                app.Select("a.txt");
                // With delete and rename off, a.txt survives and no label editor opens. With
                // execute off, opening prints nothing.
                app.Click("File/Delete");
                app.Click("File/Rename");
                Assert.False(app.Form.ActiveControl is TextBox);
                Assert.Equal("", App.Output(() => app.Open("a.txt")));
                // With navigation off, double-clicking sub and then ".." leaves the list where it
                // is.
                app.Open("sub");
                app.Open("..");
                Assert.Equal(new[] { "..", "sub", "a.txt" }, app.Names);
                // Folder Up is still expected to work with navigation off, going from folder to
                // its parent, Root.
                app.Click("Navigate/Folder Up");
                Assert.Equal(app.Root, app.Explorer.Path);
            }
        }

        [Fact]
        public void ArchivesOpenAsFoldersOnlyWhenAllowed()
        {
            using (App app = new App())
            {
                string folder = app.Folder("src/top.md", "src/inner/");
                string file = Path.Combine(folder, "src", "inner", "a.txt");
                // 3000 zero bytes should show as "3 KB", since 3000 / 1024 rounded up is 3.
                File.WriteAllBytes(file, new byte[3000]);
                string zip = Path.Combine(folder, "arc.zip");
                // The zip holds the contents of src, top.md and inner/, but not src itself.
                ZipFile.CreateFromDirectory(Path.Combine(folder, "src"), zip);
                app.Explorer.Path = folder;
                // With archive navigation on, the zip opens like a folder: ".." first, then its
                // folder, then its file.
                app.Open("arc.zip");
                Assert.Equal(new[] { "..", "inner", "top.md" }, app.Names);
                app.Open("inner");
                Assert.Equal(new[] { "a.txt", "3 KB", "TXT File" }, app.Row("a.txt").Take(3));
                // A zip keeps times to two seconds.
                Assert.InRange((File.GetLastWriteTime(file) - DateTime.Parse(app.Row("a.txt")[3])).TotalSeconds, -2, 2);
                app.Select("a.txt");
                app.Click("File/Delete");
                // Inside an archive, File > Open is expected to print nothing on standard output.
                Assert.Equal("", App.Output(() => app.Click("File/Open")));
                // This filter hides archive entries, so inner then shows only "..".
                app.Click("View/Filter/File System Files Only");
                Assert.Equal(new[] { ".." }, app.Names);
                // ".." leads from inner back to the archive's root, and Folder Up leaves the
                // archive for folder. arc.zip sorts with the folders, ahead of src.
                app.Open("..");
                app.Click("Navigate/Folder Up");
                Assert.Equal(new[] { "..", "arc.zip", "src" }, app.Names);
                // Turning archive navigation off makes arc.zip a plain file, with the ZIP File
                // type and the shell's open verb.
                app.Click("View/Permissions/Allow Navigation inside Archives");
                Assert.Equal("ZIP File", app.Row("arc.zip")[2]);
                Assert.Equal("open " + zip + "\n", App.Output(() => app.Open("arc.zip")));
            }
        }

        [Fact]
        public void SystemContextMenuSendsTheShellVerbs()
        {
            using (App app = new App("a.txt"))
            {
                app.Select("a.txt");
                Menu menu = app.Explorer.ContextMenu;
                // The menu built for the selected file lists five verbs in this order. Properties,
                // at index 4, prints its verb and the path.
                Assert.Equal(new[] { "Open", "Open With", "Edit", "Print", "Properties" }, menu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
                Assert.Equal("properties " + Path.Combine(app.Desktop, "a.txt") + "\n", App.Output(() => menu.MenuItems[4].PerformClick()));
            }
        }

        [DllImport("libX11.so.6")]
        private static extern IntPtr XOpenDisplay(IntPtr name);

        [DllImport("libX11.so.6")]
        private static extern int XFlush(IntPtr display);

        /// <summary>
        /// XTest fakes pointer input at the X server. Screen -1 means the current screen, and a
        /// zero delay sends the event at once.
        /// </summary>
        [DllImport("libXtst.so.6")]
        private static extern int XTestFakeMotionEvent(IntPtr display, int screen, int x, int y, UIntPtr delay);

        [DllImport("libXtst.so.6")]
        private static extern int XTestFakeButtonEvent(IntPtr display, uint button, bool press, UIntPtr delay);

        [Fact]
        public void DragCarriesTheSelectedPathsOnlyWhenAllowed()
        {
            using (App app = new App("a.txt", "b.txt"))
            {
                app.Select("a.txt", "b.txt");
                string dropped = null;
                // The drive picker becomes a drop target that accepts Copy and records the
                // FileDrop paths joined by commas.
                app.Drives.AllowDrop = true;
                app.Drives.DragEnter += (s, e) => e.Effect = DragDropEffects.Copy;
                app.Drives.DragDrop += (s, e) => dropped = string.Join(",", (string[])e.Data.GetData(DataFormats.FileDrop));
                ItemDragEventArgs drag = new ItemDragEventArgs(MouseButtons.Left, app.Item("a.txt").ListViewItem);
                // Allow Drag starts off, so this first OnItemDrag is expected to do nothing; the
                // click below turns dragging on.
                App.Protected(app.Explorer, "OnItemDrag", drag);
                app.Click("View/Permissions/Allow Drag");
                // The X server's test extension moves the mouse over the drive picker and drops there.
                System.Drawing.Point target = app.Drives.PointToScreen(new System.Drawing.Point(50, 5));
                // The thread is started before the second OnItemDrag, because that call blocks in
                // the drag loop on the UI thread until the drop arrives.
                new Thread(() =>
                {
                    IntPtr display = XOpenDisplay(IntPtr.Zero);
                    for (int i = 0; i < 3; i++)
                    {
                        // Each sleep gives the drag loop time to run. The moves step one pixel at
                        // a time over the picker.
                        Thread.Sleep(200);
                        XTestFakeMotionEvent(display, -1, target.X + i, target.Y, UIntPtr.Zero);
                        XFlush(display);
                    }
                    // Pressing and releasing button 1 over the picker ends the drag with a drop.
                    XTestFakeButtonEvent(display, 1, true, UIntPtr.Zero);
                    XTestFakeButtonEvent(display, 1, false, UIntPtr.Zero);
                    XFlush(display);
                }).Start();
                App.Protected(app.Explorer, "OnItemDrag", drag);
                // The drop carries every selected path, not only the dragged item, in list order.
                Assert.Equal(Path.Combine(app.Desktop, "a.txt") + "," + Path.Combine(app.Desktop, "b.txt"), dropped);
            }
        }

        [Fact]
        public void AutoRefreshFollowsChangesMadeByOtherPrograms()
        {
            using (App app = new App("a.txt"))
            {
                // The rename happens outside the explorer, so only the explorer's automatic
                // refresh can bring b.txt into the list.
                File.Move(Path.Combine(app.Desktop, "a.txt"), Path.Combine(app.Desktop, "b.txt"));
                // The loop polls up to 100 times at 50 ms, about five seconds, and pumps messages
                // each time so change notifications are handled on the UI thread.
                for (int i = 0; i < 100 && !app.Names.Contains("b.txt"); i++)
                {
                    Thread.Sleep(50);
                    Application.DoEvents();
                }
                // Exactly one name is left: a.txt is gone, not merely joined by b.txt.
                Assert.Equal(new[] { "b.txt" }, app.Names);
            }
        }
    }
}
