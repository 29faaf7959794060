/*
 * Builds in code a two-column table: an icon and a bold title, caption/value label pairs, and a
 * link. Construction registers the control with the shared FileSystemUIComponentPresenter, which
 * fills the captions from resources. Callers write the values through write-only properties and
 * set m_objFile and m_strReaderID, which a click on the link hands to the presenter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TORTEZA.FileSystemItems;

namespace TORTEZA.FileSystemUIComponent
{
    /// <summary>
    /// Shows a mail file's name, type, path, description, size and icon, with a link that opens the file in its viewer.
    /// </summary>
    public class MailFileDataView : UserControl
    {
        #region Members

        /// <summary>
        /// Handed to the presenter together with m_objFile when the link is clicked; nothing in
        /// this control sets either field.
        /// </summary>
        internal string m_strReaderID;
        internal SysFile m_objFile;

        private Label m_lblTitle = new Label();
        private Label m_lblName = new Label(), m_lblNameVal = new Label();
        private Label m_lblType = new Label(), m_lblTypeVal = new Label();
        private Label m_lblPath = new Label(), m_lblPathVal = new Label();
        private Label m_lblDesc = new Label(), m_lblDescVal = new Label();
        private Label m_lblSize = new Label(), m_lblSizeVal = new Label();
        private PictureBox m_picIcon = new PictureBox();
        private LinkLabel m_lnkView = new LinkLabel();

        #endregion

        #region Constructor

        public MailFileDataView()
        {
            // The table places controls row by row, so the order of the Controls.Add calls below
            // sets the layout: icon and title on the first row, then one caption with its value
            // per row, then the link.
            TableLayoutPanel l_objTable = new TableLayoutPanel();
            l_objTable.Dock = DockStyle.Fill;
            l_objTable.ColumnCount = 2;
            l_objTable.AutoScroll = true;
            // Derived from the control's font at construction, so a later font change does not
            // reach the title.
            m_lblTitle.Font = new Font(Font, FontStyle.Bold);
            m_picIcon.SizeMode = PictureBoxSizeMode.AutoSize;
            l_objTable.Controls.Add(m_picIcon);
            l_objTable.Controls.Add(m_lblTitle);
            // Each caption precedes its value in this array so the two share a row.
            foreach (Label l_objLabel in new Label[] { m_lblName, m_lblNameVal, m_lblType, m_lblTypeVal, m_lblPath, m_lblPathVal, m_lblDesc, m_lblDescVal, m_lblSize, m_lblSizeVal })
            {
                l_objLabel.AutoSize = true;
                l_objTable.Controls.Add(l_objLabel);
            }
            m_lblTitle.AutoSize = true;
            m_lnkView.AutoSize = true;
            m_lnkView.LinkClicked += new LinkLabelLinkClickedEventHandler(m_lnkView_LinkClicked);
            l_objTable.Controls.Add(m_lnkView);
            Controls.Add(l_objTable);

            // The presenter keeps only one view; constructing a second MailFileDataView replaces
            // the one registered before.
            FileSystemUIComponentPresenter l_objPresenter = FileSystemUIComponentPresenter.GetPresenterInstance();
            l_objPresenter.objMailFileDataView = this;
            // Must follow the registration above, since the presenter writes the captions into the
            // view it holds.
            l_objPresenter.ReadMailFileDataViewLabelsFromResource(typeof(FileSystemUIComponent).Namespace + ".FileSystemUIComponent", typeof(FileSystemUIComponent).Assembly);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Setters only: the view keeps no copy of the values to read back.
        /// </summary>
        internal string NameText { set { m_lblNameVal.Text = value; } }
        internal string TypeText { set { m_lblTypeVal.Text = value; } }
        internal string FilePathText { set { m_lblPathVal.Text = value; } }
        internal string FileDescText { set { m_lblDescVal.Text = value; } }
        internal string SizeOnDiskText { set { m_lblSizeVal.Text = value; } }
        internal Image IconImage { set { m_picIcon.Image = value; } }

        /// <summary>
        /// Caption setters, filled by the presenter when labels are read from the resources.
        /// </summary>
        internal string LabelFileInfo { set { m_lblTitle.Text = value; } }
        internal string LabelFileDesc { set { m_lblDesc.Text = value; } }
        internal string LabelFileName { set { m_lblName.Text = value; } }
        internal string LabelFileType { set { m_lblType.Text = value; } }
        internal string LabelFilePath { set { m_lblPath.Text = value; } }
        internal string LabelSizeOnDisk { set { m_lblSize.Text = value; } }
        internal string LabelView { set { m_lnkView.Text = value; } }

        #endregion

        #region Events

        private void m_lnkView_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Hands over the fields as they are at click time; if they were never set, nulls are
            // passed.
            FileSystemUIComponentPresenter.GetPresenterInstance().MailFileViewClick(m_objFile, m_strReaderID);
        }

        #endregion
    }
}
