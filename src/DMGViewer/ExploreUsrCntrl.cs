using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using TORTEZA.FileSystemItems;
using static TORTEZA.FileSystemUIComponent.Common;
using Message = TORTEZA.FileSystemUIComponent.Common.Message;
using GalneVan.Tools;
using GalneVan.Tools.SysDataGridView;
using TORTEZA.SysMessaging;
using TORTEZA.SysLocalComponent;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace TORTEZA.FileSystemUIComponent
{
    /// <summary>
    /// Exploration user control, used to list exploration results
    /// eof performing search operation
    /// </summary>
    public partial class ExploreUsrCntrl : UserControl
    {
        /// <summary>
        /// Instance of helper class that have 
        /// methods for different tasks related to 
        /// user interface
        /// </summary>
        private Helper m_objHelper;

        /// <summary>
        /// Checkbox control, used to select all the rows displayed
        /// on the grid
        /// </summary>
        private CheckBox m_objChkBox;

        /// <summary>
        /// Unchecked status count
        /// </summary>
        private int m_iUncheckCount;

        // This is an instance of the filesystem presenter.
        private FileSystemUIComponentPresenter m_objFSUIComponentPresenter;

        // This is the instance of MailFileDataView widget
        /// <summary>
        /// used to display preview of selected mail
        /// </summary>
        private MailFileDataView m_objFileDataView;

        /// <summary>
        /// Reader ID, if set, will be used to open 
        /// read only MSOutlook on double click of row
        /// </summary>
        internal string m_strReaderID;


        /// <summary>
        /// DataTable , can be used to set query results
        /// for grid records, else for searching service load is called
        /// </summary>
        internal DataTable m_filesData;

        /// <summary>
        /// Delegate event, used to inform parent
        /// about any changes done in checkboxes on
        /// results grid
        /// </summary>
        internal event SetTreeNodeState eSetNodeState;
        /// <summary>
        /// Eventhandler , used to extract file in temp
        /// when preview rows is invoked
        /// </summary>
        internal event extractFileHandler eExtractFile;

        /// <summary>
        /// Delegate, used to set checked status
        /// for checked box on grid control
        /// </summary>
        /// <param name="p_bChecked"></param>
        internal delegate void SetTreeNodeState(bool p_bChecked);

        /// <summary>
        /// Delegate used for passing file
        /// extract request to parent module
        /// </summary>
        /// <param name="p_objSysFileID"></param>
        /// <param name="p_FileName"></param>
        /// <param name="p_ExtractedFilePath"></param>
        internal delegate void extractFileHandler(FileID p_objSysFileID, string p_FileName, out string p_ExtractedFilePath);
        internal delegate void extractPartFileHandler(FileID p_objSysFileID, string p_FileName, out string p_ExtractedFilePath,bool p_blIsPartial);

        /// <summary>
        /// This is raised only for requests flagged partial. It takes precedence over eExtractFile.
        /// </summary>
        internal event extractPartFileHandler eExtractPartialFile;
        /// <summary>
        /// Construtor defination
        /// </summary>
        public ExploreUsrCntrl()
        {
            InitializeComponent();

            //instatianting the helper class
            m_objHelper = new Helper();

            /// register helper event, when helper wishes to extract 
            /// files directly from read only disk image
            m_objHelper.eExtractFile += new Helper.extractFileHandler(m_objHelper_eExtractFile);

            //initializing the table source to size 0
            m_objHelper.initFilesTable(ref m_filesData);

            //finally adding columns to datagrid
            m_objHelper.AddColsToDataGrid(ref dataGridView);

            //adding data source to grid
            dataGridView.SetVirtualDataSource(m_filesData);

            //update grid
            dataGridView.UpdateSysGridView();

            //set grid properties
            dataGridView.IsMainTainUnReadProperty = false;
            // Deleted rows are marked using the column named in the settings.
            dataGridView.IsMainTainDeletedProperty = true;
            dataGridView.DeletedDTColumnName = AppSettings.DeletedField.Name;

            //register check box event
            m_objChkBox = new CheckBox();
            // The box must exist before the helper adds it to the grid. It is wired first so the
            // helper receives a box that already reacts to changes.
            registerChkBxEvent();

            //adding check box
            m_objHelper.addCheckBox(ref m_objChkBox, ref dataGridView);

            //adding the mail file view beside the grid
            m_objFileDataView = new MailFileDataView();
            nonFlickerSplitContainer.Panel2.Controls.Add(m_objFileDataView);
            m_objFileDataView.Dock = DockStyle.Fill;
            // The view starts hidden until a row is previewed.
            m_objFileDataView.Visible = false;

            //any UI settings that are configurable through 
            //config files will be configured here
            m_objHelper.DataBindingComplete(ref dataGridView);

            //initialize the filesystem ui component presenter
            m_objFSUIComponentPresenter = FileSystemUIComponentPresenter.GetPresenterInstance();
            // The properties tab and the mail view both fill Panel2, and visibility decides which
            // one shows. While both are hidden, the panel's background image is seen.
            this.nonFlickerSplitContainer.Panel2.Controls.Add(this.tbcntrlProperties);
            this.nonFlickerSplitContainer.Panel2.BackgroundImageLayout = ImageLayout.Stretch;
            this.tbcntrlProperties.Dock = DockStyle.Fill;
            this.tbcntrlProperties.Visible = false;
     
        }

        /// <summary>
        /// Delegate, used to extract data
        /// from read only disk image into temporary locations 
        /// once needed
        /// </summary>
        /// <param name="p_objExtractParams"></param>
        /// <param name="p_ExtractedFilePath"></param>
        ///    
        void m_objHelper_eExtractFile(ExtractFileParams p_objExtractParams, out string p_ExtractedFilePath)
        {
            // The out value must be set on every path. It stays empty when no branch runs or when
            // the handler throws.
            p_ExtractedFilePath = string.Empty;
            bool blMailfile = false;
            try
            {
                // Branch order matters. A partial request wins when a partial handler exists, then
                // a preview request. Otherwise only names without a dot are extracted, and only
                // when eExtractFile has a subscriber.
                if (null != eExtractPartialFile && p_objExtractParams.blIsPartial)
                {
                    eExtractPartialFile(p_objExtractParams.objFileID, p_objExtractParams.strFileName, out p_ExtractedFilePath, true);
                }
                else if (null != eExtractFile && p_objExtractParams.blExtractAndPreview)
                {
                    eExtractFile(p_objExtractParams.objFileID, p_objExtractParams.strFileName, out p_ExtractedFilePath);
                }
                else if (null != p_objExtractParams && !string.IsNullOrEmpty(p_objExtractParams.strFileName)
                    && !p_objExtractParams.strFileName.Contains(".")
                    && (string.IsNullOrEmpty(p_ExtractedFilePath) || !p_objExtractParams.blExtractAndPreview)
                    && null != eExtractFile)
                {
                    // Only reached when blExtractAndPreview is false. The extracted path is then
                    // tested for MBOX format.
                    eExtractFile(p_objExtractParams.objFileID, p_objExtractParams.strFileName, out p_ExtractedFilePath);
                    blMailfile = m_objFSUIComponentPresenter.objViewModelManager.IsMBOXFile(p_ExtractedFilePath);
                }
            }
            catch (Exception excep)
            {
                LogError(excep);
            }

        }

        /// <summary>
        /// Registers check box event
        /// </summary>
        private void registerChkBxEvent()
        {
            // adding the check box event
            m_objChkBox.CheckedChanged += new EventHandler(m_objChkBox_CheckedChanged);
        }

        /// <summary>
        /// Used to un-register the check box event 
        /// </summary>
        private void UnregisterChkBxEvent()
        {
            // Removing a freshly built delegate works because delegates compare equal by target
            // and method. Unregister and register calls must stay paired, or the handler runs
            // twice or never.
            m_objChkBox.CheckedChanged -= new EventHandler(m_objChkBox_CheckedChanged);
        }

        /// <summary>
        /// Event handler , gets invoked to change the checked status
        /// of records that are displayed on the grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_objChkBox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // setting the checked status of the records on the grid.

                SetCheckedStatus(m_objChkBox.Checked);
                // The parent is told after the rows are updated, so it sees the new state.
                if (null != eSetNodeState)
                    // informing the parent on changed checked status
                    eSetNodeState(m_objChkBox.Checked);

            }
            catch (Exception excep)
            {
                LogError(excep);
            }
        }

        /// <summary>
        /// Used to set the check status of th records that are 
        /// displayed on the grid.
        /// </summary>
        /// <param name="p_bStatus"></param>
        internal void SetCheckedStatus(bool p_bStatus)
        {
            try
            {
                for (int i = 0; i < dataGridView.m_dtCacheSource.Rows.Count; i++)
                {
                    // The check column is named with a single space. Values go straight into the
                    // cache table, and the Update and Refresh below make the grid repaint them.
                    dataGridView.m_dtCacheSource.Rows[i][" "] = p_bStatus;                    
                }

                // With no rows the header box is left as it is. When called from its own
                // CheckedChanged handler the value is already equal, so setting it raises no
                // second event and does not recurse.
                if (dataGridView.m_dtCacheSource.Rows.Count > 0)
                    m_objChkBox.Checked = p_bStatus;

                dataGridView.Update();
                dataGridView.Refresh();
            }
            catch (Exception excep)
            {
                LogError(excep);
            }
        }

        /// <summary>
        /// Clears the file properties that are displayed
        /// </summary>
        internal void ClearDataView()
        {
            try
            {
                prptyFileInfo.SelectedObject = null;
            }
            catch (Exception excep)
            {
                LogError(excep);
            }
        }

        /// <summary>
        /// Sorts the datagrid with settings avaiable in the
        /// grid
        /// </summary>
        internal void UpdateDataGrid()
        {
            try
            {
                /// Datagrids properites again have to be reapplied. This is because, 
                /// the grid properties() are maintained on individual column basis. 
                /// Every time new data is added, it refreshes the col setting, hence
                /// changed props setting is lost so we need to re-apply them.
                m_objHelper.DataBindingComplete(ref dataGridView);
                dataGridView.UpdateSysGridView();
            }
            catch (Exception excep)
            {
                LogError(excep);
            }
        }

        /// <summary>
        /// Logs the error stacktrace 
        /// </summary>
        /// <param name="p_objExc"></param>
        private void LogError(Exception p_objExc)
        {
            // A null exception is ignored rather than logged.
            if (null != p_objExc)
            {
                LogFile.Error(p_objExc.Message);
                LogFile.Error(p_objExc.StackTrace);
            }
        }

        /// <summary>
        /// Event handler to handle the event that gets fired once
        /// data binding set of the records are done for the grid control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            try
            {
                m_objHelper.DataBindingComplete(ref dataGridView);
                // The count only has meaning for the rows of the current binding, so it restarts
                // at zero whenever new data is bound.
                m_iUncheckCount = 0;
            }
            catch (Exception excep)
            {
                LogError(excep);
            }
        }

        /// <summary>
        /// Gets the list of file id's that are part of the current selected
        /// records on the grid
        /// </summary>
        /// <returns></returns>
        internal ArrayList getSelectedIds()
        {
            // Returns null when the helper throws, so callers must handle null as well as an empty
            // list.
            ArrayList lstIds = null;
            try
            {
                lstIds = m_objHelper.getSelectedIds(ref dataGridView);
                
            }
            catch (Exception excep)
            {
                LogError(excep);
            }
            return lstIds;
        }

        /// <summary>
        /// Get the list of records that are displayed on the grid
        /// </summary>
        /// <returns> DataTable </returns>
        internal DataTable getDataSource()
        {
            // This returns the live cache table, not a copy, so changes made by callers show in
            // the grid.
            return dataGridView.m_dtCacheSource;
        }

        /// <summary>
        /// Method to show a background image on the control
        /// </summary>
        /// <param name="p_strPath">Path of the image (non-linked) to retrieve</param>
        internal void ShowImage(string p_strPath)
        {
            // The old image is disposed only after the panel holds the new one, so the panel never
            // paints a disposed image. Image.FromFile throws on a missing file, and callers catch
            // it.
            Image objOldImage = this.nonFlickerSplitContainer.Panel2.BackgroundImage;
            this.nonFlickerSplitContainer.Panel2.BackgroundImage = Image.FromFile(p_strPath);
            if (null != objOldImage)
                objOldImage.Dispose();
        }
       
        /// <summary>
        /// Removes all files from explore grid, also it resets the select all checkbox
        /// no paging search is also re-initialized
        /// </summary>
        internal void ClearGrid()
        {
            try
            {
                // The header box is reset with its handler detached, so clearing it does not write
                // false into rows or notify the parent.
                UnregisterChkBxEvent();
                m_objChkBox.Checked = false;
                registerChkBxEvent();
                // The cache table may not exist yet. The grid is still refreshed in that case.
                if(null != dataGridView.m_dtCacheSource)
                dataGridView.m_dtCacheSource.Clear();
                dataGridView.UpdateSysGridView();
            }
            catch( Exception excep )
            {
                LogError(excep);
            }
        }

        /// <summary>
        /// Event handler, gets invoked when any cell is clicked
        /// on ui control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == 0)
                {

                    // The header box is changed with its handler detached, so SetCheckedStatus
                    // does not overwrite every row to match one clicked cell.
                    UnregisterChkBxEvent();
                    if (false == (bool)dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value)
                        m_iUncheckCount++;
                    else
                        m_iUncheckCount--;

                    if (0 == m_iUncheckCount)
                        m_objChkBox.Checked = (bool)dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;


                    if (m_iUncheckCount > 0)
                        m_objChkBox.Checked = false;

                    //sets the checked status of the topmost checkbox control
                    registerChkBxEvent();

                    //informing the parent that checked status has been changed
                    if (null != eSetNodeState)
                        eSetNodeState(m_objChkBox.Checked);

                    
                }
               
            }
            catch (Exception excep) { LogError(excep); }
        }

        /// <summary>
        /// Sets the top most name header check box status
        /// </summary>
        /// <param name="p_bStatus"> Status to set </param>
        internal void SetTopCheckBoxstatus(bool p_bStatus)
        {
            try
            {
                // Same detach, set and reattach pattern as ClearGrid. The rows and the parent are
                // not told about this change.
                m_objChkBox.CheckedChanged -= new EventHandler(m_objChkBox_CheckedChanged);
                m_objChkBox.Checked = p_bStatus;
                m_objChkBox.CheckedChanged += new EventHandler(m_objChkBox_CheckedChanged);
            }
            catch (Exception excep)
            { LogError(excep); }


        }

        /// <summary>
        /// Event handler , this gets invoked when state of  
        /// grid control changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            try
            {
                //when previous selection state wad retained,
                //shows the selected mail is the last selected on the grid
                //which results in preview blank issue, hence when state
                //is not available, it then retuns thereby not performing
                //any preview operation
                if (e.StateChanged == DataGridViewElementStates.Selected)
                {
                  
                    PreviewSelRows(e);
                }
            }
            catch (Exception excep) { LogError(excep); }
        }

        private void PreviewSelRows(DataGridViewRowStateChangedEventArgs e)
        {
            try
            {
                string strFileNodeNumber = (string)e.Row.Cells["File_ID"].Value;
                FileID objFileID = new FileID();
                string strParentPath = null;
                // The File_ID cell must hold a numeric string. A null string converts to 0, and
                // any other text throws and is logged.
                objFileID.FileNodeNumber = Convert.ToInt64(strFileNodeNumber);

                if (m_objFSUIComponentPresenter.IsEMailFile(m_objFSUIComponentPresenter.GetFileNameFromID(objFileID, m_strReaderID)))
                {
                    // m_strReaderID must be set before a mail preview. Calling ToString on null
                    // throws, and the error is only logged.
                    m_objFSUIComponentPresenter.SetMailDataView(ref m_objFileDataView, objFileID, m_strReaderID.ToString());
                    m_objFileDataView.Visible = true;
                    m_objFileDataView.Dock = DockStyle.Fill;
                    m_objFileDataView.m_strReaderID = m_strReaderID;
                }
                else
                {

                    // setting the preview image file to nonlinked file not avaiable image
                    strParentPath = Assembly.GetExecutingAssembly().Location;
                    // This takes the directory part of the assembly path and adds the Images
                    // folder. For example C:\App\Viewer.dll becomes C:\App\Images\ followed by
                    // NoPrevAvailImageName.
                    strParentPath = strParentPath.Substring(0, strParentPath.LastIndexOf(Path.DirectorySeparatorChar));
                    strParentPath = strParentPath + Path.DirectorySeparatorChar + "Images" + Path.DirectorySeparatorChar + Common.NoPrevAvailImageName;
                        

                    // loading background image
                    m_objFileDataView.Visible = false;
                    ShowImage(strParentPath);
                }
                // Performing refresh function on ExploreUserControl to clear 
                // the existing image
                this.Refresh();
                // DoEvents pumps pending messages so the repaint shows at once. Other grid events,
                // including another preview, can run inside this call.
                Application.DoEvents();
            }
            catch (Exception excep)
            {
                LogError(excep);
            }
        }
         
        private void PreviewSelRows(DataGridViewRow p_Row)
        {
            try
            {
                string strFileNodeNumber = (string)p_Row.Cells["File_ID"].Value;
                string strFileName = (string)p_Row.Cells["Name"].Value;
                FileID objFileID = new FileID();
                bool blMailfile = false ;
                string strExtractedPath = string.Empty ;
                objFileID.FileNodeNumber = Convert.ToInt64(strFileNodeNumber);
                if (!string.IsNullOrEmpty(strFileName) && !strFileName.Contains("."))
                {
                    // Names without a dot are extracted first so the MBOX test can run on the
                    // file. This needs a subscriber on eExtractFile, or the call throws and the
                    // preview is only logged.
                    eExtractFile(objFileID, strFileName, out strExtractedPath);
                    // An empty path means nothing was extracted, so the view is set without the
                    // MBOX flag.
                    if (!string.IsNullOrEmpty(strExtractedPath))
                    {
                        blMailfile = m_objFSUIComponentPresenter.objViewModelManager.IsMBOXFile(strExtractedPath);
                        m_objFSUIComponentPresenter.SetMailDataView(ref m_objFileDataView, objFileID, m_strReaderID, blMailfile);
                    }
                    else
                        m_objFSUIComponentPresenter.SetMailDataView(ref m_objFileDataView, objFileID, m_strReaderID);
                }
                else
                {
                    m_objFSUIComponentPresenter.SetMailDataView(ref m_objFileDataView, objFileID, m_strReaderID);
                }
               
                m_objFileDataView.Visible = true;
                m_objFileDataView.Dock = DockStyle.Fill;

                m_objFileDataView.m_strReaderID = m_strReaderID;
                
                // Performing refresh function on ExploreUserControl to clear 
                // the existing image
                this.Refresh();
                // As above, other handlers may run during this call before the method returns.
                Application.DoEvents();
            }
            catch (Exception excep)
            {
                LogError(excep);
            }
        }

        /// <summary>
        /// Checks if anyother instance of MBOX viewer
        /// is already running. if found returns true
        /// </summary>
        /// <returns></returns>
        private static bool CheckIfAppRunning()
        {
            bool blFound = false;

            try
            {
                // GetProcessesByName takes the name without the .exe extension.
                string strModName = "MBOXViewer";
                Process[] lst = Process.GetProcessesByName(strModName);

                // This happens when an MBOXViewer application is already running.
                if (lst.Length > 0)
                    blFound = true;
            }
            catch (Exception)
            {
            }
            // Any failure in the lookup leaves this false, so the viewer is treated as not
            // running.
            return blFound;
        }



        /// <summary>
        /// Event handler , that gets invoked when grid cell gets
        /// clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView_CellClick_1(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // A click on the header row gives index -1, and Rows[-1] would throw.
                if (e.RowIndex == -1)
                    return;
                DataGridViewRow dgvr = dataGridView.Rows[e.RowIndex];

                // The check column is found by its name, a single space, which is the same name
                // SetCheckedStatus writes to.
                if (e.ColumnIndex == dataGridView.Columns[" "].Index)
                {
                    UnregisterChkBxEvent();
                    // A clicked cell reading false raises the count and true lowers it. The header
                    // box follows the clicked cell only when the count is back at zero, and it is
                    // forced off while the count is positive. A null cell value fails the bool
                    // cast and is only logged.
                    if (false == (bool)dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value)
                        m_iUncheckCount++;
                    else
                        m_iUncheckCount--;

                    if (0 == m_iUncheckCount)
                        m_objChkBox.Checked = (bool)dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;


                    if (m_iUncheckCount > 0)
                        m_objChkBox.Checked = false;

                    //sets the checked status of the topmost checkbox control
                    registerChkBxEvent();

                    //informing the parent that checked status has been changed
                    if (null != eSetNodeState)
                        eSetNodeState(m_objChkBox.Checked);


                }


                // shows the properties of the file for every
                // column other than the mail view column

                if (e.ColumnIndex != (int)Column.Col_Properties)
                {
                    // Every column except Col_Properties only refreshes the property pane and
                    // stops here. The MBOX and preview paths below run for that one column only.
                    ShowProperties(dgvr);
                    return;
                }

                string strExtractedFilePath = null;
                bool blIsPropertyView = false;

                // Checks whether column clicked is file name
                if ((e.ColumnIndex == (int)Column.Col_Properties)
                    && (!((string)dgvr.Cells["Name"].Value)
                    .EndsWith(".emlx", StringComparison.OrdinalIgnoreCase))
                    && (m_objHelper.IsMBOXFile(dgvr, out strExtractedFilePath))
                    && !CheckIfAppRunning())
                {
                    // Reached only for names not ending in .emlx that the helper takes for MBOX
                    // files, and only while no MBOXViewer process exists. The .emlx test comes
                    // first so the helper check, which fills strExtractedFilePath, is skipped for
                    // them.
                    FileID objSysFileId = null;


                    objSysFileId = new FileID();

                    string strID = (string)dgvr.Cells["File_ID"].Value;
                    SysDataGridView dg = (SysDataGridView)dgvr.DataGridView;
                    String strReaderID = null;
                    DataTable dt = dg.m_dtCacheSource;
                    // The reader ID is read from the cache table by the grid row index, so grid
                    // rows and table rows must stay in the same order. Without the column a null
                    // reader ID is passed on.
                    if (dt.Columns.Contains("Reader ID"))
                        strReaderID = dt.Rows[dgvr.Index]["Reader ID"].ToString();
                    objSysFileId.FileNodeNumber = Convert.ToInt64(strID);
                    SysFile objSysFile = m_objFSUIComponentPresenter.GetFileFromID(objSysFileId, strReaderID);

                    m_objFSUIComponentPresenter.MailFileViewClick(objSysFile, strReaderID, strExtractedFilePath);
                }
                // Performing the preview function in the myfileview widget.
                else if (!m_objHelper.PreviewSelRows(dgvr, blIsPropertyView))
                {
                    // The local preview runs only when the helper reports that it did not handle
                    // the row.
                    PreviewSelRows(dgvr);
                }
               
            }
            catch (Exception excep) { LogError(excep); }
        }

        private void dataGridView_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            try
            {
                // Only the batch that starts at row 0 fills the property pane, so the first row of
                // a fresh load is shown. Rows appended later leave it as it is.
                if (e.RowIndex == 0)                
                {                    
                    DataGridViewRow dgvr = this.dataGridView.Rows[e.RowIndex];
                    this.ShowProperties(dgvr);
                }
            }
            catch (Exception excep) 
            { 
                LogError(excep); 
            }
        }

        /// <summary>
        /// There is no catch here, so failures go to the caller's handler. The File_ID cell must
        /// hold a numeric string.
        /// </summary>
        private void ShowProperties(DataGridViewRow Row)
        {
            FileID objSysFileId = null;
            objSysFileId = new FileID();
            string strID = (string)Row.Cells["File_ID"].Value;
            SysDataGridView dg = (SysDataGridView)Row.DataGridView;
            String strReaderID = null;
            DataTable dt = dg.m_dtCacheSource;
            // Same row-order rule as in the click handler. A missing "Reader ID" column passes
            // null.
            if (dt.Columns.Contains("Reader ID"))
                strReaderID = dt.Rows[Row.Index]["Reader ID"].ToString();
            objSysFileId.FileNodeNumber = Convert.ToInt64(strID);
            SysFile objSysFile = m_objFSUIComponentPresenter.GetFileFromID(objSysFileId, strReaderID);
            CustomPropertyGridClass col = m_objHelper.GetProperties(Row, objSysFile);
            this.tbcntrlProperties.Visible = true;
            this.prptyFileInfo.Visible = true;
            prptyFileInfo.SelectedObject = col;
            prptyFileInfo.CommandsVisibleIfAvailable = true;
            prptyFileInfo.Refresh();

        }

        private void ShowPropertyView(DataGridViewRow Row)
        {
            FileID objSysFileId = null;
            objSysFileId = new FileID();
            string strID = (string)Row.Cells["File_ID"].Value;
            SysDataGridView dg = (SysDataGridView)Row.DataGridView;
            String strReaderID = null;
            DataTable dt = dg.m_dtCacheSource;
            if (dt.Columns.Contains("Reader ID"))
                strReaderID = dt.Rows[Row.Index]["Reader ID"].ToString();
            objSysFileId.FileNodeNumber = Convert.ToInt64(strID);
            SysFile objSysFile = m_objFSUIComponentPresenter.GetFileFromID(objSysFileId, strReaderID);

            CustomProperty cp = null;
            CustomPropertyGridClass col = new CustomPropertyGridClass();
            


            cp = new CustomProperty("File Name", objSysFile.Name, true, true, string.Empty, "File Name");
            col.Add(cp);
            cp = new CustomProperty("Created Date", objSysFile.Created.ToString(), true, true, string.Empty, "Created Date");
            col.Add(cp);
            cp = new CustomProperty("Modified Date", objSysFile.Modified.ToString(), true, true, string.Empty, "Modified Date");
            col.Add(cp);
            cp = new CustomProperty("Last Access", objSysFile.LastAccess.ToString(), true, true, string.Empty, "Last Access");
            col.Add(cp);
            cp = new CustomProperty("Actual Size", objSysFile.ActualSize.ToString(), true, true, string.Empty, "Actual Size");
            col.Add(cp);
            cp = new CustomProperty("Size On Disk", objSysFile.SizeOnDisk.ToString(), true, true, string.Empty, "Size On Disk");
            col.Add(cp);

          
            // FilePath may be null or empty. Only its first entry is shown.
            if (objSysFile.FilePath != null && objSysFile.FilePath.Count > 0)
            {
                cp = new CustomProperty("File Path", objSysFile.FilePath[0], true, true, string.Empty, "File Path");
                col.Add(cp);
            }

            prptyFileInfo.SelectedObject = col;
            prptyFileInfo.CommandsVisibleIfAvailable = true;     
            prptyFileInfo.Refresh();

        }

        private void dataGridView_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ContextMenuStrip items = new ContextMenuStrip();
                ToolStripMenuItem save = new ToolStripMenuItem("Save");
                save.Image = TORTEZA.FileSystemUIComponent.Properties.Resources.extract_16;
                save.Click += new EventHandler(f_ToolStrpMnuItm_Click);
                items.Items.AddRange(new ToolStripItem[] { save });
                // The menu is disposed through BeginInvoke so that disposal runs after the Closed
                // event and the item click have finished, not while the strip is still closing.
                items.Closed += (s, a) => this.BeginInvoke(new MethodInvoker(items.Dispose));
                // ContextMenuStrip.Show with two ints takes screen coordinates, which is what
                // MousePosition returns.
                items.Show(Control.MousePosition.X, Control.MousePosition.Y);
            }
        }
        private void f_ToolStrpMnuItm_Click(object sender, EventArgs e)
        {
           ArrayList selectedFilesList = null;
           selectedFilesList = m_objHelper.getSelectedIds(ref dataGridView);          

           // A null or empty selection shows an alert instead of starting an extraction.
           if ((selectedFilesList == null) || (0 == selectedFilesList.Count))
           {
               // showing selection error message, if no file has been selected
               SysUtil.ShowAlert(AppSettings.Company, AppSettings.Product, Message.FILESYSTEMUICOMPONENT_EXPORT_SELECT_FILES,
                   GalneVan.Tools.Choice.Ok, GalneVan.Tools.IconType.Information);
           }

            // extracting the selected files when save is clicked

           else
               m_objFSUIComponentPresenter.ExtractFiles(selectedFilesList);
        }
    }
}
