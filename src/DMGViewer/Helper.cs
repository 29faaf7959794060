/*
 * Supports a WinForms file grid. The columns and a backing DataTable are built with matching
 * names: " ", "Type", "Deleted", "Name", the three dates, "Size (MB)", "Preview", "File_ID" and
 * "Reader ID". Rows are filled from SysFile objects, and checked rows are read back as FileID
 * lists. For previews, the class raises eExtractFile to get an extracted file path, then shows
 * that file in a modal Preview dialog or a WebBrowser. It also checks the first bytes of an
 * extracted file for mailbox markers, lists fixed drives through QueryDosDevice, and collects
 * checked folder ids from a tree. Most methods catch every exception and log it through LogError,
 * so a failure returns a default value and does not propagate.
 */
#region Using
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using System.Drawing;
using GalneVan.Tools.SysDataGridView;
using GalneVan.Tools.SysTreeView;
using System.IO;
using System.Net.Mail;
using System.Net.Mime;
using System.Runtime.InteropServices;

using TORTEZA.FileSystemItems;
using TORTEZA.SysMessagingItems;
using TORTEZA.MessagingHelper;
using TORTEZA.MailExaminerCommon;
using Microsoft.Win32;
#endregion Using
#region Namespace
namespace TORTEZA.FileSystemUIComponent
{
    #region CLASS: Helper
    /// <summary>
    /// Keeps only two pieces of state: the Preview form from the most recent dialog and the
    /// eExtractFile subscribers. Callers must subscribe to eExtractFile before calling the preview
    /// or mailbox-check methods, because several paths invoke it directly. Without a handler, that
    /// invocation throws, the surrounding catch logs it, and the method returns its default.
    /// </summary>
    class Helper
    {
        #region Delegates
        /// <summary></summary>
        /// <param name="p_objExtractParams"></param>
        /// <param name="p_ExtractedFilePath"></param>
        internal delegate void extractFileHandler(Common.ExtractFileParams p_objExtractParams, out string p_ExtractedFilePath);
        #endregion Delegates

        #region Private Members
        private System.Drawing.Icon DeletedFileIcon;
        /// <summary>
        /// Each preview path overwrites this with a new Preview form and shows it with ShowDialog,
        /// so it refers to the last dialog shown and is null until the first preview.
        /// </summary>
        private Preview objPreview = null;
        #endregion Private Members

        #region Events
        /// <summary>
        /// The handler receives the file id, name, optional reader id and the preview and partial
        /// flags. It returns the extracted file's path through the out parameter. Callers read or
        /// open that path right after the call, so the file must exist by the time the handler
        /// returns.
        /// </summary>
        internal event extractFileHandler eExtractFile;
        #endregion Events

        #region External Method Declaration
        /// <summary></summary>
        /// <param name="lpDeviceName"></param>
        /// <param name="lpTargetPath"></param>
        /// <param name="ucchMax"></param>
        /// <returns></returns>
        [DllImport("kernel32.dll")]
        public static extern uint QueryDosDevice ( string lpDeviceName, System.Text.StringBuilder lpTargetPath, int ucchMax );
        #endregion External Method Declaration

        #region Methods (Internal)

        #region addCheckBox
        /// <summary></summary>
        /// <param name="ckBox"></param>
        /// <param name="p_DataGridView"></param>
        internal void addCheckBox(ref CheckBox ckBox , ref SysDataGridView p_DataGridView)
        {
            // Adds the caller's checkbox to the grid's own Controls so it floats over the header
            // cell of column 0; row index -1 addresses the header row. The box is 18x18, offset 8
            // pixels right and 2 pixels down from the cell's top-left corner. With
            // AddColsToDataGrid, column 0 is the " " selection column.
            try
            {
                Rectangle oRectangle = p_DataGridView.GetCellDisplayRectangle(0 , -1 , true);
                ckBox.Size = new Size(18 , 18);
                ckBox.BackColor = Color.Transparent;
                ckBox.Location = oRectangle.Location;
                ckBox.Location = new Point(oRectangle.Location.X + 8 , oRectangle.Location.Y + 2);
                p_DataGridView.Controls.Add(ckBox);
            }
            catch (Exception p_objExc) { LogError(p_objExc); }
        }
        #endregion addCheckBox

        /// <summary></summary>
        /// <param name="ckBox"></param>
        /// <param name="p_DataGridView"></param>
        internal void addCheckBox(ref CheckBox ckBox , ref SysPropertyGridView p_DataGridView)
        {
            // Same placement as the SysDataGridView overload, applied to a SysPropertyGridView. As
            // a child control, the checkbox is disposed along with the grid.
            try
            {
                Rectangle oRectangle = p_DataGridView.GetCellDisplayRectangle(0 , -1 , true);
                ckBox.Size = new Size(18 , 18);
                ckBox.BackColor = Color.Transparent;
                ckBox.Location = oRectangle.Location;
                ckBox.Location = new Point(oRectangle.Location.X + 8 , oRectangle.Location.Y + 2);
                p_DataGridView.Controls.Add(ckBox);
            }
            catch (Exception p_objExc) { LogError(p_objExc); }
        }
        #region LogError
        /// <summary></summary>
        /// <param name="p_objExc"></param>
        private void LogError(Exception p_objExc)
        {
            // Writes the message and the stack trace as two separate error entries. A null
            // exception writes nothing.
            if (null != p_objExc)
            {
                Common.LogFile.Error(p_objExc.Message);
                Common.LogFile.Error(p_objExc.StackTrace);
            }
        }
        #endregion LogError

        #region removeInvalidPathChars
        /// <summary></summary>
        /// <param name="p_inputStr"></param>
        /// <returns></returns>
        internal string removeInvalidPathChars(string p_inputStr)
        {
            try
            {
                // Replaces every character in Path.GetInvalidPathChars with an underscore, so a
                // tab in the input becomes '_'. Characters that are legal in paths but not in file
                // names, such as '*' and '?', are left in place. A null input throws on Replace;
                // the exception is logged and null is returned unchanged.
                char[] invalidPath = Path.GetInvalidPathChars();
                foreach (char invalidChr in invalidPath)
                {
                    p_inputStr = p_inputStr.Replace(invalidChr , '_');
                }
            }
            catch (Exception p_objExc) { LogError(p_objExc); }

            return p_inputStr;
        }
        #endregion removeInvalidPathChars

        /// <summary></summary>
        /// <param name="p_dataGrid"></param>
        internal void AddColsToDataGrid(ref SysPropertyGridView p_dataGrid)
        {
            try
            {
                // Adds eleven columns in this order. Each column's name equals a DataTable column
                // created by initFilesTable, so DataPropertyName binding lines each grid column up
                // with its table column. "Deleted", "File_ID" and "Reader ID" are added hidden,
                // which leaves eight visible. Other methods look cells up by these exact strings,
                // including the single-space name of the selection column.
                this.addCheckBoxColumn(  p_dataGrid , " "      , true );
                this.addImageColumn(     p_dataGrid , "Type"   , true );
                this.addCheckBoxColumn(  p_dataGrid , "Deleted" , false );
                this.addTextBoxColumn(   p_dataGrid , "Name"    , true );
                this.addTextBoxColumn(   p_dataGrid , "Created Date"   , true );
                this.addTextBoxColumn(   p_dataGrid , "Modified Date"   , true );
                this.addTextBoxColumn(   p_dataGrid , "Last Access Date"    , true );
                this.addTextBoxColumn(   p_dataGrid , "Size (MB)"        , true );
                this.addLinkColumn(      p_dataGrid , "Preview"        , true );
                this.addTextBoxColumn(   p_dataGrid , "File_ID"        , false);
                this.addTextBoxColumn(   p_dataGrid , "Reader ID"        , false);
            }
            catch( Exception e )
            {
                LogError(e);
            }
        }

