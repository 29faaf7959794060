/*
 * Mediates between a Windows Forms file-system view (FileSystemUIComponent) and the shared
 * ViewModelManager. View events such as scanning, checking tree nodes, searching, extracting and
 * previewing are forwarded to the manager. Callbacks such as AddFolder, AddFile, SetPercent and
 * ShowFileProgress push folders, files and progress back into the view. The Read...FromResource
 * methods create the resource manager on their first call, and the file-type and description
 * lookups depend on it, so one of them must run first. Two pieces of state tie calls together: the
 * reader-to-folders map, which NodeChecked builds and the search reads, and a volatile stop flag
 * that StopExtract sets and Extract polls between items.
 */
namespace TORTEZA.FileSystemUIComponent
{
    #region Namespaces

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Windows.Forms;

    using TORTEZA.FileSystemItems;

    using SYSLocalLibrary;

    using GalneVan.Tools;

    #endregion

    /// <summary>
    /// 		Presenter class which interacts with the view and gives inputs to the view
    ///     from the model.
    /// </summary>
    internal class FileSystemUIComponentPresenter
    {
        #region Variables Declaration

        /// <summary>
        /// Shared manager instance taken from ViewModelManager.GetManagerInstance. Every presenter
        /// built by either constructor refers to that same object, so flags set on it here, such as
        /// m_SaveFile, are seen by all users of the manager.
        /// </summary>
        internal ViewModelManager objViewModelManager;

        /// <summary>
        /// Stays null until ReadMailFileDataViewLabelsFromResource or
        /// ReadFormLabelsFromResourceFile creates it. GetFileType, SetDescription and the label
        /// readers call GetString on it directly, so they throw until then; their catch blocks log
        /// the exception and leave the text unset or null.
        /// </summary>
        private ClassResourceManager objResourceManager;

        /// <summary>
        /// Must be assigned by the caller before ReadMailFileDataViewLabelsFromResource runs,
        /// because that method writes the label texts straight into this object.
        /// </summary>
        internal MailFileDataView objMailFileDataView = null;

        /// <summary>
        /// Set by the second constructor, or created on demand by ShowPartitions. Several methods
        /// (StartClick, SetPercent, ShowFileInfo, ShowFileProgress, ExtractFiles) use it without a
        /// null check, so they need it assigned first.
        /// </summary>
        internal FileSystemUIComponent objFileSystemComponent = null;

        /// <summary>
        /// Backing field for GetPresenterInstance. It is filled only there, so presenters built
        /// directly with a constructor are separate from this instance.
        /// </summary>
        private static FileSystemUIComponentPresenter objFSUICompPresenter = null;        

        /// <summary>
        /// Marked volatile so that a true value written by StopExtract on one thread is seen by the
        /// Extract loop on another thread at its next per-item check.
        /// </summary>
        private volatile bool m_StopExtract;

