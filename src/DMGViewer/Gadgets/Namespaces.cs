// Namespaces that the first commit's files name in using directives, and that hold no type of their own.
namespace UIGadgets { }
namespace UIFramework { }
namespace SysMVPCommon { }
namespace SysFrameworkUtils { }
namespace SysFramework.Utilities { }
namespace UIComponent.CustomControls { }
namespace PrinoVex.MessagingHelper { }
namespace TORTEZA.SysMessaging { }
namespace TORTEZA.SysLocalComponent { }
namespace TORTEZA.CarvedFilesSystemItem { }
namespace TORTEZA.OutlookStorageIO { }
