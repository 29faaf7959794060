/*
 * Drives the program's Search panel in a window scanned from a test image, and checks the rows it
 * lists and the alerts it raises. InSearch prepares the window, the panel and the Docs tree node
 * and passes them to each test's action. Search types a text, clicks the search button and returns
 * the alerts gathered during the click. Filter sets a date filter and its range beforehand.
 * Results are read from the Name column of getDataSource and are sorted wherever the expected
 * order is not fixed.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using TORTEZA.FileSystemUIComponent;
using Tests.Support;
using Xunit;

namespace Tests.Program
{
    /// <summary>The Search panel: checked folders, a text; its results and its alerts.</summary>
    public class SearchTests
    {
        /// <summary>Opens the Search panel, clicks the search box (or not), checks the Docs folder (and so Sub), runs the action, unchecks it again.</summary>
        private static void InSearch(System.Action<FileSystemUIComponent, SearchUsrCntrl, TreeNode> p_objAction, bool p_blClickBox = true)
        {
            string l_strImage = Dmg.Image();
            Dmg.InWindow(l_objWindow =>
            {
                Dmg.Scan(l_objWindow, l_strImage);
                // The navigation button is found by its Tag, which must be a control named
                // exNavigationPanelSearch; Single throws if no button or several buttons match.
                // DoEvents lets the click be handled before the search control's field is read.
                ModalAnswerer.AllControls(l_objWindow).OfType<Button>().Single(b => b.Tag is Control && ((Control)b.Tag).Name == "exNavigationPanelSearch").PerformClick();
                Application.DoEvents();
                SearchUsrCntrl l_objSearch = Dmg.Field<SearchUsrCntrl>(l_objWindow, "m_objSrchUsrCntrl");
                if (p_blClickBox)
                    Dmg.Call(l_objSearch, "txtBxSearch_Click", null, System.EventArgs.Empty);
                TreeNode l_objDocs = Dmg.Node(l_objWindow, true, "x", "Vol", "Docs");
                // The finally block unchecks Docs even when an assertion inside the action throws.
                try { p_objAction(l_objWindow, l_objSearch, l_objDocs); }
                finally { l_objDocs.Checked = false; }
            });
        }

        private static List<string> Search(SearchUsrCntrl p_objSearch, string p_strText)
        {
            List<string> l_lstAlerts = new List<string>();
            Dmg.Field<TextBox>(p_objSearch, "txtBxSearch").Text = p_strText;
            // The using scope limits the answering to this one click. The filled list is what the
            // tests compare with the expected messages, and an empty list means the search raised
            // none.
            using (Dmg.Answer(l_lstAlerts))
                Dmg.Field<Button>(p_objSearch, "btnSearch").PerformClick();
            return l_lstAlerts;
        }

        [Fact]
        public void SearchOfTheCheckedFoldersFillsTheResults()
        {
            InSearch((l_objWindow, l_objSearch, l_objDocs) =>
            {
                l_objDocs.Checked = true;
                // A search that succeeds returns no alerts. Of the files under the checked
                // folders, only c.txt and d.txt match "txt".
                Assert.Empty(Search(l_objSearch, "txt"));
                Assert.Equal(new[] { "c.txt", "d.txt" }, l_objSearch.getDataSource().Rows.Cast<DataRow>().Select(r => (string)r["Name"]).OrderBy(n => n));
            });
        }

        [Fact]
        public void TextTypedAfterTabbingIntoTheBoxIsSearched()
        {
            InSearch((l_objWindow, l_objSearch, l_objDocs) =>
            {
                l_objDocs.Checked = true;
                // Select gives the box focus the way tabbing does. InSearch is passed false here,
                // so txtBxSearch_Click never runs.
                Dmg.Field<TextBox>(l_objSearch, "txtBxSearch").Select();
                // The partial text "c.t" must match c.txt only.
                Assert.Empty(Search(l_objSearch, "c.t"));
                Assert.Equal(new[] { "c.txt" }, l_objSearch.getDataSource().Rows.Cast<DataRow>().Select(r => (string)r["Name"]));
            }, false);
        }

        [Fact]
        public void SearchAlertsNoFolderEmptyCriteriaAndNoResult()
        {
            InSearch((l_objWindow, l_objSearch, l_objDocs) =>
            {
                // The checks run in a fixed order. With nothing checked the search gives
                // FOLDERS_NOT_SELECTED. Once Docs is checked, an empty text gives
                // SEARCH_CRIETERIA_EMPTY and a text that matches nothing gives
                // SEARCH_RESULT_EMPTY. Finally a range whose From lies after its To gives
                // SEARCHUSRCNTRL_PROPER_DATE, even though the text is empty.
                Assert.Equal(new[] { Common.Message.FOLDERS_NOT_SELECTED }, Search(l_objSearch, "txt"));
                l_objDocs.Checked = true;
                Assert.Equal(new[] { Common.Message.SEARCH_CRIETERIA_EMPTY }, Search(l_objSearch, ""));
                Assert.Equal(new[] { Common.Message.SEARCH_RESULT_EMPTY }, Search(l_objSearch, "zzz"));
                Filter(l_objSearch, "Modified", new System.DateTime(2019, 5, 2), new System.DateTime(2019, 4, 30));
                Assert.Equal(new[] { Common.Message.SEARCHUSRCNTRL_PROPER_DATE }, Search(l_objSearch, ""));
            });
        }

        private static void Filter(SearchUsrCntrl p_objSearch, string p_strFilter, System.DateTime p_dtFrom, System.DateTime p_dtTo)
        {
            ComboBox l_objFilter = Dmg.Field<ComboBox>(p_objSearch, "comboBxFilterType");
            // IndexOf returns -1 when the label is not among the items, and that value leaves no
            // filter selected.
            l_objFilter.SelectedIndex = l_objFilter.Items.IndexOf(p_strFilter);
            Dmg.Field<DateTimePicker>(p_objSearch, "dateTimePickerFrom").Value = p_dtFrom;
            Dmg.Field<DateTimePicker>(p_objSearch, "dateTimePickerTo").Value = p_dtTo;
        }

        [Fact]
        public void SearchByADateFilterFindsTheFilesOfThatDate()
        {
            InSearch((l_objWindow, l_objSearch, l_objDocs) =>
            {
                l_objDocs.Checked = true;
                Filter(l_objSearch, "Modified", new System.DateTime(2019, 4, 30), new System.DateTime(2019, 5, 2));
                // With a date filter set, an empty text is accepted without an alert, and the
                // three files modified within the range are listed.
                Assert.Empty(Search(l_objSearch, ""));
                Assert.Equal(new[] { "b.eml", "c.txt", "d.txt" }, l_objSearch.getDataSource().Rows.Cast<DataRow>().Select(r => (string)r["Name"]).OrderBy(n => n));
                // No file was created within this one-day range, so the same empty-text search now
                // ends in SEARCH_RESULT_EMPTY.
                Filter(l_objSearch, "Created", new System.DateTime(2020, 1, 1), new System.DateTime(2020, 1, 2));
                Assert.Equal(new[] { Common.Message.SEARCH_RESULT_EMPTY }, Search(l_objSearch, ""));
            });
        }
    }
}