        /// <summary>
        /// Maintain the list of folder which are checked for searching
        /// </summary>
        private Dictionary<string, List<object>> ReaderIDToSelectedFoldersMap;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="FileSystemUIComponentPresenter" /> class.
        /// </summary>
        public FileSystemUIComponentPresenter()
        {
            m_StopExtract = false;
            // Each construction also re-runs ReadAppSettings and InitializeResourceIcons on the
            // shared manager, even though the manager instance itself is reused.
            this.objViewModelManager = ViewModelManager.GetManagerInstance();
            this.objViewModelManager.ReadAppSettings();
            this.objViewModelManager.InitializeResourceIcons();
            // The map starts empty. NodeChecked fills it with checked folders, keyed by the reader
            // ID stored in each tree's root node.
            ReaderIDToSelectedFoldersMap = new Dictionary<string, List<object>>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileSystemUIComponentPresenter" /> class.
        /// </summary>
        /// <param name="p_objUIComponent"> The p_obj UI component. </param>
        public FileSystemUIComponentPresenter(FileSystemUIComponent p_objUIComponent)
        {
            m_StopExtract = false;
            // Same setup as the parameterless constructor, except that the view is stored here so
            // that the view-facing methods can reach it without creating a new component.
            objFileSystemComponent = p_objUIComponent;
            this.objViewModelManager = ViewModelManager.GetManagerInstance();
            this.objViewModelManager.ReadAppSettings();
            this.objViewModelManager.InitializeResourceIcons();
            ReaderIDToSelectedFoldersMap = new Dictionary<string, List<object>>();
        }       

        /// <summary>
        /// Returns Presenter instance.
        /// </summary>
        /// <returns> The p_obj file system component presenter instance. </returns>
        internal static FileSystemUIComponentPresenter GetPresenterInstance()
        {
            // Creates the instance lazily on the first call with the parameterless constructor, so
            // objFileSystemComponent is null until ShowPartitions creates a component.
            if (null == objFSUICompPresenter)
                objFSUICompPresenter = new FileSystemUIComponentPresenter();

            return objFSUICompPresenter;
        }

        /// <summary>
        /// Gets file name from file id.
        /// </summary>
        /// <param name="p_objID"> The p_obj ID. </param>
        /// <param name="p_objReaderID"> The p_obj reader id. </param>
        /// <returns> The get file name from id. </returns>
        internal string GetFileNameFromID(FileID p_objID,string p_objReaderID)
        {
            string l_strFileName = null;
            SysFile l_objFile = null;

            // A null ID or an empty reader ID returns null without consulting the manager. A file
            // the manager cannot find also yields null, so callers cannot tell those cases apart.
            if (null == p_objID || string.IsNullOrEmpty(p_objReaderID))
                return l_strFileName;

            if (null != objViewModelManager)
            {
                // The manager resolves the ID within the file system of the given reader, so the
                // same FileID can name different files under different reader IDs.
                l_objFile = objViewModelManager.GetFileObjFromFileID(p_objID,p_objReaderID);
                if (null != l_objFile)
                    l_strFileName = l_objFile.Name;
            }

            return l_strFileName;
        }

        /// <summary>
        /// Gets file from id.
        /// </summary>
        /// <param name="p_objID"> The p_obj ID. </param>
        /// <param name="p_objReaderID"> The p_obj reader id. </param>
        /// <returns> The get file from id. </returns>
        internal SysFile GetFileFromID(FileID p_objID, string p_objReaderID)
        {
            SysFile l_objFile = null;
            // Same guard and lookup as GetFileNameFromID, but it returns the whole SysFile so that
            // callers can read more than its name.
            if (null == p_objID || string.IsNullOrEmpty(p_objReaderID))
                return l_objFile;

            if (null != this.objViewModelManager)
            {
               
                l_objFile = this.objViewModelManager.GetFileObjFromFileID(p_objID, p_objReaderID);
            }

            return l_objFile;
        }

        /// <summary>
        /// Close The File Object.
        /// </summary>
        /// <param name="p_strReaderID"> The p_str reader id. </param>
        internal void CloseFile(string p_strReaderID)
        {
            // Passes the reader ID on so that the manager closes the file object held for that
            // reader.
            objViewModelManager.CloseFileObject(p_strReaderID);
        }

        /// <summary>
        /// Set the MailFile Properties.
        /// </summary>
        /// <param name="p_objMailDataView"> The p_option view. </param>
        /// <param name="p_objFileID"> The p_obj file id. </param>
        /// <param name="p_strReaderID"> The p_str reader id. </param>
        internal void SetMailDataView(ref MailFileDataView p_objMailDataView, FileID p_objFileID,
                                      string p_strReaderID)
        {
            SysFile l_objFile = null;
            // If any argument is missing, the method returns early and leaves the view untouched.
            // Otherwise every field is filled from the one SysFile that the manager resolves, and
            // any exception along the way is logged, so a failure part-way can leave some fields
            // updated and others stale.
            if (null == p_objFileID || null == p_objMailDataView || string.IsNullOrEmpty(p_strReaderID))
                return;

            try
            {
                if (null != objViewModelManager)
                {
                    l_objFile = objViewModelManager.GetFileObjFromFileID(p_objFileID, p_strReaderID);
                    if (null != l_objFile)
                    {
                        p_objMailDataView.NameText = l_objFile.Name;
                        // Resolves the type label from the extension through the resource manager.
                        // If the name has no dot, or the resource manager is not ready, this
                        // yields null.
                        p_objMailDataView.TypeText =
                            GetFileType(l_objFile.Name);
                        // Only the first entry of FilePath is shown. An empty FilePath throws
                        // here, and the catch below logs it, leaving the later fields unset.
                        p_objMailDataView.FilePathText = l_objFile.FilePath[0].ToString();
                        SetDescription(p_objMailDataView, l_objFile);
                        // The size is shown raw, followed by its value divided by 1024. For
                        // example, a SizeOnDisk of 2048 is displayed as "2048 (2KB)".
                        p_objMailDataView.SizeOnDiskText = l_objFile.SizeOnDisk.ToString() +
                                                           " (" + Convert.ToString(l_objFile.SizeOnDisk / 1024) +
                                                           "KB)";
                        // The view is passed by ref, but SetIconImage only sets a property on it.
                        // The icon is updated only for .edb, .pst and .ost names.
                        SetIconImage(ref p_objMailDataView, l_objFile);
                        // The file and reader ID are kept on the view so that a later action on
                        // the view, such as opening the mail file, can reach them.
                        p_objMailDataView.m_objFile = l_objFile;

                        if (!string.IsNullOrEmpty(p_strReaderID))
                            p_objMailDataView.m_strReaderID = p_strReaderID;
                    }
                }
            }
            catch (Exception l_objException)
            {
                LogError(l_objException);
            }
        }

        /// <summary>
        /// Set the MailFile Properties.
        /// </summary>
        /// <param name="p_objMailDataView">Mail data view</param>
        /// <param name="p_objFileID"> The p_obj file id. </param>
        /// <param name="p_strReaderID"> The p_str reader id. </param>
        /// <param name="p_blIsMBOX">Flag to be used to check if form is BSD</param>
        internal void SetMailDataView(ref MailFileDataView p_objMailDataView, FileID p_objFileID,
                                      string p_strReaderID, bool p_blIsMBOX)
        {
            SysFile l_objFile = null;
            if (null == p_objFileID || null == p_objMailDataView || string.IsNullOrEmpty(p_strReaderID))
                return;

            try
            {
                if (null != objViewModelManager)
                {
                    // Same flow as the overload without the MBOX flag. The only differences are
                    // the flag-aware type and description lookups.
                    l_objFile = objViewModelManager.GetFileObjFromFileID(p_objFileID, p_strReaderID);
                    if (null != l_objFile)
                    {
                        p_objMailDataView.NameText = l_objFile.Name;
                        // When the flag is true, the MBOX type text is returned no matter what the
                        // extension is. This lets a file without an extension still get a type
                        // label.
                        p_objMailDataView.TypeText = 
                            GetFileType(l_objFile.Name, p_blIsMBOX);

                        p_objMailDataView.FilePathText = l_objFile.FilePath[0].ToString();
                        // The MBOX description is used only as a last resort, after the ost, pst,
                        // edb and eml checks have all failed to match.
                        SetDescription(p_objMailDataView, l_objFile, p_blIsMBOX);
                        p_objMailDataView.SizeOnDiskText = l_objFile.SizeOnDisk.ToString() +
                                                           " (" + Convert.ToString(l_objFile.SizeOnDisk / 1024) +
                                                           "KB)";
                        SetIconImage(ref p_objMailDataView, l_objFile);
                       
                        p_objMailDataView.m_objFile = l_objFile;

                        if (!string.IsNullOrEmpty(p_strReaderID))
                            p_objMailDataView.m_strReaderID = p_strReaderID;
                    }
                }
            }
            catch (Exception l_objException)
            {
                LogError(l_objException);
            }
        }

        /// <summary>
        /// Set the Description property.
        /// </summary>
        /// <param name="p_objMailDataView"> The p_option view. </param>
        /// <param name="p_objFile"> The p_obj file. </param>
        private void SetDescription(MailFileDataView p_objMailDataView, SysFile p_objFile)
        {
            try
            {
                // An empty name leaves FileDescText as it was. The match is on the lower-cased
                // name's trailing letters, without requiring a dot before them, and the first
                // matching branch wins.
                if (!string.IsNullOrEmpty(p_objFile.Name))
                {
                    if (p_objFile.Name.ToLower().EndsWith("ost"))
                    {
                        p_objMailDataView.FileDescText = objResourceManager.GetString("OST_FILE_DESC",Common.AppSettings.AppLanguage);
                    }
                    else if (p_objFile.Name.ToLower().EndsWith("pst"))
                    {
                        p_objMailDataView.FileDescText = objResourceManager.GetString("PST_FILE_DESC", Common.AppSettings.AppLanguage);
                    }
                    else if (p_objFile.Name.ToLower().EndsWith("edb"))
                    {
                        p_objMailDataView.FileDescText = objResourceManager.GetString("EDB_FILE_DESC", Common.AppSettings.AppLanguage);
                    }
                    else if (p_objFile.Name.ToLower().EndsWith("eml") || p_objFile.Name.ToLower().EndsWith("emlx") ) 
                    {
                        // Both endings are tested because "emlx" does not end with "eml". For
                        // example, "note.EMLX" lower-cases to "note.emlx" and matches only the
                        // second test.
                        p_objMailDataView.FileDescText = objResourceManager.GetString("EML_FILE_DESC", Common.AppSettings.AppLanguage);
                    }
                }
            }
            catch (Exception l_objException)
            {
                LogError(l_objException);
            }
        }

        /// <summary>
        /// Set the Description property.
        /// </summary>
        /// <param name="p_objMailDataView"> The p_option view. </param>
        /// <param name="p_objFile"> The p_obj file. </param>
        /// <param name="p_blIsMBOX">Flag to be used to check if form is BSD</param>
        private void SetDescription(MailFileDataView p_objMailDataView, SysFile p_objFile, bool p_blIsMBOX)
        {
            try
            {
                // Same matching order as the overload without the flag. The MBOX description
                // applies only when none of the ost, pst, edb or eml suffixes match and the caller
                // has flagged the file as MBOX.
                if (!string.IsNullOrEmpty(p_objFile.Name))
                {
                    if (p_objFile.Name.ToLower().EndsWith("ost"))
                    {
                        p_objMailDataView.FileDescText = objResourceManager.GetString("OST_FILE_DESC", Common.AppSettings.AppLanguage);
                    }
                    else if (p_objFile.Name.ToLower().EndsWith("pst"))
                    {
                        p_objMailDataView.FileDescText = objResourceManager.GetString("PST_FILE_DESC", Common.AppSettings.AppLanguage);
                    }
                    else if (p_objFile.Name.ToLower().EndsWith("edb"))
                    {
                        p_objMailDataView.FileDescText = objResourceManager.GetString("EDB_FILE_DESC", Common.AppSettings.AppLanguage);
                    }
                    else if (p_objFile.Name.ToLower().EndsWith("eml") || p_objFile.Name.ToLower().EndsWith("emlx"))
                    {
                        p_objMailDataView.FileDescText = objResourceManager.GetString("EML_FILE_DESC", Common.AppSettings.AppLanguage);
                    }
                    else if (p_blIsMBOX)
                    {
                        // For example, "Inbox" with the flag set matches none of the suffixes, so
                        // it reaches this branch and gets the MBOX description.
                        p_objMailDataView.FileDescText = objResourceManager.GetString("MBOX_FILE_DESC", Common.AppSettings.AppLanguage);
                    }
                }
            }
            catch (Exception l_objException)
            {
                LogError(l_objException);
            }
        }

        /// <summary>
        /// Set the Icon Image property.
        /// </summary>
        /// <param name="p_objMailDataView"> The p_option view. </param>
        /// <param name="f_objFile"> The f_obj file. </param>
        private void SetIconImage(ref MailFileDataView p_objMailDataView,SysFile f_objFile)
        {
            // Unlike SetDescription, these checks include the dot. Names ending in other
            // extensions, including eml and mbox, keep whatever icon the view already had.
            if (null != f_objFile && !string.IsNullOrEmpty(f_objFile.Name))
            {
                if (f_objFile.Name.ToLower().EndsWith(".edb"))
                    p_objMailDataView.IconImage = TORTEZA.FileSystemUIComponent.
                        Properties.Resources.edb;
                else if (f_objFile.Name.ToLower().EndsWith(".pst"))
                    p_objMailDataView.IconImage = TORTEZA.FileSystemUIComponent.
                        Properties.Resources.pst;
                else if (f_objFile.Name.ToLower().EndsWith(".ost"))
                    p_objMailDataView.IconImage = TORTEZA.FileSystemUIComponent.
                        Properties.Resources.ost;
            }
        
        }

        /// <summary>
        /// Handles Mail File View click event.
        /// </summary>
        /// <param name="p_objFile"> Represents the file to be viewed. </param>
        /// <param name="p_objReaderID"> Represents the Reader ID. </param>
        internal void MailFileViewClick(SysFile p_objFile, string p_objReaderID)
        {
            // Does nothing when there is no manager. Otherwise the manager opens the file in the
            // mail viewer under the given reader.
            if (null != this.objViewModelManager)
                objViewModelManager.OpenMailFileInViewer(p_objFile,p_objReaderID);
        }

        /// <summary>
        /// Handles Mail File View click event.
        /// </summary>
        /// <param name="p_objFile"> Represents the file to be viewed. </param>
        /// <param name="p_objReaderID"> Represents the Reader ID. </param>
        /// <param name="p_strSourcePath">
        /// Represents the file's source path.
        /// </param>
        internal void MailFileViewClick(SysFile p_objFile, string p_objReaderID, string p_strSourcePath)
        {
            // Same as the two-argument overload, but it also hands the source path to the
            // manager's viewer call.
            if (null != this.objViewModelManager)
                objViewModelManager.OpenMailFileInViewer(p_objFile, p_objReaderID, p_strSourcePath);
        }

        /// <summary>
        /// Gets the file type String from the extension.
        /// </summary>
        /// <param name="p_strName"> </param>
        /// <returns> Method returns the File type string </returns>
        private string GetFileType(string p_strName)
        {
            string l_strFileName = null;
            string l_strExt = null;
            // A null or empty name returns null. Any extension outside the cases below also
            // returns null, because the switch has no default.
            if (string.IsNullOrEmpty(p_strName))
                return l_strFileName;

            try
            {
                // The extension is taken from the last dot onward. For example, "a.b.PST" gives
                // ".PST", then ".pst". A name without a dot makes LastIndexOf return -1, Substring
                // throws, and the catch logs it and returns null.
                l_strExt = p_strName.Substring(p_strName.LastIndexOf('.'));
                l_strExt = l_strExt.ToLower();
                // The cases compare the lower-cased extension, so ".Eml" and ".EML" both reach the
                // EML_INFO entry.
                switch (l_strExt)
                {
                    case ".pst":
                        l_strFileName = objResourceManager.GetString("PST_INFO",Common.AppSettings.AppLanguage);
                        break;

                    case ".ost":
                        l_strFileName = objResourceManager.GetString("OST_INFO", Common.AppSettings.AppLanguage);
                        break;

                    case ".edb":
                        l_strFileName = objResourceManager.GetString("EDB_INFO",Common.AppSettings.AppLanguage);
                        break;

                    case ".mbox":
                        l_strFileName = objResourceManager.GetString("MBOX_INFO", Common.AppSettings.AppLanguage);
                        break;
                    case ".eml" :
                    case ".emlx":
                        l_strFileName = objResourceManager.GetString("EML_INFO", Common.AppSettings.AppLanguage);
                        break;
                }
                
            }
            catch (Exception l_objException)
            {
                LogError(l_objException);
            }

            return l_strFileName;
        }

        /// <summary>
        /// Gets the file type string depending on whether this is a mbox file.
        /// </summary>
        /// <param name="p_strName">File name</param>
        /// <param name="p_blIsMBOXFile">Flag to be used to check if form is BSD</param>
        /// <returns>Method returns the File type string</returns>
        private string GetFileType(string p_strName, bool p_blIsMBOXFile)
        {
            string l_strFileName = null;
            string l_strExt = null;
            if (string.IsNullOrEmpty(p_strName))
                return l_strFileName;

            try
            {
                // The flag is checked before the extension is parsed, so a flagged name never
                // reaches the Substring call that throws on names without a dot.
                if (p_blIsMBOXFile)
                {
                    l_strFileName = objResourceManager.GetString("MBOX_INFO", Common.AppSettings.AppLanguage);
                    return l_strFileName;
                }

                // Same extension parsing and table as the single-argument overload, including the
                // ".mbox" case for files whose name carries that extension.
                l_strExt = p_strName.Substring(p_strName.LastIndexOf('.'));
                l_strExt = l_strExt.ToLower();
                switch (l_strExt)
                {
                    case ".pst":
                        l_strFileName = objResourceManager.GetString("PST_INFO", Common.AppSettings.AppLanguage);
                        break;

                    case ".ost":
                        l_strFileName = objResourceManager.GetString("OST_INFO", Common.AppSettings.AppLanguage);
                        break;

                    case ".edb":
                        l_strFileName = objResourceManager.GetString("EDB_INFO", Common.AppSettings.AppLanguage);
                        break;

                    case ".mbox":
                        l_strFileName = objResourceManager.GetString("MBOX_INFO", Common.AppSettings.AppLanguage);
                        break;

                    case ".eml" :
                    case ".emlx":
                        l_strFileName = objResourceManager.GetString("EML_INFO", Common.AppSettings.AppLanguage);
                        break;
                }

            }
            catch (Exception l_objException)
            {
                LogError(l_objException);
            }

            return l_strFileName;
        }

        /// <summary>
        /// Handle the click event for the Scan button.
        /// </summary>
        internal void StartClick()
        {
            List<string> scanerrors = null;
            if (null != objViewModelManager)
            {                
                // The manager returns the list of scan errors. A null list shows no alert, an
                // empty list shows the success alert, and a non-empty list shows the failure
                // alert.
                scanerrors = objViewModelManager.Start();
                if ((scanerrors != null) && (scanerrors.Count == 0))
                {
                    GalneVan.Tools.SysUtil.ShowAlert(Common.AppSettings.Company + " " + Common.AppSettings.Product, Common.Message.SCAN_SUCCESS, Choice.OK, IconType.Success);
                }
                else if ((scanerrors != null) && (scanerrors.Count > 0))
                {
                    GalneVan.Tools.SysUtil.ShowAlert(Common.AppSettings.Company + " " + Common.AppSettings.Product, Common.Message.SCAN_FAILED, Choice.OK, IconType.Error);
                }
            }

            // Runs even when the manager is null, so the view must be assigned before this is
            // called.
            objFileSystemComponent.HideTaskLabels();
        }        

        /// <summary>
        /// Handles the DoWork event of the ScanWorker control.
        /// </summary>
        /// <param name="sender"> The source of the event. </param>
        /// <param name="e">
        /// The <see cref="System.ComponentModel.DoWorkEventArgs"/> instance containing the event data.
        /// </param>
        private void ScanWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
        }

