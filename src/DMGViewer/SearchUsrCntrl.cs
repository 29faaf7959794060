/*
 * Provides a Windows Forms search panel: a date-filter row, a search box and button, a
 * virtual-mode results grid with a header check box, and a lower pane that shows a property grid,
 * a mail data view or a placeholder image. A search click validates the text and the date range,
 * fills a Common.SearchParams and hands it to the shared FileSystemUIComponentPresenter, then
 * refreshes the grid only if m_intSearchResults is above zero afterwards. Grid clicks go through
 * Helper and the presenter to show properties, previews or mail views, and Helper's extract
 * requests are passed on to this control's own events. The header check box and the per-row check
 * column are kept in step through m_iUncheckCount and by detaching the CheckedChanged handler
 * around changes made in code.
 */
namespace TORTEZA.FileSystemUIComponent
{
    using TORTEZA.FileSystemItems;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using GalneVan.Tools;
    using GalneVan.Tools.SysButton;
    using GalneVan.Tools.SysDataGridView;
    using GalneVan.Tools.SysPanel;
    using GalneVan.Tools.SysTableLayout;
    using SysFramework.Utilities;
    using GalneVan.Widgets;
    using SYSLocalLibrary;

    public class SearchUsrCntrl : UserControl
    {
        /// <summary>
        /// Raised when Helper asks for a whole-file extraction; subscribers fill the out path that
        /// is handed back to Helper.
        /// </summary>
        internal event extractFileHandler eExtractFile;
        /// <summary>
        /// Raised instead of eExtractFile when the extract request is marked partial; the last
        /// argument is always passed as true from here.
        /// </summary>
        internal event extractPartFileHandler eExtractPartialFile;

        /// <summary>
        /// Order matters: the designer controls must exist before the Helper subscription, the grid
        /// columns and the header check box are set up, and the control ends disabled until
        /// EnabledUserControls is called from outside.
        /// </summary>
        public SearchUsrCntrl()
        {
            this.components = null;
            this.m_dtTblSearch = null;
            this.m_objHelper = null;
            this.m_objChkBox = null;
            this.m_iUncheckCount = 0;
            this.m_bDefaultTextChanged = false;
            this.m_intSearchResults = 0;
            this.m_objFileDataView = null;
            this.InitializeComponent();
            this.m_objHelper = new Helper();
            // Subscribed before any grid work so that extract requests raised by Helper always
            // reach m_objHelper_eExtractFile.
            this.m_objHelper.eExtractFile += new Helper.extractFileHandler(this.m_objHelper_eExtractFile);
            this.comboBxFilterType.Items.Add("None");
            this.comboBxFilterType.Items.Add("Created");
            this.comboBxFilterType.Items.Add("Modified");
            this.comboBxFilterType.Items.Add("Last Access");
            // Selecting index 0 raises comboBxFilterType_SelectedIndexChanged, which was wired in
            // InitializeComponent, so the date pickers stay disabled for the "None" filter.
            this.comboBxFilterType.SelectedIndex = 0;
            // The cache table must exist before the grid is used, because ClearGrid,
            // SetCheckedStatus, ShowProperties and getDataSource all read m_dtCacheSource.
            this.dataGridView.m_dtCacheSource = new DataTable();
            this.m_objHelper.initFilesTable(ref this.m_filesData);
            this.m_objHelper.AddColsToDataGrid(ref this.dataGridView);
            this.dataGridView.SetVirtualDataSource(this.m_filesData);
            this.dataGridView.UpdateSysGridView();
            this.dataGridView.IsMainTainUnReadProperty = false;
            this.dataGridView.IsMainTainDeletedProperty = true;
            // The grid tracks a deleted flag using the column name taken from the application
            // settings, overriding the empty name set by the designer.
            this.dataGridView.DeletedDTColumnName = Common.AppSettings.DeletedField.Name;
            this.ReadControlLabelsFromResourceFile();
            this.m_objChkBox = new CheckBox();
            // The header box starts checked, and its handler is attached before Helper places it
            // on the grid, so toggling it later marks every row.
            this.m_objChkBox.Checked = true;
            this.registerChkBxEvent();
            this.m_objHelper.addCheckBox(ref this.m_objChkBox, ref this.dataGridView);
            this.m_objHelper.DataBindingComplete(ref this.dataGridView);
            // Placeholder text; m_bDefaultTextChanged is still false, so the first click, focus or
            // search clears it instead of searching for it.
            this.txtBxSearch.Text = "Search Text";
            this.m_objFSUIComponentPresenter = FileSystemUIComponentPresenter.GetPresenterInstance();
            this.m_objFileDataView = new MailFileDataView();
            // The mail view shares Panel2 with the properties tab and starts hidden;
            // PreviewSelRows shows it only for e-mail files.
            this.nonFlickerSplitContainer.Panel2.Controls.Add(this.m_objFileDataView);
            this.nonFlickerSplitContainer.Panel2.BackgroundImageLayout = ImageLayout.Stretch;
            this.m_objFileDataView.Dock = DockStyle.Fill;
            this.m_objFileDataView.Visible = false;
            this.DisableUserControls();
            // Fits the filter group inside panelSearchInput with a 5-pixel offset on the left and
            // top.
            this.groupBoxDateFilter.SetBounds(this.panelSearchInput.Left + 5, this.panelSearchInput.Top + 5, this.panelSearchInput.Width - 5, this.panelSearchInput.Height - 5);
            Application.DoEvents();
        }

        /// <summary>
        /// Replaces the designer captions of the filter group and its three labels with localized
        /// strings for Common.AppSettings.AppLanguage; on any failure the error is logged and the
        /// designer text stays.
        /// </summary>
        private void ReadControlLabelsFromResourceFile()
        {
            try
            {
                // The resource base name is this control's namespace with ".FileSystemUIComponent"
                // appended, looked up in the assembly that holds FileSystemUIComponent.
                ClassResourceManager resourceManager = new ClassResourceManager(typeof(SearchUsrCntrl).Namespace + ".FileSystemUIComponent", typeof(FileSystemUIComponent).Assembly);
                this.groupBoxDateFilter.Text = resourceManager.GetString("SEARCHUSRCNTRL_FILTEROPTIONS_TITLE", Common.AppSettings.AppLanguage);
                this.lblDate.Text = resourceManager.GetString("SEARCHUSRCNTRL_FILTEROPTIONS_LABEL_ON", Common.AppSettings.AppLanguage);
                this.lblFrom.Text = resourceManager.GetString("SEARCHUSRCNTRL_FILTEROPTIONS_LABEL_FROM", Common.AppSettings.AppLanguage);
                this.lblTo.Text = resourceManager.GetString("SEARCHUSRCNTRL_FILTEROPTIONS_LABEL_TO", Common.AppSettings.AppLanguage);
            }
            catch (System.Exception exception)
            {
                this.LogError(exception);
            }
        }

