/*
 * Tests the presenter's Extract and ExtractFileForPreview called directly, as the export worker
 * calls them, without the demo licence alert that the menu path shows. File ids are rebuilt from
 * the Explore grid rows after a tree click. Readers come from ViewModelManager's private map, so a
 * test can change a file's record or watch its events. Results are checked on disk once the window
 * has closed. The cases cover files, folders, a file without a path, a deleted image, a truncated
 * image and a stop during extraction.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using TORTEZA.FileSystemItems;
using TORTEZA.FileSystemUIComponent;
using TORTEZA.Storage;
using Xunit;

namespace Tests.Program
{
    /// <summary>
    /// Extraction behind the demo licence check: FileSystemUIComponentPresenter.Extract as the export worker calls it.
    /// </summary>
    public class ExtractTests
    {
        /// <summary>
        /// The presenter is a singleton; every access returns the same instance, so state it keeps
        /// is shared between tests.
        /// </summary>
        private static FileSystemUIComponentPresenter Presenter { get { return FileSystemUIComponentPresenter.GetPresenterInstance(); } }

        /// <summary>The files under a folder, relative, with '/' as separator.</summary>
        private static string[] Files(string p_strDir)
        {
            // Cuts the folder prefix plus its separator and normalises backslashes, then sorts
            // ordinally: "Vol/Docs/Sub/c.txt" comes before "Vol/Docs/b.eml" because 'S' (0x53)
            // sorts below 'b' (0x62).
            return Directory.GetFiles(p_strDir, "*", SearchOption.AllDirectories).Select(f => f.Substring(p_strDir.Length + 1).Replace('\\', '/')).OrderBy(f => f, System.StringComparer.Ordinal).ToArray();
        }

        /// <summary>The file ids of the rows that a click on the node lists.</summary>
        private static IEnumerable<FileID> Listed(FileSystemUIComponent p_objWindow, TreeNode p_objNode)
        {
            // This is an iterator, so the click runs only when the result is enumerated; callers
            // force it with ToList or Single before the next click replaces the grid's rows.
            Dmg.Click(p_objWindow, p_objNode);
            foreach (System.Data.DataRow l_objRow in Dmg.Field<ExploreUsrCntrl>(p_objWindow, "m_objExploreUsrCntrl").getDataSource().Rows)
                yield return new FileID { FileNodeNumber = long.Parse((string)l_objRow["File_ID"]), ParentFolderID = new FolderID { ReaderID = (string)l_objRow["Reader ID"] } };
        }

        /// <summary>The reader that opened the image of the given reader id.</summary>
        private static IStorageReader Reader(string p_strReaderID)
        {
            // The manager's private map is keyed by reader id; an unknown id throws
            // KeyNotFoundException.
            return Dmg.Field<Dictionary<string, IStorageReader>>(ViewModelManager.GetManagerInstance(), "m_dictReaderIDToReaderObjMap")[p_strReaderID];
        }

        /// <summary>Scans the image; the file id of Vol/a.txt, the one file that a click on the image's partition lists.</summary>
        private static FileID ScanForA(FileSystemUIComponent p_objWindow, string p_strImage)
        {
            Dmg.Scan(p_objWindow, p_strImage);
            // Single throws unless the partition lists exactly one file, which Dmg.Image
            // guarantees (a.txt is the only root file).
            return Listed(p_objWindow, Dmg.Node(p_objWindow, false, "x")).Single();
        }

        [Fact]
        public void ExtractOfFilesWritesTheirBytesUnderTheDestinationKeepingSubfolders()
        {
            string l_strImage = Dmg.Image(), l_strDest = Dmg.NewDir();
            Dmg.InWindow(l_objWindow =>
            {
                Dmg.Scan(l_objWindow, l_strImage);
                // ToList forces the partition listing (a.txt) before the next click lists Sub
                // (c.txt); both go in as file ids with no folders.
                ArrayList l_lstFiles = new ArrayList(Listed(l_objWindow, Dmg.Node(l_objWindow, false, "x")).ToList());
                l_lstFiles.AddRange(Listed(l_objWindow, Dmg.Node(l_objWindow, false, "x", "Vol", "Docs", "Sub")).ToList());
                Assert.True(Presenter.Extract(l_strDest, l_lstFiles, null));
            });
            // Paths are kept relative to the volume, Vol included, and c.txt, written in two
            // extents, must come back whole, all 6000 bytes of Dmg.Big.
            Assert.Equal(new[] { "Vol/Docs/Sub/c.txt", "Vol/a.txt" }, Files(l_strDest));
            Assert.Equal("hello", File.ReadAllText(Path.Combine(l_strDest, "Vol", "a.txt")));
            Assert.Equal(Dmg.Big, File.ReadAllBytes(Path.Combine(l_strDest, "Vol", "Docs", "Sub", "c.txt")));
        }

        [Fact]
        public void ExtractOfFoldersWritesTheirFilesUnderTheDestination()
        {
            string l_strImage = Dmg.Image(), l_strDest = Dmg.NewDir();
            Dmg.InWindow(l_objWindow =>
            {
                Dmg.Scan(l_objWindow, l_strImage);
                // Docs and its subfolder Sub are both passed; the result still has c.txt only
                // once, at its own path, beside Docs' two files.
                ArrayList l_lstFolders = new ArrayList { Dmg.FolderOf(Dmg.Node(l_objWindow, false, "x", "Vol", "Docs")), Dmg.FolderOf(Dmg.Node(l_objWindow, false, "x", "Vol", "Docs", "Sub")) };
                Assert.True(Presenter.Extract(l_strDest, null, l_lstFolders));
            });
            Assert.Equal(new[] { "Vol/Docs/Sub/c.txt", "Vol/Docs/b.eml", "Vol/Docs/d.txt" }, Files(l_strDest));
            Assert.Equal("From: x", File.ReadAllText(Path.Combine(l_strDest, "Vol", "Docs", "b.eml")));
            Assert.Equal(Dmg.Big, File.ReadAllBytes(Path.Combine(l_strDest, "Vol", "Docs", "Sub", "c.txt")));
        }

        [Fact]
        public void ExtractOfAFileWithoutAPathWritesItUnderTheDestination()
        {
            string l_strImage = Dmg.Image(), l_strDest = Dmg.NewDir();
            Dmg.InWindow(l_objWindow =>
            {
                FileID l_objFileID = ScanForA(l_objWindow, l_strImage);
                // The reader's file record is changed in place, so the presenter sees a null
                // FilePath when it extracts this id.
                Reader(l_objFileID.ParentFolderID.ReaderID).GetFiles(new[] { l_objFileID })[0].FilePath = null;
                // With no path the file is written straight under the destination as a.txt, with
                // no Vol folder.
                Assert.True(Presenter.Extract(l_strDest, new ArrayList { l_objFileID }, null));
            });
            Assert.Equal("hello", File.ReadAllText(Path.Combine(l_strDest, "a.txt")));
        }

        [Fact]
        public void ExtractForPreviewOfAFileThatCannotBeReadGivesNoPath()
        {
            string l_strImage = Dmg.Image(), l_strWhole = Dmg.NewDir(), l_strPart = Dmg.NewDir();
            Dmg.InWindow(l_objWindow =>
            {
                FileID l_objFileID = ScanForA(l_objWindow, l_strImage);
                // Deleting the image after the scan makes every read fail; both the whole and the
                // partial (true) preview must then return null and leave their folders empty.
                File.Delete(l_strImage);
                Assert.Null(Presenter.ExtractFileForPreview(l_strWhole, "a.txt", l_objFileID, l_objFileID.ParentFolderID.ReaderID));
                Assert.Null(Presenter.ExtractFileForPreview(l_strPart, "a.txt", l_objFileID, l_objFileID.ParentFolderID.ReaderID, true));
            });
            Assert.Empty(Files(l_strWhole));
            Assert.Empty(Files(l_strPart));
        }

        [Fact]
        public void ExtractOfAFileThatTheImageEndsBeforeEnds()
        {
            string l_strImage = Dmg.Image(), l_strPreview = Dmg.NewDir(), l_strDest = Dmg.NewDir();
            Dmg.InWindow(l_objWindow =>
            {
                FileID l_objFileID = ScanForA(l_objWindow, l_strImage);
                // the image is cut where the file's bytes begin
                System.Diagnostics.Process.Start("truncate", "-s " + Reader(l_objFileID.ParentFolderID.ReaderID).GetFiles(new[] { l_objFileID })[0].Offsets[0] + " " + l_strImage).WaitForExit();
                // Starting from "" rather than null means the later null check proves
                // ExtractFileForPreview itself returned null.
                string l_strSaved = "";
                // A background thread with a 10 second join turns a hang on the short image into a
                // failed assert, and IsBackground keeps a stuck thread from holding the process
                // open.
                System.Threading.Thread l_objCopy = new System.Threading.Thread(() =>
                {
                    l_strSaved = Presenter.ExtractFileForPreview(l_strPreview, "a.txt", l_objFileID, l_objFileID.ParentFolderID.ReaderID);
                    // Extract's result is not checked; the test only needs it to return on the
                    // truncated image.
                    Presenter.Extract(l_strDest, new ArrayList { l_objFileID }, null);
                }) { IsBackground = true };
                l_objCopy.Start();
                Assert.True(l_objCopy.Join(10000));
                Assert.Null(l_strSaved);
            });
        }

        [Fact]
        public void StopDuringAnExtractionEndsIt()
        {
            string l_strImage = Dmg.Image(), l_strDest = Dmg.NewDir();
            Dmg.InWindow(l_objWindow =>
            {
                Dmg.Scan(l_objWindow, l_strImage);
                TreeNode l_objDocs = Dmg.Node(l_objWindow, false, "x", "Vol", "Docs");
                IStorageReader l_objReader = Reader(Dmg.ReaderID(l_objDocs));
                // the Stop button of the progress dialog, pressed once the first file is written
                FileFound l_objStop = p_objFile => Presenter.StopExtract();
                l_objReader.eFileFound += l_objStop;
                // The finally unhooks the handler because the reader stays in the manager's map
                // and would otherwise stop later extractions.
                try
                {
                    ArrayList l_lstFolders = new ArrayList { Dmg.FolderOf(l_objDocs), Dmg.FolderOf(Dmg.Node(l_objWindow, false, "x", "Vol", "Docs", "Sub")) };
                    // Extract returns false when it was stopped before finishing.
                    Assert.False(Presenter.Extract(l_strDest, null, l_lstFolders));
                }
                finally { l_objReader.eFileFound -= l_objStop; }
            });
            // Exactly one file reaches the destination: the one whose discovery raised the stop.
            Assert.Single(Files(l_strDest));
        }
    }
}