        /// <summary>
        /// Handle the click event for the Export button.
        /// </summary>
        internal void ExportClick()
        {
        }

        /// <summary>
        /// Handle the click event for the close button
        /// which closes the opened file.
        /// </summary>
        internal void CloseClick()
        {
        }

        /// <summary>
        /// Handle the click event for the Exit button which comes in the
        /// uncommon tasks section
        /// </summary>
        internal void ExitClick()
        {
        }

        /// <summary>
        /// Handle the click event for the Buy button which comes in the
        /// Take action section
        /// </summary>
        internal void BuyClick()
        {
        }

        /// <summary>
        /// Handle the click event for the Help button which comes in the
        /// Help section
        /// </summary>
        internal void HelpClick()
        {
        }

        /// <summary>
        /// Handle the click event for the "About us" button which comes in the
        /// Help section
        /// </summary>
        internal void AboutUsClick()
        {
        }

        /// <summary>
        /// Handle the click event for the "Check Pre-Requisites" button which comes in the
        /// Help section
        /// </summary>
        internal void CheckPreRequisiteClick(bool p_blSilentOnSuccess)
        {
            try
            {
                // Only file-system access is requested. The silent flag is passed on unchanged to
                // SysUtil.CheckPrerequisite.
                Requisite objActiveRequisites = new Requisite();
                objActiveRequisites.AccessToFileSystem = true;

                SysUtil.CheckPrerequisite(objActiveRequisites, p_blSilentOnSuccess);

            }
            catch (Exception e)
            {
                LogError(e);
            }
        }

