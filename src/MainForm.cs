// MainForm.cs

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FineBytes.MEX.Explorer;

namespace FineBytes.MEX.ExplorerDemo
{
    /// <summary>
    /// A Windows Forms window that pairs a DriveExplorer combo docked at the top with a
    /// FileExplorer list filling the rest, each set to reference the other, plus a status bar
    /// showing the drive explorer's path. The main menu drives the file explorer in four ways:
    /// toggle items flip their own check mark and copy it to a matching explorer or Filter
    /// property; input-box items edit masks, the date format or the path; navigation items move the
    /// current folder; and File items pass shell verbs for the selection. The constructor calls
    /// LockPopulate right after InitializeComponent. MainForm_Load calls UnLockPopulate as its very
    /// last step, after the check marks have been copied from the explorer's settings, so these two
    /// calls must stay paired and in this order. Popup handlers re-check state each time a menu
    /// opens, enabling File commands only when something is selected and Folder Up only away from
    /// the desktop.
    /// </summary>
    public class MainForm : Form
    {
        private MainMenu mainMenu1;
        private MenuItem mniClose;
        private MenuItem mniDelete;
        private MenuItem mniRename;
        private MenuItem mniFile;
        private MenuItem mniSelectAll;
        private MenuItem mniInvertSelection;
        private MenuItem mniView;
        private MenuItem mniDetails;
        private MenuItem mniIcons;
        private MenuItem mniList;
        private MenuItem mniNavigate;
        private MenuItem mniDesktop;
        private MenuItem mniMyDocs;
        private MenuItem mniFavorites;
        private MenuItem mniUp;
        /// <summary>
        /// menuItem3, menuItem4, menuItem7, menuItem21, menuItem22, menuItem26 and menuItem29 get
        /// the text "-", so WinForms draws them as separator lines and they have no handlers.
        /// </summary>
        private MenuItem menuItem3;
        private MenuItem mniSpecFolder;
        private MenuItem mniAllowColReorder;
        private MenuItem mniAllowDelete;
        private MenuItem menuItem7;
        private MenuItem menuItem21;
        private MenuItem menuItem22;
        private MenuItem menuItem26;
        private MenuItem mniSelection;
        private MenuItem menuItem29;
        private MenuItem mniFilter;
        private MenuItem mniFolderMask;
        private MenuItem mniFileMask;
        private MenuItem mniFSOnly;
        private MenuItem mniShowFolders;
        private MenuItem mniShowFolderUp;
        private MenuItem mniShowHiddenItems;
        private MenuItem mniShowNonFolders;
        private MenuItem mniAllowDrag;
        private MenuItem mniAllowExecute;
        private MenuItem mniAllowNav;
        private MenuItem mniAllowRename;
        private MenuItem mniViewStyle;
        private MenuItem mniPermissions;
        private MenuItem mniAllowSysContextMenu;
        private MenuItem mniLabelWrap;
        private MenuItem mniCheckBoxes;
        private MenuItem mniDetailsModeOpts;
        private MenuItem mniGridLines;
        private MenuItem mniDateFormat;
        private MenuItem mniFullRowSelect;
        private MenuItem mniMarkSelectedCol;
        private MenuItem mniShowFoldersFirst;
        private MenuItem mniMultiSelect;
        private MenuItem mniPath;
        private ContextMenu contextMenu1;
        private MenuItem menuItem1;
        private MenuItem mniShowPathID;
        private MenuItem menuItem4;
        private MenuItem mniLocate;
        private MenuItem mniProps;
        private MenuItem mniPrint;
        private MenuItem mniEdit;
        private MenuItem mniOpen;
        private MenuItem mniOpenWith;
        private MenuItem mniArchiveNav;
        /// <summary>
        /// Set from driveExplorer1.Path once in MainForm_Load and again on every FolderChanged
        /// event.
        /// </summary>
        private StatusBar Status;
        private DriveExplorer driveExplorer1;
        private FileExplorer fileExplorer1;
        /// <summary>
        /// Owns mainMenu1, which is created with this container, so disposing the container in
        /// Dispose also disposes the menu.
        /// </summary>
        private IContainer components;

        public MainForm()
        {
            InitializeComponent();

            // InitializeComponent has already assigned Path, Filter and column settings, so the
            // lock is taken after them; UnLockPopulate in MainForm_Load releases it.
            fileExplorer1.LockPopulate();
        }

