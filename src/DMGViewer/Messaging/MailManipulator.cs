using System;
using System.IO;
using System.Text;
using MimeKit;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;
using Mail = TORTEZA.SysMessagingItems.Mail;
using Attachment = TORTEZA.SysMessagingItems.Attachment;

namespace TORTEZA.MailExaminerCommon
{
    /// <summary>
    /// Which attachments are left out when a mail is read.
    /// </summary>
    public class AttachFilterOptions
    {
        /// <summary>Leaves out every attachment.</summary>
        public bool ExcludeAll;
        /// <summary>Leaves out the attachments carried inline (parts embedded in the body, such as pictures).</summary>
        public bool ExcludeSpecific;
    }
}

namespace TORTEZA.MessagingHelper
{
    /// <summary>
    /// Reads a mail file (.eml, or Apple Mail's .emlx) into a Mail; the MIME parsing is MimeKit's.
    /// </summary>
    public class MailManipulator
    {
        #region Members

        /// <summary>The mail read; created with the manipulator so that callers may set its id first.</summary>
        public Mail m_objMail = new Mail();

        #endregion

        #region MailHeaderPropertiesMapping

        /// <summary>
        /// Reads the mail file at the given path into m_objMail: headers, text, HTML and RTF bodies, attachments.
        /// An .emlx file is a line with the byte count of the message, the RFC 822 message, then an Apple plist.
        /// </summary>
        /// <param name="p_strFilePath">Path of the .eml or .emlx file.</param>
        /// <param name="p_strFolderPath">Folder of the mail in its mailbox (empty for a single file).</param>
        /// <param name="p_strName">Name of the mailbox (empty for a single file).</param>
        /// <param name="p_objAttachFilter">Which attachments are left out.</param>
        public void MailHeaderPropertiesMapping(string p_strFilePath, string p_strFolderPath, string p_strName, AttachFilterOptions p_objAttachFilter)
        {
            byte[] l_arrData = null;
            int l_intStart = 0;
            int l_intLength = 0;
            int l_intEndOfLine = 0;
            int l_intCount = 0;
            MimeMessage l_objMessage = null;
            Attachment l_objAttachment = null;

            try
            {
                l_arrData = File.ReadAllBytes(p_strFilePath);
                l_intLength = l_arrData.Length;

                // .emlx: the first line holds only the byte count of the message
                l_intEndOfLine = Array.IndexOf(l_arrData, (byte)'\n');
                if (l_intEndOfLine > 0 && int.TryParse(Encoding.ASCII.GetString(l_arrData, 0, l_intEndOfLine).Trim(), out l_intCount))
                {
                    l_intStart = l_intEndOfLine + 1;
                    l_intLength = Math.Min(l_intCount, l_arrData.Length - l_intStart);
                }

                m_objMail.RawData = new byte[l_intLength];
                Array.Copy(l_arrData, l_intStart, m_objMail.RawData, 0, l_intLength);
                m_objMail.Headers = ReadHeaderBlock(m_objMail.RawData);

                l_objMessage = MimeMessage.Load(new MemoryStream(m_objMail.RawData));
                m_objMail.From = l_objMessage.From.ToString();
                m_objMail.To = l_objMessage.To.ToString();
                m_objMail.Cc = l_objMessage.Cc.ToString();
                m_objMail.Subject = l_objMessage.Subject;
                m_objMail.Date = l_objMessage.Date.LocalDateTime;
                m_objMail.TextBody = l_objMessage.TextBody;
                m_objMail.HtmlBody = l_objMessage.HtmlBody;

                foreach (MimeEntity l_objEntity in l_objMessage.BodyParts)
                {
                    TextPart l_objText = l_objEntity as TextPart;
                    if (null != l_objText && !l_objText.IsAttachment && l_objText.ContentType.IsMimeType("text", "rtf") && null == m_objMail.RtfBody)
                    {
                        m_objMail.RtfBody = l_objText.Text;
                        continue;
                    }

                    if (null != p_objAttachFilter && p_objAttachFilter.ExcludeAll)
                        continue;
                    if (!l_objEntity.IsAttachment && (null == l_objEntity.ContentDisposition || null == l_objEntity.ContentDisposition.FileName))
                        continue;
                    if (!l_objEntity.IsAttachment && null != p_objAttachFilter && p_objAttachFilter.ExcludeSpecific)
                        continue;

                    l_objAttachment = new Attachment();
                    l_objAttachment.Attachment_ID = new AttachmentID();
                    l_objAttachment.Attachment_ID.m_strAttachmentID = m_objMail.Attachments.Count.ToString();
                    l_objAttachment.ContentType = l_objEntity.ContentType.MimeType;
                    l_objAttachment.AsArray = ReadContent(l_objEntity);
                    if (l_objEntity is MessagePart)
                        l_objAttachment.FileName = ((MessagePart)l_objEntity).Message.Subject + ".eml";
                    else
                        l_objAttachment.FileName = ((MimePart)l_objEntity).FileName;
                    if (string.IsNullOrEmpty(l_objAttachment.FileName))
                        l_objAttachment.FileName = "Attachment" + l_objAttachment.Attachment_ID.m_strAttachmentID;
                    m_objMail.Attachments.Add(l_objAttachment);
                }
            }
            catch (Exception l_objException)
            {
                TORTEZA.FileSystemUIComponent.Common.LogFile.Error(l_objException.Message);
                TORTEZA.FileSystemUIComponent.Common.LogFile.Error(l_objException.StackTrace);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Returns the header block of a message: its text up to the first empty line.
        /// </summary>
        private string ReadHeaderBlock(byte[] p_arrMessage)
        {
            string strMessage = Encoding.UTF8.GetString(p_arrMessage);
            int l_intEnd = strMessage.IndexOf("\r\n\r\n", StringComparison.Ordinal);
            if (l_intEnd < 0)
                l_intEnd = strMessage.IndexOf("\n\n", StringComparison.Ordinal);
            return l_intEnd < 0 ? strMessage : strMessage.Substring(0, l_intEnd);
        }

        /// <summary>
        /// Returns the decoded content of an attachment part (an attached mail as its RFC 822 bytes).
        /// </summary>
        private byte[] ReadContent(MimeEntity p_objEntity)
        {
            using (MemoryStream l_objStream = new MemoryStream())
            {
                if (p_objEntity is MessagePart)
                    ((MessagePart)p_objEntity).Message.WriteTo(l_objStream);
                else if (null != ((MimePart)p_objEntity).Content)
                    ((MimePart)p_objEntity).Content.DecodeTo(l_objStream);
                return l_objStream.ToArray();
            }
        }

        #endregion
    }
}
