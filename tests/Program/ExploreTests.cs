/*
 * Tests that a click in the Explore tree of a scanned image fills the Explore grid with that
 * node's files, that a grid cell click writes a preview file, and that a running viewer process is
 * detected. Each test writes an image with Dmg.Image or Dmg.Iso and opens a fresh main window with
 * Dmg.InWindow. It then scans the image through the Add File dialog, simulates the tree click with
 * Dmg.Click and reads the grid's DataTable by reflection. ScanTests reuses Rows to check the grid
 * after a filtered scan.
 */
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TORTEZA.FileSystemUIComponent;
using Tests.Support;
using Xunit;

namespace Tests.Program
{
    /// <summary>Clicking a folder or the partition node of a scanned image lists its files in the Explore grid.</summary>
    public class ExploreTests
    {
        /// <summary>
        /// Reads the window's private ExploreUsrCntrl, takes the DataTable behind its grid and
        /// returns the Name column sorted, so the asserts do not depend on the order the grid lists
        /// rows in.
        /// </summary>
        internal static string[] Rows(FileSystemUIComponent p_objWindow)
        {
            DataTable l_objTable = Dmg.Field<ExploreUsrCntrl>(p_objWindow, "m_objExploreUsrCntrl").getDataSource();
            return l_objTable.Rows.Cast<DataRow>().Select(r => (string)r["Name"]).OrderBy(n => n).ToArray();
        }

        [Fact]
        public void ClickingAFolderListsItsFiles()
        {
            string l_strImage = Dmg.Image();
            Dmg.InWindow(l_objWindow =>
            {
                Dmg.Scan(l_objWindow, l_strImage);
                // The path runs from the partition node "x" (named after x.dmg) through the volume
                // to Docs; only Docs' own files appear, not the Sub folder or the c.txt under it.
                Dmg.Click(l_objWindow, Dmg.Node(l_objWindow, false, "x", "Vol", "Docs"));
                Assert.Equal(new[] { "b.eml", "d.txt" }, Rows(l_objWindow));
            });
        }

        [Fact]
        public void ClickingThePartitionListsTheRootFiles()
        {
            string l_strImage = Dmg.Image();
            Dmg.InWindow(l_objWindow =>
            {
                Dmg.Scan(l_objWindow, l_strImage);
                // The partition node lists only the volume's root file a.txt, and none of the
                // files under Docs.
                Dmg.Click(l_objWindow, Dmg.Node(l_objWindow, false, "x"));
                Assert.Equal(new[] { "a.txt" }, Rows(l_objWindow));

                // an image that 7-Zip opens: its top files have no parent folder of their own
                Dmg.Scan(l_objWindow, Dmg.Iso());
                // In the ISO image only top.txt is listed for the partition, not docs/inner.txt.
                Dmg.Click(l_objWindow, Dmg.Node(l_objWindow, false, "x"));
                Assert.Equal(new[] { "top.txt" }, Rows(l_objWindow));
                // The preview lands in a Previews folder beside the program assembly; deleting it
                // first means the later read proves this click wrote it.
                string l_strPreview = Path.Combine(Path.GetDirectoryName(typeof(FileSystemUIComponent).Assembly.Location), "Previews", "top.txt");
                File.Delete(l_strPreview);
                // The first DataGridView found among all child controls of the Explore control is
                // taken as the file grid.
                DataGridView l_objGrid = ModalAnswerer.AllControls(Dmg.Field<ExploreUsrCntrl>(l_objWindow, "m_objExploreUsrCntrl")).OfType<DataGridView>().First();
                // The answerer closes the Preview form when it opens, so the reflected OnCellClick
                // on column 8 of row 0 (the only row, top.txt) returns instead of blocking.
                using (new ModalAnswerer(f => f is TORTEZA.FileSystemUIComponent.Preview && Tests.Preview.PreviewTests.Close(f)))
                    typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(l_objGrid, new object[] { new DataGridViewCellEventArgs(8, 0) });
                // The preview holds exactly the bytes written into the ISO tree, so the cell click
                // extracted the file from the image.
                Assert.Equal("top bytes", File.ReadAllText(l_strPreview));
            });
        }

        [Fact]
        public void ARunningMboxViewerIsFound()
        {
            // A copy of sleep under the name MBOXViewer gives a process with that name that stays
            // alive for 60 seconds while the check runs.
            string l_strViewer = Path.Combine(Dmg.NewDir(), "MBOXViewer");
            File.Copy("/bin/sleep", l_strViewer);
            using (Process l_objViewer = Process.Start(new ProcessStartInfo(l_strViewer, "60") { UseShellExecute = false }))
            {
                // CheckIfAppRunning is private, static and takes no arguments, so it is invoked by
                // reflection with null target and arguments; the finally kills and waits for the
                // process so it does not outlive the test.
                try { Assert.True((bool)typeof(ExploreUsrCntrl).GetMethod("CheckIfAppRunning", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null)); }
                finally { l_objViewer.Kill(); l_objViewer.WaitForExit(); }
            }
        }
    }
}
