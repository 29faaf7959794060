using System.Data;
using System.Linq;
using System.Windows.Forms;
using TORTEZA.FileSystemUIComponent;
using Xunit;

namespace Tests.Program
{
    /// <summary>Clicking a folder or the partition node of a scanned image lists its files in the Explore grid.</summary>
    public class ExploreTests
    {
        private static string[] Rows(FileSystemUIComponent p_objWindow)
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
                Dmg.Click(l_objWindow, Dmg.Node(l_objWindow, false, "x"));
                Assert.Equal(new[] { "a.txt" }, Rows(l_objWindow));
            });
        }
    }
}
