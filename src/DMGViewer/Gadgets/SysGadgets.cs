using System.Drawing;
using System.Windows.Forms;

namespace GalneVan.Tools.SysTreeView
{
    /// <summary>
    /// Represents a tree view control of the framework.
    /// </summary>
    public class SysTreeView : TreeView
    {
        public SysTreeView() { }
    }
}

namespace GalneVan.Tools.SysButton
{
    /// <summary>
    /// Represents a label which, when movable, drags the form it stands on.
    /// </summary>
    public class SysLabel : Label
    {
        private Point m_ptMouseDownLocation;

        /// <summary>
        /// Gets or sets whether dragging the label moves its form.
        /// </summary>
        public bool Movable { get; set; }

        public SysLabel() { }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
                m_ptMouseDownLocation = e.Location;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Form l_objForm = FindForm();
            if (Movable && e.Button == MouseButtons.Left && l_objForm != null)
            {
                l_objForm.Left += e.X - m_ptMouseDownLocation.X;
                l_objForm.Top += e.Y - m_ptMouseDownLocation.Y;
            }
        }
    }

    /// <summary>
    /// Represents a button of the framework.
    /// </summary>
    public class SysButton : Button
    {
        public SysButton() { }
    }
}

namespace GalneVan.Tools.SysPictureBox
{
    /// <summary>
    /// Represents a picture box of the framework.
    /// </summary>
    public class SysPictureBox : PictureBox
    {
        public SysPictureBox() { }
    }
}

namespace GalneVan.Tools.SysMenuStrip
{
    /// <summary>
    /// Represents a menu strip of the framework.
    /// </summary>
    public class SysMenuStrip : MenuStrip
    {
        public SysMenuStrip() { }
    }
}

namespace GalneVan.Widgets
{
    /// <summary>
    /// Represents a split container that paints through a double buffer.
    /// </summary>
    public class NonFlickerSplitContainer : SplitContainer
    {
        public NonFlickerSplitContainer()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }
    }
}

namespace GalneVan.Tools.SysDataGridView
{
    /// <summary>
    /// Represents the grid of file properties: rows marked deleted are shown in red, unread rows in bold.
    /// </summary>
    public class SysPropertyGridView : SysDataGridView
    {
        /// <summary>
        /// Gets or sets the name of the column that marks a row as deleted.
        /// </summary>
        public string DeletedDTColumnName { get; set; }

        /// <summary>
        /// Gets or sets whether the rows marked deleted are shown distinctly.
        /// </summary>
        public bool IsMainTainDeletedProperty { get; set; }

        /// <summary>
        /// Gets or sets whether the unread rows are shown distinctly.
        /// </summary>
        public bool IsMainTainUnReadProperty { get; set; }

        /// <summary>
        /// Gets or sets the name of the column that marks a row as read.
        /// </summary>
        public string ReadDTColumnName { get; set; }

        private Font m_objBoldFont;

        public SysPropertyGridView() { }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            if (m_dtCacheSource == null || e.RowIndex < 0 || e.RowIndex >= m_dtCacheSource.Rows.Count)
                return;
            System.Data.DataRow l_objRow = m_dtCacheSource.Rows[e.RowIndex];
            if (IsMainTainDeletedProperty && IsFlagSet(l_objRow, DeletedDTColumnName))
                e.CellStyle.ForeColor = Color.Red;
            if (IsMainTainUnReadProperty && !string.IsNullOrEmpty(ReadDTColumnName) && m_dtCacheSource.Columns.Contains(ReadDTColumnName) && !IsFlagSet(l_objRow, ReadDTColumnName))
                e.CellStyle.Font = m_objBoldFont ?? (m_objBoldFont = new Font(Font, FontStyle.Bold));
        }

        /// <summary>
        /// Mono's image cell cannot paint icons: an icon column keeps plain image cells, and its icons are handed over as bitmaps.
        /// </summary>
        protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
        {
            base.OnColumnAdded(e);
            DataGridViewImageColumn l_objColumn = e.Column as DataGridViewImageColumn;
            if (null != l_objColumn && l_objColumn.ValuesAreIcons)
            {
                l_objColumn.CellTemplate = new DataGridViewImageCell();
                l_objColumn.ValueType = typeof(Image);
            }
        }

        protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            base.OnCellValueNeeded(e);
            if (e.Value is Icon)
                e.Value = ((Icon)e.Value).ToBitmap();
        }

        private bool IsFlagSet(System.Data.DataRow p_objRow, string p_strColumn)
        {
            return !string.IsNullOrEmpty(p_strColumn) && p_objRow.Table.Columns.Contains(p_strColumn) && p_objRow[p_strColumn] is bool && (bool)p_objRow[p_strColumn];
        }
    }
}
