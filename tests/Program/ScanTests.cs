/*
 * Dmg is the shared driver for program tests, and ScanTests checks the scan path. Dmg writes HFS+
 * or ISO images into fresh temp folders and opens a main window whose alerts it answers. It scans
 * through the toolbar and Add File dialog with a ModalAnswerer, then finds tree nodes and clicks
 * them. A typical test calls Image, then InWindow, then Scan, then Node and Click. ScanTests
 * checks the success and failure alerts, both trees, dialog validation, filter rows, closing and
 * rescanning an image, and the filter-only dialog for non-file input.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using TORTEZA.FileSystemItems;
using TORTEZA.FileSystemUIComponent;
using Tests.Reader;
using Tests.Support;
using Xunit;

namespace Tests.Program
{
    /// <summary>
    /// Drives the program as a user does: the main window, the Add File dialog and the alerts, on a raw
    /// .dmg (Apple partition map and HFS+) written by HfsImageWriter under a new temp folder whose name has
    /// capitals. The presenters and ViewModelManager are singletons: every test scans its own image in its own window.
    /// </summary>
    internal static class Dmg
    {
        /// <summary>
        /// 6000 bytes where byte i is (i * 7) mod 256, e.g. i = 40 gives 280, stored as 24; the
        /// varying pattern shows misplaced or missing extents when c.txt is read back.
        /// </summary>
        internal static readonly byte[] Big = Enumerable.Range(0, 6000).Select(i => (byte)(i * 7)).ToArray();

        /// <summary>Writes x.dmg: Vol/a.txt, Vol/Docs/b.eml, Vol/Docs/d.txt, Vol/Docs/Sub/c.txt (two extents)[, Vol/Docs/e.mbox].</summary>
        internal static string Image(bool p_blMbox = false)
        {
            // All items share one fixed timestamp for created, modified and accessed.
            DateTime l_dtWhen = new DateTime(2019, 5, 1);
            Func<string, byte[], HfsImageWriter.Item> l_objItem = (p, d) => new HfsImageWriter.Item { Path = p, Data = d, Created = l_dtWhen, Modified = l_dtWhen, Accessed = l_dtWhen };
            // Folders carry null data; paths are relative to the volume Vol, and each folder comes
            // before the items inside it.
            List<HfsImageWriter.Item> l_lstItems = new List<HfsImageWriter.Item>
            {
                l_objItem("Docs", null), l_objItem("a.txt", Encoding.ASCII.GetBytes("hello")), l_objItem("Docs/Sub", null),
                l_objItem("Docs/b.eml", Encoding.ASCII.GetBytes("From: x")), l_objItem("Docs/d.txt", Encoding.ASCII.GetBytes("dee")), l_objItem("Docs/Sub/c.txt", Big),
            };
            // Last is c.txt here because the optional mbox is added afterwards; reversing these
            // steps would fragment e.mbox instead.
            l_lstItems.Last().Fragmented = true;
            if (p_blMbox)
                l_lstItems.Add(l_objItem("Docs/e.mbox", Encoding.ASCII.GetBytes("From x")));
            string l_strDir = NewDir();
            // RawImage wraps the HFS+ volume in an Apple partition map; the fixed name x.dmg is
            // why tests look for nodes "x.dmg" and "x".
            File.WriteAllBytes(Path.Combine(l_strDir, "x.dmg"), HfsImageWriter.RawImage(HfsImageWriter.Volume("Vol", l_lstItems)));
            return Path.Combine(l_strDir, "x.dmg");
        }

        /// <summary>Writes an ISO-format x.dmg (genisoimage) of top.txt and docs/inner.txt.</summary>
        internal static string Iso()
        {
            string l_strDir = NewDir(), l_strTree = Path.Combine(l_strDir, "tree");
            Directory.CreateDirectory(Path.Combine(l_strTree, "docs"));
            File.WriteAllText(Path.Combine(l_strTree, "top.txt"), "top bytes");
            File.WriteAllText(Path.Combine(l_strTree, "docs", "inner.txt"), "inner");
            // -R keeps lower-case names, and the output is named x.dmg despite being ISO;
            // WaitForExit ensures the image is complete before it is scanned.
            System.Diagnostics.Process.Start("genisoimage", "-quiet -R -o " + Path.Combine(l_strDir, "x.dmg") + " " + l_strTree).WaitForExit();
            return Path.Combine(l_strDir, "x.dmg");
        }

        internal static string NewDir()
        {
            // The "N" format gives 32 hex digits with no hyphens, so each call makes a new folder
            // and no two tests share files.
            string l_strDir = Path.Combine(Path.GetTempPath(), "DmgVm" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(l_strDir);
            return l_strDir;
        }

        internal static T Field<T>(object p_objOwner, string p_strName)
        {
            // Looks the field up on the runtime type; a private field declared only in a base
            // class is not found, GetField returns null and the call throws.
            return (T)p_objOwner.GetType().GetField(p_strName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(p_objOwner);
        }

        internal static void Call(object p_objOwner, string p_strMethod, params object[] p_arrArgs)
        {
            // Only non-public instance methods are found; a public method or an overloaded name
            // makes the call throw.
            p_objOwner.GetType().GetMethod(p_strMethod, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(p_objOwner, p_arrArgs);
        }

        /// <summary>Answers the alerts with OK, recording their messages; hands the Add File dialog, once, to the action.</summary>
        internal static ModalAnswerer Answer(List<string> p_lstAlerts, Action<AddFileView> p_objOnDialog = null)
        {
            // The flag makes only the first sighting of the dialog run the action; later sightings
            // are claimed as handled without acting.
            bool l_blDone = false;
            return new ModalAnswerer(f =>
            {
                AddFileView l_objView = f as AddFileView;
                if (null != l_objView)
                {
                    if (l_blDone) return true;
                    l_blDone = true;
                    // out of the timer's tick, so that the timer answers the alerts the dialog raises
                    l_objView.BeginInvoke((Action)(() => { p_objOnDialog(l_objView); if (l_objView.Visible) l_objView.Close(); }));
                    return true;
                }
                // Any other form is treated as an alert if it has an OK button (mnemonic
                // ampersands ignored); its text is recorded before OK is pressed.
                Button l_objOK = ModalAnswerer.AllControls(f).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "OK");
                if (null == l_objOK) return false;
                p_lstAlerts.Add(ModalAnswerer.AlertText(f));
                l_objOK.PerformClick();
                return true;
            });
        }

        /// <summary>Chooses the file or folder in the dialog.</summary>
        internal static void Choose(AddFileView p_objView, bool p_blFolder, string p_strPath)
        {
            // Both radio buttons are set explicitly so the mode does not depend on what the reused
            // dialog showed last time.
            p_objView.sysRadioButtonFolder.Checked = p_blFolder;
            p_objView.sysRadioButtonFile.Checked = !p_blFolder;
            p_objView.sysTextBoxPath.Text = p_strPath;
        }

        /// <summary>Shows a new main window (the presenter's view from now on) and runs the action in it.</summary>
        internal static void InWindow(Action<FileSystemUIComponent> p_objAction)
        {
            FileSystemUIComponent l_objWindow;
            Compiled.EnsureEntryAssembly();
            // The OK answerer covers construction and Show, answering any alert the window raises
            // at startup; DoEvents lets the show finish before the answerer is disposed.
            using (ModalAnswerer.Click("OK"))
            {
                l_objWindow = new FileSystemUIComponent();
                l_objWindow.Show();
                Application.DoEvents();
            }
            try { p_objAction(l_objWindow); }
            finally
            {
                // Closing asks for confirmation, answered Yes; Dispose follows in every case, even
                // if the action threw.
                using (ModalAnswerer.Click("Yes"))
                    l_objWindow.Close();
                l_objWindow.Dispose();
            }
        }

        /// <summary>File > Scan through the toolbar: the dialog is handed to the action; returns the alerts.</summary>
        internal static List<string> Scan(FileSystemUIComponent p_objWindow, Action<AddFileView> p_objOnDialog)
        {
            // The Add File presenter is a singleton whose dialog is reused from one scan to the
            // next.
            AddFileViewPresenter l_objPresenter = AddFileViewPresenter.GetPresenterInstance();
            List<string> l_lstAlerts = new List<string>();
            using (ModalAnswerer l_objAnswerer = Answer(l_lstAlerts, p_objOnDialog))
            {
                // the dialog is reused, and Mono keeps the hidden form among the open forms
                if (null != l_objPresenter.objAddFileView)
                    Field<HashSet<Form>>(l_objAnswerer, "m_lstKnown").Remove(l_objPresenter.objAddFileView);
                // The click opens the dialog modally and returns only after the dialog and the
                // alerts it triggers are done, so the answerer is disposed after the scan.
                Field<ToolStripButton>(p_objWindow, "toolStripBtn_Scan").PerformClick();
            }
            return l_lstAlerts;
        }

        /// <summary>Scans the file: the dialog gets its path and OK.</summary>
        internal static List<string> Scan(FileSystemUIComponent p_objWindow, string p_strPath, Action p_objAfterOK = null)
        {
            // File mode with the given path, then OK; the optional callback runs right after OK,
            // which lets a test delete the image before the reader opens it.
            return Scan(p_objWindow, v =>
            {
                Choose(v, false, p_strPath);
                Field<Button>(v, "sysButtonOK").PerformClick();
                p_objAfterOK?.Invoke();
            });
        }

        internal static TreeView Tree(FileSystemUIComponent p_objWindow, bool p_blSearch = false)
        {
            return Field<TreeView>(p_objWindow, p_blSearch ? "sysTreeViewSearch" : "sysTreeViewExplore");
        }

        /// <summary>The node of the image's file (the last added), its partition, or a folder under it by names.</summary>
        internal static TreeNode Node(FileSystemUIComponent p_objWindow, bool p_blSearch, params string[] p_arrNames)
        {
            TreeNodeCollection l_objNodes = Tree(p_objWindow, p_blSearch).Nodes;
            // The last root node is the most recently scanned image; each name then selects one
            // child by exact text, and Single throws if it is missing or repeated.
            TreeNode l_objNode = l_objNodes[l_objNodes.Count - 1];
            foreach (string l_strName in p_arrNames)
                l_objNode = l_objNode.Nodes.Cast<TreeNode>().Single(n => n.Text == l_strName);
            return l_objNode;
        }

        /// <summary>A left click on the node in the Explore tree, as the mouse gives it.</summary>
        internal static void Click(FileSystemUIComponent p_objWindow, TreeNode p_objNode, MouseButtons p_objButton = MouseButtons.Left)
        {
            // DoEvents lets the tree lay out so Bounds is real. The click point is 2 pixels inside
            // the node's left edge and at its vertical middle, and goes straight to the window's
            // private handler with the tree as sender.
            Application.DoEvents();
            System.Drawing.Rectangle l_objBounds = p_objNode.Bounds;
            Call(p_objWindow, "sysTreeViewExplore_MouseClick", Tree(p_objWindow), new MouseEventArgs(p_objButton, 1, l_objBounds.X + 2, l_objBounds.Y + l_objBounds.Height / 2, 0));
        }

        internal static string ReaderID(TreeNode p_objNode)
        {
            while (null != p_objNode.Parent) p_objNode = p_objNode.Parent;
            return (string)((TagProperties)p_objNode.Tag).objTag;
        }

        internal static global::FolderID FolderOf(TreeNode p_objNode)
        {
            // Only folder nodes hold a SysFolder in their tag; the cast throws for the root image
            // node.
            return ((SysFolder)((TagProperties)p_objNode.Tag).objTag).FolderID;
        }
    }

    public class ScanTests
    {
        [Fact]
        public void ScanOfAnImageFillsBothTreesAndReportsSuccess()
        {
            string l_strImage = Dmg.Image();
            Dmg.InWindow(l_objWindow =>
            {
                List<string> l_lstAlerts = Dmg.Scan(l_objWindow, l_strImage);
                // A good scan raises exactly one alert, the success message.
                Assert.Equal(new[] { Common.Message.SCAN_SUCCESS }, l_lstAlerts);
                // Both the Explore and Search trees must show the same image, partition and folder
                // structure.
                foreach (bool l_blSearch in new[] { false, true })
                {
                    Assert.Equal("x.dmg", Dmg.Node(l_objWindow, l_blSearch).Text);
                    Assert.Equal("x", Dmg.Node(l_objWindow, l_blSearch).Nodes.Cast<TreeNode>().Single().Text);
                    Assert.NotNull(Dmg.Node(l_objWindow, l_blSearch, "x", "Vol", "Docs", "Sub"));
                }
            });
        }

        [Fact]
        public void ScanOfAPathTheReaderCannotOpenReportsFailure()
        {
            string l_strImage = Dmg.Image();
            Dmg.InWindow(l_objWindow =>
            {
                // the chosen file is gone when the reader opens it
                List<string> l_lstAlerts = Dmg.Scan(l_objWindow, l_strImage, () => File.Delete(l_strImage));
                // On failure the trees stay empty and the path is not added to the dialog's
                // scanned files, so it can be chosen again.
                Assert.Equal(new[] { Common.Message.SCAN_FAILED }, l_lstAlerts);
                Assert.Empty(Dmg.Tree(l_objWindow).Nodes);
                Assert.DoesNotContain(l_strImage, AddFileViewPresenter.GetPresenterInstance().objAddFileView.ScannedFilesPath);
            });
        }

        [Fact]
        public void TheHelperFindsTheNodesOfTheSecondScannedImage()
        {
            string l_strFirst = Dmg.Image(), l_strSecond = Dmg.Image();
            Dmg.InWindow(l_objWindow =>
            {
                Dmg.Scan(l_objWindow, l_strFirst);
                Dmg.Scan(l_objWindow, l_strSecond);
                GalneVan.Tools.SysTreeView.SysTreeView l_objTree = (GalneVan.Tools.SysTreeView.SysTreeView)Dmg.Tree(l_objWindow);
                // With the arguments 0 and 1 the helper must return the child collection holding
                // the partition node of the second, last-added image.
                TreeNodeCollection l_objNodes = Dmg.Field<Helper>(l_objWindow, "m_objHelper").GetNodeCollectionAt(0, 1, ref l_objTree);
                Assert.Same(Dmg.Node(l_objWindow, false, "x"), l_objNodes.Cast<TreeNode>().Single());
            });
        }

        [Fact]
        public void AddFileValidationAlertsEachWrongInput()
        {
            string l_strImage = Dmg.Image(), l_strEmpty = Dmg.NewDir();
            AddFileViewPresenter l_objPresenter = AddFileViewPresenter.GetPresenterInstance();
            List<bool> l_lstResults = new List<bool>();
            List<string> l_lstAlerts = null;
            Dmg.InWindow(l_objWindow => l_lstAlerts = Dmg.Scan(l_objWindow, v =>
            {
                // Each call sets the mode and path, then runs the presenter's Validate, returning
                // its verdict.
                Func<bool, string, bool> l_objValidate = (p_blFolder, p_strPath) => { Dmg.Choose(v, p_blFolder, p_strPath); return l_objPresenter.Validate(); };
                // An empty path fails first with the input-type alert.
                l_lstResults.Add(l_objValidate(false, ""));
                // With every filter row unchecked, a valid image fails with the filter alert; the
                // next loop checks them all again.
                foreach (DataGridViewRow l_objRow in v.sysDataGridViewFilters.Rows) l_objRow.Cells[0].Value = false;
                l_lstResults.Add(l_objValidate(false, l_strImage));
                foreach (DataGridViewRow l_objRow in v.sysDataGridViewFilters.Rows) l_objRow.Cells[0].Value = true;
                // A missing file and a missing folder give the wrong-path alerts; the first valid
                // call then passes with no alert and leaves the image selected.
                l_lstResults.Add(l_objValidate(false, l_strImage + ".no"));
                l_lstResults.Add(l_objValidate(true, l_strEmpty + "no"));
                l_lstResults.Add(l_objValidate(false, l_strImage));
                // The same image again is refused as already selected. The empty folder gives the
                // no-file alert, and the image's folder gives the all-scanned alert because its
                // only image is already chosen.
                l_lstResults.Add(l_objValidate(false, l_strImage));
                l_lstResults.Add(l_objValidate(true, l_strEmpty));
                l_lstResults.Add(l_objValidate(true, Path.GetDirectoryName(l_strImage)));
                // Undoing the selection leaves nothing chosen when the dialog is closed without
                // OK, so no scan runs; the eight results yield seven alerts.
                l_objPresenter.FileClosed(l_strImage);
                v.SelectedFilesPath.Clear();
            }));
            Assert.Equal(new[] { false, false, false, false, true, false, false, false }, l_lstResults);
            Assert.Equal(new[] { Common.Message.SELECT_INPUT_TYPE, Common.Message.SELECT_FILTER, Common.Message.SELECTED_WRONG_FILE_PATH, Common.Message.SELECTED_WRONG_FOLDER_PATH,
                Common.Message.FILE_ALREADY_SELECTED, Common.Message.NO_FILE_IN_FOLDER, Common.Message.SCANNED_ALL_FILES_ALREADY }, l_lstAlerts);
        }

        [Fact]
        public void AddFileDialogShowsItsFiltersOnceOnEveryOpeningAndScansOnlyTheCheckedOnes()
        {
            string l_strImage = Dmg.Image(true);
            List<string> l_lstGrids = new List<string>();
            // Records the filter grid's column count and the names in its second column for each
            // opening.
            Action<AddFileView> l_objRecord = v => l_lstGrids.Add(v.sysDataGridViewFilters.Columns.Count + ":" + string.Join(",", v.sysDataGridViewFilters.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value)));
            Dmg.InWindow(l_objWindow =>
            {
                // The first opening only records the grid; Answer then closes the dialog without a
                // scan.
                Dmg.Scan(l_objWindow, l_objRecord);
                AddFileView l_objView = AddFileViewPresenter.GetPresenterInstance().objAddFileView;
                try
                {
                    Assert.Equal(new[] { Common.Message.SCAN_SUCCESS }, Dmg.Scan(l_objWindow, v =>
                    {
                        l_objRecord(v);
                        // With Selected mode and only MBOX checked, the scan keeps just the MBOX
                        // file, so Docs lists e.mbox alone.
                        Dmg.Field<RadioButton>(v, "sysRadioButtonSelected").Checked = true;
                        v.sysDataGridViewFilters.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[1].Value == "MBOX").Cells[0].Value = true;
                        Dmg.Choose(v, false, l_strImage);
                        Dmg.Field<Button>(v, "sysButtonOK").PerformClick();
                    }));
                }
                finally { Dmg.Field<RadioButton>(l_objView, "sysRadioButtonAll").Checked = true; }
                Dmg.Click(l_objWindow, Dmg.Node(l_objWindow, false, "x", "Vol", "Docs"));
                Assert.Equal(new[] { "e.mbox" }, ExploreTests.Rows(l_objWindow));
            });
            // Both openings show the same three columns and five rows, so reopening does not add
            // the filter rows again.
            Assert.Equal(new[] { "3:ALL,EDB,PST,OST,MBOX", "3:ALL,EDB,PST,OST,MBOX" }, l_lstGrids);
        }

        [Fact]
        public void CloseOfTheImageNodeLetsTheSameImageBeScannedAgain()
        {
            string l_strImage = Dmg.Image();
            Dmg.InWindow(l_objWindow =>
            {
                Assert.Equal(new[] { Common.Message.SCAN_SUCCESS }, Dmg.Scan(l_objWindow, l_strImage));
                // chosen again while open
                Assert.Equal(new[] { Common.Message.FILE_ALREADY_SELECTED }, Dmg.Scan(l_objWindow, l_strImage));
                // right-click on the image node, then its menu's Close
                TreeNode l_objNode = Dmg.Node(l_objWindow, false);
                Application.DoEvents();
                // The window's close handler locates the node from these stored private
                // coordinates, set here to a point inside the image node as a right-click would
                // leave them.
                l_objWindow.GetType().GetField("m_intXAxis", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(l_objWindow, l_objNode.Bounds.X + 2);
                l_objWindow.GetType().GetField("m_intYAxis", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(l_objWindow, l_objNode.Bounds.Y + l_objNode.Bounds.Height / 2);
                // Calling the Close item's handler removes the image from both trees, which frees
                // its path for another scan.
                Dmg.Call(l_objWindow, "f_ToolStrpMnuItm_Click", null, EventArgs.Empty);
                Assert.Empty(Dmg.Tree(l_objWindow).Nodes);
                Assert.Empty(Dmg.Tree(l_objWindow, true).Nodes);

                // then from Folder mode: the folder's image keeps its path as chosen
                Assert.Equal(new[] { Common.Message.SCAN_SUCCESS }, Dmg.Scan(l_objWindow, v =>
                {
                    // Folder mode finds the image in its folder; the new root node is still named
                    // x.dmg.
                    Dmg.Choose(v, true, Path.GetDirectoryName(l_strImage));
                    Dmg.Field<Button>(v, "sysButtonOK").PerformClick();
                }));
                Assert.Equal("x.dmg", Dmg.Node(l_objWindow, false).Text);
            });
        }

        [Fact]
        public void AReaderInputOtherThanFileOrFolderAsksForTheScanFiltersOnly()
        {
            // The settings file sits in an XML folder beside the manager's assembly; its text is
            // saved here and written back in the finally.
            string l_strXml = Path.Combine(Path.GetDirectoryName(typeof(ViewModelManager).Assembly.Location), "XML", "StorageInput.xml");
            string l_strSaved = File.ReadAllText(l_strXml);
            AddFileViewWithoutBrowseOptionPresenter l_objPresenter = AddFileViewWithoutBrowseOptionPresenter.GetPresenterInstance();
            try
            {
                // Replacing InputType File with Drive and reloading the settings makes Start use
                // the dialog that has no browse option.
                File.WriteAllText(l_strXml, l_strSaved.Replace("InputType=\"File\"", "InputType=\"Drive\""));
                ViewModelManager.GetManagerInstance().ReadAppSettings();
                using (new ModalAnswerer(f =>
                {
                    // Only the no-browse dialog is handled. Its filter rows are checked, then row
                    // 1 (EDB) is unchecked and OK is pressed.
                    if (!(f is AddFileViewWithoutBrowseOption)) return false;
                    DataGridView l_objFilters = Dmg.Field<DataGridView>(f, "sysDataGridViewFilters");
                    Assert.Equal(new[] { "ALL", "EDB", "PST", "OST", "MBOX" }, l_objFilters.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value));
                    l_objFilters.Rows[1].Cells[0].Value = false;
                    Dmg.Field<Button>(f, "sysButtonOK").PerformClick();
                    return true;
                }))
                    Assert.Null(ViewModelManager.GetManagerInstance().Start());
                // The chosen filter keeps ALL and MBOX set and EDB cleared.
                Assert.True(l_objPresenter.objScanFilter.ALL);
                Assert.False(l_objPresenter.objScanFilter.EDB);
                Assert.True(l_objPresenter.objScanFilter.MBOX);
            }
            finally
            {
                File.WriteAllText(l_strXml, l_strSaved);
            }
        }
    }
}
