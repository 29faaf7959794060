/*
 * Declares a ToolStrip subclass that adds nothing beyond an empty parameterless constructor.
 */
using System.Windows.Forms;

namespace GalneVan.Tools.SysToolStrip
{
    public class SysToolStrip : ToolStrip
    {
        public SysToolStrip() { }
    }
}
