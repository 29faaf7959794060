namespace TORTEZA.FileSystemUIComponent
{
    partial class FileSystemUIComponent
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            CG.Controls.NavigationBar.Office2007NavigationBarRenderer office2007NavigationBarRenderer1 = new CG.Controls.NavigationBar.Office2007NavigationBarRenderer();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileSystemUIComponent));
            this.tableLayoutPanel_Main = new GalneVan.Tools.SysTableLayout.SysTableLayoutPanel();
            this.panel_Body = new GalneVan.Tools.SysPanel.SysPanel();
            this.nonFlickerSplitContainer_Navigate = new GalneVan.Widgets.NonFlickerSplitContainer();
            this.exNavigationBar = new CG.Controls.NavigationBar.ExNavigationBar();
            this.exNavigationPanelSearch = new CG.Controls.NavigationBar.ExNavigationPanel();
            this.sysTreeViewSearch = new GalneVan.Tools.SysTreeView.SysTreeView();
            this.exNavigationPanelExplore = new CG.Controls.NavigationBar.ExNavigationPanel();
            this.sysTreeViewExplore = new GalneVan.Tools.SysTreeView.SysTreeView();
            this.sysPanel_Taskbar = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysTableLayoutPanelBottom = new GalneVan.Tools.SysTableLayout.SysTableLayoutPanel();
            this.sysLabelScanning = new GalneVan.Tools.SysButton.SysLabel();
            this.sysPanelBottomDeleted = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysLabelDeleted = new GalneVan.Tools.SysButton.SysLabel();
            this.sysPanelBottomPicture = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysLabelCurrentFolder = new GalneVan.Tools.SysButton.SysLabel();
            this.sysTableLayoutPanel_Top = new GalneVan.Tools.SysTableLayout.SysTableLayoutPanel();
            this.panel_Top = new GalneVan.Tools.SysPanel.SysPanel();
            this.menuStrip = new GalneVan.Tools.SysMenuStrip.SysMenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scanFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ExtractToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Extract_as_orig_toolStripMnuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.BuyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutUsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpContentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.activateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemBuy = new System.Windows.Forms.ToolStripMenuItem();
            this.checkPrerequisiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sysTableLayoutPanel_Views = new GalneVan.Tools.SysTableLayout.SysTableLayoutPanel();
            this.sysToolStrip = new GalneVan.Tools.SysToolStrip.SysToolStrip();
            this.toolStripBtn_Scan = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtn_Extract = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtn_ExtractAsOrig = new System.Windows.Forms.ToolStripButton();
            this.toolStrpBtn_Buy = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtn_Activate = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtn_Exit = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtn_Pro = new System.Windows.Forms.ToolStripButton();
            this.tableLayoutPanel_Main.SuspendLayout();
            this.panel_Body.SuspendLayout();
            this.nonFlickerSplitContainer_Navigate.Panel1.SuspendLayout();
            this.nonFlickerSplitContainer_Navigate.SuspendLayout();
            this.exNavigationBar.SuspendLayout();
            this.exNavigationPanelSearch.SuspendLayout();
            this.exNavigationPanelExplore.SuspendLayout();
            this.sysPanel_Taskbar.SuspendLayout();
            this.sysTableLayoutPanelBottom.SuspendLayout();
            this.sysPanelBottomDeleted.SuspendLayout();
            this.sysTableLayoutPanel_Top.SuspendLayout();
            this.panel_Top.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.sysTableLayoutPanel_Views.SuspendLayout();
            this.sysToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel_Main
            // 
            this.tableLayoutPanel_Main.ColumnCount = 1;
            this.tableLayoutPanel_Main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_Main.Controls.Add(this.panel_Body, 0, 1);
            this.tableLayoutPanel_Main.Controls.Add(this.sysPanel_Taskbar, 0, 2);
            this.tableLayoutPanel_Main.Controls.Add(this.sysTableLayoutPanel_Top, 0, 0);
            this.tableLayoutPanel_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel_Main.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel_Main.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel_Main.Name = "tableLayoutPanel_Main";
            this.tableLayoutPanel_Main.RowCount = 3;
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 51F));
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel_Main.Size = new System.Drawing.Size(796, 566);
            this.tableLayoutPanel_Main.TabIndex = 1;
            // 
            // panel_Body
            // 
            this.panel_Body.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.panel_Body.Controls.Add(this.nonFlickerSplitContainer_Navigate);
            this.panel_Body.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Body.DoubleBuffer = false;
            this.panel_Body.IsCurledEdge = false;
            this.panel_Body.Location = new System.Drawing.Point(0, 51);
            this.panel_Body.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Body.Movable = false;
            this.panel_Body.Name = "panel_Body";
            this.panel_Body.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.BorderColor.Default;
            this.panel_Body.Size = new System.Drawing.Size(796, 490);
            this.panel_Body.TabIndex = 1;
            // 
            // nonFlickerSplitContainer_Navigate
            // 
            this.nonFlickerSplitContainer_Navigate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nonFlickerSplitContainer_Navigate.Location = new System.Drawing.Point(0, 0);
            this.nonFlickerSplitContainer_Navigate.Name = "nonFlickerSplitContainer_Navigate";
            this.nonFlickerSplitContainer_Navigate.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.nonFlickerSplitContainer_Navigate.Panel1.Controls.Add(this.exNavigationBar);
            this.nonFlickerSplitContainer_Navigate.Size = new System.Drawing.Size(796, 490);
            this.nonFlickerSplitContainer_Navigate.SplitterDistance = 167;
            this.nonFlickerSplitContainer_Navigate.TabIndex = 0;
            // 
            // exNavigationBar
            // 
            this.exNavigationBar.Controls.Add(this.exNavigationPanelSearch);
            this.exNavigationBar.Controls.Add(this.exNavigationPanelExplore);
            this.exNavigationBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.exNavigationBar.Expanded = true;
            this.exNavigationBar.Location = new System.Drawing.Point(0, 0);
            this.exNavigationBar.Name = "exNavigationBar";
            this.exNavigationBar.PanelsVisible = 2;
            office2007NavigationBarRenderer1.BorderColor = System.Drawing.Color.FromArgb(101, 147, 207);
            office2007NavigationBarRenderer1.PanelBackColor = System.Drawing.Color.White;
            this.exNavigationBar.Renderer = office2007NavigationBarRenderer1;
            this.exNavigationBar.SelectedPanel = this.exNavigationPanelExplore;
            this.exNavigationBar.ShowExpandsionIndicator = false;
            this.exNavigationBar.Size = new System.Drawing.Size(167, 490);
            this.exNavigationBar.SplitterLocked = false;
            this.exNavigationBar.TabIndex = 0;
            this.exNavigationBar.Text = "exNavigationBar";
            this.exNavigationBar.Click += new System.EventHandler(this.exNavigationBar_Click);
            // 
            // exNavigationPanelSearch
            // 
            this.exNavigationPanelSearch.BackColor = System.Drawing.Color.White;
            this.exNavigationPanelSearch.Controls.Add(this.sysTreeViewSearch);
            this.exNavigationPanelSearch.FooterImage = global::TORTEZA.FileSystemUIComponent.Properties.Resources.search_16;
            this.exNavigationPanelSearch.InFooter = false;
            this.exNavigationPanelSearch.Location = new System.Drawing.Point(1, 25);
            this.exNavigationPanelSearch.Name = "exNavigationPanelSearch";
            this.exNavigationPanelSearch.PanelImage = global::TORTEZA.FileSystemUIComponent.Properties.Resources.Search;
            this.exNavigationPanelSearch.Size = new System.Drawing.Size(165, 364);
            this.exNavigationPanelSearch.TabIndex = 0;
            this.exNavigationPanelSearch.Text = "Search";
            // 
            // sysTreeViewSearch
            // 
            this.sysTreeViewSearch.CheckBoxes = true;
            this.sysTreeViewSearch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysTreeViewSearch.Location = new System.Drawing.Point(0, 0);
            this.sysTreeViewSearch.Margin = new System.Windows.Forms.Padding(0);
            this.sysTreeViewSearch.Name = "sysTreeViewSearch";
            this.sysTreeViewSearch.Size = new System.Drawing.Size(165, 364);
            this.sysTreeViewSearch.TabIndex = 0;
            this.sysTreeViewSearch.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.sysTreeViewSearch_AfterCheck);
            this.sysTreeViewSearch.MouseClick += new System.Windows.Forms.MouseEventHandler(this.sysTreeViewSearch_MouseClick);
            this.sysTreeViewSearch.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.sysTreeViewSearch_AfterSelect);
            // 
            // exNavigationPanelExplore
            // 
            this.exNavigationPanelExplore.BackColor = System.Drawing.Color.White;
            this.exNavigationPanelExplore.Controls.Add(this.sysTreeViewExplore);
            this.exNavigationPanelExplore.FooterImage = global::TORTEZA.FileSystemUIComponent.Properties.Resources.explore_16;
            this.exNavigationPanelExplore.InFooter = false;
            this.exNavigationPanelExplore.Location = new System.Drawing.Point(1, 25);
            this.exNavigationPanelExplore.Name = "exNavigationPanelExplore";
            this.exNavigationPanelExplore.PanelImage = global::TORTEZA.FileSystemUIComponent.Properties.Resources.explore;
            this.exNavigationPanelExplore.Size = new System.Drawing.Size(165, 364);
            this.exNavigationPanelExplore.TabIndex = 1;
            this.exNavigationPanelExplore.Text = "Explore";
            // 
            // sysTreeViewExplore
            // 
            this.sysTreeViewExplore.CheckBoxes = true;
            this.sysTreeViewExplore.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysTreeViewExplore.Location = new System.Drawing.Point(0, 0);
            this.sysTreeViewExplore.Margin = new System.Windows.Forms.Padding(0);
            this.sysTreeViewExplore.Name = "sysTreeViewExplore";
            this.sysTreeViewExplore.Size = new System.Drawing.Size(165, 364);
            this.sysTreeViewExplore.TabIndex = 0;
            this.sysTreeViewExplore.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.sysTreeViewExplore_AfterCheck);
            this.sysTreeViewExplore.MouseClick += new System.Windows.Forms.MouseEventHandler(this.sysTreeViewExplore_MouseClick);
            // 
            // sysPanel_Taskbar
            // 
            this.sysPanel_Taskbar.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.sysPanel_Taskbar.Controls.Add(this.sysTableLayoutPanelBottom);
            this.sysPanel_Taskbar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPanel_Taskbar.DoubleBuffer = false;
            this.sysPanel_Taskbar.IsCurledEdge = false;
            this.sysPanel_Taskbar.Location = new System.Drawing.Point(0, 541);
            this.sysPanel_Taskbar.Margin = new System.Windows.Forms.Padding(0);
            this.sysPanel_Taskbar.Movable = false;
            this.sysPanel_Taskbar.Name = "sysPanel_Taskbar";
            this.sysPanel_Taskbar.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.BorderColor.Default;
            this.sysPanel_Taskbar.Size = new System.Drawing.Size(796, 25);
            this.sysPanel_Taskbar.TabIndex = 2;
            // 
            // sysTableLayoutPanelBottom
            // 
            this.sysTableLayoutPanelBottom.ColumnCount = 4;
            this.sysTableLayoutPanelBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 12.18593F));
            this.sysTableLayoutPanelBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 72.23618F));
            this.sysTableLayoutPanelBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.147031F));
            this.sysTableLayoutPanelBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 11.31009F));
            this.sysTableLayoutPanelBottom.Controls.Add(this.sysLabelScanning, 0, 0);
            this.sysTableLayoutPanelBottom.Controls.Add(this.sysPanelBottomDeleted, 3, 0);
            this.sysTableLayoutPanelBottom.Controls.Add(this.sysPanelBottomPicture, 2, 0);
            this.sysTableLayoutPanelBottom.Controls.Add(this.sysLabelCurrentFolder, 1, 0);
            this.sysTableLayoutPanelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysTableLayoutPanelBottom.Location = new System.Drawing.Point(0, 0);
            this.sysTableLayoutPanelBottom.Margin = new System.Windows.Forms.Padding(0);
            this.sysTableLayoutPanelBottom.Name = "sysTableLayoutPanelBottom";
            this.sysTableLayoutPanelBottom.RowCount = 1;
            this.sysTableLayoutPanelBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.sysTableLayoutPanelBottom.Size = new System.Drawing.Size(796, 25);
            this.sysTableLayoutPanelBottom.TabIndex = 0;
            // 
            // sysLabelScanning
            // 
            this.sysLabelScanning.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.sysLabelScanning.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLabelScanning.Location = new System.Drawing.Point(0, 4);
            this.sysLabelScanning.Margin = new System.Windows.Forms.Padding(0);
            this.sysLabelScanning.Movable = false;
            this.sysLabelScanning.Name = "sysLabelScanning";
            this.sysLabelScanning.Size = new System.Drawing.Size(97, 17);
            this.sysLabelScanning.TabIndex = 4;
            this.sysLabelScanning.Text = "Scanning Folder : ";
            this.sysLabelScanning.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.sysLabelScanning.UseCompatibleTextRendering = true;
            this.sysLabelScanning.Visible = false;
            // 
            // sysPanelBottomDeleted
            // 
            this.sysPanelBottomDeleted.Controls.Add(this.sysLabelDeleted);
            this.sysPanelBottomDeleted.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPanelBottomDeleted.DoubleBuffer = false;
            this.sysPanelBottomDeleted.IsCurledEdge = false;
            this.sysPanelBottomDeleted.Location = new System.Drawing.Point(705, 0);
            this.sysPanelBottomDeleted.Margin = new System.Windows.Forms.Padding(0);
            this.sysPanelBottomDeleted.Movable = false;
            this.sysPanelBottomDeleted.Name = "sysPanelBottomDeleted";
            this.sysPanelBottomDeleted.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.BorderColor.Default;
            this.sysPanelBottomDeleted.Size = new System.Drawing.Size(91, 25);
            this.sysPanelBottomDeleted.TabIndex = 3;
            // 
            // sysLabelDeleted
            // 
            this.sysLabelDeleted.AutoSize = true;
            this.sysLabelDeleted.Font = new System.Drawing.Font("Segoe UI", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLabelDeleted.Location = new System.Drawing.Point(2, 4);
            this.sysLabelDeleted.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.sysLabelDeleted.Movable = false;
            this.sysLabelDeleted.Name = "sysLabelDeleted";
            this.sysLabelDeleted.Size = new System.Drawing.Size(0, 13);
            this.sysLabelDeleted.TabIndex = 0;
            // 
            // sysPanelBottomPicture
            // 
            this.sysPanelBottomPicture.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.sysPanelBottomPicture.BackColor = System.Drawing.Color.Red;
            this.sysPanelBottomPicture.DoubleBuffer = false;
            this.sysPanelBottomPicture.IsCurledEdge = false;
            this.sysPanelBottomPicture.Location = new System.Drawing.Point(676, 4);
            this.sysPanelBottomPicture.Margin = new System.Windows.Forms.Padding(0);
            this.sysPanelBottomPicture.Movable = false;
            this.sysPanelBottomPicture.Name = "sysPanelBottomPicture";
            this.sysPanelBottomPicture.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.BorderColor.Default;
            this.sysPanelBottomPicture.Size = new System.Drawing.Size(24, 17);
            this.sysPanelBottomPicture.TabIndex = 2;
            // 
            // sysLabelCurrentFolder
            // 
            this.sysLabelCurrentFolder.AutoSize = true;
            this.sysLabelCurrentFolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysLabelCurrentFolder.Location = new System.Drawing.Point(99, 0);
            this.sysLabelCurrentFolder.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.sysLabelCurrentFolder.Movable = false;
            this.sysLabelCurrentFolder.Name = "sysLabelCurrentFolder";
            this.sysLabelCurrentFolder.Size = new System.Drawing.Size(571, 25);
            this.sysLabelCurrentFolder.TabIndex = 5;
            this.sysLabelCurrentFolder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // sysTableLayoutPanel_Top
            // 
            this.sysTableLayoutPanel_Top.ColumnCount = 1;
            this.sysTableLayoutPanel_Top.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.sysTableLayoutPanel_Top.Controls.Add(this.panel_Top, 0, 0);
            this.sysTableLayoutPanel_Top.Controls.Add(this.sysTableLayoutPanel_Views, 0, 1);
            this.sysTableLayoutPanel_Top.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysTableLayoutPanel_Top.Location = new System.Drawing.Point(0, 0);
            this.sysTableLayoutPanel_Top.Margin = new System.Windows.Forms.Padding(0);
            this.sysTableLayoutPanel_Top.Name = "sysTableLayoutPanel_Top";
            this.sysTableLayoutPanel_Top.RowCount = 2;
            this.sysTableLayoutPanel_Top.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 48.93617F));
            this.sysTableLayoutPanel_Top.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 51.06383F));
            this.sysTableLayoutPanel_Top.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.sysTableLayoutPanel_Top.Size = new System.Drawing.Size(796, 51);
            this.sysTableLayoutPanel_Top.TabIndex = 3;
            // 
            // panel_Top
            // 
            this.panel_Top.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.panel_Top.Controls.Add(this.menuStrip);
            this.panel_Top.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Top.DoubleBuffer = false;
            this.panel_Top.IsCurledEdge = false;
            this.panel_Top.Location = new System.Drawing.Point(0, 0);
            this.panel_Top.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Top.Movable = false;
            this.panel_Top.Name = "panel_Top";
            this.panel_Top.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.BorderColor.Default;
            this.panel_Top.Size = new System.Drawing.Size(796, 24);
            this.panel_Top.TabIndex = 0;
            // 
            // menuStrip
            // 
            this.menuStrip.BackColor = System.Drawing.Color.Transparent;
            this.menuStrip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(796, 24);
            this.menuStrip.TabIndex = 1;
            this.menuStrip.Text = "menuStrip";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.scanFileToolStripMenuItem,
            this.ExtractToolStripMenuItem,
            this.Extract_as_orig_toolStripMnuItem,
            this.BuyToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // scanFileToolStripMenuItem
            // 
            this.scanFileToolStripMenuItem.Image = global::TORTEZA.FileSystemUIComponent.Properties.Resources.scan;
            this.scanFileToolStripMenuItem.Name = "scanFileToolStripMenuItem";
            this.scanFileToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.scanFileToolStripMenuItem.Text = "Scan";
            this.scanFileToolStripMenuItem.Click += new System.EventHandler(this.scanFileToolStripMenuItem_Click);
            // 
            // ExtractToolStripMenuItem
            // 
            this.ExtractToolStripMenuItem.Enabled = false;
            this.ExtractToolStripMenuItem.Image = global::TORTEZA.FileSystemUIComponent.Properties.Resources.extract_16;
            this.ExtractToolStripMenuItem.Name = "ExtractToolStripMenuItem";
            this.ExtractToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.ExtractToolStripMenuItem.Text = "Extract";
            this.ExtractToolStripMenuItem.Click += new System.EventHandler(this.ExtractToolStripMenuItem_Click);
            // 
            // Extract_as_orig_toolStripMnuItem
            // 
            this.Extract_as_orig_toolStripMnuItem.Enabled = false;
            this.Extract_as_orig_toolStripMnuItem.Image = global::TORTEZA.FileSystemUIComponent.Properties.Resources.extact_as_original_161;
            this.Extract_as_orig_toolStripMnuItem.Name = "Extract_as_orig_toolStripMnuItem";
            this.Extract_as_orig_toolStripMnuItem.Size = new System.Drawing.Size(170, 22);
            this.Extract_as_orig_toolStripMnuItem.Text = "Extract As Original";
            this.Extract_as_orig_toolStripMnuItem.Visible = false;
            this.Extract_as_orig_toolStripMnuItem.Click += new System.EventHandler(this.extract_As_OrigtoolStripMnuItem_Click);
            // 
            // BuyToolStripMenuItem
            // 
            this.BuyToolStripMenuItem.Image = global::TORTEZA.FileSystemUIComponent.Properties.Resources.buy1;
            this.BuyToolStripMenuItem.Name = "BuyToolStripMenuItem";
            this.BuyToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.BuyToolStripMenuItem.Text = "Buy";
            this.BuyToolStripMenuItem.Visible = false;
            this.BuyToolStripMenuItem.Click += new System.EventHandler(this.BuyToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Image = global::TORTEZA.FileSystemUIComponent.Properties.Resources.Exit;
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutUsToolStripMenuItem,
            this.helpContentsToolStripMenuItem,
            this.activateToolStripMenuItem,
            this.toolStripMenuItemBuy,
            this.checkPrerequisiteToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // aboutUsToolStripMenuItem
            // 
            this.aboutUsToolStripMenuItem.Image = global::TORTEZA.FileSystemUIComponent.Properties.Resources.About;
            this.aboutUsToolStripMenuItem.Name = "aboutUsToolStripMenuItem";
            this.aboutUsToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.aboutUsToolStripMenuItem.Text = "About Us";
            this.aboutUsToolStripMenuItem.Click += new System.EventHandler(this.aboutUsToolStripMenuItem_Click);
            // 
            // helpContentsToolStripMenuItem
            // 
            this.helpContentsToolStripMenuItem.Image = global::TORTEZA.FileSystemUIComponent.Properties.Resources.Help;
            this.helpContentsToolStripMenuItem.Name = "helpContentsToolStripMenuItem";
            this.helpContentsToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.helpContentsToolStripMenuItem.Text = "Help Contents";
            this.helpContentsToolStripMenuItem.Visible = false;
            this.helpContentsToolStripMenuItem.Click += new System.EventHandler(this.helpContentsToolStripMenuItem_Click);
            // 
            // activateToolStripMenuItem
            // 
            this.activateToolStripMenuItem.Image = global::TORTEZA.FileSystemUIComponent.Properties.Resources.keychain;
            this.activateToolStripMenuItem.Name = "activateToolStripMenuItem";
            this.activateToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.activateToolStripMenuItem.Text = "Activate";
            this.activateToolStripMenuItem.Visible = false;
            this.activateToolStripMenuItem.Click += new System.EventHandler(this.activateToolStripMenuItem_Click);
            // 
            // toolStripMenuItemBuy
            // 
            this.toolStripMenuItemBuy.Image = global::TORTEZA.FileSystemUIComponent.Properties.Resources.buy1;
            this.toolStripMenuItemBuy.Name = "toolStripMenuItemBuy";
            this.toolStripMenuItemBuy.Size = new System.Drawing.Size(177, 22);
            this.toolStripMenuItemBuy.Text = "Buy";
            this.toolStripMenuItemBuy.Click += new System.EventHandler(this.toolStripMenuItemBuy_Click);
            // 
            // checkPrerequisiteToolStripMenuItem
            // 
            this.checkPrerequisiteToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("checkPrerequisiteToolStripMenuItem.Image")));
            this.checkPrerequisiteToolStripMenuItem.Name = "checkPrerequisiteToolStripMenuItem";
            this.checkPrerequisiteToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.checkPrerequisiteToolStripMenuItem.Text = "Check Pre-requisite";
            this.checkPrerequisiteToolStripMenuItem.Click += new System.EventHandler(this.checkPrerequisiteToolStripMenuItem_Click);
            // 
            // sysTableLayoutPanel_Views
            // 
            this.sysTableLayoutPanel_Views.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.sysTableLayoutPanel_Views.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.sysTableLayoutPanel_Views.ColumnCount = 1;
            this.sysTableLayoutPanel_Views.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.sysTableLayoutPanel_Views.Controls.Add(this.sysToolStrip, 0, 0);
            this.sysTableLayoutPanel_Views.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysTableLayoutPanel_Views.Location = new System.Drawing.Point(0, 24);
            this.sysTableLayoutPanel_Views.Margin = new System.Windows.Forms.Padding(0);
            this.sysTableLayoutPanel_Views.Name = "sysTableLayoutPanel_Views";
            this.sysTableLayoutPanel_Views.RowCount = 1;
            this.sysTableLayoutPanel_Views.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.sysTableLayoutPanel_Views.Size = new System.Drawing.Size(796, 27);
            this.sysTableLayoutPanel_Views.TabIndex = 1;
            // 
            // sysToolStrip
            // 
            this.sysToolStrip.BackColor = System.Drawing.Color.Transparent;
            this.sysToolStrip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.sysToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripBtn_Scan,
            this.toolStripBtn_Extract,
            this.toolStripBtn_ExtractAsOrig,
            this.toolStrpBtn_Buy,
            this.toolStripBtn_Activate,
            this.toolStripBtn_Exit,
            this.toolStripBtn_Pro});
            this.sysToolStrip.Location = new System.Drawing.Point(1, 1);
            this.sysToolStrip.Name = "sysToolStrip";
            this.sysToolStrip.Size = new System.Drawing.Size(794, 25);
            this.sysToolStrip.TabIndex = 2;
            // 
            // toolStripBtn_Scan
            // 
            this.toolStripBtn_Scan.Image = global::TORTEZA.FileSystemUIComponent.Properties.Resources.scan;
            this.toolStripBtn_Scan.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtn_Scan.Name = "toolStripBtn_Scan";
            this.toolStripBtn_Scan.Size = new System.Drawing.Size(52, 22);
            this.toolStripBtn_Scan.Text = "Scan";
            this.toolStripBtn_Scan.Click += new System.EventHandler(this.toolStripBtn_Scan_Click);
            // 
            // toolStripBtn_Extract
            // 
            this.toolStripBtn_Extract.Enabled = false;
            this.toolStripBtn_Extract.Image = global::TORTEZA.FileSystemUIComponent.Properties.Resources.extract_16;
            this.toolStripBtn_Extract.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtn_Extract.Name = "toolStripBtn_Extract";
            this.toolStripBtn_Extract.Size = new System.Drawing.Size(62, 22);
            this.toolStripBtn_Extract.Text = "Extract";
            this.toolStripBtn_Extract.Click += new System.EventHandler(this.toolStripBtn_Extract_Click);
            // 
            // toolStripBtn_ExtractAsOrig
            // 
            this.toolStripBtn_ExtractAsOrig.Enabled = false;
            this.toolStripBtn_ExtractAsOrig.Image = global::TORTEZA.FileSystemUIComponent.Properties.Resources.extact_as_original_161;
            this.toolStripBtn_ExtractAsOrig.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtn_ExtractAsOrig.Name = "toolStripBtn_ExtractAsOrig";
            this.toolStripBtn_ExtractAsOrig.Size = new System.Drawing.Size(123, 22);
            this.toolStripBtn_ExtractAsOrig.Text = "Extract As Original";
            this.toolStripBtn_ExtractAsOrig.Visible = false;
            this.toolStripBtn_ExtractAsOrig.Click += new System.EventHandler(this.toolStripBtn_ExtractAsOrig_Click);
            // 
            // toolStrpBtn_Buy
            // 
            this.toolStrpBtn_Buy.Image = global::TORTEZA.FileSystemUIComponent.Properties.Resources.buy1;
            this.toolStrpBtn_Buy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStrpBtn_Buy.Name = "toolStrpBtn_Buy";
            this.toolStrpBtn_Buy.Size = new System.Drawing.Size(47, 22);
            this.toolStrpBtn_Buy.Text = "Buy";
            this.toolStrpBtn_Buy.Click += new System.EventHandler(this.toolStrpBtn_Buy_Click);
            // 
            // toolStripBtn_Activate
            // 
            this.toolStripBtn_Activate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtn_Activate.Name = "toolStripBtn_Activate";
            this.toolStripBtn_Activate.Size = new System.Drawing.Size(54, 22);
            this.toolStripBtn_Activate.Text = "Activate";
            this.toolStripBtn_Activate.Visible = false;
            // 
            // toolStripBtn_Exit
            // 
            this.toolStripBtn_Exit.Image = global::TORTEZA.FileSystemUIComponent.Properties.Resources.Exit;
            this.toolStripBtn_Exit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtn_Exit.Name = "toolStripBtn_Exit";
            this.toolStripBtn_Exit.Size = new System.Drawing.Size(45, 22);
            this.toolStripBtn_Exit.Text = "Exit";
            this.toolStripBtn_Exit.Click += new System.EventHandler(this.toolStripBtn_Exit_Click);
            // 
            // toolStripBtn_Pro
            // 
            this.toolStripBtn_Pro.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripBtn_Pro.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtn_Pro.Name = "toolStripBtn_Pro";
            this.toolStripBtn_Pro.Size = new System.Drawing.Size(91, 22);
            this.toolStripBtn_Pro.Tag = "http://www.vendor.example/exchange-edb-viewer-pro.html ";
            this.toolStripBtn_Pro.Text = "Upgrade to Pro";
            this.toolStripBtn_Pro.Visible = false;
            // 
            // FileSystemUIComponent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(796, 566);
            this.Controls.Add(this.tableLayoutPanel_Main);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FileSystemUIComponent";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.FileSystemUIComponent_Load);
            this.SizeChanged += new System.EventHandler(this.FileSystemUIComponent_SizeChanged);
            this.Shown += new System.EventHandler(this.FileSystemUIComponent_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FileSystemUIComponent_FormClosing);
            this.tableLayoutPanel_Main.ResumeLayout(false);
            this.panel_Body.ResumeLayout(false);
            this.nonFlickerSplitContainer_Navigate.Panel1.ResumeLayout(false);
            this.nonFlickerSplitContainer_Navigate.ResumeLayout(false);
            this.exNavigationBar.ResumeLayout(false);
            this.exNavigationPanelSearch.ResumeLayout(false);
            this.exNavigationPanelExplore.ResumeLayout(false);
            this.sysPanel_Taskbar.ResumeLayout(false);
            this.sysTableLayoutPanelBottom.ResumeLayout(false);
            this.sysTableLayoutPanelBottom.PerformLayout();
            this.sysPanelBottomDeleted.ResumeLayout(false);
            this.sysPanelBottomDeleted.PerformLayout();
            this.sysTableLayoutPanel_Top.ResumeLayout(false);
            this.panel_Top.ResumeLayout(false);
            this.panel_Top.PerformLayout();
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.sysTableLayoutPanel_Views.ResumeLayout(false);
            this.sysTableLayoutPanel_Views.PerformLayout();
            this.sysToolStrip.ResumeLayout(false);
            this.sysToolStrip.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private GalneVan.Tools.SysTableLayout.SysTableLayoutPanel tableLayoutPanel_Main;
        private GalneVan.Tools.SysPanel.SysPanel panel_Body;
        private GalneVan.Widgets.NonFlickerSplitContainer nonFlickerSplitContainer_Navigate;
        private GalneVan.Tools.SysPanel.SysPanel sysPanel_Taskbar;
        private GalneVan.Tools.SysTableLayout.SysTableLayoutPanel sysTableLayoutPanel_Top;
        private GalneVan.Tools.SysPanel.SysPanel panel_Top;
        private GalneVan.Tools.SysMenuStrip.SysMenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem scanFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ExtractToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem Extract_as_orig_toolStripMnuItem;
        private System.Windows.Forms.ToolStripMenuItem BuyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutUsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpContentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem activateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkPrerequisiteToolStripMenuItem;
        private GalneVan.Tools.SysTableLayout.SysTableLayoutPanel sysTableLayoutPanel_Views;
        private GalneVan.Tools.SysToolStrip.SysToolStrip sysToolStrip;
        private System.Windows.Forms.ToolStripButton toolStripBtn_Scan;
        private System.Windows.Forms.ToolStripButton toolStripBtn_Extract;
        private System.Windows.Forms.ToolStripButton toolStrpBtn_Buy;
        private System.Windows.Forms.ToolStripButton toolStripBtn_Activate;
        private System.Windows.Forms.ToolStripButton toolStripBtn_Exit;
        private System.Windows.Forms.ToolStripButton toolStripBtn_Pro;
        private CG.Controls.NavigationBar.ExNavigationBar exNavigationBar;
        private CG.Controls.NavigationBar.ExNavigationPanel exNavigationPanelSearch;
        private CG.Controls.NavigationBar.ExNavigationPanel exNavigationPanelExplore;
        private GalneVan.Tools.SysTreeView.SysTreeView sysTreeViewSearch;
        private GalneVan.Tools.SysTreeView.SysTreeView sysTreeViewExplore;
        private System.Windows.Forms.ToolStripButton toolStripBtn_ExtractAsOrig;
        private GalneVan.Tools.SysTableLayout.SysTableLayoutPanel sysTableLayoutPanelBottom;
        private GalneVan.Tools.SysPanel.SysPanel sysPanelBottomPicture;
        private GalneVan.Tools.SysPanel.SysPanel sysPanelBottomDeleted;
        private GalneVan.Tools.SysButton.SysLabel sysLabelDeleted;
        private GalneVan.Tools.SysButton.SysLabel sysLabelScanning;
        private GalneVan.Tools.SysButton.SysLabel sysLabelCurrentFolder;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemBuy;
    }
}
