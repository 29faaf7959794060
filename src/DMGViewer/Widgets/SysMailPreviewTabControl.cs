using System.Windows.Forms;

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
    /// Shows a mail in tabs.
    /// </summary>
    public class SysMailPreviewTabControl : SysPreviewTabControl
    {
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

        public event RequestItem OnRequestItem;

        /// <summary>
        /// Shows the given mail.
        /// </summary>
        public void SetObjectToView(object p_objToView)
        {
        }
    }
}
