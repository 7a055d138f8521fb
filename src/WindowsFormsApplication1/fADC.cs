/*
 * Reads the wrench's raw ADC count and turns it into the two fixed-area calibration words. Read
 * must run first, because it fills count and sets haveCount, and both the zero step and the
 * calibrate step need that count. Zero writes the count at fixed offset 32. Calibrate reads the
 * stored zero back from the device, together with the torque decimals, then derives K1 and writes
 * it at offset 40. A write is reported done only when the device echoes the same bytes.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using COMMON;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// Reads the raw ADC count; the zero step writes it as K0 forward (fixed area offset 32), the
    /// calibration step writes K1 forward (offset 40) from a reference torque and the count
    /// under that load: reference x 10^decimals x 65536 / (count - zero).
    /// </summary>
    public partial class fADC : Form
    {
        public RCVREC xDev;
        /// <summary>
        /// The last count read. Zero and calibrate both use it, so a new load needs a new Read
        /// before calibrating.
        /// </summary>
        private int count;
        private bool haveCount = false;

        public fADC(ref RCVREC rDev)
        {
            InitializeComponent();
            xDev = rDev;
        }

        private void fADC_Load(object sender, EventArgs e)
        {
            this.Top = FORMPOS.TopHeight;
            this.Width = FORMPOS.Width;
            this.Left = 0;
            if (xDev != null)
            {
                gbRoot.Text = String.Format("Device ID:{0} ({1})", xDev.id, xDev.portName);
            }
            else
            {
                gbRoot.Text = "No Device";
                btnRead.Enabled = btnZero.Enabled = btnCal.Enabled = false;
            }
        }

        private void btnRead_Click(object sender, EventArgs e)
        {
            byte[] ret = fConfig.engCmd(xDev, ENG.GETADC);
            if (ret == null)
            {
                MessageBox.Show("Read ADC Error!");
                return;
            }
            count = BitConverter.ToInt32(ret, 5);
            haveCount = true;
            lblCount.Text = string.Format("ADC: {0}", count);
        }

        private bool writeFix(int addr, byte[] d)
        {
            // Area 0 is the fixed area. The reply must echo exactly the bytes sent, or the step
            // shows an error and reports nothing done.
            byte[] ret = fConfig.accParam(xDev, 0, addr, d.Length, d);
            if (ret == null || !d.SequenceEqual(ret))
            {
                MessageBox.Show("Write EEPROM Error!");
                return false;
            }
            return true;
        }

        private void btnZero_Click(object sender, EventArgs e)
        {
            if (!haveCount)
            {
                MessageBox.Show("Read the ADC count first!");
                return;
            }
            if (writeFix(32, BitConverter.GetBytes(count)))
                lblK.Text = string.Format("K0: {0}", count);
        }

        private void btnCal_Click(object sender, EventArgs e)
        {
            double reference;
            if (!double.TryParse(tbRef.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out reference))
            {
                MessageBox.Show("The reference torque must be a number!");
                return;
            }
            if (!haveCount)
            {
                MessageBox.Show("Read the ADC count first!");
                return;
            }
            // The zero is read from the device rather than taken from this screen, so a K0 written
            // in an earlier session still counts.
            byte[] k0 = fConfig.accParam(xDev, 0, 32, 4, null);
            byte[] dec = fConfig.accParam(xDev, 0, 70, 1, null);
            if (k0 == null || dec == null)
            {
                MessageBox.Show("Read EEPROM Error!");
                return;
            }
            int zero = BitConverter.ToInt32(k0, 0);
            // Equal counts would make the divisor below zero.
            if (count == zero)
            {
                MessageBox.Show("The count under load equals the zero count!");
                return;
            }
            // Example: reference 12.5 with 2 decimals gives 1250; a count of 30000 and a zero of
            // 10000 give 1250 x 65536 / 20000 = 4096.
            uint k1 = (uint)((long)Math.Round(reference * Math.Pow(10, dec[0] & 0x0F)) * 65536 / (count - zero));
            if (writeFix(40, BitConverter.GetBytes(k1)))
                lblK.Text = string.Format("K1: {0}", k1);
        }
    }
}