        /// <summary></summary>
        /// <param name="p_dataGrid"></param>
        /// <param name="ColumnName"></param>
        /// <param name="p_bVisible"></param>
        internal void addCheckBoxColumn( SysPropertyGridView p_dataGrid , string ColumnName , bool p_bVisible )
        {
            try
            {
                // The column is fixed at 25 pixels and cannot be resized, with its cells centred.
                // Its name, header text and bound property all use the given string.
                DataGridViewCheckBoxColumn oCheckboxColumn = new DataGridViewCheckBoxColumn();
                oCheckboxColumn.ValueType = typeof( bool );
                oCheckboxColumn.Name = ColumnName;
                oCheckboxColumn.Visible = p_bVisible;
                oCheckboxColumn.Width = 25;
                oCheckboxColumn.DataPropertyName = ColumnName;
                oCheckboxColumn.HeaderText = ColumnName;
                oCheckboxColumn.Name = ColumnName;
                oCheckboxColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                oCheckboxColumn.Resizable = DataGridViewTriState.False;
                
                p_dataGrid.Columns.Add( oCheckboxColumn );
                // Only a column named exactly "Deleted" is registered as the grid's
                // ReadDTColumnName. The comparison is ordinal and case-sensitive, so "deleted"
                // would not be registered.
                if (!string.IsNullOrEmpty(ColumnName) && ColumnName.Equals("Deleted"))
                    p_dataGrid.ReadDTColumnName = ColumnName;
            }
            catch( Exception e )
            {
                LogError(e);
            }
        }

        /// <summary></summary>
        /// <param name="p_dataGrid"></param>
        /// <param name="ColumnName"></param>
        /// <param name="visible"></param>
        internal void addTextBoxColumn(  SysPropertyGridView p_dataGrid , string ColumnName , bool visible)
        {
            try
            {
                // Name, DataPropertyName and HeaderText all take the same string, so the visible
                // header text is the table column name itself, for example "Created Date".
                DataGridViewTextBoxColumn oTextBoxColumn = new DataGridViewTextBoxColumn();
                oTextBoxColumn.Name = ColumnName;
                oTextBoxColumn.Visible = visible;
                oTextBoxColumn.DataPropertyName = ColumnName;
                oTextBoxColumn.HeaderText = ColumnName;
                oTextBoxColumn.Name = ColumnName;
                p_dataGrid.Columns.Add( oTextBoxColumn );
            }
            catch( Exception e )
            {
                LogError(e);
            }
        }

        /// <summary></summary>
        /// <param name="p_dataGrid"></param>
        /// <param name="ColumnName"></param>
        /// <param name="visible"></param>
        internal void addLinkColumn( SysPropertyGridView p_dataGrid , string ColumnName , bool visible)
        {
            try
            {
                // A link column bound by name. AddRow writes the text "Preview" into that table
                // column on every row, so each row shows a link with that text.
                DataGridViewLinkColumn oLinkColumn = new DataGridViewLinkColumn();
                oLinkColumn.Name = ColumnName;
                oLinkColumn.Visible = visible;
                oLinkColumn.DataPropertyName = ColumnName;
                oLinkColumn.HeaderText = ColumnName;
                oLinkColumn.Name = ColumnName;
                p_dataGrid.Columns.Add( oLinkColumn );
            }
            catch( Exception e )
            {
                LogError(e);
            }
        }

        /// <summary></summary>
        /// <param name="p_dataGrid"></param>
        /// <param name="ColumnName"></param>
        /// <param name="visible"></param>
        internal void addImageColumn(  SysPropertyGridView p_dataGrid , string ColumnName , bool visible)
        {
            try
            {
                // The true argument selects the icon mode of DataGridViewImageColumn, and
                // ValueType Icon matches the Icon-typed "Type" table column. Bound Icon values
                // therefore render without being converted to Image.
                DataGridViewImageColumn oImgColumn = new DataGridViewImageColumn(true);
                oImgColumn.Name = ColumnName;
                oImgColumn.Visible = visible;
                oImgColumn.DataPropertyName = ColumnName;
                oImgColumn.HeaderText = ColumnName;
                oImgColumn.Name = ColumnName;
                oImgColumn.ValueType = typeof(Icon);
                p_dataGrid.Columns.Add(oImgColumn);
            }
            catch (Exception e)
            {
                LogError(e);
            }
        }

        /// <summary></summary>
        /// <param name="p_dataTable"></param>
        internal void initFilesTable(ref DataTable p_dataTable)
        {
            try
            {
                // Replaces the caller's reference with a brand-new table, so any table passed in
                // is dropped rather than extended. Because the table is new and empty, every
                // Contains check below is false and all eleven columns are added in order.
                p_dataTable = new DataTable();
                if (!p_dataTable.Columns.Contains(" "))
                {
                    p_dataTable.Columns.Add(" ", typeof(bool));
                }
                if (!p_dataTable.Columns.Contains("Type"))
                {
                    p_dataTable.Columns.Add("Type", typeof(Icon));  // For Image Column Types string datatype will not correct the view so changed.
                }
                if (!p_dataTable.Columns.Contains("Deleted"))
                {
                    p_dataTable.Columns.Add("Deleted", typeof(bool));
                }
                if (!p_dataTable.Columns.Contains("Name"))
                {
                    p_dataTable.Columns.Add("Name", typeof(string));
                }
                if (!p_dataTable.Columns.Contains("Created Date"))
                {
                    // Typing these columns as DateTime lets sorting and filtering on the bound
                    // view compare them chronologically rather than as text.
                    p_dataTable.Columns.Add("Created Date", typeof(DateTime));
                }
                if (!p_dataTable.Columns.Contains("Modified Date"))
                {
                    p_dataTable.Columns.Add("Modified Date", typeof(DateTime));
                }
                if (!p_dataTable.Columns.Contains("Last Access Date"))
                {
                    p_dataTable.Columns.Add("Last Access Date", typeof(DateTime));
                }
                if (!p_dataTable.Columns.Contains("Size (MB)"))
                {
                    // Holds whole megabytes as a long; AddRow computes the value with integer
                    // division.
                    p_dataTable.Columns.Add("Size (MB)", typeof(long));
                }
                if (!p_dataTable.Columns.Contains("Preview"))
                {
                    p_dataTable.Columns.Add("Preview", typeof(string));
                }
                if (!p_dataTable.Columns.Contains("File_ID"))
                {
                    // Holds the file node number as text. getSelectedIds and the preview methods
                    // parse it back with long.Parse or Convert.ToInt64.
                    p_dataTable.Columns.Add("File_ID", typeof(string));
                }
                if (!p_dataTable.Columns.Contains("Reader ID"))
                {
                    p_dataTable.Columns.Add("Reader ID", typeof(string));
                }
            }
            catch( Exception e )
            {
                LogError(e);
            }
        }

        /// <summary></summary>
        /// <param name="p_dataGrid"></param>
        internal void DataBindingComplete( ref SysPropertyGridView p_dataGrid )
        {
            try
            {
                // Matches columns by Name and sets fixed widths: 30 for the " " selection column,
                // 30 for Type (whose header is blanked) and 45 for Deleted. It also forces File_ID
                // and Reader ID to be hidden. Columns with any other name keep their current
                // width, and Refresh repaints the grid with the new sizes.
                foreach (DataGridViewColumn columnCollection in p_dataGrid.Columns)
                {
                    if( " " == columnCollection.Name) columnCollection.Width = 30;
                    if ("Type" == columnCollection.Name)
                    {
                        columnCollection.HeaderText = string.Empty;
                        columnCollection.Width = 30;
                    }
                    if( "Deleted" == columnCollection.Name) columnCollection.Width = 45;
                    if (("File_ID" == columnCollection.Name) || ("Reader ID" == columnCollection.Name))
                        columnCollection.Visible = false;
                }
                p_dataGrid.Refresh();
            }
            catch( Exception e )
            {
                LogError(e);
            }
        }

        /// <summary></summary>
        /// <param name="filesTable"></param>
        /// <param name="p_objFile"></param>
        /// <param name="p_bSelNodeStatus"></param>
        /// <param name="p_strReaderID"></param>
        internal void AddRow( ref DataTable filesTable, SysFile p_objFile, bool p_bSelNodeStatus ,string p_strReaderID)
        {
            long size = 0;
            try
            {
                // The row is created detached, filled, and only then added to the table. If any
                // step throws, the catch logs it and the row is never added, so the table gains
                // the whole row or none of it.
                DataRow row = filesTable.NewRow();
                SetIcon(ref row, p_objFile.Name);
                row["Name"] = p_objFile.Name;
                row["Created Date"] = p_objFile.Created;
                row["Modified Date"] = p_objFile.Modified;
                row["Last Access Date"] = p_objFile.LastAccess;
                
                // Integer division truncates to whole mebibytes. For example, 5,767,168 bytes
                // gives 5632 after the first division and 5 after the second. Anything under
                // 1,048,576 bytes gives 0, which is then stored as 1, so small files show 1 rather
                // than 0.
                size = p_objFile.ActualSize / 1024 / 1024;
                if (0 == size)
                    row["Size (MB)"] = 1;
                else
                    row["Size (MB)"] = size;

                row["Preview"] = "Preview";
                row["Deleted"] = p_objFile.Deleted;
                row["File_ID"] = p_objFile.FileID.FileNodeNumber;
                // The reader id comes from the caller rather than from the file object, and is
                // written only when the table has that column. Tables built by initFilesTable
                // always have it.
                if (filesTable.Columns.Contains("Reader ID"))
                    row["Reader ID"] = p_strReaderID;
                filesTable.Rows.Add(row);
            }
            catch( Exception e )
            {
                LogError(e);
            }
        }

