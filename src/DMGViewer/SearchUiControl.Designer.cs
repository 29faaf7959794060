using System.Windows.Forms;
using UIComponent.CustomControls;
using TORTEZA.FileSystemItems;
using TORTEZA.FileSystemUIComponent.Properties;
using PrinoVex;
using SYSLocalLibrary;

namespace TORTEZA.FileSystemUIComponent
{
}