        /// <summary>
        /// Gets root tree node for a given node..
        /// </summary>
        /// <param name="p_objNode"> The p_obj node. </param>
        /// <returns> The get root. </returns>
        internal TreeNode GetRoot(TreeNode p_objNode)
        {
            // A null node is returned as null. Otherwise the loop climbs Parent links until Level
            // is 0. For example, a node at level 2 takes two steps to reach its root.
            TreeNode l_objRoot = p_objNode;
            if (null == p_objNode)
                return p_objNode;

            // The loop body is empty because all the work happens in the condition and the step
            // expression.
            for (; l_objRoot.Level != 0; l_objRoot = l_objRoot.Parent)
            {
            }

            return l_objRoot;
        }

        internal void NodeChecked(TreeNode p_objCheckedNode)
        {            
            // Keeps ReaderIDToSelectedFoldersMap in step with the check boxes. Checking adds the
            // node's folder to its reader's list, and unchecking removes it.
            TreeNode root = null;
            TagProperties tag = null;
            TagProperties nodeTag = null;
            string strReaderID = null;

            if (null == p_objCheckedNode)
                return;

            try
            {
                List<object> list = null;
                root = GetRoot(p_objCheckedNode);
                // The root node's tag carries the reader ID as its objTag. Every node in that tree
                // therefore maps to the same key.
                tag = (TagProperties)root.Tag;
                strReaderID = (string)tag.objTag;

                nodeTag = (TagProperties)p_objCheckedNode.Tag;
                if (p_objCheckedNode.Checked)
                {
                    // A key is created only together with a first folder, so checking a file node
                    // for an unseen reader adds no entry at all.
                    if (!(ReaderIDToSelectedFoldersMap.ContainsKey(strReaderID.ToString())))
                    {
                        list = new List<object>();

                        // Only objects whose runtime type name is exactly
                        // TORTEZA.FileSystemItems.SysFolder are recorded. Files and other tag
                        // types are ignored, and so are subclasses, because they report a
                        // different type name.
                        if (nodeTag.objTag.GetType().ToString().ToLower().Equals("torteza.filesystemitems.sysfolder"))
                        {
                            list.Add(nodeTag.objTag);
                            ReaderIDToSelectedFoldersMap.Add(strReaderID.ToString(), list);
                        }
                    }
                    else
                    {
                        list = ReaderIDToSelectedFoldersMap[strReaderID.ToString()];

                        if (nodeTag.objTag.GetType().ToString().ToLower().Equals("torteza.filesystemitems.sysfolder"))
                        {
                            // Checking the same folder twice adds it twice. Each uncheck then
                            // removes only one occurrence.
                            list.Add(nodeTag.objTag);
                            ReaderIDToSelectedFoldersMap[strReaderID.ToString()] = list;
                        }
                    }
                }
                else
                {
                    // If this reader has no entry, the indexer throws KeyNotFoundException. The
                    // catch logs it and the map stays unchanged.
                    list = ReaderIDToSelectedFoldersMap[strReaderID.ToString()];
                    list.Remove(nodeTag.objTag);
                    ReaderIDToSelectedFoldersMap[strReaderID.ToString()] = list;

                    // Dropping emptied lists keeps every key mapped to at least one folder through
                    // NodeChecked alone, so Count on the map reflects whether any reader has a
                    // selection.
                    if (list.Count == 0)
                        ReaderIDToSelectedFoldersMap.Remove(strReaderID.ToString());
                }
            }
            catch (Exception l_objException)
            {
                LogError(l_objException);
            }
        }

