/*
 * Upgrades a device's firmware over a serial port from a text file of hex lines. The button
 * handler calls upgradeFirmware, which picks a file, sends an upgrade command through
 * URTR.runCmdEx, and then, depending on the reply and on xDev.pMCU, runs fw430Upg or
 * upgradeStmF429FW. Both read every file line into memory, open the port at 115200 baud, 8 data
 * bits, no parity and one stop bit, and send each line starting with "A8" as a binary frame. They
 * wait for an acknowledgement before the next frame and try a block up to four times. Once every
 * block is accepted they send a fixed final frame and close the port; the progress bar pgUpd is
 * shown only while blocks are being sent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
    using System.Windows.Forms;
    using COMMON;
    using System.Threading;
namespace WindowsFormsApplication1
{
    public partial class fFWupg : Form
    {
        /// <summary>
        /// The device record given to the constructor; its id, portName and pMCU choose the title
        /// and the upgrade path, and a null record makes the button do nothing.
        /// </summary>
        public RCVREC xDev;

        public fFWupg(ref RCVREC rDev)
        {
            InitializeComponent();
            xDev = rDev;
        }

        /// <summary>
        /// Places the form under a top band of FORMPOS.TopHeight pixels and stretches it to the
        /// bottom of a 768-pixel-tall area; for example, a TopHeight of 100 gives a Height of 668.
        /// </summary>
        private void fFWupg_Load(object sender, EventArgs e)
        {
            this.Top = FORMPOS.TopHeight;
            this.Width = FORMPOS.Width;
            this.Height = 768 - FORMPOS.TopHeight;
            this.Left = 0;
            if (xDev != null)
            {
                gbRoot.Text = String.Format("Device ID:{0} ({1})", xDev.id, xDev.portName);
            }
            else
                gbRoot.Text = "No Device";
        }

        /// <summary>
        /// Runs the block transfer for the MSP430 path with no retry on opening the port; the
        /// returned result stays 0 whatever happens.
        /// </summary>
        private int fw430Upg(string fileName, string portName)
        {
            int result = 0;
            // The whole file is read before the port opens, so totalBlk, the line count, is known
            // for the progress bar.
            StreamReader sr = File.OpenText(fileName);
            List<string> strList = new List<string>();
            byte[] rBuf = new byte[256];

            string strLine = string.Empty;
            while ((strLine = sr.ReadLine()) != null)
            {
                strList.Add(strLine);
            }
            sr.Close();

            byte[] tBuf = new byte[288];


            SerialPort sPort = new SerialPort(portName);
            if (sPort.IsOpen == true)
                sPort.Close();
            sPort.BaudRate = 115200;
            sPort.Parity = Parity.None;
            sPort.DataBits = 8;
            sPort.StopBits = StopBits.One;
            sPort.Handshake = Handshake.None;
            // These 500 ms limits apply to single Read and Write calls; waiting for a reply is
            // timed separately in the loop below.
            sPort.ReadTimeout = 500;
            sPort.WriteTimeout = 500;
            sPort.Open();
            sPort.DiscardInBuffer();
            sPort.DiscardOutBuffer();

            // Drains any bytes still buffered, 32 at a time, so a stale reply can't be taken for
            // the first block's acknowledgement.
            while (sPort.BytesToRead > 0)
            {
                sPort.Read(rBuf, 0, 32);
            }
            pgUpd.Visible = true;

            int totalBlk = strList.Count;

            // j outlives the loop: afterwards j == 4 means a block failed all four attempts, while
            // a file with no "A8" lines leaves j at 0, which counts as success.
            int j = 0;
            int blk = 0;
            foreach (string strLn in strList)
            {
                int n = 0;
                // Only lines starting with "A8" are sent and counted in blk. Other lines, blank ones
                // too, are ignored, but they still count in totalBlk.
                if (strLn.Length > 1 && strLn[0] == 'A' && strLn[1] == '8')
                {
                    blk++;
                    // Characters 2 to 5 hold the payload length, low byte first. For "A81000..."
                    // this gives 0x10 + (0x00 << 8) = 16, so toSend = 6 + 32 + 4 = 42 hex
                    // characters. tBuf then gets 21 bytes: the A8 byte, two length bytes, 16
                    // payload bytes and two trailing bytes.
                    int toSend = Convert.ToUInt16(strLn.Substring(2, 2), 16);
                    toSend += Convert.ToUInt16(strLn.Substring(4, 2), 16) << 8;
                    toSend = 6 + toSend * 2 + 4;
                    for (int i = 0; i < toSend; i += 2)
                        tBuf[n++] = Convert.ToByte(strLn.Substring(i, 2), 16);
                    int wr, errCount;
                    errCount = 0;
                    j = 0;
                    // Each attempt resends the whole frame and restarts parsing at the start of
                    // rBuf.
                    for (; j < 4; j++)
                    {
                        sPort.Write(tBuf, 0, n);
                        wr = -1;
                        // idx counts the reply bytes in rBuf and kk is where parsing stands. The
                        // loop runs until wr is set: 0 accepted, 1 unknown leading byte, 2
                        // timeout, 3 rejected or other frame.
                        int idx = 0;
                        int kk = 0;
                        int nErr = 0;
                        while (wr < 0)
                        {
                            // New bytes are appended after those already held, so a reply split
                            // across several reads is reassembled in place.
                            if (sPort.BytesToRead > 0)
                                idx += sPort.Read(rBuf, idx, 256 - idx);

                            if (idx > kk)
                            {
                                // A zero byte is logged and skipped on its own.
                                if (rBuf[kk] == 0)
                                {
                                    Console.WriteLine(string.Format("[{0:X2}/blk:{1}]", rBuf[kk], blk));
                                    kk++;
                                }
                                else if (rBuf[kk] == 0x80)
                                {
                                    if (idx > kk + 2)
                                    {
                                        // A reply frame is 0x80, a two-byte little-endian length,
                                        // a kind byte and a status byte, followed by that many
                                        // more bytes; l is the index just past it. For example, 80
                                        // 00 00 3B 00 gives l = kk + 5 and status 0, so the block
                                        // is accepted.
                                        int l = kk + 5 + rBuf[kk + 1] + (rBuf[kk + 2] << 8);
                                        if (idx >= l)
                                        {
                                            if (rBuf[kk + 3] == 0x3b)
                                            {
                                                Console.Write("blk:{0}>>>", blk);
                                                for (int k = kk; k < l; k++)
                                                    Console.Write(string.Format("[{0:X2}]", rBuf[k]));
                                                Console.WriteLine("");

                                                if (rBuf[kk + 4] == 0)
                                                {
                                                    wr = 0;
                                                    kk = l;
                                                    // Progress is in tenths of a percent of all file
                                                    // lines: block 50 of a 200-line file gives 250.
                                                    pgUpd.Value = 1000 * blk / totalBlk;
                                                    Thread.Sleep(10);
                                                }
                                                else
                                                {
                                                    wr = 3; kk = l; errCount++;
                                                }
                                            }
                                            else
                                            {
                                                // Any other complete frame, such as an error
                                                // reply, is taken out and fails this attempt.
                                                wr = 3; kk = l; errCount++;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // The unknown byte is not skipped; the attempt ends with wr =
                                    // 1 and the next attempt resends the block and parses from the
                                    // start again.
                                    Console.WriteLine(string.Format("unknown ACK:[{0:X2}]", rBuf[kk]));
                                    wr = 1;
                                }
                            }
                            // nErr counts passes through the wait loop, each sleeping 10 ms, so an
                            // attempt with no decisive reply gives up after 600000 passes, roughly
                            // 6000 seconds.
                            if (nErr++ < 600000)
                                Thread.Sleep(10);
                            else if (wr < 0)
                            {
                                wr = 2; errCount++;
                            }
                        }
                        if (wr == 0)
                            break;
                    }
                    if (j == 4)     //write block error!
                    {
                        break;
                    }
                }
            }
            pgUpd.Visible = false;
            if (j == 4)
                MessageBox.Show("Unknown Error!");
            else
            {
                byte[] gotoFw = new byte[] { 0xa8, 0x10, 0x00, 0x87, 0x70, 0x09, 0x81, 0x50, 0xCC, 0xB7, 0x49, 0xF8, 0xB6, 0x45, 0x5E, 0x58, 0x78, 0x61, 0x60, 0x2D, 0xA9 };
                // The fixed 21-byte final frame is sent twice, 30 ms apart, only after every block
                // was accepted.
                for (int i = 0; i < 2; i++)
                {
                    Thread.Sleep(30);
                    sPort.Write(gotoFw, 0, 21);
                }

                MessageBox.Show("Upgrade finished! Please turn on device.");
            }
            sPort.Close();
            return result;
        }

        /// <summary>
        /// Uses the same block protocol as fw430Upg, but retries opening the port, gives each
        /// attempt a 30-second deadline, also accepts a short two-byte acknowledgement, and treats
        /// a closed port as failure; the returned result stays 0.
        /// </summary>
        private int upgradeStmF429FW(string fileName, string portName)
        {
            int result = 0;
            StreamReader sr = File.OpenText(fileName);
            List<string> strList = new List<string>();
            byte[] rBuf = new byte[256];

            string strLine = string.Empty;
            while ((strLine = sr.ReadLine()) != null)
            {
                strList.Add(strLine);
            }
            sr.Close();

            byte[] tBuf = new byte[288];


            SerialPort sPort = new SerialPort(portName);
            if (sPort.IsOpen == true)
                sPort.Close();
            sPort.BaudRate = 115200;
            sPort.Parity = Parity.None;
            sPort.DataBits = 8;
            sPort.StopBits = StopBits.One;
            sPort.Handshake = Handshake.None;
            sPort.ReadTimeout = 500;
            sPort.WriteTimeout = 500;
            // DateTime ticks are 100 ns, so 1500 * 100000 ticks is 15 s; opening is retried every
            // 300 ms until then, and each failure is written to the console.
            long toTick = DateTime.Now.Ticks + 1500 * 100000;
            bool fOpen = true;
            while (DateTime.Now.Ticks < toTick && fOpen)
            {
                try
                {
                    sPort.Open();
                    fOpen = false;
                }
                catch (Exception e)
                {
                    Console.WriteLine(String.Format("{0}", e));
                }
                if (fOpen == true)
                    Thread.Sleep(300);
            }
            // If the port never opens, the method returns before the progress bar is shown.
            if (fOpen == true)
            {
                MessageBox.Show("Device not found!");
                return 0;
            }
            sPort.DiscardInBuffer();
            sPort.DiscardOutBuffer();

            while (sPort.BytesToRead > 0)
            {
                sPort.Read(rBuf, 0, 32);
            }
            pgUpd.Visible = true;

            int totalBlk = strList.Count;

            int j = 0;
            int blk = 0;
            foreach (string strLn in strList)
            {
                int n = 0;
                if (strLn.Length > 1 && strLn[0] == 'A' && strLn[1] == '8')
                {
                    blk++;
                    int toSend = Convert.ToUInt16(strLn.Substring(2, 2), 16);
                    toSend += Convert.ToUInt16(strLn.Substring(4, 2), 16) << 8;
                    toSend = 6 + toSend * 2 + 4;
                    for (int i = 0; i < toSend; i += 2)
                        tBuf[n++] = Convert.ToByte(strLn.Substring(i, 2), 16);
                    int wr, errCount;
                    errCount = 0;
                    j = 0;
                    // Attempts stop if the port closes. A block abandoned that way counts as failed.
                    for (; j < 4 && sPort.IsOpen;j++)
                    {
                        // 30 * 10000000 ticks gives each attempt 30 s from its write; the wait
                        // loop checks this on every pass and does not sleep while waiting.
                        toTick = DateTime.Now.Ticks + 30 * 10000000;
                        sPort.Write(tBuf, 0, n);
                        wr = -1;
                        int idx = 0;
                        int kk = 0;
                        while (wr < 0 )
                        {
                            if (sPort.BytesToRead > 0 && sPort.IsOpen)
                                idx += sPort.Read(rBuf, idx, 256 - idx);

                            if (idx > kk)
                            {
                                if (rBuf[kk] == 0)
                                {
                                    // Console output is thinned to every 16th block, when the low
                                    // four bits of blk are zero.
                                    if ((blk & 0xf) == 0)
                                        Console.Write(string.Format("Block Sent:[{0:X2}/blk:{1}] >>>", rBuf[kk], blk));
                                    kk++;
                                }
                                else if (rBuf[kk] == 0x80)
                                {
                                    if (idx > kk + 2)
                                    {
                                        int l = kk + 5 + rBuf[kk + 1] + (rBuf[kk + 2] << 8);
                                        if (idx >= l)
                                        {
                                            if (rBuf[kk + 3] == 0x3b)
                                            {
                                                if ((blk & 0xf) == 0)
                                                Console.Write("blk:{0}>>>", blk);
                                                for (int k = kk; k < l; k++)
                                                    Console.Write(string.Format("[{0:X2}]", rBuf[k]));
                                                Console.WriteLine("");

                                                if (rBuf[kk + 4] == 0)
                                                {
                                                    wr = 0;
                                                    kk = l;
                                                    pgUpd.Value = 1000 * blk / totalBlk;
                                                    Thread.Sleep(10);
                                                }
                                                else
                                                {
                                                    wr = 3; kk = l; errCount++;
                                                }
                                            }
                                            else
                                            {
                                                // Any other complete frame, such as an error
                                                // reply, is taken out and fails this attempt.
                                                wr = 3; kk = l; errCount++;
                                            }
                                        }
                                    }
                                }
                                else if (rBuf[kk] == 0x3b)
                                {
                                    // The status byte is read only once it has arrived.
                                    if (idx > kk + 1)
                                    {
                                        // A two-byte reply 3B 00 accepts the block, and 3B
                                        // followed by any other status fails this attempt. Unlike
                                        // the 0x80 frame, this success has no 10 ms pause.
                                        if (rBuf[kk + 1] == 0)
                                        {
                                            if ((blk & 0xf) == 0)
                                            Console.WriteLine("Writed:{0}", blk);
                                            wr = 0; 
                                            pgUpd.Value = 1000 * blk / totalBlk;
                                        }
                                        else
                                        {
                                            Console.Write("write blk:{0} failed!!!", blk);
                                            wr = 3; 
                                            errCount++;
                                        }
                                        kk += 2;                                    
                                    }
                                }
                                else
                                {
                                    Console.WriteLine(string.Format("unknown ACK:[{0:X2}]", rBuf[kk]));
                                    wr = 1;
                                }
                            }

                            if (DateTime.Now.Ticks >= toTick && wr < 0)
                            {
                                wr = 2;errCount++;
                            }
                        }
                        if (wr == 0)
                            break;
                    }
                    if (!sPort.IsOpen) j = 4;
                    if (j == 4)     //write block error!
                    {
                        break;
                    }
                }
            }
            pgUpd.Visible = false;
            if (j == 4)
                MessageBox.Show("Unknown Error!");
            else
            {
                byte[] gotoFw = new byte[] { 
                    0xa8, 0x10, 0x00, 0xe6, 0x8a, 0x03, 0xf3, 0x33, 0xd4, 0xc2,
                    0xab, 0x45, 0xb2, 0xdd, 0x40, 0xd5, 0xba, 0xa6, 0xd2, 0x1a, 0xa7 };
                // The final frame goes out at most three times, 30 ms apart; a write that throws
                // stops the repeats, and the finished message is shown anyway.
                int i = 3;
                while (i > 0 && sPort.IsOpen)
                {
                    i--;
                    try
                    {
                        sPort.Write(gotoFw, 0, gotoFw.Length);
                    }
                    catch (Exception)
                    {
                        i = 0;
                    }
                    Thread.Sleep(30);
                }

                MessageBox.Show("Upgrade finished! Please turn on device.");
            }
            // Close runs only while the port is still open, and any exception it raises is
            // ignored.
            if(sPort.IsOpen)
            {
                try
                {
                    sPort.Close();
                }
                catch (Exception)
                {
                }
            }
            return result;
        }

        private void upgradeFirmware()
        {
            // A six-byte command frame asking the device to enter firmware upgrade, with its last
            // two bytes zero.
            byte[] sn = new byte[] { CMD.START, 0x06, CMD.ENGINEER, ENG.FWUPG, 0x00, 0x00 };

            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "Please Choose FW File";
            ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            ofd.CheckFileExists = true;
            ofd.Filter = "Firmware files (*.fw)|*.fw";
            // Nothing is sent to the device unless a file is chosen and still exists.
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                if (ofd.FileName != null && File.Exists(ofd.FileName))
                {
                    // runCmdEx takes xDev by reference, so pMCU and portName are read after the
                    // call. The MSP430 path runs only when the reply's third byte echoes
                    // CMD.ENGINEER. The STM32F429 path runs only when there is no such echo, a
                    // null reply included.
                    byte[] ret = URTR.runCmdEx(sn, ref xDev);
                    if (ret != null && ret[2] == CMD.ENGINEER)
                    {
                        if (xDev.pMCU == (int)INTER_CPU.MSP430)
                            fw430Upg(ofd.FileName, xDev.portName);
                    }
                    else if (xDev.pMCU == (int)INTER_CPU.STM32F429)
                        upgradeStmF429FW(ofd.FileName, xDev.portName);
                }
            }
        }

        /// <summary>
        /// Nothing happens when the form was created without a device.
        /// </summary>
        private void btnUpgFW_Click(object sender, EventArgs e)
        {
            if (xDev != null)
                upgradeFirmware();
        }
    }
}
