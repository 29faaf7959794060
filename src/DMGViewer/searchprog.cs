using System.Windows.Forms;

namespace TORTEZA.FileSystemUIComponent
{
}
