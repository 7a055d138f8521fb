/*
 * Finds devices on the serial ports, lists them, and keeps a SQLite history file filled from a
 * background queue. scanDevice probes every port at three baud rates on short worker threads.
 * Replies arrive in scanDevHandler on the port event threads, which add them to myDevs under a
 * lock; scanDevices then copies myDevs into the checked list in the same order, so getFirstDevice
 * can map a checked index back to a device. On load, a database file is picked or created before
 * the scan; if none exists the window closes. The chosen path goes into CMM.histDB and the
 * registry, and a fresh bQueue and insertThread are started for it; the tool dialogs get the first
 * checked device and, for upload and chart, the queue by ref.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data.SqlTypes;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using COMMON;
using System.Data.SQLite;
using System.Data;
using System.Windows.Forms.VisualStyles;


namespace WindowsFormsApplication1
{
    public partial class fMain : Form
    {
        /// <summary>
        /// Found devices, one per port name; entry i here is item i of clbPorts because scanDevices
        /// adds them in this order. Written from serial event threads under lock(myDevs).
        /// </summary>
        public List<RCVREC> myDevs = new List<RCVREC>();
        /// <summary>
        /// Probe threads still running, one per port name. scanDevice skips a port while its entry
        /// is here, and testSerialPort removes it when done; both take lock(chkThrPorts).
        /// </summary>
        public List<THR_PORT> chkThrPorts = new List<THR_PORT>();
        /// <summary>
        /// Loop flag for insertThread. Each new insert thread sets it true on start; newDBFile and
        /// fMain_FormClosing clear it and then queue a null to wake the thread so it sees the flag.
        /// </summary>
        public bool keepRunning = true;

        /// <summary>
        /// Records waiting to be written to CMM.histDB by insertThread. A new collection replaces
        /// it each time a database file is chosen.
        /// </summary>
        public BlockingCollection<xWrenchRec> bQueue;
        /// <summary>
        /// Bits 2, 4, 8, 16 and 32 keep the Chart, Setup, Config, CAL and FW Upgrade buttons; a
        /// cleared bit hides that button in fMain_Load.
        /// </summary>
        public int buttonMask;

        public fMain(int buttonMask)
        {
            // Stored before the controls exist; it is only read later, in fMain_Load.
            this.buttonMask = buttonMask;
            InitializeComponent();
        }

        // Checked list sinformation
        #region CheckedList
        private RCVREC getFirstDevice()
        {
            // Uses the index of the first checked item as an index into myDevs, which holds only
            // while the list was filled by scanDevices. With nothing checked the null is passed on
            // to the dialog constructors.
            if (clbPorts.CheckedItems.Count > 0)
            {
                int idx = clbPorts.CheckedIndices[0];
                return myDevs[idx]; // get first item
            }
            else
            {
                return null; //empty
            }
        }

        /// <summary>
        /// Sends the PC's local time to the device as a SYSCFG frame with subcommand 0x81. The four
        /// time bytes form one 32-bit little-endian value: seconds in bits 0-5, minutes 6-11, hour
        /// 12-16, day 17-21, month 22-25, and year minus 2000 in bits 26-31, so years 2000 to 2063
        /// fit.
        /// </summary>
        private void syncDateTime(SerialPort sp)
        {
            byte seqNo;
            byte[] arST = new byte[16];

            seqNo = 0;
            arST[seqNo++] = CMD.START; //prelude
            arST[seqNo++] = 0; //length
            arST[seqNo++] = CMD.SYSCFG; //time command
            arST[seqNo++] = 0x81; //set time and date
            DateTime dt = DateTime.Now;
            byte Sec, Min, Hour, Day, Month, Year;
            Sec = (byte)dt.Second;
            Min = (byte)dt.Minute;
            Hour = (byte)dt.Hour;
            Day = (byte)dt.Day;
            Month = (byte)dt.Month;
            Year = (byte)(dt.Year - 2000);

            // Each shift splits a field across byte edges; the byte casts drop the bits already
            // placed elsewhere. For 2024 in March, Year is 24 and the last byte is (24 << 2) | (3
            // >> 2) = 96.
            arST[seqNo++] = (byte)((Min << 6) | Sec);
            arST[seqNo++] = (byte)((Hour << 4) | (Min >> 2));
            arST[seqNo++] = (byte)((Month << 6) | (Day << 1) | (Hour >> 4));
            arST[seqNo++] = (byte)((Year << 2) | (Month >> 2));
            // Two bytes are kept after the payload for the CRC, so the length byte holds 10 and
            // calcCRC runs over the first 8.
            seqNo += 2; //crc16
            arST[1] = seqNo;
            URTR.calcCRC(arST, 0, seqNo - 2, true);
            sp.Write(arST, 0, seqNo);
        }


        // check the response of one device; replies from several ports are handled on their own threads
        private void scanDevHandler(Object sender, SerialDataReceivedEventArgs e)
        {
            // A reply needs at least 2 bytes before rcvBuf[1] can be read as its length, which is
            // why tlen < 2 keeps the loop going.
            SerialPort sp = (SerialPort)sender;
            byte[] rcvBuf = new byte[16];
            int tlen = 0, rlen;
            if (!sp.IsOpen) return;
            // Reads on while bytes wait or the frame is shorter than its length byte; a reply in
            // pieces is waited for up to the port's read timeout.
            while (sp.IsOpen && tlen < 16 && ((sp.BytesToRead > 0) || tlen < 2 || tlen < rcvBuf[1]))
            {
                try
                {
                    rlen = sp.Read(rcvBuf, tlen, 16 - tlen);
                }
                catch (TimeoutException)
                {
                    break;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("Port read error:{0}", ex));
                    return;
                }
                tlen += rlen;
            }
            // A reply is accepted only with the START byte, the DISCOVERY command, a passing CRC
            // check over its first rcvBuf[1] - 2 bytes and a zero status in byte 3.
            if ((tlen > 3) && (rcvBuf[0] == CMD.START) && (rcvBuf[2] == CMD.DISCOVERY) && URTR.calcCRC(rcvBuf, 0, rcvBuf[1] - 2, false) && (rcvBuf[3] == 0))
            {
                // got respone
                int nID = rcvBuf[5] + (rcvBuf[6] << 8);
                RCVREC devInfo = new RCVREC();
                devInfo.baud = sp.BaudRate;
                devInfo.portName = sp.PortName;
                devInfo.id = nID;
                // Longer replies carry more fields: from 12 bytes type and model in bytes 7 to 10,
                // from 14 bytes also the MCU in bytes 11 and 12.
                if (rcvBuf[1] >= 12)
                {
                    devInfo.pType = rcvBuf[7] + (rcvBuf[8] << 8);
                    devInfo.pModel = rcvBuf[9] + (rcvBuf[10] << 8);
                    devInfo.pMCU = 0;
                    if (rcvBuf[1] >= 14)
                    {
                        devInfo.pMCU = rcvBuf[11] + (rcvBuf[12] << 8);
                    }
                }
                else
                {
                    devInfo.pType = 0;
                    devInfo.pModel = 0;
                }
                devInfo.connected = 0;
                devInfo.rotKey = nID;
                // Sent at once on the same open port, before testSerialPort closes it after its
                // wait.
                syncDateTime(sp);
                lock (myDevs)
                {
                    // A port is probed again at the next baud rate once its earlier probe has
                    // finished, so a device answering at several rates keeps only the record of
                    // its latest reply.
                    RCVREC eRec = myDevs.Find(x => x.portName == devInfo.portName);
                    if (eRec != null)
                    {
                        myDevs.Remove(eRec);
                    }
                    myDevs.Add(devInfo);
                }
                long ticks = DateTime.Now.Ticks;
                Console.WriteLine("device found: {0} {1}, time:{2}", sp.PortName, sp.BaudRate, ticks / 10000);
            }
        }

        /// <summary>
        /// Body of one probe thread. It builds the 6-byte discovery frame, opens the port at the
        /// record's baud with 8 data bits, no parity, one stop bit and 500 ms timeouts, sends the
        /// frame and keeps the port open while scanDevHandler handles any reply.
        /// </summary>
        private void testSerialPort(Object obj)
        {
            byte seqNo = 6;
            byte[] arST = { CMD.START, 6, CMD.DISCOVERY, 0, 0, 0 };
            URTR.calcCRC(arST, 0, seqNo - 2, true);
            if (obj is RCVREC)
            {
                RCVREC arRec = obj as RCVREC;
                SerialPort sp = new SerialPort(arRec.portName);
                long ticks = DateTime.Now.Ticks;
                sp.BaudRate = arRec.baud;
                sp.Parity = Parity.None;
                sp.DataBits = 8;
                sp.StopBits = StopBits.One;
                sp.Handshake = Handshake.None;
                sp.ReadTimeout = 500;
                sp.WriteTimeout = 500;
                try
                {
                    Console.WriteLine("##Try Open: {0}: {1}, time:{2}", arRec.portName, arRec.baud, ticks / 10000);
                    sp.Open();
                }
                catch (Exception ex)
                {
                    Console.WriteLine("##Open serial port: IO Exception message: {0}: {1}", arRec.portName, ex.Message);
                    // Returning here leaves the port's entry in chkThrPorts, so scanDevice does
                    // not try that port at the later baud rates of this scan.
                    return;
                }

                if (sp.IsOpen) // got one, check if it's rotaion key
                {
                    try
                    {
                        sp.DataReceived += new SerialDataReceivedEventHandler(scanDevHandler);
                        sp.Write(arST, 0, seqNo);
                        // The port must stay open for the reply to be read in scanDevHandler; 600
                        // ms is below the 800 ms scanDevice waits per rate, so a probe normally
                        // ends before the next rate starts.
                        Thread.Sleep(600);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("##Write serial port: Exception message: {0}: {1}", arRec.portName, ex.Message);
                    }
                    sp.Close();
                    sp.Dispose();
                }
                Console.WriteLine("##Close serial port: {0}: {1}", arRec.portName, arRec.baud);

                // remove this thread; the UI thread reads and adds to the list at the same time
                lock (chkThrPorts)
                {
                    // Removes every entry with this port name.
                    for (int i = 0; i < chkThrPorts.Count; i++)
                    {
                        if (chkThrPorts[i].portName.Equals(arRec.portName))
                        {
                            chkThrPorts.RemoveAt(i);
                        }
                    }
                }
            }
        }

        // start a thread task to chech all devices
        private void scanDevice()
        {
            // Runs on the UI thread and blocks it for three 800 ms rounds, about 2.4 s. Both lists
            // are emptied first, so an earlier scan's devices do not remain.
            string[] sP = SerialPort.GetPortNames();

            chkThrPorts.Clear();
            myDevs.Clear();

            // Tried in this order; each rate starts one probe per free port, then waits.
            int[] argBaud = { 115200, 230400, 460800 };
            foreach (int baud in argBaud)
            {
                foreach (string p in sP) // s shouldn't be null
                {
                    lock (chkThrPorts)
                    {
                        bool okToTry = true;
                        foreach (THR_PORT thr in chkThrPorts)
                        {
                            if (p.Equals(thr.portName, StringComparison.Ordinal))
                            {
                                okToTry = false;
                            }
                        }
                        if (okToTry)
                        {
                            RCVREC rec = new RCVREC();
                            rec.baud = baud;
                            rec.portName = p;
                            THR_PORT chkPort;
                            chkPort = new THR_PORT();
                            // The thread is started and listed while the lock is held, so its own
                            // removal, which needs the same lock, cannot run before it is added.
                            chkPort.thr = new Thread(new ParameterizedThreadStart(testSerialPort));
                            chkPort.thr.Start(rec);
                            chkPort.portName = p;
                            chkThrPorts.Add(chkPort);
                        }
                    }
                }
                Thread.Sleep(800);
            }
        }
        /// <summary>
        /// DoEvents lets the emptied list repaint before the blocking scan. Each device is shown as
        /// "ID:id(port)", and the first one is checked so getFirstDevice returns it by default.
        /// </summary>
        private void scanDevices()
        {
            this.clbPorts.Items.Clear();
            Application.DoEvents();
            scanDevice();
            foreach (var dr in myDevs)
            {
                string sDev = string.Format("ID:{0}({1})", dr.id, dr.portName);
                clbPorts.Items.Add(sDev);
            }
            if (clbPorts.Items.Count > 0)
            {
                clbPorts.SetItemCheckState(0, CheckState.Checked);
                lblDeviceNotFound.Visible = false;
                lblDeviceNotFound.Enabled = false;
            }
            else
            {
                lblDeviceNotFound.Visible = true;
                lblDeviceNotFound.Enabled = true;
            }
        }
        #endregion

        /// <summary>
        /// Opens the upload dialog for the first checked device with the record queue by ref, as
        /// tsbUpload_Click does.
        /// </summary>
        private void btnHistory_Click(object sender, EventArgs e)
        {
            RCVREC cDev = getFirstDevice();
            fUpload myUpload = new fUpload(ref cDev, ref bQueue);

            myUpload.ShowDialog();
        }

        /// <summary>
        /// Opens the setup dialog for the first checked device, as tsbSetup_Click does.
        /// </summary>
        private void btnSet_Click(object sender, EventArgs e)
        {
            RCVREC cDev = getFirstDevice();
            fSetup mySetup = new fSetup(ref cDev);

            mySetup.ShowDialog();
        }

        // insert one record into the history database
        private void insertHist(xWrenchRec wRec, string dbPath)
        {
            // Writes one record to torqueV210 over its own connection, opened and closed per call.
            // Num fills itself by AUTOINCREMENT; wID, elapse and curve2 are not written.
            string sDB = string.Format("Data Source={0};Version=3;", dbPath);
            string sql = null;

            // The curve column and its parameter are present only when there is a curve, so a
            // record without one leaves curve NULL.
            if (wRec.curve != null)
            {
                sql = "INSERT INTO torqueV210(dtime,txfsq,seqno,rtype,rID," +
                "unit,mode,fixP,torque1,torque2,angle1,angle2,uplimit,downlimit,curve) " +
                "VALUES(@Dtime, @TxfSq, @Seqno, @RType, @ID, @Unit,@Mode,@FixP,@Torque1, @Torque2, @Angle1, @Angle2, @UpLimit,@DownLimit,@Curve)";
            }
            else
            {
                sql = "INSERT INTO torqueV210(dtime,txfsq,seqno,rtype,rID," +
                "unit,mode,fixP,torque1,torque2,angle1,angle2,uplimit,downlimit) " +
                "VALUES(@Dtime, @TxfSq, @Seqno, @RType, @ID, @Unit,@Mode,@FixP,@Torque1, @Torque2, @Angle1, @Angle2, @UpLimit,@DownLimit)";
            }
            try
            {
                using (SQLiteConnection dConn = new SQLiteConnection(sDB))
                {
                    dConn.Open();
                    using (SQLiteCommand dCmd = new SQLiteCommand(sql, dConn))
                    {
                        dCmd.Parameters.Clear();
                        dCmd.Parameters.AddWithValue("@Dtime", wRec.dTime);
                        dCmd.Parameters.AddWithValue("@TxfSq", wRec.tSQ);
                        dCmd.Parameters.AddWithValue("@Seqno", wRec.seqno);
                        dCmd.Parameters.AddWithValue("@RType", wRec.type);
                        dCmd.Parameters.AddWithValue("@ID", wRec.tID);
                        dCmd.Parameters.AddWithValue("@Unit", wRec.unit);
                        dCmd.Parameters.AddWithValue("@Mode", wRec.mode);
                        dCmd.Parameters.AddWithValue("@FixP", wRec.fp);
                        dCmd.Parameters.AddWithValue("@Torque1", wRec.tTorque);
                        dCmd.Parameters.AddWithValue("@Torque2", wRec.mTorque);
                        dCmd.Parameters.AddWithValue("@Angle1", wRec.tAngle);
                        dCmd.Parameters.AddWithValue("@Angle2", wRec.mAngle);
                        dCmd.Parameters.AddWithValue("@UpLimit", wRec.upTol);
                        dCmd.Parameters.AddWithValue("@DownLimit", wRec.downTol);
                        if (wRec.curve != null)
                        {
                            dCmd.Parameters.AddWithValue("@Curve", wRec.curve);
                        }
                        dCmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception e)
            {
                // Runs on the insert thread, so a failure shows a message box from there and the
                // record is not retried.
                MessageBox.Show(string.Format("Run SQL failed: {0}", e.Message));
                Console.WriteLine(e.Message);
                Console.WriteLine(sql);
            }
        }

        //thread to insert the queued records
        private void insertThread()
        {
            // Set true on entry because the stop signal of an earlier thread cleared it. The loop
            // ends when Take throws or when an item has been handled after keepRunning was
            // cleared.
            keepRunning = true;
            xWrenchRec item = null;
            do
            {
                try
                {
                    item = bQueue.Take();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(string.Format("{0}", ex));
                    // Take throws once the collection is marked complete and empty, which ends
                    // this thread.
                    break;
                }
                // Null items are the stop signal and records with a negative seqno are dropped;
                // neither reaches the database.
                if ((item != null) && (item.seqno >= 0))
                {
                    // CMM.histDB is read per record, so each insert goes to the file current at
                    // that moment.
                    insertHist(item, CMM.histDB);
                }
            } while (keepRunning);
        }
        /// <summary>
        /// Runs one statement without parameters on a new connection; on failure it shows the
        /// error, logs the SQL and returns false.
        /// </summary>
        public static bool runSql(string path, string sql)
        {
            string sDB = string.Format("Data Source={0};Version=3;", path);

            try
            {
                using (SQLiteConnection dConn = new SQLiteConnection(sDB))
                {
                    dConn.Open();

                    using (SQLiteCommand dCmd = new SQLiteCommand(sql, dConn))
                    {
                        dCmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format("Run SQL failed: {0}", e.Message));
                Console.WriteLine(e.Message);
                Console.WriteLine(sql);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds a new history file: an empty SQLite file, an appInfo table with one row of APP
        /// values, then torqueV210. Returns false for a path that is a directory or when any step
        /// fails; a file already created is left in place.
        /// </summary>
        private bool createHistMDB(string path)
        {
            bool bOK = false;

            if (Directory.Exists(path)) return bOK; //Don't know how to do it

            SQLiteConnection.CreateFile(path);
            string sDB = string.Format("Data Source={0};Version=3;", path);
            string sql = "\r\nCREATE TABLE appInfo (\r\nappName  VARCHAR (16) NOT NULL PRIMARY KEY, \r\nappVer   INTEGER, \r\nappBuild INTEGER,\r\ndbVer    INTEGER)";

            if (!runSql(path, sql))
            {
                return false;
            }
            sql = "INSERT INTO appInfo (appName, appVer, appBuild, dbVer) VALUES(@Name, @AppVer, @Build, @DBVer)";
            try
            {
                using (SQLiteConnection dConn = new SQLiteConnection(sDB))
                {
                    dConn.Open();
                    using (SQLiteCommand dCmd = new SQLiteCommand(sql, dConn))
                    {
                        dCmd.CommandType = CommandType.Text;
                        dCmd.Parameters.Add(new SQLiteParameter("@Name", APP.appName));
                        dCmd.Parameters.Add(new SQLiteParameter("@AppVer", APP.appVer));
                        dCmd.Parameters.Add(new SQLiteParameter("@Build", APP.buildNo));
                        dCmd.Parameters.Add(new SQLiteParameter("@DBVer", APP.dbVer));
                        dCmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                MessageBox.Show(string.Format("Create Access Database File failed: {0}", e.Message));
                return bOK;
            }

            sql = "\r\nCREATE TABLE torqueV210(\r\n    Num INTEGER      PRIMARY KEY AUTOINCREMENT,\r\n    dtime DATETIME, \r\n    txfsq INTEGER, -- transfer seqno\r\n    seqno INTEGER, \r\n    rtype INTEGER, \r\n    wID   INTEGER,\r\n    rID   INTEGER, \r\n    unit  INTEGER, \r\n    mode  INTEGER, \r\n    fixP  INTEGER, \r\n    elapse  INTEGER, -- elapse ms/ticks, reserved for future\r\n    torque1 REAL,\r\n    torque2 REAL,\r\n    angle1  REAL,\r\n    angle2  REAL,\r\n    uplimit REAL, \r\n    downlimit REAL, \r\n    curve BLOB,\r\n    curve2 BLOB)\r\n";

            if (!runSql(path, sql))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// action 0 uses the registry file if it exists, otherwise creates a new file in Documents
        /// without a dialog. action 1 asks for an existing file and opens it unchanged. Any other
        /// value, 2 from menuNew_Click, asks for a name, offers to delete an existing file and
        /// creates a fresh one. Returns null on cancel, refusal or failure.
        /// </summary>
        private string defaultMDBFile(int action)
        {
            string mdbFile = null;
            string regKey = @"HKEY_CURRENT_USER\Uploader";
            string regFile = "DBFile";

            // GetValue returns null when the key does not exist and "NotSet" when only the value
            // is missing; neither passes File.Exists below.
            string regDBFile = (string)Registry.GetValue(regKey, regFile, "NotSet");

            if (action == 0) // no action, try auto
            {
                if ((regDBFile != null) && File.Exists(regDBFile))
                {
                    mdbFile = regDBFile;
                }
                else
                {
                    string sZ = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    int dupCnt = 0;
                    // Picks the first free name: dwrench.db, then dwrench1.db, dwrench2.db and so
                    // on.
                    mdbFile = string.Format(@"{0}\dwrench.db", sZ);
                    while (File.Exists(mdbFile))
                    {
                        dupCnt++;
                        mdbFile = string.Format(@"{0}\dwrench{1}.db", sZ, dupCnt);
                    }
                    // In auto mode a failed creation returns at once, without the dialog or a new
                    // queue.
                    if (!createHistMDB(mdbFile))
                    {
                        return null;
                    }
                }
            }
            if (mdbFile == null)
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Title = @"Please Choose DB File or create new DB file with name...";

                if ((regDBFile != null) && File.Exists(regDBFile))
                {
                    dlg.InitialDirectory = Path.GetDirectoryName(regDBFile);
                }
                else
                {
                    dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                if (action == 1)
                {
                    // Only the open action requires an existing file; otherwise a new name may be
                    // typed.
                    dlg.CheckFileExists = true;
                }
                else
                {
                    dlg.CheckFileExists = false;
                }

                dlg.Filter = "Database files (*.db)|*.db";

                if (dlg.ShowDialog() == DialogResult.OK && dlg.FileName != null)
                {
                    bool bCreate = true;
                    mdbFile = dlg.FileName;

                    if (File.Exists(dlg.FileName)) // existed
                    {
                        if (action == 1)
                        {
                            // An opened file is used as is; its schema is not created or checked.
                            Registry.SetValue(regKey, regFile, dlg.FileName);
                            bCreate = false;
                        }
                        else
                        {
                            DialogResult res = MessageBox.Show(@"File existed, Delete it?", @"File existed", MessageBoxButtons.YesNo);
                            if (res == DialogResult.Yes)
                            {
                                try
                                {
                                    File.Delete(dlg.FileName);
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(string.Format("File Delete Failed{0}!", ex.Message));
                                    bCreate = false;
                                    mdbFile = null;
                                }
                            }
                            else if (res == DialogResult.No)
                            {
                                bCreate = false;
                                // Refusing to delete gives up the choice instead of using the
                                // existing file.
                                mdbFile = null;
                            }
                        }
                    }
                    // A file that could not be created is not used.
                    if (bCreate && !createHistMDB(mdbFile))
                    {
                        mdbFile = null;
                    }
                }
            }
            if (mdbFile != null)
            {
                // The old queue is marked complete so the old thread's Take throws once it is
                // empty and it stops; the pause gives it time to exit before the new queue
                // replaces it.
                if (bQueue != null)
                {
                    bQueue.CompleteAdding();
                    Thread.Sleep(300);
                }
                // From here on the new file is current: a new insert thread, the path in the
                // label, and the registry updated only when it differs.
                bQueue = new BlockingCollection<xWrenchRec>();
                Thread trd = new Thread(insertThread);
                trd.Start();
                lbPath.Text = mdbFile;

                if (!mdbFile.Equals(regDBFile))
                {
                    Registry.SetValue(regKey, regFile, mdbFile);
                }
            }

            return mdbFile;
        }

        /// <summary>
        /// Same dialog as defaultMDBFile(2), with two differences: answering No to the delete
        /// prompt keeps the existing file and switches to it without creating anything, and a
        /// failed delete returns null.
        /// </summary>
        private string newDBFile()
        {
            string mdbFile = null;
            string regKey = @"HKEY_CURRENT_USER\Uploader";
            string regFile = "DBFile";

            string regDBFile = (string)Registry.GetValue(regKey, regFile, "NotSet");

            if (mdbFile == null)
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Title = @"Please Choose DB File or create new DB file with name...";

                if ((regDBFile != null) && File.Exists(regDBFile))
                {
                    dlg.InitialDirectory = Path.GetDirectoryName(regDBFile);
                }
                else
                {
                    dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                dlg.CheckFileExists = false;
                dlg.Filter = "Database files (*.db)|*.db";

                if (dlg.ShowDialog() == DialogResult.OK && dlg.FileName != null)
                {
                    bool bCreate = true;
                    mdbFile = dlg.FileName;

                    if (File.Exists(dlg.FileName)) // existed
                    {
                        DialogResult res = MessageBox.Show(@"File existed, Delete it?", @"File existed", MessageBoxButtons.YesNo);
                        if (res == DialogResult.Yes)
                        {
                            try
                            {
                                File.Delete(dlg.FileName);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(string.Format("File Delete Failed:{0}!", ex.Message));
                                return null;
                            }
                        }
                        else if (res == DialogResult.No)
                        {
                            bCreate = false;
                        }
                    }
                    if (bCreate && !createHistMDB(mdbFile))
                    {
                        mdbFile = null;
                    }
                }
            }
            if (mdbFile != null)
            {
                if (bQueue != null)
                {
                    // Stops the old thread by flag and a null item, unlike defaultMDBFile, which
                    // completes the queue; records queued before the null are still written. The
                    // new thread sets keepRunning true again after the 300 ms pause.
                    keepRunning = false;
                    bQueue.Add(null);
                    Thread.Sleep(300);
                }
                bQueue = new BlockingCollection<xWrenchRec>();
                Thread trd = new Thread(insertThread);
                trd.Start();
                lbPath.Text = mdbFile;

                if (!mdbFile.Equals(regDBFile))
                {
                    Registry.SetValue(regKey, regFile, mdbFile);
                }
            }
            return mdbFile;
        }

        /// <summary>
        /// The database is chosen before the scan, and a window without one closes before any port
        /// is opened. The title is built as "V{0:0.00}" from 2.1, giving "Torque Tool V2.10".
        /// </summary>
        private void fMain_Load(object sender, EventArgs e)
        {
            this.Left = 0;
            this.Top = 0;
            FORMPOS.Width = Screen.GetWorkingArea(this).Width;
            FORMPOS.Height = Screen.GetWorkingArea(this).Height;
            // The first assignment to FORMPOS.Width is replaced here by the form width; only the
            // working-area height is kept.
            FORMPOS.Width = this.Width;
            FORMPOS.TopHeight = this.Height; //max + Menu + title + status
            this.Text = "Torque Tool " + string.Format("V{0:0.00}", 2.1);
            // If no database file exists after the attempt, the window closes.
            CMM.histDB = defaultMDBFile(0);
            // File.Exists returns false for null, so a null from defaultMDBFile closes the window
            // too.
            if (!File.Exists(CMM.histDB))
            {
                this.Close();
                return;
            }
            scanDevices();

            if ((buttonMask & 2) == 0)
            {
                tsbChart.Enabled = false;
                tsbChart.Visible = false;
                // Each hidden button's width is given to the port list, so the list takes the
                // freed space.
                clbPorts.Width = clbPorts.Width + tsbChart.Width;
            }
            if ((buttonMask & 4) == 0)
            {
                tsbSetup.Enabled = false;
                tsbSetup.Visible = false;
                clbPorts.Width = clbPorts.Width + tsbSetup.Width;
            }
            if ((buttonMask & 8) == 0)
            {
                tsbConfig.Enabled = false;
                tsbConfig.Visible = false;
                clbPorts.Width = clbPorts.Width + tsbConfig.Width;
            }
            if ((buttonMask & 16) == 0)
            {
                tsbADCCAL.Enabled = false;
                tsbADCCAL.Visible = false;
                clbPorts.Width = clbPorts.Width + tsbADCCAL.Width;
            }
            if ((buttonMask & 32) == 0)
            {
                tsbFWUpg.Enabled = false;
                tsbFWUpg.Visible = false;
                clbPorts.Width = clbPorts.Width + tsbFWUpg.Width;
            }
            // The path label is aligned to the port list, so it follows its width too.
            lbPath.Left = clbPorts.Left;
            lbPath.Width = clbPorts.Width;
        }

        private void menuNew_Click(object sender, EventArgs e)
        {
            // CMM.histDB changes only when a file was created; cancel keeps the current one.
            string createFile = defaultMDBFile(2);
            if (createFile != null)
            {
                CMM.histDB = createFile;
            }
        }

        private void menuOpen_Click(object sender, EventArgs e)
        {
            // Same as menuNew_Click, but for opening an existing file.
            string openFile = defaultMDBFile(1);
            if (openFile != null)
            {
                CMM.histDB = openFile;
            }
        }

        private void menuExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void fMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops the insert thread; records queued before the null are still written first,
            // since the default collection hands items out in order.
            if (bQueue != null)
            {
                keepRunning = false;
                bQueue.Add(null);
            }
        }

        private void fMain_Resize(object sender, EventArgs e)
        {
        }

        private void tsbUpload_Click(object sender, EventArgs e)
        {
            // cDev is null when nothing is checked; the queue goes by ref to the dialog.
            RCVREC cDev = getFirstDevice();
            fUpload myUpload = new fUpload(ref cDev, ref bQueue);

            myUpload.ShowDialog();
        }

        private void tsbChart_Click(object sender, EventArgs e)
        {
            RCVREC cDev = getFirstDevice();
            // Same device rule as upload; the chart dialog also gets the queue by ref.
            fChart myChart = new fChart(ref cDev, ref bQueue);
            myChart.ShowDialog();
        }

        private void tsbSetup_Click(object sender, EventArgs e)
        {
            RCVREC cDev = getFirstDevice();
            fSetup mySetup = new fSetup(ref cDev);
            mySetup.ShowDialog();
        }

        private void tsbADCCAL_Click(object sender, EventArgs e)
        {
            // Opens the CAL dialog for the first checked device, or null.
            RCVREC cDev = getFirstDevice();
            fADC adcF = new fADC(ref cDev);
            adcF.ShowDialog();
        }

        private void tsbConfig_Click(object sender, EventArgs e)
        {
            // The device goes by value here, not by ref.
            fConfig cfgDlg = new fConfig(getFirstDevice());
            cfgDlg.ShowDialog();
        }

        private void tsbScan_Click(object sender, EventArgs e)
        {
            // Disabled for the blocking scan, so the button looks unavailable until the list has
            // been refilled.
            tsbScan.Enabled = false;
            scanDevices();
            tsbScan.Enabled = true;
        }

        private void tsbFWUpg_Click(object sender, EventArgs e)
        {
            // Opens the firmware upgrade dialog for the first checked device, or null.
            RCVREC cDev = getFirstDevice();
            fFWupg fwUpgF = new fFWupg(ref cDev);
            fwUpgF.ShowDialog();
        }

        private void tsbFile_Click(object sender, EventArgs e)
        {
            // On cancel or failure the current database stays in use.
            String createFile = newDBFile();
            if (createFile != null)
            {
                CMM.histDB = createFile;
            }
        }
    }
}
