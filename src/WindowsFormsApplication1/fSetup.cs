/*
 * Edits the wrench's presets and SFF flags by keeping two copies of the variable area: varOld
 * mirrors the device and varNew collects the edits. readSetup picks the table layout from the
 * fixed-area version, reads the whole area in 64-byte pieces and shows the active preset.
 * Switching presets stores the shown fields into varNew before showing the next preset. Write
 * stores the current preset, then sends only the bytes where varNew differs from varOld.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using COMMON;
using PARAMS;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// Shows the wrench's active preset with its mode, unit, target and limits, and the SFF flags,
    /// all read from the variable area through fConfig.accParam, and writes back what changed.
    /// </summary>
    public partial class fSetup : Form
    {
        public RCVREC xDev;
        private static readonly CultureInfo inv = CultureInfo.InvariantCulture;
        private devParms[] varT;
        private List<int> presets = new List<int>();   // index in varT of each preset's target entry
        /// <summary>
        /// shown is the preset currently in the fields, or -1 before any is shown. shownUnit is the
        /// unit the target text is written in, and fp holds the torque decimals.
        /// </summary>
        private int activeOff, sffOff, fp, shown = -1, shownUnit;
        private byte[] varOld, varNew;

        public fSetup(ref RCVREC rDev)
        {
            InitializeComponent();
            xDev = rDev;
            foreach (int m in Enum.GetValues(typeof(SMODE))) cbMode.Items.Add(CMM.getMode(m));
            for (int u = SUNIT.NM; u <= SUNIT.KGCM; u++) cbUnit.Items.Add(CMM.getUnitStr(u));
        }

        private void fSetup_Load(object sender, EventArgs e)
        {
            this.Top = FORMPOS.TopHeight;
            this.Width = FORMPOS.Width;
            this.Left = 0;
            if (xDev == null)
            {
                gbRoot.Text = "No Device";
                btnRead.Enabled = btnWrite.Enabled = false;
                return;
            }
            gbRoot.Text = String.Format("Device ID:{0} ({1})", xDev.id, xDev.portName);
            readSetup();
        }

        private void readSetup()
        {
            // The table version (fixed bytes 10-11) picks the layout; torque decimals are the low
            // nibble of fixed byte 70.
            byte[] ver = fConfig.accParam(xDev, 0, 10, 2, null);
            byte[] dec = fConfig.accParam(xDev, 0, 70, 1, null);
            if (ver == null || dec == null)
            {
                MessageBox.Show("Read EEPROM Error!");
                return;
            }
            fp = dec[0] & 0x0F;
            varT = (ver[0] + (ver[1] << 8)) == 0x0101 ? PAR.var0101 : PAR.varDef;
            presets.Clear();
            // The scan stops at the first entry of size 0, so the table must end with one. Each
            // 3-byte entry whose description ends with the target text starts a preset.
            for (int i = 0; varT[i].sz > 0; i++)
            {
                if (varT[i].sz == 3 && varT[i].desc.EndsWith("目標值")) presets.Add(i);
            }
            activeOff = varT.First(p => p.desc.StartsWith("操作模式")).startOff;
            sffOff = varT.First(p => p.desc.StartsWith("SFF")).startOff;
            // The image reaches the end of the furthest entry. With 150 bytes, the reads are 64,
            // 64 and 22 bytes at offsets 0, 64 and 128.
            int end = varT.Max(p => p.startOff + p.sz);
            varOld = new byte[end];
            for (int addr = 0; addr < end; addr += 64)
            {
                byte[] d = fConfig.accParam(xDev, 1, addr, Math.Min(64, end - addr), null);
                if (d == null)
                {
                    varOld = null;
                    MessageBox.Show("Read EEPROM Error!");
                    return;
                }
                Array.Copy(d, 0, varOld, addr, d.Length);
            }
            varNew = (byte[])varOld.Clone();
            chkHold.Checked = (varOld[sffOff] & SFF.HOLD) != 0;
            chkAutoSave.Checked = (varOld[sffOff] & SFF.AUTOSAVE) != 0;
            chkNGGo.Checked = (varOld[sffOff] & SFF.NGGO) != 0;
            // Clearing the items drops the selection, so setting the active preset raises the
            // change handler. Resetting shown to -1 keeps that handler from storing stale fields
            // over the fresh image. With no presets the index becomes -1 and nothing is shown.
            shown = -1;
            cbPreset.Items.Clear();
            for (int i = 0; i < presets.Count; i++) cbPreset.Items.Add(string.Format("m{0:X}", i));
            cbPreset.SelectedIndex = Math.Min((int)varOld[activeOff], presets.Count - 1);
        }

        // in.lb and kg.cm carry one decimal fewer than N.m and ft.lb, whose decimals fp gives.
        private int decimals(int unit)
        {
            // Example: fp 2 gives N.m two decimals and in.lb one, while fp 0 stays 0 for every
            // unit.
            return (unit == SUNIT.INLB || unit == SUNIT.KGCM) ? Math.Max(fp - 1, 0) : fp;
        }

        // A raw target as the screen shows it in unit, and a shown target back to raw.
        private string targetText(int raw, int unit)
        {
            int d = decimals(unit);
            return (raw / Math.Pow(10, d)).ToString(CMM.getFixFormat(d), inv);
        }

        private int targetRaw(double target, int unit)
        {
            // The reverse of targetText: 12.34 in a two-decimal unit gives 1234.
            return (int)Math.Round(target * Math.Pow(10, decimals(unit)));
        }

        // The entries after a preset's target: mode and unit, upper limit, lower limit.
        private int off(int preset, int entry)
        {
            return varT[presets[preset] + entry].startOff;
        }

        private void showPreset(int i)
        {
            int t = off(i, 0);
            // The target is 3 bytes, low byte first, so D2 04 00 is 1234.
            int target = varNew[t] | varNew[t + 1] << 8 | varNew[t + 2] << 16;
            byte mu = varNew[off(i, 1)];
            // The high nibble is the mode and the low nibble the unit, clamped to QC and KGCM. For
            // example, 0x21 gives mode 2 and unit 1.
            cbMode.SelectedIndex = Math.Min(mu >> 4, (int)SMODE.QC);
            shownUnit = Math.Min(mu & 0x0F, SUNIT.KGCM);
            cbUnit.SelectedIndex = shownUnit;
            tbTarget.Text = targetText(target, shownUnit);
            // Limits are stored as tenths of a percent in one byte, so 55 shows as 5.5.
            tbUpper.Text = (varNew[off(i, 2)] / 10.0).ToString("0.0", inv);
            tbLower.Text = (varNew[off(i, 3)] / 10.0).ToString("0.0", inv);
            shown = i;
        }

        /// <summary>
        /// Puts the shown preset's fields into the image to write; false, with a message, when
        /// the target or a limit is not a number.
        /// </summary>
        private bool keepPreset()
        {
            double target, up, low;
            if (!double.TryParse(tbTarget.Text, NumberStyles.Float, inv, out target) ||
                !double.TryParse(tbUpper.Text, NumberStyles.Float, inv, out up) ||
                !double.TryParse(tbLower.Text, NumberStyles.Float, inv, out low))
            {
                MessageBox.Show("Target and limits must be numbers!");
                return false;
            }
            // The target scales by the unit now selected, which is the unit its text is written in
            // after cbUnit_SelectedIndexChanged.
            int raw = targetRaw(target, cbUnit.SelectedIndex);
            int t = off(shown, 0);
            for (int k = 0; k < 3; k++) varNew[t + k] = (byte)(raw >> (8 * k));
            varNew[off(shown, 1)] = (byte)((cbMode.SelectedIndex << 4) | cbUnit.SelectedIndex);
            varNew[off(shown, 2)] = (byte)Math.Round(up * 10);
            varNew[off(shown, 3)] = (byte)Math.Round(low * 10);
            return true;
        }

        private void cbPreset_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbPreset.SelectedIndex == shown) return;
            if (shown >= 0 && !keepPreset())
            {
                // Setting the index back re-enters this handler, which returns at once because the
                // index equals shown.
                cbPreset.SelectedIndex = shown;
                return;
            }
            showPreset(cbPreset.SelectedIndex);
        }

        private void cbUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (shown < 0 || cbUnit.SelectedIndex == shownUnit) return;
            double target;
            if (double.TryParse(tbTarget.Text, NumberStyles.Float, inv, out target))
            {
                // The text is turned back into raw units of the old unit, converted, and shown
                // with the new unit's decimals. Text that does not parse is left as it is, but
                // shownUnit still follows the new selection.
                int raw = CMM.torqConvert(targetRaw(target, shownUnit), shownUnit, cbUnit.SelectedIndex);
                tbTarget.Text = targetText(raw, cbUnit.SelectedIndex);
            }
            shownUnit = cbUnit.SelectedIndex;
        }

        private void btnRead_Click(object sender, EventArgs e)
        {
            readSetup();
        }

        private void btnWrite_Click(object sender, EventArgs e)
        {
            if (varNew == null || shown < 0 || !keepPreset()) return;
            varNew[activeOff] = (byte)cbPreset.SelectedIndex;
            int flags = (chkHold.Checked ? SFF.HOLD : 0) | (chkAutoSave.Checked ? SFF.AUTOSAVE : 0) | (chkNGGo.Checked ? SFF.NGGO : 0);
            // The bits of the SFF byte other than the three flags keep their value.
            varNew[sffOff] = (byte)((varNew[sffOff] & ~(SFF.HOLD | SFF.AUTOSAVE | SFF.NGGO)) | flags);
            // Only the changed bytes are written, a run at a time, and each echo must match.
            for (int i = 0; i < varNew.Length;)
            {
                if (varNew[i] == varOld[i])
                {
                    i++;
                    continue;
                }
                // A run grows while bytes keep differing, up to 64. With changes at 5, 6, 7 and
                // 20, the writes are 3 bytes at 5 and 1 byte at 20.
                int n = 1;
                while (i + n < varNew.Length && varNew[i + n] != varOld[i + n] && n < 64) n++;
                byte[] d = varNew.Skip(i).Take(n).ToArray();
                byte[] ret = fConfig.accParam(xDev, 1, i, n, d);
                if (ret == null || !d.SequenceEqual(ret))
                {
                    MessageBox.Show("Write EEPROM Error!");
                    return;
                }
                // varOld follows each confirmed run, so after a failure a second Write sends only
                // what is still different.
                Array.Copy(d, 0, varOld, i, n);
                i += n;
            }
        }
    }
}
