using System.Collections.Generic;
using System.Reflection;

namespace TORTEZA.FileSystemUIComponent
{
    #region USING

    using static Common;
    using System;
    using System.Windows.Forms;
    using TORTEZA.FileSystemItems;
    using SYSLocalLibrary;

    #endregion USING

    /// <summary>
    /// Presenter class of Add File
    /// </summary>
    internal class AddFileViewWithoutBrowseOptionPresenter
    {
        #region Declarations

        /// <summary>
        /// Instance of Loaded AddFileWithoutBrowse.
        /// </summary>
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
        /// Instance of AddFileViewWithoutBrowseOptionPresenter
        /// </summary>
        internal static AddFileViewWithoutBrowseOptionPresenter objFileViewPresenter;
        /// <summary>
        /// Stays null until ReadFormLabelsFromResourceFile runs, so resource lookups before that
        /// return null.
        /// </summary>
        private ClassResourceManager objResourceManager;

        #endregion Declerations

        /// <summary>
        /// Constructor
        /// </summary>
        /// Method of default scope
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AddFileViewWithoutBrowseOptionPresenter()
        {
            this.objVMManager = ViewModelManager.GetManagerInstance();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// Method of default scope

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AddFileViewWithoutBrowseOptionPresenter(AddFileViewWithoutBrowseOption p_objAddFileView)
        {
            // In a constructor this field is always still null, so the view passed in is always
            // stored, even when it is null.
            if (null == this.objAddFileWithoutBrowse)
                this.objAddFileWithoutBrowse = p_objAddFileView;

            this.objVMManager = ViewModelManager.GetManagerInstance();
        }

        /// <summary>
        /// Get presenter instance
        /// </summary>
        /// <returns>AddFileViewWithoutBrowseOptionPresenter</returns>
        /// Method of default scope
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static AddFileViewWithoutBrowseOptionPresenter GetPresenterInstance()
        {
            // Created on first call with the parameterless constructor, so the shared instance has
            // no view until GiveFiltersForScan creates one or one is assigned.
            if (null == objFileViewPresenter)
                objFileViewPresenter = new AddFileViewWithoutBrowseOptionPresenter();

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
            // Returns null, not an empty string, when no resource manager is loaded yet or the key
            // is null or empty.
            if (null != this.objResourceManager && !string.IsNullOrEmpty(p_strKey))
                strValue = this.objResourceManager.GetString(p_strKey, AppSettings.AppLanguage);

            return strValue;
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
            // The resource manager is built only once. Later calls reuse the first namespace and
            // assembly and ignore the new arguments.
            try
            {
                // Intialize Resource Name and Assembly
                if (null == this.objResourceManager)
                    this.objResourceManager = new ClassResourceManager(p_strDefaultNamespace, p_objAssembly);

                // The labels are set in this order. If one lookup or assignment throws, the ones
                // after it are skipped. The exception is logged and not rethrown, so labels
                // already set keep their new text.
                this.objAddFileWithoutBrowse.GroupBoxFilters = this.objResourceManager.GetString("ADDFILEVIEW_GROUPBXFILTERS_TEXT", AppSettings.AppLanguage);
                this.objAddFileWithoutBrowse.LabelTitle = this.objResourceManager.GetString("ADDFILEVIEW_TITLE", AppSettings.AppLanguage);
                this.objAddFileWithoutBrowse.ButtonOK = this.objResourceManager.GetString("ADDFILEVIEW_BUTTON_OK_TEXT", AppSettings.AppLanguage);
            }
            catch (Exception objExc)
            {
                this.LogError(objExc);
            }
        }

        /// <summary>
        /// Log error if any
        /// </summary>
        /// <param name="p_objExc">Exception</param>
        /// Method of private scope
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LogError(Exception p_objExc)
        {
            // A null exception is ignored. The message and the stack trace are written as two
            // separate log entries.
            if (null != p_objExc)
            {
                LogFile.Error(p_objExc.Message);
                LogFile.Error(p_objExc.StackTrace);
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
            List<string> objFilters = null;
            // Callers get null, not an empty list, when no manager instance was obtained.
            if (null != this.objVMManager)
                objFilters = this.objVMManager.GetScanFiltersFromXML();

            return objFilters;
        }

        /// <summary>
        /// Reuses the view passed to the constructor or created by an earlier call, and creates a
        /// new one only when none exists. ShowDialog blocks until the dialog is closed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void GiveFiltersForScan()
        {
            if (null == this.objAddFileWithoutBrowse)
                this.objAddFileWithoutBrowse = new AddFileViewWithoutBrowseOption();

            this.objAddFileWithoutBrowse.ShowDialog();
        }
        /// <summary>
        /// Close Add File View.
        /// </summary>
        /// Method must be accesible from anywhere
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void Close()
        {
            // Needs a view to exist. On an instance from GetPresenterInstance that has not run
            // GiveFiltersForScan, this throws NullReferenceException.
            this.objAddFileWithoutBrowse.Close();
        }
    }
}
