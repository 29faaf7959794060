/*
 * Presents the add-file dialog: it fills the view's label text from a resource manager, checks the
 * path and filter choices the user made, and keeps two path lists that live on the view,
 * SelectedFilesPath and ScannedFilesPath. GiveSourceFilePath shows the view modally and then
 * copies whatever SelectedFilesPath holds. Validate is what grows those lists, calling
 * SearchFilesInDir, RemoveAlreadyScannedFiles and AddNewFiles in that order for a folder. A shared
 * instance comes from GetPresenterInstance. Most failures are caught and written to LogFile rather
 * than thrown, so callers see null, false or an empty list instead of an exception.
 */
namespace TORTEZA.FileSystemUIComponent
{
    #region USING

    using static Common;
    using Message = Common.Message;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using TORTEZA.FileSystemItems;
    using GalneVan.Tools;
    using SYSLocalLibrary;
    using System.Diagnostics;

    #endregion USING

    /// <summary>
    /// Presenter class of Add File
    /// </summary>
    internal class AddFileViewPresenter
    {
        #region Declarations

        /// <summary>
        /// Instance of AddFileView.
        /// </summary>
        internal AddFileView objAddFileView;
        internal AddFileViewWithoutBrowseOption objAddFileWithoutBrowse;

        /// <summary>
        /// ViewModel Manager object
        /// </summary>
        private ViewModelManager objVMManager;

        /// <summary>
        /// Contains scan filter values
        /// </summary>
        internal TORTEZA.FileSystemItems.SCAN_FILTER objScanFilter;

        /// <summary>
        /// Instance of AddFileViewPresenter
        /// </summary>
        internal static AddFileViewPresenter objFileViewPresenter;
        /// <summary>
        /// Stays null until ReadFormLabelsFromResourceFile builds it, so GetValueFromResourceFile
        /// returns null before that call.
        /// </summary>
        private ClassResourceManager objResourceManager;

        #endregion Declerations

