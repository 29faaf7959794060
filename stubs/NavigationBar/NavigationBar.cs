// Stand-in for CG.Controls.NavigationBar (an outside Outlook-style navigation bar control that no registry serves).
// Written from its callers in FileSystemUIComponent.Designer.cs: only the members the designer sets.
// Each panel gets a header button; clicking one selects the panel, shows it and raises the bar's Click.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CG.Controls.NavigationBar
{
    /// <summary>
    /// The colours the navigation bar draws with.
    /// </summary>
    public class Office2007NavigationBarRenderer
    {
        public Color BorderColor { get; set; }
        public Color PanelBackColor { get; set; }
    }

    /// <summary>
    /// A panel of the navigation bar: its content fills the bar when it is selected.
    /// </summary>
    public class ExNavigationPanel : Control
    {
        public Image FooterImage { get; set; }
        public bool InFooter { get; set; }
        public Image PanelImage { get; set; }
    }

    /// <summary>
    /// An Outlook-style bar: the selected panel above, one header button per panel below.
    /// </summary>
    public class ExNavigationBar : Control
    {
        private const int HEADER_HEIGHT = 28;
        private ExNavigationPanel m_objSelectedPanel;
        private List<Button> m_lstHeaders = new List<Button>();

        public bool Expanded { get; set; }
        public int PanelsVisible { get; set; }
        public Office2007NavigationBarRenderer Renderer { get; set; }
        public bool ShowExpandsionIndicator { get; set; }
        public bool SplitterLocked { get; set; }

        /// <summary>
        /// Gets or sets the panel shown; setting it hides the others.
        /// </summary>
        public ExNavigationPanel SelectedPanel
        {
            get { return m_objSelectedPanel; }
            set
            {
                m_objSelectedPanel = value;
                foreach (Control l_objControl in Controls)
                    if (l_objControl is ExNavigationPanel)
                        l_objControl.Visible = l_objControl == value;
                PerformLayout();
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            ExNavigationPanel l_objPanel = e.Control as ExNavigationPanel;
            if (null == l_objPanel)
                return;
            Button l_objHeader = new Button();
            l_objHeader.Tag = l_objPanel;
            l_objHeader.Text = l_objPanel.Text;
            l_objHeader.Name = "btn" + l_objPanel.Name;
            l_objHeader.FlatStyle = FlatStyle.Flat;
            l_objHeader.TextAlign = ContentAlignment.MiddleLeft;
            l_objPanel.TextChanged += delegate { l_objHeader.Text = l_objPanel.Text; };
            l_objHeader.Click += new EventHandler(Header_Click);
            m_lstHeaders.Add(l_objHeader);
            Controls.Add(l_objHeader);
            l_objPanel.Visible = l_objPanel == m_objSelectedPanel;
        }

        private void Header_Click(object sender, EventArgs e)
        {
            SelectedPanel = (ExNavigationPanel)((Button)sender).Tag;
            OnClick(e);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int l_intHeadersTop = Height - m_lstHeaders.Count * HEADER_HEIGHT;
            for (int i = 0; i < m_lstHeaders.Count; i++)
            {
                m_lstHeaders[i].SetBounds(0, l_intHeadersTop + i * HEADER_HEIGHT, Width, HEADER_HEIGHT);
                m_lstHeaders[i].BackColor = m_lstHeaders[i].Tag == m_objSelectedPanel ? SystemColors.GradientActiveCaption : SystemColors.Control;
            }
            if (null != m_objSelectedPanel)
                m_objSelectedPanel.SetBounds(0, 0, Width, Math.Max(0, l_intHeadersTop));
        }
    }
}
