using System.Linq;
using System.Windows.Forms;
using TORTEZA.FileSystemUIComponent;
using Tests.Support;
using Xunit;

namespace Tests.Program
{
    public class MainWindowTests
    {
        [Fact]
        public void StartBuildsTheMainWindowWithItsLabelsFromTheResources()
        {
            using (ModalAnswerer l_objAnswerer = ModalAnswerer.Click("OK"))
            using (FileSystemUIComponent l_objWindow = new FileSystemUIComponent())
            {
                l_objWindow.Show();
                Application.DoEvents();
                string[] l_arrMenus = l_objWindow.MainMenuStrip == null ? new string[0] : l_objWindow.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray();
                Assert.Contains("File", ModalAnswerer.AllControls(l_objWindow).OfType<MenuStrip>().SelectMany(m => m.Items.Cast<ToolStripItem>()).Select(i => i.Text));
                Assert.Contains("TORTEZA DMG Viewer", l_objWindow.Text);
                l_objWindow.Hide();
            }
        }
    }
}
