namespace torX
{
    partial class fBattery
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
            this.gbRoot = new System.Windows.Forms.GroupBox();
            this.lblVolt = new System.Windows.Forms.Label();
            this.gbRoot.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblVolt
            // 
            this.lblVolt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblVolt.Font = new System.Drawing.Font("Arial Black", 24F);
            this.lblVolt.Name = "lblVolt";
            this.lblVolt.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gbRoot
            // 
            this.gbRoot.Controls.Add(this.lblVolt);
            this.gbRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbRoot.Font = new System.Drawing.Font("Arial Black", 12F);
            this.gbRoot.Name = "gbRoot";
            this.gbRoot.TabStop = false;
            this.gbRoot.Text = "Device";
            // 
            // fBattery
            // 
            this.ClientSize = new System.Drawing.Size(400, 200);
            this.Controls.Add(this.gbRoot);
            this.Name = "fBattery";
            this.Text = "Battery";
            this.Load += new System.EventHandler(this.fBattery_Load);
            this.gbRoot.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox gbRoot;
        private System.Windows.Forms.Label lblVolt;
    }
}
