namespace WindowsFormsApplication1
{
    partial class fUpload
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
            this.dgvRec = new System.Windows.Forms.DataGridView();
            this.gbRoot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRec)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvRec
            // 
            this.dgvRec.AllowUserToAddRows = false;
            this.dgvRec.ColumnCount = 8;
            this.dgvRec.Columns[0].HeaderText = "Date Time";
            this.dgvRec.Columns[1].HeaderText = "Seq No";
            this.dgvRec.Columns[2].HeaderText = "Mode";
            this.dgvRec.Columns[3].HeaderText = "Unit";
            this.dgvRec.Columns[4].HeaderText = "Target";
            this.dgvRec.Columns[5].HeaderText = "Torque";
            this.dgvRec.Columns[6].HeaderText = "Upper %";
            this.dgvRec.Columns[7].HeaderText = "Lower %";
            this.dgvRec.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvRec.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvRec.Name = "dgvRec";
            this.dgvRec.ReadOnly = true;
            this.dgvRec.RowHeadersVisible = false;
            // 
            // gbRoot
            // 
            this.gbRoot.Controls.Add(this.dgvRec);
            this.gbRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbRoot.Font = new System.Drawing.Font("Arial Black", 12F);
            this.gbRoot.Name = "gbRoot";
            this.gbRoot.TabStop = false;
            this.gbRoot.Text = "Device";
            // 
            // fUpload
            // 
            this.ClientSize = new System.Drawing.Size(1008, 562);
            this.Controls.Add(this.gbRoot);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.Name = "fUpload";
            this.Text = "Upload";
            this.Load += new System.EventHandler(this.fUpload_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.fUpload_FormClosing);
            this.gbRoot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvRec)).EndInit();
            this.ResumeLayout(false);
        }

        protected System.Windows.Forms.GroupBox gbRoot;
        protected System.Windows.Forms.DataGridView dgvRec;
    }
}
