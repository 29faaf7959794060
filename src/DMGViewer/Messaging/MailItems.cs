using System;
using System.Collections.Generic;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// The kind of a mail folder.
    /// </summary>
    public enum FolderType
    {
        Mail
    }

    /// <summary>
    /// The identifier of a mail.
    /// </summary>
    public class MailID
    {
        public string m_strGenericID;
    }

    /// <summary>
    /// The identifier of an attachment of a mail.
    /// </summary>
    public class AttachmentID
    {
        public string m_strAttachmentID;
    }

    /// <summary>
    /// An attachment of a mail.
    /// </summary>
    public class Attachment
    {
        #region Members

        public AttachmentID Attachment_ID;
        public string FileName;
        /// <summary>MIME type of the attachment (for example "image/png").</summary>
        public string ContentType;
        /// <summary>The decoded content of the attachment.</summary>
        public byte[] AsArray { get; set; }

        #endregion
    }

    /// <summary>
    /// A mail read from a mail file: what the preview tabs show.
    /// </summary>
    public class Mail
    {
        #region Members

        public MailID m_objMail_ID;
        public List<Attachment> Attachments = new List<Attachment>();
        /// <summary>The header block of the message as it is in the file.</summary>
        public string Headers;
        public string From;
        public string To;
        public string Cc;
        public string Subject;
        public DateTime Date;
        /// <summary>The plain text body.</summary>
        public string TextBody;
        /// <summary>The HTML body.</summary>
        public string HtmlBody;
        /// <summary>The RTF body, when the mail carries one.</summary>
        public string RtfBody;
        /// <summary>The bytes of the RFC 822 message.</summary>
        public byte[] RawData;

        #endregion
    }
}
