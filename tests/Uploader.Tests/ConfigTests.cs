/*
 * Drives the parameter window fConfig and the framing helpers behind it through reflection. The
 * other end of the serial line is mostly a wrench.exe process or a FakePort on a pseudo-terminal.
 * Grids are filled with showDeviceParms or a device read, edited through EditVar, and read back
 * with paramsToBytesArray or with the wrench's printed "write" lines, which give area, offset and
 * the old and new bytes. Several tests also check the Intel HEX and .fw files the window saves and
 * loads. Each test builds and closes its own window, and each test class's constructor runs Ui's
 * one-time setup of the test home.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using COMMON;
using iHex;
using PARAMS;
using WindowsFormsApplication1;
using Xunit;

namespace Uploader.Tests
{
    public class ConfigTests
    {
        public ConfigTests() { Ui.Init(); }

        [Fact]
        public void SavedIhxFileLoadsBackIntoEachGrid()
        {
            // The 0x0101 tables: a 106-byte fixed and a 270-byte variable area.
            fConfig cfg = new fConfig(null) { fixP = PAR.fix0101, varP = PAR.var0101 };
            // PAVer is private and is normally set by a device read; without a device the test
            // sets it so the window treats the grids as the 0x0101 layout.
            typeof(fConfig).GetField("PAVer", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(cfg, (ushort)0x0101);
            cfg.Show();
            // Each area gets its own byte pattern, e.g. fixed byte 2 is 15 and variable byte 2 is
            // 11, so a swap of areas or offsets on reload shows up in the comparisons.
            byte[] fix = Enumerable.Range(0, 106).Select(i => (byte)(i * 7 + 1)).ToArray();
            byte[] var = Enumerable.Range(0, 270).Select(i => (byte)(i * 3 + 5)).ToArray();
            // Area index 0 is the fixed grid and 1 the variable grid, as the lengths passed with
            // them show.
            Ui.Call(cfg, "showDeviceParms", 0, fix);
            Ui.Call(cfg, "showDeviceParms", 1, var);
            // Bytes that no table entry holds read back as 0.
            fix = (byte[])Ui.Call(cfg, "paramsToBytesArray", 0, false);
            var = (byte[])Ui.Call(cfg, "paramsToBytesArray", 1, false);
            // Both areas keep their table sizes of 106 and 270 bytes, so these copies are exactly
            // what the reload must reproduce.
            Assert.Equal(new[] { 106, 270 }, new[] { fix.Length, var.Length });
            string file = Path.Combine(Ui.Home, "areas.ihx");
            // The save dialog is answered with this path, so one Intel HEX file holds both areas.
            Ui.Answering(() => Ui.Click(cfg, "btnSaveFile_Click"), file);
            // Zeroing both grids before loading means a load that changed nothing fails the
            // comparisons below.
            Ui.Call(cfg, "showDeviceParms", 0, new byte[106]);
            Ui.Call(cfg, "showDeviceParms", 1, new byte[270]);
            // Each area is loaded by its own button from the same file, so each must take only its
            // own records.
            Ui.Answering(() => Ui.Click(cfg, "btnLoadFix_Click"), file);
            Ui.Answering(() => Ui.Click(cfg, "btnLoadVar_Click"), file);
            Assert.Equal(fix, (byte[])Ui.Call(cfg, "paramsToBytesArray", 0, false));
            Assert.Equal(var, (byte[])Ui.Call(cfg, "paramsToBytesArray", 1, false));
            // updateAll reaches 3 once both areas have been loaded from file; the whole-area write
            // test shows a write brings it back to 0.
            Assert.Equal(3, cfg.updateAll);
            cfg.Close();
        }

        [Fact]
        public void IntelHexRecordsCarryTheirChecksum()
        {
            IntelHex ih = new IntelHex();
            byte[] text = System.Text.Encoding.ASCII.GetBytes("address gap");
            // One data record of type 0 at address 0x0010 holding the 11 bytes of "address gap".
            ih.NewRecord(0, 0x0010, text, 0, text.Length);
            using (StreamWriter w = new StreamWriter(new MemoryStream()))
            {
                ih.Write(w);
                w.Flush();
                w.BaseStream.Position = 0;
                // In Intel HEX layout the line reads as byte count 0B (11), address 0010, record
                // type 00, the 11 data bytes in hex, then checksum A7.
                Assert.Equal(":0B0010006164647265737320676170A7", new StreamReader(w.BaseStream).ReadLine());
            }
            // Reading the same line back gives a structure whose first dataLen bytes are the
            // original text.
            IntelHexStructure good = ih.Read(new StreamReader(new MemoryStream(System.Text.Encoding.ASCII.GetBytes(":0B0010006164647265737320676170A7\n"))));
            Assert.Equal(text, good.data.Take(good.dataLen).ToArray());
            // Only the checksum differs, A8 instead of A7, and Read returns null instead of a
            // record.
            Assert.Null(ih.Read(new StreamReader(new MemoryStream(System.Text.Encoding.ASCII.GetBytes(":0B0010006164647265737320676170A8\n")))));
        }

        static DataGridViewRow Row(DataGridView g, string desc)
        {
            // Equals is called on desc so cells with a null value simply don't match; First throws
            // when no row has that description in column 4.
            return g.Rows.Cast<DataGridViewRow>().First(r => desc.Equals(r.Cells[4].Value));
        }

        // Types a value into the variable grid as a user would.
        static void EditVar(fConfig cfg, string desc, string value)
        {
            DataGridView var = Ui.Get<DataGridView>(cfg, "dgvVar");
            DataGridViewRow row = Row(var, desc);
            row.Cells[3].Value = value;
            // Setting a cell in code raises no end-edit event, so the handler is invoked directly
            // with column 3, the value column, and the row index; that handler is where the window
            // parses the text.
            Ui.Call(cfg, "dgvVar_CellEndEdit", var, new DataGridViewCellEventArgs(3, row.Index));
        }

        [Fact]
        public void ReadFillsBothGridsWithTheTablesTheVersionPicks()
        {
            // Port 42, device id 42, MCU 0 and parameter version "0101", which makes the read pick
            // the 0x0101 tables.
            using (Wrench w = new Wrench(42, 42, 0, "0101"))
            {
                fConfig cfg = new fConfig(w.Dev);
                cfg.Show();
                Ui.Click(cfg, "btnReadDevice_Click");
                DataGridView fix = Ui.Get<DataGridView>(cfg, "dgvFix"), var = Ui.Get<DataGridView>(cfg, "dgvVar");
                // Column 3 shows values in decimal and column 2 in hex: version 0x0101 appears as
                // 257 and as "0x0101".
                Assert.Equal("257", Row(fix, "參數版本").Cells[3].Value);
                Assert.Equal("0x0101", Row(fix, "參數版本").Cells[2].Value);
                Assert.Equal("42", Row(var, "裝置ID").Cells[3].Value);
                // Column 0 holds the entry's offset; in this layout the m0 target sits at 0x50 and
                // reads 5000.
                Assert.Equal("0x50", Row(var, "m0目標值").Cells[0].Value);
                Assert.Equal("5000", Row(var, "m0目標值").Cells[3].Value);
                // A row with this description must be present in the fixed grid of the 0x0101
                // layout.
                Assert.Contains(fix.Rows.Cast<DataGridViewRow>(), r => "桿身長度".Equals(r.Cells[4].Value));
                cfg.Close();
            }
        }

        [Fact]
        public void WriteSendsOnlyTheEditedBytesAndEngineerModeIsEntered()
        {
            // The wrench runs with the default version "0100" here.
            using (Wrench w = new Wrench(43, 43))
            {
                fConfig cfg = new fConfig(w.Dev);
                cfg.Show();
                Ui.Click(cfg, "btnReadDevice_Click");
                // Text that is not a number leaves the value as it was.
                EditVar(cfg, "自動關機時間(秒)", "six hundred");
                Assert.Equal("0", Row(Ui.Get<DataGridView>(cfg, "dgvVar"), "自動關機時間(秒)").Cells[3].Value);
                EditVar(cfg, "自動關機時間(秒)", "600");
                Ui.Click(cfg, "btnWriteDevice_Click");
                // Only the edited field is sent: 600 is 0x0258, written little-endian as 58 02
                // over the previous 00 00 at variable offset 20, and no other write line appears.
                Assert.Equal(new[] { "variable write @20: 00 00 -> 58 02" }, w.Lines.Where(l => l.Contains("write")).ToArray());
                Ui.Click(cfg, "btnSetEngineer_Click");
                // Engineer mode is confirmed by the wrench's own output, which is awaited for up
                // to 8 s.
                w.WaitFor("engineer mode entered");
                cfg.Close();
            }
        }

        [Fact]
        public void AfterAFileLoadWriteSendsWholeAreas()
        {
            using (Wrench w = new Wrench(40, 40, 0, "0101"))
            {
                fConfig cfg = new fConfig(w.Dev);
                cfg.Show();
                Ui.Click(cfg, "btnReadDevice_Click");
                string file = Path.Combine(Ui.Home, "device40.ihx");
                // Saving and then loading the whole file marks both areas as loaded from file.
                Ui.Answering(() => Ui.Click(cfg, "btnSaveFile_Click"), file);
                Ui.Answering(() => Ui.Click(cfg, "btnLoadFile_Click"), file);
                // No message box may appear during the write.
                Assert.Empty(Ui.Answering(() => Ui.Click(cfg, "btnWriteDevice_Click")));
                string[] writes = w.Lines.Where(l => l.Contains("write")).ToArray();
                // Whole areas go out in 64-byte pieces: the 106-byte fixed area at offsets 0 and
                // 64, and the 270-byte variable area at 0, 64, 128, 192 and 256, the last piece
                // holding 270 − 256 = 14 bytes.
                Assert.Equal(new[] { "fixed write @0", "fixed write @64", "variable write @0", "variable write @64", "variable write @128", "variable write @192", "variable write @256" },
                    writes.Select(l => l.Substring(0, l.IndexOf(':'))).ToArray());
                // Each write puts back the bytes that were read.
                foreach (string l in writes)
                {
                    // Each line reads "area write @offset: old -> new", so the text after the
                    // first colon splits on "->" into the bytes before and after.
                    string[] wasNow = l.Substring(l.IndexOf(':') + 1).Split(new[] { "->" }, StringSplitOptions.None);
                    Assert.Equal(wasNow[0].Trim(), wasNow[1].Trim());
                }
                // A completed whole-area write leaves updateAll at 0.
                Assert.Equal(0, cfg.updateAll);
                cfg.Close();
            }
        }

        [Fact]
        public void AWriteWhoseEchoDiffersIsReported()
        {
            // Answers every parameter access with zeros, whatever was written.
            Func<byte[], byte[][]> zeros = req =>
            {
                // Undoes the request framing: byte 1 is the total length, so the encrypted body
                // runs from byte 2 for that length minus 2. It is decrypted with the rotated key
                // for 44 and then passed through ranXor with false.
                byte[] inner = XXTEA.Decrypt(req.Skip(2).Take(req[1] - 2).ToArray(), XXTEA.rotKey(44));
                XXTEA.ranXor(inner, false);
                // The low seven bits of inner byte 3 give the byte count n. The reply is 9 + n
                // bytes, with its length in byte 1, the request's command echoed in byte 2, n in
                // byte 4 and all data zero.
                int n = inner[3] & 0x7F;
                byte[] reply = new byte[9 + n];
                reply[1] = (byte)reply.Length;
                reply[2] = inner[2];
                reply[4] = (byte)n;
                RCVREC none = null;
                // encCmd frames and encrypts the reply with the same key; the ref argument is a
                // null device.
                return new[] { URTR.encCmd(reply, XXTEA.rotKey(44), ref none) };
            };
            using (new FakePort(44, zeros))
            {
                fConfig cfg = new fConfig(new RCVREC { portName = "/dev/ttyUSB44", baud = 115200, id = 44, rotKey = 44 });
                cfg.Show();
                // 128 zero bytes are enough to show the variable entries without a read, so the
                // shutdown time starts at 0.
                Ui.Call(cfg, "showDeviceParms", 1, new byte[128]);
                EditVar(cfg, "自動關機時間(秒)", "600");
                // The write of 600 is answered with zeros, so the read-back does not match and the
                // window reports a write error.
                Assert.Equal(new[] { "Write EEPROM Error!" }, Ui.Answering(() => Ui.Call(cfg, "writeParametersDiff", 1)));
                cfg.Close();
            }
        }

        [Fact]
        public void AReadThatKeepsFailingIsReportedAndNothingIsShown()
        {
            // Answers every request with one stray byte.
            using (new FakePort(46, req => new[] { new byte[] { 0 } }))
            {
                fConfig cfg = new fConfig(new RCVREC { portName = "/dev/ttyUSB46", baud = 115200, id = 46, rotKey = 46 });
                cfg.Show();
                // No request ever gets a full reply; the read gives up with a single message box
                // and leaves fixP unset.
                Assert.Equal(new[] { "Read EEPROM Error!" }, Ui.Answering(() => Ui.Click(cfg, "btnReadDevice_Click")));
                Assert.Null(cfg.fixP);
                cfg.Close();
            }
        }

        [Fact]
        public void RepliesLongerThanTheBufferEndTheRequest()
        {
            // A 200-byte DISCOVERY reply whose length byte also says 200, sent whole for any
            // request.
            byte[] reply = new byte[200];
            reply[0] = CMD.START;
            reply[1] = 200;
            reply[2] = CMD.DISCOVERY;
            using (new FakePort(47, req => new[] { reply }))
            {
                RCVREC dev = new RCVREC { portName = "/dev/ttyUSB47", baud = 115200, id = 47, rotKey = 47 };
                // Each request runs on a background thread and must end within 5 s, so a hang
                // fails the assertion instead of holding up the test run.
                Func<ThreadStart, bool> ends = request =>
                {
                    Thread t = new Thread(request) { IsBackground = true };
                    t.Start();
                    return t.Join(5000);
                };
                // A framed 6-byte DISCOVERY command, with its length in byte 1.
                Assert.True(ends(() => URTR.runCmd(new byte[] { CMD.START, 6, CMD.DISCOVERY, 0, 0, 0 }, ref dev)));
                Assert.True(ends(() => fConfig.accParam(dev, 0, 0, 16, null)));
            }
        }

        [Fact]
        public void FwgenWritesEncryptedFramesThatDecryptToTheFirmware()
        {
            string txt = Path.Combine(Ui.Home, "gen.txt");
            // TI-TXT input: "@" lines set the address, hex lines give bytes, and "q" ends it.
            // There are two runs: 10 bytes at 0x4400 and 2 bytes at 0xFFFE.
            File.WriteAllText(txt, "@4400\n31 40 00 44 B2 40 80 5A\n5C 01\n@FFFE\n00 44\nq\n");
            fConfig cfg = new fConfig(null);
            // The open dialog is answered with the text file, and the output goes beside it with
            // the .fw extension.
            Ui.Answering(() => Ui.Click(cfg, "btnFWGEN_Click"), txt);
            string[] lines = File.ReadAllLines(Path.ChangeExtension(txt, "fw"));
            List<byte[]> frames = new List<byte[]>();
            foreach (string l in lines)
            {
                // Each .fw line is hex: byte 0 is a lead byte, bytes 1–2 the little-endian payload
                // length, then the payload and a little-endian CRC16.
                byte[] b = Enumerable.Range(0, l.Length / 2).Select(i => Convert.ToByte(l.Substring(2 * i, 2), 16)).ToArray();
                int len = b[1] | b[2] << 8;
                Assert.Equal(len + 5, b.Length);
                // The CRC is recomputed with the window's own calcCRC16, seeded with 0xFFFF, over
                // the payload only.
                Assert.Equal((ushort)(b[3 + len] | b[4 + len] << 8), (ushort)Ui.Call(cfg, "calcCRC16", (ushort)0xFFFF, b, 3, len));
                frames.Add(XXTEA.Decrypt(b.Skip(3).Take(len).ToArray(), new byte[16]));
            }
            Assert.Equal(3, frames.Count);
            Assert.Equal(0x44, frames[0][0]);
            // The first data frame holds 0x10, the address 0x004400 in three little-endian bytes
            // and the length 10 in two bytes. Then come the 8 + 2 bytes of both hex lines joined.
            Assert.Equal(new byte[] { 0x10, 0x00, 0x44, 0x00, 10, 0, 0x31, 0x40, 0x00, 0x44, 0xB2, 0x40, 0x80, 0x5A, 0x5C, 0x01 }, frames[1].Take(16).ToArray());
            // The second run gives address 0x00FFFE, length 2 and its two bytes.
            Assert.Equal(new byte[] { 0x10, 0xFE, 0xFF, 0x00, 2, 0, 0x00, 0x44 }, frames[2].Take(8).ToArray());
        }

        [Fact]
        public void BatteryShowsTheWrenchVoltage()
        {
            using (Wrench w = new Wrench(45, 45))
            {
                // Writes "bat 3650" to the wrench's input and waits for a new output line.
                w.Send("bat 3650");
                RCVREC dev = w.Dev;
                torX.fBattery bt = new torX.fBattery(ref dev);
                bt.Show();
                // 3650 is shown as "3.65 V", i.e. divided by 1000 with two decimals.
                Assert.Equal("3.65 V", Ui.Get<Label>(bt, "lblVolt").Text);
                bt.Close();
            }
        }
    }
}