        /// <summary>
        /// Constructor
        /// </summary>
        /// Method of default scope
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AddFileViewPresenter()
        {
            // Leaves objAddFileView null. GiveSourceFilePath creates a view when it needs one, but
            // Validate, FileClosed, RemoveFailedFileFrmCollection and Close use objAddFileView
            // directly, so a view must be assigned before those are called.
            this.objVMManager = ViewModelManager.GetManagerInstance();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// Method of default scope

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AddFileViewPresenter(AddFileView p_objAddFileView)
        {
            // On a freshly built instance the field is still null here, so the passed view is
            // stored.
            if (null == this.objAddFileView)
                this.objAddFileView = p_objAddFileView;

            this.objVMManager = ViewModelManager.GetManagerInstance();
        }

        /// <summary>
        /// Get presenter instance
        /// </summary>
        /// <returns>AddFileViewPresenter</returns>
        /// Method of default scope
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static AddFileViewPresenter GetPresenterInstance()
        {
            // Created on first request with the parameterless constructor, so the shared instance
            // starts without a view; every later call returns that same object and its state.
            if (null == objFileViewPresenter)
                objFileViewPresenter = new AddFileViewPresenter();

            return objFileViewPresenter;
        }

        /// <summary>
        /// Read string from Resource file
        /// </summary>
        /// <param name="p_strKey">Key</param>
        /// <returns>Value</returns>
        ///Default Scope method
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal string GetValueFromResourceFile(string p_strKey)
        {
            string strValue = null;
            // Returns null when labels have not been loaded yet or the key is null or empty;
            // otherwise the lookup uses the current AppSettings.AppLanguage.
            if (null != this.objResourceManager && !string.IsNullOrEmpty(p_strKey))
                strValue = this.objResourceManager.GetString(p_strKey, AppSettings.AppLanguage);

            return strValue;
        }

        /// <summary>
        /// Hands the list straight to the view, which does the removal itself.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void RemoveFailedFileFrmCollection(List<string> p_strList)
        {
            this.objAddFileView.RemoveFailedFiles(p_strList);
        }

        /// <summary>
        /// Forgets a path so it can be added and scanned again. The match is exact string equality,
        /// and List.Remove drops only the first matching entry from each list.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void FileClosed(string p_strFilePath)
        {
            if (this.objAddFileView.ScannedFilesPath.Contains(p_strFilePath))
                this.objAddFileView.ScannedFilesPath.Remove(p_strFilePath);

            if (this.objAddFileView.SelectedFilesPath.Contains(p_strFilePath))
                this.objAddFileView.SelectedFilesPath.Remove(p_strFilePath);
        }
        /// <summary>
        /// Validate fields, file/folder and according to scan type
        /// </summary>
        /// <returns>True:Validation Successfull; False:Validation unsuccessfull</returns>
        /// Method of default scope
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool Validate()
        {
            // Stays false on every early exit; each of those exits shows an error alert first,
            // except the exception path, which only logs.
            bool bIsValidate = false;
            try
            {
                if (string.IsNullOrEmpty(this.objAddFileView.sysTextBoxPath.Text))
                {
                    // Please Enter Input File/Folder Path
                    SysUtil.ShowAlert(AppSettings.Company + " " + AppSettings.Product, Message.SELECT_INPUT_TYPE, Choice.Ok, IconType.Error);
                    return bIsValidate;
                }

                // After the loop this holds the index of the first row whose checkbox cell is
                // true, or Rows.Count when none is checked. For example, with 3 filter rows and
                // none checked it ends at 3. A null cell value makes the bool cast throw, which
                // lands in the catch below and returns false.
                int intFilterCount = 0;
                // Check for filters checked or not
                for (intFilterCount = 0; intFilterCount < this.objAddFileView.sysDataGridViewFilters.Rows.Count; intFilterCount++)
                {
                    if ((bool)this.objAddFileView.sysDataGridViewFilters.Rows[intFilterCount].Cells[0].Value)
                    {
                        break;
                    }
                }


                // An empty grid also gives 0 == 0, so having no filter rows is reported the same
                // as having none checked.
                if (intFilterCount == this.objAddFileView.sysDataGridViewFilters.Rows.Count)
                {

                    // Please Check Filter To set the scan type
                    SysUtil.ShowAlert(AppSettings.Company + " " + AppSettings.Product, Message.SELECT_FILTER, Choice.Ok, IconType.Error);
                    return bIsValidate;
                }

                // Existence is tested on the raw text, while the lists further down store the
                // trimmed text.
                if (this.objAddFileView.sysRadioButtonFile.Checked && !File.Exists(this.objAddFileView.sysTextBoxPath.Text))
                {
                    // Please Enter Correct FilePath
                    SysUtil.ShowAlert(AppSettings.Company + " " + AppSettings.Product, Message.SELECTED_WRONG_FILE_PATH, Choice.Ok, IconType.Error);
                    return bIsValidate;
                }

                if (this.objAddFileView.sysRadioButtonFolder.Checked && !Directory.Exists(this.objAddFileView.sysTextBoxPath.Text))
                {
                    // Please Enter Correct Folder Path
                    SysUtil.ShowAlert(AppSettings.Company + " " + AppSettings.Product, Message.SELECTED_WRONG_FOLDER_PATH, Choice.Ok, IconType.Error);
                    return bIsValidate;
                }

                // In file mode a duplicate is found by an exact match against ScannedFilesPath. A
                // new path is appended to both lists, so SelectedFilesPath keeps growing across
                // successful validations instead of being replaced.
                if (this.objAddFileView.sysRadioButtonFile.Checked)
                {
                    // Scanning File
                    // Check if file already added?
                    if (this.objAddFileView.ScannedFilesPath.Contains(this.objAddFileView.sysTextBoxPath.Text.Trim()))
                    {
                        // File already selected, please select another file.
                        SysUtil.ShowAlert(AppSettings.Company + " " + AppSettings.Product, Message.FILE_ALREADY_SELECTED, Choice.Ok, IconType.Error);
                        // The text box is cleared so that pressing OK again cannot resubmit the
                        // same duplicate.
                        this.objAddFileView.sysTextBoxPath.Text = string.Empty;

                        return bIsValidate;
                    }

                    this.objAddFileView.SelectedFilesPath.Add(this.objAddFileView.sysTextBoxPath.Text.Trim());
                    // Adding the path to the scanned list is what makes the duplicate check above
                    // reject it on the next call.
                    this.objAddFileView.ScannedFilesPath.Add(this.objAddFileView.sysTextBoxPath.Text.Trim());
                }

                // Folder mode replaces SelectedFilesPath with the search result, so any earlier
                // selections are dropped. SearchFilesInDir returns null only for an empty path,
                // which was already rejected, and returns an empty list when nothing matches or
                // the listing fails.
                if (this.objAddFileView.sysRadioButtonFolder.Checked)
                {
                    // Scanning Folder
                    // Search for file in under this folder
                    this.objAddFileView.SelectedFilesPath = this.SearchFilesInDir(this.objAddFileView.sysTextBoxPath.Text);

                    // A null result would skip this alert and move on to the steps below.
                    if (null != this.objAddFileView.SelectedFilesPath && 0 == this.objAddFileView.SelectedFilesPath.Count)
                    {
                        // No input file in selected folder, please select valid folder
                        SysUtil.ShowAlert(AppSettings.Company + " " + AppSettings.Product, Message.NO_FILE_IN_FOLDER, Choice.Ok, IconType.Error);
                        this.objAddFileView.sysTextBoxPath.Text = string.Empty;

                        // The next two calls must run in this order: first drop files already
                        // scanned from the selection, then add what is left to the scanned list.
                        // Otherwise every file would look already scanned.
                        return bIsValidate;
                    }

                    // Check for already scanned files if any return remaining collection
                    this.RemoveAlreadyScannedFiles(ref this.objAddFileView.SelectedFilesPath, this.objAddFileView.ScannedFilesPath);

                    // Add new scan file to Scanned list
                    this.AddNewFiles(this.objAddFileView.SelectedFilesPath, ref this.objAddFileView.ScannedFilesPath);

                    // Check if selected folder having all files already scanned.
                    if (null != this.objAddFileView.SelectedFilesPath && 0 == this.objAddFileView.SelectedFilesPath.Count)
                    {
                        // Selected folder does not contain new files to scan
                        SysUtil.ShowAlert(AppSettings.Company + " " + AppSettings.Product, Message.SCANNED_ALL_FILES_ALREADY, Choice.Ok, IconType.Error);
                        // Reached when every match was filtered out. For example, a folder holding
                        // a.ext and b.ext, both scanned earlier, leaves the selection empty; the
                        // scanned list was still passed through AddNewFiles, but with nothing to
                        // add.
                        this.objAddFileView.sysTextBoxPath.Text = string.Empty;
                        return bIsValidate;
                    }
                }
                // Also reached when neither radio button is checked, in which case neither list
                // changes.
                bIsValidate = true;
            }
            catch (Exception objExc)
            {
                // The lists may already have been changed when an exception arrives here, and the
                // method then returns false with no alert.
                this.LogError(objExc);
            }

            return bIsValidate;
        }

        /// <summary>
        /// Read all Labels from Resource file.
        /// </summary>
        /// <param name="p_strDefaultNamespace">DefaultNamespace of the Assembly.</param>
        /// <param name="p_objAssembly">Assembly containing files.</param>
        /// Default scope method
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void ReadFormLabelsFromResourceFile(string p_strDefaultNamespace, Assembly p_objAssembly)
        {
            // The resource manager is built only on the first call; later calls reuse it even if
            // they pass a different namespace or assembly. Each label is read in the current
            // AppSettings.AppLanguage.
            try
            {
                // Intialize Resource Name and Assembly
                if (null == this.objResourceManager)
                    this.objResourceManager = new ClassResourceManager(p_strDefaultNamespace, p_objAssembly);

                this.objAddFileView.GroupBoxFilters = this.objResourceManager.GetString("ADDFILEVIEW_GROUPBXFILTERS_TEXT", AppSettings.AppLanguage);
                this.objAddFileView.GroupBoxMiddle = this.objResourceManager.GetString("ADDFILEVIEW_GROUPBX_FILEFOLDER_TEXT", AppSettings.AppLanguage);
                this.objAddFileView.LabelSelectionMode = this.objResourceManager.GetString("ADDFILEVIEW_LABEL_SELECT_MODE", AppSettings.AppLanguage);
                this.objAddFileView.LabelSelectionModeInfo = this.objResourceManager.GetString("ADDFILEVIEW_LABEL_FILE_SELECT_INFO", AppSettings.AppLanguage);
                this.objAddFileView.LabelTitle = this.objResourceManager.GetString("ADDFILEVIEW_TITLE", AppSettings.AppLanguage);
                this.objAddFileView.RadioButtonFile = this.objResourceManager.GetString("ADDFILEVIEW_RADIOBUTTON_FILE", AppSettings.AppLanguage);
                this.objAddFileView.RadioButtonFolder = this.objResourceManager.GetString("ADDFILEVIEW_RADIOBUTTON_FOLDER", AppSettings.AppLanguage);
                this.objAddFileView.ButtonBrowse = this.objResourceManager.GetString("ADDFILEVIEW_BUTTON_BROWSE_TEXT", AppSettings.AppLanguage);
                this.objAddFileView.ButtonOK = this.objResourceManager.GetString("ADDFILEVIEW_BUTTON_OK_TEXT", AppSettings.AppLanguage);
                this.objAddFileView.RadioBtnAll = this.objResourceManager.GetString("ADDFILEVIEW_RADIO_BTN_ALL", AppSettings.AppLanguage);
                this.objAddFileView.RadioBtnSelected = this.objResourceManager.GetString("ADDFILEVIEW_RADIO_BTN_SELECTED", AppSettings.AppLanguage);
                // The two description labels are wrapped in parentheses. A missing resource string
                // concatenates as empty, which yields "()".
                this.objAddFileView.LabelAllDesc = "(" + this.objResourceManager.GetString("ADDFILEVIEW_LABEL_DESCRPTION_ALL", AppSettings.AppLanguage) + ")";
                this.objAddFileView.LabelSelectedDesc = "(" + this.objResourceManager.GetString("ADDFILEVIEW_LABEL_DESCRPTION_SELECTED", AppSettings.AppLanguage) + ")";
            }
            catch (Exception objExc)
            {
                this.LogError(objExc);
            }
        }

        /// <summary>
        /// Get Scanfilter list
        /// </summary>
        /// <returns>List of string</returns>
        /// Method of default scope
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal List<string> GetFiltersList()
        {
            // Returns null when no view-model manager was obtained; otherwise it returns whatever
            // the manager reads as scan filters.
            List<string> objFilters = null;
            if (null != this.objVMManager)
                objFilters = this.objVMManager.GetScanFiltersFromXML();

            return objFilters;
        }

        /// <summary>
        /// Read all files having extension as Scanfileext
        /// </summary>
        /// <param name="p_strDirectoryPath">Directory path</param>
        /// <returns>List of files</returns>
        /// Method of default scope
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal List<string> SearchFilesInDir(string p_strDirectoryPath)
        {
            // Returns null for a null or empty path and an empty list when Directory.GetFiles
            // throws. Only the top level of the folder is listed. A file matches when it ends with
            // AppSettings.ScanFileExt, ignoring case; for example, with an extension ".abc", the
            // files "x.ABC" and "y.abc" both match.
            List<string> SelectedFiles = null;
            string[] strArray = null;
            string strFile = null;  

            if (string.IsNullOrEmpty(p_strDirectoryPath))
                return SelectedFiles;

            try
            {
                SelectedFiles = new List<string>();
                strArray = Directory.GetFiles(p_strDirectoryPath);

                for (int intCount = 0; intCount < strArray.Length; intCount++)
                {
                    try
                    {
                        strFile = strArray[intCount];
                        if (!string.IsNullOrEmpty(strFile) && strFile.ToLower().EndsWith(AppSettings.ScanFileExt.ToLower()))
                            SelectedFiles.Add(strFile);
                    }
                    catch(Exception objinex)
                    {
                        // A failure on one entry is logged and the loop carries on with the rest.
                        LogFile.Error("Inner exception while adding file in list...!!!");
                        this.LogError(objinex);
                    }
                }
            }
            catch (Exception objExc)
            {
                this.LogError(objExc);
            }

            return SelectedFiles;
        }

        /// <summary>
        /// Check alreay scanned files if any,returns collection of new files to scan to scan list, remove same from selected collection
        /// </summary>
        /// <param name="p_objSelected">Selected files by user</param>
        /// <param name="p_objScanned">Files Scanned till now</param>
        /// Method of default scope
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void RemoveAlreadyScannedFiles(ref List<string> p_objSelected, List<string> p_objScanned)
        {
            // Duplicates are gathered in a first pass and removed in a second, because removing by
            // index inside the loop would shift later items and skip them. The list is changed in
            // place. A null selected or scanned list throws and is caught and logged by the outer
            // handler.
            string strFilePath = null;
            List<string> strFilesToRemove = null;
            int i; 
            
            try
            {
                for (i = 0;i < p_objSelected.Count; i++)
                {
                    try
                    {
                        strFilePath = p_objSelected[i];
                        if (!string.IsNullOrEmpty(strFilePath) && p_objScanned.Contains(strFilePath))
                        {
                            // Allocated only when the first duplicate is found; a null list
                            // afterwards means there is nothing to remove.
                            if (null == strFilesToRemove)
                                strFilesToRemove = new List<string>();

                            strFilesToRemove.Add(strFilePath);
                        }
                    }
                    catch (Exception objinex)
                    {
                        LogFile.Error("Inner exception adding file...!!!");
                        this.LogError(objinex);
                    }
                }

                if (null != strFilesToRemove)
                {
                    foreach (string strFilePathRem in strFilesToRemove)
                    {
                        try
                        {
                            // When a path appears twice in the selection it was collected twice,
                            // so both copies are removed.
                            p_objSelected.Remove(strFilePathRem);
                        }
                        catch (Exception objinex)
                        {
                            LogFile.Error("Inner exception removing file : " + strFilePathRem + "...!!!");
                            this.LogError(objinex);
                        }
                    }
                }
            }
            catch (Exception objExc)
            {
                this.LogError(objExc);
            }
        }

        /// <summary>
        /// Add new scan files to scanned file list
        /// </summary>
        /// <param name="p_objSelected">Selected files</param>
        /// <param name="p_objScanned">Files already scanned</param>
        /// Method of default scope
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void AddNewFiles(List<string> p_objSelected, ref List<string> p_objScanned)
        {
            string strFilePath = null;

            // Does nothing if either list is null. It never checks the scanned list for
            // duplicates, so callers run RemoveAlreadyScannedFiles first so that only new paths
            // arrive here.
            if ((null == p_objScanned) || (null == p_objSelected))
                return;

            try
            {
                for(int iCount=0; iCount<p_objSelected.Count; iCount++)
                {
                    strFilePath = p_objSelected[iCount];
                    if (!string.IsNullOrEmpty(strFilePath))
                        p_objScanned.Add(strFilePath);
                }
            }
            catch (Exception objExc)
            {
                this.LogError(objExc);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal List<string> GiveSourceFilePath()
        {
            // Returns null only if an exception occurs before the result list is created. If the
            // view has no selection the result is an empty list. The view object is reused across
            // calls, so its lists carry over between dialogs.
            List<string> objSourceFilePaths = null;
            try
            {
                if (null == this.objAddFileView)
                    this.objAddFileView = new AddFileView();

                // ShowDialog blocks until the form closes, so SelectedFilesPath already reflects
                // whatever Validate did while the dialog was open.
                this.objAddFileView.ShowDialog();

                // The paths are copied into a new list so the caller does not hold the view's own
                // list.
                objSourceFilePaths = new List<string>();
                if (null != this.objAddFileView.SelectedFilesPath)
                {
                    foreach (string strFile in this.objAddFileView.SelectedFilesPath)
                        objSourceFilePaths.Add(strFile);
                }
            }
            catch (Exception objExc)
            {
                this.LogError(objExc);
            }

            return objSourceFilePaths;
        }

        /// <summary>
        /// Log error if any
        /// </summary>
        /// <param name="p_objExc">Exception</param>
        /// Method of private scope
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LogError(Exception p_objExc)
        {
            // Writes the message and the stack trace as two separate error entries and ignores a
            // null exception.
            if (null != p_objExc)
            {
                LogFile.Error(p_objExc.Message);
                LogFile.Error(p_objExc.StackTrace);
            }
        }

        /// <summary>
        /// Browse file as per selected input type.
        /// </summary>
        /// <param name="p_strInputType">Input type; File/Folder</param>
        /// <returns>Common dialog</returns>
        /// Method of default scope
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal object BrowseClick(string p_strInputType)
        {
            // Returns the dialog without showing it; the caller shows it and reads the result. The
            // input type is compared case-sensitively with "File" and "Folder". Any other value
            // shows an alert and returns null, and a null argument throws, which is logged and
            // also returns null.
            object objCommonDialog = null;
            try
            {
                // Type File --> BroswerFileDailog OR Type Folder --> FolderBrowserDailog
                if (p_strInputType.Equals("File"))
                {
                    // Filter file as per AppSettings.ScanFileExt
                    OpenFileDialog objOpenFile = new OpenFileDialog();
                    // The filter string follows the WinForms "description|pattern" pair, so only
                    // files ending in AppSettings.ScanFileExt are listed.
                    objOpenFile.Filter = AppSettings.ReaderName + " files (*" + AppSettings.ScanFileExt + ")|*" + AppSettings.ScanFileExt;
                    objCommonDialog = objOpenFile;
                }
                else if (p_strInputType.Equals("Folder"))
                {
                    FolderBrowserDialog objFolderBrowser = new FolderBrowserDialog();
                    objCommonDialog = objFolderBrowser;
                }
                else
                {
                    SysUtil.ShowAlert(AppSettings.Company, AppSettings.Product + " " + AppSettings.Version, "Please select input type : File/Folder.", Choice.Ok, IconType.Error);
                }
            }
            catch (Exception objExc)
            {
                this.LogError(objExc);
            }

            return objCommonDialog;
        }

        /// <summary>
        /// Close Add File View.
        /// </summary>
        /// Method must be accesible from anywhere
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void Close()
        {
            // Closes the view held by this presenter; it requires objAddFileView to be set.
            this.objAddFileView.Close();
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void ProcessSelectedFile(string p_strPath, ScanType p_ScanType, SCAN_FILTER p_ScanFilter)
        {
            // Its only effect is an alert when a non-empty path does not exist.
            if (!string.IsNullOrEmpty(p_strPath))
            {
                if (!File.Exists(p_strPath))
                {
                    //Selected file does not exists.
                    SysUtil.ShowAlert(AppSettings.Company, AppSettings.Product + " " + AppSettings.Version, "Selected file does not exists.", Choice.Ok, IconType.Error);
                }
                else
                {
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void ProcessSelectedFolder(string p_strPath, ScanType p_ScanType, SCAN_FILTER p_ScanFilter)
        {
        }
    }
}
