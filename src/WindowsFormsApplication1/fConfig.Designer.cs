namespace WindowsFormsApplication1
{
    partial class fConfig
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

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fConfig));
            this.btnWriteDevice = new System.Windows.Forms.Button();
            this.btnSetEngineer = new System.Windows.Forms.Button();
            this.btnSaveFile = new System.Windows.Forms.Button();
            this.btnLoadFile = new System.Windows.Forms.Button();
            this.btnReadDevice = new System.Windows.Forms.Button();
            this.gbRoot = new System.Windows.Forms.GroupBox();
            this.spRoot = new System.Windows.Forms.SplitContainer();
            this.spLeft = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnLoadFix = new System.Windows.Forms.Button();
            this.dgvFix = new System.Windows.Forms.DataGridView();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnLoadVar = new System.Windows.Forms.Button();
            this.dgvVar = new System.Windows.Forms.DataGridView();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnFWGEN = new System.Windows.Forms.Button();
            this.btnReadBattery = new System.Windows.Forms.Button();
            this.gbRoot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spRoot)).BeginInit();
            this.spRoot.Panel1.SuspendLayout();
            this.spRoot.Panel2.SuspendLayout();
            this.spRoot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spLeft)).BeginInit();
            this.spLeft.Panel1.SuspendLayout();
            this.spLeft.Panel2.SuspendLayout();
            this.spLeft.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFix)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvVar)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnWriteDevice
            // 
            this.btnWriteDevice.Location = new System.Drawing.Point(6, 69);
            this.btnWriteDevice.Name = "btnWriteDevice";
            this.btnWriteDevice.Size = new System.Drawing.Size(130, 35);
            this.btnWriteDevice.TabIndex = 12;
            this.btnWriteDevice.Text = "寫入參數";
            this.btnWriteDevice.UseVisualStyleBackColor = true;
            this.btnWriteDevice.Click += new System.EventHandler(this.btnWriteDevice_Click);
            // 
            // btnSetEngineer
            // 
            this.btnSetEngineer.Location = new System.Drawing.Point(7, 192);
            this.btnSetEngineer.Name = "btnSetEngineer";
            this.btnSetEngineer.Size = new System.Drawing.Size(129, 38);
            this.btnSetEngineer.TabIndex = 15;
            this.btnSetEngineer.Text = "開啟工程模式";
            this.btnSetEngineer.UseVisualStyleBackColor = true;
            this.btnSetEngineer.Click += new System.EventHandler(this.btnSetEngineer_Click);
            // 
            // btnSaveFile
            // 
            this.btnSaveFile.Location = new System.Drawing.Point(6, 151);
            this.btnSaveFile.Name = "btnSaveFile";
            this.btnSaveFile.Size = new System.Drawing.Size(130, 35);
            this.btnSaveFile.TabIndex = 17;
            this.btnSaveFile.Text = "存成檔案";
            this.btnSaveFile.UseVisualStyleBackColor = true;
            this.btnSaveFile.Click += new System.EventHandler(this.btnSaveFile_Click);
            // 
            // btnLoadFile
            // 
            this.btnLoadFile.Location = new System.Drawing.Point(6, 110);
            this.btnLoadFile.Name = "btnLoadFile";
            this.btnLoadFile.Size = new System.Drawing.Size(130, 35);
            this.btnLoadFile.TabIndex = 18;
            this.btnLoadFile.Text = "載入檔案";
            this.btnLoadFile.UseVisualStyleBackColor = true;
            this.btnLoadFile.Click += new System.EventHandler(this.btnLoadFile_Click);
            // 
            // btnReadDevice
            // 
            this.btnReadDevice.Location = new System.Drawing.Point(6, 28);
            this.btnReadDevice.Name = "btnReadDevice";
            this.btnReadDevice.Size = new System.Drawing.Size(130, 35);
            this.btnReadDevice.TabIndex = 19;
            this.btnReadDevice.Text = "讀取參數";
            this.btnReadDevice.UseVisualStyleBackColor = true;
            this.btnReadDevice.Click += new System.EventHandler(this.btnReadDevice_Click);
            // 
            // gbRoot
            // 
            this.gbRoot.Controls.Add(this.spRoot);
            this.gbRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbRoot.Location = new System.Drawing.Point(0, 0);
            this.gbRoot.Name = "gbRoot";
            this.gbRoot.Size = new System.Drawing.Size(1008, 562);
            this.gbRoot.TabIndex = 20;
            this.gbRoot.TabStop = false;
            this.gbRoot.Text = "Config";
            // 
            // spRoot
            // 
            this.spRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spRoot.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.spRoot.Location = new System.Drawing.Point(3, 26);
            this.spRoot.Name = "spRoot";
            // 
            // spRoot.Panel1
            // 
            this.spRoot.Panel1.Controls.Add(this.spLeft);
            // 
            // spRoot.Panel2
            // 
            this.spRoot.Panel2.Controls.Add(this.groupBox3);
            this.spRoot.Size = new System.Drawing.Size(1002, 533);
            this.spRoot.SplitterDistance = 852;
            this.spRoot.TabIndex = 20;
            // 
            // spLeft
            // 
            this.spLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spLeft.Location = new System.Drawing.Point(0, 0);
            this.spLeft.Name = "spLeft";
            // 
            // spLeft.Panel1
            // 
            this.spLeft.Panel1.Controls.Add(this.groupBox1);
            // 
            // spLeft.Panel2
            // 
            this.spLeft.Panel2.Controls.Add(this.groupBox2);
            this.spLeft.Size = new System.Drawing.Size(852, 533);
            this.spLeft.SplitterDistance = 428;
            this.spLeft.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnLoadFix);
            this.groupBox1.Controls.Add(this.dgvFix);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(428, 533);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "固定區";
            // 
            // btnLoadFix
            // 
            this.btnLoadFix.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnLoadFix.Location = new System.Drawing.Point(6, 501);
            this.btnLoadFix.Name = "btnLoadFix";
            this.btnLoadFix.Size = new System.Drawing.Size(91, 26);
            this.btnLoadFix.TabIndex = 18;
            this.btnLoadFix.Text = "載入檔案";
            this.btnLoadFix.UseVisualStyleBackColor = true;
            this.btnLoadFix.Click += new System.EventHandler(this.btnLoadFix_Click);
            // 
            // dgvFix
            // 
            this.dgvFix.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvFix.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgvFix.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvFix.Location = new System.Drawing.Point(3, 22);
            this.dgvFix.Name = "dgvFix";
            this.dgvFix.RowTemplate.Height = 26;
            this.dgvFix.Size = new System.Drawing.Size(422, 508);
            this.dgvFix.TabIndex = 5;
            this.dgvFix.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvFix_CellEndEdit);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnLoadVar);
            this.groupBox2.Controls.Add(this.dgvVar);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(420, 533);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "變動區";
            // 
            // btnLoadVar
            // 
            this.btnLoadVar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnLoadVar.Location = new System.Drawing.Point(6, 501);
            this.btnLoadVar.Name = "btnLoadVar";
            this.btnLoadVar.Size = new System.Drawing.Size(85, 26);
            this.btnLoadVar.TabIndex = 18;
            this.btnLoadVar.Text = "載入檔案";
            this.btnLoadVar.UseVisualStyleBackColor = true;
            this.btnLoadVar.Click += new System.EventHandler(this.btnLoadVar_Click);
            // 
            // dgvVar
            // 
            this.dgvVar.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvVar.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvVar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvVar.Location = new System.Drawing.Point(3, 22);
            this.dgvVar.Name = "dgvVar";
            this.dgvVar.RowTemplate.Height = 26;
            this.dgvVar.Size = new System.Drawing.Size(414, 508);
            this.dgvVar.TabIndex = 6;
            this.dgvVar.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvVar_CellEndEdit);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btnFWGEN);
            this.groupBox3.Controls.Add(this.btnReadBattery);
            this.groupBox3.Controls.Add(this.btnReadDevice);
            this.groupBox3.Controls.Add(this.btnSetEngineer);
            this.groupBox3.Controls.Add(this.btnSaveFile);
            this.groupBox3.Controls.Add(this.btnWriteDevice);
            this.groupBox3.Controls.Add(this.btnLoadFile);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(0, 0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(146, 533);
            this.groupBox3.TabIndex = 20;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "全部";
            // 
            // btnFWGEN
            // 
            this.btnFWGEN.Location = new System.Drawing.Point(7, 372);
            this.btnFWGEN.Name = "btnFWGEN";
            this.btnFWGEN.Size = new System.Drawing.Size(128, 37);
            this.btnFWGEN.TabIndex = 22;
            this.btnFWGEN.Text = "FWGEN";
            this.btnFWGEN.UseVisualStyleBackColor = true;
            this.btnFWGEN.Click += new System.EventHandler(this.btnFWGEN_Click);
            // 
            // btnReadBattery
            // 
            this.btnReadBattery.Location = new System.Drawing.Point(7, 305);
            this.btnReadBattery.Name = "btnReadBattery";
            this.btnReadBattery.Size = new System.Drawing.Size(128, 32);
            this.btnReadBattery.TabIndex = 21;
            this.btnReadBattery.Text = "Battery";
            this.btnReadBattery.UseVisualStyleBackColor = true;
            this.btnReadBattery.Click += new System.EventHandler(this.btnReadBattery_Click);
            // 
            // fConfig
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(1008, 562);
            this.Controls.Add(this.gbRoot);
            this.Font = new System.Drawing.Font("Arial Black", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "fConfig";
            this.Text = "Config";
            this.Load += new System.EventHandler(this.config_Load);
            this.gbRoot.ResumeLayout(false);
            this.spRoot.Panel1.ResumeLayout(false);
            this.spRoot.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spRoot)).EndInit();
            this.spRoot.ResumeLayout(false);
            this.spLeft.Panel1.ResumeLayout(false);
            this.spLeft.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spLeft)).EndInit();
            this.spLeft.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvFix)).EndInit();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvVar)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button btnWriteDevice;
        private System.Windows.Forms.Button btnSetEngineer;
        private System.Windows.Forms.Button btnSaveFile;
        private System.Windows.Forms.Button btnLoadFile;
        private System.Windows.Forms.Button btnReadDevice;
        private System.Windows.Forms.GroupBox gbRoot;
        private System.Windows.Forms.SplitContainer spRoot;
        private System.Windows.Forms.SplitContainer spLeft;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnLoadFix;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnLoadVar;
        private System.Windows.Forms.DataGridView dgvVar;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.DataGridView dgvFix;
        private System.Windows.Forms.Button btnReadBattery;
        private System.Windows.Forms.Button btnFWGEN;
    }
}
