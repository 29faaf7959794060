/*
 * Main window of the viewer. It shows loaded files in two parallel tree views, Explore and Search,
 * together with their partitions and folders, lists folder contents in a grid user control, and
 * extracts the checked items to a folder the user picks. A static presenter, obtained in the
 * constructor and given this form through objFileSystemComponent, does the reading; the form calls
 * it for scanning, listing, extracting, previewing and closing. The internal Add* and Update*
 * methods are how content enters the form, and each add path writes to both trees so they keep the
 * same roots in the same order. Exports run on a BackgroundWorker while a modal progress view
 * blocks the form. The navigation bar's selected panel decides which tree and grid each action
 * reads.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using GalneVan.Tools;
using System.Configuration;
using System.Resources;
using System.Reflection;
using TORTEZA.FileSystemItems;
using System.Runtime.InteropServices;
using System.Data;
using TORTEZA.FileSystemUIComponent.View;
using System.Diagnostics;
using CG.Controls.NavigationBar;
using System.ComponentModel;
using System.IO;

namespace TORTEZA.FileSystemUIComponent
{
    public partial class FileSystemUIComponent : Form
    {
        #region constants

        /// <summary>
        /// Flag bits for SHGetFileInfo's uFlags argument, combined with bitwise OR; GetFileIcon
        /// uses only USEFILEATTRIBUTES, ICON, SMALLICON and OPENICON.
        /// </summary>
        public const uint SHGFI_ICON = 0x100;
        public const uint SHGFI_DISPLAYNAME = 0x200;
        public const uint SHGFI_TYPENAME = 0x400;
        public const uint SHGFI_ATTRIBUTES = 0x800;
        public const uint SHGFI_ICONLOCATION = 0x1000;
        public const uint SHGFI_EXETYPE = 0x2000;
        public const uint SHGFI_SYSICONINDEX = 0x4000;
        public const uint SHGFI_LINKOVERLAY = 0x8000;
        public const uint SHGFI_SELECTED = 0x10000;
        public const uint SHGFI_ATTR_SPECIFIED = 0x20000;
        /// <summary>
        /// A value of zero is the default and adds no bit, so the large icon is what the call
        /// returns when SHGFI_SMALLICON is not ORed in.
        /// </summary>
        public const uint SHGFI_LARGEICON = 0x0;        // Large icon
        public const uint SHGFI_SMALLICON = 0x1;        // Small icon
        public const uint SHGFI_OPENICON = 0x2;        // Open icon
        public const uint SHGFI_SHELLICONSIZE = 0x4;        // Get shell size
        public const uint SHGFI_PIDL = 0x8;        // pszPath is a pidl
        public const uint SHGFI_USEFILEATTRIBUTES = 0x10;       // Use passed dwFileAttribute
        public const uint SHGFI_ADDOVERLAYS = 0x000000020;       // Apply the appropriate overlays
        public const uint SHGFI_OVERLAYINDEX = 0x000000040;       // Get the index of the overlay

        #endregion

        #region member declarations

        /// <summary>
        /// Attribute values handed to SHGetFileInfo together with SHGFI_USEFILEATTRIBUTES, so the
        /// shell picks a generic file or folder icon from the attribute instead of reading the path
        /// on disk.
        /// </summary>
        private UInt32 FILE_ATTRIBUTE_NORMAL = 0x00000080;
        private UInt32 FILE_ATTRIBUTE_DIRECTORY = 0x00000010;
        /// <summary>
        /// Every tree node created in this class starts checked, so new partitions, folders and
        /// path components are selected for extraction by default.
        /// </summary>
        private bool DEFAULT_NODE_STATE = true; //Default return value is true.

        /// <summary>
        /// Used by GetSelectedFolderIds to collect the ids of checked folder nodes, and by
        /// AddFileInfo to append grid rows.
        /// </summary>
        Helper m_objHelper = null;

        /// <summary>
        /// Holds the single small folder icon fetched in the constructor; addNodeToTreeView assigns
        /// this list to a tree when it adds a machine node.
        /// </summary>
        ImageList m_imgList = new ImageList();
        DataTable m_dataTable = null;

        bool m_bIsGetFldItemsInProgress = false; //To check if 'GetFolderItems' is being executed.
        /// <summary>
        /// True only while toolStripBtn_Scan_Click runs; AddFileInfo ignores incoming rows during
        /// that time but still counts them.
        /// </summary>
        bool m_blIsScanning = false;
        /// <summary>
        /// Set when the export is stopped by the user, so the completion message is not shown.
        /// </summary>
        bool m_StopClick = false;
        /// <summary>
        /// Written only by extractOptions_eSetSelPartition.
        /// </summary>
        string m_strSelPartition = string.Empty;

        /// <summary>
        /// Static, so all instances of the form share one presenter; each constructor points the
        /// presenter's objFileSystemComponent at the newest form.
        /// </summary>
        static FileSystemUIComponentPresenter objFSUICompPresenter;

        /// <summary>
        /// Created lazily on the first export and reused for later ones, so its three handlers are
        /// attached exactly once.
        /// </summary>
        BackgroundWorker m_objExportWorker = null;
        /// <summary>
        /// Created by exNavigationBar_Click, which FileSystemUIComponent_Load calls before
        /// ShowImage; anything that touches this control must run after that point.
        /// </summary>
        ExploreUsrCntrl m_objExploreUsrCntrl = null;
        SearchUsrCntrl m_objSrchUsrCntrl = null;
        /// <summary>
        /// Modal window shown during an export; like the worker, it is created once and reused, and
        /// it receives the updates from UpdateFileInfo and UpdatePercent.
        /// </summary>
        ExportProgressView m_objExportProgress = null;
        /// <summary>
        /// Side window created in FileSystemUIComponent_Shown; the Move and SizeChanged handlers
        /// keep it attached to the right edge of this form.
        /// </summary>
        PromotingView objPromotingView = null;

        /// <summary>
        /// Reset before each left click on the Explore tree and increased by AddFileInfo;
        /// GetFolderItemsCompleted uses it to choose between refreshing the grid and showing the
        /// no-preview image.
        /// </summary>
        private uint m_uiFileCount = 0;
        /// <summary>
        /// Reader id of the file whose content was last opened; SaveFileForPreview passes it to the
        /// presenter, so previews read from whichever file was most recently clicked or searched.
        /// </summary>
        private string ReaderID;
        #endregion

        /// <summary>
        /// Client coordinates of the last right click on either tree; f_ToolStrpMnuItm_Click uses
        /// them to find the node that the Close item applies to.
        /// </summary>
        private int m_intXAxis = 0;
        private int m_intYAxis = 0;
        /// <summary>
        /// Created at the end of both constructors; the LabelScanning setter depends on it being
        /// present.
        /// </summary>
        private System.Windows.Forms.ToolTip m_objToolTip = null;
        #region Event handlers

        /// <summary>
        /// Signatures that match UpdateFileInfo and UpdatePercent, so each method can re-post
        /// itself through BeginInvoke when it is called off the progress view's thread.
        /// </summary>
        private delegate void UpdateExpPrg(SysFile p_objFile, string p_strPath);
        private delegate void UpdateExpPer(int p_Value);

        #endregion Event handlers

        #region UI properties

        //# File toolstrip property

        internal string FileToolStripMenuItemText
        {
            // Write-only internal setters that forward text to designer controls; with no getters,
            // a label cannot be read back through these properties.
            set
            {
                this.fileToolStripMenuItem.Text = value;
            }
        }

        internal string ScanFileToolStripMenuItemText
        {
            set
            {
                this.scanFileToolStripMenuItem.Text = value;
            }
        }

        internal string ExtractToolStripMenuItemText
        {
            set
            {
                this.ExtractToolStripMenuItem.Text = value;
            }
        }

        internal string ExtractAsOriginalToolStripMenuItemText
        {
            set
            {
                this.Extract_as_orig_toolStripMnuItem.Text = value;
            }
        }

        internal string BuyToolStripMenuItemText
        {
            set
            {
                this.BuyToolStripMenuItem.Text = value;
            }
        }

        internal string ExitToolStripMenuItemText
        {
            set
            {
                this.exitToolStripMenuItem.Text = value;
            }
        }

        //# Help toolstrip property

        internal string HelpToolStripMenuItemText
        {
            set
            {
                this.helpToolStripMenuItem.Text = value;
            }
        }

        internal string AboutUsToolStripMenuItemText
        {
            set
            {
                this.aboutUsToolStripMenuItem.Text = value;
            }
        }

        internal string HelpContentsToolStripMenuItemText
        {
            set
            {
                this.helpContentsToolStripMenuItem.Text = value;
            }
        }

        internal string ActivateToolStripMenuItemText
        {
            set
            {
                this.activateToolStripMenuItem.Text = value;
            }
        }

        internal string CheckPreToolStripMenuItemText
        {
            set
            {
                this.checkPrerequisiteToolStripMenuItem.Text = value;
            }
        }

        internal string ScanToolStripButtonText
        {
            set
            {
                this.toolStripBtn_Scan.Text = value;
            }
        }

        internal string ExtractToolStripButtonText
        {
            set
            {
                this.toolStripBtn_Extract.Text = value;
            }
        }

        internal string ExtractAsOriginalToolStripButtonText
        {
            set
            {
                this.toolStripBtn_ExtractAsOrig.Text = value;
            }
        }

        internal string BuyToolStripButtonText
        {
            set
            {
                this.toolStrpBtn_Buy.Text = value;
            }
        }

        internal string ActivateToolStripButtonText
        {
            set
            {
                this.toolStripBtn_Activate.Text = value;
            }
        }

        internal string ExitToolStripButtonText
        {
            set
            {
                this.toolStripBtn_Exit.Text = value;
            }
        }

        internal string LabelScanning
        {
            set
            {
                this.sysLabelScanning.Text = value;
                // Copies the label text into its tooltip as well, so a long folder name cut off by
                // the 97-pixel label can still be read on hover.
                this.m_objToolTip.SetToolTip(this.sysLabelScanning, this.sysLabelScanning.Text);
            }
        }

        internal string LabelCurrentFolder
        {
            set
            {
                this.sysLabelCurrentFolder.Text = value;
            }
        }

        internal string LabelDeleted
        {
            set
            {
                this.sysLabelDeleted.Text = value;
            }
        }
        #endregion

        #region Declarations

        /// <summary>
        /// With CharSet.Auto the marshaller picks the Unicode entry point on current Windows, and
        /// the struct size passed as cbFileInfo must match that choice, which GetFileIcon gets from
        /// Marshal.SizeOf.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "SHGetFileInfo", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

        /// <summary>
        /// Frees the native icon handle that SHGetFileInfo returns; GetFileIcon calls it once it
        /// has cloned a managed copy.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "DestroyIcon")]
        public static extern bool DestroyIcon(IntPtr hIcon);

        #endregion

        #region constructor

        /// <summary>
        /// The parameterless constructor performs the shared setup only, so Common.IsDemoVersion
        /// and the Buy items stay as they were.
        /// </summary>
        public FileSystemUIComponent()
        {
            InitializeComponent();
            this.m_dataTable = new DataTable();

            // The presenter is a shared instance, so it must be told which form to call back into
            // before any of its methods run.
            objFSUICompPresenter = FileSystemUIComponentPresenter.GetPresenterInstance();
            objFSUICompPresenter.objFileSystemComponent = this;
            this.m_objHelper = new Helper();
            // With SHGFI_USEFILEATTRIBUTES the name need not exist; the fixed string only stands
            // in as a path, and the result is the shell's small open-folder icon.
            Icon TmpIcon = this.GetFileIcon("hi", true);
            this.m_imgList.Images.Add(TmpIcon);
            this.m_objToolTip = new ToolTip();
        }

        /// <summary>
        /// Adds a license check to the shared setup. Both the license type and the activation code
        /// decide between demo mode, full mode, or killing the application's processes.
        /// </summary>
        public FileSystemUIComponent(string p_LiceType, string p_actCode)
        {
            InitializeComponent();
            this.m_dataTable = new DataTable();

            objFSUICompPresenter = FileSystemUIComponentPresenter.GetPresenterInstance();
            objFSUICompPresenter.objFileSystemComponent = this;
            this.m_objHelper = new Helper();
            Icon TmpIcon = this.GetFileIcon("hi", true);
            this.m_imgList.Images.Add(TmpIcon);
            this.m_objToolTip = new ToolTip();

            // The comparison ignores case through ToUpper, so "demo" and "Demo" match; any type
            // other than DEMO or FULL leaves Common.IsDemoVersion unchanged.
            if (p_LiceType.ToUpper() == "DEMO")
            {
                // Only the two listed codes are accepted; any other code ends in CloseAllProcess.
                if (p_actCode == "100" || p_actCode == "101")
                    Common.IsDemoVersion = true;
                else
                    CloseAllProcess();
            }
            else if (p_LiceType.ToUpper() == "FULL")
            {
                if (p_actCode == "100" || p_actCode == "101")
                    Common.IsDemoVersion = false;
                else
                    CloseAllProcess();

                // The success alert appears only for a FULL license with this one code; the other
                // accepted code switches to full mode silently.
                if (p_actCode == "101")
                    GalneVan.Tools.SysUtil.ShowAlert(Common.AppSettings.Company + " " + Common.AppSettings.Product, "License activated successfully.");
            }
            // Outside demo mode all three Buy entries (File menu, toolbar button and Help menu)
            // are hidden; in demo mode they keep their designer visibility.
            if (!Common.IsDemoVersion)
            {
                this.BuyToolStripMenuItem.Visible = false;
                this.toolStrpBtn_Buy.Visible = false;
                this.toolStripMenuItemBuy.Visible = false;
            }
        }

        /// <summary>
        /// Kills every running process whose name begins with the configured ExeName, which can
        /// include this application itself, and swallows any exception, including a missing
        /// setting.
        /// </summary>
        private void CloseAllProcess()
        {
            try
            {
                string processname = System.Configuration.ConfigurationManager.AppSettings["ExeName"];
                Process[] arrProcess = Process.GetProcesses();
                foreach (Process file in arrProcess)
                {
                    // StartsWith is a prefix test, so for example a setting of "Viewer" also
                    // matches a process named "ViewerHelper".
                    if (file.ProcessName.StartsWith(processname))
                    {
                        file.Kill();
                    }
                }
            }
            catch (Exception)
            { }
        }
        #endregion constructor

        #region private functions

        /// <summary>
        /// The Load event handler invoked on Form load.
        /// </summary>
        /// <param name="sender">This parameter holds the instance of form.</param>
        /// <param name="e">This parameter holds the Event Data.</param>
        private void FileSystemUIComponent_Load(object sender, EventArgs e)
        {
            string strAppPath = null;
            try
            {
                // Title is "Company Product Version" assembled from three settings values.
                string appTitle = PrinoVex.UIFramework.Settings.GetSettingValue("Company") + " " + PrinoVex.UIFramework.Settings.GetSettingValue("Product") + " " + PrinoVex.UIFramework.Settings.GetSettingValue("Version");
                // Attached here instead of in the designer; it only moves objPromotingView, which
                // does not exist until Shown.
                this.Move += new EventHandler(FileSystemUIComponent_Move);
                this.Text = appTitle;

                // The resource base name is built from this type's namespace, e.g.
                // "TORTEZA.FileSystemUIComponent.FileSystemUIComponent", and must match an
                // embedded resource in this assembly.
                objFSUICompPresenter.ReadFormLabelsFromResourceFile(this.GetType().Namespace + ".FileSystemUIComponent", typeof(FileSystemUIComponent).Assembly);
                // Called directly to show the default panel's user control; the designer selects
                // the Explore panel, so this creates m_objExploreUsrCntrl, which the next lines
                // use.
                exNavigationBar_Click(sender, e);
                //To set the default image of the preview section.
                strAppPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                // Strips the file name by cutting at the last separator, e.g. "C:\App\Viewer.dll"
                // becomes "C:\App"; the welcome image is then expected in an Images subfolder
                // beside the assembly.
                strAppPath = strAppPath.Substring(0, strAppPath.LastIndexOf(Path.DirectorySeparatorChar));
                strAppPath = strAppPath + Path.DirectorySeparatorChar + "Images" + Path.DirectorySeparatorChar + Common.WelcomeImageName;
                m_objExploreUsrCntrl.ShowImage(strAppPath);
                InitializeTreeView();

                //To set the bounds of the Parent UI
                this.SetFormBounds();
                // to check the prerequisites
                objFSUICompPresenter.CheckPreRequisiteClick(true);

                // Tmp and Out sit beside the entry executable and are wiped on every start; each
                // deletion has its own empty catch, so a locked folder neither stops startup nor
                // blocks the other deletion.
                string strTmpPath = Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location) + Path.DirectorySeparatorChar + "Tmp";
                try
                {
                    // delete if already exists
                    if (Directory.Exists(strTmpPath))
                        Directory.Delete(strTmpPath, true);
                }
                catch
                {
                }

                strTmpPath = Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location) + Path.DirectorySeparatorChar + "Out";
                try
                {
                    // delete if already exists
                    if (Directory.Exists(strTmpPath))
                        Directory.Delete(strTmpPath, true);
                }
                catch
                {
                }
            }
            catch (Exception eX)
            {
                LogError(eX);
            }
        }

        /// <summary>
        /// Sizes and places the form as fixed fractions of the virtual screen, which spans all
        /// monitors, so on two side-by-side screens the fractions apply to the combined width.
        /// </summary>
        private void SetFormBounds()
        {
            // Wide screens get a shorter window (5/8 of the width as height) placed 1/8 in from
            // the left; narrower screens get a taller one (7/8 of the width as height).
            if (SystemInformation.VirtualScreen.Width >= 1280)
            {
                // About 11/16 of the width with integer division: for 1920 it is 960 + 240 + 120 =
                // 1320; height is then 660 + 165 = 825, left 240, and top 1080 / 8 = 135.
                this.Width = SystemInformation.VirtualScreen.Width / 2 + SystemInformation.VirtualScreen.Width / 2 / 2 / 2 + SystemInformation.VirtualScreen.Width / 2 / 2 / 2 / 2;
                this.Height = this.Width / 2 + this.Width / 2 / 2 / 2;
                this.Left = SystemInformation.VirtualScreen.Width / 2 / 2 / 2;
                this.Top = SystemInformation.VirtualScreen.Height / 2 / 2 / 2;
            }
            else
            {
                // For a 1024 x 768 screen: width 512 + 128 + 64 = 704, height 352 + 176 + 88 =
                // 616, left 64 + 32 = 96, top 768 / 16 = 48.
                this.Width = SystemInformation.VirtualScreen.Width / 2 + SystemInformation.VirtualScreen.Width / 2 / 2 / 2 + SystemInformation.VirtualScreen.Width / 2 / 2 / 2 / 2;
                this.Height = this.Width / 2 + this.Width / 2 / 2 + this.Width / 2 / 2 / 2;
                this.Left = SystemInformation.VirtualScreen.Width / 2 / 2 / 2 / 2 + SystemInformation.VirtualScreen.Width / 2 / 2 / 2 / 2 / 2;
                this.Top = SystemInformation.VirtualScreen.Height / 2 / 2 / 2 / 2;
            }
        }

        private void FileSystemUIComponent_Move(object sender, EventArgs e)
        {
            try
            {
                // The side window exists only after Shown, so moves before then are ignored.
                if (objPromotingView != null)
                {
                    objPromotingView.Left = this.Left + this.Width;
                    objPromotingView.Top = this.Top;
                }
            }
            catch (System.Exception exc)
            {
                LogError(exc);
            }
        }

        /// <summary>
        /// Method to initialize Tree nodes.
        /// </summary>
        private void InitializeTreeView()
        {
            try
            {
                // A fresh list per call, keyed by the Common.IconKeys names that the node builders
                // use as ImageKey; both trees share it.
                ImageList imgList = new ImageList();

                imgList.Images.Add(Common.IconKeys.FileNodeIcon, global::TORTEZA.FileSystemUIComponent.Properties.Resources.Mailbox);
                imgList.Images.Add(Common.IconKeys.FolderIcon, global::TORTEZA.FileSystemUIComponent.Properties.Resources.folder24);
                imgList.Images.Add(Common.IconKeys.PartitionIcon, global::TORTEZA.FileSystemUIComponent.Properties.Resources.Drive);

                this.sysTreeViewExplore.ImageList = imgList;
                this.sysTreeViewSearch.ImageList = imgList;
            }
            catch (Exception eX)
            {
                LogError(eX);
            }
        }

        internal void AddMachineNodes(string p_ReaderId, string p_VMFolderPath)
        {
            try
            {
                // folderName is computed but unused by addNodeToTreeView, which works out its own
                // name from the path.
                string[] folders = p_VMFolderPath.Split(@"\".ToCharArray());
                string folderName = folders[folders.Length - 1];
                // Adds a root to each tree separately so the Explore and Search trees get
                // matching, independent nodes.
                addNodeToTreeView(p_ReaderId, p_VMFolderPath, folderName, this.sysTreeViewExplore);
                addNodeToTreeView(p_ReaderId, p_VMFolderPath, folderName, this.sysTreeViewSearch);
            }
            catch (Exception eX)
            {
                LogError(eX);
            }
        }

        private void addNodeToTreeView(string p_ReaderId, string p_VMFolderPath, string FolderName, TreeView p_treeView)
        {
            try
            {
                // Name starts empty, so the branch always runs and the node text is the last
                // non-empty path segment.
                string Name = "";
                if (string.IsNullOrEmpty(Name))
                {
                    // RemoveEmptyEntries drops the empty segment a trailing separator leaves, so
                    // "D:\VMs\Machine1\" yields "Machine1" rather than "".
                    String[] splitedValues = p_VMFolderPath.Split(Path.DirectorySeparatorChar.ToString().ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    Name = splitedValues[splitedValues.Length - 1].Replace(Path.DirectorySeparatorChar.ToString(), "");
                }

                TreeNode objNode = this.setMachineNodeProps(p_ReaderId, p_VMFolderPath, Name);

                // A machine node is added only if no root with the same reader id already exists
                // in that tree, so scanning the same folder twice does not duplicate it.
                if (objNode.Tag != null && false == this.NodeExists((string)objNode.Tag, p_treeView))
                {
                    // Replaces the tree's image list with the single folder icon list, overriding
                    // the one set by InitializeTreeView.
                    p_treeView.ImageList = this.m_imgList;

                    p_treeView.Nodes.Add(objNode);
                }
            }
            catch (Exception eX)
            {
                LogError(eX);
            }
        }

        /// <summary>
        /// Method to log errors.
        /// </summary>
        /// <param name="p_objExc">Instance of Exception.</param>
        private void LogError(Exception p_objExc)
        {
            // Each exception is written as two error entries, message and then stack trace; null
            // is ignored.
            if (null != p_objExc)
            {
                Common.LogFile.Error(p_objExc.Message);
                Common.LogFile.Error(p_objExc.StackTrace);
            }
        }

        /// <summary>
        /// Method to check if the given node already exists.
        /// </summary>
        /// <param name="tagValue">Instance of existing tag.</param>
        /// <returns>True if Node already exist else false.</returns>
        private bool NodeExists(string tagValue, TreeView p_TreeView)
        {
            // Only root nodes are compared; a matching tag deeper in the tree is not found.
            bool blIsExisting = false;

            try
            {
                //To check if node already exists in the Tree view
                for (int iNodesCount = 0; iNodesCount < p_TreeView.Nodes.Count; iNodesCount++)
                {
                    TreeNode selNode = p_TreeView.Nodes[iNodesCount];

                    // CompareTo returns 0 for equal strings, which is the match condition; nodes
                    // without a tag are skipped.
                    if (null != selNode.Tag && 0 == ((string)selNode.Tag).CompareTo(tagValue))
                    {
                        blIsExisting = true;
                        break;
                    }
                }
            }
            catch (Exception eX)
            {
                LogError(eX);
            }

            return blIsExisting;
        }

        private TreeNode setMachineNodeProps(string p_ReaderId, string p_VMFolderPath, string FolderName)
        {
            TreeNode objFileNode = null;
            try
            {
                //Initialize the Node
                objFileNode = new TreeNode();

                //Initialize Tag
                objFileNode.Tag = p_ReaderId;

                //Initialize Text
                objFileNode.Text = FolderName;

                //Initialize CheckedState
                objFileNode.Checked = this.DEFAULT_NODE_STATE;

                //Initialize Path To use when tooltip text not set
                objFileNode.ToolTipText = p_VMFolderPath;
            }
            catch (Exception eX)
            {
                LogError(eX);
            }

            return objFileNode;
        }

        /// <summary>
        /// Method which adds component parts of path to the Tree view.
        /// </summary>
        /// <param name="PathComponents">Path components.</param>
        /// <param name="p_TreeView">Instance of Tree view.</param>
        /// <param name="p_iRootNodeIndex">Root node Index.</param>
        /// <param name="p_NodeTag">Tag of the root node.</param>
        /// <returns>Tree Node object.</returns>
        private TreeNode AddPathComponents(string[] PathComponents, TreeView p_TreeView, int p_iRootNodeIndex,
                                            string p_NodeTag)
        {
            // Walks or creates one node per path component under a chosen root and tags the
            // deepest one; an existing child is reused by name, so paths sharing a prefix share
            // nodes.
            TreeNode objNode = null ;

            try
            {
                // An existing tree is extended under the root at the given index; only an empty
                // tree gets a new root named after the first component.
                if (null != p_TreeView.Nodes && p_TreeView.Nodes.Count > 0)
                    objNode = p_TreeView.Nodes[p_iRootNodeIndex];
                else
                {
                    objNode = new TreeNode(PathComponents[0]);
                    objNode.Checked = this.DEFAULT_NODE_STATE;
                    objNode.ImageIndex = 0;

                    if (false == p_TreeView.Nodes.Contains(objNode))
                    {
                        p_TreeView.Nodes.Add(objNode);
                    }
                }

                TreeNode tmpNode = null;

                int iCnt = 0;

                while (iCnt < PathComponents.Length)
                {
                    string strPathComponent = PathComponents[iCnt];

                    // Empty components, such as those from a doubled separator, are skipped and
                    // create no node.
                    if (string.Empty == strPathComponent)
                    {

                    }
                    else
                    {
                        // ContainsKey searches by node Name, which is why each new node's Name is
                        // set to its component text.
                        if (false == objNode.Nodes.ContainsKey(strPathComponent))
                        {
                            tmpNode = new TreeNode(strPathComponent);
                            tmpNode.ImageIndex = 0;
                            tmpNode.Name = strPathComponent;
                            tmpNode.Checked = this.DEFAULT_NODE_STATE;

                            objNode.Nodes.Add(tmpNode);

                            objNode = tmpNode;
                        }
                        else
                            objNode = objNode.Nodes[strPathComponent];

                        // if this is the LAST component of the path
                        // EXAMPLE C:\Temp\a.txt -- which means Temp folder's tag contains the ID
                        if ((iCnt + 1) == PathComponents.Length)
                            objNode.Tag = p_NodeTag;
                    }

                    iCnt = iCnt + 1;
                }
            }
            catch (Exception eX)
            {
                LogError(eX);
            }


            return objNode;
        }

        private int getRootNodeIndex(FolderID p_folderID, TreeView p_TreeView)
        {
            // Returns -1 when no root's string tag equals the folder's node number; otherwise it
            // returns the zero-based position of the first match among root nodes.
            int iIndex = -1;

            try
            {
                int iCount = 0;

                foreach (TreeNode tmpNode in p_TreeView.Nodes)
                {
                    if (null != tmpNode.Tag && 0 == ((string)tmpNode.Tag).CompareTo(p_folderID.FolderNodeNumber))
                    {
                        iIndex = iCount;
                        break;
                    }

                    ++iCount;
                }
            }
            catch (Exception eX)
            {
                LogError(eX);
            }


            return iIndex;
        }
         /// <summary>
        /// Handles the Click event of the toolStripBtn_Scan control.
        /// </summary>
        /// <param name="sender">This parameter holds the instance of instance.</param>
        /// <param name="e">This parameter holds the Event Data.</param>
        private void toolStripBtn_Scan_Click(object sender, EventArgs e)
        {
            try
            {
                // The timings below are written at error level so they appear in the same log as
                // real errors, framed by star lines.
                DateTime startTime = DateTime.Now;
                Common.LogFile.Error("**********************************************************************************");
                Common.LogFile.Error("Start time : " + DateTime.Now.ToString());

                // Everything that could start a second scan or an extract is disabled first;
                // StartClick runs on the UI thread, so the form stays blocked until it returns.
                m_blIsScanning = true;
                toolStripBtn_Scan.Enabled = false;
                this.scanFileToolStripMenuItem.Enabled = false;
                this.ExtractToolStripMenuItem.Enabled = false;
                this.toolStripBtn_Extract.Enabled = false;

                // The label text is looked up by resource key, and the setter also updates its
                // tooltip.
                this.LabelScanning = objFSUICompPresenter.GetResourceName("FILESYSTEMUICOMPONENT_LABEL_SCANNING");

                objFSUICompPresenter.StartClick();

                DateTime endTime = DateTime.Now;
                Common.LogFile.Error("End time : " + DateTime.Now.ToString());
                Common.LogFile.Error("Total time for scanning : " + (endTime - startTime).ToString());
                Common.LogFile.Error("**********************************************************************************");
            }
            catch (Exception eX)
            {
                LogError(eX);
            }
            finally
            {
                // The finally block re-enables scanning and extraction even when StartClick
                // throws, and clears the flag so AddFileInfo accepts rows again.
                toolStripBtn_Scan.Enabled = true;
                scanFileToolStripMenuItem.Enabled = true;
                this.ExtractToolStripMenuItem.Enabled = true;
                this.toolStripBtn_Extract.Enabled = true;
                m_blIsScanning = false;
            }
        }

        /// <summary>
        /// Method to Add folder to Tree view.
        /// </summary>
        /// <param name="p_objFolder">Instance of the Folder to add.</param>
        internal void AddFolderToTreeView(SysFolder p_objFolder)
        {
            TreeNode[] objNodesCollection = null;
            TreeNode objParent = null;
            TreeNode objChildNode = null;
            TagProperties objProperties = null;
            TreeNode tmpNode = null;
            TreeNode objSearchChildNode = null;

            try
            {
                if (null != p_objFolder)
                {
                    // The "." entry is skipped, so a self-reference never becomes a child node.
                    if (false == String.IsNullOrEmpty(p_objFolder.Name) && true == p_objFolder.Name.Equals("."))
                        return;

                    objChildNode = new TreeNode(p_objFolder.Name);
                    // The Name is the folder's node number because AddNode locates a parent with
                    // Nodes.Find by key, so children of this folder find it under that key.
                    objChildNode.Name = p_objFolder.FolderID.FolderNodeNumber.ToString();

                    objProperties = new TagProperties();
                    objProperties.objTag = p_objFolder;
                    objChildNode.Tag = objProperties;
                    objChildNode.ImageKey = Common.IconKeys.FolderIcon;
                    // A TreeNode can belong to only one tree, so the Search tree gets a clone; the
                    // clone shares the same TagProperties object.
                    objSearchChildNode = (TreeNode)objChildNode.Clone();

                    // The same ref variables are passed to both calls, so the second call starts
                    // with the parent and root that the first call found.
                    this.AddNode(p_objFolder, ref objNodesCollection, ref objParent, objChildNode, ref tmpNode, ref sysTreeViewExplore);

                    this.AddNode(p_objFolder, ref objNodesCollection, ref objParent, objSearchChildNode, ref tmpNode, ref sysTreeViewSearch);
                }

                // Both trees are fully expanded after every added folder, and DoEvents lets them
                // repaint while a long scan is still adding folders.
                this.sysTreeViewExplore.ExpandAll();
                this.sysTreeViewSearch.ExpandAll();

                Application.DoEvents();
            }
            catch (Exception eX)
            {
                LogError(eX);
            }

        }

        private void AddNode(SysFolder p_objFolder, ref TreeNode[] f_objNodesCollection, ref TreeNode f_objParent, TreeNode f_objNodeToAdd,
            ref TreeNode f_objRoot, ref GalneVan.Tools.SysTreeView.SysTreeView p_objTreeView)
        {
            try
            {
                // The root is the last root node, indexed by the Explore tree's count for either
                // tree, so folders attach under the most recently added file and both trees must
                // hold the same number of roots.
                f_objRoot = p_objTreeView.Nodes[sysTreeViewExplore.Nodes.Count - 1];

                // The first lookup is by parent id, searching all descendants; a folder whose
                // parent was already added lands directly under it.
                f_objNodesCollection = f_objRoot.Nodes.Find(p_objFolder.ParentFolderID.ToString(), true);

                if (null != f_objNodesCollection && 0 < f_objNodesCollection.Length)
                {
                    f_objParent = f_objNodesCollection[0];
                }
                else //To find the node named after the first component of the folder path if exists.
                {
                    string strTmp = string.Empty;

                    // Falls back to the node named after the first path segment, e.g. "Docs\Sub"
                    // gives "Docs", and then to the root's first child, typically a partition.
                    if (p_objFolder.FolderPath.Contains(@"\"))
                        strTmp = p_objFolder.FolderPath.Substring(0, p_objFolder.FolderPath.IndexOf(@"\"));
                    else
                        strTmp = p_objFolder.FolderPath;

                    f_objNodesCollection = f_objRoot.Nodes.Find(strTmp, true);

                    if (null != f_objNodesCollection && 0 < f_objNodesCollection.Length)
                    {
                        f_objParent = f_objNodesCollection[0];
                    }
                    else if (null != f_objRoot.Nodes && 0 < f_objRoot.Nodes.Count)
                    {
                        f_objParent = f_objRoot.Nodes[0];
                    }
                }
                // add the node
                f_objParent.Nodes.Add(f_objNodeToAdd);
            }
            catch (Exception eX)
            {
                LogError(eX);
            }
        }

        internal void AddFileNodeToTreeView(string p_strPath , string p_objReaderID)
        {
            // Adds a loaded file as a new root in both trees; later partitions and folders attach
            // under the last root, so this must run before them for each file.
            TreeNode objFileNode = new TreeNode(p_strPath);
            TagProperties objInternalProp = new TagProperties();

            TreeNode objSearchTreeViewFileNode = null;
            try
            {
                objFileNode.Text = System.IO.Path.GetFileName(p_strPath);
                objFileNode.Name = System.IO.Path.GetFileName(p_strPath);
                // The reader-id string is wrapped in TagProperties; the Explore mouse handler
                // reads it back from the root, and the Close menu uses its string type to
                // recognise a file node.
                objInternalProp.objTag = p_objReaderID;
                objFileNode.Tag = objInternalProp;
                objFileNode.ImageKey = Common.IconKeys.FileNodeIcon;

                objSearchTreeViewFileNode = (TreeNode)objFileNode.Clone();

                this.sysTreeViewExplore.Nodes.Add(objFileNode);
                this.sysTreeViewSearch.Nodes.Add(objSearchTreeViewFileNode);

                // The Search control may not exist yet if that panel was never opened, so it is
                // created here before use.
                if (null == this.m_objSrchUsrCntrl)
                    InitSearchControl();

                // Only the first file added to the Search tree enables the search controls; later
                // files find them already enabled.
                if (1 == this.sysTreeViewSearch.Nodes.Count)
                    this.m_objSrchUsrCntrl.EnabledUserControls();
            }
            catch (Exception eX)
            {
                LogError(eX);
            }
        }

        /// <summary>
        /// Method to Add Partitions to Tree view.
        /// </summary>
        /// <param name="p_objPartitions">Instance of PartitionInfo.</param>
        internal void AddPartitionsToTreeView(PartitionInfo[] p_objPartitions)
        {
            // Shows the scanning and current-folder labels and clears the folder text before
            // partitions arrive.
            this.ShowTaskLabels();

            this.AddPartitions(p_objPartitions, ref sysTreeViewExplore);
            this.AddPartitions(p_objPartitions, ref sysTreeViewSearch);
            // Gives the UI a chance to repaint the new nodes while loading continues.
            Application.DoEvents();
        }

        private void AddPartitions(PartitionInfo[] p_objPartitions, ref GalneVan.Tools.SysTreeView.SysTreeView p_objTreeView)
        {
            // Partitions attach under the last root of each tree, indexed by the Explore tree's
            // count, so this must follow the AddFileNodeToTreeView call for the same file.
            TreeNode objRoot = p_objTreeView.Nodes[this.sysTreeViewExplore.Nodes.Count - 1];

            TreeNode objChildNode = null;
            TagProperties objProperties = null;

            try
            {
                foreach (PartitionInfo objInfo in p_objPartitions)
                {
                    // Each partition has its own try, so one bad entry is logged and the rest are
                    // still added.
                    try
                    {
                        objChildNode = new TreeNode(objInfo.PartitionLabel);
                        // The partition label is also the node key, so AddNode's fallback can find
                        // a folder's partition when its path starts with that label.
                        objChildNode.Name = objInfo.PartitionLabel;
                        objProperties = new TagProperties();
                        objProperties.objTag = objInfo;
                        objChildNode.Tag = objProperties;
                        objChildNode.ImageKey = Common.IconKeys.PartitionIcon;
                        objRoot.Nodes.Add(objChildNode);
                    }
                    catch (Exception exc)
                    {
                        Common.LogFile.Error("Inner exception while adding partition..!!!");
                        LogError(exc);
                    }
                }
            }
            catch (Exception eX)
            {
                LogError(eX);
            }
        }

        private bool ItemsSelected(ArrayList p_arrSelFileIds, ArrayList p_arrSelFolderIds)
        {
            bool blIsItemsSelected = false;
            try
            {
                switch (this.exNavigationBar.SelectedPanel.Name)
                {
                    case "exNavigationPanelExplore":
                        // && binds tighter than ||, so Explore counts as selected when either list
                        // is non-empty; in Search only files count, because folder ids were
                        // already dropped.
                        if (null != p_arrSelFileIds && 0 < p_arrSelFileIds.Count
                            || null != p_arrSelFolderIds && 0 < p_arrSelFolderIds.Count)
                            blIsItemsSelected = true;
                        break;
                    case "exNavigationPanelSearch":
                        if (null != p_arrSelFileIds && 0 < p_arrSelFileIds.Count)
                            blIsItemsSelected = true;
                        break;
                }
            }
            catch (Exception eX)
            {
                LogError(eX);
            }

            return blIsItemsSelected;
        }

        internal void UpdateFileInfo(SysFile p_objFile, string p_strDestPath)
        {
            try
            {
                // Export progress arrives from the worker thread; the call re-posts itself onto
                // the progress view's thread and returns at once without waiting.
                if (m_objExportProgress.InvokeRequired)
                {
                    m_objExportProgress.BeginInvoke(new UpdateExpPrg(this.UpdateFileInfo), new object[] { p_objFile, p_strDestPath });
                }
                else
                {
                    m_objExportProgress.FileNameVal = p_objFile.Name;
                    m_objExportProgress.DestPathVal = p_strDestPath;
                }
            }
            catch
            {
            }
        }

        internal void UpdatePercent(int p_intPercent)
        {
            try
            {
                if (m_objExportProgress.InvokeRequired)
                {
                    m_objExportProgress.BeginInvoke(new UpdateExpPer(UpdatePercent), new object[] { p_intPercent });
                }
                else
                {
                    // Shown as text, e.g. 42 becomes "42%"; the value is not range-checked.
                    m_objExportProgress.ProgressVal = p_intPercent.ToString() + "%";
                }
            }
            catch
            {
            }
        }

        private void toolStripBtn_Extract_Click(object sender, EventArgs e)
        {
            try
            {
                ArrayList arrSelFileIds;
                ArrayList arrSelFolderIDs;
                string strDestPath = string.Empty;

                m_StopClick = false;
                // Demo mode stops here with a purchase message before any selection or dialog.
                if (Common.IsDemoVersion)
                {
                    GalneVan.Tools.SysUtil.ShowAlert(Common.AppSettings.Company, Common.AppSettings.Product, objFSUICompPresenter.GetResourceName("FILESYSTEMUICOMPONENT_TOOLSTRIPBTN_PURCHASE"), Choice.OK, IconType.Warning);
                    return;
                }

                // In Explore, a checked selected node skips the grid's file ids, because its
                // checked folders already cover them.
                this.GetSelectedItems(out arrSelFileIds, out arrSelFolderIDs);

                // On the Search panel this empties the folder list and nulls the local variable,
                // so only files are exported.
                this.ChkNavPanelBeforeExtract(ref arrSelFolderIDs);

                if (!this.ItemsSelected(arrSelFileIds, arrSelFolderIDs))
                {
                    GalneVan.Tools.SysUtil.ShowAlert(Common.AppSettings.Company, Common.AppSettings.Product, Common.Message.FILESYSTEMUICOMPONENT_EXPORT_SELECT_FOLDRS, Choice.OK, IconType.Warning);
                    return;
                }

                System.Windows.Forms.FolderBrowserDialog objDialog = new System.Windows.Forms.FolderBrowserDialog();
                objDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
                objDialog.Description = objFSUICompPresenter.GetResourceName("SELECT_FOLDER_DESC");

                // Only Cancel aborts; any other result of the folder dialog starts the export to
                // SelectedPath.
                if (DialogResult.Cancel != objDialog.ShowDialog())
                {
                    // Extract 
                    strDestPath = objDialog.SelectedPath;
                    Common.ExportParams objExportParams = new Common.ExportParams();
                    objExportParams.strDestPath = strDestPath;
                    objExportParams.arrListFileIds = arrSelFileIds;
                    objExportParams.arrListFoldrIds = arrSelFolderIDs;

                    if (null == this.m_objExportWorker)
                    {
                        this.m_objExportWorker = new BackgroundWorker();
                        this.m_objExportWorker.DoWork += new DoWorkEventHandler(this.m_objExportWorker_DoWork);
                        this.m_objExportWorker.ProgressChanged += new ProgressChangedEventHandler(this.m_objExportWorker_ProgressChanged);
                        this.m_objExportWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.m_objExportWorker_RunWorkerCompleted);
                    }

                    if (null == this.m_objExportProgress)
                    {
                        this.m_objExportProgress = new ExportProgressView();
                        this.m_objExportProgress.eExportStopBtnClicked += new ExportProgressView.ExportStopBtnClicked(this.m_objExportProgress_eExportStopBtnClicked);
                    }

                    this.m_objExportProgress.DestPathVal = strDestPath;
                    // The worker starts before the dialog is shown; ShowDialog blocks this handler
                    // until RunWorkerCompleted closes the view, which also prevents a second
                    // RunWorkerAsync while the worker is busy.
                    this.m_objExportWorker.RunWorkerAsync(objExportParams);
                    this.m_objExportProgress.ShowDialog(this);
                }
            }
            catch (Exception eX)
            {
                LogError(eX);
            }
        }

        private void m_objExportProgress_eExportStopBtnClicked()
        {            
            // Setting the flag first tells RunWorkerCompleted not to close the view or show the
            // completion alert for a stopped export.
            m_StopClick = true;
            objFSUICompPresenter.StopExtract();
        }

        private void m_objExportWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // After a normal finish the progress view is closed and either the completion message
            // or the worker's exception message is shown; success uses the warning icon and
            // failure the error icon.
            if (!m_StopClick)
            {
                m_objExportProgress.Close();
                GalneVan.Tools.SysUtil.ShowAlert(Common.AppSettings.Company, Common.AppSettings.Product, null == e.Error ? Common.Message.FILESYSTEMUICOMPONENT_EXPORT_COMPLETE : e.Error.Message, Choice.OK, null == e.Error ? IconType.Warning : IconType.Error);
            }
            // Cleared in every case so the next export starts without a pending stop.
            m_StopClick = false;
        }

        private void m_objExportWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

        }

        /// <summary>
        /// Runs on a thread-pool thread; an exception thrown by Extract surfaces as e.Error in
        /// RunWorkerCompleted instead of reaching this form's catch blocks.
        /// </summary>
        private void m_objExportWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            Common.ExportParams objParams = (Common.ExportParams)e.Argument;
            objFSUICompPresenter.Extract(objParams.strDestPath, objParams.arrListFileIds, objParams.arrListFoldrIds);
        }

        /// <summary>
        /// Extracts a given list of file ids, with no folders, using the same worker, progress view
        /// and demo check as the toolbar Extract button.
        /// </summary>
        internal void ExtractFiles(ArrayList p_objFileIdLst)
        {
            try
            {
                string strDestPath = string.Empty;
                m_StopClick = false;
                if (Common.IsDemoVersion)
                {
                    GalneVan.Tools.SysUtil.ShowAlert(Common.AppSettings.Company, Common.AppSettings.Product, objFSUICompPresenter.GetResourceName("FILESYSTEMUICOMPONENT_TOOLSTRIPBTN_PURCHASE"), Choice.OK, IconType.Warning);
                    return;
                }

                System.Windows.Forms.FolderBrowserDialog objDialog = new System.Windows.Forms.FolderBrowserDialog();
                objDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
                objDialog.Description = objFSUICompPresenter.GetResourceName("SELECT_FOLDER_DESC");

                if (DialogResult.Cancel != objDialog.ShowDialog())
                {
                    // Extract 
                    strDestPath = objDialog.SelectedPath;
                    Common.ExportParams objExportParams = new Common.ExportParams();
                    objExportParams.strDestPath = strDestPath;
                    objExportParams.arrListFileIds = p_objFileIdLst;
                    objExportParams.arrListFoldrIds = null;

                    if (null == this.m_objExportWorker)
                    {
                        this.m_objExportWorker = new BackgroundWorker();
                        this.m_objExportWorker.DoWork += new DoWorkEventHandler(this.m_objExportWorker_DoWork);
                        this.m_objExportWorker.ProgressChanged += new ProgressChangedEventHandler(this.m_objExportWorker_ProgressChanged);
                        this.m_objExportWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.m_objExportWorker_RunWorkerCompleted);
                    }

                    if (null == this.m_objExportProgress)
                    {
                        this.m_objExportProgress = new ExportProgressView();
                        this.m_objExportProgress.eExportStopBtnClicked += new ExportProgressView.ExportStopBtnClicked(this.m_objExportProgress_eExportStopBtnClicked);
                    }

                    this.m_objExportProgress.DestPathVal = strDestPath;
                    this.m_objExportWorker.RunWorkerAsync(objExportParams);
                    this.m_objExportProgress.ShowDialog(this);
                }
            }
            catch (Exception eX)
            {
                LogError(eX);
            }
        }

        /// <summary>
        /// The list is cleared in place and the caller's variable is set to null through ref; it
        /// returns true only when that happened.
        /// </summary>
        private bool ChkNavPanelBeforeExtract(ref ArrayList p_arrSelFolderIDs)
        {
            bool blIsExNavigationPanelSearch = false;

            if (this.exNavigationBar.SelectedPanel.Name == "exNavigationPanelSearch"
                        && null != p_arrSelFolderIDs)
            {
                p_arrSelFolderIDs.Clear();
                p_arrSelFolderIDs = null;
                blIsExNavigationPanelSearch = true;
            }

            return blIsExNavigationPanelSearch;
        }

        private void GetSelectedItems(out ArrayList arrSelIds, out ArrayList arrSelFolderIDs)
        {
            arrSelIds = null;
            arrSelFolderIDs = null;

            try
            {
                arrSelIds = null;
                // Grid file ids are gathered only when the selected folder node is not checked;
                // folder ids are always gathered from the tree.
                if (!this.isSelectedFolderChecked())
                {
                    arrSelIds = this.GetSelectedFileIds();
                }
                arrSelFolderIDs = this.GetSelectedFolderIds();
            }
            catch (Exception eX)
            {
                LogError(eX);
            }
        }

        private bool isSelectedFolderChecked()
        {
            bool blIsSelFldrChkd = false;

            try
            {
                switch (this.exNavigationBar.SelectedPanel.Name)
                {
                    // Only the Explore panel is considered; on Search this returns false, so grid
                    // file ids are always collected there.
                    case "exNavigationPanelExplore":
                        {
                            if (null != this.sysTreeViewExplore.SelectedNode)
                                blIsSelFldrChkd = this.sysTreeViewExplore.SelectedNode.Checked;
                        }
                        break;
                }
            }
            catch (Exception eX)
            {
                LogError(eX);
            }

            return blIsSelFldrChkd;
        }

        private ArrayList GetSelectedFolderIds()
        {
            ArrayList arrSelIds = null;

            try
            {
                switch (this.exNavigationBar.SelectedPanel.Name)
                {
                    case "exNavigationPanelExplore":
                        arrSelIds = this.m_objHelper.GetSelectedFolderIds(ref this.sysTreeViewExplore);
                        break;
                    case "exNavigationPanelSearch":
                        arrSelIds = this.m_objHelper.GetSelectedFolderIds(ref this.sysTreeViewSearch);
                        break;
                }
            }
            catch (Exception eX)
            {
                LogError(eX);
            }

            return arrSelIds;
        }

        private ArrayList GetSelectedFileIds()
        {
            ArrayList arrSelIds = null;

            try
            {
                switch (this.exNavigationBar.SelectedPanel.Name)
                {
                    case "exNavigationPanelExplore":
                        // Both user controls must exist for their panel; Explore's is created at
                        // load and Search's on first use.
                        arrSelIds = this.m_objExploreUsrCntrl.getSelectedIds();
                        break;
                    case "exNavigationPanelSearch":
                        arrSelIds = this.m_objSrchUsrCntrl.getSelectedIds();
                        break;
                }
            }
            catch (Exception eX)
            {
                LogError(eX);
            }

            return arrSelIds;
        }

        #region get icons

        public Icon GetFileIcon(string name, bool isFolder)
        {
            Icon File_Icon = null;

            try
            {
                SHFILEINFO shinfo = new SHFILEINFO();
                // Combined flags for a small icon: 0x10 | 0x100 | 0x1 = 0x111, and folders add 0x2
                // for the open-folder image, giving 0x113.
                uint uFlags = (SHGFI_USEFILEATTRIBUTES | SHGFI_ICON | SHGFI_SMALLICON);
                if (isFolder)
                {
                    uFlags = uFlags | SHGFI_OPENICON;
                    SHGetFileInfo(name,
                                    FILE_ATTRIBUTE_DIRECTORY,
                                    ref shinfo,
                                    (uint)Marshal.SizeOf(shinfo),
                                    uFlags);

                }
                else
                    SHGetFileInfo(name,
                                    FILE_ATTRIBUTE_NORMAL,
                                    ref shinfo,
                                    (uint)Marshal.SizeOf(shinfo),
                                    uFlags);
                // Icon.FromHandle does not own the handle, so the managed clone is taken before
                // DestroyIcon frees the native icon; returning the unclone would leave an icon
                // with a destroyed handle.
                File_Icon = (Icon)Icon.FromHandle(shinfo.hIcon).Clone();
                DestroyIcon(shinfo.hIcon);    // Cleanup
            }
            catch (Exception eX)
            {
                LogError(eX);
            }

            // Returns null if SHGetFileInfo or the clone fails, since the exception is only
            // logged.
            return File_Icon;
        }

        #endregion get icons
        #region update UI

        internal void GetFolderItemsCompleted(uint p_uiCnt)
        {
            string strAppPath = null;
            try
            {
                // Clears the in-progress flag before choosing what to show; it is not read
                // anywhere else in this class.
                m_bIsGetFldItemsInProgress = false;

                // A non-zero count refreshes the active panel's grid; a zero count shows the
                // no-preview image in the Explore control, whichever panel is active.
                if (0 != p_uiCnt)
                {
                    switch (this.exNavigationBar.SelectedPanel.Name)
                    {
                        case "exNavigationPanelExplore":
                            m_objExploreUsrCntrl.UpdateDataGrid();
                            break;
                        case "exNavigationPanelSearch":
                            m_objSrchUsrCntrl.UpdateDataGrid();
                            break;
                    }
                }
                else
                {
                    strAppPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                    strAppPath = strAppPath.Substring(0, strAppPath.LastIndexOf(Path.DirectorySeparatorChar));
                    strAppPath = strAppPath + Path.DirectorySeparatorChar + "Images" + Path.DirectorySeparatorChar +
                                    Common.NoPrevAvailImageName;
                    m_objExploreUsrCntrl.ShowImage(strAppPath);
                }
            }
            catch (Exception eX)
            {
                LogError(eX);
            }
        }

        private void sysTreeViewSearch_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
            }
            catch (Exception eX)
            {
                LogError(eX);
            }
        }

        internal void AddFileInfo(SysFile p_objFile, string p_strReaderID)
        {
            try
            {
                // Rows are ignored while a scan runs, but the counter below still increases so
                // callers see the total reported.
                if (!m_blIsScanning)
                {
                    DataTable tmpDataTable = null;

                    switch (this.exNavigationBar.SelectedPanel.Name)
                    {
                        case "exNavigationPanelExplore":
                            tmpDataTable = m_objExploreUsrCntrl.getDataSource();

                            // The grid's header checkbox is synced to the selected node only once
                            // the table already has rows, so the first row of a listing leaves it
                            // untouched.
                            if (null != tmpDataTable && tmpDataTable.Rows.Count > 0) 
                            {
                                if (null != this.sysTreeViewExplore.SelectedNode)
                                    m_objExploreUsrCntrl.SetTopCheckBoxstatus(this.sysTreeViewExplore.SelectedNode.Checked);
                            }
                            // In Explore each row is added with the selected folder's checked
                            // state, so listing an unchecked folder produces unchecked rows.
                            this.m_objHelper.AddRow(ref tmpDataTable, p_objFile, this.sysTreeViewExplore.SelectedNode.Checked);

                            break;
                        case "exNavigationPanelSearch":
                            tmpDataTable = this.m_objSrchUsrCntrl.getDataSource();

                            if (null != tmpDataTable && tmpDataTable.Rows.Count > 0)
                            {
                                if (null != this.sysTreeViewSearch.SelectedNode)
                                    m_objSrchUsrCntrl.SetTopCheckBoxstatus(true);
                            }
                            // Add Row, irrespective of the top node checked state
                            // and also add Reader ID
                            this.m_objHelper.AddRow(ref tmpDataTable, p_objFile, true, p_strReaderID);
                            // Search rows always start checked and carry the reader id, so later
                            // extraction and preview know which file each result came from.
                            this.m_objSrchUsrCntrl.m_intSearchResults++;
                            break;
                    }
                }

                m_uiFileCount++;
            }
            catch (Exception eX)
            {
                LogError(eX);
            }
        }

        internal void HideTaskLabels()
        {
            // Both helpers clear the folder text; Hide also hides both labels and Show reveals
            // them.
            this.sysLabelCurrentFolder.Text = string.Empty;
            this.sysLabelCurrentFolder.Visible = false;
            this.sysLabelScanning.Visible = false;
        }

        internal void ShowTaskLabels()
        {
            this.sysLabelCurrentFolder.Text = string.Empty;
            this.sysLabelCurrentFolder.Visible = true;
            this.sysLabelScanning.Visible = true;
        }
        #endregion update UI

        private void exNavigationBar_Click(object sender, EventArgs e)
        {
            try
            {
                // Swaps which user control fills the right-hand split panel, removing the other
                // panel's control first so only one is docked at a time.
                switch (this.exNavigationBar.SelectedPanel.Name)
                {
                    case "exNavigationPanelExplore":

                        if (null != this.m_objSrchUsrCntrl)
                            this.nonFlickerSplitContainer_Navigate.Panel2.Controls.Remove(this.m_objSrchUsrCntrl);

                        // The Explore control and its three event hooks are created only once, so
                        // switching panels back and forth does not attach duplicate handlers.
                        if (null == this.m_objExploreUsrCntrl)
                        {
                            this.m_objExploreUsrCntrl = new ExploreUsrCntrl();
                            this.m_objExploreUsrCntrl.eSetNodeState += new ExploreUsrCntrl.SetTreeNodeState(this.m_objExploreUsrCntrl_eSetNodeState);
                            this.m_objExploreUsrCntrl.eExtractFile += new ExploreUsrCntrl.extractFileHandler(m_objExploreUsrCntrl_eExtractFile);
                            this.m_objExploreUsrCntrl.eExtractPartialFile += new ExploreUsrCntrl.extractPartFileHandler(m_objExploreUsrCntrl_eExtractPartialFile);
                        }

                        this.nonFlickerSplitContainer_Navigate.Panel2.Controls.Add(this.m_objExploreUsrCntrl);
                        this.m_objExploreUsrCntrl.Dock = DockStyle.Fill;

                        // Each tree is shown only with its own panel, matching the control placed
                        // on the right.
                        this.sysTreeViewExplore.Visible = true;
                        this.sysTreeViewSearch.Visible = false;

                        break;
                    case "exNavigationPanelSearch":

                        if (null != this.m_objExploreUsrCntrl)
                            this.nonFlickerSplitContainer_Navigate.Panel2.Controls.Remove(this.m_objExploreUsrCntrl);

                        // InitSearchControl creates the Search control only if it does not exist
                        // yet, keeping its handler wiring to a single time.
                        InitSearchControl();

                        this.nonFlickerSplitContainer_Navigate.Panel2.Controls.Add(this.m_objSrchUsrCntrl);
                        this.m_objSrchUsrCntrl.Dock = DockStyle.Fill;

                        this.sysTreeViewExplore.Visible = false;
                        this.sysTreeViewSearch.Visible = true;
                        break;
                }
            }
            catch (Exception eX)
            {
                LogError(eX);
            }
        }

        private void m_objExploreUsrCntrl_eExtractPartialFile(FileID p_objSysFileID, string p_FileName, out string p_ExtractedFilePath, bool p_blIsPartial)
        {
            // The out parameter is set first so the caller gets an empty path when extraction
            // throws.
            p_ExtractedFilePath = string.Empty;

            try
            {
                p_ExtractedFilePath = this.SaveFileForPreview(p_objSysFileID, p_FileName, p_ExtractedFilePath, p_blIsPartial);
            }
            catch (System.Exception exc)
            {
                this.LogError(exc);
            }
        }

        private void InitSearchControl()
        {
            if (null == this.m_objSrchUsrCntrl)
            {
                this.m_objSrchUsrCntrl = new SearchUsrCntrl();
                this.m_objSrchUsrCntrl.eExtractFile += new SearchUsrCntrl.extractFileHandler(m_objSrchUsrCntrl_eExtractFile);
                this.m_objSrchUsrCntrl.eExtractPartialFile += new SearchUsrCntrl.extractPartFileHandler(m_objSrchUsrCntrl_eExtractPartialFile);
            }
        }

        private void m_objSrchUsrCntrl_eExtractPartialFile(FileID p_objSysFileID, string p_FileName, out string p_ExtractedFilePath, bool p_blIsPartial)
        {
            p_ExtractedFilePath = string.Empty;

            try
            {
                p_ExtractedFilePath = this.SaveFileForPreview(p_objSysFileID, p_FileName, p_ExtractedFilePath, p_blIsPartial);
            }
            catch (System.Exception exc)
            {
                this.LogError(exc);
            }

        }

        private void m_objSrchUsrCntrl_eExtractFile(Common.ExtractFileParams p_objExtractParams, out string p_ExtractedFilePath)
        {
            p_ExtractedFilePath = string.Empty;

            try
            {
                // A non-empty reader id in the request replaces the stored ReaderID, since search
                // results can come from different files; otherwise the last one is reused.
                if (!string.IsNullOrEmpty(p_objExtractParams.strReaderID))
                    ReaderID = p_objExtractParams.strReaderID;

                p_ExtractedFilePath = this.SaveFileForPreview(p_objExtractParams.objFileID, p_objExtractParams.strFileName, p_ExtractedFilePath);
            }
            catch (Exception eX)
            {
                LogError(eX);
            }
        }

        private void m_objExploreUsrCntrl_eExtractFile(FileID p_objSysFileID, string p_FileName, out string p_ExtractedFilePath)
        {
            p_ExtractedFilePath = string.Empty;

            try
            {
                p_ExtractedFilePath = this.SaveFileForPreview(p_objSysFileID, p_FileName, p_ExtractedFilePath);
            }
            catch (Exception eX)
            {
                LogError(eX);
            }
        }

        /// <summary>
        /// Replaces each character not allowed in file names with '_' and caps the result at 100
        /// characters, e.g. "a:b?.txt" becomes "a_b_.txt".
        /// </summary>
        internal static string RemoveInvalidCharsFromFileName(string filename)
        {
            string invalidCharsRemoved = filename;

            foreach (char TmpChar in Path.GetInvalidFileNameChars())
            {
                invalidCharsRemoved = invalidCharsRemoved.Replace(TmpChar, '_');
            }

            if (invalidCharsRemoved.Length > 100)
            {
                invalidCharsRemoved = invalidCharsRemoved.Substring(0, 100);
            }
            return invalidCharsRemoved;
        }

        private string SaveFileForPreview(FileID p_objSysFileID, string p_FileName, string p_ExtractedFilePath)
        {
            try
            {
                // Previews go into a Previews folder beside the executing assembly, created if it
                // is missing; the Uri round trip turns the combined path into a local file-system
                // path.
                string strAppPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                string strPreviewPath = System.IO.Path.Combine(strAppPath, "Previews");

                Uri objPreviewUri = new Uri(strPreviewPath);
                strPreviewPath = objPreviewUri.LocalPath;
                if (!Directory.Exists(strPreviewPath))
                    Directory.CreateDirectory(strPreviewPath);

                // Only this overload cleans the file name; the partial overload passes the name
                // through unchanged.
                p_FileName = RemoveInvalidCharsFromFileName(p_FileName);
                // Uses the stored ReaderID, so the file is read from whichever loaded file was
                // last selected.
                p_ExtractedFilePath = objFSUICompPresenter.ExtractFileForPreview(strPreviewPath,
                    p_FileName, p_objSysFileID, ReaderID);
            }
            catch (Exception eX)
            {
                LogError(eX);
            }

            return p_ExtractedFilePath;
        }

        /// <summary>
        /// Same as the other overload, but passes the partial flag to the presenter and does not
        /// clean the file name.
        /// </summary>
        private string SaveFileForPreview(FileID p_objSysFileID, string p_FileName, string p_ExtractedFilePath, bool p_blIsPartial)
        {
            try
            {
                string strAppPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                string strPreviewPath = System.IO.Path.Combine(strAppPath, "Previews");

                Uri objPreviewUri = new Uri(strPreviewPath);
                strPreviewPath = objPreviewUri.LocalPath;
                if (!Directory.Exists(strPreviewPath))
                    Directory.CreateDirectory(strPreviewPath);

                p_ExtractedFilePath = objFSUICompPresenter.ExtractFileForPreview(strPreviewPath,
                    p_FileName, p_objSysFileID, ReaderID, p_blIsPartial);
            }
            catch (Exception eX)
            {
                LogError(eX);
            }

            return p_ExtractedFilePath;
        }

        private void m_objSrchUsrCntrl_eSetNodeState(bool p_bChecked)
        {
            try
            {
                // The AfterCheck handler is detached while the grid's state is written to the
                // node, so the change neither echoes back into the grid nor cascades to child
                // nodes.
                this.UnregisterAfterCheck(this.sysTreeViewSearch);
                // set the state of the node
                this.sysTreeViewSearch.SelectedNode.Checked = p_bChecked;
                this.registerAfterCheck(this.sysTreeViewSearch);
            }
            catch (Exception eX)
            {
                LogError(eX);
            }
        }

        private void m_objExploreUsrCntrl_eSetNodeState(bool p_bChecked)
        {
            try
            {
                // Same pattern for the Explore tree: detach, set the selected node's check state
                // from the grid, re-attach.
                this.UnregisterAfterCheck(this.sysTreeViewExplore);
                // set the state of the node
                this.sysTreeViewExplore.SelectedNode.Checked = p_bChecked;
                this.registerAfterCheck(this.sysTreeViewExplore);
            }
            catch (Exception eX)
            {
                LogError(eX);
            }
        }

        private void UnregisterAfterCheck(GalneVan.Tools.SysTreeView.SysTreeView p_objTreeView)
        {
            // Removal works with a new delegate because delegates compare equal by target and
            // method; in both helpers it is the Explore handler that is attached or detached,
            // whichever tree is passed.
            p_objTreeView.AfterCheck -= new TreeViewEventHandler(this.sysTreeViewExplore_AfterCheck);
        }

        private void registerAfterCheck(GalneVan.Tools.SysTreeView.SysTreeView p_objTreeView)
        {
            p_objTreeView.AfterCheck += new TreeViewEventHandler(this.sysTreeViewExplore_AfterCheck);
        }

        private void toolStripBtn_ExtractAsOrig_Click(object sender, EventArgs e)
        {
            try
            {
                // Gathers the selection the same way as Extract, dropping folder ids on the Search
                // panel, and returns when nothing is selected.
                ArrayList arrSelFileIds = this.GetSelectedFileIds();
                ArrayList arrSelFolderIDs = this.GetSelectedFolderIds();

                this.ChkNavPanelBeforeExtract(ref arrSelFolderIDs);

                if (!this.ItemsSelected(arrSelFileIds, arrSelFolderIDs))
                {
                    switch (this.exNavigationBar.SelectedPanel.Name)
                    {
                        case "exNavigationPanelExplore":
                            break;
                        case "exNavigationPanelSearch":
                            break;
                    }

                    return;
                }
            }
            catch (Exception eX)
            {
                LogError(eX);
            }
        }

        private void extractOptions_eSetSelPartition(string p_strSelPartition)
        {
            try
            {
                this.m_strSelPartition = p_strSelPartition;
            }
            catch (Exception eX)
            {
                LogError(eX);
            }
        }

        /// <summary>
        /// Close raises FormClosing, so the confirmation prompt still applies.
        /// </summary>
        private void toolStripBtn_Exit_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception eX)
            {
                LogError(eX);
            }
        }

        private void scanFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.toolStripBtn_Scan_Click(sender, e);
            }
            catch (Exception eX)
            {
                LogError(eX);
            }
        }

        private void ExtractToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.toolStripBtn_Extract_Click(sender, e);
            }
            catch (Exception eX)
            {
                LogError(eX);
            }
        }

        private void extract_As_OrigtoolStripMnuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.toolStripBtn_ExtractAsOrig_Click(sender, e);
            }
            catch (Exception eX)
            {
                LogError(eX);
            }
        }

        private void BuyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.toolStrpBtn_Buy_Click(sender, e);
            }
            catch (Exception eX)
            {
                LogError(eX);
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception eX)
            {
                LogError(eX);
            }
        }

        private void aboutUsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The About box title combines company and product, and it also shows the version
                // sequence and product website from settings.
                SysUtil.ShowAboutUs(Common.AppSettings.Company, Common.AppSettings.Company + " " + Common.AppSettings.Product,
                    Common.AppSettings.VersionSequence, Common.AppSettings.ProductWebsite);
            }
            catch (Exception eX)
            {
                LogError(eX);
            }
        }

        private void FileSystemUIComponent_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Any answer other than Yes cancels the close, and this covers the Exit button,
                // the menu item and the window's close box alike.
                DialogResult result = SysUtil.ShowAlert(Common.AppSettings.Company + " " + Common.AppSettings.Product,
                    Common.Message.CLOSE_CONFIRMATION, Choice.YesNo, IconType.Question);
 
                if (DialogResult.Yes != result)
                    e.Cancel = true;
            }
            catch (Exception eX)
            {
                LogError(eX);
            }
        }

        private void sysTreeViewExplore_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                // Explore tree changes are routed through processAfterCheck with the Explore tree
                // as the source.
                this.processAfterCheck(e, this.sysTreeViewExplore);
            }
            catch (Exception eX)
            {
                LogError(eX);
            }
        }

        private void processAfterCheck(TreeViewEventArgs e, GalneVan.Tools.SysTreeView.SysTreeView p_objTreeView)
        {
            try
            {
                // if this node is selected, then set the state of the selected node
                switch (this.exNavigationBar.SelectedPanel.Name)
                {
                    case "exNavigationPanelExplore":
                        // The grid is updated only when the node whose check changed is the
                        // selected one, since the grid shows that node's contents.
                        if (p_objTreeView.SelectedNode == e.Node)
                            this.m_objExploreUsrCntrl.SetCheckedStatus(e.Node.Checked);
                        break;
                    case "exNavigationPanelSearch":
                        if (p_objTreeView.SelectedNode == e.Node)
                            m_objSrchUsrCntrl.SetCheckedStatus(e.Node.Checked);
                        break;
                }

                // A parent's new state is pushed down to all descendants.
                if (null != e.Node.Nodes && 0 < e.Node.Nodes.Count)
                    this.SetChildNodesStatus(e.Node.Nodes, e.Node.Checked);
            }
            catch (Exception eX)
            {
                LogError(eX);
            }
        }

        private void SetChildNodesStatus(TreeNodeCollection treeNodeCollection, bool p_bStatus)
        {
            try
            {
                for (int iCnt = 0; iCnt < treeNodeCollection.Count; iCnt++)
                {
                    TreeNode chldNode = treeNodeCollection[iCnt];
                    // Setting Checked raises AfterCheck again for each child, so skipping nodes
                    // already in the target state avoids extra events; the recursion also covers
                    // grandchildren directly.
                    if (chldNode.Checked != p_bStatus)
                        chldNode.Checked = p_bStatus;

                    if (null != chldNode.Nodes && 0 < chldNode.Nodes.Count)
                        SetChildNodesStatus(chldNode.Nodes, p_bStatus);

                }
            }
            catch (Exception eX)
            {
                LogError(eX);
            }
        }

        private void sysTreeViewSearch_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                // Selecting the node first makes processAfterCheck see it as the selected node and
                // push its state to the Search grid; the presenter is told afterwards.
                this.sysTreeViewSearch.SelectedNode = e.Node;
                this.processAfterCheck(e, this.sysTreeViewSearch);
                objFSUICompPresenter.NodeChecked(e.Node);
            }
            catch (Exception eX)
            {
                LogError(eX);
            }
        }

        internal void ScanningCompleted()
        {
            try
            {
                // Enables both extract commands in the toolbar and the File menu; the Extract As
                // Original items stay hidden by the designer.
                this.toolStripBtn_Extract.Enabled = true;
                this.toolStripBtn_ExtractAsOrig.Enabled = true;
                this.ExtractToolStripMenuItem.Enabled = true;
                this.Extract_as_orig_toolStripMnuItem.Enabled = true;
            }
            catch (Exception eX)
            {
                this.LogError(eX);
            }
        }

        private void toolStrpBtn_Buy_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the purchase page from settings in the named browser executable; a failure
                // to start is only logged.
                string strWebSite = PrinoVex.UIFramework.Settings.GetSettingValue("BuyWebsite");
                System.Diagnostics.Process.Start("IExplore.exe", strWebSite);
            }
            catch (Exception exc)
            {
                this.LogError(exc);
            }
        }

        private void helpContentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string strAppPath = null;
            try
            {
                // The help file named in settings is resolved relative to the executing assembly's
                // folder and opened with its associated program.
                strAppPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

                string strHelpDoc = PrinoVex.UIFramework.Settings.GetSettingValue("HelpFile");
                string strFullPath = Path.Combine(strAppPath, strHelpDoc);
                System.Diagnostics.Process.Start(strFullPath);
                
            }
            catch (Exception exc)
            {
                LogError(exc);
            }
        }

        private void activateToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void checkPrerequisiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same presenter call as at load, but with false instead of true.
            objFSUICompPresenter.CheckPreRequisiteClick(false);
        }

        private void FileSystemUIComponent_Shown(object sender, EventArgs e)
        {
            objPromotingView = new PromotingView();
            // One eighth of the virtual screen width, e.g. 240 pixels on a 1920-wide desktop,
            // placed flush against this form's right edge at the same top and height.
            objPromotingView.Width = SystemInformation.VirtualScreen.Width / 2 / 2 / 2;
            objPromotingView.Left = this.Left + this.Width;
            objPromotingView.Top = this.Top;
            objPromotingView.Height = this.Height;

            // Shown with this form as owner, so it stays with the main window.
            objPromotingView.Show(this);
        }

        private void FileSystemUIComponent_SizeChanged(object sender, EventArgs e)
        {
            if (null != objPromotingView)
            {
                // Keeps the side window's height equal to the form and its left edge on the form's
                // right edge after a resize.
                objPromotingView.Height = this.Height;
                objPromotingView.Left = this.Left + this.Width;
            }
        }

        private void sysTreeViewExplore_MouseClick(object sender, MouseEventArgs e)
        {
            TreeNode nodeAtCursor = this.sysTreeViewExplore.GetNodeAt(e.X, e.Y);
            // Clicking with either button first selects the node under the cursor, so later
            // actions work on that node.
            this.sysTreeViewExplore.SelectedNode = nodeAtCursor;

            if (e.Button == MouseButtons.Right)
            {
                //Set right click coordinates
                this.m_intXAxis = e.X;
                // The client coordinates are stored for f_ToolStrpMnuItm_Click, which looks the
                // node up again from them.
                this.m_intYAxis = e.Y;

                ContextMenuStrip menu = new System.Windows.Forms.ContextMenuStrip();
                ToolStripMenuItem mnuItmClose = new ToolStripMenuItem("Close");
                mnuItmClose.Image = global::TORTEZA.FileSystemUIComponent.Properties.Resources.close;
                //setting the event handler
                mnuItmClose.Click += new EventHandler(this.f_ToolStrpMnuItm_Click);
                menu.Items.Add(mnuItmClose);
                // Disposal is deferred with BeginInvoke so the menu is not disposed while its own
                // Closed event is still running.
                menu.Closed += (s, a) => this.BeginInvoke(new MethodInvoker(menu.Dispose));
                menu.Show(Control.MousePosition.X, Control.MousePosition.Y);
            }
            else
            {
                try
                {
                    FolderID objFolderID = new FolderID();

                    TreeNode objSelectedNode = this.sysTreeViewExplore.GetNodeAt(e.X, e.Y);

                    TagProperties objTagData = null;

                    SysFolder objFolder = null;
                    TreeNode objRootNode = null;
                    string strReaderID = null;
                    TagProperties objReaderTag=null;

                    // The reader id comes from the root file node above the clicked node, and it
                    // becomes both the Explore control's and the preview's current reader.
                    objRootNode = objFSUICompPresenter.GetRoot(objSelectedNode);
                    objReaderTag = (TagProperties)objRootNode.Tag;
                    strReaderID = (string)objReaderTag.objTag;
                    this.m_objExploreUsrCntrl.m_strReaderID = strReaderID;
                    ReaderID = strReaderID.ToString();
                    this.m_objExploreUsrCntrl.ClearGrid();

                    // The counter is zeroed before listing; AddFileInfo increases it, so
                    // GetFolderItemsCompleted below receives the number of files reported for this
                    // click.
                    m_uiFileCount = 0;
                    if (null != objSelectedNode.Tag)
                    {
                        objTagData = (TagProperties)objSelectedNode.Tag;
                        // The tag object is told apart by comparing lowercased full type names: a
                        // partition lists the partition's items, a folder lists that folder and
                        // shows its name in the scanning label.
                        if (null != objTagData && objTagData.objTag.GetType().ToString().ToLower().Equals(typeof(PartitionInfo).ToString().ToLower()))
                        {
                            //Finally show the folder items
                            objFSUICompPresenter.ShowPartitionItems(strReaderID);
                        }
                        else if (null != objTagData && objTagData.objTag.GetType().ToString().ToLower().Equals(typeof(SysFolder).ToString().ToLower()))
                        {
                            this.sysLabelScanning.Visible = true;
                            objFolder = (SysFolder)objTagData.objTag;
                            this.LabelScanning = objFolder.Name;

                            //Finally show the folder items
                            objFSUICompPresenter.ShowFolderItems(strReaderID, objFolder);
                        }
                    }
                    // Runs for every left click, including on a file root or an untagged node,
                    // where a count of zero shows the no-preview image.
                    GetFolderItemsCompleted(m_uiFileCount);
                    Application.DoEvents();
                }
                catch (Exception eX)
                {
                    LogError(eX);
                }
            }
        }

        private void f_ToolStrpMnuItm_Click(object sender, EventArgs e)
        {
            TreeNode objExplorerNode = null;
            TreeNode objSearchNode = null;
            TagProperties objNodeProperties = null;
            TagProperties objSearchNodeProperties = null;
            if ((null != this.exNavigationBar) && (null != this.exNavigationBar.SelectedPanel))
            {
                switch (this.exNavigationBar.SelectedPanel.Name)
                {
                    case "exNavigationPanelExplore":
                        // Coordinates of zero on either axis are treated as unset, so a right
                        // click exactly on the top or left edge finds no node.
                        if (null != this.sysTreeViewExplore && (0 < this.m_intXAxis && 0 < this.m_intYAxis))
                            objExplorerNode = this.sysTreeViewExplore.GetNodeAt(this.m_intXAxis, this.m_intYAxis);
                        break;
                    case "exNavigationPanelSearch":
                        if (null != this.sysTreeViewSearch && (0 < this.m_intXAxis && 0 < this.m_intYAxis))
                            objSearchNode = this.sysTreeViewSearch.GetNodeAt(this.m_intXAxis, this.m_intYAxis);
                        break;
                }

                if (null != objExplorerNode)
                {
                    objNodeProperties = (TagProperties)objExplorerNode.Tag;
                    // Only root nodes of the other tree are searched for a tag with the same
                    // string form, so the counterpart is found only for root (file) nodes.
                    foreach (TreeNode node in sysTreeViewSearch.Nodes)
                    {
                        objSearchNodeProperties = (TagProperties)node.Tag;

                        if (objNodeProperties.objTag.ToString().Equals(objSearchNodeProperties.objTag.ToString()))
                        {
                            objSearchNode = node;
                            break;
                        }
                    }
                }
                else if (null != objSearchNode)
                {
                    objSearchNodeProperties = (TagProperties)objSearchNode.Tag;

                    foreach (TreeNode node in this.sysTreeViewExplore.Nodes)
                    {
                        objNodeProperties = (TagProperties)node.Tag;

                        if (objSearchNodeProperties.objTag.ToString().Equals(objNodeProperties.objTag.ToString()))
                        {
                            objExplorerNode = node;

                            break;
                        }
                    }
                }
                // Both grids are cleared whatever was clicked, so this handler expects both user
                // controls to exist.
                m_objExploreUsrCntrl.ClearGrid();
                m_objSrchUsrCntrl.ClearGrid();
                if (objNodeProperties != null)
                {
                    // Only a node whose tag holds a reader-id string, i.e. a loaded file, is
                    // removed from both trees and closed in the presenter; closing a partition or
                    // folder node only clears the views.
                    if (objNodeProperties.objTag.GetType() == typeof(string))
                    {
                        RemoveChildNodes(ref sysTreeViewExplore, ref objExplorerNode);
                        RemoveChildNodes(ref sysTreeViewSearch, ref objSearchNode);
                        objFSUICompPresenter.CloseFile((string)objNodeProperties.objTag);
                    }
                }

                m_objExploreUsrCntrl.ClearDataView();
                // The Search view gets true when no file remains in its tree.
                if (sysTreeViewSearch.Nodes.Count == 0)
                    m_objSrchUsrCntrl.ClearDataView(true);
                else
                    m_objSrchUsrCntrl.ClearDataView(false);
                HideTaskLabels();

                // With no file left in the Explore tree, extraction is disabled until another file
                // is loaded.
                if (0 == this.sysTreeViewExplore.Nodes.Count)
                {
                    this.ExtractToolStripMenuItem.Enabled = false;
                    this.toolStripBtn_Extract.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Walks the subtree depth-first; the final Remove detaches the given node together with
        /// all nodes still under it. A null node or tree does nothing.
        /// </summary>
        private void RemoveChildNodes(ref GalneVan.Tools.SysTreeView.SysTreeView p_objTreeView, ref TreeNode p_objTreeNode)
        {
            TreeNode objNode = null ;

            if (null != p_objTreeNode && null != p_objTreeView)
            {
                foreach (TreeNode objChildNode in p_objTreeNode.Nodes)
                {
                    if (0 == objChildNode.Nodes.Count)
                        p_objTreeView.Nodes.Remove(objChildNode);
                    else
                    {
                        objNode = objChildNode;
                        RemoveChildNodes(ref p_objTreeView, ref objNode);
                    }
                    
                }
                p_objTreeNode.Remove();
            }
        }
        #endregion

        private void sysTreeViewSearch_MouseClick(object sender, MouseEventArgs e)
        {
            TreeNode nodeAtCursor = this.sysTreeViewSearch.GetNodeAt(e.X, e.Y);
            this.sysTreeViewSearch.SelectedNode = nodeAtCursor;

            if (e.Button == MouseButtons.Right)
            {
                // Repeats the selection made above; unlike Explore, a left click here only selects
                // the node and loads nothing.
                TreeNode curNode = this.sysTreeViewSearch.GetNodeAt(e.X, e.Y);
                this.sysTreeViewSearch.SelectedNode = curNode;

                //Set right click coordinates
                this.m_intXAxis = e.X;
                this.m_intYAxis = e.Y;

                // Builds the same single-item Close menu as the Explore tree, sharing
                // f_ToolStrpMnuItm_Click, which uses the selected panel to decide which tree the
                // stored coordinates refer to.
                ContextMenuStrip menu = new System.Windows.Forms.ContextMenuStrip();
                ToolStripMenuItem mnuItmClose = new ToolStripMenuItem("Close");
                mnuItmClose.Image = global::TORTEZA.FileSystemUIComponent.Properties.Resources.close;
                //setting the event handler
                mnuItmClose.Click += new EventHandler(this.f_ToolStrpMnuItm_Click);
                menu.Items.Add(mnuItmClose);
                menu.Closed += (s, a) => this.BeginInvoke(new MethodInvoker(menu.Dispose));
                menu.Show(Control.MousePosition.X, Control.MousePosition.Y);
            }
        }

        private void toolStripMenuItemBuy_Click(object sender, EventArgs e)
        {
            // The Help menu's Buy item reuses the toolbar handler, so both open the same page.
            toolStrpBtn_Buy_Click(sender, e);
        }        
    }
}
