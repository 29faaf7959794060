namespace TORTEZA.FileSystemUIComponent
{
    partial class ExploreUsrCntrl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private GalneVan.Widgets.NonFlickerSplitContainer nonFlickerSplitContainer;
        private GalneVan.Tools.SysDataGridView.SysPropertyGridView dataGridView;
        private System.Windows.Forms.TabControl tbcntrlProperties;
        private System.Windows.Forms.TabPage tbpgProperties;
        private GalneVan.Tools.SysPanel.SysPanel pnlProperties;
        private System.Windows.Forms.PropertyGrid prptyFileInfo;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.nonFlickerSplitContainer = new GalneVan.Widgets.NonFlickerSplitContainer();
            this.tbcntrlProperties = new System.Windows.Forms.TabControl();
            this.tbpgProperties = new System.Windows.Forms.TabPage();
            this.dataGridView = new GalneVan.Tools.SysDataGridView.SysPropertyGridView();
            this.pnlProperties = new GalneVan.Tools.SysPanel.SysPanel();
            this.prptyFileInfo = new System.Windows.Forms.PropertyGrid();
            this.nonFlickerSplitContainer.Panel1.SuspendLayout();
            this.nonFlickerSplitContainer.Panel2.SuspendLayout();
            this.nonFlickerSplitContainer.SuspendLayout();
            this.tbcntrlProperties.SuspendLayout();
            this.tbpgProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.pnlProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // nonFlickerSplitContainer
            // 
            this.nonFlickerSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nonFlickerSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.nonFlickerSplitContainer.Margin = new System.Windows.Forms.Padding(0);
            this.nonFlickerSplitContainer.Name = "nonFlickerSplitContainer";
            this.nonFlickerSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // nonFlickerSplitContainer.Panel1
            // 
            this.nonFlickerSplitContainer.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.nonFlickerSplitContainer.Panel1.Controls.Add(this.dataGridView);
            // 
            // nonFlickerSplitContainer.Panel2
            // 
            this.nonFlickerSplitContainer.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.nonFlickerSplitContainer.Panel2.Controls.Add(this.tbcntrlProperties);
            this.nonFlickerSplitContainer.Size = new System.Drawing.Size(694, 459);
            this.nonFlickerSplitContainer.SplitterDistance = 224;
            this.nonFlickerSplitContainer.TabIndex = 1;
            // 
            // tbcntrlProperties
            // 
            this.tbcntrlProperties.Controls.Add(this.tbpgProperties);
            this.tbcntrlProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbcntrlProperties.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbcntrlProperties.Location = new System.Drawing.Point(0, 0);
            this.tbcntrlProperties.Margin = new System.Windows.Forms.Padding(0);
            this.tbcntrlProperties.Name = "tbcntrlProperties";
            this.tbcntrlProperties.SelectedIndex = 0;
            this.tbcntrlProperties.Size = new System.Drawing.Size(694, 231);
            this.tbcntrlProperties.TabIndex = 2;
            // 
            // tbpgProperties
            // 
            this.tbpgProperties.Controls.Add(this.pnlProperties);
            this.tbpgProperties.Location = new System.Drawing.Point(4, 22);
            this.tbpgProperties.Name = "tbpgProperties";
            this.tbpgProperties.Padding = new System.Windows.Forms.Padding(3);
            this.tbpgProperties.Size = new System.Drawing.Size(686, 205);
            this.tbpgProperties.TabIndex = 0;
            this.tbpgProperties.Text = "Properties";
            this.tbpgProperties.UseVisualStyleBackColor = true;
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToResizeRows = false;
            this.dataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView.BackgroundColor = System.Drawing.Color.White;
            this.dataGridView.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.DeletedDTColumnName = "";
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView.EnableHeadersVisualStyles = false;
            this.dataGridView.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.dataGridView.IsMainTainDeletedProperty = false;
            this.dataGridView.IsMainTainUnReadProperty = false;
            this.dataGridView.Location = new System.Drawing.Point(0, 0);
            this.dataGridView.MultiSelect = false;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.PagingSize = 0;
            this.dataGridView.ReadDTColumnName = "";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView.Size = new System.Drawing.Size(694, 224);
            this.dataGridView.TabIndex = 0;
            this.dataGridView.VirtualMode = true;
            this.dataGridView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dataGridView_MouseClick);
            this.dataGridView.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridView_RowsAdded);
            this.dataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellClick_1);
            // 
            // pnlProperties
            // 
            this.pnlProperties.Controls.Add(this.prptyFileInfo);
            this.pnlProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlProperties.DoubleBuffer = false;
            this.pnlProperties.IsCurledEdge = false;
            this.pnlProperties.Location = new System.Drawing.Point(3, 3);
            this.pnlProperties.Margin = new System.Windows.Forms.Padding(0);
            this.pnlProperties.Movable = false;
            this.pnlProperties.Name = "pnlProperties";
            this.pnlProperties.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.BorderColor.Default;
            this.pnlProperties.Size = new System.Drawing.Size(680, 199);
            this.pnlProperties.TabIndex = 0;
            // 
            // prptyFileInfo
            // 
            this.prptyFileInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.prptyFileInfo.HelpVisible = false;
            this.prptyFileInfo.Location = new System.Drawing.Point(0, 0);
            this.prptyFileInfo.Margin = new System.Windows.Forms.Padding(0);
            this.prptyFileInfo.Name = "prptyFileInfo";
            this.prptyFileInfo.Size = new System.Drawing.Size(680, 199);
            this.prptyFileInfo.TabIndex = 0;
            this.prptyFileInfo.ToolbarVisible = false;
            // 
            // ExploreUsrCntrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.nonFlickerSplitContainer);
            this.Name = "ExploreUsrCntrl";
            this.Size = new System.Drawing.Size(694, 459);
            this.nonFlickerSplitContainer.Panel1.ResumeLayout(false);
            this.nonFlickerSplitContainer.Panel2.ResumeLayout(false);
            this.nonFlickerSplitContainer.ResumeLayout(false);
            this.tbcntrlProperties.ResumeLayout(false);
            this.tbpgProperties.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.pnlProperties.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