        internal bool CheckIfAnyFolderSelected()
        {
            bool l_blSearchEnabled = false;
            List<object> l_objList = null;

            // An empty map means nothing is checked, so the method returns false without scanning
            // the lists.
            if (null == ReaderIDToSelectedFoldersMap || ReaderIDToSelectedFoldersMap.Count == 0)
                return l_blSearchEnabled;

            try
            {
                // Stops at the first reader whose list is non-null and non-empty. One checked
                // folder anywhere is enough to return true.
                foreach (string keys in ReaderIDToSelectedFoldersMap.Keys)
                {
                    l_objList = ReaderIDToSelectedFoldersMap[keys];
                    if (null != l_objList && l_objList.Count > 0)
                    {
                        l_blSearchEnabled = true;
                        break;
                    }
                }
            }
            catch (Exception l_objException)
            {
                LogError(l_objException);
            }

            return l_blSearchEnabled;
        }

        internal void ProcessSearch(Common.SearchParams p_objSearchParams)
        {           
            Common.SearchParams searchParams = null; 
            searchParams = new Common.SearchParams();
            if (null == p_objSearchParams)
                return;

            try
            {
                // Clears the manager's save flag before searching, in the same way ShowFolderItems
                // does before listing a folder.
                objViewModelManager.m_SaveFile = false;
                
                searchParams.FilterType = p_objSearchParams.FilterType;
                // The live map is handed over by reference, not copied. Later NodeChecked calls
                // therefore change what this SearchParams object sees.
                searchParams.ReaderIDToSelectedFoldersMap = ReaderIDToSelectedFoldersMap;
                // Only the filter type, the search text and the To and From values are copied from
                // the caller's parameters. Any other fields on p_objSearchParams are not carried
                // over.
                searchParams.TextToSearch = p_objSearchParams.TextToSearch;
                searchParams.To = p_objSearchParams.To;
                searchParams.From = p_objSearchParams.From;
                
                objViewModelManager.Search(searchParams);
            }
            catch (Exception l_objException)
            {
                LogError(l_objException);
            }
        }

