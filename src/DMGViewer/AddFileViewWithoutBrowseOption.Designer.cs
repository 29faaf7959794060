namespace TORTEZA.FileSystemUIComponent
{
    partial class AddFileViewWithoutBrowseOption
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private GalneVan.Tools.SysTableLayout.SysTableLayoutPanel sysTableLayoutPanelMain;
        private GalneVan.Tools.SysPanel.SysPanel sysPanelTop;
        private GalneVan.Tools.SysPanel.SysPanel sysPanelMiddle;
        private GalneVan.Tools.SysPanel.SysPanel sysPanelBottom;
        private GalneVan.Tools.SysPictureBox.SysPictureBox sysPictureBoxTitle;
        private GalneVan.Tools.SysButton.SysLabel sysLabelTitle;
        private GalneVan.Tools.SysButton.SysGroupBox sysGroupBoxFilters;
        private GalneVan.Tools.SysDataGridView.SysDataGridView sysDataGridViewFilters;
        private GalneVan.Tools.SysButton.SysLabel sysLabelScanFilter;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddFileViewWithoutBrowseOption));
            this.sysTableLayoutPanelMain = new GalneVan.Tools.SysTableLayout.SysTableLayoutPanel();
            this.sysPanelTop = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysLabelTitle = new GalneVan.Tools.SysButton.SysLabel();
            this.sysPictureBoxTitle = new GalneVan.Tools.SysPictureBox.SysPictureBox();
            this.sysPanelMiddle = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysGroupBoxFilters = new GalneVan.Tools.SysButton.SysGroupBox();
            this.sysDataGridViewFilters = new GalneVan.Tools.SysDataGridView.SysDataGridView();
            this.sysLabelScanFilter = new GalneVan.Tools.SysButton.SysLabel();
            this.sysPanelBottom = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysButtonOK = new GalneVan.Tools.SysButton.SysButton();
            this.sysTableLayoutPanelMain.SuspendLayout();
            this.sysPanelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sysPictureBoxTitle)).BeginInit();
            this.sysPanelMiddle.SuspendLayout();
            this.sysGroupBoxFilters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sysDataGridViewFilters)).BeginInit();
            this.sysPanelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // sysTableLayoutPanelMain
            // 
            this.sysTableLayoutPanelMain.ColumnCount = 1;
            this.sysTableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.sysTableLayoutPanelMain.Controls.Add(this.sysPanelTop, 0, 0);
            this.sysTableLayoutPanelMain.Controls.Add(this.sysPanelMiddle, 0, 1);
            this.sysTableLayoutPanelMain.Controls.Add(this.sysPanelBottom, 0, 2);
            this.sysTableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysTableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this.sysTableLayoutPanelMain.Name = "sysTableLayoutPanelMain";
            this.sysTableLayoutPanelMain.RowCount = 3;
            this.sysTableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.2037F));
            this.sysTableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 83.7963F));
            this.sysTableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 44F));
            this.sysTableLayoutPanelMain.Size = new System.Drawing.Size(556, 261);
            this.sysTableLayoutPanelMain.TabIndex = 0;
            // 
            // sysPanelTop
            // 
            this.sysPanelTop.BackgroundImage = global::TORTEZA.FileSystemUIComponent.Properties.Resources.TitleBack;
            this.sysPanelTop.Controls.Add(this.sysLabelTitle);
            this.sysPanelTop.Controls.Add(this.sysPictureBoxTitle);
            this.sysPanelTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPanelTop.DoubleBuffer = false;
            this.sysPanelTop.IsCurledEdge = false;
            this.sysPanelTop.Location = new System.Drawing.Point(0, 0);
            this.sysPanelTop.Margin = new System.Windows.Forms.Padding(0);
            this.sysPanelTop.Movable = true;
            this.sysPanelTop.Name = "sysPanelTop";
            this.sysPanelTop.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.BorderColor.Default;
            this.sysPanelTop.Size = new System.Drawing.Size(556, 35);
            this.sysPanelTop.TabIndex = 0;
            // 
            // sysLabelTitle
            // 
            this.sysLabelTitle.AutoSize = true;
            this.sysLabelTitle.BackColor = System.Drawing.Color.Transparent;
            this.sysLabelTitle.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLabelTitle.ForeColor = System.Drawing.Color.White;
            this.sysLabelTitle.Location = new System.Drawing.Point(30, 11);
            this.sysLabelTitle.Movable = true;
            this.sysLabelTitle.Name = "sysLabelTitle";
            this.sysLabelTitle.Size = new System.Drawing.Size(117, 15);
            this.sysLabelTitle.TabIndex = 2;
            this.sysLabelTitle.Text = "Select Scan Options";
            // 
            // sysPictureBoxTitle
            // 
            this.sysPictureBoxTitle.BackColor = System.Drawing.Color.Transparent;
            this.sysPictureBoxTitle.BackgroundImage = global::TORTEZA.FileSystemUIComponent.Properties.Resources.prinovex;
            this.sysPictureBoxTitle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.sysPictureBoxTitle.Location = new System.Drawing.Point(5, 9);
            this.sysPictureBoxTitle.Name = "sysPictureBoxTitle";
            this.sysPictureBoxTitle.Size = new System.Drawing.Size(19, 18);
            this.sysPictureBoxTitle.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.sysPictureBoxTitle.TabIndex = 0;
            this.sysPictureBoxTitle.TabStop = false;
            // 
            // sysPanelMiddle
            // 
            this.sysPanelMiddle.Controls.Add(this.sysGroupBoxFilters);
            this.sysPanelMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPanelMiddle.DoubleBuffer = false;
            this.sysPanelMiddle.IsCurledEdge = false;
            this.sysPanelMiddle.Location = new System.Drawing.Point(0, 35);
            this.sysPanelMiddle.Margin = new System.Windows.Forms.Padding(0);
            this.sysPanelMiddle.Movable = false;
            this.sysPanelMiddle.Name = "sysPanelMiddle";
            this.sysPanelMiddle.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.BorderColor.Default;
            this.sysPanelMiddle.Size = new System.Drawing.Size(556, 181);
            this.sysPanelMiddle.TabIndex = 1;
            // 
            // sysGroupBoxFilters
            // 
            this.sysGroupBoxFilters.Controls.Add(this.sysDataGridViewFilters);
            this.sysGroupBoxFilters.Controls.Add(this.sysLabelScanFilter);
            this.sysGroupBoxFilters.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysGroupBoxFilters.Location = new System.Drawing.Point(11, 22);
            this.sysGroupBoxFilters.Margin = new System.Windows.Forms.Padding(0);
            this.sysGroupBoxFilters.Name = "sysGroupBoxFilters";
            this.sysGroupBoxFilters.Size = new System.Drawing.Size(534, 147);
            this.sysGroupBoxFilters.TabIndex = 1;
            this.sysGroupBoxFilters.TabStop = false;
            this.sysGroupBoxFilters.Text = "Select Filters";
            // 
            // sysDataGridViewFilters
            // 
            this.sysDataGridViewFilters.AllowUserToAddRows = false;
            this.sysDataGridViewFilters.AllowUserToDeleteRows = false;
            this.sysDataGridViewFilters.AllowUserToResizeColumns = false;
            this.sysDataGridViewFilters.AllowUserToResizeRows = false;
            this.sysDataGridViewFilters.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.sysDataGridViewFilters.BackgroundColor = System.Drawing.Color.White;
            this.sysDataGridViewFilters.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.sysDataGridViewFilters.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.sysDataGridViewFilters.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.sysDataGridViewFilters.ColumnHeadersVisible = false;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.MidnightBlue;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.sysDataGridViewFilters.DefaultCellStyle = dataGridViewCellStyle2;
            this.sysDataGridViewFilters.EnableHeadersVisualStyles = false;
            this.sysDataGridViewFilters.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.sysDataGridViewFilters.Location = new System.Drawing.Point(3, 19);
            this.sysDataGridViewFilters.Margin = new System.Windows.Forms.Padding(0);
            this.sysDataGridViewFilters.Name = "sysDataGridViewFilters";
            this.sysDataGridViewFilters.PagingSize = 0;
            this.sysDataGridViewFilters.ReadOnly = true;
            this.sysDataGridViewFilters.RowHeadersVisible = false;
            this.sysDataGridViewFilters.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.sysDataGridViewFilters.Size = new System.Drawing.Size(528, 125);
            this.sysDataGridViewFilters.TabIndex = 5;
            // 
            // sysLabelScanFilter
            // 
            this.sysLabelScanFilter.AutoSize = true;
            this.sysLabelScanFilter.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLabelScanFilter.Location = new System.Drawing.Point(8, 29);
            this.sysLabelScanFilter.Margin = new System.Windows.Forms.Padding(0);
            this.sysLabelScanFilter.Movable = false;
            this.sysLabelScanFilter.Name = "sysLabelScanFilter";
            this.sysLabelScanFilter.Size = new System.Drawing.Size(102, 13);
            this.sysLabelScanFilter.TabIndex = 4;
            this.sysLabelScanFilter.Text = "Select Scan Filter : ";
            // 
            // sysPanelBottom
            // 
            this.sysPanelBottom.Controls.Add(this.sysButtonOK);
            this.sysPanelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPanelBottom.DoubleBuffer = false;
            this.sysPanelBottom.IsCurledEdge = false;
            this.sysPanelBottom.Location = new System.Drawing.Point(0, 216);
            this.sysPanelBottom.Margin = new System.Windows.Forms.Padding(0);
            this.sysPanelBottom.Movable = false;
            this.sysPanelBottom.Name = "sysPanelBottom";
            this.sysPanelBottom.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.BorderColor.Default;
            this.sysPanelBottom.Size = new System.Drawing.Size(556, 45);
            this.sysPanelBottom.TabIndex = 2;
            // 
            // sysButtonOK
            // 
            this.sysButtonOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysButtonOK.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysButtonOK.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysButtonOK.Location = new System.Drawing.Point(467, 13);
            this.sysButtonOK.Name = "sysButtonOK";
            this.sysButtonOK.Size = new System.Drawing.Size(75, 23);
            this.sysButtonOK.TabIndex = 5;
            this.sysButtonOK.Text = "OK";
            this.sysButtonOK.UseVisualStyleBackColor = true;
            this.sysButtonOK.Click += new System.EventHandler(this.sysButtonOK_Click);
            // 
            // AddFileViewWithoutBrowseOption
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(228, 237, 254);
            this.ClientSize = new System.Drawing.Size(556, 261);
            this.ControlBox = false;
            this.Controls.Add(this.sysTableLayoutPanelMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddFileViewWithoutBrowseOption";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.AddFileViewWithoutBrowseOption_Load);
            this.sysTableLayoutPanelMain.ResumeLayout(false);
            this.sysPanelTop.ResumeLayout(false);
            this.sysPanelTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sysPictureBoxTitle)).EndInit();
            this.sysPanelMiddle.ResumeLayout(false);
            this.sysGroupBoxFilters.ResumeLayout(false);
            this.sysGroupBoxFilters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sysDataGridViewFilters)).EndInit();
            this.sysPanelBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        #region custom codes....
        GalneVan.Tools.SysButton.SysButton sysButtonOK;

        /// <summary>
        /// AddFileViewWithoutBrowseOption
        /// </summary>
        public AddFileViewWithoutBrowseOption()
        {
            components = null;
            InitializeComponent();
        }

        /// <summary>
        /// LabelTitle
        /// </summary>
        internal string LabelTitle
        {
            set { sysLabelTitle.Text = value; }
        }

        /// <summary>
        /// ButtonOK
        /// </summary>
        internal string ButtonOK
        {
            set { sysButtonOK.Text = value; }
        }

        /// <summary>
        /// GroupBoxFilters
        /// </summary>
        internal string GroupBoxFilters
        {
            set { sysGroupBoxFilters.Text = value; }
        }
        #endregion
    }
}
