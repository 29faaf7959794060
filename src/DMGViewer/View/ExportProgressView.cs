/*
 * Shows a borderless progress dialog for an export, with rows for a file name, a progress value
 * and a destination path, plus a Stop button. The constructor hands this view to a presenter,
 * which then loads label texts. Callers fill the rows through write-only properties. Two of those
 * properties wrap long text onto a second line and keep the full text in a tooltip. Pressing Stop
 * sets a flag and closes the form; the closing handler sees the flag and asks for confirmation,
 * then either raises the stop event or cancels the close.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using static TORTEZA.FileSystemUIComponent.Common;
using GalneVan.Tools;



namespace TORTEZA.FileSystemUIComponent.View
{
    public class ExportProgressView : Form
    {

        #region Content Variable Declaration

        internal delegate void ExportStopBtnClicked();
        /// <summary>
        /// Raised only after the user confirms stopping in the closing handler.
        /// </summary>
        internal event ExportStopBtnClicked eExportStopBtnClicked = null;

        private ExportProgressViewPresenter m_objPresenter = null;
        ToolTip m_toolTip = new ToolTip();
        /// <summary>
        /// Marks that the current close came from the Stop button, so only that close asks for
        /// confirmation.
        /// </summary>
        private Boolean m_StopClick = false;

        #endregion

        #region Control Declaration

        private System.ComponentModel.IContainer components = null;
        private GalneVan.Tools.SysTableLayout.SysTableLayoutPanel tblpnlMain;
        private GalneVan.Tools.SysPanel.SysPanel pnlBottom;
        private GalneVan.Tools.SysPanel.SysPanel pnlTop;
        private System.Windows.Forms.PictureBox picbxIcon;
        private GalneVan.Tools.SysButton.SysLabel sysLabel_Title;
        private GalneVan.Tools.SysButton.SysButton sysButton_Stop;
        private GalneVan.Tools.SysTableLayout.SysTableLayoutPanel tblpnlMiddle;
        private GalneVan.Tools.SysPanel.SysPanel pnlImage;
        private GalneVan.Tools.SysTableLayout.SysTableLayoutPanel tblpnlInfo;
        private GalneVan.Tools.SysPanel.SysPanel pnlPath;
        private GalneVan.Tools.SysPanel.SysPanel pnlPercent;
        private GalneVan.Tools.SysPanel.SysPanel pnlName;
        private GalneVan.Tools.SysPictureBox.SysPictureBox pctrProcessing;
        private GalneVan.Tools.SysButton.SysLabel lblDestPath;
        private GalneVan.Tools.SysButton.SysLabel lblProgress;
        private GalneVan.Tools.SysButton.SysLabel lblFileName;
        private GalneVan.Tools.SysButton.SysLabel lblFileNameVal;
        private GalneVan.Tools.SysButton.SysLabel lblProgressVal;
        private GalneVan.Tools.SysButton.SysLabel lblPathVal;

        #endregion

        #region Property Declaration

        internal string DestPath
        {
            set { lblDestPath.Text = value; }
        }
        /// <summary>
        /// Unlike the other setters, this one applies its text to the caption label lblFileName,
        /// not to lblFileNameVal.
        /// </summary>
        internal string FileName
        {
            set
            {
                string strToolTipExportName = value;
                // The tooltip always gets the full, unwrapped value, because the shown text may be
                // cut.
                m_toolTip.SetToolTip(lblFileName, value);
                if (string.IsNullOrEmpty(strToolTipExportName) == false)
                {
                    // Text over 96 characters keeps only its first 90 characters, split 45 and 45
                    // onto two lines, followed by "...". For example, a 100-character name drops
                    // characters 90 to 99.
                    if (strToolTipExportName.Length > 96)
                    {
                        string strFirstLine = strToolTipExportName.Substring(0, 45);
                        string strSecondLine = strToolTipExportName.Substring(45, 45);
                        strToolTipExportName = strFirstLine + "\n" + strSecondLine + "...";
                    }
                    else if (strToolTipExportName.Length > 48)
                    {
                        string strFirstLine = strToolTipExportName.Substring(0, 48);
                        string strSecondLine = strToolTipExportName.Substring(48);
                        strToolTipExportName = strFirstLine + "\n" + strSecondLine;
                    }
                }
                lblFileName.Text = strToolTipExportName;
            }
        }
        internal string FileNameVal
        {
            set { lblFileNameVal.Text = value; }
        }
        internal string DestPathVal
        {
            set
            {
                string strToolTipDestPath = value;
                // Uses the same wrapping rules as FileName, applied to the path value label.
                m_toolTip.SetToolTip(lblPathVal, value);
                if (string.IsNullOrEmpty(strToolTipDestPath) == false)
                {
                    if (strToolTipDestPath.Length > 96)
                    {
                        string strFirstLine = strToolTipDestPath.Substring(0, 45);
                        string strSecondLine = strToolTipDestPath.Substring(45, 45);
                        strToolTipDestPath = strFirstLine + "\n" + strSecondLine + "...";
                    }
                    else if (strToolTipDestPath.Length > 48)
                    {
                        string strFirstLine = strToolTipDestPath.Substring(0, 48);
                        string strSecondLine = strToolTipDestPath.Substring(48);
                        strToolTipDestPath = strFirstLine + "\n" + strSecondLine;
                    }
                }
                lblPathVal.Text = strToolTipDestPath;
            }
        }
        internal string Progress
        {
            set { lblProgress.Text = value; }
        }
        internal string ProgressVal
        {
            set { lblProgressVal.Text = value; }
        }

        internal string Stop
        {
            set { sysButton_Stop.Text = value; }
        }

        internal string Title
        {
            set { sysLabel_Title.Text = value; }
        }
        #endregion

        #region Public
        public ExportProgressView()
        {
            // This must run first, because the property setters write to the controls it creates,
            // and the presenter is given this view before it reads the labels.
            InitializeComponent();

            m_objPresenter = ExportProgressViewPresenter.GetPresenterInstance();
            m_objPresenter.m_objExprtPrgrsView = this;
            m_objPresenter.ReadFormLabelsFromResourceFile(typeof(FileSystemUIComponent).Namespace + ".FileSystemUIComponent", typeof(FileSystemUIComponent).Assembly);  
            m_StopClick = false;
        }
        #endregion

        #region Private

       
        private void sysButton_Stop_Click(object sender, EventArgs e)
        {
            m_StopClick = true;
            this.Close();
        }

       
        private void ExportProgressView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closes not started by Stop skip this branch and proceed without a prompt.
            if (m_StopClick)
            {
                // The flag is cleared before asking, so if the user answers No, a later close made
                // any other way will not prompt again.
                m_StopClick = false;
                DialogResult choice = SysUtil.ShowAlert(AppSettings.Company + " " + AppSettings.Product, Common.Message.ASK_EXPORT_STOP, Choice.YesNo, IconType.SYS_ICON_WARNING);
                if (DialogResult.Yes == choice)
                {
                    stopExport();
                }
                else
                {
                    // Cancelling keeps the dialog open and the export running.
                    e.Cancel = true;
                }
            }
        }

        private void stopExport()
        {
            // Runs while the form is closing; an exception thrown by a handler here does not stop
            // the close.
            try
            {
                eExportStopBtnClicked();
            }
            catch (Exception ex) { }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The tooltip is not added to components, so it has to be disposed separately here.
            if (disposing)
                m_toolTip.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds a three-row layout: a title strip, a middle area split into an animated image and
        /// three information rows, and a bottom strip holding the right-anchored Stop button.
        /// Because the form has no border, the top panel stands in for the title bar.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportProgressView));
            this.tblpnlMain = new GalneVan.Tools.SysTableLayout.SysTableLayoutPanel();
            this.pnlBottom = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysButton_Stop = new GalneVan.Tools.SysButton.SysButton();
            this.pnlTop = new GalneVan.Tools.SysPanel.SysPanel();
            this.picbxIcon = new System.Windows.Forms.PictureBox();
            this.sysLabel_Title = new GalneVan.Tools.SysButton.SysLabel();
            this.tblpnlMiddle = new GalneVan.Tools.SysTableLayout.SysTableLayoutPanel();
            this.pnlImage = new GalneVan.Tools.SysPanel.SysPanel();
            this.pctrProcessing = new GalneVan.Tools.SysPictureBox.SysPictureBox();
            this.tblpnlInfo = new GalneVan.Tools.SysTableLayout.SysTableLayoutPanel();
            this.pnlPath = new GalneVan.Tools.SysPanel.SysPanel();
            this.lblPathVal = new GalneVan.Tools.SysButton.SysLabel();
            this.lblDestPath = new GalneVan.Tools.SysButton.SysLabel();
            this.pnlPercent = new GalneVan.Tools.SysPanel.SysPanel();
            this.lblProgressVal = new GalneVan.Tools.SysButton.SysLabel();
            this.lblProgress = new GalneVan.Tools.SysButton.SysLabel();
            this.pnlName = new GalneVan.Tools.SysPanel.SysPanel();
            this.lblFileNameVal = new GalneVan.Tools.SysButton.SysLabel();
            this.lblFileName = new GalneVan.Tools.SysButton.SysLabel();
            this.tblpnlMain.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbxIcon)).BeginInit();
            this.tblpnlMiddle.SuspendLayout();
            this.pnlImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctrProcessing)).BeginInit();
            this.tblpnlInfo.SuspendLayout();
            this.pnlPath.SuspendLayout();
            this.pnlPercent.SuspendLayout();
            this.pnlName.SuspendLayout();
            this.SuspendLayout();
            // 
            // tblpnlMain
            // 
            this.tblpnlMain.ColumnCount = 1;
            this.tblpnlMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblpnlMain.Controls.Add(this.pnlBottom, 0, 2);
            this.tblpnlMain.Controls.Add(this.pnlTop, 0, 0);
            this.tblpnlMain.Controls.Add(this.tblpnlMiddle, 0, 1);
            this.tblpnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblpnlMain.Location = new System.Drawing.Point(0, 0);
            this.tblpnlMain.Margin = new System.Windows.Forms.Padding(0);
            this.tblpnlMain.Name = "tblpnlMain";
            this.tblpnlMain.RowCount = 3;
            this.tblpnlMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.89361F));
            this.tblpnlMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 65.95744F));
            this.tblpnlMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 19.14894F));
            this.tblpnlMain.Size = new System.Drawing.Size(500, 189);
            this.tblpnlMain.TabIndex = 0;
            // 
            // pnlBottom
            // 
            this.pnlBottom.BackgroundImage = global::TORTEZA.FileSystemUIComponent.Properties.Resources.back3;
            this.pnlBottom.Controls.Add(this.sysButton_Stop);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBottom.DoubleBuffer = false;
            this.pnlBottom.IsCurledEdge = false;
            this.pnlBottom.Location = new System.Drawing.Point(0, 152);
            this.pnlBottom.Margin = new System.Windows.Forms.Padding(0);
            this.pnlBottom.Movable = false;
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.BorderColor.Default;
            this.pnlBottom.Size = new System.Drawing.Size(500, 37);
            this.pnlBottom.TabIndex = 2;
            // 
            // sysButton_Stop
            // 
            this.sysButton_Stop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.sysButton_Stop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysButton_Stop.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysButton_Stop.Location = new System.Drawing.Point(414, 8);
            this.sysButton_Stop.Name = "sysButton_Stop";
            this.sysButton_Stop.Size = new System.Drawing.Size(75, 23);
            this.sysButton_Stop.TabIndex = 1;
            this.sysButton_Stop.Text = "Stop";
            this.sysButton_Stop.UseCompatibleTextRendering = true;
            this.sysButton_Stop.UseVisualStyleBackColor = true;
            this.sysButton_Stop.Click += new System.EventHandler(this.sysButton_Stop_Click);
            // 
            // pnlTop
            // 
            this.pnlTop.BackgroundImage = global::TORTEZA.FileSystemUIComponent.Properties.Resources.TitleBack;
            this.pnlTop.Controls.Add(this.picbxIcon);
            this.pnlTop.Controls.Add(this.sysLabel_Title);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTop.DoubleBuffer = false;
            this.pnlTop.IsCurledEdge = false;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Margin = new System.Windows.Forms.Padding(0);
            this.pnlTop.Movable = true;
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.BorderColor.Default;
            this.pnlTop.Size = new System.Drawing.Size(500, 28);
            this.pnlTop.TabIndex = 0;
            // 
            // picbxIcon
            // 
            this.picbxIcon.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picbxIcon.BackColor = System.Drawing.Color.Transparent;
            this.picbxIcon.Image = ((System.Drawing.Image)(resources.GetObject("picbxIcon.Image")));
            this.picbxIcon.Location = new System.Drawing.Point(5, 5);
            this.picbxIcon.Margin = new System.Windows.Forms.Padding(0);
            this.picbxIcon.Name = "picbxIcon";
            this.picbxIcon.Size = new System.Drawing.Size(15, 15);
            this.picbxIcon.TabIndex = 71;
            this.picbxIcon.TabStop = false;
            // 
            // sysLabel_Title
            // 
            this.sysLabel_Title.AutoSize = true;
            this.sysLabel_Title.BackColor = System.Drawing.Color.Transparent;
            this.sysLabel_Title.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLabel_Title.ForeColor = System.Drawing.Color.White;
            this.sysLabel_Title.Location = new System.Drawing.Point(21, 6);
            this.sysLabel_Title.Movable = true;
            this.sysLabel_Title.Name = "sysLabel_Title";
            this.sysLabel_Title.Size = new System.Drawing.Size(61, 13);
            this.sysLabel_Title.TabIndex = 70;
            this.sysLabel_Title.Text = "Exporting";
            // 
            // tblpnlMiddle
            // 
            this.tblpnlMiddle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.tblpnlMiddle.ColumnCount = 2;
            this.tblpnlMiddle.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25.2F));
            this.tblpnlMiddle.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 74.8F));
            this.tblpnlMiddle.Controls.Add(this.pnlImage, 0, 0);
            this.tblpnlMiddle.Controls.Add(this.tblpnlInfo, 1, 0);
            this.tblpnlMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblpnlMiddle.Location = new System.Drawing.Point(0, 28);
            this.tblpnlMiddle.Margin = new System.Windows.Forms.Padding(0);
            this.tblpnlMiddle.Name = "tblpnlMiddle";
            this.tblpnlMiddle.RowCount = 1;
            this.tblpnlMiddle.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblpnlMiddle.Size = new System.Drawing.Size(500, 124);
            this.tblpnlMiddle.TabIndex = 3;
            // 
            // pnlImage
            // 
            this.pnlImage.Controls.Add(this.pctrProcessing);
            this.pnlImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlImage.DoubleBuffer = false;
            this.pnlImage.IsCurledEdge = false;
            this.pnlImage.Location = new System.Drawing.Point(0, 0);
            this.pnlImage.Margin = new System.Windows.Forms.Padding(0);
            this.pnlImage.Movable = false;
            this.pnlImage.Name = "pnlImage";
            this.pnlImage.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.BorderColor.Default;
            this.pnlImage.Size = new System.Drawing.Size(126, 124);
            this.pnlImage.TabIndex = 0;
            // 
            // pctrProcessing
            // 
            this.pctrProcessing.BackColor = System.Drawing.Color.Transparent;
            this.pctrProcessing.Image = global::TORTEZA.FileSystemUIComponent.Properties.Resources._350__1_;
            this.pctrProcessing.Location = new System.Drawing.Point(12, 9);
            this.pctrProcessing.Name = "pctrProcessing";
            this.pctrProcessing.Size = new System.Drawing.Size(105, 103);
            this.pctrProcessing.TabIndex = 0;
            this.pctrProcessing.TabStop = false;
            // 
            // tblpnlInfo
            // 
            this.tblpnlInfo.ColumnCount = 1;
            this.tblpnlInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblpnlInfo.Controls.Add(this.pnlPath, 0, 2);
            this.tblpnlInfo.Controls.Add(this.pnlPercent, 0, 1);
            this.tblpnlInfo.Controls.Add(this.pnlName, 0, 0);
            this.tblpnlInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblpnlInfo.Location = new System.Drawing.Point(126, 0);
            this.tblpnlInfo.Margin = new System.Windows.Forms.Padding(0);
            this.tblpnlInfo.Name = "tblpnlInfo";
            this.tblpnlInfo.RowCount = 3;
            this.tblpnlInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30.58823F));
            this.tblpnlInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 36.07843F));
            this.tblpnlInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tblpnlInfo.Size = new System.Drawing.Size(374, 124);
            this.tblpnlInfo.TabIndex = 1;
            // 
            // pnlPath
            // 
            this.pnlPath.Controls.Add(this.lblPathVal);
            this.pnlPath.Controls.Add(this.lblDestPath);
            this.pnlPath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPath.DoubleBuffer = false;
            this.pnlPath.IsCurledEdge = false;
            this.pnlPath.Location = new System.Drawing.Point(0, 81);
            this.pnlPath.Margin = new System.Windows.Forms.Padding(0);
            this.pnlPath.Movable = false;
            this.pnlPath.Name = "pnlPath";
            this.pnlPath.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.BorderColor.Default;
            this.pnlPath.Size = new System.Drawing.Size(374, 43);
            this.pnlPath.TabIndex = 2;
            // 
            // lblPathVal
            // 
            this.lblPathVal.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPathVal.Location = new System.Drawing.Point(94, 12);
            this.lblPathVal.Movable = false;
            this.lblPathVal.Name = "lblPathVal";
            this.lblPathVal.Size = new System.Drawing.Size(268, 25);
            this.lblPathVal.TabIndex = 4;
            // 
            // lblDestPath
            // 
            this.lblDestPath.AutoSize = true;
            this.lblDestPath.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDestPath.Location = new System.Drawing.Point(13, 12);
            this.lblDestPath.Movable = false;
            this.lblDestPath.Name = "lblDestPath";
            this.lblDestPath.Size = new System.Drawing.Size(42, 13);
            this.lblDestPath.TabIndex = 3;
            this.lblDestPath.Text = "Path : ";
            // 
            // pnlPercent
            // 
            this.pnlPercent.Controls.Add(this.lblProgressVal);
            this.pnlPercent.Controls.Add(this.lblProgress);
            this.pnlPercent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPercent.DoubleBuffer = false;
            this.pnlPercent.IsCurledEdge = false;
            this.pnlPercent.Location = new System.Drawing.Point(0, 37);
            this.pnlPercent.Margin = new System.Windows.Forms.Padding(0);
            this.pnlPercent.Movable = false;
            this.pnlPercent.Name = "pnlPercent";
            this.pnlPercent.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.BorderColor.Default;
            this.pnlPercent.Size = new System.Drawing.Size(374, 44);
            this.pnlPercent.TabIndex = 1;
            // 
            // lblProgressVal
            // 
            this.lblProgressVal.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProgressVal.Location = new System.Drawing.Point(94, 17);
            this.lblProgressVal.Movable = false;
            this.lblProgressVal.Name = "lblProgressVal";
            this.lblProgressVal.Size = new System.Drawing.Size(64, 27);
            this.lblProgressVal.TabIndex = 3;
            // 
            // lblProgress
            // 
            this.lblProgress.AutoSize = true;
            this.lblProgress.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProgress.Location = new System.Drawing.Point(13, 17);
            this.lblProgress.Movable = false;
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(66, 13);
            this.lblProgress.TabIndex = 2;
            this.lblProgress.Text = "Progress : ";
            // 
            // pnlName
            // 
            this.pnlName.Controls.Add(this.lblFileNameVal);
            this.pnlName.Controls.Add(this.lblFileName);
            this.pnlName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlName.DoubleBuffer = false;
            this.pnlName.IsCurledEdge = false;
            this.pnlName.Location = new System.Drawing.Point(0, 0);
            this.pnlName.Margin = new System.Windows.Forms.Padding(0);
            this.pnlName.Movable = false;
            this.pnlName.Name = "pnlName";
            this.pnlName.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.BorderColor.Default;
            this.pnlName.Size = new System.Drawing.Size(374, 37);
            this.pnlName.TabIndex = 0;
            // 
            // lblFileNameVal
            // 
            this.lblFileNameVal.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFileNameVal.Location = new System.Drawing.Point(94, 12);
            this.lblFileNameVal.Movable = false;
            this.lblFileNameVal.Name = "lblFileNameVal";
            this.lblFileNameVal.Size = new System.Drawing.Size(269, 16);
            this.lblFileNameVal.TabIndex = 2;
            // 
            // lblFileName
            // 
            this.lblFileName.AutoSize = true;
            this.lblFileName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFileName.Location = new System.Drawing.Point(13, 12);
            this.lblFileName.Movable = false;
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(70, 13);
            this.lblFileName.TabIndex = 1;
            this.lblFileName.Text = "File Name : ";
            // 
            // ExportProgressView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(500, 189);
            this.Controls.Add(this.tblpnlMain);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ExportProgressView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Exporting";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExportProgressView_FormClosing);
            this.tblpnlMain.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbxIcon)).EndInit();
            this.tblpnlMiddle.ResumeLayout(false);
            this.pnlImage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pctrProcessing)).EndInit();
            this.tblpnlInfo.ResumeLayout(false);
            this.pnlPath.ResumeLayout(false);
            this.pnlPath.PerformLayout();
            this.pnlPercent.ResumeLayout(false);
            this.pnlPercent.PerformLayout();
            this.pnlName.ResumeLayout(false);
            this.pnlName.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