        internal void ScanClick(PartitionInfo p_objPartitionToScan)
        {
            if (null == this.objViewModelManager)
                return;

            // The partition is passed through unchecked, so the manager receives it even when it
            // is null.
            this.objViewModelManager.Scan(p_objPartitionToScan);
        }

        internal void ShowPartitions(PartitionInfo[] p_objPartitions)
        {
            // When the presenter came from GetPresenterInstance it has no view, so a fresh
            // FileSystemUIComponent is created here and kept for later calls.
            if (null == objFileSystemComponent)
                objFileSystemComponent = new FileSystemUIComponent();

            objFileSystemComponent.AddPartitionsToTreeView(p_objPartitions);
        }

        private void LogError(Exception p_objExc)
        {
            if (null != p_objExc)
            {
                // The message and the stack trace are written as two separate error entries, and a
                // null exception writes nothing.
                Common.LogFile.Error(p_objExc.Message);
                Common.LogFile.Error(p_objExc.StackTrace);
            }
        }

        internal void AddFileNode(string p_strPath, string p_objReaderID)
        {
            // Without a view the node is silently skipped, unlike ShowFileInfo, which assumes a
            // view exists.
            if (null == objFileSystemComponent)
                return;

            objFileSystemComponent.AddFileNodeToTreeView(p_strPath, p_objReaderID);
        }

        /// <summary>
        /// Read the FileSystemUIComponentPresenter Resource File.
        /// </summary>
        internal void ReadMailFileDataViewLabelsFromResource(string p_strDefaultNamespace,
                                                             Assembly p_objAssembly)
        {
            try
            {
                // The first call fixes the namespace and assembly. Later calls, including those
                // from ReadFormLabelsFromResourceFile, reuse that manager and ignore their own
                // arguments.
                if (null == objResourceManager)
                    objResourceManager = new ClassResourceManager(p_strDefaultNamespace, p_objAssembly);

                // objMailFileDataView must already be assigned. If it is not, the first assignment
                // throws, the catch logs it, and none of the labels is set.
                objMailFileDataView.LabelFileInfo = objResourceManager.GetString("MAILFILEDATAVIEW_TITLE",
                                                                                 Common.AppSettings.AppLanguage);
                objMailFileDataView.LabelFileDesc = objResourceManager.GetString(
                    "MAILFILEDATAVIEW_LABEL_FILE_DESC", Common.AppSettings.AppLanguage);
                objMailFileDataView.LabelFileName = objResourceManager.GetString(
                    "MAILFILEDATAVIEW_LABEL_NAME", Common.AppSettings.AppLanguage);
                objMailFileDataView.LabelFileType = objResourceManager.GetString(
                    "MAILFILEDATAVIEW_LABEL_TYPE", Common.AppSettings.AppLanguage);
                objMailFileDataView.LabelFilePath = objResourceManager.GetString(
                    "MAILFILEDATAVIEW_LABEL_FILE_PATH", Common.AppSettings.AppLanguage);
                objMailFileDataView.LabelSizeOnDisk = objResourceManager.GetString(
                    "MAILFILEDATAVIEW_LABEL_SIZEONDISK", Common.AppSettings.AppLanguage);
                objMailFileDataView.LabelView = objResourceManager.GetString(
                    "MAILFILEDATAVIEW_LABEL_VIEWCONTENTS", Common.AppSettings.AppLanguage);
            }
            catch (Exception l_objException)
            {
                LogError(l_objException);
            }
        }

        /// <summary>
        /// Gets resource name for a given key from the Resource file.
        /// </summary>
        /// <param name="p_strKey"> The p_str key. </param>
        /// <returns> The get resource name. </returns>
        internal string GetResourceName(string p_strKey)
        {
            // Returns an empty string, rather than null, when neither resource reader has run yet.
            if (null != objResourceManager)
                return objResourceManager.GetString(p_strKey,
                                                    Common.AppSettings.AppLanguage);
            else
                return String.Empty;
        }

