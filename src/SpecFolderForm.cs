// SpecFolderForm.cs

using System;
using System.Windows.Forms;
using FineBytes.MEX.Explorer;

namespace FineBytes.MEX.ExplorerDemo
{
    /// <summary>
    /// Lists the special folders; OK moves the explorer to the one chosen.
    /// </summary>
    public class SpecFolderForm : Form
    {
        private ListBox lstFolders;
        private Button btnOK;
        private Button btnCancel;
        private readonly FileExplorer explorer;

        /// <summary>
        /// Each SpecialFolder enum value is added as the value itself, not as its text, so
        /// btnOK_Click can cast SelectedItem straight back to SpecialFolder.
        /// </summary>
        public SpecFolderForm(FileExplorer explorer)
        {
            this.explorer = explorer;
            InitializeComponent();
            foreach (SpecialFolder folder in Enum.GetValues(typeof(SpecialFolder)))
            {
                lstFolders.Items.Add(folder);
            }
            // Preselecting the first entry means that pressing OK without picking anything still
            // gives btnOK_Click a folder to cast.
            lstFolders.SelectedIndex = 0;
        }

        private void InitializeComponent()
        {
            this.lstFolders = new System.Windows.Forms.ListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lstFolders.Location = new System.Drawing.Point(8, 8);
            this.lstFolders.Name = "lstFolders";
            this.lstFolders.Size = new System.Drawing.Size(232, 95);
            this.lstFolders.TabIndex = 0;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(84, 112);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(165, 112);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(248, 143);
            this.Controls.Add(this.lstFolders);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SpecFolderForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Special Folder";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// This runs on the OK click before the form closes with DialogResult.OK, so the explorer
        /// has already moved when ShowDialog returns; callers need not read the choice back.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            explorer.MoveToSpecialFolder((SpecialFolder)lstFolders.SelectedItem);
        }
    }
}
