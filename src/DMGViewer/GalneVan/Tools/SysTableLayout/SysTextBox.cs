using System.Windows.Forms;

namespace GalneVan.Tools.SysTableLayout
{
    /// <summary>
    /// Represents a Windows text box control that provides additional style.
    /// </summary>
    public class SysTextBox : TextBox
    {
        /// <summary>
        /// All initial property values come from the base TextBox constructor.
        /// </summary>
        public SysTextBox()
        {
        }
    }
}
