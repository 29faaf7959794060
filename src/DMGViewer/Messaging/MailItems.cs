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
        public AttachmentID Attachment_ID;
        public string FileName;
        public byte[] AsArray { get; set; }
    }

    /// <summary>
    /// A mail read from a mail file.
    /// </summary>
    public class Mail
    {
        public MailID m_objMail_ID;
        public List<Attachment> Attachments = new List<Attachment>();
    }
}