        /// <summary>
        /// Picks the Type icon from the text after the last dot, lower-cased, so
        /// "Report.Final.DOCX" gives ".docx" and the Word icon. A name without a dot leaves the
        /// extension null; a switch on null matches no case label and falls to default, so such
        /// files get the Others icon.
        /// </summary>
        private void SetIcon(ref DataRow p_Row, string p_strFileName)
        {
            string strExtension = null;
            try
            {
                if (!string.IsNullOrEmpty(p_strFileName) && p_strFileName.Contains("."))
                    strExtension = p_strFileName.Substring(p_strFileName.LastIndexOf("."));
                if (!string.IsNullOrEmpty(strExtension))
                    strExtension = strExtension.ToLower();

                switch (strExtension)
                {
                    case ".accdb":
                    case ".mdb":
                        p_Row["Type"] = Common.ResourceIcons.Access;
                        break;
                    case ".doc":
                    case ".docx":
                    case ".rtf":
                        p_Row["Type"] = Common.ResourceIcons.Word;
                        break;
                    case ".ppt":
                    case ".pptx":
                        p_Row["Type"] = Common.ResourceIcons.PowerPoint;
                        break;
                    case ".xls":
                    case ".xlsx":
                    case ".csv":
                        p_Row["Type"] = Common.ResourceIcons.Excel;
                        break;
                    case ".pdf":
                        p_Row["Type"] = Common.ResourceIcons.PDF;
                        break;
                    case ".xml":
                        p_Row["Type"] = Common.ResourceIcons.Xml;
                        break;
                    case ".bat":
                        p_Row["Type"] = Common.ResourceIcons.Bat;
                        break;
                    case ".edb":
                        p_Row["Type"] = Common.ResourceIcons.Edb;
                        break;
                    case ".olm":
                        p_Row["Type"] = Common.ResourceIcons.Olm;
                        break;
                    case ".ost":
                        p_Row["Type"] = Common.ResourceIcons.Ost;
                        break;
                    case ".pst":
                        p_Row["Type"] = Common.ResourceIcons.Pst;
                        break;
                    case ".exe":
                    case ".dll":
                        p_Row["Type"] = Common.ResourceIcons.Exe;
                        break;
                    case ".txt":
                        p_Row["Type"] = Common.ResourceIcons.Text;
                        break;
                    case ".eml":
                        p_Row["Type"] = Common.ResourceIcons.Eml;
                        break;
                    case ".msg":
                        p_Row["Type"] = Common.ResourceIcons.Msg;
                        break;
                    // Only these ten image extensions map to the Images icon. Variants not listed,
                    // such as ".tif", fall through to Others.
                    case ".bmp":
                    case ".dib":
                    case ".gif":
                    case ".ico":
                    case ".jfif":
                    case ".jpe":
                    case ".jpeg":
                    case ".jpg":
                    case ".png":
                    case ".tiff":
                        p_Row["Type"] = Common.ResourceIcons.Images;
                        break;
                    default:
                        p_Row["Type"] = Common.ResourceIcons.Others;
                        break;
                }
            }
            catch (Exception err) 
            {
                Common.LogFile.Error(err.Message); 
                Common.LogFile.Error(err.StackTrace);
            }
        }
        /// <summary></summary>
        /// <param name="filesTable"></param>
        /// <param name="p_objFile"></param>
        /// <param name="p_bSelNodeStatus"></param>
        internal void AddRow( ref DataTable filesTable, SysFile p_objFile, bool p_bSelNodeStatus )
        {
            long size = 0;
            try
            {
                // Unlike the overload that takes a reader id, this one sets the " " selection cell
                // from p_bSelNodeStatus. It takes Reader ID from the file's parent folder id and
                // writes that column without checking that it exists. A table without it throws,
                // and the row is not added.
                DataRow row = filesTable.NewRow();
                row[" "] = p_bSelNodeStatus;
                SetIcon(ref row, p_objFile.Name);
                row["Name"] = p_objFile.Name;
                row["Created Date"] = p_objFile.Created;
                row["Modified Date"] = p_objFile.Modified;
                row["Last Access Date"] = p_objFile.LastAccess;
                
                size = p_objFile.ActualSize / 1024 / 1024;
                if (0 == size)
                    row["Size (MB)"] = 1;
                else
                    row["Size (MB)"] = size;

                row["Preview"] = "Preview";
                
                row["Deleted"] = p_objFile.Deleted;
                row["File_ID"] = p_objFile.FileID.FileNodeNumber;
                row["Reader ID"] = p_objFile.FileID.ParentFolderID.ReaderID;
                filesTable.Rows.Add(row);
            }
            catch( Exception e )
            {
                LogError(e);
            }
        }

        /// <summary></summary>
        /// <param name="dataGridView"></param>
        /// <returns></returns>
        internal ArrayList getSelectedIds(ref SysPropertyGridView dataGridView)
        {
            // Rebuilds one FileID for each checked grid row from its hidden File_ID and Reader ID
            // cells. The ids are returned in grid row order.
            ArrayList fileIdsList = new ArrayList();
            try
            {
                String fileId = null;
                String readerId = null;
                Boolean isChecked;
                FileID oFileId = null;
                FolderID oFolderID = null;
                foreach (DataGridViewRow row in dataGridView.Rows)
                {
                    // These direct casts need the cells to hold a string, a string and a bool. A
                    // DBNull or other type throws, the catch ends the whole loop, and only the ids
                    // gathered before that row are returned.
                    fileId = (string)row.Cells["File_ID"].Value;
                    readerId = (string)row.Cells["Reader ID"].Value;
                    isChecked = (bool)row.Cells[" "].Value;
                    if (isChecked)
                    {
                        oFileId = new FileID();
                        oFolderID = new FolderID();
                        // long.Parse turns the text back into the node number, so "4096" becomes
                        // 4096. The new FolderID gets only ReaderID set before it is attached as
                        // the parent.
                        oFileId.FileNodeNumber = long.Parse(fileId);
                        oFolderID.ReaderID = readerId;
                        oFileId.ParentFolderID = oFolderID;
                        fileIdsList.Add(oFileId);
                    }
                }
            }
            catch (Exception p_objExc) { LogError(p_objExc); }
            return fileIdsList;
        }
        /// <summary>
        /// Return the extension of the file name along with the "."
        /// </summary>
        /// <param name="p_FileName">File name with extension</param>
        /// <returns>lower case extension with .</returns>
        internal string GetExtension(string p_FileName)
        {
            string strExtension = string.Empty;
            try
            {
                // Takes everything from the last dot to the end of the whole string, then
                // lower-cases it. "a.tar.GZ" gives ".gz" and "readme" gives an empty string. A
                // null name throws on Contains; the exception is logged and the empty string is
                // still returned.
                const string FILEEXTSTR = ".";
                if (p_FileName.Contains(FILEEXTSTR))
                {
                    int valueIndex = p_FileName.LastIndexOf(FILEEXTSTR);
                    strExtension = p_FileName.Substring(valueIndex);
                }
            }
            catch (Exception p_objExc) { LogError(p_objExc); }
            return strExtension.ToLower();
        }

