/*
 * Lets the user view, edit and store a device's two parameter areas, the fixed area and the
 * variable area, each shown in its own grid. readParameter fetches an area in chunks of at most 64
 * bytes through accParam; bytes 10–11 of the fixed area form a version word that picks the
 * parameter tables (fixP, varP) that showDeviceParms and paramsToBytesArray use, so the fixed area
 * must be read or loaded before the variable one. Grid edits change each table entry's value, and
 * a write sends either the whole area or only the bytes that differ from what was last shown,
 * depending on the updateAll flags that file loads set. Both areas can also be saved to and loaded
 * from an Intel Hex file, with the variable area placed at 0x8000. The form also turns a text
 * firmware listing into an encrypted, CRC-framed .fw file, sends the engineer command and opens
 * the battery dialog.
 */
using PARAMS;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    public partial class fConfig : Form
    {
        /// <summary>
        /// Bit 0x01 stands for the fixed area and 0x02 for the variable area. Loading an area from
        /// a file sets its bit, and the next write then sends that whole area instead of only the
        /// changed bytes; the bit is cleared after that full write.
        /// </summary>
        public int updateAll = 0;
        /// <summary>
        /// Little-endian word from bytes 10–11 of the fixed area. 0x0101 selects the
        /// fix0101/var0101 tables and any other value selects the default tables, both when reading
        /// and when paramsToBytesArray rebuilds an image.
        /// </summary>
        ushort PAVer;
        /// <summary>
        /// Table for the fixed area; loops walk it until an entry with sz 0. Each entry keeps val,
        /// the raw bytes last shown, and value, the number as edited.
        /// </summary>
        public COMMON.devParms[] fixP;
        public COMMON.devParms[] varP;
        /// <summary>
        /// Passed by ref to every command sent from this form; the constructor replaces this
        /// initial record with the caller's.
        /// </summary>
        public COMMON.RCVREC myDev = new COMMON.RCVREC();
        public fConfig(COMMON.RCVREC torqDev)
        {
            InitializeComponent();
            myDev = torqDev;
        }
        /// <summary>
        /// Same as the static overload, using this form's device.
        /// </summary>
        private byte[] accParam(int accType, int addr, int iLen, byte[] data)
        {
            return accParam(myDev, accType, addr, iLen, data);
        }
        /// <summary>
        /// Frame layout: [1] frame length, [2] FIXACCESS for accType 0 and VARACCESS for any other
        /// value, [3] byte count with bit 7 set when data is written, [4..5] address as low byte
        /// then high byte, then the data, then two trailing bytes left zero. Because bit 7 marks a
        /// write, iLen must stay below 128; the callers here pass at most 64. Returns the reply
        /// payload, or null when there is no reply or the status byte is not 0.
        /// </summary>
        public static byte[] accParam(COMMON.RCVREC dev, int accType, int addr, int iLen, byte[] data)
        {
            int nLen = 8;
            if (data != null)
            {
                nLen += data.Length;
            }
            byte[] cmd = new byte[nLen];
            byte[] ret;
            int idx = 2;
            if (accType == 0)
            {
                cmd[idx++] = COMMON.CMD.FIXACCESS; // fix parameters
            }
            else
            {
                cmd[idx++] = COMMON.CMD.VARACCESS; // var parameters
            }
            if (data != null)
            {
                cmd[idx++] = (byte)(iLen | 0x80);
            }
            else
            {
                cmd[idx++] = (byte)(iLen);
            }
            cmd[idx++] = (byte)(addr);
            cmd[idx++] = (byte)(addr >> 8);
            if (data != null)
            {
                for (int i = 0; i < data.Length; i++)
                {
                    cmd[idx++] = data[i];
                }
            }
            // Leaves room for the two trailing bytes, so cmd[1] ends up equal to the array length:
            // 8 for a read, and 8 + 16 = 24 for a 16-byte write.
            idx += 2;
            cmd[1] = (byte)idx;
            ret = COMMON.URTR.runCmdEx(cmd, ref dev);
            if (ret != null && ret[3] == 0)
            {
                // The payload starts at ret[7] and is ret[1] - 9 bytes long; for example, a reply
                // with ret[1] = 73 gives back 64 bytes.
                idx = ret[1] - 9;
                return ret.Skip(7).Take(idx).ToArray();
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Sends engineer command 81 with sub-code sub and returns the reply, or null unless the
        /// wrench answers with status 0 and the same sub-code.
        /// </summary>
        public static byte[] engCmd(COMMON.RCVREC dev, byte sub)
        {
            byte[] cmd = new byte[8];
            cmd[1] = 6;
            cmd[2] = COMMON.CMD.ENGINEER;
            cmd[3] = sub;
            byte[] ret = COMMON.URTR.runCmdEx(cmd, ref dev);
            return (ret != null && ret[3] == 0 && ret[4] == sub) ? ret : null;
        }
        /// <summary>
        /// Takes a byte image of one area (0 = fixed, any other value = variable) and fills that
        /// area's grid with one row per table entry. It also stores each entry's bytes in val and
        /// its number in value, so the table then matches what is shown. If no table has been
        /// chosen yet, the default tables are used.
        /// </summary>
        private void showDeviceParms(int parArea, byte[] data)
        {
            DataGridView dgv = null;
            if (fixP == null) fixP = PAR.fixDef;
            if (varP == null) varP = PAR.varDef;

            COMMON.devParms[] myPar;
            if (parArea == 0)
            {
                myPar = fixP;
                dgv = dgvFix;
            }
            else
            {
                myPar = varP;
                dgv = dgvVar;
            }
            dgv.ColumnCount = 5;
            // Cuts the grid back to one row before the new rows are added, so rows from an earlier
            // read or load do not stay behind.
            dgv.RowCount = 1;
            dgv.Columns[0].HeaderCell.Value = "位址";
            dgv.Columns[1].HeaderCell.Value = "長度";
            dgv.Columns[2].HeaderCell.Value = "16進制碼";
            dgv.Columns[3].HeaderCell.Value = "值";
            dgv.Columns[4].HeaderCell.Value = "說明";
            // Only column 3, the decimal value, is left editable; the CellEndEdit handlers rely on
            // the hex column sitting just to its left.
            dgv.Columns[0].ReadOnly = true;
            dgv.Columns[1].ReadOnly = true;
            dgv.Columns[2].ReadOnly = true;
            dgv.Columns[4].ReadOnly = true;
            dgv.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dgv.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

            int idx;
            // Stops at the entry with sz 0 that closes each table.
            for (int i = 0; myPar[i].sz > 0; i++)
            {
                uint u = 0;
                for (int j = 0; j < myPar[i].sz; j++)
                {
                    idx = myPar[i].startOff + j;
                    // Bytes past the end of the image read as 0, so a short file image still fills
                    // every row.
                    if (idx < data.Length)
                    {
                        myPar[i].val[j] = data[idx];
                        // Bytes are joined little-endian: bytes 0x34, 0x12 give u = 0x1234 = 4660.
                        u += (uint)myPar[i].val[j] << (8 * j);
                    }
                    else
                    {
                        myPar[i].val[j] = 0;
                    }
                }
                myPar[i].value = u;
                string s = "";
                for (int j = 0; j < myPar[i].sz; j++)
                {
                    // Each byte is put in front of the string, so the hex text reads most
                    // significant byte first: 0x34, 0x12 give "0x1234".
                    s = string.Format("{0:X2}{1}", myPar[i].val[j], s);
                }
                s = "0x" + s;
                dgv.Rows.Add(new string[] { string.Format("0x{0:X2}", myPar[i].startOff), string.Format("{0}", myPar[i].sz), s, u.ToString(), myPar[i].desc });
            }
            dgv.AutoResizeColumns();
            dgv.AutoResizeRows();
            // Mono draws a cell's text only where whole lines fit in the row less 4 px, and its
            // preferred height for one line leaves no room, so no row stays under 28 px.
            foreach (DataGridViewRow r in dgv.Rows) r.Height = Math.Max(r.Height, 28);
        }
        /// <summary>
        /// Reads one area into a 512-byte buffer and shows it. For the fixed area, only the first
        /// 64 bytes are requested at first; that first chunk picks the tables and sets the total
        /// length, then the rest is fetched.
        /// </summary>
        private void readParameter(int parArea)
        {
            byte[] ret;
            byte[] myData = new byte[512];
            int nRemain = 0xff;
            int idx = 0;
            int nRead;
            int retry = 0;

            if (parArea == 0)
            {
                nRemain = 64;
            }
            else
            {
                // Count()-2 skips the closing sz==0 entry, so n is the last real parameter. The
                // fixed area's read picks the table; when it failed there is none to read by.
                if (varP == null) return;
                int n = varP.Count() - 2;
                if (n < 0) return;
                nRemain = varP[n].startOff + varP[n].sz;

                // Rounds the end of the last parameter up to the next multiple of 16, always
                // adding at least one byte: an end of 0x52 gives 0x62 & ~0xF = 0x60, and an end of
                // 0x60 gives 0x70.
                nRemain += 16;
                nRemain = nRemain & ~0xf;
            }
            // A failure does not advance idx, so the same chunk is asked for again. Three failures
            // in a row show an error and leave the grid as it was.
            while (nRemain > 0 && retry < 3)
            {
                nRead = nRemain > 64 ? 64 : nRemain;
                ret = accParam(parArea, idx, nRead, null);
                if (ret != null)
                {
                    if (parArea == 0 && idx == 0)
                    {
                        // ret is the payload of the chunk read at offset 0, so these are bytes
                        // 10–11 of the fixed area, taken as a little-endian word.
                        PAVer = (ushort)(ret[10] + (ret[11] << 8));
                        switch (PAVer)
                        {
                            case 0x0101:
                                fixP = PAR.fix0101;
                                varP = PAR.var0101;
                                break;
                            default:
                                fixP = PAR.fixDef;
                                varP = PAR.varDef;
                                break;
                        }

                        int n = fixP.Count() - 2;
                        if (n < 0) return;
                        // Sets the full length here. The nRead already fetched is subtracted
                        // below, so with a total of 0x60 the next request asks for 32 bytes at
                        // offset 64.
                        nRemain = fixP[n].startOff + fixP[n].sz;

                        nRemain += 16;
                        nRemain = nRemain & ~0xf;
                    }
                    Array.Copy(ret, 0, myData, idx, nRead);
                    idx += nRead;
                    nRemain -= nRead;
                    retry = 0;
                }
                else
                {
                    retry++;
                    if (retry >= 3)
                    {
                        MessageBox.Show("Read EEPROM Error!");
                        return;
                    }
                    else
                    {
                        Console.WriteLine(string.Format("read retry:{0}", retry));
                        // Waits longer after each failure: 200 ms after the first and 800 ms after
                        // the second.
                        System.Threading.Thread.Sleep(200 * retry * retry);
                    }
                }
            }
            if (myData != null) showDeviceParms(parArea, myData);
        }
        /// <summary>
        /// Builds a byte image of one area from the table that PAVer selects. When orig is true it
        /// uses val (the bytes last shown); otherwise it uses value (the edited numbers). The image
        /// ends at the highest parameter end, and bytes that no parameter covers are 0.
        /// </summary>
        private byte[] paramsToBytesArray(int parArea, bool orig)
        {
            COMMON.devParms[] myPar;
            if (parArea == 0)
            {
                switch (PAVer)
                {
                    case 0x0101:
                        myPar = PAR.fix0101;
                        break;
                    default:
                        myPar = PAR.fixDef;
                        break;
                }
            }
            else
            {
                switch (PAVer)
                {
                    case 0x0101:
                        myPar = PAR.var0101;
                        break;
                    default:
                        myPar = PAR.varDef;
                        break;
                }
            }
            byte[] myData = new byte[512];
            int nEnd = 0;
            int idx;
            for (int i = 0; myPar[i].sz > 0; i++)
            {
                idx = myPar[i].startOff;
                int idxEnd = idx + myPar[i].sz;
                if (idxEnd > nEnd) nEnd = idxEnd;

                for (int j = 0; j < myPar[i].sz; j++)
                {
                    if (orig)
                        myData[idx++] = myPar[i].val[j];
                    else
                        myData[idx++] = (byte)(myPar[i].value >> 8 * j);
                }
            }

            byte[] out_Data = new byte[nEnd];
            Array.Copy(myData, out_Data, nEnd);
            return out_Data;
        }
        /// <summary>
        /// Compares the edited image with the image last shown and sends the changed bytes as runs
        /// at their offsets. A run counts as written only when the device echoes back exactly the
        /// bytes sent; the first failure shows an error and stops, leaving later runs unsent.
        /// </summary>
        private void writeParametersDiff(int parArea)
        {
            // Parameters nobody edited give the same bytes in both images, because showDeviceParms
            // set their val and value from the same data.
            byte[] newData = paramsToBytesArray(parArea, false);
            byte[] old_Data = paramsToBytesArray(parArea, true);
            byte[] ret;
            int nTotal = newData.Length;
            int idx = 0;
            int cLen = 0;
            int cIdx = -1;
            bool firstBlock = true;
            bool doIt = false;
            while (idx < nTotal)
            {
                if (firstBlock)
                {
                    if (newData[idx] != old_Data[idx])
                    {
                        firstBlock = false;
                        cIdx = idx;
                        cLen = 1;
                    }
                    idx++;
                }
                else
                {
                    if (newData[idx] != old_Data[idx])
                    {
                        doIt = false;
                        cLen++;
                    }
                    else
                    {
                        doIt = true;
                    }
                    idx++;
                    if (((cIdx + cLen) & 0x3f) == 0x3f)
                    {
                        doIt = true;
                    }
                }
                if (doIt || idx == nTotal)
                {
                    if (cLen > 0)
                    {
                        byte[] d = new byte[cLen];
                        Array.Copy(newData, cIdx, d, 0, cLen);
                        ret = accParam(parArea, cIdx, cLen, d);
                        if (ret == null || !d.SequenceEqual(ret))
                        {
                            MessageBox.Show("Write EEPROM Error!");
                            return;
                        }
                    }
                    cLen = 0;
                    firstBlock = true;
                    cIdx = -1;
                }
            }

        }
        /// <summary>
        /// Sends the whole area in 64-byte chunks, pausing 100 ms between chunks. Each reply must
        /// echo its chunk, and the first mismatch shows an error and stops.
        /// </summary>
        private void writeParameters(int parArea)
        {
            byte[] newData = paramsToBytesArray(parArea, false);
            byte[] ret;
            int nTotal = newData.Length;
            int idx = 0;
            while (nTotal > 0)
            {
                int nWrite = nTotal > 64 ? 64 : nTotal;
                byte[] d = new byte[nWrite];
                Array.Copy(newData, idx, d, 0, nWrite);
                ret = accParam(parArea, idx, nWrite, d);
                if (parArea == 0 && ret != null)
                {
                    // For the fixed-area chunk that covers offset 10, the version bytes are copied
                    // from the reply before the comparison, so a device that keeps its own version
                    // word does not count as a failed write.
                    if (idx <= 10 && (idx + nWrite) >= 10)
                    {
                        d[10] = ret[10];
                        d[11] = ret[11];
                    }
                }
                if (ret == null || !d.SequenceEqual(ret))
                {
                    MessageBox.Show("Write EEPROM Error!");
                    return;
                }
                nTotal -= nWrite;
                idx += nWrite;
                System.Threading.Thread.Sleep(100);
            }
        }
        /// <summary>
        /// The fixed area is read first because that read picks the tables, and the variable read
        /// sizes itself from varP. Both buttons stay disabled while the reads block, and they are
        /// re-enabled even after an error message, because readParameter returns normally.
        /// </summary>
        private void btnReadDevice_Click(object sender, EventArgs e)
        {
            if (myDev != null)
            {
                btnReadDevice.Enabled = false;
                btnWriteDevice.Enabled = false;
                readParameter(0);
                readParameter(1);
                btnReadDevice.Enabled = true;
                btnWriteDevice.Enabled = true;
            }
        }

        /// <summary>
        /// Names the group box after the device id and port and sends a discovery frame: START in
        /// byte 0, length 6, DISCOVERY in byte 2.
        /// </summary>
        private void config_Load(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Maximized;
            if (myDev != null)
            {
                gbRoot.Text = string.Format("Device ID:{0} ({1})", myDev.id, myDev.portName);
                byte[] cmd = new byte[8];
                cmd[0] = COMMON.CMD.START;
                cmd[1] = 6;
                cmd[2] = COMMON.CMD.DISCOVERY;
                COMMON.URTR.runCmd(cmd, ref myDev);
            }
            else
            {
                gbRoot.Text = "No Device";
            }
        }

        private void rbStorL0_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// After a file load, val holds the file's bytes and not the device's, so a diff write
        /// would miss differences with the device; the flag therefore forces a full write for that
        /// area. Areas not loaded from a file are written as diffs against the last read.
        /// </summary>
        private void btnWriteDevice_Click(object sender, EventArgs e)
        {
            btnReadDevice.Enabled = false;
            btnWriteDevice.Enabled = false;
            if ((updateAll & 0x01) > 0)
            {
                writeParameters(0);
                updateAll &= ~0x01;
            }
            else
            {
                writeParametersDiff(0);
            }
            if ((updateAll & 0x02) > 0)
            {
                writeParameters(1);
                updateAll &= ~0x02;
            }
            else
            {
                writeParametersDiff(1);
            }
            btnReadDevice.Enabled = true;
            btnWriteDevice.Enabled = true;
        }

        /// <summary>
        /// Writes each image as type-0 data records of at most 16 bytes; image k starts at address
        /// k * 0x8000, and an end record (type 1) closes the file. For example, a 40-byte first
        /// image gives records of 16, 16 and 8 bytes at 0x0000, 0x0010 and 0x0020, and the second
        /// image starts at 0x8000.
        /// </summary>
        private void torxSaveHex(string fileName, List<byte[]> listData)
        {
            byte recLen;
            ushort totalLen, idx;
            iHex.IntelHex ih = new iHex.IntelHex();
            System.IO.StreamWriter sw = new System.IO.StreamWriter(fileName);
            ushort addrShift = 0;
            foreach (byte[] dt in listData)
            {
                totalLen = (ushort)dt.Length;
                idx = 0;
                while (idx < dt.Length)
                {
                    recLen = (byte)totalLen;
                    if (totalLen > 0x10)
                    {
                        recLen = 0x10;
                    }
                    ih.NewRecord(0, (ushort)(addrShift + idx), dt, idx, recLen);
                    ih.Write(sw);
                    idx += recLen;
                    totalLen -= recLen;
                }
                addrShift += 0x8000;
            }
            ih.NewRecord(1, 0, null, 0, 0);
            ih.Write(sw);
            sw.Close();
        }
        /// <summary>
        /// Splits the records back into images by address. A jump of 0x8000 or more from the
        /// current base starts a new image, as torxSaveHex places them. Each image is copied from
        /// the shared 0x8000-byte buffer.
        /// </summary>
        private List<byte[]> torxLoadHex(string fileName)
        {
            List<byte[]> ret = new List<byte[]>();
            byte[] d = new byte[0x8000];
            int idxPrevBase = 0;
            iHex.IntelHex ih = new iHex.IntelHex();
            System.IO.StreamReader sr = new System.IO.StreamReader(fileName);
            iHex.IntelHexStructure s;
            int maxLen = 0;
            int lastPutData = 0;
            int idxCur = 0;
            try
            {
                do
                {
                    s = ih.Read(sr);
                    if (s != null)
                    {
                        idxCur = s.address;
                        // Length of the current image: the highest end address seen, minus the
                        // current base.
                        int curLen = maxLen - idxPrevBase;
                        // Worked trace for a file from torxSaveHex with images of 0x60 and 0x40
                        // bytes: the record at 0x8000 saves the first 0x60 bytes and moves the
                        // base to 0x8000; the remaining 0x40 bytes are saved after the loop.
                        if (idxCur - idxPrevBase >= 0x8000)
                        {
                            if (curLen > 0)
                            {
                                // need to save data
                                byte[] rd = new byte[curLen];
                                Array.Copy(d, 0, rd, 0, curLen);
                                ret.Add(rd);
                            }
                            // Marks everything up to maxLen as already saved, so the check after
                            // the loop adds an image only if data arrived after the last split.
                            lastPutData = maxLen;
                            idxPrevBase += 0x8000;
                        }
                        if (s.type == 0)
                        {
                            // Places the data at its offset from the current base, so a record at
                            // 0x8010 lands at d[0x10] once the base is 0x8000. The end record,
                            // type 1, is not copied.
                            Array.Copy(s.data, 0, d, s.address - idxPrevBase, s.dataLen);
                            int t = s.address + s.dataLen;
                            if (t > maxLen) maxLen = t;
                        }
                    }
                } while (s != null);
            }
            finally
            {
                sr.Close();
            }
            if (lastPutData < maxLen)
            {
                int curLen = maxLen - idxPrevBase;
                if (curLen > 0)
                {
                    // need to save data
                    byte[] rd = new byte[curLen];
                    Array.Copy(d, 0, rd, 0, curLen);
                    ret.Add(rd);
                }
            }
            return ret;
        }
        /// <summary>
        /// Expects a file with two images: the fixed area first, then the variable area. The
        /// version word in bytes 10–11 of the first image picks the tables and PAVer before both
        /// grids are filled, and both full-write flags are set.
        /// </summary>
        private void btnLoadFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog objSave = new OpenFileDialog();
            objSave.Title = "Enter File Name to Save.";
            objSave.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            objSave.Filter = "Intel Hex files (*.ihx)|*.ihx";
            if (objSave.ShowDialog() == DialogResult.OK)
            {
                string sFilePath = objSave.FileName;
                List<byte[]> listData = torxLoadHex(sFilePath);
                PAVer = (ushort)(listData[0][10] + (listData[0][11] << 8));
                switch (PAVer)
                {
                    case 0x0101:
                        fixP = PAR.fix0101;
                        varP = PAR.var0101;
                        break;
                    default:
                        fixP = PAR.fixDef;
                        varP = PAR.varDef;
                        break;
                }
                showDeviceParms(0, listData[0]);
                showDeviceParms(1, listData[1]);
                updateAll |= 0x03;
            }
        }

        /// <summary>
        /// Reads the number typed into a value cell. Text that is not a number puts back the value
        /// that the hex column to its left still holds, and gives false.
        /// </summary>
        private static bool cellNumber(DataGridView dgv, DataGridViewCellEventArgs e, out uint d)
        {
            DataGridViewRow row = dgv.Rows[e.RowIndex];
            long v;
            bool ok = long.TryParse(Convert.ToString(row.Cells[e.ColumnIndex].Value), out v);
            if (!ok)
                row.Cells[e.ColumnIndex].Value = Convert.ToUInt32(row.Cells[e.ColumnIndex - 1].Value.ToString(), 16).ToString();
            // Casting long to uint wraps modulo 2^32, so typing -1 stores 0xFFFFFFFF. When parsing
            // fails, v is 0, but the caller returns before using d.
            d = (uint)v;
            return ok;
        }

        /// <summary>
        /// Finds the table entry by the offset in column 0 (the "0x" prefix is accepted by base-16
        /// parsing) and stores the typed number as its value. The hex column is then rewritten with
        /// 2, 4 or 8 digits for 1, 2 or other byte counts. The number is not cut to the parameter's
        /// size: 300 in a one-byte row shows 0x12C, and only the low byte, 0x2C, reaches the image.
        /// </summary>
        private void dgvFix_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            uint d;
            if (!cellNumber(dgvFix, e, out d)) return;
            // Column 1 holds the byte count as decimal text but is read here as hex; for the
            // counts 1, 2 and 4 both readings give the same number.
            int idx = Convert.ToInt32(dgvFix.Rows[e.RowIndex].Cells[0].Value.ToString(), 16);
            int cnt = Convert.ToInt32(dgvFix.Rows[e.RowIndex].Cells[1].Value.ToString(), 16);
            int n;
            // Does not stop at the first match, so every entry with this offset takes the new
            // value.
            for (n = 0; fixP[n].sz > 0; n++)
            {
                if (fixP[n].startOff == idx) fixP[n].value = d;
            }
            if (cnt == 1)
            {
                dgvFix.Rows[e.RowIndex].Cells[e.ColumnIndex - 1].Value = string.Format("0x{0:X2}", d);
            }
            else if (cnt == 2)
            {
                dgvFix.Rows[e.RowIndex].Cells[e.ColumnIndex - 1].Value = string.Format("0x{0:X4}", d);
            }
            else
            {
                dgvFix.Rows[e.RowIndex].Cells[e.ColumnIndex - 1].Value = string.Format("0x{0:X8}", d);
            }
        }

        /// <summary>
        /// Same steps as dgvFix_CellEndEdit, applied to varP and the variable grid.
        /// </summary>
        private void dgvVar_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            uint d;
            if (!cellNumber(dgvVar, e, out d)) return;
            int idx = Convert.ToInt32(dgvVar.Rows[e.RowIndex].Cells[0].Value.ToString(), 16);
            int cnt = Convert.ToInt32(dgvVar.Rows[e.RowIndex].Cells[1].Value.ToString(), 16);
            int n;
            for (n = 0; varP[n].sz > 0; n++)
            {
                if (varP[n].startOff == idx) varP[n].value = d;
            }
            if (cnt == 1)
            {
                dgvVar.Rows[e.RowIndex].Cells[e.ColumnIndex - 1].Value = string.Format("0x{0:X2}", d);
            }
            else if (cnt == 2)
            {
                dgvVar.Rows[e.RowIndex].Cells[e.ColumnIndex - 1].Value = string.Format("0x{0:X4}", d);
            }
            else
            {
                dgvVar.Rows[e.RowIndex].Cells[e.ColumnIndex - 1].Value = string.Format("0x{0:X8}", d);
            }
        }

        private void btnSaveFile_Click(object sender, EventArgs e)
        {
            SaveFileDialog objSave = new SaveFileDialog();
            objSave.Title = "Enter File Name to Save.";
            objSave.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            objSave.Filter = "Intel Hex files (*.ihx)|*.ihx";
            // Both images come from the edited values, not from the raw bytes last shown.
            // torxSaveHex puts the second image at 0x8000.
            List<byte[]> listData = new List<byte[]>(new byte[][] { null, null });
            listData[0] = paramsToBytesArray(0, false);
            listData[1] = paramsToBytesArray(1, false);
            if (listData[0] == null || listData[1] == null) return;
            if (objSave.ShowDialog() == DialogResult.OK)
            {
                if (objSave.FileName != "")
                {
                    string sFileName = objSave.FileName;
                    torxSaveHex(sFileName, listData);
                }
            }
        }

        /// <summary>
        /// Fills only the fixed grid, from the file's first image. PAVer and the tables are left as
        /// they are, and only the fixed area's full-write bit is set.
        /// </summary>
        private void btnLoadFix_Click(object sender, EventArgs e)
        {
            OpenFileDialog objSave = new OpenFileDialog();
            objSave.Title = "Enter File Name to Save.";
            objSave.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            objSave.Filter = "Intel Hex files (*.ihx)|*.ihx";
            if (objSave.ShowDialog() == DialogResult.OK)
            {
                string sFilePath = objSave.FileName;
                List<byte[]> listData = torxLoadHex(sFilePath);
                showDeviceParms(0, listData[0]);
                updateAll |= 0x01;
            }
        }

        /// <summary>
        /// Needs the file to hold a second image; that image fills the variable grid and sets the
        /// variable area's full-write bit.
        /// </summary>
        private void btnLoadVar_Click(object sender, EventArgs e)
        {
            OpenFileDialog objSave = new OpenFileDialog();
            objSave.Title = "Enter File Name to Save.";
            objSave.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            objSave.Filter = "Intel Hex files (*.ihx)|*.ihx";
            if (objSave.ShowDialog() == DialogResult.OK)
            {
                string sFilePath = objSave.FileName;
                List<byte[]> listData = torxLoadHex(sFilePath);
                showDeviceParms(1, listData[1]);
                updateAll |= 0x02;
            }
        }

        private void btnSetEngineer_Click(object sender, EventArgs e)
        {
            // The reply is not checked; a failed command leaves no message.
            engCmd(myDev, COMMON.ENG.ENTER);
        }
        /// <summary>
        /// Byte-wise CRC-16 step without a table for the CCITT polynomial 0x1021, most significant
        /// bit first. Each byte is folded into the high byte of crc. genEncFW starts every frame at
        /// 0xFFFF.
        /// </summary>
        private ushort calcCRC16(ushort crc, byte[] data, int off, int len)
        {
            int i = off;
            while (i < len + off)
            {
                byte d = (byte)((crc >> 8 ^ data[i]) & 0xFF);
                d ^= (byte)(d >> 4);
                crc = (ushort)((crc << 8) ^ (d << 12) ^ (d << 5) ^ d);
                i++;
            }
            return crc;
        }
        /// <summary>
        /// Parses a firmware listing line by line. A line starting with '@' opens a frame at that
        /// hex address, a line starting with 'q' or 'Q' closes the last frame and ends parsing, and
        /// any other line holds space-separated hex bytes. Frame layout: [0] command byte, [1..3]
        /// address as 24 bits little-endian, [4..5] payload length little-endian (filled in when
        /// the frame closes), then the data. Each frame is padded and encrypted, a key frame is put
        /// first, and every frame is written out as a hex line with a CRC.
        /// </summary>
        private void genEncFW(string fileName, byte cmdByte)
        {
            int lineCnt = 0;
            string s;
            List<COMMON.BLDR_FRM> fwfrm = new List<COMMON.BLDR_FRM>();
            COMMON.BLDR_FRM currFrm = null;
            byte[] enc0key =
            {
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
            };
            byte[] dec0key =
            {
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
            };
            int currAddr = 0;
            int nfwfrm = 0;
            System.IO.StreamReader file = new System.IO.StreamReader(fileName);
            try
            {
                while (true)
                {
                    s = file.ReadLine();
                    if (s == null)
                    {
                        Console.WriteLine("EOF");
                        break;
                    }
                    if (s[0] == '@')
                    {
                        if (currFrm != null)
                        {
                            currFrm.len = nfwfrm;
                            // Removes the six header bytes, so bytes 4–5 hold only the payload
                            // length; len keeps the full size.
                            nfwfrm -= 6;
                            currFrm.data[4] = (byte)nfwfrm;
                            currFrm.data[5] = (byte)(nfwfrm >> 8);
                            fwfrm.Add(currFrm);
                        }
                        currAddr = Convert.ToInt32(s.Substring(1), 16);
                        currFrm = new COMMON.BLDR_FRM();
                        currFrm.addr = currAddr;
                        nfwfrm = 0;
                        currFrm.data[nfwfrm++] = cmdByte;
                        currFrm.data[nfwfrm++] = (byte)(currAddr & 0xff);
                        currFrm.data[nfwfrm++] = (byte)((currAddr >> 8) & 0xff);
                        currFrm.data[nfwfrm++] = (byte)((currAddr >> 16) & 0xff);
                        currFrm.data[nfwfrm++] = 0;
                        currFrm.data[nfwfrm++] = 0;
                        Console.WriteLine(string.Format("Addr:{0:X4}", currAddr));
                    }
                    else if ((s[0] == 'q') || (s[0] == 'Q'))
                    {
                        if (currFrm == null)
                            break;
                        currFrm.len = nfwfrm;
                        nfwfrm -= 6;
                        currFrm.data[4] = (byte)nfwfrm;
                        currFrm.data[5] = (byte)(nfwfrm >> 8);
                        fwfrm.Add(currFrm);
                        break;
                    }
                    else
                    {
                        // Before a line is added, a frame holding 256 data bytes is closed and a
                        // new one continues at the next address. With 16-byte lines, a frame at
                        // 0x4400 takes 16 lines, and the 17th line starts a frame at 0x4500. A
                        // continuation frame carries 0x10 as its command byte, whatever cmdByte
                        // is.
                        if (nfwfrm >= 256 + 6)
                        {
                            currFrm.len = nfwfrm;
                            nfwfrm -= 6;
                            currFrm.data[4] = (byte)nfwfrm;
                            currFrm.data[5] = (byte)(nfwfrm >> 8);
                            fwfrm.Add(currFrm);
                            currAddr += nfwfrm;

                            currFrm = new COMMON.BLDR_FRM();
                            currFrm.addr = currAddr;
                            nfwfrm = 0;
                            currFrm.data[nfwfrm++] = 0x10;
                            currFrm.data[nfwfrm++] = (byte)(currAddr & 0xff);
                            currFrm.data[nfwfrm++] = (byte)((currAddr >> 8) & 0xff);
                            currFrm.data[nfwfrm++] = (byte)((currAddr >> 16) & 0xff);
                            currFrm.data[nfwfrm++] = 0;
                            currFrm.data[nfwfrm++] = 0;
                        }
                        foreach (string w in s.Split(' '))
                        {
                            if (w.Length > 0)
                            {
                                currFrm.data[nfwfrm++] = Convert.ToByte(w, 16);
                            }
                        }
                    }
                    lineCnt++;
                }
            }
            finally
            {
                file.Close();
            }
            System.Guid g = Guid.NewGuid();
            Random r = new Random(g.GetHashCode());

            foreach (COMMON.BLDR_FRM f in fwfrm)
            {
                // Pads each frame with random bytes up to the next multiple of 16 before
                // encryption: a length of 262 becomes 272.
                if ((f.len % 16) > 0)
                {
                    int t1 = f.len;
                    int t2 = (f.len & 0xfff0) + 0x10;
                    while (t1 < t2)
                    {
                        f.data[t1++] = (byte)r.Next(0xff);
                    }
                    f.len = t2;
                }
                byte[] t = new byte[f.len];
                Buffer.BlockCopy(f.data, 0, t, 0, f.len);
                f.data = COMMON.XXTEA.Encrypt(t, enc0key);
            }
            // Writes next to the input file with a .fw extension. If the input already ends in
            // .fw, the user is asked again until they choose a file that does not exist yet;
            // cancelling returns without writing anything.
            string newfileName = System.IO.Path.ChangeExtension(fileName, "fw");
            if (newfileName.Equals(fileName))
            {
                newfileName = null;
            }
            while (newfileName == null)
            {
                OpenFileDialog objSave = new OpenFileDialog();
                objSave.Title = "請輸入韌體檔案名";
                objSave.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                objSave.CheckFileExists = false;
                if (objSave.ShowDialog() == DialogResult.OK)
                {
                    if (!System.IO.File.Exists(objSave.FileName)) newfileName = objSave.FileName;
                }
                else
                {
                    return;
                }
            }

            // Builds the frame that goes first: command 0x44, the 16 bytes of dec0key, then random
            // bytes up to 32 in total, encrypted with enc0key like the other frames.
            currFrm = new COMMON.BLDR_FRM();
            currFrm.addr = currAddr;
            nfwfrm = 0;
            currFrm.data[nfwfrm++] = 0x44;
            for (int i = 0; i < 16; i++)
            {
                currFrm.data[nfwfrm++] = dec0key[i];
            }
            while (nfwfrm < 32)
            {
                currFrm.data[nfwfrm] = (byte)r.Next(0xff);
                nfwfrm++;
            }
            currFrm.len = nfwfrm;
            byte[] td = new byte[currFrm.len];
            Buffer.BlockCopy(currFrm.data, 0, td, 0, currFrm.len);
            currFrm.data = COMMON.XXTEA.Encrypt(td, enc0key);
            fwfrm.Insert(0, currFrm);

            int crc = 0xffff;


            System.IO.StreamWriter sw = new System.IO.StreamWriter(newfileName);
            // Each output line is "A8", the length low byte then high byte, the encrypted bytes in
            // hex, and the CRC low byte then high byte. For the 32-byte first frame, the line
            // starts "A82000" and continues with 64 hex digits and 4 CRC digits.
            foreach (COMMON.BLDR_FRM f in fwfrm)
            {
                sw.Write("A8");
                sw.Write(string.Format("{0:X2}", f.len & 0xff));
                sw.Write(string.Format("{0:X2}", f.len >> 8));
                for (int i = 0; i < f.len; i++)
                {
                    sw.Write(string.Format("{0:X2}", f.data[i]));
                }
                // calc crc
                crc = calcCRC16(0xFFFF, f.data, 0, f.len);
                sw.Write(string.Format("{0:X2}", (byte)(crc & 0xff)));
                sw.WriteLine(string.Format("{0:X2}", (byte)(crc >> 8)));
            }
            sw.Close();
        }
        private void btnFWGEN_Click(object sender, EventArgs e)
        {
            OpenFileDialog objSave = new OpenFileDialog();
            objSave.Title = "Please Choose ti_txt File";
            objSave.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            objSave.CheckFileExists = true;
            objSave.Filter = "Firmware files (*.txt)|*.txt";
            if (objSave.ShowDialog() == DialogResult.OK)
            {
                if (objSave.FileName != null && System.IO.File.Exists(objSave.FileName))
                {
                    // 0x10 becomes the command byte of every frame opened by an '@' line.
                    genEncFW(objSave.FileName, 0x10);
                }
            }
        }

        private void btnReadBattery_Click(object sender, EventArgs e)
        {
            // The device record is passed by ref, and the dialog is shown modally.
            torX.fBattery bt = new torX.fBattery(ref myDev);
            bt.ShowDialog();
        }
    }
}