        /// <summary>
        /// Only a disposing call releases the component container, while base.Dispose runs in both
        /// the disposing and finalizer cases.
        /// </summary>
        protected override void Dispose(bool disposing )
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Menu order comes from each item's Index within its parent's MenuItems. Controls are
        /// added fill-first: WinForms docks from the last-added control backwards, so Status takes
        /// the bottom, driveExplorer1 the top, and fileExplorer1 fills what is left. At the
        /// 337-high client area that leaves 337 − 22 − 22 = 293 for the list. SortBy is assigned
        /// only after the Name column is configured.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
            this.mniFile = new System.Windows.Forms.MenuItem();
            this.mniOpen = new System.Windows.Forms.MenuItem();
            this.mniOpenWith = new System.Windows.Forms.MenuItem();
            this.mniRename = new System.Windows.Forms.MenuItem();
            this.mniDelete = new System.Windows.Forms.MenuItem();
            this.mniPrint = new System.Windows.Forms.MenuItem();
            this.mniEdit = new System.Windows.Forms.MenuItem();
            this.mniProps = new System.Windows.Forms.MenuItem();
            this.mniClose = new System.Windows.Forms.MenuItem();
            this.mniSelection = new System.Windows.Forms.MenuItem();
            this.mniSelectAll = new System.Windows.Forms.MenuItem();
            this.mniInvertSelection = new System.Windows.Forms.MenuItem();
            this.menuItem29 = new System.Windows.Forms.MenuItem();
            this.mniMultiSelect = new System.Windows.Forms.MenuItem();
            this.mniView = new System.Windows.Forms.MenuItem();
            this.mniFilter = new System.Windows.Forms.MenuItem();
            this.mniFolderMask = new System.Windows.Forms.MenuItem();
            this.mniFileMask = new System.Windows.Forms.MenuItem();
            this.menuItem21 = new System.Windows.Forms.MenuItem();
            this.mniFSOnly = new System.Windows.Forms.MenuItem();
            this.menuItem22 = new System.Windows.Forms.MenuItem();
            this.mniShowFolders = new System.Windows.Forms.MenuItem();
            this.mniShowNonFolders = new System.Windows.Forms.MenuItem();
            this.mniShowFolderUp = new System.Windows.Forms.MenuItem();
            this.mniShowHiddenItems = new System.Windows.Forms.MenuItem();
            this.mniPermissions = new System.Windows.Forms.MenuItem();
            this.mniAllowColReorder = new System.Windows.Forms.MenuItem();
            this.mniAllowDelete = new System.Windows.Forms.MenuItem();
            this.mniAllowDrag = new System.Windows.Forms.MenuItem();
            this.mniAllowExecute = new System.Windows.Forms.MenuItem();
            this.mniAllowNav = new System.Windows.Forms.MenuItem();
            this.mniArchiveNav = new System.Windows.Forms.MenuItem();
            this.mniAllowRename = new System.Windows.Forms.MenuItem();
            this.mniAllowSysContextMenu = new System.Windows.Forms.MenuItem();
            this.mniViewStyle = new System.Windows.Forms.MenuItem();
            this.mniDetails = new System.Windows.Forms.MenuItem();
            this.mniIcons = new System.Windows.Forms.MenuItem();
            this.mniList = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.mniLabelWrap = new System.Windows.Forms.MenuItem();
            this.mniDetailsModeOpts = new System.Windows.Forms.MenuItem();
            this.mniGridLines = new System.Windows.Forms.MenuItem();
            this.mniDateFormat = new System.Windows.Forms.MenuItem();
            this.mniFullRowSelect = new System.Windows.Forms.MenuItem();
            this.mniMarkSelectedCol = new System.Windows.Forms.MenuItem();
            this.menuItem26 = new System.Windows.Forms.MenuItem();
            this.mniCheckBoxes = new System.Windows.Forms.MenuItem();
            this.mniShowFoldersFirst = new System.Windows.Forms.MenuItem();
            this.mniNavigate = new System.Windows.Forms.MenuItem();
            this.mniUp = new System.Windows.Forms.MenuItem();
            this.mniSpecFolder = new System.Windows.Forms.MenuItem();
            this.mniPath = new System.Windows.Forms.MenuItem();
            this.mniLocate = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.mniDesktop = new System.Windows.Forms.MenuItem();
            this.mniMyDocs = new System.Windows.Forms.MenuItem();
            this.mniFavorites = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.mniShowPathID = new System.Windows.Forms.MenuItem();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.Status = new System.Windows.Forms.StatusBar();
            this.driveExplorer1 = new FineBytes.MEX.Explorer.DriveExplorer();
            this.fileExplorer1 = new FineBytes.MEX.Explorer.FileExplorer();
            this.SuspendLayout();
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mniFile,
            this.mniSelection,
            this.mniView,
            this.mniNavigate});
            this.mniFile.Index = 0;
            this.mniFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mniOpen,
            this.mniOpenWith,
            this.mniRename,
            this.mniDelete,
            this.mniPrint,
            this.mniEdit,
            this.mniProps,
            this.mniClose});
            this.mniFile.Text = "&File";
            this.mniFile.Popup += new System.EventHandler(this.File_Popup);
            this.mniOpen.Index = 0;
            this.mniOpen.Text = "&Open";
            this.mniOpen.Click += new System.EventHandler(this.mniOpen_Click);
            this.mniOpenWith.Index = 1;
            this.mniOpenWith.Text = "Open &With";
            this.mniOpenWith.Click += new System.EventHandler(this.mniOpenWith_Click);
            this.mniRename.Index = 2;
            this.mniRename.Text = "&Rename";
            this.mniRename.Click += new System.EventHandler(this.mniRename_Click);
            this.mniDelete.Index = 3;
            this.mniDelete.Text = "&Delete";
            this.mniDelete.Click += new System.EventHandler(this.mniDelete_Click);
            this.mniPrint.Index = 4;
            this.mniPrint.Text = "&Print";
            this.mniPrint.Click += new System.EventHandler(this.mniPrint_Click);
            this.mniEdit.Index = 5;
            this.mniEdit.Text = "&Edit";
            this.mniEdit.Click += new System.EventHandler(this.mniEdit_Click);
            this.mniProps.Index = 6;
            this.mniProps.Text = "Properties";
            this.mniProps.Click += new System.EventHandler(this.mniProps_Click);
            this.mniClose.Index = 7;
            this.mniClose.Text = "&Close";
            this.mniClose.Click += new System.EventHandler(this.mniClose_Click);
            this.mniSelection.Index = 1;
            this.mniSelection.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mniSelectAll,
            this.mniInvertSelection,
            this.menuItem29,
            this.mniMultiSelect});
            this.mniSelection.Text = "&Selection";
            this.mniSelectAll.Index = 0;
            this.mniSelectAll.Text = "Select &All";
            this.mniSelectAll.Click += new System.EventHandler(this.mniSelectAll_Click);
            this.mniInvertSelection.Index = 1;
            this.mniInvertSelection.Text = "&Invert Selection";
            this.mniInvertSelection.Click += new System.EventHandler(this.mniInvertSelection_Click);
            this.menuItem29.Index = 2;
            this.menuItem29.Text = "-";
            this.mniMultiSelect.Index = 3;
            this.mniMultiSelect.Text = "Allow MultiSelect";
            this.mniMultiSelect.Click += new System.EventHandler(this.mniMultiSelect_Click);
            this.mniView.Index = 2;
            this.mniView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mniFilter,
            this.mniPermissions,
            this.mniViewStyle,
            this.mniDetailsModeOpts,
            this.menuItem26,
            this.mniCheckBoxes,
            this.mniShowFoldersFirst});
            this.mniView.Text = "&View";
            this.mniFilter.Index = 0;
            this.mniFilter.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mniFolderMask,
            this.mniFileMask,
            this.menuItem21,
            this.mniFSOnly,
            this.menuItem22,
            this.mniShowFolders,
            this.mniShowNonFolders,
            this.mniShowFolderUp,
            this.mniShowHiddenItems});
            this.mniFilter.Text = "Filter";
            this.mniFolderMask.Index = 0;
            this.mniFolderMask.Text = "Edit Folder Mask";
            this.mniFolderMask.Click += new System.EventHandler(this.mniFolderMask_Click);
            this.mniFileMask.Index = 1;
            this.mniFileMask.Text = "Edit Non-Folder Mask";
            this.mniFileMask.Click += new System.EventHandler(this.mniFileMask_Click);
            this.menuItem21.Index = 2;
            this.menuItem21.Text = "-";
            this.mniFSOnly.Index = 3;
            this.mniFSOnly.Text = "File System Files Only";
            this.mniFSOnly.Click += new System.EventHandler(this.mniFSOnly_Click);
            this.menuItem22.Index = 4;
            this.menuItem22.Text = "-";
            this.mniShowFolders.Index = 5;
            this.mniShowFolders.Text = "Show Folders";
            this.mniShowFolders.Click += new System.EventHandler(this.mniShowFolders_Click);
            this.mniShowNonFolders.Index = 6;
            this.mniShowNonFolders.Text = "Show Non-Folders";
            this.mniShowNonFolders.Click += new System.EventHandler(this.mniShowNonFolders_Click);
            this.mniShowFolderUp.Index = 7;
            this.mniShowFolderUp.Text = "Show Folder Up";
            this.mniShowFolderUp.Click += new System.EventHandler(this.mniShowFolderUp_Click);
            this.mniShowHiddenItems.Index = 8;
            this.mniShowHiddenItems.Text = "Show Hidden Items";
            this.mniShowHiddenItems.Click += new System.EventHandler(this.mniShowHiddenItems_Click);
            this.mniPermissions.Index = 1;
            this.mniPermissions.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mniAllowColReorder,
            this.mniAllowDelete,
            this.mniAllowDrag,
            this.mniAllowExecute,
            this.mniAllowNav,
            this.mniArchiveNav,
            this.mniAllowRename,
            this.mniAllowSysContextMenu});
            this.mniPermissions.Text = "Permissions";
            this.mniAllowColReorder.Index = 0;
            this.mniAllowColReorder.Text = "Allow Column Re-order";
            this.mniAllowColReorder.Click += new System.EventHandler(this.mniAllowColReorder_Click);
            this.mniAllowDelete.Index = 1;
            this.mniAllowDelete.Text = "Allow Delete";
            this.mniAllowDelete.Click += new System.EventHandler(this.mniAllowDelete_Click);
            this.mniAllowDrag.Index = 2;
            this.mniAllowDrag.Text = "Allow Drag";
            this.mniAllowDrag.Click += new System.EventHandler(this.mniAllowDrag_Click);
            this.mniAllowExecute.Index = 3;
            this.mniAllowExecute.Text = "Allow Execute";
            this.mniAllowExecute.Click += new System.EventHandler(this.mniAllowExecute_Click);
            this.mniAllowNav.Index = 4;
            this.mniAllowNav.Text = "Allow Navigation";
            this.mniAllowNav.Click += new System.EventHandler(this.mniAllowNav_Click);
            this.mniArchiveNav.Index = 5;
            this.mniArchiveNav.Text = "Allow Navigation inside Archives";
            this.mniArchiveNav.Click += new System.EventHandler(this.mniArchiveNav_Click);
            this.mniAllowRename.Index = 6;
            this.mniAllowRename.Text = "Allow Rename";
            this.mniAllowRename.Click += new System.EventHandler(this.mniAllowRename_Click);
            this.mniAllowSysContextMenu.Index = 7;
            this.mniAllowSysContextMenu.Text = "Allow System Context Menu";
            this.mniAllowSysContextMenu.Click += new System.EventHandler(this.mniAllowSysContextMenu_Click);
            this.mniViewStyle.Index = 2;
            this.mniViewStyle.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mniDetails,
            this.mniIcons,
            this.mniList,
            this.menuItem7,
            this.mniLabelWrap});
            this.mniViewStyle.Text = "View Style";
            this.mniDetails.Index = 0;
            this.mniDetails.Text = "&Details";
            this.mniDetails.Click += new System.EventHandler(this.mniDetails_Click);
            this.mniIcons.Index = 1;
            this.mniIcons.Text = "&Icons";
            this.mniIcons.Click += new System.EventHandler(this.mniIcons_Click);
            this.mniList.Index = 2;
            this.mniList.Text = "&List";
            this.mniList.Click += new System.EventHandler(this.mniList_Click);
            this.menuItem7.Index = 3;
            this.menuItem7.Text = "-";
            this.mniLabelWrap.Index = 4;
            this.mniLabelWrap.Text = "Label Wrap";
            this.mniLabelWrap.Click += new System.EventHandler(this.mniLabelWrap_Click);
            this.mniDetailsModeOpts.Index = 3;
            this.mniDetailsModeOpts.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mniGridLines,
            this.mniDateFormat,
            this.mniFullRowSelect,
            this.mniMarkSelectedCol});
            this.mniDetailsModeOpts.Text = "Details Mode";
            this.mniGridLines.Index = 0;
            this.mniGridLines.Text = "Grid Lines";
            this.mniGridLines.Click += new System.EventHandler(this.mniGridLines_Click);
            this.mniDateFormat.Index = 1;
            this.mniDateFormat.Text = "Date Format String";
            this.mniDateFormat.Click += new System.EventHandler(this.mniDateFormat_Click);
            this.mniFullRowSelect.Index = 2;
            this.mniFullRowSelect.Text = "Full Row Select";
            this.mniFullRowSelect.Click += new System.EventHandler(this.mniFullRowSelect_Click);
            this.mniMarkSelectedCol.Index = 3;
            this.mniMarkSelectedCol.Text = "Mark Selected Column";
            this.mniMarkSelectedCol.Click += new System.EventHandler(this.mniMarkSelectedCol_Click);
            this.menuItem26.Index = 4;
            this.menuItem26.Text = "-";
            this.mniCheckBoxes.Index = 5;
            this.mniCheckBoxes.Text = "CheckBoxes";
            this.mniCheckBoxes.Click += new System.EventHandler(this.mniCheckBoxes_Click);
            this.mniShowFoldersFirst.Index = 6;
            this.mniShowFoldersFirst.Text = "Show Folders First";
            this.mniShowFoldersFirst.Click += new System.EventHandler(this.mniShowFoldersFirst_Click);
            this.mniNavigate.Index = 3;
            this.mniNavigate.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mniUp,
            this.mniSpecFolder,
            this.mniPath,
            this.mniLocate,
            this.menuItem3,
            this.mniDesktop,
            this.mniMyDocs,
            this.mniFavorites,
            this.menuItem4,
            this.mniShowPathID});
            this.mniNavigate.Text = "&Navigate";
            this.mniNavigate.Popup += new System.EventHandler(this.mniNavigate_Popup);
            this.mniUp.Index = 0;
            this.mniUp.Text = "Folder &Up";
            this.mniUp.Click += new System.EventHandler(this.mniUp_Click);
            this.mniSpecFolder.Index = 1;
            this.mniSpecFolder.Text = "&Special Folder";
            this.mniSpecFolder.Click += new System.EventHandler(this.mniSpecFolder_Click);
            this.mniPath.Index = 2;
            this.mniPath.Text = "&Path";
            this.mniPath.Click += new System.EventHandler(this.mniPath_Click);
            this.mniLocate.Index = 3;
            this.mniLocate.Text = "&Locate File";
            this.mniLocate.Click += new System.EventHandler(this.mniLocate_Click);
            this.menuItem3.Index = 4;
            this.menuItem3.Text = "-";
            this.mniDesktop.Index = 5;
            this.mniDesktop.Text = "&Desktop";
            this.mniDesktop.Click += new System.EventHandler(this.mniDesktop_Click);
            this.mniMyDocs.Index = 6;
            this.mniMyDocs.Text = "&My Documents";
            this.mniMyDocs.Click += new System.EventHandler(this.mniMyDocs_Click);
            this.mniFavorites.Index = 7;
            this.mniFavorites.Text = "&Favorites";
            this.mniFavorites.Click += new System.EventHandler(this.mniFavorites_Click);
            this.menuItem4.Index = 8;
            this.menuItem4.Text = "-";
            this.mniShowPathID.Index = 9;
            this.mniShowPathID.Text = "Show PathID";
            this.mniShowPathID.Click += new System.EventHandler(this.mniShowPathID_Click);
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1});
            this.menuItem1.Index = 0;
            this.menuItem1.Text = "Test";
            this.Status.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Status.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Status.Location = new System.Drawing.Point(0, 315);
            this.Status.Name = "Status";
            this.Status.Size = new System.Drawing.Size(648, 22);
            this.Status.TabIndex = 2;
            this.driveExplorer1.Dock = DockStyle.Top;
            this.driveExplorer1.DrawMode = DrawMode.OwnerDrawFixed;
            this.driveExplorer1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.driveExplorer1.DropDownWidth = 120;
            this.driveExplorer1.FileExplorer = this.fileExplorer1;
            this.driveExplorer1.FormattingEnabled = true;
            this.driveExplorer1.ItemHeight = 16;
            this.driveExplorer1.Location = new Point(0, 0);
            this.driveExplorer1.MaxDropDownItems = 12;
            this.driveExplorer1.Name = "driveExplorer1";
            this.driveExplorer1.Path = "Desktop";
            this.driveExplorer1.PathID = "";
            this.driveExplorer1.PopulateInDesignMode = true;
            this.driveExplorer1.Size = new Size(648, 22);
            this.driveExplorer1.TabIndex = 3;
            this.driveExplorer1.FolderChanged += new System.EventHandler(this.driveExplorer1_FolderChanged);
            this.fileExplorer1.AllowArchiveNavigation = true;
            this.fileExplorer1.AllowColumnReorder = true;
            this.fileExplorer1.AllowDelete = true;
            this.fileExplorer1.AllowDrag = false;
            this.fileExplorer1.AllowExecute = true;
            this.fileExplorer1.AllowNavigation = true;
            this.fileExplorer1.AllowRename = true;
            this.fileExplorer1.AllowSystemContextMenu = true;
            this.fileExplorer1.Columns.AttributsColumn.SortOrder = FineBytes.MEX.Explorer.SortOrder.None;
            this.fileExplorer1.Columns.AttributsColumn.Text = "Attributes";
            this.fileExplorer1.Columns.AttributsColumn.Visible = true;
            this.fileExplorer1.Columns.AttributsColumn.Width = 80;
            this.fileExplorer1.Columns.FileTypeColumn.SortOrder = FineBytes.MEX.Explorer.SortOrder.None;
            this.fileExplorer1.Columns.FileTypeColumn.Text = "Type";
            this.fileExplorer1.Columns.FileTypeColumn.Visible = true;
            this.fileExplorer1.Columns.FileTypeColumn.Width = 120;
            this.fileExplorer1.Columns.ModifiedDateColumn.SortOrder = FineBytes.MEX.Explorer.SortOrder.None;
            this.fileExplorer1.Columns.ModifiedDateColumn.Text = "Date Modified";
            this.fileExplorer1.Columns.ModifiedDateColumn.Visible = true;
            this.fileExplorer1.Columns.ModifiedDateColumn.Width = 120;
            this.fileExplorer1.Columns.NameColumn.SortOrder = FineBytes.MEX.Explorer.SortOrder.None;
            this.fileExplorer1.Columns.NameColumn.Text = "Name";
            this.fileExplorer1.Columns.NameColumn.Visible = true;
            this.fileExplorer1.Columns.NameColumn.Width = 120;
            this.fileExplorer1.Columns.SizeColumn.SortOrder = FineBytes.MEX.Explorer.SortOrder.None;
            this.fileExplorer1.Columns.SizeColumn.Text = "Size";
            this.fileExplorer1.Columns.SizeColumn.Visible = true;
            this.fileExplorer1.Columns.SizeColumn.Width = 80;
            this.fileExplorer1.Cursor = System.Windows.Forms.Cursors.Default;
            this.fileExplorer1.DateFormatString = "";
            this.fileExplorer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fileExplorer1.DriveExplorer = this.driveExplorer1;
            this.fileExplorer1.EnableAutoRefresh = true;
            this.fileExplorer1.Filter.FolderMaskFilter = "*.*";
            this.fileExplorer1.Filter.NonFolderMaskFilter = "*.*";
            this.fileExplorer1.Filter.ShowFileSystemFilesOnly = false;
            this.fileExplorer1.Filter.ShowFolders = true;
            this.fileExplorer1.Filter.ShowFolderUp = true;
            this.fileExplorer1.Filter.ShowHiddenItems = false;
            this.fileExplorer1.Filter.ShowNonFolders = true;
            this.fileExplorer1.FullRowSelect = true;
            this.fileExplorer1.HideSelection = false;
            this.fileExplorer1.LabelEdit = true;
            this.fileExplorer1.LicenseCode = "";
            this.fileExplorer1.Location = new System.Drawing.Point(0, 22);
            this.fileExplorer1.MarkSelectedColumn = true;
            this.fileExplorer1.Name = "fileExplorer1";
            this.fileExplorer1.Path = "Desktop";
            this.fileExplorer1.PathID = "";
            this.fileExplorer1.PopulateInDesignMode = true;
            this.fileExplorer1.ShowFoldersFirst = true;
            this.fileExplorer1.Size = new System.Drawing.Size(648, 315);
            this.fileExplorer1.SortBy = this.fileExplorer1.Columns.NameColumn;
            this.fileExplorer1.TabIndex = 4;
            this.fileExplorer1.UseCompatibleStateImageBehavior = false;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(648, 337);
            this.Controls.Add(this.fileExplorer1);
            this.Controls.Add(this.driveExplorer1);
            this.Controls.Add(this.Status);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Menu = this.mainMenu1;
            this.Name = "MainForm";
            this.Text = "Magic Explorer Demo";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Windows Forms and the shell features the explorer exposes, such as drag-and-drop and
        /// context menus, need a single-threaded apartment; Application.Run blocks until the form
        /// closes.
        /// </summary>
        [STAThread]
        static void Main() 
        {
            Application.Run(new MainForm());
        }

        /// <summary>
        /// Runs each time the File menu opens, so the enabled state always matches the current
        /// selection. With zero selected items all seven item commands are disabled, while Close
        /// stays enabled.
        /// </summary>
        private void File_Popup(object sender, EventArgs e)
        {
            bool isSelection = fileExplorer1.SelectedItems.Count != 0;
            mniDelete.Enabled = isSelection;
            mniRename.Enabled = isSelection;
            mniProps.Enabled = isSelection;
            mniOpen.Enabled = isSelection;
            mniOpenWith.Enabled = isSelection;
            mniPrint.Enabled = isSelection;
            mniEdit.Enabled = isSelection;
        }

        private void mniClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void mniRename_Click(object sender, EventArgs e)
        {
            fileExplorer1.RenameSelectedItem();
        }

        private void mniDelete_Click(object sender, EventArgs e)
        {
            fileExplorer1.DeleteSelectedItems();
        }

        /// <summary>
        /// Focus hands keyboard input back to the list once the menu closes.
        /// </summary>
        private void mniSelectAll_Click(object sender, EventArgs e)
        {
            fileExplorer1.Items.SelectAll();
            fileExplorer1.Focus();
        }

        /// <summary>
        /// Walks every item rather than SelectedItems and flips each one's flag. For example, with
        /// 2 of 5 items selected, the other 3 end up selected.
        /// </summary>
        private void mniInvertSelection_Click(object sender, EventArgs e)
        {
            foreach (ExplorerItem i in fileExplorer1.Items)
            {
                i.ListViewItem.Selected = !i.ListViewItem.Selected;
            }
            fileExplorer1.Focus();
        }

        /// <summary>
        /// The three view-style handlers set View directly and leave no check mark on any style
        /// item.
        /// </summary>
        private void mniDetails_Click(object sender, EventArgs e)
        {
            fileExplorer1.View = View.Details;
        }

        private void mniIcons_Click(object sender, EventArgs e)
        {
            fileExplorer1.View = View.LargeIcon;
        }

        private void mniList_Click(object sender, EventArgs e)
        {
            fileExplorer1.View = View.List;
        }

        /// <summary>
        /// The three special-folder shortcuts all go through MoveToSpecialFolder with a
        /// SpecialFolder value, not through Path.
        /// </summary>
        private void mniDesktop_Click(object sender, EventArgs e)
        {
            fileExplorer1.MoveToSpecialFolder(SpecialFolder.Desktop);		
        }

        private void mniMyDocs_Click(object sender, EventArgs e)
        {
            fileExplorer1.MoveToSpecialFolder(SpecialFolder.MyDocuments);		
        }

        private void mniFavorites_Click(object sender, EventArgs e)
        {
            fileExplorer1.MoveToSpecialFolder(SpecialFolder.Favorites);		
        }

        /// <summary>
        /// mniNavigate_Popup disables this item while the current folder is the desktop, so BackDir
        /// is not offered from there.
        /// </summary>
        private void mniUp_Click(object sender, EventArgs e)
        {
            fileExplorer1.BackDir();		
        }

        /// <summary>
        /// Evaluated on every opening of the Navigate menu, so it follows navigation done by
        /// double-clicks or by the drive combo.
        /// </summary>
        private void mniNavigate_Popup(object sender, EventArgs e)
        {
            mniUp.Enabled = !fileExplorer1.CurrentFolder.IsDesktopFolder();		
        }

        /// <summary>
        /// The dialog receives the explorer to act on, and the using block disposes the modal form
        /// once ShowDialog returns.
        /// </summary>
        private void mniSpecFolder_Click(object sender, EventArgs e)
        {
            using (SpecFolderForm f = new SpecFolderForm(fileExplorer1))
            {
                f.ShowDialog();
            }
        }

        /// <summary>
        /// Copies each explorer setting into its check mark first, because every toggle handler
        /// flips the mark and writes it back; a mark left out of sync would invert that setting on
        /// its first click.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            mniAllowColReorder.Checked = fileExplorer1.AllowColumnReorder;
            mniAllowDelete.Checked = fileExplorer1.AllowDelete;
            mniMultiSelect.Checked = fileExplorer1.MultiSelect;

            mniFSOnly.Checked = fileExplorer1.Filter.ShowFileSystemFilesOnly;
            mniShowFolders.Checked = fileExplorer1.Filter.ShowFolders;
            mniShowNonFolders.Checked = fileExplorer1.Filter.ShowNonFolders;
            mniShowFolderUp.Checked = fileExplorer1.Filter.ShowFolderUp;
            mniShowHiddenItems.Checked = fileExplorer1.Filter.ShowHiddenItems;
            
            mniAllowDrag.Checked = fileExplorer1.AllowDrag;
            mniAllowExecute.Checked = fileExplorer1.AllowExecute;
            mniAllowNav.Checked = fileExplorer1.AllowNavigation;
            mniAllowRename.Checked = fileExplorer1.AllowRename;
            mniAllowSysContextMenu.Checked = fileExplorer1.AllowSystemContextMenu;
            mniArchiveNav.Checked = fileExplorer1.AllowArchiveNavigation;
            
            mniLabelWrap.Checked = fileExplorer1.LabelWrap;
            mniCheckBoxes.Checked = fileExplorer1.CheckBoxes;

            mniGridLines.Checked = fileExplorer1.GridLines;
            mniFullRowSelect.Checked = fileExplorer1.FullRowSelect;
            mniMarkSelectedCol.Checked = fileExplorer1.MarkSelectedColumn;
            mniShowFoldersFirst.Checked = fileExplorer1.ShowFoldersFirst;

            // Gives the status bar its text before the first FolderChanged event arrives.
            Status.Text = driveExplorer1.Path;
            // Must stay last, after the check marks are synced, to release the lock taken in the
            // constructor.
            fileExplorer1.UnLockPopulate();
        }

        /// <summary>
        /// Toggle pattern used by every check-mark handler: flip Checked, then copy it to the
        /// property. For example, AllowDrag starts false, so its mark is clear at load; one click
        /// sets both to true.
        /// </summary>
        private void mniAllowColReorder_Click(object sender, EventArgs e)
        {
            mniAllowColReorder.Checked = !mniAllowColReorder.Checked;
            fileExplorer1.AllowColumnReorder = mniAllowColReorder.Checked;
        }

        private void mniAllowDelete_Click(object sender, EventArgs e)
        {
            mniAllowDelete.Checked = !mniAllowDelete.Checked;
            fileExplorer1.AllowDelete = mniAllowDelete.Checked;
        }

        /// <summary>
        /// Turning multi-select off does not by itself reduce an existing multiple selection, so
        /// the extra items are cleared by hand.
        /// </summary>
        private void mniMultiSelect_Click(object sender, EventArgs e)
        {
            mniMultiSelect.Checked = !mniMultiSelect.Checked;
            fileExplorer1.MultiSelect = mniMultiSelect.Checked;
            // Both operands are evaluated, since & does not short-circuit; the body runs only when
            // multi-select is now off and more than one item is selected.
            if (!fileExplorer1.MultiSelect & fileExplorer1.SelectedItems.Count > 1)
            {
                // Counting down from the end keeps the indices still to visit valid even if the
                // collection shrinks as items are deselected. With 4 selected, indices 3, 2 and 1
                // are cleared and index 0 stays.
                for (int c = fileExplorer1.SelectedItems.Count - 1; c > 0; c--)
                {
                    fileExplorer1.SelectedItems[c].ListViewItem.Selected = false;
                }
                // Moves focus to the one remaining selected item.
                fileExplorer1.SelectedItems[0].ListViewItem.Focused = true;
            }
        }

        /// <summary>
        /// Filter toggles follow the same flip-then-copy pattern but write into the explorer's
        /// Filter object.
        /// </summary>
        private void mniFSOnly_Click(object sender, EventArgs e)
        {
            mniFSOnly.Checked = !mniFSOnly.Checked;
            fileExplorer1.Filter.ShowFileSystemFilesOnly = mniFSOnly.Checked;
        }

        private void mniShowFolders_Click(object sender, EventArgs e)
        {
            mniShowFolders.Checked = !mniShowFolders.Checked;
            fileExplorer1.Filter.ShowFolders = mniShowFolders.Checked;
        }

        private void mniShowNonFolders_Click(object sender, EventArgs e)
        {
            mniShowNonFolders.Checked = !mniShowNonFolders.Checked;
            fileExplorer1.Filter.ShowNonFolders = mniShowNonFolders.Checked;
        }

        private void mniShowFolderUp_Click(object sender, EventArgs e)
        {
            mniShowFolderUp.Checked = !mniShowFolderUp.Checked;
            fileExplorer1.Filter.ShowFolderUp = mniShowFolderUp.Checked;
        }

        private void mniShowHiddenItems_Click(object sender, EventArgs e)
        {
            mniShowHiddenItems.Checked = !mniShowHiddenItems.Checked;
            fileExplorer1.Filter.ShowHiddenItems = mniShowHiddenItems.Checked;
        }

        private void mniAllowDrag_Click(object sender, EventArgs e)
        {
            mniAllowDrag.Checked = !mniAllowDrag.Checked;
            fileExplorer1.AllowDrag = mniAllowDrag.Checked;
        }

        private void mniAllowExecute_Click(object sender, EventArgs e)
        {
            mniAllowExecute.Checked = !mniAllowExecute.Checked;
            fileExplorer1.AllowExecute = mniAllowExecute.Checked;
        }

        private void mniAllowNav_Click(object sender, EventArgs e)
        {
            mniAllowNav.Checked = !mniAllowNav.Checked;
            fileExplorer1.AllowNavigation = mniAllowNav.Checked;
        }

        private void mniAllowRename_Click(object sender, EventArgs e)
        {
            mniAllowRename.Checked = !mniAllowRename.Checked;
            fileExplorer1.AllowRename = mniAllowRename.Checked;
        }

        private void mniAllowSysContextMenu_Click(object sender, EventArgs e)
        {
            mniAllowSysContextMenu.Checked = !mniAllowSysContextMenu.Checked;
            fileExplorer1.AllowSystemContextMenu = mniAllowSysContextMenu.Checked;
        }

        private void mniLabelWrap_Click(object sender, EventArgs e)
        {
            mniLabelWrap.Checked = !mniLabelWrap.Checked;
            fileExplorer1.LabelWrap = mniLabelWrap.Checked;
        }

        private void mniCheckBoxes_Click(object sender, EventArgs e)
        {
            mniCheckBoxes.Checked = !mniCheckBoxes.Checked;
            fileExplorer1.CheckBoxes = mniCheckBoxes.Checked;
        }

        private void mniGridLines_Click(object sender, EventArgs e)
        {
            mniGridLines.Checked = !mniGridLines.Checked;
            fileExplorer1.GridLines = mniGridLines.Checked;
        }

        private void mniFullRowSelect_Click(object sender, EventArgs e)
        {
            mniFullRowSelect.Checked = !mniFullRowSelect.Checked;
            fileExplorer1.FullRowSelect = mniFullRowSelect.Checked;
        }

        private void mniMarkSelectedCol_Click(object sender, EventArgs e)
        {
            mniMarkSelectedCol.Checked = !mniMarkSelectedCol.Checked;
            fileExplorer1.MarkSelectedColumn = mniMarkSelectedCol.Checked;
        }

        private void mniShowFoldersFirst_Click(object sender, EventArgs e)
        {
            mniShowFoldersFirst.Checked = !mniShowFoldersFirst.Checked;
            fileExplorer1.ShowFoldersFirst = mniShowFoldersFirst.Checked;
        }

        /// <summary>
        /// The box is preloaded with the current mask, which the designer sets to "*.*". Only
        /// Cancel leaves the mask alone; any other result applies Input as typed, even when empty.
        /// </summary>
        private void mniFolderMask_Click(object sender, EventArgs e)
        {
            using (InputBox dlg = new InputBox("Enter Folder Mask Filter",
                fileExplorer1.Filter.FolderMaskFilter))
            {
                dlg.ShowDialog(this);
                if (dlg.DialogResult == DialogResult.Cancel) return;
                fileExplorer1.Filter.FolderMaskFilter = dlg.Input;
            }
        }

        private void mniFileMask_Click(object sender, EventArgs e)
        {
            using (InputBox dlg = new InputBox("Enter Non-Folder Mask Filter",
                fileExplorer1.Filter.NonFolderMaskFilter))
            {
                dlg.ShowDialog(this);
                if (dlg.DialogResult == DialogResult.Cancel) return;
                fileExplorer1.Filter.NonFolderMaskFilter = dlg.Input;
            }
        }

        /// <summary>
        /// Same input flow as the mask editors. The designer's starting value is an empty string,
        /// and an empty entry is assigned just as typed.
        /// </summary>
        private void mniDateFormat_Click(object sender, EventArgs e)
        {
            using (InputBox dlg = new InputBox("Enter Date Column format string",
                fileExplorer1.DateFormatString))
            {
                dlg.ShowDialog(this);
                if (dlg.DialogResult == DialogResult.Cancel) return;
                fileExplorer1.DateFormatString = dlg.Input;
            }
        }

        /// <summary>
        /// The setter may throw for a bad path; the bare catch turns any exception into one "Path
        /// not found" message.
        /// </summary>
        private void mniPath_Click(object sender, EventArgs e)
        {
            using (InputBox dlg = new InputBox("Enter full path",
                fileExplorer1.Path))
            {
                dlg.ShowDialog(this);
                if (dlg.DialogResult == DialogResult.Cancel) return;
                try
                {
                    fileExplorer1.Path = dlg.Input;
                }
                catch
                {
                    MessageBox.Show("Path not found", "Error");
                }
            }
        }

        /// <summary>
        /// Shows the explorer's PathID with the form's title as the caption.
        /// </summary>
        private void mniShowPathID_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this,
                fileExplorer1.PathID, Text);        
        }

        /// <summary>
        /// Starts with an empty box, since there is no current value to edit. Focus is moved only
        /// when LocateFile returns without throwing, because both calls sit inside the try.
        /// </summary>
        private void mniLocate_Click(object sender, EventArgs e)
        {
            using (InputBox dlg = new InputBox("Enter file's or folder's full path",
                string.Empty))
            {
                dlg.ShowDialog(this);
                if (dlg.DialogResult == DialogResult.Cancel) return;
                try
                {
                    fileExplorer1.LocateFile(dlg.Input);
                    fileExplorer1.Focus();
                }
                catch
                {
                    MessageBox.Show("Path not found", "Error");
                }
            }
        }

        /// <summary>
        /// These handlers pass standard Windows shell verb names for the selected items; File_Popup
        /// keeps them disabled when nothing is selected.
        /// </summary>
        private void mniProps_Click(object sender, EventArgs e)
        {
            fileExplorer1.InvokeShellCommand("properties");
        }

        private void mniPrint_Click(object sender, EventArgs e)
        {
            fileExplorer1.InvokeShellCommand("print");        
        }

        private void mniEdit_Click(object sender, EventArgs e)
        {
            fileExplorer1.InvokeShellCommand("edit");        
        }

        private void mniOpen_Click(object sender, EventArgs e)
        {
            fileExplorer1.InvokeShellCommand("open");        
        }

        /// <summary>
        /// "openas" is the shell verb behind the Open With chooser.
        /// </summary>
        private void mniOpenWith_Click(object sender, EventArgs e)
        {
            fileExplorer1.InvokeShellCommand("openas");        
        }

        /// <summary>
        /// Same flip-then-copy toggle, for the archive-navigation permission listed under
        /// Permissions.
        /// </summary>
        private void mniArchiveNav_Click(object sender, EventArgs e)
        {
            mniArchiveNav.Checked = !mniArchiveNav.Checked;
            fileExplorer1.AllowArchiveNavigation = mniArchiveNav.Checked;
        }

        /// <summary>
        /// Raised by the drive combo, which keeps the status bar showing its current path.
        /// </summary>
        private void driveExplorer1_FolderChanged(object sender, EventArgs e)
        {
            Status.Text = driveExplorer1.Path;
        }
    }
}