        /// <summary></summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        internal bool IsPreviewSupported(string FileName)
        {
            bool blStatus = false;
            ArrayList arrPreview = null;
            try
            {
                // Looks for an exact match in a thirteen-entry list that is rebuilt on every call.
                // Because GetExtension lower-cases, "photo.JPG" matches ".jpg", but "photo.jpeg"
                // does not, since ".jpeg" is not listed. A name with no dot returns false without
                // building the list.
                string strExt = GetExtension(FileName);
                if (!string.IsNullOrEmpty(strExt))
                {
                    arrPreview = new ArrayList();
                    arrPreview.Add(".txt");
                    arrPreview.Add(".jpg");
                    arrPreview.Add(".htm");
                    arrPreview.Add(".ico");
                    arrPreview.Add(".html");
                    arrPreview.Add(".log");
                    arrPreview.Add(".ini");
                    arrPreview.Add(".xml");
                    arrPreview.Add(".gif");
                    arrPreview.Add(".bmp");
                    arrPreview.Add(".png");
                    arrPreview.Add(".eml");
                    arrPreview.Add(".emlx");
                    if (arrPreview.Contains(strExt))
                        blStatus = true;
                }
            }
            catch (Exception p_objExc) { LogError(p_objExc); }
            return blStatus;
        }

        /// <summary></summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        internal bool IsImage(string FileName)
        {
            bool blStatus = false;
            ArrayList arrPreview = null;
            try
            {
                // Uses the same list as IsPreviewSupported without ".eml" and ".emlx", eleven
                // entries in all. It returns true for text and markup extensions such as ".txt",
                // ".log" and ".xml" as well as for image extensions.
                string strExt = GetExtension(FileName);
                if (!string.IsNullOrEmpty(strExt))
                {
                    arrPreview = new ArrayList();
                    arrPreview.Add(".txt");
                    arrPreview.Add(".jpg");
                    arrPreview.Add(".htm");
                    arrPreview.Add(".ico");
                    arrPreview.Add(".html");
                    arrPreview.Add(".log");
                    arrPreview.Add(".ini");
                    arrPreview.Add(".xml");
                    arrPreview.Add(".gif");
                    arrPreview.Add(".bmp");
                    arrPreview.Add(".png");
                    if (arrPreview.Contains(strExt))
                        blStatus = true;
                }
            }
            catch (Exception p_objExc) { LogError(p_objExc); }
            return blStatus;
        }

        /// <summary></summary>
        /// <param name="ExtractedFilePath"></param>
        /// <param name="p_webBrowse"></param>
        internal void ShowSavedFile(string ExtractedFilePath, WebBrowser p_webBrowse)
        {
            try
            {
                // Six image extensions, matched case-insensitively at the end of the path, get a
                // small HTML page whose img tag points at the path. A path ending in ".xml" is
                // opened by navigating the browser to the file. Anything else is read as text by
                // ShowFile.
                if (ExtractedFilePath.EndsWith(".jpg", StringComparison.CurrentCultureIgnoreCase) ||
                    ExtractedFilePath.EndsWith(".gif", StringComparison.CurrentCultureIgnoreCase) ||
                    ExtractedFilePath.EndsWith(".bmp", StringComparison.CurrentCultureIgnoreCase) ||
                    ExtractedFilePath.EndsWith(".ico", StringComparison.CurrentCultureIgnoreCase) ||
                    ExtractedFilePath.EndsWith(".jpeg", StringComparison.CurrentCultureIgnoreCase) ||
                    ExtractedFilePath.EndsWith(".png", StringComparison.CurrentCultureIgnoreCase))
                {
                    p_webBrowse.DocumentText = "<html><body><img src= \"" + ExtractedFilePath + "\"></body></html>";
                }
                else if (ExtractedFilePath.EndsWith(".xml", StringComparison.CurrentCultureIgnoreCase))
                {
                    p_webBrowse.Navigate(ExtractedFilePath);
                }
                else
                {
                    ShowFile(ExtractedFilePath, p_webBrowse);
                }
            }
            catch (Exception p_objExc) { LogError(p_objExc); }
        }

        /// <summary></summary>
        /// <param name="ExtractedFilePath"></param>
        /// <param name="p_webBrowse"></param>
        internal void ShowFile(string ExtractedFilePath, WebBrowser p_webBrowse)
        {
            try
            {
                // Reads the whole file with File.ReadAllText, HTML-encodes it and wraps it in pre.
                // Markup inside the file therefore shows as literal text, and line breaks are
                // kept. A missing or locked file throws and is only logged, so the browser keeps
                // its previous content.
                p_webBrowse.DocumentText = "<pre>" + System.Net.WebUtility.HtmlEncode(File.ReadAllText(ExtractedFilePath)) + "</pre>";
            }
            catch (Exception p_objExc) { LogError(p_objExc); }
        }

        /// <summary></summary>
        private void RemoveAllFiles()
        {
            string strExePath = null;
            string[] arrFiles = null;
            try
            {
                // Builds the Previews folder path next to the assembly that contains this class by
                // cutting the location at its last separator. For example, C:\App\x.exe gives
                // C:\App\Previews.
                strExePath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                strExePath = strExePath.Substring(0,
                    strExePath.LastIndexOf(Path.DirectorySeparatorChar));
                strExePath = strExePath + Path.DirectorySeparatorChar + "Previews";

                if (System.IO.Directory.Exists(strExePath))
                {
                    arrFiles = System.IO.Directory.GetFiles(strExePath);
                    // Each delete has its own empty catch, so a locked file is skipped and the
                    // remaining files are still tried. GetFiles lists only the top folder, so
                    // subfolders and their files are left alone.
                    foreach(string strFile in arrFiles)
                    {
                        try
                        {
                            if (System.IO.File.Exists(strFile))
                                System.IO.File.Delete(strFile);
                        }
                        catch
                        { }
                    }
                }
            }
            catch (Exception p_objExc) { LogError(p_objExc); }
        }

        /// <summary></summary>
        /// <param name="Row"></param>
        /// <param name="p_strExtractedFilePath"></param>
        /// <returns></returns>
        internal bool IsMBOXFile(DataGridViewRow Row , out string p_strExtractedFilePath )
        {
            bool    blStatus = false;
            string  strFileID = string.Empty;
            string  strFileName = string.Empty;
            string  strExtractedFilePath = strFileName;
            string  strReaderID = null;
            FileID  objFileID = null;
            Common.ExtractFileParams    objParams = null;
            // The out path starts as an empty string and stays empty on every early exit: a null
            // row, an .eml or .emlx name, or an exception before the final assignment.
            p_strExtractedFilePath = strExtractedFilePath;

            try
            {
                if (null != Row)
                {
                    strFileID = (string)Row.Cells["File_ID"].Value;
                    strFileName = (string)Row.Cells["Name"].Value;
                    // Names ending in .eml or .emlx, in any case, return false before any
                    // extraction or folder cleanup. Those files are never tested for the mailbox
                    // marker here.
                    if (!String.IsNullOrEmpty(strFileName) && 
                        (strFileName.EndsWith(".eml", StringComparison.OrdinalIgnoreCase) ||
                         strFileName.EndsWith(".emlx", StringComparison.OrdinalIgnoreCase)))
                        return blStatus;
                    // The reader id is read from the grid's cache table using the row's grid
                    // index. This picks the right table row only while the grid rows stay in the
                    // same order as the table rows.
                    SysDataGridView sysDataGridView = (SysDataGridView)Row.DataGridView;
                    DataTable filesTable = sysDataGridView.m_dtCacheSource;
                    if (filesTable.Columns.Contains("Reader ID"))
                        strReaderID = filesTable.Rows[Row.Index]["Reader ID"].ToString();
                    objFileID = new FileID(  );
                    objFileID.FileNodeNumber = System.Convert.ToInt64( strFileID );
                    objParams = new Common.ExtractFileParams();
                    objParams.objFileID = objFileID;
                    objParams.strFileName = strFileName;
                    if( !String.IsNullOrEmpty( strReaderID ) )
                        objParams.strReaderID = strReaderID;
                    // Extraction is requested with preview on and the partial flag set.
                    // IsMBOXFile(string) then tests only the first bytes of the result.
                    objParams.blExtractAndPreview = true;
                    objParams.blIsPartial = true;
                    // Clears the Previews folder before extracting, so files from earlier previews
                    // are deleted first.
                    RemoveAllFiles();
                    this.eExtractFile( objParams, out strExtractedFilePath);
                    if (IsMBOXFile(strExtractedFilePath))
                    {
                        try
                        {
                            // The partial copy is deleted before the full extraction. A failed
                            // delete is ignored, and the full extraction still runs.
                            if (System.IO.File.Exists(strExtractedFilePath))
                                System.IO.File.Delete(strExtractedFilePath);
                        }
                        catch { }
                        objParams.blIsPartial = false;
                        // The second call reuses the same parameters with the partial flag
                        // cleared, and its path replaces the partial one in the out parameter. A
                        // non-mailbox result keeps the partial file's path.
                        this.eExtractFile(objParams, out strExtractedFilePath);
                        blStatus = true;
                    }
                    else
                    {
                        blStatus = false;
                    }
                    p_strExtractedFilePath = strExtractedFilePath;
                }

            }
            catch (Exception p_objExc) { LogError(p_objExc); }
            return blStatus;
        }


