using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using GalneVan.Widgets.SysMVPCommon;
using TORTEZA.SysMessagingItems;

namespace GalneVan.Widgets.SysMessagingPreviewList.TabControls
{
    /// <summary>
    /// Base of the preview tab controls: the views a control shows and how it asks for items.
    /// </summary>
    public class SysPreviewTabControl : UserControl
    {
        /// <summary>
        /// Asks the owner for the item of the given identifier.
        /// </summary>
        public delegate object RequestItem(object p_itemID);

        /// <summary>
        /// Which views the control shows.
        /// </summary>
        public class TabsVisibilityDetails
        {
            public bool AttachmentPropertiesView, AttachmentView, HexView, MailPropertiesView, HTMLView, MessageHeaderView, NormalMailView, RTFView,
                CalendarPropertiesView, CalendarView, CommentsView, ContactPropertyView, ContactView, EmailHopView, ImportanceView, MIMEView, HierarchicalView;
        }

        /// <summary>
        /// The folder previews are written to.
        /// </summary>
        public static string PreviewFolderPath { get; set; }

        /// <summary>
        /// The folder of the application's output.
        /// </summary>
        public static string AppDestinationPath { get; set; }
    }

    /// <summary>
    /// Shows a mail in tabs: normal mail, message header, HTML, RTF, hex, mail properties,
    /// attachments and their properties (each tab when TabsVisibility asks for it).
    /// </summary>
    public class SysMailPreviewTabControl : SysPreviewTabControl
    {
        #region Members

        private const string CLASS_NAME = "SysMailPreviewTabControl";
        private TabControl m_objTabs;
        private ListView m_lstAttachments;
        private ListView m_lstAttachmentProperties;

        #endregion

        #region Properties

        public bool IsBusy { get; set; }
        public bool IsDisplayed { get; set; }
        public bool ShowAttachmentView { get; set; }
        public bool ShowCommentsView { get; set; }
        public bool ShowHexView { get; set; }
        public bool ShowHTMLView { get; set; }
        public bool ShowMailPropertiesView { get; set; }
        public bool ShowMessageHeaderView { get; set; }
        public bool ShowMIMEView { get; set; }
        public bool ShowNormalMailView { get; set; }
        public bool ShowRTFView { get; set; }
        public Orientation SplitterOrientation { get; set; }
        public TabsVisibilityDetails TabsVisibility { get; set; }
        public object ViewContainer { get; set; }
        public object ViewParent { get; set; }

        #endregion

        #region Events

        /// <summary>
        /// Raised to fetch an attachment: the argument is its AttachmentID, the answer the Attachment.
        /// </summary>
        public event RequestItem OnRequestItem;

        #endregion

        #region Constructor

