namespace WindowsFormsApplication1
{
    partial class fFWupg
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fFWupg));
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.pgUpd = new System.Windows.Forms.ProgressBar();
            this.btnUpgFW = new System.Windows.Forms.Button();
            this.gbRoot = new System.Windows.Forms.GroupBox();
            this.gbRoot.SuspendLayout();
            this.SuspendLayout();
            // 
            // richTextBox1
            // 
            this.richTextBox1.Font = new System.Drawing.Font("Arial Black", 16F, System.Drawing.FontStyle.Bold);
            this.richTextBox1.ForeColor = System.Drawing.Color.Red;
            this.richTextBox1.Location = new System.Drawing.Point(13, 221);
            this.richTextBox1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(982, 215);
            this.richTextBox1.TabIndex = 7;
            this.richTextBox1.Text = "Warning, incorrect operation may lead to unrecoverable damage to the device! \nPle" +
    "ase keep power on and cable connected well during upgrading.";
            // 
            // pgUpd
            // 
            this.pgUpd.Location = new System.Drawing.Point(13, 33);
            this.pgUpd.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pgUpd.Maximum = 1000;
            this.pgUpd.Name = "pgUpd";
            this.pgUpd.Size = new System.Drawing.Size(982, 151);
            this.pgUpd.Step = 1;
            this.pgUpd.TabIndex = 6;
            this.pgUpd.Visible = false;
            // 
            // btnUpgFW
            // 
            this.btnUpgFW.Location = new System.Drawing.Point(330, 76);
            this.btnUpgFW.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnUpgFW.Name = "btnUpgFW";
            this.btnUpgFW.Size = new System.Drawing.Size(336, 58);
            this.btnUpgFW.TabIndex = 5;
            this.btnUpgFW.Text = "Upgrade Firmware";
            this.btnUpgFW.UseVisualStyleBackColor = true;
            this.btnUpgFW.Click += new System.EventHandler(this.btnUpgFW_Click);
            // 
            // gbRoot
            // 
            this.gbRoot.Controls.Add(this.btnUpgFW);
            this.gbRoot.Controls.Add(this.richTextBox1);
            this.gbRoot.Controls.Add(this.pgUpd);
            this.gbRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbRoot.Font = new System.Drawing.Font("Arial Black", 12F);
            this.gbRoot.Location = new System.Drawing.Point(0, 0);
            this.gbRoot.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.gbRoot.Name = "gbRoot";
            this.gbRoot.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.gbRoot.Size = new System.Drawing.Size(1008, 562);
            this.gbRoot.TabIndex = 8;
            this.gbRoot.TabStop = false;
            this.gbRoot.Text = "Device";
            // 
            // fFWupg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 562);
            this.Controls.Add(this.gbRoot);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "fFWupg";
            this.Text = "Firmware Upgrade";
            this.Load += new System.EventHandler(this.fFWupg_Load);
            this.gbRoot.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.ProgressBar pgUpd;
        private System.Windows.Forms.Button btnUpgFW;
        private System.Windows.Forms.GroupBox gbRoot;
    }
}