        /// <summary>
        /// Method to read the form's controls's labels from resource file.
        /// </summary>
        /// <param name="p_strDefaultNamespace"> The p_str default namespace. </param>
        /// <param name="p_objAssembly"> The p_obj assembly. </param>
        internal void ReadFormLabelsFromResourceFile(string p_strDefaultNamespace,Assembly p_objAssembly)
        {
            try
            {
                // Shares the lazily created resource manager with
                // ReadMailFileDataViewLabelsFromResource, so whichever method runs first decides
                // the namespace and assembly.
                if (null == objResourceManager)
                    objResourceManager = new ClassResourceManager(p_strDefaultNamespace, p_objAssembly);

                objFileSystemComponent.FileToolStripMenuItemText = objResourceManager.GetString(
                    "FILESYSTEMUICOMPONENT_TOOLSTRIP_FILE",
                    Common.AppSettings.AppLanguage);
                objFileSystemComponent.HelpToolStripMenuItemText = objResourceManager.GetString(
                     "FILESYSTEMUICOMPONENT_TOOLSTRIP_HELP",
                     Common.AppSettings.AppLanguage); 

                objFileSystemComponent.ScanFileToolStripMenuItemText =
                    objResourceManager.GetString("FILESYSTEMUICOMPONENT_TOOLSTRIP_SCAN",
                                                 Common.AppSettings.AppLanguage);

                objFileSystemComponent.ExtractToolStripMenuItemText =
                    objResourceManager.GetString("FILESYSTEMUICOMPONENT_TOOLSTRIP_EXTRACT",
                                                 Common.AppSettings.AppLanguage);

                objFileSystemComponent.ExtractAsOriginalToolStripMenuItemText =
                    objResourceManager.GetString("FILESYSTEMUICOMPONENT_TOOLSTRIP_EXTRACTASORGNL",
                                                 Common.AppSettings.AppLanguage);

                objFileSystemComponent.BuyToolStripMenuItemText =
                    objResourceManager.GetString("FILESYSTEMUICOMPONENT_TOOLSTRIP_BUY",
                                                 Common.AppSettings.AppLanguage);

                objFileSystemComponent.ExitToolStripMenuItemText =
                    objResourceManager.GetString("FILESYSTEMUICOMPONENT_TOOLSTRIP_EXIT",
                                                 Common.AppSettings.AppLanguage);

                // HelpToolStripMenuItemText is assigned a second time from the same key. The final
                // text is the same as after the first assignment.
                objFileSystemComponent.HelpToolStripMenuItemText =
                    objResourceManager.GetString("FILESYSTEMUICOMPONENT_TOOLSTRIP_HELP",
                                                 Common.AppSettings.AppLanguage);

                objFileSystemComponent.AboutUsToolStripMenuItemText =
                    objResourceManager.GetString("FILESYSTEMUICOMPONENT_TOOLSTRIP_ABOUTUS",
                                                 Common.AppSettings.AppLanguage);

                objFileSystemComponent.HelpContentsToolStripMenuItemText =
                    objResourceManager.GetString("FILESYSTEMUICOMPONENT_TOOLSTRIP_HELPCONTENTS",
                                                 Common.AppSettings.AppLanguage);
                objFileSystemComponent.ActivateToolStripMenuItemText =
                    objResourceManager.GetString("FILESYSTEMUICOMPONENT_TOOLSTRIP_ACTIVATE",
                                                 Common.AppSettings.AppLanguage);

                objFileSystemComponent.CheckPreToolStripMenuItemText =
                    objResourceManager.GetString("FILESYSTEMUICOMPONENT_TOOLSTRIP_CHECKPREREQUISITE",
                                                 Common.AppSettings.AppLanguage);


                // The toolbar buttons reuse the menu item keys, so a button and its matching menu
                // item always show the same localized text.
                objFileSystemComponent.ScanToolStripButtonText = objResourceManager.
                    GetString("FILESYSTEMUICOMPONENT_TOOLSTRIP_SCAN",
                              Common.AppSettings.AppLanguage);
                objFileSystemComponent.ExtractToolStripButtonText =
                    objResourceManager.GetString("FILESYSTEMUICOMPONENT_TOOLSTRIP_EXTRACT",
                                                 Common.AppSettings.AppLanguage);

                objFileSystemComponent.ExtractAsOriginalToolStripButtonText =
                    objResourceManager.GetString("FILESYSTEMUICOMPONENT_TOOLSTRIP_EXTRACTASORGNL",
                                                 Common.AppSettings.AppLanguage);

                objFileSystemComponent.BuyToolStripButtonText =
                    objResourceManager.GetString("FILESYSTEMUICOMPONENT_TOOLSTRIP_BUY",
                                                 Common.AppSettings.AppLanguage);

                objFileSystemComponent.ActivateToolStripButtonText =
                    objResourceManager.GetString("FILESYSTEMUICOMPONENT_TOOLSTRIP_ACTIVATE",
                                                 Common.AppSettings.AppLanguage);

                objFileSystemComponent.ExitToolStripButtonText =
                    objResourceManager.GetString("FILESYSTEMUICOMPONENT_TOOLSTRIP_EXIT",
                                                 Common.AppSettings.AppLanguage);

                // An exception on any of these lookups skips the remaining assignments, so the
                // labels after the failing one keep their designer text.
                objFileSystemComponent.LabelDeleted = objResourceManager.GetString(
                    "FILESYSTEMUICOMPONENT_LABEL_DELETED",
                    Common.AppSettings.AppLanguage);

                objFileSystemComponent.LabelScanning = objResourceManager.GetString(
                    "FILESYSTEMUICOMPONENT_LABEL_SCANNING",
                    Common.AppSettings.AppLanguage);
            }
            catch (Exception l_objException)
            {
                LogError(l_objException);
            }
        }
        
        internal void ShowPartitionInfo(PartitionInfo p_Partition)
        {
        }
        internal void ShowFolderItems(string p_strReaderID, SysFolder p_objFolder)
        {
            if (null != objViewModelManager)
            {
                // The save flag is cleared before listing, so the folder's items are fetched for
                // display rather than for saving. ShowPartitionItems does not reset the flag.
                objViewModelManager.m_SaveFile = false;
                objViewModelManager.GetFolderItems(p_strReaderID, p_objFolder);
            }
        }

        internal void ShowPartitionItems(string p_strReaderID)
        {
            if (null != objViewModelManager)
                objViewModelManager.GetRootDirectoryItems( p_strReaderID);
        }

        /// <summary>
        /// Sets Percent information.
        /// </summary>
        internal void SetPercent(int p_intPercent)
        {
            // The value is shown as a percentage in the current-folder label. For example, 45
            // becomes "45%".
            objFileSystemComponent.LabelCurrentFolder = Convert.ToString(p_intPercent) + "%";
        }

        internal void AddFolder(SysFolder p_objFolder)
        {
            if (null != objFileSystemComponent)
            {
                objFileSystemComponent.AddFolderToTreeView(p_objFolder);
                // Pumps pending window messages after each folder is added, so the tree repaints
                // during a long scan. Other queued event handlers can also run here, re-entrantly.
                Application.DoEvents();
            }
        }

