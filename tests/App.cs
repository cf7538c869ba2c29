// App.cs: MainForm started as the program starts it, on a Desktop of the test's own, worked as a
// person works it: menus, dialogs, double-clicks.

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using FineBytes.MEX.Explorer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FineBytes.MEX.ExplorerDemo.Tests
{
    /// <summary>
    /// Each instance owns a fresh Root that holds both the Desktop and the work folder. Dispose
    /// closes the form and deletes Root with all its contents, so every test wraps App in using.
    /// </summary>
    sealed class App : IDisposable
    {
        /// <summary>
        /// The GUID keeps every App's files apart. Serial test runs, set by the assembly attribute,
        /// keep process-wide state such as the environment variable and Application.OpenForms from
        /// overlapping.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "explorer-" + Guid.NewGuid().ToString("N"));
        public readonly string Desktop;
        public readonly MainForm Form;
        public readonly FileExplorer Explorer;
        public readonly DriveExplorer Drives;
        public readonly StatusBar Status;

        public App(params string[] desktopContents)
        {
            // Mono's Desktop follows XDG_DESKTOP_DIR.
            Desktop = Make(Path.Combine(Root, "Desktop"), desktopContents);
            // The variable is set before MainForm is created, because the tests expect the form's
            // first folder, the Desktop, to be this one.
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Desktop);
            Form = new MainForm();
            // Show creates the window handles. Each lookup expects exactly one control of that
            // type directly on the form, and Single throws if there are none or several.
            Form.Show();
            Explorer = Form.Controls.OfType<FileExplorer>().Single();
            Drives = Form.Controls.OfType<DriveExplorer>().Single();
            Status = Form.Controls.OfType<StatusBar>().Single();
        }

        /// <summary>
        /// Makes the folder with files ("a.txt", holding their names), folders ("sub/") and files
        /// in folders ("sub/b.txt").
        /// </summary>
        public static string Make(string folder, params string[] names)
        {
            Directory.CreateDirectory(folder);
            foreach (string name in names)
            {
                // A name ending in "/" yields only a folder, since GetDirectoryName of ".../sub/"
                // is ".../sub". Other names get their parent created and then a file holding the
                // name itself. For example, "sub/b.txt" makes folder sub and file b.txt containing
                // "sub/b.txt".
                string path = Path.Combine(folder, name);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                if (!name.EndsWith("/")) File.WriteAllText(path, name);
            }
            return folder;
        }

        public string Folder(params string[] names)
        {
            // Every call uses the same Root/work path, so a second call adds to the existing
            // folder instead of starting a new one.
            return Make(Path.Combine(Root, "work"), names);
        }

        public string[] Names
        {
            // The names come in the explorer's display order, which is exactly what the tests
            // compare.
            get { return Explorer.Items.Select(i => i.ListViewItem.Text).ToArray(); }
        }

        public ExplorerItem Item(string name)
        {
            return Explorer.Items.Single(i => i.ListViewItem.Text == name);
        }

        public string[] Row(string name)
        {
            return Item(name).ListViewItem.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
        }

        public MenuItem Menu(string path)
        {
            Menu menu = Form.Menu;
            foreach (string text in path.Split('/'))
            {
                // Ampersands are stripped, so a menu shown as "&File" is addressed as "File". Each
                // level must match exactly one item, or Single throws.
                menu = menu.MenuItems.Cast<MenuItem>().Single(m => m.Text.Replace("&", "") == text);
            }
            return (MenuItem)menu;
        }

        /// <summary>
        /// Opens the item's menu, then clicks it.
        /// </summary>
        public void Click(string path)
        {
            MenuItem item = Menu(path);
            // Raising the parent's Popup first lets its handlers set Enabled and Checked before
            // the click, as happens when a person opens the menu.
            Protected(item.Parent, "OnPopup", EventArgs.Empty);
            item.PerformClick();
            // DoEvents handles the messages queued by the click, so its effects are visible before
            // the test checks.
            Application.DoEvents();
        }

        public void Select(params string[] names)
        {
            foreach (ExplorerItem item in Explorer.Items)
            {
                // Every item is assigned a value, so any item not named is deselected.
                item.ListViewItem.Selected = names.Contains(item.ListViewItem.Text);
            }
        }

        /// <summary>
        /// A double-click on the item.
        /// </summary>
        public void Open(string name)
        {
            Select(name);
            // OnItemActivate is the protected handler that a double-click raises; it acts on
            // whatever is selected now.
            Protected(Explorer, "OnItemActivate", EventArgs.Empty);
        }

        public static void Protected(object target, string method, params object[] args)
        {
            // An Instance | NonPublic lookup also finds protected methods inherited from WinForms
            // base classes. An exception thrown by the method arrives wrapped in
            // TargetInvocationException.
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        /// <summary>
        /// Runs the action and answers each dialog it opens: the text goes into its text box or is
        /// chosen in its list, then OK; null cancels. Returns the dialogs' captions.
        /// </summary>
        public static string[] Answer(string text, Action action)
        {
            List<Form> dialogs = new List<Form>();
            // This WinForms timer ticks through the UI message loop. A modal dialog's own loop
            // keeps pumping that loop, so a tick reaches the dialog while action is still blocked
            // in ShowDialog.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // The dialogs list does two jobs: it collects the captions and it stops the same
                // dialog from being answered twice.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && !dialogs.Contains(f));
                if (dialog == null) return;
                dialogs.Add(dialog);
                foreach (Control control in dialog.Controls)
                {
                    if (control is TextBox) control.Text = text;
                    // A list dialog needs text that names a SpecialFolder member, such as
                    // "MyDocuments"; Enum.Parse throws for anything else, null included.
                    if (control is ListBox) ((ListBox)control).SelectedItem = Enum.Parse(typeof(SpecialFolder), text);
                }
                Button ok = dialog.Controls.OfType<Button>().FirstOrDefault(b => b.DialogResult == DialogResult.OK);
                // A dialog with no OK-result button, such as an error message, is cancelled. When
                // text is null, every dialog is cancelled.
                if (text == null || ok == null) dialog.DialogResult = DialogResult.Cancel;
                else ok.PerformClick();
            };
            timer.Start();
            action();
            // Disposing the timer stops it, so any dialog that opens after action returns goes
            // unanswered.
            timer.Dispose();
            return dialogs.Select(f => f.Text).ToArray();
        }

        [DllImport("libc")]
        private static extern int dup(int fd);

        [DllImport("libc")]
        private static extern int dup2(int fd, int fd2);

        /// <summary>
        /// What native code (the shell32 stand-in) prints on standard output while the action runs.
        /// </summary>
        public static string Output(Action action)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            // dup keeps a copy of descriptor 1 so that standard output can be put back afterwards.
            int saved = dup(1);
            using (FileStream stream = File.Create(file))
            {
                // On Mono the handle value is the file descriptor, so dup2 points descriptor 1 at
                // the temp file, and anything native code writes there lands in the file.
                dup2((int)stream.SafeFileHandle.DangerousGetHandle(), 1);
                action();
                // Standard output is restored inside the using block, before the stream closes the
                // descriptor that descriptor 1 was pointing at.
                dup2(saved, 1);
            }
            string text = File.ReadAllText(file);
            File.Delete(file);
            return text;
        }

        public void Dispose()
        {
            Form.Dispose();
            // Deleting Root recursively removes the Desktop and the work folder along with
            // everything tests made in them.
            Directory.Delete(Root, true);
        }
    }
}
