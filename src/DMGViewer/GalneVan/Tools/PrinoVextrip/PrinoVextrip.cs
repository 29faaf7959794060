using System.Windows.Forms;

namespace GalneVan.Tools.PrinoVextrip
{
    public class PrinoVextrip : ToolStrip
    {
        public PrinoVextrip() { }
    }
}