        /// <summary></summary>
        /// <param name="Row"></param>
        /// <param name="p_strExtractedFilePath"></param>
        /// <param name="p_blIsPartial"></param>
        /// <returns></returns>
        internal bool IsMBOXFile(DataGridViewRow Row, out string p_strExtractedFilePath, bool p_blIsPartial)
        {
            // Follows the same steps as the two-argument overload with three differences: a single
            // extraction whose partial flag comes from the caller, no early exit for .eml or .emlx
            // names, and no deletion. The extracted path is returned whether or not the marker
            // test succeeds.
            bool blStatus = false;
            string strFileID = string.Empty;
            string strFileName = string.Empty;
            string strExtractedFilePath = strFileName;
            string strReaderID = null;
            FileID objFileID = null;
            Common.ExtractFileParams objParams = null;
            p_strExtractedFilePath = strExtractedFilePath;

            try
            {
                if (null != Row)
                {
                    strFileID = (string)Row.Cells["File_ID"].Value;
                    strFileName = (string)Row.Cells["Name"].Value;
                    SysDataGridView sysDataGridView = (SysDataGridView)Row.DataGridView;
                    DataTable filesTable = sysDataGridView.m_dtCacheSource;
                    if (filesTable.Columns.Contains("Reader ID"))
                        strReaderID = filesTable.Rows[Row.Index]["Reader ID"].ToString();
                    objFileID = new FileID();
                    objFileID.FileNodeNumber = System.Convert.ToInt64(strFileID);
                    objParams = new Common.ExtractFileParams();
                    objParams.objFileID = objFileID;
                    objParams.strFileName = strFileName;
                    if (!String.IsNullOrEmpty(strReaderID))
                        objParams.strReaderID = strReaderID;
                    objParams.blExtractAndPreview = true;
                    objParams.blIsPartial = p_blIsPartial;
                    RemoveAllFiles();
                    this.eExtractFile(objParams, out strExtractedFilePath);
                    if (IsMBOXFile(strExtractedFilePath))
                    {
                        blStatus = true;
                    }
                    else
                    {
                        blStatus = false;
                    }
                    p_strExtractedFilePath = strExtractedFilePath;
                }
            }
            catch (Exception p_objExc) { LogError(p_objExc); }
            return blStatus;
        }
        /// <summary></summary>
        /// <param name="Row"></param>
        /// <param name="p_objFile"></param>
        /// <returns></returns>
        internal CustomPropertyGridClass GetProperties(DataGridViewRow Row, SysFile p_objFile)
        {
            // Returns an empty collection when Row or p_objFile is null. Otherwise it adds, in
            // order: file name, the three dates, actual size, size on disk, and the first FilePath
            // entry when the list has at least one entry.
            CustomProperty oCustomProperty = null;
            CustomPropertyGridClass arrProperty = new CustomPropertyGridClass();
            string strFileID = null;
            FileID objFileID = null;
            string strReaderID = null;

            try
            {
                if (Row != null && null != p_objFile)
                {
                    objFileID = new FileID();
                    strFileID = (string)Row.Cells["File_ID"].Value;

                    SysDataGridView sysDataGridView = (SysDataGridView)Row.DataGridView;
                    DataTable filesTable = sysDataGridView.m_dtCacheSource;
                    if (filesTable.Columns.Contains("Reader ID"))
                        strReaderID = filesTable.Rows[Row.Index]["Reader ID"].ToString();
                    // A File_ID that Convert.ToInt64 cannot parse throws here, before any property
                    // is added, so the caller gets an empty collection.
                    objFileID.FileNodeNumber = System.Convert.ToInt64(strFileID);

                    oCustomProperty = new CustomProperty("File Name", p_objFile.Name, true, true, string.Empty, "File Name");
                    arrProperty.Add(oCustomProperty);

                    // Dates and sizes are converted with ToString, so their text follows the
                    // current culture's formatting.
                    oCustomProperty = new CustomProperty("Created Date", p_objFile.Created.ToString(), true, true, string.Empty, "Created Date");
                    arrProperty.Add(oCustomProperty);

                    oCustomProperty = new CustomProperty("Modified Date", p_objFile.Modified.ToString(), true, true, string.Empty, "Modified Date");
                    arrProperty.Add(oCustomProperty);

                    oCustomProperty = new CustomProperty("Last Access", p_objFile.LastAccess.ToString(), true, true, string.Empty, "Last Access");
                    arrProperty.Add(oCustomProperty);

                    oCustomProperty = new CustomProperty("Actual Size", p_objFile.ActualSize.ToString(), true, true, string.Empty, "Actual Size");
                    arrProperty.Add(oCustomProperty);

                    oCustomProperty = new CustomProperty("Size On Disk", p_objFile.SizeOnDisk.ToString(), true, true, string.Empty, "Size On Disk");
                    arrProperty.Add(oCustomProperty);

                    if(p_objFile.FilePath!=null && p_objFile.FilePath.Count > 0)
                    {
                        oCustomProperty = new CustomProperty("File Path", p_objFile.FilePath[0], true, true, string.Empty, "File Path");
                        arrProperty.Add(oCustomProperty);
                    }
                }
            }
            catch (Exception p_objExc) { LogError(p_objExc); }
            return arrProperty;
        }
        /// <summary></summary>
        /// <param name="Row"></param>
        /// <returns></returns>
        internal bool ShowFilePreview(DataGridViewRow Row)
        {
            bool blStatus = false;
            string strFileID = null;
            string strFileName = null;
            string strReaderID = null;
            string strExtractedFilePath = string.Empty;
            FileID objFileID = null;

            Common.ExtractFileParams objParams = null;

            try
            {
                if (null != Row)
                {
                    strFileID = (string)Row.Cells["File_ID"].Value;
                    strFileName = (string)Row.Cells["Name"].Value;

                    SysDataGridView sysDataGridView = (SysDataGridView)Row.DataGridView;
                    DataTable filesTable = sysDataGridView.m_dtCacheSource;
                    if (filesTable.Columns.Contains("Reader ID"))
                        strReaderID = filesTable.Rows[Row.Index]["Reader ID"].ToString();

                    objFileID = new FileID();
                    objFileID.FileNodeNumber = System.Convert.ToInt64(strFileID);

                    objParams = new Common.ExtractFileParams();
                    objParams.objFileID = objFileID;
                    objParams.strFileName = strFileName;
                    if (!String.IsNullOrEmpty(strReaderID))
                        objParams.strReaderID = strReaderID;
                    objParams.blExtractAndPreview = false;
                    RemoveAllFiles();
                    // A supported name is extracted once with preview off. A name ending in .eml
                    // or .emlx is then extracted again with preview on, parsed into a mail and
                    // shown in a modal Preview dialog. Only that e-mail case returns true.
                    if (IsPreviewSupported(strFileName))
                    {
                        this.eExtractFile( objParams, out strExtractedFilePath);
                        if ((strFileName.EndsWith(".eml", StringComparison.OrdinalIgnoreCase) ||
                            strFileName.EndsWith(".emlx", StringComparison.OrdinalIgnoreCase)) && (null != this.eExtractFile))
                        {
                            objParams.blExtractAndPreview = true;
                            this.eExtractFile(objParams, out strExtractedFilePath);
                            MailManipulator objMailHelper = new MailManipulator();
                            AttachFilterOptions _attachFilterOptions = new AttachFilterOptions();
                            _attachFilterOptions.ExcludeAll = false;
                            _attachFilterOptions.ExcludeSpecific = false;
                            // Fills objMailHelper.m_objMail from the extracted file with both
                            // attachment exclusions turned off. ShowMail then receives that mail
                            // object.
                            objMailHelper.MailHeaderPropertiesMapping(strExtractedFilePath , string.Empty , string.Empty , _attachFilterOptions );
                            objPreview = new Preview();
                            objPreview.ShowMail(objMailHelper.m_objMail);
                            // ShowDialog blocks until the user closes the dialog, so this method
                            // returns only after the preview has been dismissed.
                            objPreview.ShowDialog();
                            blStatus = true;
                        }
                    }
                    else if (IsPreviewSupported(strFileName))
                    {
                        if ((strFileName.EndsWith(".eml", StringComparison.OrdinalIgnoreCase) ||
                            strFileName.EndsWith(".emlx", StringComparison.OrdinalIgnoreCase)) && (null != this.eExtractFile) )
                        {
                            objParams.blExtractAndPreview = true;
                            this.eExtractFile(objParams, out strExtractedFilePath);
                            MailManipulator objMailHelper = new MailManipulator();
                            AttachFilterOptions _attachFilterOptions = new AttachFilterOptions();
                            _attachFilterOptions.ExcludeAll = false;
                            _attachFilterOptions.ExcludeSpecific = false;
                            objMailHelper.MailHeaderPropertiesMapping(strExtractedFilePath , string.Empty , string.Empty , _attachFilterOptions );
                            objPreview = new Preview();
                            objPreview.ShowMail(objMailHelper.m_objMail);
                            objPreview.ShowDialog();
                            blStatus = true;
                        }
                    }
                }
            }
            catch (Exception p_objExc) { LogError(p_objExc); }
            return blStatus;
        }

