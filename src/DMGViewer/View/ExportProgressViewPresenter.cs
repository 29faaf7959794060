/*
 * One shared presenter fills the texts of the export progress view from the resources, in the
 * culture named by Common.AppSettings.AppLanguage. The caller must set m_objExprtPrgrsView before
 * reading the labels.
 */
using System;
using System.Reflection;
using SYSLocalLibrary;

namespace TORTEZA.FileSystemUIComponent.View
{
    internal class ExportProgressViewPresenter
    {
        /// <summary>
        /// While this is null, the first assignment below throws and the empty catch swallows it,
        /// so no label is set.
        /// </summary>
        internal ExportProgressView m_objExprtPrgrsView = null;
        ClassResourceManager objResourceManager = null;
        private static ExportProgressViewPresenter objExportProgressViewPresenter = null;

        /// <summary>
        /// ExportProgressViewPresenter
        /// </summary>
        private ExportProgressViewPresenter()
        {
        }

        /// <summary>
        /// Reads the labels of the export progress view from the resources.
        /// </summary>
        /// <param name="p_strDefaultNamespace"></param>
        /// <param name="p_objAssembly"></param>
        internal void ReadFormLabelsFromResourceFile(string p_strDefaultNamespace, Assembly p_objAssembly)
        {
            try
            {
                // Created only on the first call; later calls reuse it even when they pass a
                // different base name or assembly.
                if (null == objResourceManager)
                    objResourceManager = new ClassResourceManager(p_strDefaultNamespace, p_objAssembly);

                // The language is read again on each call. A failure such as an unknown culture
                // name stops at that line, so labels set before it keep their new text and the
                // rest keep their old one.
                m_objExprtPrgrsView.Title = objResourceManager.GetString("EXPORTPROGRESSVIEW_TITLE", Common.AppSettings.AppLanguage);
                m_objExprtPrgrsView.FileName = objResourceManager.GetString("EXPORTPROGRESSVIEW_LABEL_FILENAME", Common.AppSettings.AppLanguage);
                m_objExprtPrgrsView.DestPath = objResourceManager.GetString("EXPORTPROGRESSVIEW_LABEL_DESTPATH", Common.AppSettings.AppLanguage);
                m_objExprtPrgrsView.Progress = objResourceManager.GetString("EXPORTPROGRESSVIEW_LABEL_PROGRESS", Common.AppSettings.AppLanguage);
                m_objExprtPrgrsView.Stop = objResourceManager.GetString("EXPORTPROGRESSVIEW_BUTTON_STOP", Common.AppSettings.AppLanguage);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// GetPresenterInstance
        /// </summary>
        /// <returns></returns>
        internal static ExportProgressViewPresenter GetPresenterInstance()
        {
            // Created on first request; every later call returns the same instance.
            if (null == objExportProgressViewPresenter)
                objExportProgressViewPresenter = new ExportProgressViewPresenter();

            return objExportProgressViewPresenter;
        }
    }
}
