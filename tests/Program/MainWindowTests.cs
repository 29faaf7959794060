/*
 * UI tests of the main window as a user drives it: the startup title, menus, labels and promoting
 * panel, navigation between the Explore and Search panes, and the demo Extract alert. They also
 * cover the exit confirmation, the prerequisite check, and the export progress dialog's Stop and
 * title-bar drag. Message boxes are answered by a ModalAnswerer, which records their text in Seen.
 * Private controls are reached with Dmg.Field and protected handlers with Dmg.Call.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CG.Controls.NavigationBar;
using TORTEZA.FileSystemUIComponent;
using TORTEZA.FileSystemUIComponent.View;
using Tests.Support;
using Xunit;

namespace Tests.Program
{
    /// <summary>
    /// The main window's start, navigation, menus and the export progress dialog, as a user drives them.
    /// </summary>
    public class MainWindowTests
    {
        [Fact]
        public void StartShowsTheWindowWithItsResourceLabelsNavigationAndPromotingPanel()
        {
            Dmg.InWindow(l_objWindow =>
            {
                // The title comes from the window's resources.
                Assert.Equal("TORTEZA DMG Viewer 2.2", l_objWindow.Text);
                ToolStripItem[] l_arrMenus = ModalAnswerer.AllControls(l_objWindow).OfType<MenuStrip>().SelectMany(m => m.Items.Cast<ToolStripItem>()).ToArray();
                // Only File and Help are kept from all top-level menu items, so other items may
                // exist; the order must still be File before Help.
                Assert.Equal(new[] { "File", "Help" }, l_arrMenus.Select(i => i.Text).Where(t => t == "File" || t == "Help"));
                Assert.Equal("Extract", Dmg.Field<ToolStripButton>(l_objWindow, "toolStripBtn_Extract").Text);
                Assert.Equal("Check Prerequisites", Dmg.Field<ToolStripMenuItem>(l_objWindow, "checkPrerequisiteToolStripMenuItem").Text);
                Assert.Equal("exNavigationPanelExplore", Dmg.Field<ExNavigationBar>(l_objWindow, "exNavigationBar").SelectedPanel.Name);
                Assert.NotNull(Dmg.Field<ExploreUsrCntrl>(l_objWindow, "m_objExploreUsrCntrl").Parent);
                // The promoting view is opened at startup and must be among the visible open
                // forms.
                Assert.Contains(Application.OpenForms.Cast<Form>(), f => f is PromotingView && f.Visible);
            });
        }

        [Fact]
        public void NavigationBarHeadersSwapTheExploreAndSearchControls()
        {
            Dmg.InWindow(l_objWindow =>
            {
                ExNavigationBar l_objBar = Dmg.Field<ExNavigationBar>(l_objWindow, "exNavigationBar");
                // Panel2 of the navigation split container hosts exactly one control, which the
                // header buttons replace.
                Control l_objRight = Dmg.Field<SplitContainer>(l_objWindow, "nonFlickerSplitContainer_Navigate").Panel2;
                // The header button is found by its text among the bar's own Button children;
                // Single throws if there is not exactly one.
                l_objBar.Controls.OfType<Button>().Single(b => b.Text == "Search").PerformClick();
                Assert.Equal("exNavigationPanelSearch", l_objBar.SelectedPanel.Name);
                Assert.IsType<SearchUsrCntrl>(l_objRight.Controls.Cast<Control>().Single());
                // The Search tree is visible only while the Search panel is selected, and hidden
                // again after switching back.
                Assert.True(Dmg.Field<TreeView>(l_objWindow, "sysTreeViewSearch").Visible);

                l_objBar.Controls.OfType<Button>().Single(b => b.Text == "Explore").PerformClick();
                Assert.IsType<ExploreUsrCntrl>(l_objRight.Controls.Cast<Control>().Single());
                Assert.False(Dmg.Field<TreeView>(l_objWindow, "sysTreeViewSearch").Visible);
            });
        }

        [Fact]
        public void DemoExtractAnswersWithThePurchaseAlertOnly()
        {
            Dmg.InWindow(l_objWindow =>
            {
                // ScanningCompleted is called directly, with no image scanned, before the Extract
                // menu item is clicked.
                l_objWindow.ScanningCompleted();
                using (ModalAnswerer l_objAnswerer = ModalAnswerer.Click("OK"))
                {
                    Dmg.Field<ToolStripMenuItem>(l_objWindow, "ExtractToolStripMenuItem").PerformClick();
                    // The OK answerer sees one alert only, the purchase message, and afterwards no
                    // export progress dialog is open.
                    Assert.Equal(1, l_objAnswerer.Seen.Count);
                    Assert.Contains("buy the full version", l_objAnswerer.Seen[0]);
                }
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is ExportProgressView);
            });
        }

        [Fact]
        public void ExitAsksAndStaysOpenOnNo()
        {
            Dmg.InWindow(l_objWindow =>
            {
                // Answering No keeps the window shown and undisposed; InWindow's own close later
                // answers Yes.
                using (ModalAnswerer l_objAnswerer = ModalAnswerer.Click("No"))
                {
                    Dmg.Field<ToolStripMenuItem>(l_objWindow, "exitToolStripMenuItem").PerformClick();
                    Assert.Contains("Do you want to exit the application?", l_objAnswerer.Seen.Single());
                }
                Assert.False(l_objWindow.IsDisposed);
                Assert.True(l_objWindow.Visible);
            });
        }

        [Fact]
        public void CheckPrerequisitesFromTheMenuReportsTheResult()
        {
            Dmg.InWindow(l_objWindow =>
            {
                using (ModalAnswerer l_objAnswerer = ModalAnswerer.Click("OK"))
                {
                    Dmg.Field<ToolStripMenuItem>(l_objWindow, "checkPrerequisiteToolStripMenuItem").PerformClick();
                    Assert.Contains("All prerequisites are met.", l_objAnswerer.Seen.Single());
                }
            });
        }

        [Fact]
        public void ExportProgressStopAsksThenStopsTheExtraction()
        {
            // Counts the stop events the view raises; exactly one is expected after the dialog
            // closes.
            int l_intStops = 0;
            using (ExportProgressView l_objView = new ExportProgressView())
            {
                l_objView.eExportStopBtnClicked += () => l_intStops++;
                Button l_objStop = Dmg.Field<Button>(l_objView, "sysButton_Stop");
                Assert.Equal("Stop", l_objStop.Text);
                using (ModalAnswerer l_objAnswerer = new ModalAnswerer(f =>
                {
                    // The answerer handles two forms: the progress dialog, where it presses Stop,
                    // and the confirmation box, where it presses Yes (mnemonic ampersands
                    // removed). BeginInvoke defers the click until after the answerer's callback
                    // returns.
                    Button l_objButton = f == l_objView ? l_objStop : ModalAnswerer.AllControls(f).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Yes");
                    if (null != l_objButton)
                        f.BeginInvoke(new MethodInvoker(l_objButton.PerformClick));
                    // Forms with neither button are reported as not handled.
                    return null != l_objButton;
                }))
                {
                    // ShowDialog blocks until the Stop and Yes clicks close the dialog; the last
                    // message seen is the stop confirmation.
                    l_objView.ShowDialog();
                    Assert.Contains("Do you want to stop the extraction?", l_objAnswerer.Seen.Last());
                }
            }
            Assert.Equal(1, l_intStops);
        }

        [Fact]
        public void ExportProgressTitlePanelRaisesMouseMoveAndDragsTheDialog()
        {
            using (ExportProgressView l_objView = new ExportProgressView())
            {
                GalneVan.Tools.SysPanel.SysPanel l_objPanel = Dmg.Field<GalneVan.Tools.SysPanel.SysPanel>(l_objView, "pnlTop");
                int l_intMoves = 0, l_intLeft = l_objView.Left;
                l_objPanel.MouseMove += (s, e) => l_intMoves++;
                // The drag goes from a left press at (2,2) to a move at (12,2), 10 pixels to the
                // right. The panel raises its MouseMove event once and moves the dialog's Left by
                // the same 10 pixels.
                Dmg.Call(l_objPanel, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
                Dmg.Call(l_objPanel, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 12, 2, 0));
                Assert.Equal(1, l_intMoves);
                Assert.Equal(l_intLeft + 10, l_objView.Left);
            }
        }
    }
}