        internal bool IsEMailFile(string p_strFileName)
        {
            bool l_blReturn = false;
            // Any non-null, non-empty name returns true. The extension is not examined.
            if (!string.IsNullOrEmpty(p_strFileName))
            {
                l_blReturn = true;
            }
            return l_blReturn;
        }

        internal void AddFile(SysFile p_objFile, string p_strReaderID)
        {
            if (null == objFileSystemComponent)
                return;

            // Without a view the file is dropped quietly, while ShowFileInfo below assumes that a
            // view is present.
            objFileSystemComponent.AddFileInfo(p_objFile, p_strReaderID);
        }

        internal void ShowFileInfo(SysFile p_objFile, string p_strDestPath)
        {
            // The destination path is forwarded to the view together with the file, so the view
            // can show where the file is being written.
            objFileSystemComponent.UpdateFileInfo(p_objFile, p_strDestPath);
        }

        internal void ShowFileProgress(int p_intPercent)
        {
            objFileSystemComponent.UpdatePercent( p_intPercent);
        }

        internal void FileClick(FileID p_objFileID, string p_strFileName)
        {
        }

        internal void StopExtract()
        {
            // Sets the local flag first so that a running Extract loop stops at its next item. It
            // then tells the manager, which may be in the middle of a SaveFile or SaveFolder call.
            m_StopExtract = true;
            objViewModelManager.StopExtract();
        }

        internal bool Extract(string p_strPath, ArrayList p_lstFiles, ArrayList p_lstFoldrs)
        {
            bool l_blRetVal = false;
            // Returns false when there is no destination path, or when neither list is given. One
            // null list is allowed, and that phase is simply skipped.
            if (string.IsNullOrEmpty(p_strPath)  || (p_lstFiles == null && null == p_lstFoldrs))
                return l_blRetVal;
            // Clears any stop request left over from earlier. A StopExtract call made before this
            // point is therefore discarded.
            m_StopExtract = false;

            if (null != p_lstFiles)
            {
                // m_SaveFile stays true only while the SaveFile calls run. Every exit path from
                // this block resets it to false.
                objViewModelManager.m_SaveFile = true;

                foreach (FileID l_objFileID in p_lstFiles)
                {
                    // The flag is polled before each item. For example, with three files and a
                    // stop requested during the first SaveFile, the second pass returns false and
                    // the last two files are never saved.
                    if (m_StopExtract)
                    {
                        m_StopExtract = false;
                        objViewModelManager.m_SaveFile = false;
                        return l_blRetVal;
                    }
                    // All files are saved first, and folders are handled only after every file has
                    // been processed.
                    objViewModelManager.SaveFile(p_strPath, l_objFileID);
                }
                
                objViewModelManager.m_SaveFile = false;
            }

            if (null != p_lstFoldrs)
            {
                objViewModelManager.m_SaveFile = true;

                // Each element is cast to FolderID, so the folder list must hold only FolderID
                // values. Likewise, the file list above must hold only FileID values.
                foreach (FolderID folderID in p_lstFoldrs)
                {
                    if (m_StopExtract)
                    {
                        m_StopExtract = false;
                        objViewModelManager.m_SaveFile = false;
                        return l_blRetVal;
                    }
                    objViewModelManager.SaveFolder(p_strPath, folderID);
                }                

                objViewModelManager.m_SaveFile = false;
            }

            // True is reached only when every listed file and folder was passed to the manager
            // without a stop request.
            l_blRetVal = true;

            return l_blRetVal;
        }

        internal void ExtractFiles(ArrayList p_objFileIdsLst)
        {
            // Hands the list back to the view, which runs its own ExtractFiles with these file
            // IDs.
            objFileSystemComponent.ExtractFiles(p_objFileIdsLst);
        }

        /// <summary>
        /// Calls the view model manager function to extract the desired file to the preview folder.
        /// </summary>
        /// <param name="PreViewFolderPath"></param>
        /// <param name="p_FileName"></param>
        /// <param name="p_objSysFileID"></param>
        /// <param name="p_strReaderID"></param>
        internal string ExtractFileForPreview(string PreViewFolderPath, string p_FileName, FileID p_objSysFileID, string p_strReaderID)
        {
            string f_strSavedFilePath = null;
            // Returns null without saving when any of the folder path, file name or reader ID is
            // empty.
            if (string.IsNullOrEmpty(PreViewFolderPath) || string.IsNullOrEmpty(p_FileName) ||
                string.IsNullOrEmpty(p_strReaderID))
                return f_strSavedFilePath;

            // The manager saves the file under the given name inside the preview folder and
            // returns the saved path. That path is returned as is, and it stays null when there is
            // no manager.
            if (null != objViewModelManager)
                f_strSavedFilePath = objViewModelManager.SaveFile(p_objSysFileID, PreViewFolderPath, p_FileName,
                                                                p_strReaderID);
            return f_strSavedFilePath;
        }

        /// <summary>
        /// Calls the view model manager function to extract the desired file to the preview folder.
        /// </summary>
        /// <param name="PreViewFolderPath"></param>
        /// <param name="p_FileName"></param>
        /// <param name="p_objSysFileID"></param>
        /// <param name="p_strReaderID"></param>
        /// <param name="p_blIsPartial"></param>
        internal string ExtractFileForPreview(string PreViewFolderPath, string p_FileName, FileID p_objSysFileID, string p_strReaderID, bool p_blIsPartial)
        {
            string f_strSavedFilePath = null;
            if (string.IsNullOrEmpty(PreViewFolderPath) || string.IsNullOrEmpty(p_FileName) ||
                string.IsNullOrEmpty(p_strReaderID))
                return f_strSavedFilePath;

            // Same as the four-argument overload, except that the partial flag is passed on to the
            // manager's SaveFile call.
            if (null != objViewModelManager)
                f_strSavedFilePath = objViewModelManager.SaveFile(p_objSysFileID, PreViewFolderPath, p_FileName,
                                                                p_strReaderID, p_blIsPartial);
            return f_strSavedFilePath;
        }
    }
}