        /// <summary></summary>
        /// <param name="Row"></param>
        /// <param name="p_blIsPropertyView"></param>
        /// <returns></returns>
        internal bool PreviewSelRows(DataGridViewRow Row,bool p_blIsPropertyView)
        {
            bool blStatus = false;
            string strFileID = null;
            string strFileName = null;
            string strReaderID = null;
            string strExtractedFilePath = string.Empty;
            FileID objFileID = null;

            Common.ExtractFileParams objParams = null;

            try
            {
                if (null != Row)
                {
                    strFileID = (string)Row.Cells["File_ID"].Value;
                    strFileName = (string)Row.Cells["Name"].Value;

                    SysDataGridView sysDataGridView = (SysDataGridView)Row.DataGridView;
                    DataTable filesTable = sysDataGridView.m_dtCacheSource;
                    if (filesTable.Columns.Contains("Reader ID"))
                        strReaderID = filesTable.Rows[Row.Index]["Reader ID"].ToString();

                    objFileID = new FileID();
                    objFileID.FileNodeNumber = System.Convert.ToInt64(strFileID);

                    objParams = new Common.ExtractFileParams();
                    objParams.objFileID = objFileID;
                    objParams.strFileName = strFileName;
                    if (!String.IsNullOrEmpty(strReaderID))
                        objParams.strReaderID = strReaderID;
                    objParams.blExtractAndPreview = false;
                    RemoveAllFiles();
                    // When p_blIsPropertyView is true, or IsPreviewSupported rejects the name, no
                    // extraction happens and the else branch shows the no-preview image instead.
                    if ((false == p_blIsPropertyView) && IsPreviewSupported(strFileName))
                    {
                        // For e-mail names: extract with preview on, then attach a fresh MailID
                        // whose m_strGenericID is the row's reader id before
                        // MailHeaderPropertiesMapping runs. The reader id is null when the cache
                        // table has no Reader ID column. The mail is then shown modally.
                        if ((strFileName.EndsWith(".eml", StringComparison.OrdinalIgnoreCase) ||
                            strFileName.EndsWith(".emlx", StringComparison.OrdinalIgnoreCase)) && (null != this.eExtractFile))
                        {
                            objParams.blExtractAndPreview = true;
                            this.eExtractFile(objParams, out strExtractedFilePath);
                            MailManipulator objMailHelper = new MailManipulator();
                            AttachFilterOptions _attachFilterOptions = new AttachFilterOptions();
                            _attachFilterOptions.ExcludeAll = false;
                            _attachFilterOptions.ExcludeSpecific = false;
                            objMailHelper.m_objMail.m_objMail_ID = new MailID();
                            objMailHelper.m_objMail.m_objMail_ID.m_strGenericID = strReaderID;
                            objMailHelper.MailHeaderPropertiesMapping(strExtractedFilePath , string.Empty , string.Empty , _attachFilterOptions );
                            objPreview = new Preview();
                            objPreview.ShowMail(objMailHelper.m_objMail);
                            objPreview.ShowDialog();
                            blStatus = true;
                        }
                        else if(IsImage(strFileName))
                        {
                            objParams.blExtractAndPreview = true;
                            this.eExtractFile(objParams, out strExtractedFilePath);
                            objPreview = new Preview();
                            objPreview.ShowPreview(strExtractedFilePath);
                            objPreview.ShowDialog();
                            blStatus = true;
                        }
                        else
                        {
                            // Builds an Images folder beside the assembly and normalises the path
                            // through Uri.LocalPath. It creates the folder if missing, then shows
                            // Common.NoPrevAvailImageName from it only when that file exists.
                            // Otherwise nothing is shown and false is returned.
                            string strExePath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                            string strNoPreviewImagePath = Path.Combine(strExePath, "Images");
                            Uri _uri = new Uri(strNoPreviewImagePath);
                            strNoPreviewImagePath = _uri.LocalPath;
                            if (!Directory.Exists(strNoPreviewImagePath)) Directory.CreateDirectory(strNoPreviewImagePath);
                            strNoPreviewImagePath = strNoPreviewImagePath + Path.DirectorySeparatorChar + Common.NoPrevAvailImageName;
                            if (File.Exists(strNoPreviewImagePath))
                            {
                                objPreview = new Preview();
                                objPreview.ShowPreview(strNoPreviewImagePath);
                                objPreview.ShowDialog();
                                blStatus = true;
                            }
                        }
                    }
                    else
                    {
                        // Same no-preview fallback as the branch above: the Images folder is
                        // created if missing, and the image is shown only when the file is
                        // present.
                        string strExePath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                        string strNoPreviewImagePath = Path.Combine(strExePath, "Images");
                        Uri _uri = new Uri(strNoPreviewImagePath);
                        strNoPreviewImagePath = _uri.LocalPath;
                        if (!Directory.Exists(strNoPreviewImagePath)) Directory.CreateDirectory(strNoPreviewImagePath);
                        strNoPreviewImagePath = strNoPreviewImagePath + Path.DirectorySeparatorChar + Common.NoPrevAvailImageName;
                        if (File.Exists(strNoPreviewImagePath))
                        {
                            objPreview = new Preview();
                            objPreview.ShowPreview(strNoPreviewImagePath);
                            objPreview.ShowDialog();
                            blStatus = true;
                        }
                    }

                }
            }
            catch (Exception p_objExc) { LogError(p_objExc); }
            return blStatus;
        }

        /// <summary></summary>
        /// <param name="Row"></param>
        /// <param name="p_objControlToView"></param>
        /// <returns></returns>
        internal bool PreviewSelRows(DataGridViewRow Row , out System.Windows.Forms.Control p_objControlToView )
        {
            // Builds the file id from the row and extracts the file when IsEMailFile accepts the
            // name, which it does for any non-empty name, and only when a handler is subscribed.
            // It does not clear the Previews folder or pass a reader id. Every path returns false
            // with a null p_objControlToView.
            bool    blStatus = false;
            string  strFileID = null;
            string  strFileName = null;
            string  strExtractedFilePath = string.Empty;
            FileID  objFileID = null;
            Common.ExtractFileParams objParams = null;
            p_objControlToView = null;
            try
            {
                if (null != Row)
                {
                    strFileID = (string)Row.Cells["File_ID"].Value;
                    strFileName = (string)Row.Cells["Name"].Value;
                    objFileID = new FileID();
                    objFileID.FileNodeNumber = System.Convert.ToInt64(strFileID);
                    objParams = new Common.ExtractFileParams();
                    objParams.objFileID = objFileID;
                    objParams.strFileName = strFileName;
                    if (IsEMailFile(strFileName))
                    {
                        if (null != this.eExtractFile)
                            this.eExtractFile(objParams, out strExtractedFilePath);
                    }
                }
            }
            catch (Exception p_objExc) { LogError(p_objExc); }
            return blStatus;
        }

