using System;
using System.IO;
using System.Windows.Forms;

namespace GalneVan.Tools
{
    /// <summary>
    /// The buttons an alert offers.
    /// </summary>
    public enum Choice
    {
        OK,
        Ok = OK,
        YesNo
    }

    /// <summary>
    /// The icon an alert shows.
    /// </summary>
    public enum IconType
    {
        Information,
        Warning,
        SYS_ICON_WARNING = Warning,
        Question,
        Error,
        Success = Information
    }

    /// <summary>
    /// The prerequisites the application asks to be checked.
    /// </summary>
    public class Requisite
    {
        /// <summary>
        /// Whether the application must be able to create its working folders.
        /// </summary>
        public bool AccessToFileSystem;
    }

    /// <summary>
    /// Alerts and checks shared by the views of the framework.
    /// </summary>
    public static class SysUtil
    {
        #region Alerts

        /// <summary>
        /// Shows an information alert.
        /// </summary>
        public static DialogResult ShowAlert(string p_strCaption, string p_strMessage)
        {
            return ShowAlert(p_strCaption, p_strMessage, Choice.OK, IconType.Information);
        }

        /// <summary>
        /// Shows an alert of the given product of a company.
        /// </summary>
        public static DialogResult ShowAlert(string p_strCompany, string p_strProduct, string p_strMessage, Choice p_objChoice, IconType p_objIcon)
        {
            return ShowAlert(p_strCompany + " " + p_strProduct, p_strMessage, p_objChoice, p_objIcon);
        }

        /// <summary>
        /// Shows an alert and returns the user's answer.
        /// </summary>
        public static DialogResult ShowAlert(string p_strCaption, string p_strMessage, Choice p_objChoice, IconType p_objIcon)
        {
            MessageBoxIcon l_objIcon = MessageBoxIcon.Information;
            if (p_objIcon == IconType.Warning)
                l_objIcon = MessageBoxIcon.Warning;
            else if (p_objIcon == IconType.Question)
                l_objIcon = MessageBoxIcon.Question;
            else if (p_objIcon == IconType.Error)
                l_objIcon = MessageBoxIcon.Error;
            return MessageBox.Show(p_strMessage, p_strCaption, p_objChoice == Choice.YesNo ? MessageBoxButtons.YesNo : MessageBoxButtons.OK, l_objIcon);
        }

        /// <summary>
        /// Shows the about box of the product.
        /// </summary>
        public static void ShowAboutUs(string p_strCompany, string p_strTitle, string p_strVersionSequence, string p_strWebsite)
        {
            ShowAlert(p_strTitle, p_strTitle + Environment.NewLine + "Version " + p_strVersionSequence + Environment.NewLine + "Copyright " + p_strCompany + Environment.NewLine + p_strWebsite);
        }

        #endregion

        #region Prerequisites

        /// <summary>
        /// Checks the prerequisites asked for and alerts on a failure; when the check is not the silent one of the start, a success is reported too.
        /// </summary>
        /// <param name="p_objRequisite">The prerequisites to check.</param>
        /// <param name="p_blSilentOnSuccess">True at the start: only a failure is reported.</param>
        public static void CheckPrerequisite(Requisite p_objRequisite, bool p_blSilentOnSuccess)
        {
            string l_strFailure = null;
            if (p_objRequisite.AccessToFileSystem)
            {
                string l_strAppPath = Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location);
                foreach (string l_strFolder in new string[] { "Previews", "Tmp", "Out" })
                {
                    try
                    {
                        string l_strPath = Path.Combine(l_strAppPath, l_strFolder);
                        bool l_blExisted = Directory.Exists(l_strPath);
                        Directory.CreateDirectory(l_strPath);
                        if (!l_blExisted)
                            Directory.Delete(l_strPath);
                    }
                    catch (Exception eX)
                    {
                        l_strFailure = "The application cannot create its folder " + l_strFolder + ": " + eX.Message;
                        break;
                    }
                }
            }
            if (null != l_strFailure)
                ShowAlert("Prerequisites", l_strFailure, Choice.OK, IconType.Error);
            else if (!p_blSilentOnSuccess)
                ShowAlert("Prerequisites", "All prerequisites are met.", Choice.OK, IconType.Information);
        }

        #endregion
    }
}
