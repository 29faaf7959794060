/*
 * Lets the user choose scan filters from a read-only grid, and writes the choices into the shared
 * presenter's objScanFilter. Each grid row holds a checkbox, a filter name and a description. The
 * first Load binds the form to the singleton presenter and registers the form with it. It then
 * loads labels and the filter list, builds the grid and sizes the form, while any later Load only
 * resets the grid through InitializeView. Clicking OK copies each row's checkbox into the matching
 * flag and hides the form instead of closing it, so the same instance and grid can be shown again.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Reflection;
using SYSLocalLibrary;

namespace TORTEZA.FileSystemUIComponent
{
    public partial class AddFileViewWithoutBrowseOption : Form
    {
        /// <summary>
        /// Stays null until the first Load; this null check is what separates the one-time setup
        /// from the reset done on later Loads.
        /// </summary>
        private AddFileViewWithoutBrowseOptionPresenter objAddFVWithoutBrowsePresenter = null;

        /// <summary>
        /// LogError
        /// </summary>
        /// <param name="p_objExc"></param>
        private void LogError(Exception p_objExc)
        {
            // A null exception is ignored; otherwise the message and the stack trace go to the log
            // as two separate entries.
            if (null != p_objExc)
            {
                Common.LogFile.Error(p_objExc.Message);
                Common.LogFile.Error(p_objExc.StackTrace);
            }
        }

        /// <summary>
        /// sysButtonOK_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sysButtonOK_Click(object sender, EventArgs e)
        {
            bool lblnStatus = false;
            string lstrFilterName = null;

            try
            {
                // Form.Validate runs validation for the focused control; if it fails, no flag is
                // copied and the form stays visible.
                if (this.Validate())
                {
                    for (int i = 0; i < sysDataGridViewFilters.Rows.Count; i++)
                    {
                        // Column 0 is the checkbox and column 1 the filter name, in the order
                        // AddFiltersToDataGrid builds them. A null checkbox value makes this cast
                        // throw, which ends the loop with earlier rows already applied and leaves
                        // the form visible.
                        lblnStatus = (bool)(sysDataGridViewFilters.Rows[i].Cells[0].Value);
                        lstrFilterName = (string)(sysDataGridViewFilters.Rows[i].Cells[1].Value);

                        // Only a name equal to one of these literal codes changes a flag. Column 1
                        // holds text read from the resource file, so a row whose shown name
                        // differs from the code, or is empty, leaves every flag untouched.
                        switch (lstrFilterName)
                        {
                            case "ALL":
                                objAddFVWithoutBrowsePresenter.objScanFilter.ALL = lblnStatus;
                                break;
                            case "EDB":
                                objAddFVWithoutBrowsePresenter.objScanFilter.EDB = lblnStatus;
                                break;
                            case "OST":
                                objAddFVWithoutBrowsePresenter.objScanFilter.OST = lblnStatus;
                                break;
                            case "PST":
                                objAddFVWithoutBrowsePresenter.objScanFilter.PST = lblnStatus;
                                break;
                            case "MBOX":
                                objAddFVWithoutBrowsePresenter.objScanFilter.MBOX = lblnStatus;
                                break;
                        }
                    }

                    // Hiding instead of closing keeps the form and its grid alive, so the non-null
                    // presenter routes a later Load to InitializeView.
                    this.Visible = false;
                }
            }
            catch (Exception p_objExc)
            {
                LogError(p_objExc);
            }
        }

        /// <summary>
        /// AddFileViewWithoutBrowseOption_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddFileViewWithoutBrowseOption_Load(object sender, EventArgs e)
        {
            List<string> lobjFiltersList = null;

            try
            {
                //To make sure this method is called only once.
                if (null == objAddFVWithoutBrowsePresenter)
                {
                    // Runs in this order: the form is handed to the presenter, labels are read,
                    // and then AddFiltersToDataGrid fetches its column and row text through the
                    // same presenter.
                    objAddFVWithoutBrowsePresenter = AddFileViewWithoutBrowseOptionPresenter.GetPresenterInstance();
                    objAddFVWithoutBrowsePresenter.objAddFileWithoutBrowse = this;
                    objAddFVWithoutBrowsePresenter.ReadFormLabelsFromResourceFile(this.GetType().Namespace + ".FileSystemUIComponent", typeof(FileSystemUIComponent).Assembly);
                    lobjFiltersList = objAddFVWithoutBrowsePresenter.GetFiltersList();
                    AddFiltersToDataGrid(lobjFiltersList);

                    //Set the size and positions of the form
                    if (SystemInformation.VirtualScreen.Width >= 1280)
                    {
                        // Uses integer division throughout. For a 1920 by 1080 virtual screen,
                        // Width is 480 + 240 = 720, Height is 360 + 45 = 405, Left is 480 + 60 =
                        // 540, and Top is 270 + 30 = 300. The second term of Top is taken from the
                        // screen width, not its height.
                        this.Width = (SystemInformation.VirtualScreen.Width / 2) / 2 + (SystemInformation.VirtualScreen.Width / 2) / 2 / 2;
                        this.Height = (this.Width) / 2 + (this.Width) / 2 / 2 / 2 / 2;
                        this.Left = (SystemInformation.VirtualScreen.Width / 2) / 2 + (SystemInformation.VirtualScreen.Width / 2) / 2 / 2 / 2 / 2;
                        this.Top = (SystemInformation.VirtualScreen.Height / 2) / 2 + (SystemInformation.VirtualScreen.Width / 2) / 2 / 2 / 2 / 2 / 2;
                    }
                    else
                    {
                        // Below 1280 pixels of virtual-screen width the designer size of 556 by
                        // 261 is kept and only centering is set.
                        this.StartPosition = FormStartPosition.CenterScreen;
                    }
                }
                else
                {
                    // A later Load only restores the checkboxes and the selection; columns and
                    // rows are not rebuilt.
                    InitializeView();
                }
            }
            catch (Exception p_objExc)
            {
                LogError(p_objExc);
            }
        }

        /// <summary>
        /// AddFiltersToDataGrid
        /// </summary>
        /// <param name="p_objList"></param>
        private void AddFiltersToDataGrid(List<string> p_objList)
        {
            // Called only from the first Load; a second call would add another set of three
            // columns beside the existing ones.
            DataGridViewCheckBoxColumn CheckBoxCol = null;
            DataGridViewTextBoxColumn TextBoxCol = null;
            DataGridViewRow lobjRow = null;

            try
            {
                CheckBoxCol = new DataGridViewCheckBoxColumn();
                // Builds the columns in a fixed order: checkbox, name, description. The OK handler
                // and InitializeView read them by index 0, 1 and 2, and the column names come from
                // the resource file.
                CheckBoxCol.Name = objAddFVWithoutBrowsePresenter.GetValueFromResourceFile("GRIDVIEWFILTERS_COL_FILTER");
                CheckBoxCol.ValueType = typeof(bool);
                CheckBoxCol.Width = 20;
                CheckBoxCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                sysDataGridViewFilters.Columns.Add(CheckBoxCol);

                TextBoxCol = new DataGridViewTextBoxColumn();
                TextBoxCol.Name = objAddFVWithoutBrowsePresenter.GetValueFromResourceFile("GRIDVIEWFILTERS_COL_FILTERNAME");
                TextBoxCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                sysDataGridViewFilters.Columns.Add(TextBoxCol);

                TextBoxCol = new DataGridViewTextBoxColumn();
                TextBoxCol.Name = objAddFVWithoutBrowsePresenter.GetValueFromResourceFile("GRIDVIEWFILTERS_COL_FILTERDESC");
                sysDataGridViewFilters.Columns.Add(TextBoxCol);

                // Each filter code has its own try, so a failing row is logged and skipped while
                // the remaining rows are still added.
                foreach (string filter in p_objList)
                {
                    try
                    {
                        lobjRow = new DataGridViewRow();
                        lobjRow.CreateCells(sysDataGridViewFilters);
                        // Every row starts checked, matching the reset InitializeView performs on
                        // later Loads.
                        lobjRow.Cells[0].Value = true;

                        // A code with no case here still gets a row, checked but with empty name
                        // and description cells.
                        switch (filter)
                        {
                            case "ALL":
                                lobjRow.Cells[1].ValueType = typeof(string);
                                lobjRow.Cells[1].Value = objAddFVWithoutBrowsePresenter.GetValueFromResourceFile("GRIDVIEWFILTERS_ALL");
                                lobjRow.Cells[2].ValueType = typeof(string);
                                lobjRow.Cells[2].Value = objAddFVWithoutBrowsePresenter.GetValueFromResourceFile("GRIDVIEWFILTERS_DESCRPTION_ALL");
                                break;
                            case "EDB":
                                lobjRow.Cells[1].ValueType = typeof(string);
                                lobjRow.Cells[1].Value = objAddFVWithoutBrowsePresenter.GetValueFromResourceFile("GRIDVIEWFILTERS_EDB");
                                lobjRow.Cells[2].ValueType = typeof(string);
                                lobjRow.Cells[2].Value = objAddFVWithoutBrowsePresenter.GetValueFromResourceFile("GRIDVIEWFILTERS_DESCRPTION_EDB");
                                break;
                            case "PST":
                                lobjRow.Cells[1].ValueType = typeof(string);
                                lobjRow.Cells[1].Value = objAddFVWithoutBrowsePresenter.GetValueFromResourceFile("GRIDVIEWFILTERS_PST");
                                lobjRow.Cells[2].ValueType = typeof(string);
                                lobjRow.Cells[2].Value = objAddFVWithoutBrowsePresenter.GetValueFromResourceFile("GRIDVIEWFILTERS_DESCRPTION_PST");
                                break;
                            case "OST":
                                lobjRow.Cells[1].ValueType = typeof(string);
                                lobjRow.Cells[1].Value = objAddFVWithoutBrowsePresenter.GetValueFromResourceFile("GRIDVIEWFILTERS_OST");
                                lobjRow.Cells[2].ValueType = typeof(string);
                                lobjRow.Cells[2].Value = objAddFVWithoutBrowsePresenter.GetValueFromResourceFile("GRIDVIEWFILTERS_DESCRPTION_OST");
                                break;
                            case "MBOX":
                                lobjRow.Cells[1].ValueType = typeof(string);
                                lobjRow.Cells[1].Value = objAddFVWithoutBrowsePresenter.GetValueFromResourceFile("GRIDVIEWFILTERS_MBOX");
                                lobjRow.Cells[2].ValueType = typeof(string);
                                lobjRow.Cells[2].Value = objAddFVWithoutBrowsePresenter.GetValueFromResourceFile("GRIDVIEWFILTERS_DESCRPTION_MBOX");
                                break;
                        }

                        sysDataGridViewFilters.Rows.Add(lobjRow);
                    }
                    catch (Exception p_objExc)
                    {
                        Common.LogFile.Error("Inner exception while adding filters to grid..!!!");
                        LogError(p_objExc);
                    }
                }

                sysDataGridViewFilters.Refresh();
            }
            catch (Exception p_objExc)
            {
                LogError(p_objExc);
            }
        }

        /// <summary>
        /// InitializeView
        /// </summary>
        private void InitializeView()
        {
            try
            {
                // Rechecks every row and clears all selection, then selects the first row. With an
                // empty grid, Rows[0] throws and the exception is only logged.
                for (int i = 0; i < sysDataGridViewFilters.Rows.Count; i++)
                {
                    sysDataGridViewFilters.Rows[i].Cells[0].Value = true;
                    sysDataGridViewFilters.Rows[i].Selected = false;
                }

                sysDataGridViewFilters.Rows[0].Selected = true;
            }
            catch (Exception p_objExc)
            {
                LogError(p_objExc);
            }
        }
    }
}
