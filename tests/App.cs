// App.cs: MainForm started as the program starts it, on a Desktop and folders of the test's own,
// with the ways a person works it: menus, dialogs, double-clicks.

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
    sealed class App : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "explorer-" + Guid.NewGuid().ToString("N"));
        public readonly string Desktop;
        public readonly MainForm Form;
        public readonly FileExplorer Explorer;
        public readonly DriveExplorer Drives;
        public readonly StatusBar Status;

        /// <summary>
        /// Makes Root with a Desktop (Mono's Desktop follows XDG_DESKTOP_DIR), then opens the form.
        /// </summary>
        public App(params string[] desktopContents)
        {
            Desktop = Path.Combine(Root, "Desktop");
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Desktop);
            Make(Desktop, desktopContents);
            Form = new MainForm();
            Form.Show();
            Application.DoEvents();
            Explorer = Form.Controls.OfType<FileExplorer>().Single();
            Drives = Form.Controls.OfType<DriveExplorer>().Single();
            Status = Form.Controls.OfType<StatusBar>().Single();
        }

        /// <summary>
        /// Makes a folder with the given files ("a.txt"), folders ("sub/") and files in folders
        /// ("sub/b.txt"), each file holding its own name; returns the folder's full path.
        /// </summary>
        public static string Make(string folder, params string[] names)
        {
            Directory.CreateDirectory(folder);
            foreach (string name in names)
            {
                string path = Path.Combine(folder, name);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                if (!name.EndsWith("/")) File.WriteAllText(path, name);
            }
            return folder;
        }

        public string Folder(params string[] names)
        {
            return Make(Path.Combine(Root, "work"), names);
        }

        public string[] Names
        {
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
                menu = menu.MenuItems.Cast<MenuItem>().Single(m => m.Text.Replace("&", "") == text);
            }
            return (MenuItem)menu;
        }

        public void Click(string path)
        {
            MenuItem item = Menu(path);
            if (item.Parent is MenuItem) Protected(item.Parent, "OnPopup", EventArgs.Empty);
            item.PerformClick();
            Application.DoEvents();
        }

        public void Select(params string[] names)
        {
            foreach (ExplorerItem item in Explorer.Items)
            {
                item.ListViewItem.Selected = names.Contains(item.ListViewItem.Text);
            }
        }

        /// <summary>
        /// A double-click on the item.
        /// </summary>
        public void Open(string name)
        {
            Select(name);
            Protected(Explorer, "OnItemActivate", EventArgs.Empty);
        }

        public static void Protected(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        /// <summary>
        /// Runs the action and answers each dialog it opens: a text box gets the text, a list
        /// selects it, then OK; null cancels. Returns the dialogs' captions.
        /// </summary>
        public static string[] Answer(string text, Action action)
        {
            List<Form> dialogs = new List<Form>();
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && !dialogs.Contains(f));
                if (dialog == null) return;
                dialogs.Add(dialog);
                List<Control> controls = All(dialog).ToList();
                foreach (TextBox box in controls.OfType<TextBox>()) box.Text = text;
                foreach (ListBox list in controls.OfType<ListBox>())
                {
                    list.SelectedIndex = list.Items.Cast<object>().Select(o => o.ToString()).ToList().IndexOf(text);
                }
                Button ok = controls.OfType<Button>().FirstOrDefault(b => b.DialogResult == DialogResult.OK);
                if (text == null || ok == null)
                {
                    dialog.DialogResult = DialogResult.Cancel;
                }
                else
                {
                    ok.PerformClick();
                }
            };
            timer.Start();
            action();
            timer.Dispose();
            return dialogs.Select(f => f.Text).ToArray();
        }

        public static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child)) yield return grandChild;
            }
        }

        [DllImport("libc")]
        private static extern int dup(int fd);

        [DllImport("libc")]
        private static extern int dup2(int fd, int fd2);

        [DllImport("libc")]
        private static extern int close(int fd);

        /// <summary>
        /// What native code (the shell32 stand-in) prints on standard output while the action runs.
        /// </summary>
        public static string Output(Action action)
        {
            string file = Path.GetTempFileName();
            using (FileStream stream = File.OpenWrite(file))
            {
                int saved = dup(1);
                dup2((int)stream.SafeFileHandle.DangerousGetHandle(), 1);
                try
                {
                    action();
                }
                finally
                {
                    dup2(saved, 1);
                    close(saved);
                }
            }
            string text = File.ReadAllText(file);
            File.Delete(file);
            return text;
        }

        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
            Directory.Delete(Root, true);
        }
    }
}
