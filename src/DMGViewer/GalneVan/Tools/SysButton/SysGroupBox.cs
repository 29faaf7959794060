/*
 * A GroupBox subclass that adds nothing to the base control.
 */
using System.Windows.Forms;

namespace GalneVan.Tools.SysButton
{
    public class SysGroupBox : GroupBox
    {
        public SysGroupBox() { }
    }
}
