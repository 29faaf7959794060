using System.Windows.Forms;
using TORTEZA.FileSystemItems;
using SysMVPCommon;
using PrinoVex;
using UIComponent.CustomControls;
using UIGadgets;
using SYSLocalLibrary;
using PrinoVex.MessagingHelper;

namespace TORTEZA.FileSystemUIComponent
{
}
