using System.Windows.Forms;
using UIComponent.CustomControls;
using TORTEZA.FileSystemItems;
using SysMVPCommon;
using PrinoVex;
using UIGadgets;
using SYSLocalLibrary;
using PrinoVex.MessagingHelper;

namespace TORTEZA.FileSystemUIComponent
{
}
