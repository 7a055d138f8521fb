using System;
using System.Collections.Concurrent;
using System.IO.Ports;
using System.Windows.Forms;
using COMMON;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// Asks the wrench for its records with an upload control and shows each one that arrives,
    /// queueing it for the history file. fChart keeps the port on the same path.
    /// </summary>
    public partial class fUpload : Form
    {
        public RCVREC xDev;
        public BlockingCollection<xWrenchRec> bQueue;
        protected xDRAIN drain = new xDRAIN();
        private byte[] rxBuf = new byte[CMM.MAX_PKT_BUFF];
        private int rxLen = 0;

        public fUpload(ref RCVREC rDev, ref BlockingCollection<xWrenchRec> queue)
        {
            InitializeComponent();
            xDev = rDev;
            bQueue = queue;
            drain.chanCTRL = DRAIN.UPLOAD;
        }

        private void fUpload_Load(object sender, EventArgs e)
        {
            this.Top = FORMPOS.TopHeight;
            this.Width = FORMPOS.Width;
            this.Left = 0;
            if (xDev == null)
            {
                gbRoot.Text = "No Device";
                return;
            }
            gbRoot.Text = String.Format("Device ID:{0} ({1})", xDev.id, xDev.portName);
            if (URTR.listenSerial(ref xDev, new SerialDataReceivedEventHandler(recordHandler)))
                sendDrain(drain);
        }

        /// <summary>
        /// Upload control frame: A5 09 F1 chanCTRL AVG cntLo cntHi crc crc.
        /// </summary>
        protected void sendDrain(xDRAIN d)
        {
            byte[] f = { CMD.START, 9, CMD.CONTROL, d.chanCTRL, d.AVG, (byte)d.maxCnt, (byte)(d.maxCnt >> 8), 0, 0 };
            URTR.calcCRC(f, 0, 7, true);
            xDev.port.Write(f, 0, f.Length);
        }

        /// <summary>
        /// Runs on the port's thread: takes out each 24-byte record whose CRC holds, keeps a
        /// partial one for the next read, and queues each record that is not a duplicate.
        /// </summary>
        private void recordHandler(Object sender, SerialDataReceivedEventArgs e)
        {
            SerialPort sp = (SerialPort)sender;
            try
            {
                while (sp.IsOpen && sp.BytesToRead > 0 && rxLen < rxBuf.Length)
                    rxLen += sp.Read(rxBuf, rxLen, rxBuf.Length - rxLen);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            int i = 0;
            while (rxLen - i >= 24)
            {
                if (rxBuf[i] == CMD.START && rxBuf[i + 1] == 24 && rxBuf[i + 2] == CMD.DRAIN_UPLOAD && URTR.calcCRC(rxBuf, i, 22, false))
                {
                    xWrenchRec rec = URTR.getWrcPkt(rxBuf, i);
                    // The packet carries one ID, the wrench's; angle mode records are angle records.
                    rec.wID = rec.tID;
                    rec.type = rec.mode == (int)SMODE.ANGLE ? CMM.REC_ANGLE : CMM.REC_TORQUE;
                    if (!URTR.duplicated(rec))
                    {
                        bQueue.Add(rec);
                        BeginInvoke(new Action<xWrenchRec>(showRecord), rec);
                    }
                    i += 24;
                }
                else
                    i++;
            }
            Array.Copy(rxBuf, i, rxBuf, 0, rxLen - i);
            rxLen -= i;
        }

        protected virtual void showRecord(xWrenchRec r)
        {
            string f = CMM.getFixFormat(r.fp);
            dgvRec.Rows.Add(r.dTime.ToString("yyyy-MM-dd HH:mm:ss"), r.seqno, CMM.getMode(r.mode), CMM.getUnitStr(r.unit),
                r.tTorque.ToString(f), r.mTorque.ToString(f), r.upTol.ToString("0.0"), r.downTol.ToString("0.0"));
        }

        private void fUpload_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (xDev == null || xDev.port == null) return;
            try
            {
                // A screen that asked for every new record tells the wrench to stop.
                if ((drain.chanCTRL & DRAIN.ALWAYS) != 0)
                    sendDrain(new xDRAIN());
                xDev.port.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            xDev.port = null;
            xDev.connected = 0;
        }
    }
}