        public SysMailPreviewTabControl()
        {
            m_objTabs = new TabControl();
            m_objTabs.Name = "tbcMail";
            m_objTabs.Dock = DockStyle.Fill;
            Controls.Add(m_objTabs);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows the given mail, one tab per view that TabsVisibility switches on.
        /// </summary>
        public void SetObjectToView(object p_objToView)
        {
            Mail l_objMail = p_objToView as Mail;
            // A null TabsVisibility turns every view off. A mail then gets no tabs but still
            // counts as displayed.
            TabsVisibilityDetails l_objVisibility = TabsVisibility ?? new TabsVisibilityDetails();
            StringBuilder strNormal = null;

            try
            {
                // Disposing a page also removes it from the collection, so the loop ends when
                // every page and its view are disposed. A plain Clear would leave them undisposed.
                while (m_objTabs.TabPages.Count > 0)
                    m_objTabs.TabPages[0].Dispose();
                m_objTabs.TabPages.Clear();
                // With no Mail the control is left empty and IsDisplayed is not changed.
                if (null == l_objMail)
                    return;

                if (l_objVisibility.NormalMailView)
                {
                    strNormal = new StringBuilder();
                    strNormal.Append("From: ").Append(l_objMail.From).Append("\r\n");
                    strNormal.Append("To: ").Append(l_objMail.To).Append("\r\n");
                    strNormal.Append("Cc: ").Append(l_objMail.Cc).Append("\r\n");
                    strNormal.Append("Subject: ").Append(l_objMail.Subject).Append("\r\n");
                    strNormal.Append("Date: ").Append(l_objMail.Date.ToString()).Append("\r\n\r\n");
                    strNormal.Append(l_objMail.TextBody);
                    AddPage("Mail", CreateTextBox("txtNormalMail", strNormal.ToString()));
                }
                if (l_objVisibility.MessageHeaderView)
                    AddPage("Message Header", CreateTextBox("txtMessageHeader", l_objMail.Headers));
                if (l_objVisibility.HTMLView)
                {
                    WebBrowser l_objBrowser = new WebBrowser();
                    l_objBrowser.Name = "wbHTML";
                    l_objBrowser.AllowNavigation = false;
                    l_objBrowser.ScriptErrorsSuppressed = true;
                    AddPage("HTML", l_objBrowser);
                    // A null HTML body shows an empty page.
                    l_objBrowser.DocumentText = l_objMail.HtmlBody ?? string.Empty;
                }
                if (l_objVisibility.RTFView)
                {
                    RichTextBox l_objRtf = new RichTextBox();
                    l_objRtf.Name = "rtbRTF";
                    l_objRtf.ReadOnly = true;
                    AddPage("RTF", l_objRtf);
                    // An empty or null RTF body leaves the box blank instead of being assigned.
                    if (!string.IsNullOrEmpty(l_objMail.RtfBody))
                        l_objRtf.Rtf = l_objMail.RtfBody;
                }
                if (l_objVisibility.HexView)
                    AddPage("Hex", CreateTextBox("txtHex", ToHex(l_objMail.RawData)));
                if (l_objVisibility.MailPropertiesView)
                {
                    ListView l_lstProperties = CreateListView("lvMailProperties", "Property", "Value");
                    l_lstProperties.Items.Add(new ListViewItem(new string[] { "Subject", l_objMail.Subject }));
                    l_lstProperties.Items.Add(new ListViewItem(new string[] { "From", l_objMail.From }));
                    l_lstProperties.Items.Add(new ListViewItem(new string[] { "To", l_objMail.To }));
                    l_lstProperties.Items.Add(new ListViewItem(new string[] { "Cc", l_objMail.Cc }));
                    l_lstProperties.Items.Add(new ListViewItem(new string[] { "Date", l_objMail.Date.ToString() }));
                    // Size is the length of RawData in bytes, or 0 when there is none.
                    l_lstProperties.Items.Add(new ListViewItem(new string[] { "Size", null == l_objMail.RawData ? "0" : l_objMail.RawData.Length.ToString() }));
                    l_lstProperties.Items.Add(new ListViewItem(new string[] { "Attachments", l_objMail.Attachments.Count.ToString() }));
                    AddPage("Mail Properties", l_lstProperties);
                }
                if (l_objVisibility.AttachmentView)
                {
                    // A new list and new handlers are made on every call, and the field always
                    // points at the latest one.
                    m_lstAttachments = CreateListView("lvAttachments", "Name", "Size");
                    foreach (Attachment l_objAttachment in l_objMail.Attachments)
                    {
                        ListViewItem l_objItem = new ListViewItem(new string[] { l_objAttachment.FileName, null == l_objAttachment.AsArray ? "0" : l_objAttachment.AsArray.Length.ToString() });
                        // The Tag carries the attachment's identifier. The double-click handler
                        // casts it back to AttachmentID, and the selection handler passes it to
                        // OnRequestItem.
                        l_objItem.Tag = l_objAttachment.Attachment_ID;
                        m_lstAttachments.Items.Add(l_objItem);
                    }
                    m_lstAttachments.SelectedIndexChanged += new EventHandler(m_lstAttachments_SelectedIndexChanged);
                    m_lstAttachments.DoubleClick += new EventHandler(m_lstAttachments_DoubleClick);
                    AddPage("Attachments", m_lstAttachments);
                }
                if (l_objVisibility.AttachmentPropertiesView)
                {
                    m_lstAttachmentProperties = CreateListView("lvAttachmentProperties", "Property", "Value");
                    AddPage("Attachment Properties", m_lstAttachmentProperties);
                }
                IsDisplayed = true;
            }
            catch (Exception l_objException)
            {
                // Any failure while building the views lands here. The tabs added before it stay,
                // later ones are not added, and IsDisplayed keeps its earlier value.
                MainUserControl.LogError(CLASS_NAME, "SetObjectToView", l_objException);
            }
        }

        /// <summary>
        /// Fetches an attachment through OnRequestItem and writes its bytes under PreviewFolderPath.
        /// </summary>
        /// <param name="p_objAttachmentID">Id of the attachment.</param>
        /// <returns>The path written, or null.</returns>
        internal string SaveAttachment(AttachmentID p_objAttachmentID)
        {
            Attachment l_objAttachment = null;
            string strPath = null;

            try
            {
                if (null != OnRequestItem)
                    l_objAttachment = OnRequestItem(p_objAttachmentID) as Attachment;
                // Null is returned when no handler is attached, when the handler's answer is not
                // an Attachment, or when the attachment holds no bytes.
                if (null == l_objAttachment || null == l_objAttachment.AsArray)
                    return null;
                // GetFileName drops any directory part of the attachment's name, so the file goes
                // straight into PreviewFolderPath. A later attachment with the same name
                // overwrites it. A null FileName makes Combine throw, and the catch turns that
                // into null.
                strPath = Path.Combine(PreviewFolderPath, Path.GetFileName(l_objAttachment.FileName));
                File.WriteAllBytes(strPath, l_objAttachment.AsArray);
            }
            catch (Exception l_objException)
            {
                MainUserControl.LogError(CLASS_NAME, "SaveAttachment", l_objException);
                strPath = null;
            }
            return strPath;
        }

        #endregion

        #region Event handlers

        private void m_lstAttachments_DoubleClick(object sender, EventArgs e)
        {
            string strPath = null;

            try
            {
                if (m_lstAttachments.SelectedItems.Count == 0)
                    return;
                strPath = SaveAttachment((AttachmentID)m_lstAttachments.SelectedItems[0].Tag);
                if (null != strPath)
                    Process.Start(strPath);
            }
            catch (Exception l_objException)
            {
                MainUserControl.LogError(CLASS_NAME, "m_lstAttachments_DoubleClick", l_objException);
            }
        }

        private void m_lstAttachments_SelectedIndexChanged(object sender, EventArgs e)
        {
            Attachment l_objAttachment = null;

            try
            {
                // Returns when no attachment-properties list was made, so selecting an attachment
                // then does nothing.
                if (null == m_lstAttachmentProperties)
                    return;
                // Cleared before the checks below, so clearing the selection also empties the
                // properties.
                m_lstAttachmentProperties.Items.Clear();
                if (m_lstAttachments.SelectedItems.Count == 0 || null == OnRequestItem)
                    return;
                l_objAttachment = OnRequestItem(m_lstAttachments.SelectedItems[0].Tag) as Attachment;
                if (null == l_objAttachment)
                    return;
                m_lstAttachmentProperties.Items.Add(new ListViewItem(new string[] { "File Name", l_objAttachment.FileName }));
                m_lstAttachmentProperties.Items.Add(new ListViewItem(new string[] { "Content Type", l_objAttachment.ContentType }));
                m_lstAttachmentProperties.Items.Add(new ListViewItem(new string[] { "Size", null == l_objAttachment.AsArray ? "0" : l_objAttachment.AsArray.Length.ToString() }));
            }
            catch (Exception l_objException)
            {
                MainUserControl.LogError(CLASS_NAME, "m_lstAttachments_SelectedIndexChanged", l_objException);
            }
        }

        #endregion

        #region Private methods

        private void AddPage(string p_strText, Control p_objView)
        {
            TabPage l_objPage = new TabPage(p_strText);
            p_objView.Dock = DockStyle.Fill;
            l_objPage.Controls.Add(p_objView);
            m_objTabs.TabPages.Add(l_objPage);
        }

        private TextBox CreateTextBox(string p_strName, string p_strText)
        {
            TextBox l_objText = new TextBox();
            l_objText.Name = p_strName;
            l_objText.Multiline = true;
            l_objText.ReadOnly = true;
            l_objText.ScrollBars = ScrollBars.Both;
            // A monospace font keeps the hex dump's columns aligned.
            l_objText.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9F);
            l_objText.Text = p_strText;
            return l_objText;
        }