        /// <summary>
        /// Runs a search: clears the placeholder, sanitizes the text, resets the grid and preview,
        /// checks that folders are selected and that some criterion is present, validates the
        /// dates, then calls the presenter.
        /// </summary>
        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Reset before the presenter call; only a count written here during ProcessSearch
                // leads to UpdateDataGrid below.
                this.m_intSearchResults = 0;
                Common.SearchParams searchParams = null;
                string filterType = null;
                if (!this.m_bDefaultTextChanged)
                {
                    // Clears the placeholder so "Search Text" is never sent as the search term.
                    this.txtBxSearch.Text = string.Empty;
                    this.m_bDefaultTextChanged = true;
                }
                string textToSearch = this.txtBxSearch.Text;
                Application.DoEvents();
                // Helper strips characters that are invalid in paths; a term made only of such
                // characters becomes empty and can fail the empty-criteria check below.
                textToSearch = this.m_objHelper.removeInvalidPathChars(textToSearch);
                this.ClearGrid();
                this.InitializeViewControl();
                if (!this.m_objFSUIComponentPresenter.CheckIfAnyFolderSelected())
                {
                    SysUtil.ShowAlert(Common.AppSettings.Company + " " + Common.AppSettings.Product, Common.Message.FOLDERS_NOT_SELECTED, Choice.Ok, IconType.Warning);
                }
                else if (string.IsNullOrEmpty(textToSearch) && this.comboBxFilterType.Text.ToLower().Equals("none"))
                {
                    SysUtil.ShowAlert(Common.AppSettings.Company + " " + Common.AppSettings.Product, Common.Message.SEARCH_CRIETERIA_EMPTY, Choice.Ok, IconType.Warning);
                }
                else
                {
                    // All three dates are cut to midnight so that only whole-day differences
                    // count.
                    DateTime from = this.RoundDate(this.dateTimePickerFrom.Value);
                    DateTime to = this.RoundDate(this.dateTimePickerTo.Value);
                    DateTime today = this.RoundDate(System.DateTime.Now);
                    // TimeSpan(ticks).Days gives the day number since DateTime.MinValue, so the
                    // differences below are in whole days.
                    TimeSpan fromSpan = new TimeSpan(from.Ticks);
                    TimeSpan todaySpan = new TimeSpan(today.Ticks);
                    TimeSpan toSpan = new TimeSpan(to.Ticks);
                    // Moves the end to midnight after the chosen day so that the whole To day is
                    // inside the range; toOffset below still uses the unshifted day.
                    to = to.AddDays(1.0);
                    int fromOffset = fromSpan.Days - todaySpan.Days;
                    int toOffset = toSpan.Days - todaySpan.Days;
                    int rangeOffset = fromSpan.Days - toSpan.Days;
                    // Accepts only From not after today, To not after today and From not after To;
                    // for example, with today the 10th, From the 5th and To the 8th the offsets
                    // are -5, -2 and -3, which passes, while To the 11th gives toOffset 1 and is
                    // rejected.
                    if ((((fromOffset <= 0) && (toOffset < 1)) && (rangeOffset <= 0)))
                    {
                        searchParams = new Common.SearchParams();
                        // Spaces are removed so "Last Access" matches the "LastAccess" case; text
                        // matching no case leaves FilterType at its default.
                        filterType = this.comboBxFilterType.Text.Replace(" ", "");
                        switch (filterType)
                        {
                            case "None":
                                searchParams.FilterType = SearchFilterType.None;
                                break;
                            case "Created":
                                searchParams.FilterType = SearchFilterType.ByCreated;
                                break;
                            case "LastAccess":
                                searchParams.FilterType = SearchFilterType.ByLastAccessedDate;
                                break;
                            case "Modified":
                                searchParams.FilterType = SearchFilterType.ByLastModified;
                                break;
                        }
                        searchParams.From = from;
                        searchParams.TextToSearch = textToSearch;
                        searchParams.To = to;
                        m_objFSUIComponentPresenter.ProcessSearch(searchParams);
                        if (this.m_intSearchResults > 0)
                        {
                            this.UpdateDataGrid();
                        }
                        else
                        {
                            SysUtil.ShowAlert(Common.AppSettings.Company + " " + Common.AppSettings.Product, Common.Message.SEARCH_RESULT_EMPTY, Choice.Ok, IconType.Warning);
                            this.prptyFileInfo.SelectedObject = null;
                            this.prptyFileInfo.Refresh();
                        }
                    }
                    else
                    {
                        SysUtil.ShowAlert(Common.AppSettings.Company + " " + Common.AppSettings.Product, Common.Message.SEARCHUSRCNTRL_PROPER_DATE, Choice.Ok, IconType.Warning);
                    }
                }
            }
            catch (System.Exception exc)
            {
                LogError(exc);
            }
        }

        /// <summary>
        /// Resets the lower pane and the search text; m_bDefaultTextChanged is not reset, so the
        /// placeholder does not come back.
        /// </summary>
        internal void ClearDataView(bool p_blDisableUserControls)
        {
            try
            {
                this.m_objFileDataView.Visible = false;
                this.prptyFileInfo.SelectedObject = null;
                this.txtBxSearch.Text = string.Empty;
                if (p_blDisableUserControls)
                {
                    this.DisableUserControls();
                }
            }
            catch (System.Exception exception)
            {
                this.LogError(exception);
            }
        }

        /// <summary>
        /// Empties the cached result rows and redraws the grid; the header box is unchecked with
        /// its handler detached so SetCheckedStatus does not run over the rows being cleared.
        /// </summary>
        internal void ClearGrid()
        {
            try
            {
                this.UnregisterChkBxEvent();
                this.m_objChkBox.Checked = false;
                this.registerChkBxEvent();
                if (this.dataGridView.m_dtCacheSource != null)
                {
                    this.dataGridView.m_dtCacheSource.Clear();
                }
                this.dataGridView.UpdateSysGridView();
            }
            catch (System.Exception exception)
            {
                this.LogError(exception);
            }
        }

        /// <summary>
        /// Any filter other than "None" enables both date pickers; "None" disables them, and
        /// btnSearch_Click then allows an empty search text only if a date filter is chosen.
        /// </summary>
        private void comboBxFilterType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (this.comboBxFilterType.Items[this.comboBxFilterType.SelectedIndex].ToString() != "None")
                {
                    this.dateTimePickerFrom.Enabled = true;
                    this.dateTimePickerTo.Enabled = true;
                }
                else
                {
                    this.dateTimePickerFrom.Enabled = false;
                    this.dateTimePickerTo.Enabled = false;
                }
            }
            catch (System.Exception exception)
            {
                this.LogError(exception);
            }
        }

        /// <summary>
        /// Returns true when at least one process with the fixed name is running; any exception
        /// from the process query gives false. A true result makes dataGridView_CellClick_1 skip
        /// the mail view.
        /// </summary>
        private static bool CheckIfAppRunning()
        {
            bool blFound = false;
            try
            {
                string processName = "MBOXViewer";
                if (Process.GetProcessesByName(processName).Length > 0)
                {
                    return true;
                }
                return blFound;
            }
            catch (System.Exception)
            {
                return blFound;
            }
        }

        /// <summary>
        /// Disables only the filter group, the text box and the search button; the grid and the
        /// lower pane stay usable.
        /// </summary>
        internal void DisableUserControls()
        {
            this.groupBoxDateFilter.Enabled = false;
            this.txtBxSearch.Enabled = false;
            this.btnSearch.Enabled = false;
        }

        internal void EnabledUserControls()
        {
            this.groupBoxDateFilter.Enabled = true;
            this.txtBxSearch.Enabled = true;
            this.btnSearch.Enabled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Returns the ids Helper collects from the grid, or null if Helper throws; callers must
        /// handle null.
        /// </summary>
        internal ArrayList getSelectedIds()
        {
            ArrayList list = null;
            try
            {
                list = this.m_objHelper.getSelectedIds(ref this.dataGridView);
            }
            catch (System.Exception exception)
            {
                this.LogError(exception);
            }
            return list;
        }

        /// <summary>
        /// Returns the grid's cache table itself, so a caller's edits change the rows the grid
        /// shows.
        /// </summary>
        internal DataTable getDataSource()
        {
            return this.dataGridView.m_dtCacheSource;
        }

        /// <summary>
        /// Builds the layout: a fixed horizontal split whose top holds a three-row table with the
        /// filter group, the search text and button row, and the read-only virtual-mode grid, and
        /// whose bottom holds a tab with the property grid. The grid's click, mouse and rows-added
        /// handlers and the search and combo handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.nonFlickerSplitContainer = new NonFlickerSplitContainer();
            this.tblLayoutPnlTop = new TableLayoutPanel();
            this.panelSearchInput = new Panel();
            this.groupBoxDateFilter = new SysGroupBox();
            this.sysTableLayoutPanelGroupbx = new SysTableLayoutPanel();
            this.sysPanelToDate = new SysPanel();
            this.dateTimePickerTo = new DateTimePicker();
            this.sysPanelTo = new SysPanel();
            this.lblTo = new SysLabel();
            this.sysPanelFromDate = new SysPanel();
            this.dateTimePickerFrom = new DateTimePicker();
            this.sysPanelFrom = new SysPanel();
            this.lblFrom = new SysLabel();
            this.sysPanelListBx = new SysPanel();
            this.comboBxFilterType = new ComboBox();
            this.sysPanelDate = new SysPanel();
            this.lblDate = new SysLabel();
            this.dataGridView = new SysPropertyGridView();
            this.sysTableLayoutPanelMiddleTop = new SysTableLayoutPanel();
            this.sysPanelRightMiddle = new SysPanel();
            this.txtBxSearch = new TextBox();
            this.sysPanelSearchBtn = new SysPanel();
            this.btnSearch = new Button();
            this.tbcntrlSearchProperties = new TabControl();
            this.tbpgProperties = new TabPage();
            this.pnlProperties = new SysPanel();
            this.prptyFileInfo = new PropertyGrid();
            this.nonFlickerSplitContainer.Panel1.SuspendLayout();
            this.nonFlickerSplitContainer.Panel2.SuspendLayout();
            this.nonFlickerSplitContainer.SuspendLayout();
            this.tblLayoutPnlTop.SuspendLayout();
            this.panelSearchInput.SuspendLayout();
            this.groupBoxDateFilter.SuspendLayout();
            this.sysTableLayoutPanelGroupbx.SuspendLayout();
            this.sysPanelToDate.SuspendLayout();
            this.sysPanelTo.SuspendLayout();
            this.sysPanelFromDate.SuspendLayout();
            this.sysPanelFrom.SuspendLayout();
            this.sysPanelListBx.SuspendLayout();
            this.sysPanelDate.SuspendLayout();
            ((ISupportInitialize)this.dataGridView).BeginInit();
            this.sysTableLayoutPanelMiddleTop.SuspendLayout();
            this.sysPanelRightMiddle.SuspendLayout();
            this.sysPanelSearchBtn.SuspendLayout();
            this.tbcntrlSearchProperties.SuspendLayout();
            this.tbpgProperties.SuspendLayout();
            this.pnlProperties.SuspendLayout();
            base.SuspendLayout();
            this.nonFlickerSplitContainer.BorderStyle = BorderStyle.FixedSingle;
            this.nonFlickerSplitContainer.Dock = DockStyle.Fill;
            this.nonFlickerSplitContainer.IsSplitterFixed = true;
            this.nonFlickerSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.nonFlickerSplitContainer.Margin = new Padding(0);
            this.nonFlickerSplitContainer.Name = "nonFlickerSplitContainer";
            this.nonFlickerSplitContainer.Orientation = Orientation.Horizontal;
            this.nonFlickerSplitContainer.Panel1.BackColor = SystemColors.Control;
            this.nonFlickerSplitContainer.Panel1.Controls.Add(this.tblLayoutPnlTop);
            this.nonFlickerSplitContainer.Panel2.BackColor = SystemColors.Control;
            this.nonFlickerSplitContainer.Panel2.Controls.Add(this.tbcntrlSearchProperties);
            this.nonFlickerSplitContainer.Size = new System.Drawing.Size(921, 765);
            this.nonFlickerSplitContainer.SplitterDistance = 370;
            this.nonFlickerSplitContainer.TabIndex = 1;
            this.tblLayoutPnlTop.ColumnCount = 1;
            this.tblLayoutPnlTop.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            this.tblLayoutPnlTop.Controls.Add(this.panelSearchInput, 0, 0);
            this.tblLayoutPnlTop.Controls.Add(this.dataGridView, 0, 2);
            this.tblLayoutPnlTop.Controls.Add(this.sysTableLayoutPanelMiddleTop, 0, 1);
            this.tblLayoutPnlTop.Dock = DockStyle.Fill;
            this.tblLayoutPnlTop.Location = new System.Drawing.Point(0, 0);
            this.tblLayoutPnlTop.Margin = new Padding(10);
            this.tblLayoutPnlTop.Name = "tblLayoutPnlTop";
            this.tblLayoutPnlTop.RowCount = 3;
            this.tblLayoutPnlTop.RowStyles.Add(new RowStyle(SizeType.Percent, 24.34783f));
            this.tblLayoutPnlTop.RowStyles.Add(new RowStyle(SizeType.Percent, 13.69565f));
            this.tblLayoutPnlTop.RowStyles.Add(new RowStyle(SizeType.Percent, 62.17391f));
            this.tblLayoutPnlTop.Size = new System.Drawing.Size(919, 368);
            this.tblLayoutPnlTop.TabIndex = 2;
            this.panelSearchInput.Anchor = AnchorStyles.Bottom | AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top;
            this.panelSearchInput.AutoSize = true;
            this.panelSearchInput.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.panelSearchInput.BackColor = SystemColors.ControlLightLight;
            this.panelSearchInput.Controls.Add(this.groupBoxDateFilter);
            this.panelSearchInput.Location = new System.Drawing.Point(0, 0);
            this.panelSearchInput.Margin = new Padding(0);
            this.panelSearchInput.Name = "panelSearchInput";
            this.panelSearchInput.Size = new System.Drawing.Size(919, 89);
            this.panelSearchInput.TabIndex = 2;
            this.groupBoxDateFilter.Controls.Add(this.sysTableLayoutPanelGroupbx);
            this.groupBoxDateFilter.Dock = DockStyle.Fill;
            this.groupBoxDateFilter.Location = new System.Drawing.Point(0, 0);
            this.groupBoxDateFilter.Margin = new Padding(0);
            this.groupBoxDateFilter.Name = "groupBoxDateFilter";
            this.groupBoxDateFilter.Padding = new Padding(2);
            this.groupBoxDateFilter.Size = new System.Drawing.Size(919, 89);
            this.groupBoxDateFilter.TabIndex = 0;
            this.groupBoxDateFilter.TabStop = false;
            this.sysTableLayoutPanelGroupbx.ColumnCount = 6;
            this.sysTableLayoutPanelGroupbx.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 7.868853f));
            this.sysTableLayoutPanelGroupbx.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 18.57924f));
            this.sysTableLayoutPanelGroupbx.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 10.81967f));
            this.sysTableLayoutPanelGroupbx.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 29.18033f));
            this.sysTableLayoutPanelGroupbx.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.775956f));
            this.sysTableLayoutPanelGroupbx.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 27.3224f));
            this.sysTableLayoutPanelGroupbx.Controls.Add(this.sysPanelToDate, 5, 0);
            this.sysTableLayoutPanelGroupbx.Controls.Add(this.sysPanelTo, 4, 0);
            this.sysTableLayoutPanelGroupbx.Controls.Add(this.sysPanelFromDate, 3, 0);
            this.sysTableLayoutPanelGroupbx.Controls.Add(this.sysPanelFrom, 2, 0);
            this.sysTableLayoutPanelGroupbx.Controls.Add(this.sysPanelListBx, 1, 0);
            this.sysTableLayoutPanelGroupbx.Controls.Add(this.sysPanelDate, 0, 0);
            this.sysTableLayoutPanelGroupbx.Dock = DockStyle.Fill;
            this.sysTableLayoutPanelGroupbx.Location = new System.Drawing.Point(2, 15);
            this.sysTableLayoutPanelGroupbx.Margin = new Padding(0);
            this.sysTableLayoutPanelGroupbx.Name = "sysTableLayoutPanelGroupbx";
            this.sysTableLayoutPanelGroupbx.RowCount = 1;
            this.sysTableLayoutPanelGroupbx.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            this.sysTableLayoutPanelGroupbx.Size = new System.Drawing.Size(915, 72);
            this.sysTableLayoutPanelGroupbx.TabIndex = 0;
            this.sysPanelToDate.Controls.Add(this.dateTimePickerTo);
            this.sysPanelToDate.Dock = DockStyle.Fill;
            this.sysPanelToDate.DoubleBuffer = false;
            this.sysPanelToDate.IsCurledEdge = false;
            this.sysPanelToDate.Location = new System.Drawing.Point(664, 0);
            this.sysPanelToDate.Margin = new Padding(0);
            this.sysPanelToDate.Movable = false;
            this.sysPanelToDate.Name = "sysPanelToDate";
            this.sysPanelToDate.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.BorderColor.Default;
            this.sysPanelToDate.Size = new System.Drawing.Size(251, 72);
            this.sysPanelToDate.TabIndex = 5;
            this.dateTimePickerTo.CalendarFont = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.dateTimePickerTo.Dock = DockStyle.Fill;
            this.dateTimePickerTo.Enabled = false;
            this.dateTimePickerTo.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.dateTimePickerTo.Location = new System.Drawing.Point(0, 0);
            this.dateTimePickerTo.Margin = new Padding(10);
            this.dateTimePickerTo.Name = "dateTimePickerTo";
            this.dateTimePickerTo.Size = new System.Drawing.Size(251, 22);
            this.dateTimePickerTo.TabIndex = 8;
            this.sysPanelTo.Controls.Add(this.lblTo);
            this.sysPanelTo.Dock = DockStyle.Fill;
            this.sysPanelTo.DoubleBuffer = false;
            this.sysPanelTo.IsCurledEdge = false;
            this.sysPanelTo.Location = new System.Drawing.Point(603, 0);
            this.sysPanelTo.Margin = new Padding(0);
            this.sysPanelTo.Movable = false;
            this.sysPanelTo.Name = "sysPanelTo";
            this.sysPanelTo.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.BorderColor.Default;
            this.sysPanelTo.Size = new System.Drawing.Size(61, 72);
            this.sysPanelTo.TabIndex = 4;
            this.lblTo.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.lblTo.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblTo.Location = new System.Drawing.Point(0, 0);
            this.lblTo.Movable = false;
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(61, 22);
            this.lblTo.TabIndex = 0;
            this.lblTo.Text = "To :";
            this.lblTo.TextAlign = ContentAlignment.BottomCenter;
            this.lblTo.UseCompatibleTextRendering = true;
            this.sysPanelFromDate.Controls.Add(this.dateTimePickerFrom);
            this.sysPanelFromDate.Dock = DockStyle.Fill;
            this.sysPanelFromDate.DoubleBuffer = false;
            this.sysPanelFromDate.IsCurledEdge = false;
            this.sysPanelFromDate.Location = new System.Drawing.Point(338, 0);
            this.sysPanelFromDate.Margin = new Padding(0);
            this.sysPanelFromDate.Movable = false;
            this.sysPanelFromDate.Name = "sysPanelFromDate";
            this.sysPanelFromDate.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.BorderColor.Default;
            this.sysPanelFromDate.Size = new System.Drawing.Size(265, 72);
            this.sysPanelFromDate.TabIndex = 3;
            this.dateTimePickerFrom.CalendarFont = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.dateTimePickerFrom.Dock = DockStyle.Fill;
            this.dateTimePickerFrom.Enabled = false;
            this.dateTimePickerFrom.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.dateTimePickerFrom.Location = new System.Drawing.Point(0, 0);
            this.dateTimePickerFrom.Margin = new Padding(10);
            this.dateTimePickerFrom.Name = "dateTimePickerFrom";
            this.dateTimePickerFrom.Size = new System.Drawing.Size(265, 22);
            this.dateTimePickerFrom.TabIndex = 7;
            this.sysPanelFrom.Controls.Add(this.lblFrom);
            this.sysPanelFrom.Dock = DockStyle.Fill;
            this.sysPanelFrom.DoubleBuffer = false;
            this.sysPanelFrom.IsCurledEdge = false;
            this.sysPanelFrom.Location = new System.Drawing.Point(240, 0);
            this.sysPanelFrom.Margin = new Padding(0);
            this.sysPanelFrom.Movable = false;
            this.sysPanelFrom.Name = "sysPanelFrom";
            this.sysPanelFrom.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.BorderColor.Default;
            this.sysPanelFrom.Size = new System.Drawing.Size(98, 72);
            this.sysPanelFrom.TabIndex = 2;
            this.lblFrom.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.lblFrom.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblFrom.Location = new System.Drawing.Point(0, 0);
            this.lblFrom.Movable = false;
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(98, 22);
            this.lblFrom.TabIndex = 0;
            this.lblFrom.Text = "From : ";
            this.lblFrom.TextAlign = ContentAlignment.BottomCenter;
            this.lblFrom.UseCompatibleTextRendering = true;
            this.sysPanelListBx.Controls.Add(this.comboBxFilterType);
            this.sysPanelListBx.Dock = DockStyle.Fill;
            this.sysPanelListBx.DoubleBuffer = false;
            this.sysPanelListBx.IsCurledEdge = false;
            this.sysPanelListBx.Location = new System.Drawing.Point(71, 0);
            this.sysPanelListBx.Margin = new Padding(0);
            this.sysPanelListBx.Movable = false;
            this.sysPanelListBx.Name = "sysPanelListBx";
            this.sysPanelListBx.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.BorderColor.Default;
            this.sysPanelListBx.Size = new System.Drawing.Size(169, 72);
            this.sysPanelListBx.TabIndex = 1;
            this.comboBxFilterType.Dock = DockStyle.Fill;
            this.comboBxFilterType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBxFilterType.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.comboBxFilterType.FormattingEnabled = true;
            this.comboBxFilterType.Location = new System.Drawing.Point(0, 0);
            this.comboBxFilterType.Margin = new Padding(10);
            this.comboBxFilterType.Name = "comboBxFilterType";
            this.comboBxFilterType.Size = new System.Drawing.Size(169, 21);
            this.comboBxFilterType.TabIndex = 10;
            this.comboBxFilterType.SelectedIndexChanged += new System.EventHandler(this.comboBxFilterType_SelectedIndexChanged);
            this.sysPanelDate.Controls.Add(this.lblDate);
            this.sysPanelDate.Dock = DockStyle.Fill;
            this.sysPanelDate.DoubleBuffer = false;
            this.sysPanelDate.IsCurledEdge = false;
            this.sysPanelDate.Location = new System.Drawing.Point(0, 0);
            this.sysPanelDate.Margin = new Padding(0);
            this.sysPanelDate.Movable = false;
            this.sysPanelDate.Name = "sysPanelDate";
            this.sysPanelDate.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.BorderColor.Default;
            this.sysPanelDate.Size = new System.Drawing.Size(71, 72);
            this.sysPanelDate.TabIndex = 0;
            this.lblDate.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.lblDate.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblDate.Location = new System.Drawing.Point(0, 0);
            this.lblDate.Movable = false;
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(64, 22);
            this.lblDate.TabIndex = 0;
            this.lblDate.Text = "On";
            this.lblDate.TextAlign = ContentAlignment.BottomCenter;
            this.lblDate.UseCompatibleTextRendering = true;
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToResizeRows = false;
            this.dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView.BackgroundColor = Color.White;
            this.dataGridView.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
            DataGridViewCellStyle style = new DataGridViewCellStyle {
                Alignment = DataGridViewContentAlignment.MiddleLeft,
                BackColor = Color.AliceBlue,
                Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0),
                ForeColor = SystemColors.WindowText,
                SelectionBackColor = SystemColors.Highlight,
                SelectionForeColor = SystemColors.HighlightText,
                WrapMode = DataGridViewTriState.True
            };
            this.dataGridView.ColumnHeadersDefaultCellStyle = style;
            this.dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.DeletedDTColumnName = "";
            this.dataGridView.Dock = DockStyle.Fill;
            this.dataGridView.EnableHeadersVisualStyles = false;
            this.dataGridView.GridColor = Color.FromArgb(190, 218, 255);
            this.dataGridView.IsMainTainDeletedProperty = false;
            this.dataGridView.IsMainTainUnReadProperty = false;
            this.dataGridView.Location = new System.Drawing.Point(3, 142);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.PagingSize = 0;
            this.dataGridView.ReadDTColumnName = "";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.RowTemplate.Height = 24;
            this.dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView.Size = new System.Drawing.Size(913, 223);
            this.dataGridView.TabIndex = 3;
            this.dataGridView.VirtualMode = true;
            this.dataGridView.MouseClick += new MouseEventHandler(this.dataGridView_MouseClick);
            this.dataGridView.RowsAdded += new DataGridViewRowsAddedEventHandler(this.dataGridView_RowsAdded);
            this.dataGridView.CellClick += new DataGridViewCellEventHandler(this.dataGridView_CellClick_1);
            this.sysTableLayoutPanelMiddleTop.BackColor = Color.White;
            this.sysTableLayoutPanelMiddleTop.ColumnCount = 5;
            this.sysTableLayoutPanelMiddleTop.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 7.407407f));
            this.sysTableLayoutPanelMiddleTop.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 52.83224f));
            this.sysTableLayoutPanelMiddleTop.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 5.337691f));
            this.sysTableLayoutPanelMiddleTop.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 7.189543f));
            this.sysTableLayoutPanelMiddleTop.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 27.23312f));
            this.sysTableLayoutPanelMiddleTop.Controls.Add(this.sysPanelRightMiddle, 1, 0);
            this.sysTableLayoutPanelMiddleTop.Controls.Add(this.sysPanelSearchBtn, 3, 0);
            this.sysTableLayoutPanelMiddleTop.Dock = DockStyle.Fill;
            this.sysTableLayoutPanelMiddleTop.Location = new System.Drawing.Point(0, 89);
            this.sysTableLayoutPanelMiddleTop.Margin = new Padding(0);
            this.sysTableLayoutPanelMiddleTop.Name = "sysTableLayoutPanelMiddleTop";
            this.sysTableLayoutPanelMiddleTop.RowCount = 1;
            this.sysTableLayoutPanelMiddleTop.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            this.sysTableLayoutPanelMiddleTop.Size = new System.Drawing.Size(919, 50);
            this.sysTableLayoutPanelMiddleTop.TabIndex = 4;
            this.sysPanelRightMiddle.BackColor = Color.White;
            this.sysPanelRightMiddle.Controls.Add(this.txtBxSearch);
            this.sysPanelRightMiddle.Dock = DockStyle.Fill;
            this.sysPanelRightMiddle.DoubleBuffer = false;
            this.sysPanelRightMiddle.IsCurledEdge = false;
            this.sysPanelRightMiddle.Location = new System.Drawing.Point(68, 0);
            this.sysPanelRightMiddle.Margin = new Padding(0);
            this.sysPanelRightMiddle.Movable = false;
            this.sysPanelRightMiddle.Name = "sysPanelRightMiddle";
            this.sysPanelRightMiddle.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.BorderColor.Default;
            this.sysPanelRightMiddle.Size = new System.Drawing.Size(485, 50);
            this.sysPanelRightMiddle.TabIndex = 2;
            this.txtBxSearch.Dock = DockStyle.Bottom;
            this.txtBxSearch.Enabled = false;
            this.txtBxSearch.Font = new Font("Segoe UI", 8.25f, FontStyle.Italic, GraphicsUnit.Point, 0);
            this.txtBxSearch.Location = new System.Drawing.Point(0, 28);
            this.txtBxSearch.Margin = new Padding(10);
            this.txtBxSearch.Name = "txtBxSearch";
            this.txtBxSearch.Size = new System.Drawing.Size(485, 22);
            this.txtBxSearch.TabIndex = 0;
            this.txtBxSearch.Click += new System.EventHandler(this.txtBxSearch_Click);
            this.txtBxSearch.Enter += new System.EventHandler(this.txtBxSearch_Click);
            this.sysPanelSearchBtn.Controls.Add(this.btnSearch);
            this.sysPanelSearchBtn.Dock = DockStyle.Fill;
            this.sysPanelSearchBtn.DoubleBuffer = false;
            this.sysPanelSearchBtn.IsCurledEdge = false;
            this.sysPanelSearchBtn.Location = new System.Drawing.Point(602, 0);
            this.sysPanelSearchBtn.Margin = new Padding(0);
            this.sysPanelSearchBtn.Movable = false;
            this.sysPanelSearchBtn.Name = "sysPanelSearchBtn";
            this.sysPanelSearchBtn.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.BorderColor.Default;
            this.sysPanelSearchBtn.Size = new System.Drawing.Size(66, 50);
            this.sysPanelSearchBtn.TabIndex = 3;
            this.btnSearch.Anchor = AnchorStyles.Bottom | AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top;
            this.btnSearch.Font = new Font("Verdana", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.btnSearch.Image = TORTEZA.FileSystemUIComponent.Properties.Resources.scan;
            this.btnSearch.Location = new System.Drawing.Point(0, 0);
            this.btnSearch.Margin = new Padding(0);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(66, 50);
            this.btnSearch.TabIndex = 1;
            this.btnSearch.TextAlign = ContentAlignment.MiddleLeft;
            this.btnSearch.UseCompatibleTextRendering = true;
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            this.tbcntrlSearchProperties.Controls.Add(this.tbpgProperties);
            this.tbcntrlSearchProperties.Dock = DockStyle.Fill;
            this.tbcntrlSearchProperties.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.tbcntrlSearchProperties.Location = new System.Drawing.Point(0, 0);
            this.tbcntrlSearchProperties.Margin = new Padding(0);
            this.tbcntrlSearchProperties.Name = "tbcntrlSearchProperties";
            this.tbcntrlSearchProperties.SelectedIndex = 0;
            this.tbcntrlSearchProperties.Size = new System.Drawing.Size(919, 389);
            this.tbcntrlSearchProperties.TabIndex = 0;
            this.tbpgProperties.Controls.Add(this.pnlProperties);
            this.tbpgProperties.Location = new System.Drawing.Point(4, 22);
            this.tbpgProperties.Name = "tbpgProperties";
            this.tbpgProperties.Padding = new Padding(3);
            this.tbpgProperties.Size = new System.Drawing.Size(911, 363);
            this.tbpgProperties.TabIndex = 0;
            this.tbpgProperties.Text = "Properties";
            this.tbpgProperties.UseVisualStyleBackColor = true;
            this.pnlProperties.Controls.Add(this.prptyFileInfo);
            this.pnlProperties.Dock = DockStyle.Fill;
            this.pnlProperties.DoubleBuffer = false;
            this.pnlProperties.IsCurledEdge = false;
            this.pnlProperties.Location = new System.Drawing.Point(3, 3);
            this.pnlProperties.Margin = new Padding(0);
            this.pnlProperties.Movable = false;
            this.pnlProperties.Name = "pnlProperties";
            this.pnlProperties.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.BorderColor.Default;
            this.pnlProperties.Size = new System.Drawing.Size(905, 357);
            this.pnlProperties.TabIndex = 0;
            this.prptyFileInfo.Dock = DockStyle.Fill;
            this.prptyFileInfo.HelpVisible = false;
            this.prptyFileInfo.Location = new System.Drawing.Point(0, 0);
            this.prptyFileInfo.Margin = new Padding(0);
            this.prptyFileInfo.Name = "prptyFileInfo";
            this.prptyFileInfo.Size = new System.Drawing.Size(905, 357);
            this.prptyFileInfo.TabIndex = 0;
            this.prptyFileInfo.ToolbarVisible = false;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.nonFlickerSplitContainer);
            base.Margin = new Padding(0);
            base.Name = "SearchUsrCntrl";
            base.Size = new System.Drawing.Size(921, 765);
            this.nonFlickerSplitContainer.Panel1.ResumeLayout(false);
            this.nonFlickerSplitContainer.Panel2.ResumeLayout(false);
            this.nonFlickerSplitContainer.ResumeLayout(false);
            this.tblLayoutPnlTop.ResumeLayout(false);
            this.tblLayoutPnlTop.PerformLayout();
            this.panelSearchInput.ResumeLayout(false);
            this.groupBoxDateFilter.ResumeLayout(false);
            this.sysTableLayoutPanelGroupbx.ResumeLayout(false);
            this.sysPanelToDate.ResumeLayout(false);
            this.sysPanelTo.ResumeLayout(false);
            this.sysPanelFromDate.ResumeLayout(false);
            this.sysPanelFrom.ResumeLayout(false);
            this.sysPanelListBx.ResumeLayout(false);
            this.sysPanelDate.ResumeLayout(false);
            ((ISupportInitialize)this.dataGridView).EndInit();
            this.sysTableLayoutPanelMiddleTop.ResumeLayout(false);
            this.sysPanelRightMiddle.ResumeLayout(false);
            this.sysPanelRightMiddle.PerformLayout();
            this.sysPanelSearchBtn.ResumeLayout(false);
            this.tbcntrlSearchProperties.ResumeLayout(false);
            this.tbpgProperties.ResumeLayout(false);
            this.pnlProperties.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Removes the time of day, for example 14:30 on a date gives 00:00 on that date; on any
        /// exception the input is returned unchanged.
        /// </summary>
        private DateTime RoundDate(DateTime p_dtToRound)
        {
            try
            {
                TimeSpan span = p_dtToRound.TimeOfDay;
                p_dtToRound = p_dtToRound.Subtract(span);
            }
            catch (System.Exception)
            {
            }
            return p_dtToRound;
        }

        /// <summary>
        /// Each call adds one more subscription, so every call must be paired with
        /// UnregisterChkBxEvent or the handler runs several times per change.
        /// </summary>
        private void registerChkBxEvent()
        {
            this.m_objChkBox.CheckedChanged += new System.EventHandler(this.m_objChkBox_CheckedChanged);
        }

        /// <summary>
        /// Writes the message and then the stack trace as two separate error entries; a null
        /// exception writes nothing.
        /// </summary>
        private void LogError(System.Exception p_objExc)
        {
            if (null != p_objExc)
            {
                Common.LogFile.Error(p_objExc.Message);
                Common.LogFile.Error(p_objExc.StackTrace);
            }
        }

        /// <summary>
        /// Spreads the header check box state to every row through SetCheckedStatus.
        /// </summary>
        private void m_objChkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                this.SetCheckedStatus(this.m_objChkBox.Checked);
            }
            catch (System.Exception exception)
            {
                this.LogError(exception);
            }
        }

        /// <summary>
        /// Turns a Helper extract request into one of this control's events; the out path starts
        /// empty, and stays empty when no branch runs or an exception is logged.
        /// </summary>
        private void m_objHelper_eExtractFile(Common.ExtractFileParams p_objExtractParams, out string p_ExtractedFilePath)
        {
            p_ExtractedFilePath = string.Empty;
            bool blMailfile = false;
            try
            {
                // A partial request goes to eExtractPartialFile when it has subscribers, even if
                // the extract-and-preview flag is also set.
                if ((this.eExtractPartialFile != null) && p_objExtractParams.blIsPartial)
                {
                    this.eExtractPartialFile(p_objExtractParams.objFileID, p_objExtractParams.strFileName, out p_ExtractedFilePath, true);
                }
                else if ((this.eExtractFile != null) && p_objExtractParams.blExtractAndPreview)
                {
                    this.eExtractFile(p_objExtractParams, out p_ExtractedFilePath);
                }
                else if (((p_objExtractParams != null) && !string.IsNullOrEmpty(p_objExtractParams.strFileName)) && (((!p_objExtractParams.strFileName.Contains(".") && (string.IsNullOrEmpty(p_ExtractedFilePath) || !p_objExtractParams.blExtractAndPreview)) && (null != this.eExtractFile))))
                {
                    this.eExtractFile(p_objExtractParams, out p_ExtractedFilePath);
                    blMailfile = this.m_objFSUIComponentPresenter.objViewModelManager.IsMBOXFile(p_ExtractedFilePath);
                }
            }
            catch (System.Exception exception)
            {
                this.LogError(exception);
            }
        }

        /// <summary>
        /// Writes the status into the check column of every cached row, then mirrors it on the
        /// header box only when at least one row exists.
        /// </summary>
        internal void SetCheckedStatus(bool p_bStatus)
        {
            try
            {
                for (int i = 0; i < this.dataGridView.m_dtCacheSource.Rows.Count; i++)
                {
                    // The check column is the one named by a single space; if it is missing, no
                    // row is changed.
                    if (this.dataGridView.m_dtCacheSource.Columns.Contains(" "))
                    {
                        this.dataGridView.m_dtCacheSource.Rows[i][" "] = p_bStatus;
                    }
                }
                if (this.dataGridView.m_dtCacheSource.Rows.Count > 0)
                {
                    // Setting the same value the header already has does not raise CheckedChanged
                    // again, so calling this from the header handler does not loop.
                    this.m_objChkBox.Checked = p_bStatus;
                }
                this.dataGridView.Update();
                this.dataGridView.Refresh();
            }
            catch (System.Exception exception)
            {
                this.LogError(exception);
            }
        }

        /// <summary>
        /// Fallback preview for the clicked row: e-mail files fill and show the mail data view, and
        /// anything else shows the no-preview image.
        /// </summary>
        private void PreviewSelRows(DataGridViewRow p_Row)
        {
            try
            {
                string strFileNodeNumber = (string) p_Row.Cells["File_ID"].Value;
                // A missing "Reader ID" cell is ignored, which leaves m_strReaderID holding the
                // value from the last row that had one.
                try
                {
                    this.m_strReaderID = (string) p_Row.Cells["Reader ID"].Value;
                }
                catch
                {
                }
                FileID l_SysFileID = new FileID();
                string path = null;
                // File_ID is stored as text; Convert.ToInt64 throws on text that is not a number,
                // and the outer catch logs it.
                l_SysFileID.FileNodeNumber = System.Convert.ToInt64(strFileNodeNumber);
                if (this.m_objFSUIComponentPresenter.IsEMailFile(this.m_objFSUIComponentPresenter.GetFileNameFromID(l_SysFileID, this.m_strReaderID)))
                {
                    this.m_objFSUIComponentPresenter.SetMailDataView(ref this.m_objFileDataView, l_SysFileID, this.m_strReaderID);
                    this.m_objFileDataView.Visible = true;
                    this.m_objFileDataView.Dock = DockStyle.Fill;
                    this.m_objFileDataView.m_strReaderID = this.m_strReaderID;
                }
                else
                {
                    // The image path is built from the executing assembly's folder, for example a
                    // folder holding the assembly gives that folder, then "Images", then
                    // Common.NoPrevAvailImageName.
                    path = Assembly.GetExecutingAssembly().Location;
                    path = path.Substring(0, path.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
                    path = path + System.IO.Path.DirectorySeparatorChar + "Images" + System.IO.Path.DirectorySeparatorChar + Common.NoPrevAvailImageName;
                    this.ShowImage(path);
                }
                this.Refresh();
                Application.DoEvents();
            }
            catch (System.Exception exception)
            {
                this.LogError(exception);
            }
        }

        /// <summary>
        /// Sets the header box without raising its handler, so the rows keep their own values; used
        /// to mirror row state on the header from outside.
        /// </summary>
        internal void SetTopCheckBoxstatus(bool p_bStatus)
        {
            try
            {
                this.m_objChkBox.CheckedChanged -= new System.EventHandler(this.m_objChkBox_CheckedChanged);
                this.m_objChkBox.Checked = p_bStatus;
                this.m_objChkBox.CheckedChanged += new System.EventHandler(this.m_objChkBox_CheckedChanged);
            }
            catch (System.Exception exception)
            {
                this.LogError(exception);
            }
        }

        /// <summary>
        /// Hides the mail view and puts the image file behind Panel2. The new image is assigned
        /// before the old one is disposed, so the panel never holds a disposed image.
        /// </summary>
        internal void ShowImage(string p_strPath)
        {
            this.m_objFileDataView.Visible = false;
            System.Drawing.Image l_objOldImage = this.nonFlickerSplitContainer.Panel2.BackgroundImage;
            this.nonFlickerSplitContainer.Panel2.BackgroundImage = System.Drawing.Image.FromFile(p_strPath);
            if (null != l_objOldImage)
                l_objOldImage.Dispose();
        }

        /// <summary>
        /// Looks up the file for a grid row and shows its Helper-built properties in the property
        /// grid.
        /// </summary>
        private void ShowProperties(DataGridViewRow Row)
        {
            FileID sysFileID;
            sysFileID = new FileID();
            string fileID = (string)Row.Cells["File_ID"].Value;
            SysDataGridView dataGridView = (SysDataGridView)Row.DataGridView;
            string readerId = null;
            DataTable dataTable = dataGridView.m_dtCacheSource;
            // The reader id is read from the cache row at the grid row's index, which relies on
            // grid rows and cache rows sharing the same order; without the column it stays null.
            if (dataTable.Columns.Contains("Reader ID"))
                readerId = dataTable.Rows[Row.Index]["Reader ID"].ToString();
            sysFileID.FileNodeNumber = System.Convert.ToInt64(fileID);
            SysFile sysFile = m_objFSUIComponentPresenter.GetFileFromID(sysFileID, readerId);
            CustomPropertyGridClass fileProperties = m_objHelper.GetProperties(Row, sysFile);
            tbcntrlSearchProperties.Visible = true;
            prptyFileInfo.Visible = true;
            prptyFileInfo.SelectedObject = fileProperties;
            prptyFileInfo.CommandsVisibleIfAvailable = true;
            prptyFileInfo.Refresh();
        }

        private void sysCheckBoxSearchText_CheckedChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Removes one subscription; together with registerChkBxEvent it brackets changes to the
        /// header box made in code.
        /// </summary>
        private void UnregisterChkBxEvent()
        {
            this.m_objChkBox.CheckedChanged -= new System.EventHandler(this.m_objChkBox_CheckedChanged);
        }

        /// <summary>
        /// Called after a search with results: resets the uncheck counter, checks the header box
        /// (whose handler marks all rows) and lets Helper finish the binding before redrawing.
        /// </summary>
        internal void UpdateDataGrid()
        {
            try
            {
                this.m_iUncheckCount = 0;
                this.m_objChkBox.Checked = true;
                this.m_objHelper.DataBindingComplete(ref this.dataGridView);
                this.dataGridView.UpdateSysGridView();
            }
            catch (System.Exception exception)
            {
                this.LogError(exception);
            }
        }

        /// <summary>
        /// Keeps m_iUncheckCount and the header box in step with clicks on the check column (index
        /// 0), with the header handler detached so rows are not overwritten.
        /// </summary>
        private void dataGridView_CellClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == 0)
                {
                    this.UnregisterChkBxEvent();
                    // A true cell lowers the count and a false cell raises it; for example,
                    // starting at 0, a click read as false gives 1 and unchecks the header, and a
                    // later click read as true brings it back to 0.
                    if ((bool)this.dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value)
                    {
                        this.m_iUncheckCount--;
                    }
                    else
                    {
                        this.m_iUncheckCount++;
                    }
                    // At zero the header takes the clicked cell's value; above zero it is always
                    // unchecked.
                    if (this.m_iUncheckCount == 0)
                    {
                        this.m_objChkBox.Checked = (bool)this.dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                    }
                    if (this.m_iUncheckCount > 0)
                    {
                        this.m_objChkBox.Checked = false;
                    }
                    this.registerChkBxEvent();
                }
            }
            catch (System.Exception exception)
            {
                this.LogError(exception);
            }
        }

        /// <summary>
        /// Re-checks the header box, which with its handler attached marks every row, then lets
        /// Helper adjust the newly bound grid.
        /// </summary>
        private void dataGridView_DataBindingComplete(object sender, System.Windows.Forms.DataGridViewBindingCompleteEventArgs e)
        {
            try
            {
                this.m_objChkBox.Checked = true;
                this.m_objHelper.DataBindingComplete(ref this.dataGridView);
            }
            catch (System.Exception exception)
            {
                this.LogError(exception);
            }
        }

        /// <summary>
        /// Fires per added block; only the block starting at row 0 fills the property grid, so the
        /// first result's properties appear right after a search.
        /// </summary>
        private void dataGridView_RowsAdded(object sender, System.Windows.Forms.DataGridViewRowsAddedEventArgs e)
        {
            try
            {
                if (e.RowIndex == 0)
                {
                    DataGridViewRow row = this.dataGridView.Rows[e.RowIndex];
                    this.ShowProperties(row);
                }
            }
            catch (System.Exception exception)
            {
                this.LogError(exception);
            }
        }

        /// <summary>
        /// Reacts only when the changed state is Selected and previews through Helper with true,
        /// where the cell-click path passes false.
        /// </summary>
        private void dataGridView_RowStateChanged(object sender, System.Windows.Forms.DataGridViewRowStateChangedEventArgs e)
        {
            try
            {
                if (e.StateChanged == DataGridViewElementStates.Selected)
                {
                    this.m_objHelper.PreviewSelRows(e.Row, true);
                }
            }
            catch (System.Exception exception)
            {
                this.LogError(exception);
            }
        }

        private void sysPanelRightMiddle_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
        }

        /// <summary>
        /// Wired to both Click and Enter; the first time it clears the placeholder and switches
        /// from the italic placeholder font to regular Verdana.
        /// </summary>
        private void txtBxSearch_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!this.m_bDefaultTextChanged)
                {
                    this.txtBxSearch.Text = string.Empty;
                    this.m_bDefaultTextChanged = true;
                    this.txtBxSearch.Font = new Font("Verdana", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
                }
            }
            catch (System.Exception exception)
            {
                this.LogError(exception);
            }
        }

        /// <summary>
        /// Hides the mail view so a new search does not show a preview from the previous results.
        /// </summary>
        private void InitializeViewControl()
        {
            this.m_objFileDataView.Visible = false;
        }

        /// <summary>
        /// A right click builds a new one-item context menu at the cursor; its "Save" item saves
        /// the checked rows through f_ToolStrpMnuItm_Click.
        /// </summary>
        private void dataGridView_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                ContextMenuStrip lContextMenu = new ContextMenuStrip();
                ToolStripMenuItem lToolStrpMnuItm = new ToolStripMenuItem("Save");
                lToolStrpMnuItm.Image = TORTEZA.FileSystemUIComponent.Properties.Resources.extract_16;
                lToolStrpMnuItm.Click += new EventHandler(f_ToolStrpMnuItm_Click);
                lContextMenu.Items.AddRange(new ToolStripItem[] { lToolStrpMnuItm });
                // Disposal is queued with BeginInvoke so the menu is not disposed while its own
                // Closed event is still being raised.
                lContextMenu.Closed += (s, a) => this.BeginInvoke(new MethodInvoker(lContextMenu.Dispose));
                lContextMenu.Show(Control.MousePosition.X, Control.MousePosition.Y);
            }
        }

        /// <summary>
        /// Clicks outside the properties column show the row's properties; clicks in it open the
        /// mail view for MBOX files or fall back to Helper and then the local preview.
        /// </summary>
        private void dataGridView_CellClick_1(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                DataGridViewRow l_singleRow = this.dataGridView.Rows[e.RowIndex];
                bool l_blIsPropertyView = false;
                if (e.ColumnIndex != (int)Column.Col_Properties)
                {
                    this.ShowProperties(l_singleRow);
                }
                else
                {
                    string l_strExtractedFilePath;
                    string l_strFileName = (string)l_singleRow.Cells["Name"].Value;
                    // Evaluated left to right: .emlx names skip Helper's MBOX test, and the
                    // running-process check happens only for files Helper reports as MBOX, which
                    // also supplies the extracted path.
                    if ((e.ColumnIndex == (int)Column.Col_Properties) && (!l_strFileName.EndsWith(".emlx", StringComparison.OrdinalIgnoreCase)
                        && this.m_objHelper.IsMBOXFile(l_singleRow, out l_strExtractedFilePath) && (!CheckIfAppRunning())))
                    {
                        FileID l_objFileID = new FileID();
                        string l_strFileID = (string)l_singleRow.Cells["File_ID"].Value;
                        SysDataGridView l_DataGridView = (SysDataGridView)l_singleRow.DataGridView;
                        string l_strReaderID = null;
                        DataTable l_loDataSrc = l_DataGridView.m_dtCacheSource;
                        if (l_loDataSrc.Columns.Contains("Reader ID"))
                        {
                            l_strReaderID = l_loDataSrc.Rows[l_singleRow.Index]["Reader ID"].ToString();
                        }
                        l_objFileID.FileNodeNumber = System.Convert.ToInt64(l_strFileID);
                        SysFile lsysFile = m_objFSUIComponentPresenter.GetFileFromID(l_objFileID, l_strReaderID);

                        this.m_objFSUIComponentPresenter.MailFileViewClick(lsysFile, l_strReaderID, l_strExtractedFilePath);
                    }
                    else if (!this.m_objHelper.PreviewSelRows(l_singleRow, l_blIsPropertyView))
                    {
                        this.PreviewSelRows(l_singleRow);
                    }
                }
            }
            catch (System.Exception exception)
            {
                this.LogError(exception);
            }
        }

        /// <summary>
        /// Alerts when no row is selected or Helper returns null; otherwise passes the selected ids
        /// to the presenter for extraction.
        /// </summary>
        private void f_ToolStrpMnuItm_Click(object sender, EventArgs e)
        {
            System.Collections.ArrayList l_loSelRowsIds = null;
            l_loSelRowsIds = m_objHelper.getSelectedIds(ref dataGridView);
            if (null == l_loSelRowsIds || 0 == l_loSelRowsIds.Count)
            {
                SysUtil.ShowAlert(Common.AppSettings.Company, Common.AppSettings.Product, Common.Message.FILESYSTEMUICOMPONENT_EXPORT_SELECT_FILES, GalneVan.Tools.Choice.Ok, GalneVan.Tools.IconType.Information);
                return;
            }
            m_objFSUIComponentPresenter.ExtractFiles(l_loSelRowsIds);
        }

        #region variables

        /// <summary>
        /// Signature of eExtractFile: the handler receives the request and returns the extracted
        /// path through the out parameter.
        /// </summary>
        internal delegate void extractFileHandler(Common.ExtractFileParams p_objParams, out string p_ExtractedFilePath);

        /// <summary>
        /// Signature of eExtractPartialFile: the file id and name in, the extracted path out, plus
        /// a partial flag.
        /// </summary>
        internal delegate void extractPartFileHandler(FileID p_objSysFileID, string p_FileName, out string p_ExtractedFilePath, bool p_blIsPartial);

        private System.ComponentModel.IContainer components;

        internal System.Data.DataTable m_dtTblSearch;

        private Helper m_objHelper;

        /// <summary>
        /// Header check box placed on the grid by Helper; its CheckedChanged handler writes its
        /// state into every cached row.
        /// </summary>
        private System.Windows.Forms.CheckBox m_objChkBox;

        /// <summary>
        /// Row check clicks net of each other; zero means the header box may follow the clicked
        /// value, and above zero keeps it unchecked.
        /// </summary>
        private int m_iUncheckCount;

        /// <summary>
        /// False while the placeholder text is showing; once set, the text box is never cleared
        /// again on click or search.
        /// </summary>
        private bool m_bDefaultTextChanged;

        /// <summary>
        /// Reset to zero by btnSearch_Click before ProcessSearch and compared with zero afterwards
        /// to choose between filling the grid and the empty-result alert.
        /// </summary>
        internal int m_intSearchResults;
        private NonFlickerSplitContainer nonFlickerSplitContainer;
        private TableLayoutPanel tblLayoutPnlTop;
        private Panel panelSearchInput;
        private Button btnSearch;
        private TextBox txtBxSearch;
        private SysPropertyGridView dataGridView;
        private SysTableLayoutPanel sysTableLayoutPanelMiddleTop;
        private SysPanel sysPanelRightMiddle;
        private SysGroupBox groupBoxDateFilter;
        private SysTableLayoutPanel sysTableLayoutPanelGroupbx;
        private DateTimePicker dateTimePickerFrom;
        private ComboBox comboBxFilterType;
        private SysPanel sysPanelDate;
        private SysPanel sysPanelListBx;
        private SysPanel sysPanelToDate;
        private SysPanel sysPanelTo;
        private SysPanel sysPanelFromDate;
        private SysPanel sysPanelFrom;
        private DateTimePicker dateTimePickerTo;
        private SysLabel lblDate;
        private SysLabel lblFrom;
        private SysLabel lblTo;
        private SysPanel sysPanelSearchBtn;
        private TabControl tbcntrlSearchProperties;
        private TabPage tbpgProperties;
        private SysPanel pnlProperties;
        private PropertyGrid prptyFileInfo;

        private FileSystemUIComponentPresenter m_objFSUIComponentPresenter;

        private MailFileDataView m_objFileDataView;

        /// <summary>
        /// Files table set up by Helper and given to the grid as its virtual data source.
        /// </summary>
        internal DataTable m_filesData;

        /// <summary>
        /// Reader id of the last row previewed by PreviewSelRows, also copied onto the mail data
        /// view.
        /// </summary>
        internal string m_strReaderID;
        #endregion variables
    }
}