        #region IsMBOXMarkerFound
        /// <summary></summary>
        /// <param name="p_bytMailData"></param>
        /// <param name="p_iIndex"></param>
        /// <returns></returns>
        private bool IsMBOXMarkerFound(ref byte[] p_bytMailData, ref int p_iIndex)
        {
            // From index 2 upward, a match needs the byte just before the index to equal one of
            // two fixed values, followed by a fixed five-byte sequence starting at the index.
            // Below 2, including IsMBOXFile's index 0, the preceding-byte test is skipped. If the
            // five-byte test fails, isValidEmlx tries its own patterns at the same index. Both ref
            // arguments are read but never changed.
            if (p_iIndex - 2 >= 0)
            {
                if (((p_bytMailData[p_iIndex - 1] == 0x0a) || (p_bytMailData[p_iIndex - 1] == 0x0d)) &&
                    (p_bytMailData[p_iIndex] == 0x46 &&
                        p_bytMailData[p_iIndex + 1] == 0x72 &&
                        p_bytMailData[p_iIndex + 2] == 0x6F &&
                        p_bytMailData[p_iIndex + 3] == 0x6D &&
                        p_bytMailData[p_iIndex + 4] == 0x20))
                    return true;
                else if (isValidEmlx(ref p_bytMailData, ref p_iIndex)) return true;
                else
                    return false;
            }
            else
            {
                if ((p_bytMailData[p_iIndex] == 0x46 &&
                        p_bytMailData[p_iIndex + 1] == 0x72 &&
                        p_bytMailData[p_iIndex + 2] == 0x6F &&
                        p_bytMailData[p_iIndex + 3] == 0x6D &&
                        p_bytMailData[p_iIndex + 4] == 0x20))
                    return true;
                else if (isValidEmlx(ref p_bytMailData, ref p_iIndex)) return true;
                else
                    return false;
            }
        }
        #endregion IsMBOXMarkerFound

        #region isValidEmlx
        /// <summary></summary>
        /// <param name="p_bytMailData"></param>
        /// <param name="p_iIndex"></param>
        /// <returns></returns>
        private bool isValidEmlx(ref byte[] p_bytMailData , ref int p_iIndex )
        {
            // From index 2 upward, it repeats the preceding-byte and five-byte test with the same
            // values written in decimal. Below 2, it tries six patterns in turn and returns true
            // on the first match: the five-byte sequence at offset 0, a seven-byte sequence at
            // offset 0, a six-byte sequence at offsets 4 and 7, and the seven-byte sequence at
            // offsets 5 and 6. The deepest byte read is at offset 12, so a full check needs 13
            // bytes.
            if (p_iIndex - 2 >= 0)
            {
                if (((p_bytMailData[p_iIndex - 1] == 10) || (p_bytMailData[p_iIndex - 1] == 13)) &&
                    (p_bytMailData[p_iIndex] == 70 &&
                        p_bytMailData[p_iIndex + 1] == 114 &&
                        p_bytMailData[p_iIndex + 2] == 111 &&
                        p_bytMailData[p_iIndex + 3] == 109 &&
                        p_bytMailData[p_iIndex + 4] == 32))
                    return true;
                else return false;
            }
            else
            {
                if ((p_bytMailData[p_iIndex] == 70 &&   
                        p_bytMailData[p_iIndex + 1] == 114 &&    
                        p_bytMailData[p_iIndex + 2] == 111 &&    
                        p_bytMailData[p_iIndex + 3] == 109 &&    
                        p_bytMailData[p_iIndex + 4] == 32))
                    return true;
                else if ((p_bytMailData[p_iIndex] == 82 &&
                        p_bytMailData[p_iIndex + 1] == 101 &&
                        p_bytMailData[p_iIndex + 2] == 116 &&
                        p_bytMailData[p_iIndex + 3] == 117 &&
                        p_bytMailData[p_iIndex + 4] == 114 && 
                        p_bytMailData[p_iIndex + 5] == 110 &&
                        p_bytMailData[p_iIndex + 6] == 45))
                    return true;
                else if ((p_bytMailData[p_iIndex + 4] == 70 &&
                        p_bytMailData[p_iIndex + 5] == 114 &&
                        p_bytMailData[p_iIndex + 6] == 111 &&
                        p_bytMailData[p_iIndex + 7] == 109 &&
                        p_bytMailData[p_iIndex + 8] == 58 &&
                        p_bytMailData[p_iIndex + 9] == 32))
                    return true;
                else if ((p_bytMailData[p_iIndex+7] == 70 &&
                        p_bytMailData[p_iIndex+8] == 114 &&
                        p_bytMailData[p_iIndex+9] == 111 &&
                        p_bytMailData[p_iIndex+10] == 109 &&
                        p_bytMailData[p_iIndex+11] == 58 &&
                        p_bytMailData[p_iIndex+12] == 32))
                    return true;
                else if ((p_bytMailData[p_iIndex + 5] == 82 &&
                        p_bytMailData[p_iIndex + 6] == 101 &&
                        p_bytMailData[p_iIndex + 7] == 116 &&
                        p_bytMailData[p_iIndex + 8] == 117 &&
                        p_bytMailData[p_iIndex + 9] == 114 &&
                        p_bytMailData[p_iIndex + 10] == 110 &&
                        p_bytMailData[p_iIndex + 11] == 45))
                    return true;
                else if ((p_bytMailData[p_iIndex + 6] == 82 &&
                        p_bytMailData[p_iIndex + 7] == 101 &&
                        p_bytMailData[p_iIndex + 8] == 116 &&
                        p_bytMailData[p_iIndex + 9] == 117 &&
                        p_bytMailData[p_iIndex + 10] == 114 &&
                        p_bytMailData[p_iIndex + 11] == 110 &&
                        p_bytMailData[p_iIndex + 12] == 45))
                    return true;
                else return false;
            }
        }
        #endregion isValidEmlx

        #region IsMBOXFile
        /// <summary></summary>
        /// <param name="p_strSourceFile"></param>
        /// <returns></returns>
        internal bool IsMBOXFile(string p_strSourceFile)
        {
            // A null or empty path returns false without touching the disk. Otherwise up to 15
            // bytes are read from the start of the file; ReadBytes returns fewer at end of file,
            // and an empty file gives an empty array. Those bytes are tested at index 0. A pattern
            // that reads past the array throws, and the catch turns that into false.
            bool blStatus = false;
            if (string.IsNullOrEmpty(p_strSourceFile))
                return blStatus;
            try
            {
                FileStream fs = new FileStream(p_strSourceFile, FileMode.Open, FileAccess.Read);
                BinaryReader br = new BinaryReader(fs);
                byte[] input = br.ReadBytes(15);
                int index = 0;
                // Both the stream and the reader are closed before the test, which then works only
                // on the in-memory copy of the bytes.
                fs.Close();
                br.Close();
                blStatus = IsMBOXMarkerFound(ref input, ref index);
            }
            catch (Exception p_objExc) { LogError(p_objExc); }
            return blStatus;
        }

        #endregion IsMBOXFile

        #region IsEMailFile
        /// <summary></summary>
        /// <param name="p_strFileName"></param>
        /// <returns></returns>
        internal bool IsEMailFile(string p_strFileName)
        {
            // Returns true for any non-empty name and false for null or empty; the extension is
            // never examined.
            bool blStatus = false;

            if (!string.IsNullOrEmpty(p_strFileName))
            {
                blStatus = true;
            }
            return blStatus;
        }

        #endregion IsEMailFile

