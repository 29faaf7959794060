/*
 * A Panel that can drag its top-level window: with Movable set, a left-button press records the
 * cursor point inside the panel, and each left-button move shifts the window by the cursor's
 * offset from that point. The window is the outermost ancestor, found by walking Parent links on
 * the first press and then cached in m_parent. DoubleBuffer switches the paint styles, while the
 * border colour and curled-edge flags are only stored here.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace GalneVan.Tools.SysPanel
{
    public class SysPanel : Panel
    {
        public enum BorderColor
        {
            Default = 0,
            Black = 1,
            Red = 2,
            Blue = 3,
            Green = 4
        }

        /// <summary>
        /// Outermost ancestor moved while dragging; stays null until a press happens while the
        /// panel has a parent.
        /// </summary>
        Control m_parent;

        Point PanelMouseDownLocation;

        bool isDoubleBuffer;

        internal bool m_movable;

        public bool DoubleBuffer
        {
            get { return isDoubleBuffer; }
            set
            {
                isDoubleBuffer = value;
                // Both styles are switched together, so turning the property off clears both.
                this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, isDoubleBuffer);
            }
        }

        public bool Movable
        {
            get { return m_movable; }
            set { m_movable = value; }
        }

        public SysPanel()
        {
            m_parent = null;
        }

        public bool f_blnCurvedge;

        BorderColor m_panelBorderColor;
        public BorderColor PanelBorderColor
        {
            get { return m_panelBorderColor; }
            set { m_panelBorderColor = value; }
        }

        [Browsable(true)]
        public bool IsCurledEdge
        {
            get { return f_blnCurvedge; }
            set { f_blnCurvedge = value; }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (m_movable)
            {
                // The lookup is lazy. If the panel has no parent at the first press, m_parent
                // stays null, moves are ignored, and the lookup is retried on the next press.
                if (m_parent == null)
                    getParentForm(this.Parent);
                if (e.Button == MouseButtons.Left)
                    PanelMouseDownLocation = e.Location;
            }
        }

        /// <summary>
        /// Recurses up the Parent chain and stores the first control whose Parent is null. A null
        /// argument leaves m_parent unchanged.
        /// </summary>
        private void getParentForm(Control p_control)
        {
            if (p_control != null)
            {
                if (p_control.Parent == null)
                {
                    m_parent = p_control;
                }
                else
                    getParentForm(p_control.Parent);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left && m_parent != null && m_movable) 
            {
                // e.X is relative to the panel, which moves with the window, so each move adds
                // only the remaining gap to the grab point. For example, grabbed at (10, 5) and
                // moved to (14, 5), the window's Left grows by 4.
                m_parent.Left += e.X - PanelMouseDownLocation.X;
                m_parent.Top += e.Y - PanelMouseDownLocation.Y;
            }
        }
    }
}
