namespace WindowsFormsApplication1
{
    partial class fMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fMain));
            this.lbPath = new System.Windows.Forms.Label();
            this.clbPorts = new System.Windows.Forms.CheckedListBox();
            this.menuMain = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuNew = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.menuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.versionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.v09ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wiFiReceiverToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lblDeviceNotFound = new System.Windows.Forms.Label();
            this.tspMain = new System.Windows.Forms.ToolStrip();
            this.tsbScan = new System.Windows.Forms.ToolStripButton();
            this.tsbFile = new System.Windows.Forms.ToolStripButton();
            this.tsbUpload = new System.Windows.Forms.ToolStripButton();
            this.tsbChart = new System.Windows.Forms.ToolStripButton();
            this.tsbSetup = new System.Windows.Forms.ToolStripButton();
            this.tsbConfig = new System.Windows.Forms.ToolStripButton();
            this.tsbADCCAL = new System.Windows.Forms.ToolStripButton();
            this.tsbFWUpg = new System.Windows.Forms.ToolStripButton();
            this.spMain = new System.Windows.Forms.SplitContainer();
            this.gbMain = new System.Windows.Forms.GroupBox();
            this.menuMain.SuspendLayout();
            this.tspMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spMain)).BeginInit();
            this.spMain.Panel1.SuspendLayout();
            this.spMain.SuspendLayout();
            this.gbMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbPath
            // 
            this.lbPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbPath.Font = new System.Drawing.Font("Arial Black", 12F, System.Drawing.FontStyle.Bold);
            this.lbPath.Location = new System.Drawing.Point(0, 96);
            this.lbPath.Name = "lbPath";
            this.lbPath.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lbPath.Size = new System.Drawing.Size(289, 28);
            this.lbPath.TabIndex = 4;
            this.lbPath.Text = "label3";
            this.lbPath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // clbPorts
            // 
            this.clbPorts.ColumnWidth = 180;
            this.clbPorts.Font = new System.Drawing.Font("Arial Black", 12F, System.Drawing.FontStyle.Bold);
            this.clbPorts.FormattingEnabled = true;
            this.clbPorts.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.clbPorts.Items.AddRange(new object[] {
            "ID:66888(COM99)"});
            this.clbPorts.Location = new System.Drawing.Point(3, 15);
            this.clbPorts.MinimumSize = new System.Drawing.Size(200, 80);
            this.clbPorts.MultiColumn = true;
            this.clbPorts.Name = "clbPorts";
            this.clbPorts.Size = new System.Drawing.Size(278, 79);
            this.clbPorts.TabIndex = 5;
            this.clbPorts.ThreeDCheckBoxes = true;
            // 
            // menuMain
            // 
            this.menuMain.Enabled = false;
            this.menuMain.Font = new System.Drawing.Font("Arial Black", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.menuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.versionToolStripMenuItem,
            this.wiFiReceiverToolStripMenuItem});
            this.menuMain.Location = new System.Drawing.Point(0, 0);
            this.menuMain.Name = "menuMain";
            this.menuMain.Size = new System.Drawing.Size(1015, 27);
            this.menuMain.TabIndex = 7;
            this.menuMain.Text = "menuStrip1";
            this.menuMain.Visible = false;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuNew,
            this.menuOpen,
            this.menuExit});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(49, 23);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // menuNew
            // 
            this.menuNew.Name = "menuNew";
            this.menuNew.Size = new System.Drawing.Size(117, 24);
            this.menuNew.Text = "New";
            this.menuNew.Click += new System.EventHandler(this.menuNew_Click);
            // 
            // menuOpen
            // 
            this.menuOpen.Name = "menuOpen";
            this.menuOpen.Size = new System.Drawing.Size(117, 24);
            this.menuOpen.Text = "Open";
            this.menuOpen.Click += new System.EventHandler(this.menuOpen_Click);
            // 
            // menuExit
            // 
            this.menuExit.Name = "menuExit";
            this.menuExit.Size = new System.Drawing.Size(117, 24);
            this.menuExit.Text = "Exit";
            this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
            // 
            // versionToolStripMenuItem
            // 
            this.versionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.v09ToolStripMenuItem});
            this.versionToolStripMenuItem.Name = "versionToolStripMenuItem";
            this.versionToolStripMenuItem.Size = new System.Drawing.Size(78, 23);
            this.versionToolStripMenuItem.Text = "Version";
            // 
            // v09ToolStripMenuItem
            // 
            this.v09ToolStripMenuItem.Name = "v09ToolStripMenuItem";
            this.v09ToolStripMenuItem.Size = new System.Drawing.Size(121, 24);
            this.v09ToolStripMenuItem.Text = "V1.01";
            // 
            // wiFiReceiverToolStripMenuItem
            // 
            this.wiFiReceiverToolStripMenuItem.Enabled = false;
            this.wiFiReceiverToolStripMenuItem.Name = "wiFiReceiverToolStripMenuItem";
            this.wiFiReceiverToolStripMenuItem.Size = new System.Drawing.Size(126, 23);
            this.wiFiReceiverToolStripMenuItem.Text = "WiFi Receiver";
            this.wiFiReceiverToolStripMenuItem.Visible = false;
            // 
            // lblDeviceNotFound
            // 
            this.lblDeviceNotFound.AutoSize = true;
            this.lblDeviceNotFound.Font = new System.Drawing.Font("Arial Black", 12F, System.Drawing.FontStyle.Bold);
            this.lblDeviceNotFound.Location = new System.Drawing.Point(6, 43);
            this.lblDeviceNotFound.Name = "lblDeviceNotFound";
            this.lblDeviceNotFound.Size = new System.Drawing.Size(165, 23);
            this.lblDeviceNotFound.TabIndex = 8;
            this.lblDeviceNotFound.Text = "Device Not Found";
            // 
            // tspMain
            // 
            this.tspMain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tspMain.Dock = System.Windows.Forms.DockStyle.None;
            this.tspMain.Font = new System.Drawing.Font("Arial Black", 12F, System.Drawing.FontStyle.Bold);
            this.tspMain.ImageScalingSize = new System.Drawing.Size(80, 80);
            this.tspMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbScan,
            this.tsbFile,
            this.tsbUpload,
            this.tsbChart,
            this.tsbSetup,
            this.tsbConfig,
            this.tsbADCCAL,
            this.tsbFWUpg});
            this.tspMain.Location = new System.Drawing.Point(284, 15);
            this.tspMain.Name = "tspMain";
            this.tspMain.Size = new System.Drawing.Size(721, 110);
            this.tspMain.Stretch = true;
            this.tspMain.TabIndex = 0;
            // 
            // tsbScan
            // 
            this.tsbScan.Image = ((System.Drawing.Image)(resources.GetObject("tsbScan.Image")));
            this.tsbScan.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbScan.Name = "tsbScan";
            this.tsbScan.Size = new System.Drawing.Size(84, 107);
            this.tsbScan.Text = "Scan";
            this.tsbScan.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbScan.ToolTipText = "Scan Device";
            this.tsbScan.Click += new System.EventHandler(this.tsbScan_Click);
            // 
            // tsbFile
            // 
            this.tsbFile.Image = ((System.Drawing.Image)(resources.GetObject("tsbFile.Image")));
            this.tsbFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFile.Name = "tsbFile";
            this.tsbFile.Size = new System.Drawing.Size(84, 107);
            this.tsbFile.Text = "File";
            this.tsbFile.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbFile.Click += new System.EventHandler(this.tsbFile_Click);
            // 
            // tsbUpload
            // 
            this.tsbUpload.Image = ((System.Drawing.Image)(resources.GetObject("tsbUpload.Image")));
            this.tsbUpload.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbUpload.Name = "tsbUpload";
            this.tsbUpload.Size = new System.Drawing.Size(84, 107);
            this.tsbUpload.Text = "Upload";
            this.tsbUpload.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbUpload.ToolTipText = "Upload";
            this.tsbUpload.Click += new System.EventHandler(this.tsbUpload_Click);
            // 
            // tsbChart
            // 
            this.tsbChart.Image = ((System.Drawing.Image)(resources.GetObject("tsbChart.Image")));
            this.tsbChart.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbChart.Name = "tsbChart";
            this.tsbChart.Size = new System.Drawing.Size(84, 107);
            this.tsbChart.Text = "Chart";
            this.tsbChart.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbChart.Click += new System.EventHandler(this.tsbChart_Click);
            // 
            // tsbSetup
            // 
            this.tsbSetup.Image = ((System.Drawing.Image)(resources.GetObject("tsbSetup.Image")));
            this.tsbSetup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSetup.Name = "tsbSetup";
            this.tsbSetup.Size = new System.Drawing.Size(84, 107);
            this.tsbSetup.Text = "Setup";
            this.tsbSetup.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbSetup.Click += new System.EventHandler(this.tsbSetup_Click);
            // 
            // tsbConfig
            // 
            this.tsbConfig.Image = ((System.Drawing.Image)(resources.GetObject("tsbConfig.Image")));
            this.tsbConfig.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbConfig.Name = "tsbConfig";
            this.tsbConfig.Size = new System.Drawing.Size(84, 107);
            this.tsbConfig.Text = "Config";
            this.tsbConfig.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbConfig.Click += new System.EventHandler(this.tsbConfig_Click);
            // 
            // tsbADCCAL
            // 
            this.tsbADCCAL.Image = ((System.Drawing.Image)(resources.GetObject("tsbADCCAL.Image")));
            this.tsbADCCAL.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbADCCAL.Name = "tsbADCCAL";
            this.tsbADCCAL.Size = new System.Drawing.Size(84, 107);
            this.tsbADCCAL.Text = "CAL";
            this.tsbADCCAL.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbADCCAL.Click += new System.EventHandler(this.tsbADCCAL_Click);
            // 
            // tsbFWUpg
            // 
            this.tsbFWUpg.Image = ((System.Drawing.Image)(resources.GetObject("tsbFWUpg.Image")));
            this.tsbFWUpg.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFWUpg.Name = "tsbFWUpg";
            this.tsbFWUpg.Size = new System.Drawing.Size(121, 107);
            this.tsbFWUpg.Text = "FW Upgrade";
            this.tsbFWUpg.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbFWUpg.Click += new System.EventHandler(this.tsbFWUpg_Click);
            // 
            // spMain
            // 
            this.spMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.spMain.Location = new System.Drawing.Point(0, 0);
            this.spMain.Name = "spMain";
            this.spMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // spMain.Panel1
            // 
            this.spMain.Panel1.Controls.Add(this.gbMain);
            this.spMain.Panel2Collapsed = true;
            this.spMain.Size = new System.Drawing.Size(1008, 124);
            this.spMain.SplitterDistance = 99;
            this.spMain.TabIndex = 9;
            // 
            // gbMain
            // 
            this.gbMain.Controls.Add(this.lbPath);
            this.gbMain.Controls.Add(this.tspMain);
            this.gbMain.Controls.Add(this.lblDeviceNotFound);
            this.gbMain.Controls.Add(this.clbPorts);
            this.gbMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMain.Location = new System.Drawing.Point(0, 0);
            this.gbMain.Name = "gbMain";
            this.gbMain.Size = new System.Drawing.Size(1008, 124);
            this.gbMain.TabIndex = 9;
            this.gbMain.TabStop = false;
            // 
            // fMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(1008, 124);
            this.Controls.Add(this.spMain);
            this.Controls.Add(this.menuMain);
            this.Font = new System.Drawing.Font("Arial Black", 12F, System.Drawing.FontStyle.Bold);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.Name = "fMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Torque Tool";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.fMain_FormClosing);
            this.Load += new System.EventHandler(this.fMain_Load);
            this.Resize += new System.EventHandler(this.fMain_Resize);
            this.menuMain.ResumeLayout(false);
            this.menuMain.PerformLayout();
            this.tspMain.ResumeLayout(false);
            this.tspMain.PerformLayout();
            this.spMain.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spMain)).EndInit();
            this.spMain.ResumeLayout(false);
            this.gbMain.ResumeLayout(false);
            this.gbMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lbPath;
        private System.Windows.Forms.CheckedListBox clbPorts;
        private System.Windows.Forms.MenuStrip menuMain;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuNew;
        private System.Windows.Forms.ToolStripMenuItem menuOpen;
        private System.Windows.Forms.ToolStripMenuItem menuExit;
        private System.Windows.Forms.ToolStripMenuItem versionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem v09ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem wiFiReceiverToolStripMenuItem;
        private System.Windows.Forms.Label lblDeviceNotFound;
        private System.Windows.Forms.ToolStrip tspMain;
        private System.Windows.Forms.ToolStripButton tsbUpload;
        private System.Windows.Forms.ToolStripButton tsbChart;
        private System.Windows.Forms.ToolStripButton tsbSetup;
        private System.Windows.Forms.ToolStripButton tsbADCCAL;
        private System.Windows.Forms.ToolStripButton tsbConfig;
        private System.Windows.Forms.ToolStripButton tsbScan;
        private System.Windows.Forms.ToolStripButton tsbFWUpg;
        private System.Windows.Forms.SplitContainer spMain;
        private System.Windows.Forms.GroupBox gbMain;
        private System.Windows.Forms.ToolStripButton tsbFile;
    }
}
