using System;
using System.Windows.Forms;

namespace GalneVan.Tools.SysMVPCommon
{
    /// <summary>
    /// The attributes every view of the framework carries: the view it stands in.
    /// </summary>
    public class ViewAttributes
    {
        private string viewParent;

        public string ViewParent
        {
            get
            {
                return viewParent;
            }

            set
            {
                viewParent = value;
            }
        }

        public ViewAttributes(string ViewParent)
        {
            this.ViewParent = ViewParent;
        }
    }
}

namespace GalneVan.Widgets.SysMVPCommon
{
    /// <summary>
    /// Base of the presenters of the preview widgets: prepares the object a view shows.
    /// </summary>
    internal abstract class ViewPresenter
    {
        /// <summary>
        /// Returns the details the view shows for the given object.
        /// </summary>
        internal abstract object InitViewDetails(object p_objectToView);
    }

    /// <summary>
    /// Base user control of the preview widgets.
    /// </summary>
    public class MainUserControl : UserControl
    {
        private static readonly log4net.ILog m_objLogFile = log4net.LogManager.GetLogger("DMGViewer");

        /// <summary>
        /// Logs an error of a widget's method.
        /// </summary>
        public static void LogError(string p_strClassName, string p_strMethodName, Exception p_objException)
        {
            m_objLogFile.Error(p_strClassName + "." + p_strMethodName + ": " + p_objException.Message);
            m_objLogFile.Error(p_objException.StackTrace);
        }
    }
}
