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
        private static T Field<T>(object p_objOwner, string p_strName)
        {
            return (T)p_objOwner.GetType().GetField(p_strName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(p_objOwner);
        }

        /// <summary>Shows the main window, runs the action, then closes it for good (answering its exit question with Yes).</summary>
        private static void WithMainWindow(System.Action<FileSystemUIComponent> p_objAction)
        {
            FileSystemUIComponent l_objWindow;
            Tests.Reader.Compiled.EnsureEntryAssembly();
            using (ModalAnswerer.Click("OK"))
            {
                l_objWindow = new FileSystemUIComponent();
                l_objWindow.Show();
                Application.DoEvents();
            }
            try
            {
                p_objAction(l_objWindow);
            }
            finally
            {
                using (ModalAnswerer.Click("Yes"))
                    l_objWindow.Close();
                foreach (Form l_objForm in Application.OpenForms.Cast<Form>().ToList())
                    l_objForm.Dispose();
            }
        }

        [Fact]
        public void StartShowsTheWindowWithItsResourceLabelsNavigationAndPromotingPanel()
        {
            WithMainWindow(l_objWindow =>
            {
                Assert.Equal("TORTEZA DMG Viewer 2.2", l_objWindow.Text);
                ToolStripItem[] l_arrMenus = ModalAnswerer.AllControls(l_objWindow).OfType<MenuStrip>().SelectMany(m => m.Items.Cast<ToolStripItem>()).ToArray();
                Assert.Equal(new[] { "File", "Help" }, l_arrMenus.Select(i => i.Text).Where(t => t == "File" || t == "Help"));
                Assert.Equal("Extract", Field<ToolStripButton>(l_objWindow, "toolStripBtn_Extract").Text);
                Assert.Equal("Check Prerequisites", Field<ToolStripMenuItem>(l_objWindow, "checkPrerequisiteToolStripMenuItem").Text);
                Assert.Equal("exNavigationPanelExplore", Field<ExNavigationBar>(l_objWindow, "exNavigationBar").SelectedPanel.Name);
                Assert.NotNull(Field<ExploreUsrCntrl>(l_objWindow, "m_objExploreUsrCntrl").Parent);
                Assert.Contains(Application.OpenForms.Cast<Form>(), f => f is PromotingView && f.Visible);
            });
        }

        [Fact]
        public void NavigationBarHeadersSwapTheExploreAndSearchControls()
        {
            WithMainWindow(l_objWindow =>
            {
                ExNavigationBar l_objBar = Field<ExNavigationBar>(l_objWindow, "exNavigationBar");
                Control l_objRight = Field<SplitContainer>(l_objWindow, "nonFlickerSplitContainer_Navigate").Panel2;
                l_objBar.Controls.OfType<Button>().Single(b => b.Text == "Search").PerformClick();
                Assert.Equal("exNavigationPanelSearch", l_objBar.SelectedPanel.Name);
                Assert.IsType<SearchUsrCntrl>(l_objRight.Controls.Cast<Control>().Single());
                Assert.True(Field<TreeView>(l_objWindow, "sysTreeViewSearch").Visible);

                l_objBar.Controls.OfType<Button>().Single(b => b.Text == "Explore").PerformClick();
                Assert.IsType<ExploreUsrCntrl>(l_objRight.Controls.Cast<Control>().Single());
                Assert.False(Field<TreeView>(l_objWindow, "sysTreeViewSearch").Visible);
            });
        }

        [Fact]
        public void DemoExtractAnswersWithThePurchaseAlertOnly()
        {
            WithMainWindow(l_objWindow =>
            {
                l_objWindow.ScanningCompleted();
                using (ModalAnswerer l_objAnswerer = ModalAnswerer.Click("OK"))
                {
                    Field<ToolStripMenuItem>(l_objWindow, "ExtractToolStripMenuItem").PerformClick();
                    Assert.Equal(1, l_objAnswerer.Seen.Count);
                    Assert.Contains("buy the full version", l_objAnswerer.Seen[0]);
                }
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is ExportProgressView);
            });
        }

        [Fact]
        public void ExitAsksAndStaysOpenOnNo()
        {
            WithMainWindow(l_objWindow =>
            {
                using (ModalAnswerer l_objAnswerer = ModalAnswerer.Click("No"))
                {
                    Field<ToolStripMenuItem>(l_objWindow, "exitToolStripMenuItem").PerformClick();
                    Assert.Contains("Do you want to exit the application?", l_objAnswerer.Seen.Single());
                }
                Assert.False(l_objWindow.IsDisposed);
                Assert.True(l_objWindow.Visible);
            });
        }

        [Fact]
        public void CheckPrerequisitesFromTheMenuReportsTheResult()
        {
            WithMainWindow(l_objWindow =>
            {
                using (ModalAnswerer l_objAnswerer = ModalAnswerer.Click("OK"))
                {
                    Field<ToolStripMenuItem>(l_objWindow, "checkPrerequisiteToolStripMenuItem").PerformClick();
                    Assert.Contains("All prerequisites are met.", l_objAnswerer.Seen.Single());
                }
            });
        }

        [Fact]
        public void ExportProgressStopAsksThenStopsTheExtraction()
        {
            int l_intStops = 0;
            using (ExportProgressView l_objView = new ExportProgressView())
            {
                l_objView.eExportStopBtnClicked += () => l_intStops++;
                Button l_objStop = Field<Button>(l_objView, "sysButton_Stop");
                Assert.Equal("Stop", l_objStop.Text);
                using (ModalAnswerer l_objAnswerer = new ModalAnswerer(f =>
                {
                    Button l_objButton = f == l_objView ? l_objStop : ModalAnswerer.AllControls(f).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Yes");
                    if (null != l_objButton)
                        f.BeginInvoke(new MethodInvoker(l_objButton.PerformClick));
                    return null != l_objButton;
                }))
                {
                    l_objView.ShowDialog();
                    Assert.Contains("Do you want to stop the extraction?", l_objAnswerer.Seen.Last());
                }
            }
            Assert.Equal(1, l_intStops);
        }
    }
}
