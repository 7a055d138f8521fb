namespace WindowsFormsApplication1
{
    partial class fADC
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
            this.lblCount = new System.Windows.Forms.Label();
            this.btnRead = new System.Windows.Forms.Button();
            this.btnZero = new System.Windows.Forms.Button();
            this.lblRef = new System.Windows.Forms.Label();
            this.tbRef = new System.Windows.Forms.TextBox();
            this.btnCal = new System.Windows.Forms.Button();
            this.lblK = new System.Windows.Forms.Label();
            this.gbRoot.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblCount
            // 
            this.lblCount.Location = new System.Drawing.Point(20, 40);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(300, 30);
            this.lblCount.Text = "ADC: -";
            // 
            // btnRead
            // 
            this.btnRead.Location = new System.Drawing.Point(340, 35);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new System.Drawing.Size(160, 40);
            this.btnRead.Text = "Read";
            this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
            // 
            // btnZero
            // 
            this.btnZero.Location = new System.Drawing.Point(520, 35);
            this.btnZero.Name = "btnZero";
            this.btnZero.Size = new System.Drawing.Size(160, 40);
            this.btnZero.Text = "Zero";
            this.btnZero.Click += new System.EventHandler(this.btnZero_Click);
            // 
            // lblRef
            // 
            this.lblRef.Location = new System.Drawing.Point(20, 100);
            this.lblRef.Name = "lblRef";
            this.lblRef.Size = new System.Drawing.Size(200, 30);
            this.lblRef.Text = "Reference torque";
            // 
            // tbRef
            // 
            this.tbRef.Location = new System.Drawing.Point(230, 97);
            this.tbRef.Name = "tbRef";
            this.tbRef.Size = new System.Drawing.Size(100, 30);
            // 
            // btnCal
            // 
            this.btnCal.Location = new System.Drawing.Point(340, 92);
            this.btnCal.Name = "btnCal";
            this.btnCal.Size = new System.Drawing.Size(160, 40);
            this.btnCal.Text = "Calibrate";
            this.btnCal.Click += new System.EventHandler(this.btnCal_Click);
            // 
            // lblK
            // 
            this.lblK.Location = new System.Drawing.Point(20, 160);
            this.lblK.Name = "lblK";
            this.lblK.Size = new System.Drawing.Size(400, 30);
            // 
            // gbRoot
            // 
            this.gbRoot.Controls.Add(this.lblCount);
            this.gbRoot.Controls.Add(this.btnRead);
            this.gbRoot.Controls.Add(this.btnZero);
            this.gbRoot.Controls.Add(this.lblRef);
            this.gbRoot.Controls.Add(this.tbRef);
            this.gbRoot.Controls.Add(this.btnCal);
            this.gbRoot.Controls.Add(this.lblK);
            this.gbRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbRoot.Font = new System.Drawing.Font("Arial Black", 12F);
            this.gbRoot.Name = "gbRoot";
            this.gbRoot.TabStop = false;
            this.gbRoot.Text = "Device";
            // 
            // fADC
            // 
            this.ClientSize = new System.Drawing.Size(1008, 300);
            this.Controls.Add(this.gbRoot);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.Name = "fADC";
            this.Text = "CAL";
            this.Load += new System.EventHandler(this.fADC_Load);
            this.gbRoot.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox gbRoot;
        private System.Windows.Forms.Label lblCount;
        private System.Windows.Forms.Button btnRead;
        private System.Windows.Forms.Button btnZero;
        private System.Windows.Forms.Label lblRef;
        private System.Windows.Forms.TextBox tbRef;
        private System.Windows.Forms.Button btnCal;
        private System.Windows.Forms.Label lblK;
    }
}
