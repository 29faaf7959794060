using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Data.Common;
using System.Drawing.Drawing2D;

namespace GalneVan.Tools.SysDataGridView
{
    /// <summary>
    /// This class represents a datagrid view control which is an extended version of standard .Net datagridview
    /// </summary>

    public class SysDataGridView : DataGridView
    {
        /// <summary>
        /// Paging state used by the wheel and scroll handlers; m_CurrentPage counts pages from 0.
        /// </summary>
        private int m_TotalPage;
        private int m_CurrentPage;
        private int m_RecordCount;
        /// <summary>
        /// Last sorted column and its direction, kept so that a second click on the same header
        /// reverses the order.
        /// </summary>
        private string m_prevColName;
        private string m_prevDirection;

        private DataTable m_PageTable;
        /// <summary>
        /// Backing table for the displayed rows. Cells are read from it by row and column index, so
        /// grid columns must be in the same order as its columns.
        /// </summary>
        public DataTable m_dtCacheSource;
        /// <summary>
        /// Zero by default. The page count divides by this value, so it must be set above zero
        /// before paging.
        /// </summary>
        private int m_PagingSize;

        public int PagingSize
        {
            get { return this.m_PagingSize; }
            set { this.m_PagingSize = value; }
        }

        /// <summary>
        /// This constructor initializes the datagridview with some default properties.
        /// </summary>
        public SysDataGridView()
        {
            m_TotalPage = 0;
            m_CurrentPage = 0;
            m_RecordCount = 0;
            m_prevColName = "";
            m_prevDirection = "";

            m_PageTable = null;
            m_dtCacheSource = null;
            m_PagingSize = 0;
            // Handlers are attached here only, once per instance.
            SetGridProperties();
        }

        /// <summary>
        /// This method is used to clear the datagridview. 
        /// </summary>

