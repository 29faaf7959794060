using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.MailExaminerCommon
{
    /// <summary>
    /// Which attachments are left out when a mail is read.
    /// </summary>
    public class AttachFilterOptions
    {
        public bool ExcludeAll;
        public bool ExcludeSpecific;
    }
}

namespace TORTEZA.MessagingHelper
{
    /// <summary>
    /// Reads a mail file into a Mail.
    /// </summary>
    public class MailManipulator
    {
        public Mail m_objMail;

        /// <summary>
        /// Reads the mail file at the given path into m_objMail.
        /// </summary>
        public void MailHeaderPropertiesMapping(string p_strFilePath, string p_strFolderPath, string p_strName, AttachFilterOptions p_objAttachFilter)
        {
            m_objMail = new Mail();
        }
    }
}
