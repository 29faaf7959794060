/*
 * Wraps two WinForms controls in subclasses, changing nothing except drag-and-drop on the rich
 * text box.
 */
using System.Windows.Forms;

namespace GalneVan.Tools.SysTableLayout
{
    public class SysTableLayoutPanel : TableLayoutPanel
    {
        public SysTableLayoutPanel() : base()
        { }

    }

}

namespace GalneVan.Tools.SysRichTextBox
{
    public class SysRichTextBox : RichTextBox
    {
        /// <summary>
        /// Drops into the box insert their content without any drag event handlers.
        /// </summary>
        public SysRichTextBox() : base()
        { EnableAutoDragDrop = true; }
    }
}