        public void ClearSysGridView()
        {
            try
            {
                // With no source set this throws and the exception is swallowed, leaving the grid
                // unchanged.
                m_dtCacheSource.Rows.Clear();
                UpdateSysGridView();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// This method is used to set the datatable as a virtual data source for the grid. 
        /// </summary>
        /// <param name="p_objDataTable">The datatable to be in the datagridview is passed as a parameter of this method</param>

        public void SetVirtualDataSource(DataTable p_objDataTable)
        {
            try
            {
                // The table is kept by reference. Later changes to it show up only after
                // UpdateSysGridView resets RowCount.
                m_dtCacheSource = p_objDataTable;
                UpdateSysGridView();
            }
            catch
            {
            }
        }

        /// <summary>
        /// This method is used to update the datagridview when the rows are added in the virtual data source. 
        /// </summary>
        public void UpdateSysGridView()
        {
            try
            {
                // RowCount follows the source row count; a missing source shows zero rows.
                if (m_dtCacheSource != null && m_dtCacheSource.Rows != null)
                    this.RowCount = m_dtCacheSource.Rows.Count;
                else
                    this.RowCount = 0;

            }
            catch (Exception)
            {
                this.RowCount = 0;
            }
        }


        /// <summary>
        /// This method is used to set pagesize and page folder name for the datagridview. 
        /// </summary>
        /// <param name="p_objRecordTable">The datatable to be in the datagridview is passed as a parameter of this method</param>
        /// <param name="p_intPagingSize">The size of the page control is passed as a parameter of this method</param>
        /// <param name="p_strFolderName">The foldername to be in the datagridview is passed as a parameter of this method</param>

        public void SetPageControlData(ref DataTable p_objRecordTable, int p_intPagingSize, string p_strFolderName)
        {
            try
            {
                initGrid();
                // Only a multi-page result is moved back to the first page.
                if (m_TotalPage > 1)
                {
                    m_CurrentPage = 0;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// This method sets the display properties of the datagridview.
        /// </summary>

        private void SetGridProperties()
        {
            try
            {
                // Same color as the lower end of the header gradient in
                // SysDataGridView_CellPainting; change both together.
                this.GridColor = Color.FromArgb(190, 218, 255);
                this.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
                this.ReadOnly = true;
                this.RowHeadersVisible = false;
                this.Dock = DockStyle.Fill;
                this.BackgroundColor = Color.White;

                // Without this, visual styles override the header BackColor set below.
                this.EnableHeadersVisualStyles = false;

                this.AllowUserToResizeRows = false;
                this.AllowUserToAddRows = false;
                this.AllowUserToDeleteRows = false;
                this.RowHeadersVisible = false;
                this.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                this.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
                this.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                this.ColumnHeadersDefaultCellStyle.BackColor = Color.AliceBlue;

                this.CellPainting += new DataGridViewCellPaintingEventHandler(SysDataGridView_CellPainting);
                this.CellClick += new DataGridViewCellEventHandler(SysDataGridView_CellClick);
                this.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(SysDataGridView_ColumnHeaderMouseClick);
                this.CellValueNeeded += new DataGridViewCellValueEventHandler(SysDataGridView_CellValueNeeded);




            }
            catch (Exception)
            {
            }
        }

        private void SysDataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // The header text doubles as the sort column name, so it must match a column name
                // in the source table. An empty header falls back to the grid column Name.
                string strColHeadercol = this.Columns[e.ColumnIndex].HeaderText;
                if (string.IsNullOrEmpty(strColHeadercol))
                    strColHeadercol = this.Columns[e.ColumnIndex].Name;
                sortGridViewTable(strColHeadercol);
            }
            catch { }

        }

        /// <summary>
        /// This method is used to toggle check box cells when datagridviews cells are clicked.
        /// </summary>
        private void SysDataGridView_CellClick(Object sender, DataGridViewCellEventArgs e)
        {
            try
            {


                // Exact type match: a column derived from DataGridViewCheckBoxColumn does not
                // toggle.
                if (this.Columns[e.ColumnIndex].GetType() == typeof(DataGridViewCheckBoxColumn))
                {
                    // A DBNull cell cannot be converted and throws, so such a cell is left
                    // unchanged.
                    bool blnIsgridchecked = Convert.ToBoolean(m_dtCacheSource.Rows[e.RowIndex][e.ColumnIndex]);
                    m_dtCacheSource.Rows[e.RowIndex][e.ColumnIndex] = !blnIsgridchecked;
                    // Refresh makes the grid re-read the toggled value from the source table.
                    this.Refresh();
                    return;
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// This method is used to populate a page of the datagridview
        /// </summary>
        public void SysDataGridView_CellValueNeeded(object sender,
                                DataGridViewCellValueEventArgs e)
        {
            try
            {
                // Row and column indexes map one to one onto the source table.
                object objData = m_dtCacheSource.Rows[e.RowIndex][e.ColumnIndex];
                if (objData.GetType() == typeof(Image) || objData.GetType() == typeof(Bitmap))
                    e.Value = objData;
                else
                    e.Value = objData;


            }
            catch (Exception)
            {
            }


        }

        /// <summary>
        /// This method is defined to handle the mouse wheel scroll event of the datagridview
        /// </summary>
        private void SysDataGridView_MouseWheel(object sender, MouseEventArgs e)
        {
            try
            {
                // A negative Delta means the wheel turned toward the user.
                int intScrollvalue = e.Delta;
                if (DataSource != null)
                {
                    System.Data.DataTable objTable = (System.Data.DataTable)DataSource;
                    if (intScrollvalue < 0)
                    {
                        m_RecordCount = objTable.Rows.Count;

                        // Ceiling division: 45 rows at 20 per page gives 3 pages, and 40 rows
                        // gives 2. A zero PagingSize throws and is swallowed.
                        if (m_RecordCount % m_PagingSize == 0)
                            m_TotalPage = objTable.Rows.Count / m_PagingSize;
                        else
                            m_TotalPage = (objTable.Rows.Count / m_PagingSize) + 1;


                        // The page is advanced before the bound check, so it can pass m_TotalPage,
                        // in which case nothing is loaded.
                        m_CurrentPage++;

                        if (m_CurrentPage > m_TotalPage)
                        {

                        }
                        else
                        {
                            this.initGrid();
                        }



                    }


                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// This method is defined to handle the scroll event of the datagridview
        /// </summary>
        private void SysDataGridView_Scroll(object sender, ScrollEventArgs e)
        {
            try
            {
                // Only a one-step increment, such as a click on the down arrow, advances the page.
                if (e.Type == ScrollEventType.SmallIncrement && DataSource != null)
                {

                    DataTable objTable = (System.Data.DataTable)DataSource;
                    m_CurrentPage = m_CurrentPage + 1;
                    m_RecordCount = objTable.Rows.Count;
                    if (m_RecordCount % m_PagingSize == 0)
                        m_TotalPage = objTable.Rows.Count / m_PagingSize;
                    else
                        m_TotalPage = (objTable.Rows.Count / m_PagingSize) + 1;


                    if (m_CurrentPage > m_TotalPage)
                    {

                    }
                    else {
                        this.initGrid();
                    }



                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// This method defines the scroll behavior for the datagridview
        /// </summary>
        public void initGrid()
        {
        }

        /// <summary>
        /// This method defines the paint of the cells of the grid
        /// </summary>
        private void SysDataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                // A negative RowIndex means a header cell, including the top-left corner cell.
                if (e.RowIndex < 0)
                {

                    // A zero-size cell makes this constructor throw. Handled then stays false and
                    // the default header paint is used.
                    Brush objGradBrush = new LinearGradientBrush(e.CellBounds, Color.White, Color.FromArgb(190, 218, 255), LinearGradientMode.Vertical);

                    e.Graphics.FillRectangle(objGradBrush, e.CellBounds);
                    objGradBrush.Dispose();
                    // The background part is left out so the gradient stays; only the border and
                    // text are drawn over it.
                    e.Paint(e.CellBounds, DataGridViewPaintParts.Border | DataGridViewPaintParts.ContentForeground);

                    // Stops the grid from painting the header a second time over the gradient.
                    e.Handled = true;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// This method defines the behaviour of grid header. 
        /// </summary>
        public void sortGridViewTable(string p_strColName)
        {
            string strDirection = null, strSortParam = null;
            try
            {


                // The same column toggles between ASC and DESC; a new column always starts ASC.
                if (m_prevColName.Equals(p_strColName))
                {
                    if (m_prevDirection.Equals("ASC"))

                    {
                        strDirection = "DESC";
                        m_prevDirection = strDirection;
                    }
                    else
                        if (m_prevDirection.Equals("DESC"))
                    {
                        strDirection = "ASC";
                        m_prevDirection = strDirection;

                    }
                }
                else
                {
                    m_prevColName = p_strColName;
                    strDirection = "ASC";
                    m_prevDirection = strDirection;
                }
                // DataView.Sort syntax, for example "Name DESC"; the name is inserted without
                // brackets.
                strSortParam = p_strColName + " " + strDirection;
                ResortTable(strSortParam);
            }
            catch
            {
            }

        }

        /// <summary>
        /// This method is used to sort the source data in the grid.
        /// </summary>
        /// <param name="sortColNameAndDir">The name of the column and the direction on which the data in the datagridview will be sorted is passed as a parameter of this method</param>
        private void ResortTable(string sortColNameAndDir)
        {
            // Rows are replaced in place so the same table object stays the source and RowCount
            // stays valid.
            m_dtCacheSource.DefaultView.Sort = sortColNameAndDir;
            DataTable tempTable = m_dtCacheSource.DefaultView.ToTable();
            // Clear then Merge copies the sorted rows back in sorted order; the view Sort stays
            // set on the table.
            m_dtCacheSource.Clear();
            m_dtCacheSource.Merge(tempTable);
            this.Refresh();
        }

    }
}