        #region getFixedDrives
        /// <summary></summary>
        /// <returns></returns>
        internal System.Collections.ArrayList getFixedDrives()
        {
            System.Collections.ArrayList arrList = new ArrayList();
            try
            {
                // Keeps only fixed drives whose root GetMountPoint accepts. The backslash is
                // stripped from each kept name, so "C:\" is stored as "C:".
                DriveInfo[] drives = DriveInfo.GetDrives();
                string drivename = string.Empty;

                foreach (DriveInfo di in drives)
                {
                    drivename = string.Empty;
                    if (di.DriveType == DriveType.Fixed)
                    {
                        if (!string.IsNullOrEmpty(this.GetMountPoint(di.Name)))
                        {
                            drivename = di.Name.Replace(@"\", string.Empty);
                            arrList.Add(drivename);
                        }
                    }
                }
            }
            catch (Exception p_objExc) { LogError(p_objExc); }
            return arrList;
        }
        #endregion getFixedDrives

        #region GetMountPoint
        /// <summary></summary>
        /// <param name="p_MountPath"></param>
        /// <returns></returns>
        internal string GetMountPoint(string p_MountPath)
        {
            string strMountPoint = null;
            try
            {
                // Strips backslashes from the path root, so "C:\" becomes "C:", and queries its
                // device target into a 250-character buffer. A relative path has an empty root, so
                // no query runs and the path is returned unchanged. A null path throws, and null
                // is returned.
                System.Text.StringBuilder sb = new System.Text.StringBuilder(250);
                string dosname = System.IO.Path.GetPathRoot(p_MountPath).Replace(@"\", "");

                if (!String.IsNullOrEmpty(dosname))
                    Helper.QueryDosDevice(dosname, sb, 250);

                // A target containing \??\ makes the method return an empty string. Any other
                // target, or an empty buffer after a failed query, returns the input path. Callers
                // use IsNullOrEmpty, so they treat null and empty alike as rejected.
                if (sb.ToString().Contains(@"\??\"))
                {
                    strMountPoint = string.Empty;
                }
                else
                {
                    strMountPoint = p_MountPath;
                }
            }
            catch (Exception p_objExc) { LogError(p_objExc); }
            return strMountPoint;
        }
        #endregion GetMountPoint

        #region addFixedDrivesToComboBox

        /// <summary></summary>
        /// <param name="ComboBoxPartition"></param>
        /// <param name="p_arrFixedDrives"></param>
        internal void addFixedDrivesToComboBox(ref  System.Windows.Forms.ComboBox ComboBoxPartition, System.Collections.ArrayList p_arrFixedDrives)
        {
            try
            {
                // Re-checks each name with GetMountPoint before adding it, so names from
                // getFixedDrives such as "C:" pass again. With a null combo box nothing is added,
                // but the query still runs for each entry. A non-string entry throws and ends the
                // loop.
                foreach (string drivename in p_arrFixedDrives)
                {
                    if (!string.IsNullOrEmpty(this.GetMountPoint(drivename)))
                    {
                        if (null != ComboBoxPartition)
                            ComboBoxPartition.Items.Add(drivename);
                    }
                }
            }
            catch (Exception p_objExc) { LogError(p_objExc); }
        }

        #endregion addFixedDrivesToComboBox

        #region getDoubleQuotedString
        /// <summary></summary>
        /// <param name="p_strToParse"></param>
        /// <returns></returns>
        internal string  getDoubleQuotedString(string p_strToParse)
        {
            string  strResult = string.Empty;

            try
            {
                // Returns the text between the first two double quotes. In key = "value" x, the
                // first quote is at index 6, so the head moves to 7. The next quote is at 12, so
                // the length is 5 and the result is "value". A single unmatched quote, no quote, a
                // null input or an empty input all give an empty string, and "" gives an empty
                // string too.
                if (!string.IsNullOrEmpty(p_strToParse))
                {
                    string strChar = "\"";
                    int iHeadIndex = -1;
                    int iTailIndex = -1;
                    int iLength = 0;
                    
                    iHeadIndex = p_strToParse.IndexOf(strChar);

                    if (-1 != iHeadIndex)
                    {
                        iHeadIndex++;
                        iTailIndex = p_strToParse.IndexOf(strChar, iHeadIndex);             
                        
                        if (-1 != iTailIndex)
                        {
                            iLength = iTailIndex - iHeadIndex;
                            strResult = p_strToParse.Substring(iHeadIndex, iLength);
                        }
                    }
                }
            }
            catch (Exception p_objExc) { LogError(p_objExc); }
            return strResult;
        }

        #endregion getDoubleQuotedString

        #region getValueFrmVMX
        /// <summary></summary>
        /// <param name="p_VMFolderPath"></param>
        /// <param name="p_Key"></param>
        /// <returns></returns>
        internal string getValueFrmVMX(string p_VMFolderPath, string p_Key)
        {
            string strValue = string.Empty;
            
            return strValue;
        }

        #endregion getValueFrmVMX

        #endregion Methods (Internal)

        #region Methods (Private)

        #region GetNodeCollectionAt
        /// <summary></summary>
        /// <param name="p_iNodeLevel"></param>
        /// <param name="p_iNodeIndex"></param>
        /// <returns></returns>
        internal System.Windows.Forms.TreeNodeCollection  GetNodeCollectionAt( int p_iNodeLevel, int p_iNodeIndex, ref SysTreeView p_sysTreeView)
        {
            // Starting at the roots, the loop descends into the first node's children while the
            // level is below p_iNodeLevel, restarting the index each time. At the target level, it
            // returns the children of the node at p_iNodeIndex. For example, level 1 and index 2
            // give root[0].Nodes[2].Nodes. If the index is past the end, the level's own
            // collection is returned; if a node on the path has no children, an empty collection
            // is returned.
            System.Windows.Forms.TreeNodeCollection trCollection = p_sysTreeView.Nodes;

            try
            {
                for (int i = 0; i < trCollection.Count; i++)
                {
                    TreeNode oTreeNode = trCollection[i];
                    if (oTreeNode.Level == p_iNodeLevel && i == p_iNodeIndex)
                    {
                        trCollection = oTreeNode.Nodes;
                        break;
                    }
                    if (oTreeNode.Level < p_iNodeLevel)
                    {
                        trCollection = oTreeNode.Nodes;
                        i = -1;
                    }
                }
            }
            catch( Exception e )
            {
                LogError(e);
            }
            return trCollection;
        }
        #endregion GetNodeCollectionAt

        #region GetSelectedFolderIds
        /// <summary></summary>
        /// <returns></returns>
        internal System.Collections.ArrayList GetSelectedFolderIds( ref SysTreeView p_sysTreeView)
        {
            System.Collections.ArrayList arrSelFolderIds = new System.Collections.ArrayList();

            try
            {
                // Walks the whole tree depth-first and pre-order from the roots, so ids are
                // returned in the top-to-bottom order of the checked nodes.
                findSelectedNodesRecursively(p_sysTreeView.Nodes, ref arrSelFolderIds);
            }
            catch( Exception eSelectedFolderIds )
            {
                LogError(eSelectedFolderIds);
            }
            return arrSelFolderIds;
        }
        #endregion GetSelectedFolderIds

        #region findSelectedNodesRecursively
        /// <summary></summary>
        /// <param name="SubNodeColl"></param>
        /// <param name="arrSelFolderIds"></param>
        private void findSelectedNodesRecursively( System.Windows.Forms.TreeNodeCollection SubNodeColl , ref System.Collections.ArrayList arrSelFolderIds)
        {
            TagProperties tagProp = null;
            try
            {
                foreach (TreeNode objTree in SubNodeColl)
                {
                    // A node contributes its folder id only if it has a Tag, is checked, is at
                    // level 1 or deeper, and its Tag is a TagProperties whose objTag is exactly
                    // SysFolder (a type-equality test, so a subclass is skipped). Root nodes are
                    // never collected. Children are visited whether or not the parent qualifies,
                    // so a checked child under an unchecked parent is still found.
                    if (null != objTree.Tag)
                    {
                        if (objTree.Checked && objTree.Level >= 1)
                        {
                            // Direct cast: a Tag of another type throws. This call's catch logs it
                            // and stops the remaining siblings at this level and their subtrees,
                            // while the parent call's loop carries on.
                            tagProp = (TagProperties)(objTree.Tag);
                            if (null != tagProp)
                            {
                                // Both branches add the folder id the same way, so depth beyond
                                // level 1 does not change what is collected.
                                if (objTree.Level >= 2)
                                {
                                    if (null != tagProp.objTag && tagProp.objTag.GetType() == typeof(SysFolder))
                                        arrSelFolderIds.Add(((SysFolder)tagProp.objTag).FolderID);
                                }
                                else
                                {
                                    if (null != tagProp.objTag && tagProp.objTag.GetType() == typeof(SysFolder))
                                        arrSelFolderIds.Add(((SysFolder)tagProp.objTag).FolderID);
                                }
                            }
                        }
                    }
                    if (null != objTree.Nodes && objTree.Nodes.Count > 0)
                        findSelectedNodesRecursively(objTree.Nodes, ref arrSelFolderIds);
                }
            }
            catch( Exception eFindSelNodesRec )
            {
                LogError(eFindSelNodesRec);
            }
        }
        #endregion findSelectedNodesRecursively

        #endregion Methods (Private)

    }// End of class
    #endregion CLASS: Helper
}
#endregion Namespace
