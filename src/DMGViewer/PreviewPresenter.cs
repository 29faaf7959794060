/*
 * Keeps one shared presenter that fills a Preview form's title and close-button text from a
 * resource file. The text is chosen by the application language in Common.AppSettings.
 */
using System;
using System.Reflection;
using SYSLocalLibrary;

namespace TORTEZA.FileSystemUIComponent
{
    internal class PreviewPresenter
    {
        /// <summary>
        /// Must refer to the view before ReadFormLabelsFromResourceFile runs, since that method
        /// writes both labels to it. A null view throws inside the try and the exception is only
        /// logged.
        /// </summary>
        internal Preview m_objPreview = null;
        ClassResourceManager objResourceManager = null;
        private static PreviewPresenter objPreviewPresenter = null;

        /// <summary>
        /// PreviewPresenter
        /// </summary>
        private PreviewPresenter()
        {
        }

        /// <summary>
        /// PreviewPresenter
        /// </summary>
        /// <param name="p_objPreview"></param>
        private PreviewPresenter(Preview p_objPreview)
        {
            m_objPreview = p_objPreview;
        }

        /// <summary>
        /// ReadFormLabelsFromResourceFile
        /// </summary>
        /// <param name="p_strDefaultNamespace"></param>
        /// <param name="p_objAssembly"></param>
        internal void ReadFormLabelsFromResourceFile(string p_strDefaultNamespace, Assembly p_objAssembly)
        {
            try
            {
                // The resource manager is built on the first call and reused, so the namespace and
                // assembly passed on later calls are ignored.
                if (null == objResourceManager)
                    objResourceManager = new ClassResourceManager(p_strDefaultNamespace, p_objAssembly);

                m_objPreview.PreviewLabel = objResourceManager.GetString("PREVIEW_LBL_TITLE", Common.AppSettings.AppLanguage);
                m_objPreview.CloseBtn = objResourceManager.GetString("PREVIEW_BTN_CLOSE", Common.AppSettings.AppLanguage);
            }
            catch (Exception excep)
            {
                Common.LogFile.Error(excep.Message);
                Common.LogFile.Error(excep.StackTrace);
            }
        }

        /// <summary>
        /// GetPresenterInstance
        /// </summary>
        /// <returns></returns>
        internal static PreviewPresenter GetPresenterInstance()
        {
            // Created on first use through the parameterless constructor, so m_objPreview stays
            // null until a caller assigns it.
            if (null == objPreviewPresenter)
                objPreviewPresenter = new PreviewPresenter();

            return objPreviewPresenter;
        }
    }
}
