using System;
using System.Windows.Forms;
using COMMON;

namespace torX
{
    /// <summary>
    /// Reads the wrench's battery voltage (engineer command 81 01, millivolts) and shows it in volts.
    /// </summary>
    public partial class fBattery : Form
    {
        public RCVREC xDev;

        public fBattery(ref RCVREC rDev)
        {
            InitializeComponent();
            xDev = rDev;
        }

        private void fBattery_Load(object sender, EventArgs e)
        {
            if (xDev == null)
            {
                gbRoot.Text = "No Device";
                return;
            }
            gbRoot.Text = String.Format("Device ID:{0} ({1})", xDev.id, xDev.portName);
            byte[] ret = WindowsFormsApplication1.fConfig.engCmd(xDev, ENG.GETBAT);
            if (ret == null)
                lblVolt.Text = "Read Battery Error!";
            else
                lblVolt.Text = string.Format("{0:0.00} V", (ret[5] + (ret[6] << 8)) / 1000.0);
        }
    }
}
