namespace WindowsFormsApplication1
{
    partial class fSetup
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
            this.lblPreset = new System.Windows.Forms.Label();
            this.cbPreset = new System.Windows.Forms.ComboBox();
            this.lblMode = new System.Windows.Forms.Label();
            this.cbMode = new System.Windows.Forms.ComboBox();
            this.lblUnit = new System.Windows.Forms.Label();
            this.cbUnit = new System.Windows.Forms.ComboBox();
            this.lblTarget = new System.Windows.Forms.Label();
            this.tbTarget = new System.Windows.Forms.TextBox();
            this.lblUpper = new System.Windows.Forms.Label();
            this.tbUpper = new System.Windows.Forms.TextBox();
            this.lblLower = new System.Windows.Forms.Label();
            this.tbLower = new System.Windows.Forms.TextBox();
            this.chkHold = new System.Windows.Forms.CheckBox();
            this.chkAutoSave = new System.Windows.Forms.CheckBox();
            this.chkNGGo = new System.Windows.Forms.CheckBox();
            this.btnRead = new System.Windows.Forms.Button();
            this.btnWrite = new System.Windows.Forms.Button();
            this.gbRoot.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblPreset, cbPreset
            // 
            this.lblPreset.Location = new System.Drawing.Point(20, 43);
            this.lblPreset.Name = "lblPreset";
            this.lblPreset.Size = new System.Drawing.Size(120, 26);
            this.lblPreset.Text = "Preset";
            this.cbPreset.Location = new System.Drawing.Point(150, 40);
            this.cbPreset.Name = "cbPreset";
            this.cbPreset.Size = new System.Drawing.Size(200, 30);
            this.cbPreset.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblMode, cbMode
            // 
            this.lblMode.Location = new System.Drawing.Point(20, 83);
            this.lblMode.Name = "lblMode";
            this.lblMode.Size = new System.Drawing.Size(120, 26);
            this.lblMode.Text = "Mode";
            this.cbMode.Location = new System.Drawing.Point(150, 80);
            this.cbMode.Name = "cbMode";
            this.cbMode.Size = new System.Drawing.Size(200, 30);
            this.cbMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblUnit, cbUnit
            // 
            this.lblUnit.Location = new System.Drawing.Point(20, 123);
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Size = new System.Drawing.Size(120, 26);
            this.lblUnit.Text = "Unit";
            this.cbUnit.Location = new System.Drawing.Point(150, 120);
            this.cbUnit.Name = "cbUnit";
            this.cbUnit.Size = new System.Drawing.Size(200, 30);
            this.cbUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblTarget, tbTarget
            // 
            this.lblTarget.Location = new System.Drawing.Point(20, 163);
            this.lblTarget.Name = "lblTarget";
            this.lblTarget.Size = new System.Drawing.Size(120, 26);
            this.lblTarget.Text = "Target";
            this.tbTarget.Location = new System.Drawing.Point(150, 160);
            this.tbTarget.Name = "tbTarget";
            this.tbTarget.Size = new System.Drawing.Size(200, 30);
            // 
            // lblUpper, tbUpper
            // 
            this.lblUpper.Location = new System.Drawing.Point(20, 203);
            this.lblUpper.Name = "lblUpper";
            this.lblUpper.Size = new System.Drawing.Size(120, 26);
            this.lblUpper.Text = "Upper %";
            this.tbUpper.Location = new System.Drawing.Point(150, 200);
            this.tbUpper.Name = "tbUpper";
            this.tbUpper.Size = new System.Drawing.Size(200, 30);
            // 
            // lblLower, tbLower
            // 
            this.lblLower.Location = new System.Drawing.Point(20, 243);
            this.lblLower.Name = "lblLower";
            this.lblLower.Size = new System.Drawing.Size(120, 26);
            this.lblLower.Text = "Lower %";
            this.tbLower.Location = new System.Drawing.Point(150, 240);
            this.tbLower.Name = "tbLower";
            this.tbLower.Size = new System.Drawing.Size(200, 30);
            this.chkHold.Location = new System.Drawing.Point(400, 40);
            this.chkHold.Name = "chkHold";
            this.chkHold.Size = new System.Drawing.Size(160, 30);
            this.chkHold.Text = "Hold";
            this.chkAutoSave.Location = new System.Drawing.Point(400, 80);
            this.chkAutoSave.Name = "chkAutoSave";
            this.chkAutoSave.Size = new System.Drawing.Size(160, 30);
            this.chkAutoSave.Text = "AutoSave";
            this.chkNGGo.Location = new System.Drawing.Point(400, 120);
            this.chkNGGo.Name = "chkNGGo";
            this.chkNGGo.Size = new System.Drawing.Size(160, 30);
            this.chkNGGo.Text = "NG-Go";
            this.btnRead.Location = new System.Drawing.Point(400, 160);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new System.Drawing.Size(160, 40);
            this.btnRead.Text = "Read";
            this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
            this.btnWrite.Location = new System.Drawing.Point(400, 210);
            this.btnWrite.Name = "btnWrite";
            this.btnWrite.Size = new System.Drawing.Size(160, 40);
            this.btnWrite.Text = "Write";
            this.btnWrite.Click += new System.EventHandler(this.btnWrite_Click);
            this.cbPreset.SelectedIndexChanged += new System.EventHandler(this.cbPreset_SelectedIndexChanged);
            this.cbUnit.SelectedIndexChanged += new System.EventHandler(this.cbUnit_SelectedIndexChanged);
            // 
            // gbRoot
            // 
            this.gbRoot.Controls.Add(this.lblPreset);
            this.gbRoot.Controls.Add(this.cbPreset);
            this.gbRoot.Controls.Add(this.lblMode);
            this.gbRoot.Controls.Add(this.cbMode);
            this.gbRoot.Controls.Add(this.lblUnit);
            this.gbRoot.Controls.Add(this.cbUnit);
            this.gbRoot.Controls.Add(this.lblTarget);
            this.gbRoot.Controls.Add(this.tbTarget);
            this.gbRoot.Controls.Add(this.lblUpper);
            this.gbRoot.Controls.Add(this.tbUpper);
            this.gbRoot.Controls.Add(this.lblLower);
            this.gbRoot.Controls.Add(this.tbLower);
            this.gbRoot.Controls.Add(this.chkHold);
            this.gbRoot.Controls.Add(this.chkAutoSave);
            this.gbRoot.Controls.Add(this.chkNGGo);
            this.gbRoot.Controls.Add(this.btnRead);
            this.gbRoot.Controls.Add(this.btnWrite);
            this.gbRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbRoot.Font = new System.Drawing.Font("Arial Black", 12F);
            this.gbRoot.Name = "gbRoot";
            this.gbRoot.TabStop = false;
            this.gbRoot.Text = "Device";
            // 
            // fSetup
            // 
            this.ClientSize = new System.Drawing.Size(1008, 562);
            this.Controls.Add(this.gbRoot);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.Name = "fSetup";
            this.Text = "Setup";
            this.Load += new System.EventHandler(this.fSetup_Load);
            this.gbRoot.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox gbRoot;
        private System.Windows.Forms.Label lblPreset;
        private System.Windows.Forms.ComboBox cbPreset;
        private System.Windows.Forms.Label lblMode;
        private System.Windows.Forms.ComboBox cbMode;
        private System.Windows.Forms.Label lblUnit;
        private System.Windows.Forms.ComboBox cbUnit;
        private System.Windows.Forms.Label lblTarget;
        private System.Windows.Forms.TextBox tbTarget;
        private System.Windows.Forms.Label lblUpper;
        private System.Windows.Forms.TextBox tbUpper;
        private System.Windows.Forms.Label lblLower;
        private System.Windows.Forms.TextBox tbLower;
        private System.Windows.Forms.CheckBox chkHold;
        private System.Windows.Forms.CheckBox chkAutoSave;
        private System.Windows.Forms.CheckBox chkNGGo;
        private System.Windows.Forms.Button btnRead;
        private System.Windows.Forms.Button btnWrite;
    }
}
