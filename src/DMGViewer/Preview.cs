/*
 * A borderless window that previews either a mail item in a tabbed mail viewer or a file from
 * disk. The file is shown as a stretched image, as an XML document in the browser, or as
 * HTML-encoded text. The image box, mail tab control and browser all fill the middle panel.
 * ShowMail and ShowPreview hide every view first and then reveal the one they need, so only one is
 * visible at a time. Construction builds the layout, sets which mail tabs show, creates a Previews
 * folder beside the executing assembly for the tab control, and registers the form with the shared
 * presenter. Attachment requests from the tab control are resolved against the mail last passed to
 * ShowMail.
 */
using System;
using System.Windows.Forms;
using GalneVan.Tools.SysPictureBox;
using GalneVan.Tools.SysTableLayout;
using GalneVan.Widgets.SysMessagingPreviewList.TabControls;
using TORTEZA.SysMessagingItems;
using System.IO;
using System.Reflection;

namespace TORTEZA.FileSystemUIComponent
{
    /// <summary>
    /// Preview of the Selected File available from UI
    /// </summary>
    public class Preview : Form
    {
        /// <summary>
        /// The constructor sets this to null, so Dispose only reaches base.Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private GalneVan.Tools.SysPanel.SysPanel pnlTop;
        private GalneVan.Tools.SysPanel.SysPanel pnlBottom;
        private GalneVan.Tools.SysButton.SysButton btnClose;
        private System.Windows.Forms.PictureBox pctrbxIcon;
        private GalneVan.Tools.SysButton.SysLabel lblPreview;
        private SysTableLayoutPanel sysTableLayoutPanelMain;
        private GalneVan.Tools.SysPanel.SysPanel pnlMiddle;
        private SysMailPreviewTabControl tbcntrlMailTabCntrl;
        private SysPictureBox picbxImage;
        /// <summary>
        /// Mail last shown; attachment lookups search its Attachments list.
        /// </summary>
        private Mail m_objMail;
        /// <summary>
        /// Created in the constructor rather than in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.WebBrowser m_objBrowser;
        private PreviewPresenter m_objPresenter;
        private SysPreviewTabControl.TabsVisibilityDetails m_objTabs;
        /// <summary>
        /// Child controls are disposed by the base Form; only the components container is handled
        /// here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Three-row table: a fixed 29-pixel title row, a filling middle row and a fixed 31-pixel
        /// button row. The title panel is Movable, which lets the borderless form be dragged.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Preview));
            this.sysTableLayoutPanelMain = new SysTableLayoutPanel();
            this.pnlTop = new GalneVan.Tools.SysPanel.SysPanel();
            this.pctrbxIcon = new System.Windows.Forms.PictureBox();
            this.lblPreview = new GalneVan.Tools.SysButton.SysLabel();
            this.pnlBottom = new GalneVan.Tools.SysPanel.SysPanel();
            this.btnClose = new GalneVan.Tools.SysButton.SysButton();
            this.pnlMiddle = new GalneVan.Tools.SysPanel.SysPanel();
            this.picbxImage = new SysPictureBox();
            this.tbcntrlMailTabCntrl = new SysMailPreviewTabControl();
            this.sysTableLayoutPanelMain.SuspendLayout();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctrbxIcon)).BeginInit();
            this.pnlBottom.SuspendLayout();
            this.pnlMiddle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbxImage)).BeginInit();
            this.SuspendLayout();
            // 
            // sysTableLayoutPanelMain
            // 
            this.sysTableLayoutPanelMain.ColumnCount = 1;
            this.sysTableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.sysTableLayoutPanelMain.Controls.Add(this.pnlTop, 0, 0);
            this.sysTableLayoutPanelMain.Controls.Add(this.pnlBottom, 0, 2);
            this.sysTableLayoutPanelMain.Controls.Add(this.pnlMiddle, 0, 1);
            this.sysTableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysTableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this.sysTableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
            this.sysTableLayoutPanelMain.Name = "sysTableLayoutPanelMain";
            this.sysTableLayoutPanelMain.RowCount = 3;
            this.sysTableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.sysTableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.sysTableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.sysTableLayoutPanelMain.Size = new System.Drawing.Size(812, 487);
            this.sysTableLayoutPanelMain.TabIndex = 0;
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = System.Drawing.Color.Transparent;
            this.pnlTop.BackgroundImage = global::TORTEZA.FileSystemUIComponent.Properties.Resources.TitleBack;
            this.pnlTop.Controls.Add(this.pctrbxIcon);
            this.pnlTop.Controls.Add(this.lblPreview);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTop.DoubleBuffer = false;
            this.pnlTop.IsCurledEdge = false;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Margin = new System.Windows.Forms.Padding(0);
            this.pnlTop.Movable = true;
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.BorderColor.Default;
            this.pnlTop.Size = new System.Drawing.Size(812, 29);
            this.pnlTop.TabIndex = 0;
            // 
            // pctrbxIcon
            // 
            this.pctrbxIcon.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pctrbxIcon.BackColor = System.Drawing.Color.Transparent;
            this.pctrbxIcon.Image = ((System.Drawing.Image)(resources.GetObject("pctrbxIcon.Image")));
            this.pctrbxIcon.Location = new System.Drawing.Point(7, 8);
            this.pctrbxIcon.Margin = new System.Windows.Forms.Padding(0);
            this.pctrbxIcon.Name = "pctrbxIcon";
            this.pctrbxIcon.Size = new System.Drawing.Size(15, 15);
            this.pctrbxIcon.TabIndex = 73;
            this.pctrbxIcon.TabStop = false;
            // 
            // lblPreview
            // 
            this.lblPreview.AutoSize = true;
            this.lblPreview.BackColor = System.Drawing.Color.Transparent;
            this.lblPreview.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPreview.ForeColor = System.Drawing.Color.White;
            this.lblPreview.Location = new System.Drawing.Point(23, 7);
            this.lblPreview.Movable = true;
            this.lblPreview.Name = "lblPreview";
            this.lblPreview.Size = new System.Drawing.Size(53, 15);
            this.lblPreview.TabIndex = 72;
            this.lblPreview.Text = "Preview";
            // 
            // pnlBottom
            // 
            this.pnlBottom.BackColor = System.Drawing.Color.Transparent;
            this.pnlBottom.BackgroundImage = global::TORTEZA.FileSystemUIComponent.Properties.Resources.back3;
            this.pnlBottom.Controls.Add(this.btnClose);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBottom.DoubleBuffer = false;
            this.pnlBottom.IsCurledEdge = false;
            this.pnlBottom.Location = new System.Drawing.Point(0, 456);
            this.pnlBottom.Margin = new System.Windows.Forms.Padding(0);
            this.pnlBottom.Movable = false;
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.BorderColor.Default;
            this.pnlBottom.Size = new System.Drawing.Size(812, 31);
            this.pnlBottom.TabIndex = 1;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.Location = new System.Drawing.Point(725, 4);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.UseCompatibleTextRendering = true;
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // pnlMiddle
            // 
            this.pnlMiddle.BackColor = System.Drawing.Color.White;
            this.pnlMiddle.Controls.Add(this.picbxImage);
            this.pnlMiddle.Controls.Add(this.tbcntrlMailTabCntrl);
            this.pnlMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMiddle.DoubleBuffer = false;
            this.pnlMiddle.IsCurledEdge = false;
            this.pnlMiddle.Location = new System.Drawing.Point(0, 29);
            this.pnlMiddle.Margin = new System.Windows.Forms.Padding(0);
            this.pnlMiddle.Movable = false;
            this.pnlMiddle.Name = "pnlMiddle";
            this.pnlMiddle.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.BorderColor.Default;
            this.pnlMiddle.Size = new System.Drawing.Size(812, 427);
            this.pnlMiddle.TabIndex = 2;
            // 
            // picbxImage
            // 
            this.picbxImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picbxImage.Location = new System.Drawing.Point(0, 0);
            this.picbxImage.Margin = new System.Windows.Forms.Padding(0);
            this.picbxImage.Name = "picbxImage";
            this.picbxImage.Size = new System.Drawing.Size(812, 427);
            this.picbxImage.TabIndex = 1;
            this.picbxImage.TabStop = false;
            // 
            // tbcntrlMailTabCntrl
            // 
            this.tbcntrlMailTabCntrl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tbcntrlMailTabCntrl.BackColor = System.Drawing.Color.Transparent;
            this.tbcntrlMailTabCntrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbcntrlMailTabCntrl.IsBusy = false;
            this.tbcntrlMailTabCntrl.IsDisplayed = false;
            this.tbcntrlMailTabCntrl.Location = new System.Drawing.Point(0, 0);
            this.tbcntrlMailTabCntrl.Margin = new System.Windows.Forms.Padding(0);
            this.tbcntrlMailTabCntrl.Name = "tbcntrlMailTabCntrl";
            this.tbcntrlMailTabCntrl.ShowAttachmentView = false;
            this.tbcntrlMailTabCntrl.ShowCommentsView = false;
            this.tbcntrlMailTabCntrl.ShowHexView = false;
            this.tbcntrlMailTabCntrl.ShowHTMLView = false;
            this.tbcntrlMailTabCntrl.ShowMailPropertiesView = false;
            this.tbcntrlMailTabCntrl.ShowMessageHeaderView = false;
            this.tbcntrlMailTabCntrl.ShowMIMEView = false;
            this.tbcntrlMailTabCntrl.ShowNormalMailView = false;
            this.tbcntrlMailTabCntrl.ShowRTFView = false;
            this.tbcntrlMailTabCntrl.Size = new System.Drawing.Size(812, 427);
            this.tbcntrlMailTabCntrl.SplitterOrientation = System.Windows.Forms.Orientation.Vertical;
            this.tbcntrlMailTabCntrl.TabIndex = 0;
            this.tbcntrlMailTabCntrl.TabsVisibility = null;
            this.tbcntrlMailTabCntrl.ViewContainer = null;
            this.tbcntrlMailTabCntrl.ViewParent = null;
            // 
            // Preview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(812, 487);
            this.Controls.Add(this.sysTableLayoutPanelMain);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Preview";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Preview";
            this.sysTableLayoutPanelMain.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctrbxIcon)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            this.pnlMiddle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picbxImage)).EndInit();
            this.ResumeLayout(false);

        }

        public Preview()
        {
            components = null;
            InitializeComponent();
            // Docked to fill and hidden, so it overlaps the image box and tab control; visibility
            // alone picks the view.
            this.m_objBrowser = new System.Windows.Forms.WebBrowser();
            this.pnlMiddle.Controls.Add(this.m_objBrowser);
            this.m_objBrowser.Dock = DockStyle.Fill;
            this.m_objBrowser.Visible = false;
            this.picbxImage.Visible = false;
            //Initialize Mail Control
            InitializeMailCntrl();
            // Round-tripping through Uri and LocalPath gives the local file-system form of the
            // combined path.
            string assemblyFolderPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string appDestinationPath = Path.Combine(assemblyFolderPath, "Previews");
            Uri appDestFolderPath = new Uri(appDestinationPath);
            appDestinationPath = appDestFolderPath.LocalPath;
            if (!Directory.Exists(appDestinationPath))
                Directory.CreateDirectory(appDestinationPath);
            // These are static, so the folder applies to every preview tab control in the process.
            SysPreviewTabControl.PreviewFolderPath = appDestinationPath;
            SysPreviewTabControl.AppDestinationPath = appDestinationPath;
            m_objPresenter = PreviewPresenter.GetPresenterInstance();
            m_objPresenter.m_objPreview = this;
            // Resource base name is the form's namespace plus ".FileSystemUIComponent".
            m_objPresenter.ReadFormLabelsFromResourceFile(this.GetType().Namespace + ".FileSystemUIComponent", typeof(FileSystemUIComponent).Assembly);
        }

        /// <summary>
        /// Runs from the constructor and on every ShowMail. Removing the handler before adding it
        /// keeps exactly one subscription however often this runs. A fresh visibility object
        /// enables eight mail tabs and disables nine calendar, contact and other tabs.
        /// </summary>
        private void InitializeMailCntrl()
        {
            tbcntrlMailTabCntrl.OnRequestItem -= new SysPreviewTabControl.RequestItem(tbcntrlMailTabCntrl_OnRequestItem);
            tbcntrlMailTabCntrl.OnRequestItem += new SysPreviewTabControl.RequestItem(tbcntrlMailTabCntrl_OnRequestItem);
            m_objTabs = new SysPreviewTabControl.TabsVisibilityDetails();
            m_objTabs.AttachmentPropertiesView = true;
            m_objTabs.AttachmentView = true;
            m_objTabs.HexView = true;
            m_objTabs.MailPropertiesView = true;
            m_objTabs.HTMLView = true;
            m_objTabs.MessageHeaderView = true;
            m_objTabs.NormalMailView = true;
            m_objTabs.RTFView = true;
            m_objTabs.CalendarPropertiesView = false;
            m_objTabs.CalendarView = false;
            m_objTabs.CommentsView = false;
            m_objTabs.ContactPropertyView = false;
            m_objTabs.ContactView = false;
            m_objTabs.EmailHopView = false;
            m_objTabs.ImportanceView = false;
            m_objTabs.MIMEView = false;
            m_objTabs.HierarchicalView = false;
            tbcntrlMailTabCntrl.TabsVisibility = m_objTabs;
        }

        /// <summary>
        /// Write-only label setters used to localise the form's text.
        /// </summary>
        internal string CloseBtn
        {
            set { btnClose.Text = value; }
        }

        internal string PreviewLabel
        {
            set { lblPreview.Text = value; }
        }

        /// <summary>
        /// A null mail returns without changing any view. Errors are logged and not rethrown.
        /// </summary>
        internal void ShowMail(Mail p_objMail)
        {
            try
            {
                if (null == p_objMail)
                {
                    return;
                }
                picbxImage.Visible = false;
                m_objBrowser.Visible = false;
                InitializeMailCntrl();
                tbcntrlMailTabCntrl.Visible = true;
                // Stored before SetObjectToView, so any attachment request raised while viewing
                // resolves against this mail.
                m_objMail = p_objMail;
                this.tbcntrlMailTabCntrl.SetObjectToView(p_objMail);
                tbcntrlMailTabCntrl.Refresh();
            }
            catch (System.Exception excep)
            {
                Common.LogFile.Error(excep.Message);
                Common.LogFile.Error(excep.StackTrace);
            }
        }

        /// <summary>
        /// Finds the attachment whose ID string matches the tag's and returns its bytes. It returns
        /// null for a null tag, no current mail, no attachments or no match. A tag that is not an
        /// AttachmentID throws on the cast, which is logged and also yields null.
        /// </summary>
        private byte[] MailControl_EventGetSelectedAttachmentData(object p_selectedAttachmentTag)
        {
            byte[] bytSelectedAttachmentData = null;
            try
            {
                if (null == p_selectedAttachmentTag)
                {
                    return null;
                }
                AttachmentID objSelectedAttachment = (AttachmentID)p_selectedAttachmentTag;
                if (null != m_objMail)
                {
                    if (null != m_objMail.Attachments && m_objMail.Attachments.Count > 0)
                    {
                        foreach (Attachment objAttachment in m_objMail.Attachments)
                        {
                            // Entries with a null attachment or ID are skipped; the first match
                            // wins.
                            if (null != objAttachment && null != objAttachment.Attachment_ID && objAttachment.Attachment_ID.m_strAttachmentID.Equals(objSelectedAttachment.m_strAttachmentID))
                            {
                                bytSelectedAttachmentData = objAttachment.AsArray;
                                break;
                            }
                        }
                    }
                }
            }
            catch (System.Exception excep)
            {
                Common.LogFile.Error(excep.Message);
                Common.LogFile.Error(excep.StackTrace);
            }
            finally
            {
                p_selectedAttachmentTag = null;
            }
            return bytSelectedAttachmentData;
        }

        /// <summary>
        /// Picks the view by a case-insensitive extension check: "photo.JPG" goes to the image box,
        /// "data.xml" is navigated in the browser, and anything else, such as "notes.txt", is shown
        /// as text. A null or empty path returns with the current view untouched.
        /// </summary>
        internal void ShowPreview(string p_strPath)
        {
            try
            {
                if (string.IsNullOrEmpty(p_strPath))
                    return;

                tbcntrlMailTabCntrl.Visible = false;
                picbxImage.Visible = false;
                m_objBrowser.Visible = false;

                if (p_strPath.EndsWith(".jpg", System.StringComparison.CurrentCultureIgnoreCase)
                    || p_strPath.EndsWith(".gif", System.StringComparison.CurrentCultureIgnoreCase)
                    || p_strPath.EndsWith(".bmp", System.StringComparison.CurrentCultureIgnoreCase)
                    || p_strPath.EndsWith(".ico", System.StringComparison.CurrentCultureIgnoreCase)
                    || p_strPath.EndsWith(".jpeg", System.StringComparison.CurrentCultureIgnoreCase)
                    || p_strPath.EndsWith(".png", System.StringComparison.CurrentCultureIgnoreCase))
                {
                    picbxImage.Visible = true;
                    // The old image is disposed only after the new one loads. If FromFile throws,
                    // the old image stays assigned and the error is logged.
                    System.Drawing.Image l_objOldImage = picbxImage.Image;
                    picbxImage.Image = System.Drawing.Image.FromFile(p_strPath);
                    if (null != l_objOldImage)
                        l_objOldImage.Dispose();
                    // Stretching fills the box and ignores the aspect ratio.
                    picbxImage.SizeMode = PictureBoxSizeMode.StretchImage;
                }
                else if (p_strPath.EndsWith(".xml", System.StringComparison.CurrentCultureIgnoreCase))
                {
                    m_objBrowser.Visible = true;
                    m_objBrowser.Navigate(p_strPath);
                }
                else
                {
                    m_objBrowser.Visible = true;
                    // The whole file is read as text and HTML-encoded, so markup such as "<b>"
                    // appears literally. The pre block keeps line breaks and spacing.
                    m_objBrowser.DocumentText = "<pre>" + System.Net.WebUtility.HtmlEncode(System.IO.File.ReadAllText(p_strPath)) + "</pre>";
                }
            }
            catch (System.Exception excep)
            {
                Common.LogFile.Error(excep.Message);
                Common.LogFile.Error(excep.StackTrace);
            }
        }

        /// <summary>
        /// Tab-control callback that returns the matching Attachment, or null. The exact type must
        /// be AttachmentID, because GetType().Equals rejects subclasses.
        /// </summary>
        private object tbcntrlMailTabCntrl_OnRequestItem(object p_itemID)
        {
            Attachment objSelectedAttachment = null;
            AttachmentID objAttachmentID = null;
            if (null != p_itemID && null != m_objMail && null != m_objMail.Attachments && m_objMail.Attachments.Count > 0 && p_itemID.GetType().Equals(typeof(AttachmentID)))
            {
                objAttachmentID = (AttachmentID)p_itemID;
                foreach(Attachment objAttachment in m_objMail.Attachments)
                {
                    // Assumes every attachment has a non-null ID; the first match ends the search.
                    if(objAttachment.Attachment_ID.m_strAttachmentID.Equals(objAttachmentID.m_strAttachmentID))
                    {
                        objSelectedAttachment = objAttachment;
                        break;
                    }
                }
            }
            return objSelectedAttachment;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Detaching the tab control keeps the form's control disposal from reaching it.
            pnlMiddle.Controls.Remove(tbcntrlMailTabCntrl);
            if (null != picbxImage.Image)
                picbxImage.Image.Dispose();
            Close();
        }
    }
}