        private ListView CreateListView(string p_strName, string p_strFirstColumn, string p_strSecondColumn)
        {
            ListView l_objList = new ListView();
            l_objList.Name = p_strName;
            l_objList.View = View.Details;
            l_objList.FullRowSelect = true;
            // Single selection, because the handlers only ever read SelectedItems[0].
            l_objList.MultiSelect = false;
            l_objList.Columns.Add(p_strFirstColumn, 200);
            l_objList.Columns.Add(p_strSecondColumn, 400);
            return l_objList;
        }

        /// <summary>
        /// Returns a hex dump: offset, 16 bytes in hex, the same bytes as text.
        /// </summary>
        private string ToHex(byte[] p_arrData)
        {
            StringBuilder strHex = new StringBuilder();
            if (null == p_arrData)
                return string.Empty;
            for (int l_intOffset = 0; l_intOffset < p_arrData.Length; l_intOffset += 16)
            {
                strHex.Append(l_intOffset.ToString("X8")).Append("  ");
                for (int l_intIndex = 0; l_intIndex < 16; l_intIndex++)
                    strHex.Append(l_intOffset + l_intIndex < p_arrData.Length ? p_arrData[l_intOffset + l_intIndex].ToString("X2") + " " : "   ");
                strHex.Append(' ');
                // The text column stops at the last byte and is not padded.
                for (int l_intIndex = 0; l_intIndex < 16 && l_intOffset + l_intIndex < p_arrData.Length; l_intIndex++)
                {
                    byte l_bytValue = p_arrData[l_intOffset + l_intIndex];
                    strHex.Append(l_bytValue >= 32 && l_bytValue < 127 ? (char)l_bytValue : '.');
                }
                strHex.Append("\r\n");
            }
            return strHex.ToString();
        }

        #endregion
    }
}
