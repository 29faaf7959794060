/*
 * Extends Common with image file names, a demo flag and a shared log4net logger, and defines
 * DelegateResolver, which fills a type's static delegate fields from metadata tokens.
 */
using System;
using System.Windows.Forms;

namespace TORTEZA.FileSystemUIComponent
{
    internal partial class Common
    {
        #region XML

        internal class XML
        {
        }
        #endregion

        #region SysDirectory
        internal class SysDirectory
        {
        }
        #endregion

        #region EMailFileExt
        internal class Extensions
        {

        }


        #endregion

        internal static string WelcomeImageName = "WelcomeImage.png";
        internal static string NoPrevAvailImageName = "NoPreviewAvailable.gif";

        internal static bool IsDemoVersion = true;


        /// <summary>
        /// Logger of this component.
        /// </summary> 
        internal static log4net.ILog LogFile = log4net.LogManager.GetLogger("DMGViewer");

        /// <summary>
        /// Each new instance re-runs log4net's XML configuration; LogFile is created by static
        /// initialization and does not wait for this constructor.
        /// </summary>
        internal Common()
        {
            log4net.Config.XmlConfigurator.Configure();
        }
    }
    
}
namespace DelegateBinding
{
    internal class DelegateResolver
    {
        internal delegate void ObjectHandler(object o);

        internal static System.Reflection.Module module = typeof(DelegateResolver).Assembly.ManifestModule;

        /// <summary>
        /// Resolves a type from typeToken plus a fixed offset, then for each public field resolves
        /// a method whose token is the field's own token plus another offset, and stores a delegate
        /// of the resolved type bound to that method; SetValue with a null target only works
        /// because the fields are static.
        /// </summary>
        internal static void ResolveDelegates(int typeToken)
        {
            Type delegateType = module.ResolveType(0x2000000 + typeToken);
            foreach (System.Reflection.FieldInfo field in delegateType.GetFields())
            {
                System.Reflection.MethodInfo method = (System.Reflection.MethodInfo)module.ResolveMethod(field.MetadataToken + 0x6000000);
                field.SetValue(null, Delegate.CreateDelegate(delegateType, method));
            }
        }
    }
}
