using System.Windows.Forms;
using TORTEZA.CarvedFilesSystemItem;
using TORTEZA.FileSystemItems;
using TORTEZA.OutlookStorageIO;
using UIGadgets;
using PrinoVex.MessagingHelper;
using SYSLocalLibrary;
using UIFramework;

namespace TORTEZA.FileSystemUIComponent
{
}
