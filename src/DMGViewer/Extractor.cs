using System.Windows.Forms;
using TORTEZA.CarvedFilesSystemItem;
using TORTEZA.FileSystemItems;
using PrinoVex;
using TORTEZA.OutlookStorageIO;
using PrinoVex.MessagingHelper;
using SYSLocalLibrary;
using SysMVPCommon;

namespace TORTEZA.FileSystemUIComponent
{
}
