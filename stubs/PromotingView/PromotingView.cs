// Stand-in: PromotingView is the vendor's advertising side panel shown beside the main window.
// Ad services are not rebuilt; this plain form only lets the main window show and move it.
using System.Windows.Forms;

namespace TORTEZA.FileSystemUIComponent
{
    /// <summary>
    /// Stand-in for the promoting (advertising) side panel: an empty tool window.
    /// </summary>
    public class PromotingView : Form
    {
        public PromotingView()
        {
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = "DMG Viewer";
        }
    }
}
