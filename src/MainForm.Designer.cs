using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

namespace PSP_SAVEDATA_BANK {
    /// <summary>
    /// メインフォーム
    /// </summary>
    public partial class MainForm : Form {
        /// <summary>
        /// Builds all controls; suspended layouts resume at the end, after every resource and
        /// handler is applied.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
            this.splitContainer1 = new SplitContainer();
            this.treeView = new TreeView();
            this.splitContainer2 = new SplitContainer();
            this.splitContainer3 = new SplitContainer();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.label2 = new Label();
            this.gameListView = new ListView();
            this.columnHeader6 = new ColumnHeader();
            this.cMenuForGameList = new ContextMenuStrip(this.components);
            this.delGameTSMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator12 = new ToolStripSeparator();
            this.pGameTSMenuItem = new ToolStripMenuItem();
            this.sdListView = new ListView();
            this.columnHeader7 = new ColumnHeader();
            this.cMenuForSdList = new ContextMenuStrip(this.components);
            this.delSdTSMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator13 = new ToolStripSeparator();
            this.pSdTSMenuItem = new ToolStripMenuItem();
            this.label1 = new Label();
            this.listView = new ListView();
            this.columnTitle = new ColumnHeader();
            this.columnSaveDate = new ColumnHeader();
            this.columnSize = new ColumnHeader();
            this.columnInfo = new ColumnHeader();
            this.columnDesc = new ColumnHeader();
            this.cMenuForListView = new ContextMenuStrip(this.components);
            this.toPspVerMenuItem = new ToolStripMenuItem();
            this.expVerMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator19 = new ToolStripSeparator();
            this.delVerMenuItem = new ToolStripMenuItem();
            this.delOldVerMenuItem = new ToolStripMenuItem();
            this.delOtherVerMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator20 = new ToolStripSeparator();
            this.pVerMenuItem = new ToolStripMenuItem();
            this.chgViewVerMenuItem = new ToolStripMenuItem();
            this.tileViewVerMenuItem = new ToolStripMenuItem();
            this.thumbViewVerMenuItem = new ToolStripMenuItem();
            this.detailViewVerMenuItem = new ToolStripMenuItem();
            this.sortVerMenuItem = new ToolStripMenuItem();
            this.sortTitleVerMenuItem = new ToolStripMenuItem();
            this.sortDateVerMenuItem = new ToolStripMenuItem();
            this.sortSizeVerMenuItem = new ToolStripMenuItem();
            this.sortInfoVerMenuItem = new ToolStripMenuItem();
            this.sortDescVerMenuItem = new ToolStripMenuItem();
            this.threePanelVerMenuItem = new ToolStripMenuItem();
            this.onlyNewestVerMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator22 = new ToolStripSeparator();
            this.searchVerMenuItem = new ToolStripMenuItem();
            this.optionVerMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator23 = new ToolStripSeparator();
            this.allSelectVerMenuItem = new ToolStripMenuItem();
            this.largeImageList = new ImageList(this.components);
            this.pspListView = new ListView();
            this.columnPTitle = new ColumnHeader();
            this.columnPSaveDate = new ColumnHeader();
            this.columnPSize = new ColumnHeader();
            this.columnPInfo = new ColumnHeader();
            this.columnPDesc = new ColumnHeader();
            this.cMenuForPspListView = new ContextMenuStrip(this.components);
            this.delPspMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator26 = new ToolStripSeparator();
            this.pPspMenuItem = new ToolStripMenuItem();
            this.openFolderPspMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator27 = new ToolStripSeparator();
            this.chgViewPspMenuItem = new ToolStripMenuItem();
            this.tilePspMenuItem = new ToolStripMenuItem();
            this.thumbPspMenuItem = new ToolStripMenuItem();
            this.detailPspMenuItem = new ToolStripMenuItem();
            this.sortPspMenuItem = new ToolStripMenuItem();
            this.sortTitlePspMenuItem = new ToolStripMenuItem();
            this.sortDatePspMenuItem = new ToolStripMenuItem();
            this.sortSizePspMenuItem = new ToolStripMenuItem();
            this.sortInfoPspMenuItem = new ToolStripMenuItem();
            this.sortDescPspMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator28 = new ToolStripSeparator();
            this.allSelectPspMenuItem = new ToolStripMenuItem();
            this.pspToolStrip = new ToolStrip();
            this.toolStripLabel2 = new ToolStripLabel();
            this.driveSComboBox = new ToolStripComboBox();
            this.driveReloadPSButton = new ToolStripButton();
            this.toolStripSeparator6 = new ToolStripSeparator();
            this.backupTSButton = new ToolStripButton();
            this.restoreTSButton = new ToolStripButton();
            this.toolStripSeparator16 = new ToolStripSeparator();
            this.fileToPSPTSButton = new ToolStripButton();
            this.menuStrip1 = new MenuStrip();
            this.fileFToolStripMenuItem = new ToolStripMenuItem();
            this.importTSMenuItem = new ToolStripMenuItem();
            this.exportTSMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.arrangeBkInfoTSMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.endAplSMenuItem = new ToolStripMenuItem();
            this.viewVToolStripMenuItem = new ToolStripMenuItem();
            this.tileViewMSMenuItem = new ToolStripMenuItem();
            this.thumbViewMSMenuItem = new ToolStripMenuItem();
            this.detailViewMSMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.pspViewSMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator18 = new ToolStripSeparator();
            this.versionModeTSMenuItem = new ToolStripMenuItem();
            this.allAToolStripMenuItem = new ToolStripMenuItem();
            this.curCToolStripMenuItem = new ToolStripMenuItem();
            this.toolTToolStripMenuItem = new ToolStripMenuItem();
            this.searchSMItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.optionTSMenuItem = new ToolStripMenuItem();
            this.helpHToolStripMenuItem = new ToolStripMenuItem();
            this.helpSMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.versionSMenuItem = new ToolStripMenuItem();
            this.mainToolStrip = new ToolStrip();
            this.importTSButton = new ToolStripButton();
            this.exportTSButton = new ToolStripButton();
            this.toolStripSeparator7 = new ToolStripSeparator();
            this.threePanelTSButton = new ToolStripButton();
            this.chgViewSSButton = new ToolStripSplitButton();
            this.tileViewSMenuItem = new ToolStripMenuItem();
            this.thumbViewSMenuItem = new ToolStripMenuItem();
            this.detailViewSMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator17 = new ToolStripSeparator();
            this.onlyNewestTSButton = new ToolStripButton();
            this.searchTSButton = new ToolStripButton();
            this.optionTSButton = new ToolStripButton();
            this.toolStripSeparator8 = new ToolStripSeparator();
            this.helpTSButton = new ToolStripButton();
            this.statusStrip1 = new StatusStrip();
            this.importFolderBrowserDialog = new FolderBrowserDialog();
            this.cMenuForBkNode = new ContextMenuStrip(this.components);
            this.delBkTSMenuItem = new ToolStripMenuItem();
            this.arrangeBkTSMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator11 = new ToolStripSeparator();
            this.pBkTSMenuItem = new ToolStripMenuItem();
            this.cMenuForCgNode = new ContextMenuStrip(this.components);
            this.addCgTSMenuItem = new ToolStripMenuItem();
            this.delCgTSMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator9 = new ToolStripSeparator();
            this.topCgTSMenuItem = new ToolStripMenuItem();
            this.upCgTSMenuItem = new ToolStripMenuItem();
            this.downCgTSMenuItem = new ToolStripMenuItem();
            this.bottomCgTSMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator10 = new ToolStripSeparator();
            this.pCgMenuItem = new ToolStripMenuItem();
            this.notifyIcon = new NotifyIcon(this.components);
            // Mono's NotifyIcon(IContainer) does not join the container as Windows' does; joined
            // here, the icon leaves the tray when the form is disposed.
            this.components.Add(this.notifyIcon);
            this.cMenuForNotifyIcon = new ContextMenuStrip(this.components);
            this.resizeNITSMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator14 = new ToolStripSeparator();
            this.versionNITSMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator15 = new ToolStripSeparator();
            this.exitNITSMenuItem = new ToolStripMenuItem();
            this.exportFolderBrowserDialog = new FolderBrowserDialog();
            this.cMenuForTagNode = new ContextMenuStrip(this.components);
            this.addTagTSMenuItem = new ToolStripMenuItem();
            this.delTagTSMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator21 = new ToolStripSeparator();
            this.topTagTSMenuItem = new ToolStripMenuItem();
            this.upTagTSMenuItem = new ToolStripMenuItem();
            this.downTagTSMenuItem = new ToolStripMenuItem();
            this.bottomTagTSMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator24 = new ToolStripSeparator();
            this.pTagTSMenuItem = new ToolStripMenuItem();
            this.exceptPspMenuItem = new ToolStripMenuItem();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.cMenuForGameList.SuspendLayout();
            this.cMenuForSdList.SuspendLayout();
            this.cMenuForListView.SuspendLayout();
            this.cMenuForPspListView.SuspendLayout();
            this.pspToolStrip.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.mainToolStrip.SuspendLayout();
            this.cMenuForBkNode.SuspendLayout();
            this.cMenuForCgNode.SuspendLayout();
            this.cMenuForNotifyIcon.SuspendLayout();
            this.cMenuForTagNode.SuspendLayout();
            this.SuspendLayout();
            //
            // splitContainer1
            //
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.FixedPanel = FixedPanel.Panel1;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.treeView);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.SplitterMoved += new SplitterEventHandler(this.splitContainer1_SplitterMoved);
            //
            // treeView
            //
            this.treeView.AllowDrop = true;
            resources.ApplyResources(this.treeView, "treeView");
            this.treeView.HideSelection = false;
            this.treeView.LabelEdit = true;
            this.treeView.Name = "treeView";
            this.treeView.Nodes.AddRange(new TreeNode[] {
                new TreeNode(resources.GetString("treeView.Nodes.allNode")) { Name = "allNode" },
                new TreeNode(resources.GetString("treeView.Nodes.searchNode")) { Name = "searchNode" },
                new TreeNode(resources.GetString("treeView.Nodes.backupNode"), new TreeNode[] {
                    new TreeNode(resources.GetString("treeView.Nodes.recentBackupNode")) { Name = "recentBackupNode" },
                    new TreeNode(resources.GetString("treeView.Nodes.allBackupNode")) { Name = "allBackupNode" }}) { Name = "backupNode" },
                new TreeNode(resources.GetString("treeView.Nodes.importNode"), new TreeNode[] {
                    new TreeNode(resources.GetString("treeView.Nodes.recentImportNode")) { Name = "recentImportNode" },
                    new TreeNode(resources.GetString("treeView.Nodes.allImportNode")) { Name = "allImportNode" }}) { Name = "importNode" },
                new TreeNode(resources.GetString("treeView.Nodes.categoryNode"), new TreeNode[] {
                    new TreeNode(resources.GetString("treeView.Nodes.unsetCategoryNode")) { Name = "unsetCategoryNode" }}) { Name = "categoryNode" },
                new TreeNode(resources.GetString("treeView.Nodes.tagNode")) { Name = "tagNode" }});
            this.treeView.ShowNodeToolTips = true;
            this.treeView.DragDrop += new DragEventHandler(this.treeView_DragDrop);
            this.treeView.DragOver += new DragEventHandler(this.treeView_DragOver);
            this.treeView.AfterLabelEdit += new NodeLabelEditEventHandler(this.treeView_AfterLabelEdit);
            this.treeView.DragLeave += new EventHandler(this.treeView_DragLeave);
            this.treeView.AfterSelect += new TreeViewEventHandler(this.treeView_AfterSelect);
            this.treeView.DragEnter += new DragEventHandler(this.treeView_DragEnter);
            this.treeView.BeforeLabelEdit += new NodeLabelEditEventHandler(this.treeView_BeforeLabelEdit);
            //
            // splitContainer2
            //
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this.splitContainer3);
            this.splitContainer2.Panel2.Controls.Add(this.pspListView);
            this.splitContainer2.Panel2.Controls.Add(this.pspToolStrip);
            this.splitContainer2.SplitterMoved += new SplitterEventHandler(this.splitContainer2_SplitterMoved);
            //
            // splitContainer3
            //
            resources.ApplyResources(this.splitContainer3, "splitContainer3");
            this.splitContainer3.FixedPanel = FixedPanel.Panel1;
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Panel1.Controls.Add(this.tableLayoutPanel1);
            this.splitContainer3.Panel2.Controls.Add(this.listView);
            this.splitContainer3.SplitterMoved += new SplitterEventHandler(this.splitContainer3_SplitterMoved);
            //
            // tableLayoutPanel1
            //
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.gameListView, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.sdListView, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            //
            // label2
            //
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = SystemColors.ActiveBorder;
            this.label2.Name = "label2";
            //
            // gameListView
            //
            this.gameListView.Columns.AddRange(new ColumnHeader[] {
                this.columnHeader6});
            this.gameListView.ContextMenuStrip = this.cMenuForGameList;
            resources.ApplyResources(this.gameListView, "gameListView");
            this.gameListView.HeaderStyle = ColumnHeaderStyle.None;
            this.gameListView.HideSelection = false;
            this.gameListView.Items.AddRange(new ListViewItem[] {
                (ListViewItem)resources.GetObject("gameListView.Items")});
            this.gameListView.MultiSelect = false;
            this.gameListView.Name = "gameListView";
            this.gameListView.ShowGroups = false;
            this.gameListView.ShowItemToolTips = true;
            this.gameListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.gameListView.UseCompatibleStateImageBehavior = false;
            this.gameListView.View = System.Windows.Forms.View.Details;
            this.gameListView.ItemDrag += new ItemDragEventHandler(this.gameListView_ItemDrag);
            this.gameListView.Click += new EventHandler(this.gameListView_Click);
            //
            // columnHeader6
            //
            resources.ApplyResources(this.columnHeader6, "columnHeader6");
            //
            // cMenuForGameList
            //
            this.cMenuForGameList.Items.AddRange(new ToolStripItem[] {
                this.delGameTSMenuItem,
                this.toolStripSeparator12,
                this.pGameTSMenuItem});
            this.cMenuForGameList.Name = "cMenuForGameList";
            this.cMenuForGameList.ShowImageMargin = false;
            resources.ApplyResources(this.cMenuForGameList, "cMenuForGameList");
            //
            // delGameTSMenuItem
            //
            this.delGameTSMenuItem.Name = "delGameTSMenuItem";
            resources.ApplyResources(this.delGameTSMenuItem, "delGameTSMenuItem");
            this.delGameTSMenuItem.Click += new EventHandler(this.delGameTSMenuItem_Click);
            //
            // toolStripSeparator12
            //
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
            //
            // pGameTSMenuItem
            //
            this.pGameTSMenuItem.Name = "pGameTSMenuItem";
            resources.ApplyResources(this.pGameTSMenuItem, "pGameTSMenuItem");
            this.pGameTSMenuItem.Click += new EventHandler(this.pGameTSMenuItem_Click);
            //
            // sdListView
            //
            this.sdListView.Activation = ItemActivation.OneClick;
            this.sdListView.Columns.AddRange(new ColumnHeader[] {
                this.columnHeader7});
            this.sdListView.ContextMenuStrip = this.cMenuForSdList;
            resources.ApplyResources(this.sdListView, "sdListView");
            this.sdListView.HeaderStyle = ColumnHeaderStyle.None;
            this.sdListView.HideSelection = false;
            this.sdListView.Items.AddRange(new ListViewItem[] {
                (ListViewItem)resources.GetObject("sdListView.Items")});
            this.sdListView.MultiSelect = false;
            this.sdListView.Name = "sdListView";
            this.sdListView.ShowGroups = false;
            this.sdListView.ShowItemToolTips = true;
            this.sdListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.sdListView.UseCompatibleStateImageBehavior = false;
            this.sdListView.View = System.Windows.Forms.View.Details;
            this.sdListView.Click += new EventHandler(this.sdListView_Click);
            //
            // columnHeader7
            //
            resources.ApplyResources(this.columnHeader7, "columnHeader7");
            //
            // cMenuForSdList
            //
            this.cMenuForSdList.Items.AddRange(new ToolStripItem[] {
                this.delSdTSMenuItem,
                this.toolStripSeparator13,
                this.pSdTSMenuItem});
            this.cMenuForSdList.Name = "cMenuForSdList";
            this.cMenuForSdList.ShowImageMargin = false;
            resources.ApplyResources(this.cMenuForSdList, "cMenuForSdList");
            //
            // delSdTSMenuItem
            //
            this.delSdTSMenuItem.Name = "delSdTSMenuItem";
            resources.ApplyResources(this.delSdTSMenuItem, "delSdTSMenuItem");
            this.delSdTSMenuItem.Click += new EventHandler(this.delSdTSMenuItem_Click);
            //
            // toolStripSeparator13
            //
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            resources.ApplyResources(this.toolStripSeparator13, "toolStripSeparator13");
            //
            // pSdTSMenuItem
            //
            this.pSdTSMenuItem.Name = "pSdTSMenuItem";
            resources.ApplyResources(this.pSdTSMenuItem, "pSdTSMenuItem");
            this.pSdTSMenuItem.Click += new EventHandler(this.pSdTSMenuItem_Click);
            //
            // label1
            //
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = SystemColors.ActiveBorder;
            this.label1.Name = "label1";
            //
            // listView
            //
            this.listView.Columns.AddRange(new ColumnHeader[] {
                this.columnTitle,
                this.columnSaveDate,
                this.columnSize,
                this.columnInfo,
                this.columnDesc});
            this.listView.ContextMenuStrip = this.cMenuForListView;
            resources.ApplyResources(this.listView, "listView");
            this.listView.FullRowSelect = true;
            this.listView.LargeImageList = this.largeImageList;
            this.listView.Name = "listView";
            this.listView.ShowItemToolTips = true;
            this.listView.TileSize = new System.Drawing.Size(460, 100);
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Tile;
            this.listView.DoubleClick += new EventHandler(this.listView_DoubleClick);
            this.listView.SelectedIndexChanged += new EventHandler(this.listView_SelectedIndexChanged);
            this.listView.ColumnClick += new ColumnClickEventHandler(this.listView_ColumnClick);
            this.listView.ItemDrag += new ItemDragEventHandler(this.listView_ItemDrag);
            this.listView.Leave += new EventHandler(this.listView_Leave);
            //
            // columnTitle, columnSaveDate, columnSize, columnInfo, columnDesc
            //
            resources.ApplyResources(this.columnTitle, "columnTitle");
            resources.ApplyResources(this.columnSaveDate, "columnSaveDate");
            resources.ApplyResources(this.columnSize, "columnSize");
            resources.ApplyResources(this.columnInfo, "columnInfo");
            resources.ApplyResources(this.columnDesc, "columnDesc");
            //
            // cMenuForListView
            //
            this.cMenuForListView.Items.AddRange(new ToolStripItem[] {
                this.toPspVerMenuItem,
                this.expVerMenuItem,
                this.toolStripSeparator19,
                this.delVerMenuItem,
                this.delOldVerMenuItem,
                this.delOtherVerMenuItem,
                this.toolStripSeparator20,
                this.pVerMenuItem,
                this.chgViewVerMenuItem,
                this.sortVerMenuItem,
                this.threePanelVerMenuItem,
                this.onlyNewestVerMenuItem,
                this.toolStripSeparator22,
                this.searchVerMenuItem,
                this.optionVerMenuItem,
                this.toolStripSeparator23,
                this.allSelectVerMenuItem});
            this.cMenuForListView.Name = "cMenuForListView";
            resources.ApplyResources(this.cMenuForListView, "cMenuForListView");
            this.cMenuForListView.Opening += new CancelEventHandler(this.cMenuForListView_Opening);
            //
            // toPspVerMenuItem
            //
            this.toPspVerMenuItem.Image = Properties.Resources.toPSP;
            this.toPspVerMenuItem.Name = "toPspVerMenuItem";
            resources.ApplyResources(this.toPspVerMenuItem, "toPspVerMenuItem");
            this.toPspVerMenuItem.Click += new EventHandler(this.toPspVerMenuItem_Click);
            //
            // expVerMenuItem
            //
            this.expVerMenuItem.Image = Properties.Resources.export;
            this.expVerMenuItem.Name = "expVerMenuItem";
            resources.ApplyResources(this.expVerMenuItem, "expVerMenuItem");
            this.expVerMenuItem.Click += new EventHandler(this.expVerMenuItem_Click);
            //
            // toolStripSeparator19
            //
            this.toolStripSeparator19.Name = "toolStripSeparator19";
            resources.ApplyResources(this.toolStripSeparator19, "toolStripSeparator19");
            //
            // delVerMenuItem
            //
            this.delVerMenuItem.Image = Properties.Resources.delete24;
            this.delVerMenuItem.Name = "delVerMenuItem";
            resources.ApplyResources(this.delVerMenuItem, "delVerMenuItem");
            this.delVerMenuItem.Click += new EventHandler(this.delVerMenuItem_Click);
            //
            // delOldVerMenuItem
            //
            this.delOldVerMenuItem.Name = "delOldVerMenuItem";
            resources.ApplyResources(this.delOldVerMenuItem, "delOldVerMenuItem");
            this.delOldVerMenuItem.Click += new EventHandler(this.delOldVerMenuItem_Click);
            //
            // delOtherVerMenuItem
            //
            this.delOtherVerMenuItem.Name = "delOtherVerMenuItem";
            resources.ApplyResources(this.delOtherVerMenuItem, "delOtherVerMenuItem");
            this.delOtherVerMenuItem.Click += new EventHandler(this.delOtherVerMenuItem_Click);
            //
            // toolStripSeparator20
            //
            this.toolStripSeparator20.Name = "toolStripSeparator20";
            resources.ApplyResources(this.toolStripSeparator20, "toolStripSeparator20");
            //
            // pVerMenuItem
            //
            this.pVerMenuItem.Name = "pVerMenuItem";
            resources.ApplyResources(this.pVerMenuItem, "pVerMenuItem");
            this.pVerMenuItem.Click += new EventHandler(this.pVerMenuItem_Click);
            //
            // chgViewVerMenuItem
            //
            this.chgViewVerMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.tileViewVerMenuItem,
                this.thumbViewVerMenuItem,
                this.detailViewVerMenuItem});
            this.chgViewVerMenuItem.Image = Properties.Resources.viewchg;
            this.chgViewVerMenuItem.Name = "chgViewVerMenuItem";
            resources.ApplyResources(this.chgViewVerMenuItem, "chgViewVerMenuItem");
            //
            // tileViewVerMenuItem
            //
            this.tileViewVerMenuItem.Checked = true;
            this.tileViewVerMenuItem.CheckState = CheckState.Checked;
            this.tileViewVerMenuItem.Name = "tileViewVerMenuItem";
            resources.ApplyResources(this.tileViewVerMenuItem, "tileViewVerMenuItem");
            this.tileViewVerMenuItem.Click += new EventHandler(this.tileViewVerMenuItem_Click);
            //
            // thumbViewVerMenuItem
            //
            this.thumbViewVerMenuItem.Name = "thumbViewVerMenuItem";
            resources.ApplyResources(this.thumbViewVerMenuItem, "thumbViewVerMenuItem");
            this.thumbViewVerMenuItem.Click += new EventHandler(this.thumbViewVerMenuItem_Click);
            //
            // detailViewVerMenuItem
            //
            this.detailViewVerMenuItem.Name = "detailViewVerMenuItem";
            resources.ApplyResources(this.detailViewVerMenuItem, "detailViewVerMenuItem");
            this.detailViewVerMenuItem.Click += new EventHandler(this.detailViewVerMenuItem_Click);
            //
            // sortVerMenuItem
            //
            this.sortVerMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.sortTitleVerMenuItem,
                this.sortDateVerMenuItem,
                this.sortSizeVerMenuItem,
                this.sortInfoVerMenuItem,
                this.sortDescVerMenuItem});
            this.sortVerMenuItem.Name = "sortVerMenuItem";
            resources.ApplyResources(this.sortVerMenuItem, "sortVerMenuItem");
            //
            // sortTitleVerMenuItem
            //
            this.sortTitleVerMenuItem.Checked = true;
            this.sortTitleVerMenuItem.CheckState = CheckState.Checked;
            this.sortTitleVerMenuItem.Name = "sortTitleVerMenuItem";
            resources.ApplyResources(this.sortTitleVerMenuItem, "sortTitleVerMenuItem");
            this.sortTitleVerMenuItem.Click += new EventHandler(this.sortTitleVerMenuItem_Click);
            //
            // sortDateVerMenuItem
            //
            this.sortDateVerMenuItem.Name = "sortDateVerMenuItem";
            resources.ApplyResources(this.sortDateVerMenuItem, "sortDateVerMenuItem");
            this.sortDateVerMenuItem.Click += new EventHandler(this.sortDateVerMenuItem_Click);
            //
            // sortSizeVerMenuItem
            //
            this.sortSizeVerMenuItem.Name = "sortSizeVerMenuItem";
            resources.ApplyResources(this.sortSizeVerMenuItem, "sortSizeVerMenuItem");
            this.sortSizeVerMenuItem.Click += new EventHandler(this.sortSizeVerMenuItem_Click);
            //
            // sortInfoVerMenuItem
            //
            this.sortInfoVerMenuItem.Name = "sortInfoVerMenuItem";
            resources.ApplyResources(this.sortInfoVerMenuItem, "sortInfoVerMenuItem");
            this.sortInfoVerMenuItem.Click += new EventHandler(this.sortInfoVerMenuItem_Click);
            //
            // sortDescVerMenuItem
            //
            this.sortDescVerMenuItem.Name = "sortDescVerMenuItem";
            resources.ApplyResources(this.sortDescVerMenuItem, "sortDescVerMenuItem");
            this.sortDescVerMenuItem.Click += new EventHandler(this.sortDescVerMenuItem_Click);
            //
            // threePanelVerMenuItem
            //
            this.threePanelVerMenuItem.Checked = true;
            this.threePanelVerMenuItem.CheckState = CheckState.Checked;
            this.threePanelVerMenuItem.Image = Properties.Resources.panel;
            this.threePanelVerMenuItem.Name = "threePanelVerMenuItem";
            resources.ApplyResources(this.threePanelVerMenuItem, "threePanelVerMenuItem");
            this.threePanelVerMenuItem.Click += new EventHandler(this.threePanelVerMenuItem_Click);
            //
            // onlyNewestVerMenuItem
            //
            this.onlyNewestVerMenuItem.Checked = true;
            this.onlyNewestVerMenuItem.CheckState = CheckState.Checked;
            this.onlyNewestVerMenuItem.Image = Properties.Resources.new_version;
            this.onlyNewestVerMenuItem.Name = "onlyNewestVerMenuItem";
            resources.ApplyResources(this.onlyNewestVerMenuItem, "onlyNewestVerMenuItem");
            this.onlyNewestVerMenuItem.Click += new EventHandler(this.onlyNewestVerMenuItem_Click);
            //
            // toolStripSeparator22
            //
            this.toolStripSeparator22.Name = "toolStripSeparator22";
            resources.ApplyResources(this.toolStripSeparator22, "toolStripSeparator22");
            //
            // searchVerMenuItem
            //
            this.searchVerMenuItem.Image = Properties.Resources.search;
            this.searchVerMenuItem.Name = "searchVerMenuItem";
            resources.ApplyResources(this.searchVerMenuItem, "searchVerMenuItem");
            this.searchVerMenuItem.Click += new EventHandler(this.searchVerMenuItem_Click);
            //
            // optionVerMenuItem
            //
            this.optionVerMenuItem.Image = Properties.Resources.applications_24;
            this.optionVerMenuItem.Name = "optionVerMenuItem";
            resources.ApplyResources(this.optionVerMenuItem, "optionVerMenuItem");
            this.optionVerMenuItem.Click += new EventHandler(this.optionVerMenuItem_Click);
            //
            // toolStripSeparator23
            //
            this.toolStripSeparator23.Name = "toolStripSeparator23";
            resources.ApplyResources(this.toolStripSeparator23, "toolStripSeparator23");
            //
            // allSelectVerMenuItem
            //
            this.allSelectVerMenuItem.Name = "allSelectVerMenuItem";
            resources.ApplyResources(this.allSelectVerMenuItem, "allSelectVerMenuItem");
            this.allSelectVerMenuItem.Click += new EventHandler(this.allSelectVerMenuItem_Click);
            //
            // largeImageList
            //
            this.largeImageList.ColorDepth = ColorDepth.Depth24Bit;
            resources.ApplyResources(this.largeImageList, "largeImageList");
            this.largeImageList.TransparentColor = Color.Transparent;
            //
            // pspListView
            //
            this.pspListView.AllowDrop = true;
            this.pspListView.Columns.AddRange(new ColumnHeader[] {
                this.columnPTitle,
                this.columnPSaveDate,
                this.columnPSize,
                this.columnPInfo,
                this.columnPDesc});
            this.pspListView.ContextMenuStrip = this.cMenuForPspListView;
            resources.ApplyResources(this.pspListView, "pspListView");
            this.pspListView.FullRowSelect = true;
            this.pspListView.LargeImageList = this.largeImageList;
            this.pspListView.Name = "pspListView";
            this.pspListView.ShowItemToolTips = true;
            this.pspListView.TileSize = new System.Drawing.Size(460, 100);
            this.pspListView.UseCompatibleStateImageBehavior = false;
            this.pspListView.View = System.Windows.Forms.View.Tile;
            this.pspListView.DragEnter += new DragEventHandler(this.pspListView_DragEnter);
            this.pspListView.DragDrop += new DragEventHandler(this.pspListView_DragDrop);
            this.pspListView.DoubleClick += new EventHandler(this.pspListView_DoubleClick);
            this.pspListView.SelectedIndexChanged += new EventHandler(this.pspListView_SelectedIndexChanged);
            this.pspListView.ColumnClick += new ColumnClickEventHandler(this.pspListView_ColumnClick);
            this.pspListView.Leave += new EventHandler(this.pspListView_Leave);
            //
            // columnPTitle, columnPSaveDate, columnPSize, columnPInfo, columnPDesc
            //
            resources.ApplyResources(this.columnPTitle, "columnPTitle");
            resources.ApplyResources(this.columnPSaveDate, "columnPSaveDate");
            resources.ApplyResources(this.columnPSize, "columnPSize");
            resources.ApplyResources(this.columnPInfo, "columnPInfo");
            resources.ApplyResources(this.columnPDesc, "columnPDesc");
            //
            // cMenuForPspListView
            //
            this.cMenuForPspListView.Items.AddRange(new ToolStripItem[] {
                this.delPspMenuItem,
                this.exceptPspMenuItem,
                this.toolStripSeparator26,
                this.pPspMenuItem,
                this.openFolderPspMenuItem,
                this.toolStripSeparator27,
                this.chgViewPspMenuItem,
                this.sortPspMenuItem,
                this.toolStripSeparator28,
                this.allSelectPspMenuItem});
            this.cMenuForPspListView.Name = "cMenuForPspListView";
            resources.ApplyResources(this.cMenuForPspListView, "cMenuForPspListView");
            this.cMenuForPspListView.Opening += new CancelEventHandler(this.cMenuForPspListView_Opening);
            //
            // delPspMenuItem
            //
            this.delPspMenuItem.Image = Properties.Resources.delete24;
            this.delPspMenuItem.Name = "delPspMenuItem";
            resources.ApplyResources(this.delPspMenuItem, "delPspMenuItem");
            this.delPspMenuItem.Click += new EventHandler(this.delPspMenuItem_Click);
            //
            // toolStripSeparator26
            //
            this.toolStripSeparator26.Name = "toolStripSeparator26";
            resources.ApplyResources(this.toolStripSeparator26, "toolStripSeparator26");
            //
            // pPspMenuItem
            //
            this.pPspMenuItem.Name = "pPspMenuItem";
            resources.ApplyResources(this.pPspMenuItem, "pPspMenuItem");
            this.pPspMenuItem.Click += new EventHandler(this.pPspMenuItem_Click);
            //
            // openFolderPspMenuItem
            //
            this.openFolderPspMenuItem.Name = "openFolderPspMenuItem";
            resources.ApplyResources(this.openFolderPspMenuItem, "openFolderPspMenuItem");
            this.openFolderPspMenuItem.Click += new EventHandler(this.openFolderPspMenuItem_Click);
            //
            // toolStripSeparator27
            //
            this.toolStripSeparator27.Name = "toolStripSeparator27";
            resources.ApplyResources(this.toolStripSeparator27, "toolStripSeparator27");
            //
            // chgViewPspMenuItem
            //
            this.chgViewPspMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.tilePspMenuItem,
                this.thumbPspMenuItem,
                this.detailPspMenuItem});
            this.chgViewPspMenuItem.Image = Properties.Resources.viewchg;
            this.chgViewPspMenuItem.Name = "chgViewPspMenuItem";
            resources.ApplyResources(this.chgViewPspMenuItem, "chgViewPspMenuItem");
            //
            // tilePspMenuItem
            //
            this.tilePspMenuItem.Checked = true;
            this.tilePspMenuItem.CheckState = CheckState.Checked;
            this.tilePspMenuItem.Name = "tilePspMenuItem";
            resources.ApplyResources(this.tilePspMenuItem, "tilePspMenuItem");
            this.tilePspMenuItem.Click += new EventHandler(this.tilePspMenuItem_Click);
            //
            // thumbPspMenuItem
            //
            this.thumbPspMenuItem.Name = "thumbPspMenuItem";
            resources.ApplyResources(this.thumbPspMenuItem, "thumbPspMenuItem");
            this.thumbPspMenuItem.Click += new EventHandler(this.thumbPspMenuItem_Click);
            //
            // detailPspMenuItem
            //
            this.detailPspMenuItem.Name = "detailPspMenuItem";
            resources.ApplyResources(this.detailPspMenuItem, "detailPspMenuItem");
            this.detailPspMenuItem.Click += new EventHandler(this.detailPspMenuItem_Click);
            //
            // sortPspMenuItem
            //
            this.sortPspMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.sortTitlePspMenuItem,
                this.sortDatePspMenuItem,
                this.sortSizePspMenuItem,
                this.sortInfoPspMenuItem,
                this.sortDescPspMenuItem});
            this.sortPspMenuItem.Name = "sortPspMenuItem";
            resources.ApplyResources(this.sortPspMenuItem, "sortPspMenuItem");
            //
            // sortTitlePspMenuItem
            //
            this.sortTitlePspMenuItem.Checked = true;
            this.sortTitlePspMenuItem.CheckState = CheckState.Checked;
            this.sortTitlePspMenuItem.Name = "sortTitlePspMenuItem";
            resources.ApplyResources(this.sortTitlePspMenuItem, "sortTitlePspMenuItem");
            this.sortTitlePspMenuItem.Click += new EventHandler(this.sortTitlePspMenuItem_Click);
            //
            // sortDatePspMenuItem
            //
            this.sortDatePspMenuItem.Name = "sortDatePspMenuItem";
            resources.ApplyResources(this.sortDatePspMenuItem, "sortDatePspMenuItem");
            this.sortDatePspMenuItem.Click += new EventHandler(this.sortDatePspMenuItem_Click);
            //
            // sortSizePspMenuItem
            //
            this.sortSizePspMenuItem.Name = "sortSizePspMenuItem";
            resources.ApplyResources(this.sortSizePspMenuItem, "sortSizePspMenuItem");
            this.sortSizePspMenuItem.Click += new EventHandler(this.sortSizePspMenuItem_Click);
            //
            // sortInfoPspMenuItem
            //
            this.sortInfoPspMenuItem.Name = "sortInfoPspMenuItem";
            resources.ApplyResources(this.sortInfoPspMenuItem, "sortInfoPspMenuItem");
            this.sortInfoPspMenuItem.Click += new EventHandler(this.sortInfoPspMenuItem_Click);
            //
            // sortDescPspMenuItem
            //
            this.sortDescPspMenuItem.Name = "sortDescPspMenuItem";
            resources.ApplyResources(this.sortDescPspMenuItem, "sortDescPspMenuItem");
            this.sortDescPspMenuItem.Click += new EventHandler(this.sortDescPspMenuItem_Click);
            //
            // toolStripSeparator28
            //
            this.toolStripSeparator28.Name = "toolStripSeparator28";
            resources.ApplyResources(this.toolStripSeparator28, "toolStripSeparator28");
            //
            // allSelectPspMenuItem
            //
            this.allSelectPspMenuItem.Name = "allSelectPspMenuItem";
            resources.ApplyResources(this.allSelectPspMenuItem, "allSelectPspMenuItem");
            this.allSelectPspMenuItem.Click += new EventHandler(this.allSelectPspMenuItem_Click);
            //
            // pspToolStrip
            //
            this.pspToolStrip.Items.AddRange(new ToolStripItem[] {
                this.toolStripLabel2,
                this.driveSComboBox,
                this.driveReloadPSButton,
                this.toolStripSeparator6,
                this.backupTSButton,
                this.restoreTSButton,
                this.toolStripSeparator16,
                this.fileToPSPTSButton});
            resources.ApplyResources(this.pspToolStrip, "pspToolStrip");
            this.pspToolStrip.Name = "pspToolStrip";
            //
            // toolStripLabel2
            //
            this.toolStripLabel2.Name = "toolStripLabel2";
            resources.ApplyResources(this.toolStripLabel2, "toolStripLabel2");
            //
            // driveSComboBox
            //
            this.driveSComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.driveSComboBox.DropDownWidth = 75;
            this.driveSComboBox.Name = "driveSComboBox";
            resources.ApplyResources(this.driveSComboBox, "driveSComboBox");
            this.driveSComboBox.SelectedIndexChanged += new EventHandler(this.driveSComboBox_SelectedIndexChanged);
            //
            // driveReloadPSButton
            //
            this.driveReloadPSButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.driveReloadPSButton.Image = Properties.Resources.redo_24;
            resources.ApplyResources(this.driveReloadPSButton, "driveReloadPSButton");
            this.driveReloadPSButton.Name = "driveReloadPSButton";
            this.driveReloadPSButton.Click += new EventHandler(this.driveReloadPSButton_Click);
            //
            // toolStripSeparator6
            //
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            //
            // backupTSButton
            //
            resources.ApplyResources(this.backupTSButton, "backupTSButton");
            this.backupTSButton.Image = Properties.Resources.arrow_up_24;
            this.backupTSButton.Name = "backupTSButton";
            this.backupTSButton.Click += new EventHandler(this.backupTSButton_Click);
            //
            // restoreTSButton
            //
            resources.ApplyResources(this.restoreTSButton, "restoreTSButton");
            this.restoreTSButton.Image = Properties.Resources.arrow_down_24;
            this.restoreTSButton.Name = "restoreTSButton";
            this.restoreTSButton.Click += new EventHandler(this.restoreTSButton_Click);
            //
            // toolStripSeparator16
            //
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            resources.ApplyResources(this.toolStripSeparator16, "toolStripSeparator16");
            //
            // fileToPSPTSButton
            //
            resources.ApplyResources(this.fileToPSPTSButton, "fileToPSPTSButton");
            this.fileToPSPTSButton.Image = Properties.Resources.toPSP;
            this.fileToPSPTSButton.Name = "fileToPSPTSButton";
            this.fileToPSPTSButton.Click += new EventHandler(this.fileToPSPTSButton_Click);
            //
            // menuStrip1
            //
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
                this.fileFToolStripMenuItem,
                this.viewVToolStripMenuItem,
                this.toolTToolStripMenuItem,
                this.helpHToolStripMenuItem});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            //
            // fileFToolStripMenuItem
            //
            this.fileFToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.importTSMenuItem,
                this.exportTSMenuItem,
                this.toolStripSeparator2,
                this.arrangeBkInfoTSMenuItem,
                this.toolStripSeparator4,
                this.endAplSMenuItem});
            this.fileFToolStripMenuItem.Name = "fileFToolStripMenuItem";
            resources.ApplyResources(this.fileFToolStripMenuItem, "fileFToolStripMenuItem");
            //
            // importTSMenuItem
            //
            this.importTSMenuItem.Image = Properties.Resources.import;
            this.importTSMenuItem.Name = "importTSMenuItem";
            resources.ApplyResources(this.importTSMenuItem, "importTSMenuItem");
            this.importTSMenuItem.Click += new EventHandler(this.importTSMenuItem_Click);
            //
            // exportTSMenuItem
            //
            resources.ApplyResources(this.exportTSMenuItem, "exportTSMenuItem");
            this.exportTSMenuItem.Image = Properties.Resources.export;
            this.exportTSMenuItem.Name = "exportTSMenuItem";
            this.exportTSMenuItem.Click += new EventHandler(this.exportTSMenuItem_Click);
            //
            // toolStripSeparator2
            //
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            //
            // arrangeBkInfoTSMenuItem
            //
            this.arrangeBkInfoTSMenuItem.Name = "arrangeBkInfoTSMenuItem";
            resources.ApplyResources(this.arrangeBkInfoTSMenuItem, "arrangeBkInfoTSMenuItem");
            this.arrangeBkInfoTSMenuItem.Click += new EventHandler(this.arrangeBkInfoTSMenuItem_Click);
            //
            // toolStripSeparator4
            //
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            //
            // endAplSMenuItem
            //
            this.endAplSMenuItem.Name = "endAplSMenuItem";
            resources.ApplyResources(this.endAplSMenuItem, "endAplSMenuItem");
            this.endAplSMenuItem.Click += new EventHandler(this.endAplSMenuItem_Click);
            //
            // viewVToolStripMenuItem
            //
            this.viewVToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.tileViewMSMenuItem,
                this.thumbViewMSMenuItem,
                this.detailViewMSMenuItem,
                this.toolStripSeparator3,
                this.pspViewSMenuItem,
                this.toolStripSeparator18,
                this.versionModeTSMenuItem});
            this.viewVToolStripMenuItem.Name = "viewVToolStripMenuItem";
            resources.ApplyResources(this.viewVToolStripMenuItem, "viewVToolStripMenuItem");
            //
            // tileViewMSMenuItem
            //
            this.tileViewMSMenuItem.Checked = true;
            this.tileViewMSMenuItem.CheckState = CheckState.Checked;
            this.tileViewMSMenuItem.Name = "tileViewMSMenuItem";
            resources.ApplyResources(this.tileViewMSMenuItem, "tileViewMSMenuItem");
            this.tileViewMSMenuItem.Click += new EventHandler(this.tileViewMSMenuItem_Click);
            //
            // thumbViewMSMenuItem
            //
            this.thumbViewMSMenuItem.Name = "thumbViewMSMenuItem";
            resources.ApplyResources(this.thumbViewMSMenuItem, "thumbViewMSMenuItem");
            this.thumbViewMSMenuItem.Click += new EventHandler(this.thumbViewMSMenuItem_Click);
            //
            // detailViewMSMenuItem
            //
            this.detailViewMSMenuItem.Name = "detailViewMSMenuItem";
            resources.ApplyResources(this.detailViewMSMenuItem, "detailViewMSMenuItem");
            this.detailViewMSMenuItem.Click += new EventHandler(this.detailViewMSMenuItem_Click);
            //
            // toolStripSeparator3
            //
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            //
            // pspViewSMenuItem
            //
            this.pspViewSMenuItem.Checked = true;
            this.pspViewSMenuItem.CheckState = CheckState.Checked;
            this.pspViewSMenuItem.Image = Properties.Resources.panel;
            this.pspViewSMenuItem.Name = "pspViewSMenuItem";
            resources.ApplyResources(this.pspViewSMenuItem, "pspViewSMenuItem");
            this.pspViewSMenuItem.Click += new EventHandler(this.pspViewSMenuItem_Click);
            //
            // toolStripSeparator18
            //
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            resources.ApplyResources(this.toolStripSeparator18, "toolStripSeparator18");
            //
            // versionModeTSMenuItem
            //
            this.versionModeTSMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.allAToolStripMenuItem,
                this.curCToolStripMenuItem});
            this.versionModeTSMenuItem.Image = Properties.Resources.new_version;
            this.versionModeTSMenuItem.Name = "versionModeTSMenuItem";
            resources.ApplyResources(this.versionModeTSMenuItem, "versionModeTSMenuItem");
            //
            // allAToolStripMenuItem
            //
            this.allAToolStripMenuItem.Checked = true;
            this.allAToolStripMenuItem.CheckState = CheckState.Checked;
            this.allAToolStripMenuItem.Name = "allAToolStripMenuItem";
            resources.ApplyResources(this.allAToolStripMenuItem, "allAToolStripMenuItem");
            this.allAToolStripMenuItem.Click += new EventHandler(this.allAToolStripMenuItem_Click);
            //
            // curCToolStripMenuItem
            //
            this.curCToolStripMenuItem.Name = "curCToolStripMenuItem";
            resources.ApplyResources(this.curCToolStripMenuItem, "curCToolStripMenuItem");
            this.curCToolStripMenuItem.Click += new EventHandler(this.curCToolStripMenuItem_Click);
            //
            // toolTToolStripMenuItem
            //
            this.toolTToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.searchSMItem,
                this.toolStripSeparator1,
                this.optionTSMenuItem});
            this.toolTToolStripMenuItem.Name = "toolTToolStripMenuItem";
            resources.ApplyResources(this.toolTToolStripMenuItem, "toolTToolStripMenuItem");
            //
            // searchSMItem
            //
            this.searchSMItem.Image = Properties.Resources.search;
            this.searchSMItem.Name = "searchSMItem";
            resources.ApplyResources(this.searchSMItem, "searchSMItem");
            this.searchSMItem.Click += new EventHandler(this.searchSMItem_Click);
            //
            // toolStripSeparator1
            //
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            //
            // optionTSMenuItem
            //
            this.optionTSMenuItem.Image = Properties.Resources.applications_24;
            this.optionTSMenuItem.Name = "optionTSMenuItem";
            resources.ApplyResources(this.optionTSMenuItem, "optionTSMenuItem");
            this.optionTSMenuItem.Click += new EventHandler(this.optionTSMenuItem_Click);
            //
            // helpHToolStripMenuItem
            //
            this.helpHToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.helpSMenuItem,
                this.toolStripSeparator5,
                this.versionSMenuItem});
            this.helpHToolStripMenuItem.Name = "helpHToolStripMenuItem";
            resources.ApplyResources(this.helpHToolStripMenuItem, "helpHToolStripMenuItem");
            //
            // helpSMenuItem
            //
            this.helpSMenuItem.Name = "helpSMenuItem";
            resources.ApplyResources(this.helpSMenuItem, "helpSMenuItem");
            this.helpSMenuItem.Click += new EventHandler(this.helpSMenuItem_Click);
            //
            // toolStripSeparator5
            //
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            //
            // versionSMenuItem
            //
            this.versionSMenuItem.Name = "versionSMenuItem";
            resources.ApplyResources(this.versionSMenuItem, "versionSMenuItem");
            this.versionSMenuItem.Click += new EventHandler(this.versionSMenuItem_Click);
            //
            // mainToolStrip
            //
            this.mainToolStrip.Items.AddRange(new ToolStripItem[] {
                this.importTSButton,
                this.exportTSButton,
                this.toolStripSeparator7,
                this.threePanelTSButton,
                this.chgViewSSButton,
                this.toolStripSeparator17,
                this.onlyNewestTSButton,
                this.searchTSButton,
                this.optionTSButton,
                this.toolStripSeparator8,
                this.helpTSButton});
            resources.ApplyResources(this.mainToolStrip, "mainToolStrip");
            this.mainToolStrip.Name = "mainToolStrip";
            //
            // importTSButton
            //
            this.importTSButton.Image = Properties.Resources.import;
            resources.ApplyResources(this.importTSButton, "importTSButton");
            this.importTSButton.Name = "importTSButton";
            this.importTSButton.Click += new EventHandler(this.importTSButton_Click);
            //
            // exportTSButton
            //
            resources.ApplyResources(this.exportTSButton, "exportTSButton");
            this.exportTSButton.Image = Properties.Resources.export;
            this.exportTSButton.Name = "exportTSButton";
            this.exportTSButton.Click += new EventHandler(this.exportTSButton_Click);
            //
            // toolStripSeparator7
            //
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            //
            // threePanelTSButton
            //
            this.threePanelTSButton.Checked = true;
            this.threePanelTSButton.CheckState = CheckState.Checked;
            this.threePanelTSButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.threePanelTSButton.Image = Properties.Resources.panel;
            resources.ApplyResources(this.threePanelTSButton, "threePanelTSButton");
            this.threePanelTSButton.Name = "threePanelTSButton";
            this.threePanelTSButton.CheckedChanged += new EventHandler(this.threePanelTSButton_CheckedChanged);
            this.threePanelTSButton.Click += new EventHandler(this.threePanelTSButton_Click);
            //
            // chgViewSSButton
            //
            this.chgViewSSButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.chgViewSSButton.DropDownItems.AddRange(new ToolStripItem[] {
                this.tileViewSMenuItem,
                this.thumbViewSMenuItem,
                this.detailViewSMenuItem});
            this.chgViewSSButton.Image = Properties.Resources.viewchg;
            resources.ApplyResources(this.chgViewSSButton, "chgViewSSButton");
            this.chgViewSSButton.Name = "chgViewSSButton";
            //
            // tileViewSMenuItem
            //
            this.tileViewSMenuItem.Checked = true;
            this.tileViewSMenuItem.CheckState = CheckState.Checked;
            this.tileViewSMenuItem.Name = "tileViewSMenuItem";
            resources.ApplyResources(this.tileViewSMenuItem, "tileViewSMenuItem");
            this.tileViewSMenuItem.Click += new EventHandler(this.tileViewSMenuItem_Click);
            //
            // thumbViewSMenuItem
            //
            this.thumbViewSMenuItem.Name = "thumbViewSMenuItem";
            resources.ApplyResources(this.thumbViewSMenuItem, "thumbViewSMenuItem");
            this.thumbViewSMenuItem.Click += new EventHandler(this.thumbViewSMenuItem_Click);
            //
            // detailViewSMenuItem
            //
            this.detailViewSMenuItem.Name = "detailViewSMenuItem";
            resources.ApplyResources(this.detailViewSMenuItem, "detailViewSMenuItem");
            this.detailViewSMenuItem.Click += new EventHandler(this.detailViewSMenuItem_Click);
            //
            // toolStripSeparator17
            //
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            resources.ApplyResources(this.toolStripSeparator17, "toolStripSeparator17");
            //
            // onlyNewestTSButton
            //
            this.onlyNewestTSButton.Image = Properties.Resources.new_version;
            resources.ApplyResources(this.onlyNewestTSButton, "onlyNewestTSButton");
            this.onlyNewestTSButton.Name = "onlyNewestTSButton";
            this.onlyNewestTSButton.Click += new EventHandler(this.onlyNewestTSButton_Click);
            //
            // searchTSButton
            //
            this.searchTSButton.Image = Properties.Resources.search;
            resources.ApplyResources(this.searchTSButton, "searchTSButton");
            this.searchTSButton.Name = "searchTSButton";
            this.searchTSButton.Click += new EventHandler(this.searchTSButton_Click);
            //
            // optionTSButton
            //
            this.optionTSButton.Image = Properties.Resources.applications_24;
            resources.ApplyResources(this.optionTSButton, "optionTSButton");
            this.optionTSButton.Name = "optionTSButton";
            this.optionTSButton.Click += new EventHandler(this.optionTSButton_Click);
            //
            // toolStripSeparator8
            //
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            //
            // helpTSButton
            //
            this.helpTSButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.helpTSButton, "helpTSButton");
            this.helpTSButton.Name = "helpTSButton";
            this.helpTSButton.Click += new EventHandler(this.helpTSButton_Click);
            //
            // statusStrip1
            //
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            //
            // importFolderBrowserDialog
            //
            resources.ApplyResources(this.importFolderBrowserDialog, "importFolderBrowserDialog");
            this.importFolderBrowserDialog.ShowNewFolderButton = false;
            //
            // cMenuForBkNode
            //
            this.cMenuForBkNode.Items.AddRange(new ToolStripItem[] {
                this.delBkTSMenuItem,
                this.arrangeBkTSMenuItem,
                this.toolStripSeparator11,
                this.pBkTSMenuItem});
            this.cMenuForBkNode.Name = "cMenuForBkNode";
            this.cMenuForBkNode.ShowImageMargin = false;
            resources.ApplyResources(this.cMenuForBkNode, "cMenuForBkNode");
            this.cMenuForBkNode.Opening += new CancelEventHandler(this.cMenuForBkNode_Opening);
            //
            // delBkTSMenuItem
            //
            this.delBkTSMenuItem.Name = "delBkTSMenuItem";
            resources.ApplyResources(this.delBkTSMenuItem, "delBkTSMenuItem");
            this.delBkTSMenuItem.Click += new EventHandler(this.delBkTSMenuItem_Click);
            //
            // arrangeBkTSMenuItem
            //
            this.arrangeBkTSMenuItem.Name = "arrangeBkTSMenuItem";
            resources.ApplyResources(this.arrangeBkTSMenuItem, "arrangeBkTSMenuItem");
            this.arrangeBkTSMenuItem.Click += new EventHandler(this.arrangeBkTSMenuItem_Click);
            //
            // toolStripSeparator11
            //
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");
            //
            // pBkTSMenuItem
            //
            this.pBkTSMenuItem.Name = "pBkTSMenuItem";
            resources.ApplyResources(this.pBkTSMenuItem, "pBkTSMenuItem");
            this.pBkTSMenuItem.Click += new EventHandler(this.pBkTSMenuItem_Click);
            //
            // cMenuForCgNode
            //
            this.cMenuForCgNode.Items.AddRange(new ToolStripItem[] {
                this.addCgTSMenuItem,
                this.delCgTSMenuItem,
                this.toolStripSeparator9,
                this.topCgTSMenuItem,
                this.upCgTSMenuItem,
                this.downCgTSMenuItem,
                this.bottomCgTSMenuItem,
                this.toolStripSeparator10,
                this.pCgMenuItem});
            this.cMenuForCgNode.Name = "cMenuForCgNode";
            this.cMenuForCgNode.ShowImageMargin = false;
            resources.ApplyResources(this.cMenuForCgNode, "cMenuForCgNode");
            this.cMenuForCgNode.Opening += new CancelEventHandler(this.cMenuForCgNode_Opening);
            //
            // addCgTSMenuItem
            //
            this.addCgTSMenuItem.Name = "addCgTSMenuItem";
            resources.ApplyResources(this.addCgTSMenuItem, "addCgTSMenuItem");
            this.addCgTSMenuItem.Click += new EventHandler(this.addCgTSMenuItem_Click);
            //
            // delCgTSMenuItem
            //
            this.delCgTSMenuItem.Name = "delCgTSMenuItem";
            resources.ApplyResources(this.delCgTSMenuItem, "delCgTSMenuItem");
            this.delCgTSMenuItem.Click += new EventHandler(this.delCgTSMenuItem_Click);
            //
            // toolStripSeparator9
            //
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            //
            // topCgTSMenuItem
            //
            this.topCgTSMenuItem.Name = "topCgTSMenuItem";
            resources.ApplyResources(this.topCgTSMenuItem, "topCgTSMenuItem");
            this.topCgTSMenuItem.Click += new EventHandler(this.topCgTSMenuItem_Click);
            //
            // upCgTSMenuItem
            //
            this.upCgTSMenuItem.Name = "upCgTSMenuItem";
            resources.ApplyResources(this.upCgTSMenuItem, "upCgTSMenuItem");
            this.upCgTSMenuItem.Click += new EventHandler(this.upCgTSMenuItem_Click);
            //
            // downCgTSMenuItem
            //
            this.downCgTSMenuItem.Name = "downCgTSMenuItem";
            resources.ApplyResources(this.downCgTSMenuItem, "downCgTSMenuItem");
            this.downCgTSMenuItem.Click += new EventHandler(this.downCgTSMenuItem_Click);
            //
            // bottomCgTSMenuItem
            //
            this.bottomCgTSMenuItem.Name = "bottomCgTSMenuItem";
            resources.ApplyResources(this.bottomCgTSMenuItem, "bottomCgTSMenuItem");
            this.bottomCgTSMenuItem.Click += new EventHandler(this.bottomCgTSMenuItem_Click);
            //
            // toolStripSeparator10
            //
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
            //
            // pCgMenuItem
            //
            this.pCgMenuItem.Name = "pCgMenuItem";
            resources.ApplyResources(this.pCgMenuItem, "pCgMenuItem");
            this.pCgMenuItem.Click += new EventHandler(this.pCgMenuItem_Click);
            //
            // notifyIcon
            //
            this.notifyIcon.ContextMenuStrip = this.cMenuForNotifyIcon;
            resources.ApplyResources(this.notifyIcon, "notifyIcon");
            this.notifyIcon.MouseClick += new MouseEventHandler(this.notifyIcon_MouseClick);
            this.notifyIcon.MouseDoubleClick += new MouseEventHandler(this.notifyIcon_MouseDoubleClick);
            //
            // cMenuForNotifyIcon
            //
            this.cMenuForNotifyIcon.Items.AddRange(new ToolStripItem[] {
                this.resizeNITSMenuItem,
                this.toolStripSeparator14,
                this.versionNITSMenuItem,
                this.toolStripSeparator15,
                this.exitNITSMenuItem});
            this.cMenuForNotifyIcon.Name = "cMenuForNotifyIcon";
            this.cMenuForNotifyIcon.ShowImageMargin = false;
            resources.ApplyResources(this.cMenuForNotifyIcon, "cMenuForNotifyIcon");
            //
            // resizeNITSMenuItem
            //
            this.resizeNITSMenuItem.Name = "resizeNITSMenuItem";
            resources.ApplyResources(this.resizeNITSMenuItem, "resizeNITSMenuItem");
            this.resizeNITSMenuItem.Click += new EventHandler(this.resizeNITSMenuItem_Click);
            //
            // toolStripSeparator14
            //
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            resources.ApplyResources(this.toolStripSeparator14, "toolStripSeparator14");
            //
            // versionNITSMenuItem
            //
            this.versionNITSMenuItem.Name = "versionNITSMenuItem";
            resources.ApplyResources(this.versionNITSMenuItem, "versionNITSMenuItem");
            this.versionNITSMenuItem.Click += new EventHandler(this.versionNITSMenuItem_Click);
            //
            // toolStripSeparator15
            //
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            resources.ApplyResources(this.toolStripSeparator15, "toolStripSeparator15");
            //
            // exitNITSMenuItem
            //
            this.exitNITSMenuItem.Name = "exitNITSMenuItem";
            resources.ApplyResources(this.exitNITSMenuItem, "exitNITSMenuItem");
            this.exitNITSMenuItem.Click += new EventHandler(this.exitNITSMenuItem_Click);
            //
            // exportFolderBrowserDialog
            //
            resources.ApplyResources(this.exportFolderBrowserDialog, "exportFolderBrowserDialog");
            this.exportFolderBrowserDialog.ShowNewFolderButton = false;
            //
            // cMenuForTagNode
            //
            this.cMenuForTagNode.Items.AddRange(new ToolStripItem[] {
                this.addTagTSMenuItem,
                this.delTagTSMenuItem,
                this.toolStripSeparator21,
                this.topTagTSMenuItem,
                this.upTagTSMenuItem,
                this.downTagTSMenuItem,
                this.bottomTagTSMenuItem,
                this.toolStripSeparator24,
                this.pTagTSMenuItem});
            this.cMenuForTagNode.Name = "cMenuForTagNode";
            this.cMenuForTagNode.ShowImageMargin = false;
            resources.ApplyResources(this.cMenuForTagNode, "cMenuForTagNode");
            this.cMenuForTagNode.Opening += new CancelEventHandler(this.cMenuForTagNode_Opening);
            //
            // addTagTSMenuItem
            //
            this.addTagTSMenuItem.Name = "addTagTSMenuItem";
            resources.ApplyResources(this.addTagTSMenuItem, "addTagTSMenuItem");
            this.addTagTSMenuItem.Click += new EventHandler(this.addTagTSMenuItem_Click);
            //
            // delTagTSMenuItem
            //
            this.delTagTSMenuItem.Name = "delTagTSMenuItem";
            resources.ApplyResources(this.delTagTSMenuItem, "delTagTSMenuItem");
            this.delTagTSMenuItem.Click += new EventHandler(this.delTagTSMenuItem_Click);
            //
            // toolStripSeparator21
            //
            this.toolStripSeparator21.Name = "toolStripSeparator21";
            resources.ApplyResources(this.toolStripSeparator21, "toolStripSeparator21");
            //
            // topTagTSMenuItem
            //
            this.topTagTSMenuItem.Name = "topTagTSMenuItem";
            resources.ApplyResources(this.topTagTSMenuItem, "topTagTSMenuItem");
            this.topTagTSMenuItem.Click += new EventHandler(this.topTagTSMenuItem_Click);
            //
            // upTagTSMenuItem
            //
            this.upTagTSMenuItem.Name = "upTagTSMenuItem";
            resources.ApplyResources(this.upTagTSMenuItem, "upTagTSMenuItem");
            this.upTagTSMenuItem.Click += new EventHandler(this.upTagTSMenuItem_Click);
            //
            // downTagTSMenuItem
            //
            this.downTagTSMenuItem.Name = "downTagTSMenuItem";
            resources.ApplyResources(this.downTagTSMenuItem, "downTagTSMenuItem");
            this.downTagTSMenuItem.Click += new EventHandler(this.downTagTSMenuItem_Click);
            //
            // bottomTagTSMenuItem
            //
            this.bottomTagTSMenuItem.Name = "bottomTagTSMenuItem";
            resources.ApplyResources(this.bottomTagTSMenuItem, "bottomTagTSMenuItem");
            this.bottomTagTSMenuItem.Click += new EventHandler(this.bottomTagTSMenuItem_Click);
            //
            // toolStripSeparator24
            //
            this.toolStripSeparator24.Name = "toolStripSeparator24";
            resources.ApplyResources(this.toolStripSeparator24, "toolStripSeparator24");
            //
            // pTagTSMenuItem
            //
            this.pTagTSMenuItem.Name = "pTagTSMenuItem";
            resources.ApplyResources(this.pTagTSMenuItem, "pTagTSMenuItem");
            this.pTagTSMenuItem.Click += new EventHandler(this.pTagTSMenuItem_Click);
            //
            // exceptPspMenuItem
            //
            this.exceptPspMenuItem.Name = "exceptPspMenuItem";
            resources.ApplyResources(this.exceptPspMenuItem, "exceptPspMenuItem");
            this.exceptPspMenuItem.Click += new EventHandler(this.exceptPspMenuItem_Click);
            //
            // MainForm
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.mainToolStrip);
            this.Controls.Add(this.menuStrip1);
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.Deactivate += new EventHandler(this.MainForm_Deactivate);
            this.Resize += new EventHandler(this.MainForm_Resize);
            this.Shown += new EventHandler(this.MainForm_Shown);
            this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
            this.KeyDown += new KeyEventHandler(this.MainForm_KeyDown);
            this.Load += new EventHandler(this.MainForm_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.cMenuForGameList.ResumeLayout(false);
            this.cMenuForSdList.ResumeLayout(false);
            this.cMenuForListView.ResumeLayout(false);
            this.cMenuForPspListView.ResumeLayout(false);
            this.pspToolStrip.ResumeLayout(false);
            this.pspToolStrip.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.mainToolStrip.ResumeLayout(false);
            this.mainToolStrip.PerformLayout();
            this.cMenuForBkNode.ResumeLayout(false);
            this.cMenuForCgNode.ResumeLayout(false);
            this.cMenuForNotifyIcon.ResumeLayout(false);
            this.cMenuForTagNode.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
