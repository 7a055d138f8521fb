/*
 * Shared constants and plain data holders used across the program: protocol framing and command
 * codes, option bit flags, torque unit codes and version numbers. Small static helpers turn unit,
 * mode and decimal-place codes into display strings and convert integer torque values between
 * units. The record, device and descriptor classes are mutable field bags. URTR fills xWrenchRec
 * from received packets and reads the port settings and key rotation count from RCVREC. The static
 * members of FORMPOS and CMM.histDB are process-wide state seen by every caller.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO.Ports;

namespace COMMON
{
    public class APP
    {
        public const String appName = "Uploader";
        public const int appVer = 210;
        public const int buildNo = 50;
        public const int dbVer = 210;
    }

    /// <summary>
    /// Static properties, so one set of sizes is shared by every form in the process.
    /// </summary>
    public class FORMPOS
    {
        public static int Width { get; set; }
        public static int Height { get; set; }
        public static int TopHeight { get; set; }
    }

    /// <summary>
    /// The values are distinct bits (1, 2, 4), so several options combine with bitwise OR into one
    /// byte and are tested with AND.
    /// </summary>
    public class SFF
    {
        public const byte HOLD = 1;
        public const byte AUTOSAVE = 2;
        public const byte NGGO = 4;
    }

    /// <summary>
    /// Each code doubles as the index into CMM.getUnitStr and is the unit code that CMM.torqConvert
    /// compares; URTR.getWrcPkt takes it from the low nibble of a packet's mode/unit byte.
    /// </summary>
    public class SUNIT
    {
        public const byte NM = 0;
        public const byte INLB = 1;
        public const byte FTLB = 2;
        public const byte KGCM = 3;
    }

    public class xDRAIN
    {
        public byte       chanCTRL;
        public byte       AVG;
        public int        maxCnt;
    }

    public class ENG
    {
        public const byte GETVER = 0;
        public const byte GETBAT = 1;
        public const byte GETADC = 128;
        public const byte ENTER = 129;
        public const byte FWUPG = 255;
    }

    /// <summary>
    /// The values are single bits meant to be OR-ed into one byte. TORQUE and ANGLE use the same
    /// bits as CHAN0 and CHAN1, so the meaning of a 0x10 or 0x20 bit depends on which group the
    /// reader applies.
    /// </summary>
    public class DRAIN
    {
        public const byte ALWAYS = 1;
        public const byte ADC = 2;
        public const byte VALUE = 4;
        public const byte UPLOAD = 8;
        public const byte TORQUE = 0x10;
        public const byte ANGLE = 0x20;
        public const byte CHAN0 = 0x10;
        public const byte CHAN1 = 0x20;
        public const byte CHAN2 = 0x40;
        public const byte CHANA = 0x80;
    }

    /// <summary>
    /// Byte-typed framing and command codes. START opens a plain frame, ENCRYPTED is the first byte
    /// of a frame built by URTR.encCmd and expected by URTR.runCmdEx, and DRAIN_UPLOAD is the only
    /// command URTR.getWrcPkt accepts.
    /// </summary>
    public class CMD
    {
        public const byte START     = 0xA5;
        public const byte ENCRYPTED = 0xA8;
        public const byte EOF       = 0xFF;

        public const byte ROTPASS   = 0x80;
        public const byte ENGINEER  = 0x81;
        public const byte FIXACCESS = 0x82;
        public const byte VARACCESS = 0x83;

        public const byte DISCOVERY = 0xF0;
        public const byte CONTROL   = 0xF1;
        public const byte SYSCFG    = 0xF2;

        public const byte DRAIN_ADC   = 0xE0;
        public const byte DRAIN_VALUE = 0xE1;
        public const byte DRAIN_UPLOAD= 0xE2;
        public const byte DRAIN_FLOAT = 0xE3;
    }

    /// <summary>
    /// Int-typed codes for the same protocol. Several values are reused by different groups (0xE0
    /// to 0xE3 and 0xF0 to 0xF2 each appear more than once), so a code's meaning depends on which
    /// exchange carries it.
    /// </summary>
    public class CMM
    {
        /// <summary>
        /// Action values passed to URTR.calcCKSum: SET writes the checksum byte, and CHECK verifies
        /// it.
        /// </summary>
        public const int CKSUM_SET = 1;
        public const int CKSUM_CHECK = 0;
        public const int MAX_PKT_BUFF = 2048;

        public const int CMD_ROTPASS = 0x80;
        public const int CMD_ENGINEER = 0x81;
        public const int CMD_FIXACCESS = 0x82;
        public const int CMD_VARACCESS = 0x83;

        public const int CMD_DISCOVERY = 0xF0;
        public const int CMD_CONTROL = 0xF1;
        public const int CMD_SYSCFG = 0xF2;
        public const int CMD_DRAIN_ADC = 0xE0;
        public const int CMD_DRAIN_VALUE = 0xE1;
        public const int CMD_DRAIN_UPLOAD = 0xE2;

        public const int CMD_GETADC = 0xE0;
        public const int CMD_GETVERSION = 0xE1;
        public const int CMD_OFFSET_RESET = 0xE2;
        public const int CMD_GETSETKINFO = 0xE3;
        public const int CMD_SET_AUTOSAVE = 0xE4;
        public const int CMD_GETBATTERY = 0xE5;
        public const int CMD_NEEDLE = 0xE6;
        public const int CMD_CLR_OVER = 0xE7;
        public const int CMD_CHG_MODE = 0xE8;
        public const int CMD_ADC_CALIBRATION = 0xE9;
        public const int CMD_ACCESS_TARGET = 0xEA;
        public const int CMD_ACCESS_OPMODE = 0xEB;
        public const int CMD_SET_ENGINEER = 0xEC;

        public const int CMD_ID_GET = 0xF0;
        public const int CMD_ID_SET = 0xF1;
        public const int CMD_TIME_GET = 0xF2;
        public const int CMD_TIME_SET = 0xF3;
        public const int CMD_RECORD_GET_COUNT = 0xF4;
        public const int CMD_RECORD_GET_ALL = 0xF5;
        public const int CMD_RECORD_CLR_ALL = 0xF6;
        public const int CMD_RECORD_SET_NUM = 0xF7;
        public const int CMD_EEP_READ = 0xF8;
        public const int CMD_EEP_WRITE = 0xF9;
        public const int CMD_RECSEND_ONE = 0xFA;
        public const int CMD_PARAM_ACCESS = 0xFB;
        public const int CMD_RECORD_READ = 0xFC;

        public const int CMD_BOOTLOADER = 0xFF;

        /// <summary>
        /// PROTO_START is the first byte URTR.runCmd requires in a reply.
        /// </summary>
        public const int PROTO_START = 0xA5;
        public const int PROTO_ENCRYPTED = 0xA8;
        public const int PROTO_EOF = 0xFF;

        public const int REC_TORQUE = 1;
        public const int REC_ANGLE = 2;
        public const int REC_TORQUE1 = 3;
        public const int REC_ANGLE1 = 4;
        public const int REC_TESTER = 5;
        public const int REC_QC = 6;

        /// <summary>
        /// Static and mutable, so every part of the process sees the same value once it is set.
        /// </summary>
        public static string histDB;
        /// <summary>
        /// OLE DB connection-string prefix ending at "Data Source="; the caller appends the
        /// database file path.
        /// </summary>
        public const String MSACE = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=";

        /// <summary>
        /// Maps a SUNIT code (0 to 3) to its label; any larger code yields the last entry.
        /// </summary>
        public static String getUnitStr(int unit)
        {
            String[] strUnit = {"N.m","in.lb","ft.lb","kg.cm", "Unknow unit" };
            if (unit < 4)
                return strUnit[unit];
            else
                return strUnit[4];
        }

        /// <summary>
        /// fp is the number of decimal places for a numeric format string, so 3 gives "0.000"; 6 or
        /// more falls back to two decimals.
        /// </summary>
        public static String getFixFormat(int fp)
        {
            String[] fixFormat={"0","0.0","0.00","0.000","0.0000","0.00000"};
            if (fp < 6)
                return fixFormat[fp];
            else
                return fixFormat[2];
        }

        /// <summary>
        /// Converts an integer torque value between the four SUNIT codes by fixed-point
        /// multiplication, working in tenths so the result can be rounded half up. Equal units, or
        /// a unit code outside the four, return the input unchanged. Example, 100 from NM to INLB:
        /// 100 × 10 = 1000, then 1000 × 885075 / 1000000 = 885. The last digit 5 is above 4, so 885
        /// / 10 = 88 rounds up to 89.
        /// </summary>
        public static int torqConvert(int torque, int fromUnit, int toUnit)
        {
            long _torqru;

            _torqru = torque;
            if (fromUnit == toUnit)
                return torque;
            // Multiplying by ten first keeps one extra digit, which the rounding step below
            // inspects before dropping it.
            _torqru *= 10;
            if(fromUnit == SUNIT.NM)
            {
                if (toUnit == SUNIT.INLB)
                    _torqru = _torqru * 885075 / 1000000;
                else if (toUnit == SUNIT.FTLB)
                    _torqru = _torqru * 737562 / 1000000;
                else if (toUnit == SUNIT.KGCM)
                    _torqru = _torqru * 10197162 / 10000000;
            }
            else if(fromUnit == SUNIT.INLB)
            {
                if (toUnit == SUNIT.FTLB)
                    _torqru = _torqru * 833333 / 1000000;
                else if (toUnit == SUNIT.KGCM)
                    _torqru = _torqru * 1152125 / 1000000;
                else if (toUnit == SUNIT.NM)
                    _torqru = _torqru * 112985 / 100000;
            }
            else if (fromUnit == SUNIT.FTLB)
            {
                if (toUnit == SUNIT.KGCM)
                    _torqru = _torqru * 1382550 / 1000000;
                else if (toUnit == SUNIT.NM)
                    _torqru = _torqru * 1355818 / 1000000;
                else if (toUnit == SUNIT.INLB)
                    _torqru = _torqru * 1200000 / 1000000;
            }
            else if (fromUnit == SUNIT.KGCM)
            {
                if (toUnit == SUNIT.NM)
                    _torqru = _torqru * 9806649 / 10000000;
                else if (toUnit == SUNIT.INLB)
                    _torqru = _torqru * 867962 / 1000000;
                else if (toUnit == SUNIT.FTLB)
                    _torqru = _torqru * 723301 / 1000000;
            }
            // The extra digit decides rounding: 5 to 9 rounds the shortened value up, and 0 to 4
            // simply truncates.
            int result = (int)_torqru % 10;
            _torqru = _torqru / 10;
            if (result > 4)
                _torqru ++;
            result = (int)_torqru;
            return result;
        }

        /// <summary>
        /// mode is an index into six names; 6 or more returns "unKnown". URTR.getWrcPkt takes the
        /// mode from a packet's high nibble, where 3 selects angle handling.
        /// </summary>
        public static string getMode(int mode)
        {
            String[] modeStr={ "Peak","Track","1st Peak","Angle","One Step", "QC"};
            if (mode < 6 )
                return modeStr[mode];
            else
                return "unKnown";
        }
    }

    public class Globals {
        public System.Drawing.Icon gIcon;
        public Globals() {
        }
    }
    /// <summary>
    /// Filled by URTR.getWrcPkt from a 24-byte upload packet. In mode 3 it sets tAngle, mAngle and
    /// mTorque; in other modes it sets tTorque and mTorque. URTR.duplicated keys on wID and seqno.
    /// </summary>
    public class xWrenchRec
    {
        public int type;
        public int tID;
        public int wID;
        public DateTime dTime;
        public int tSQ;
        public int seqno;
        public int unit;
        public int mode;
        public float tTorque;
        public float mTorque;
        public float tAngle;
        public float mAngle;
        public float upTol;
        public float downTol;
        public int fp;
        public byte cksum;
        public byte status;
        public int crc;
        public byte[] curve;
    }

    /// <summary>
    /// The constructor stores the given byte array by reference, so later changes to the caller's
    /// array show through bValue; oValue and value are left at their defaults.
    /// </summary>
    public class CMDDesc
    {
        public byte cmd;
        public byte opt;
        public byte sz;
        public byte type;
        public String desc;
        public byte[] bValue;
        public byte[] oValue;
        public long value;

        public CMDDesc(byte cmdByte, byte cmdOpt, byte size, byte typ, byte[] bytes, String des)
        {
            cmd = cmdByte;
            opt = cmdOpt;
            sz = size;
            type = typ;
            desc = des;
            bValue = bytes;
        }
    }

    /// <summary>
    /// Describes a parameter at a byte offset: startOff and sz locate it, val keeps the caller's
    /// array by reference, and value stays 0 until set.
    /// </summary>
    public class devParms
    {
        public int startOff;
        public int sz;
        public int type;
        public String desc;
        public byte[] val;
        public uint value;

        public devParms(int start, int size, int typ, byte[] value, String des)
        {
            startOff = start;
            sz = size;
            type = typ;
            desc = des;
            val = value;
        }
    }

    /// <summary>
    /// Per-device connection state passed by ref into URTR. portName and baud configure each serial
    /// port, and rotKey is the rotation count handed to XXTEA.rotKey for encrypted exchanges. port
    /// and connected are set only by listenSerial.
    /// </summary>
    public class RCVREC
    {
        public String portName;
        public SerialPort port;
        public int baud;
        public int id;
        public int pType;
        public int pModel;
        public int pMCU;
        public int connected;
        public int rotKey;
        public Boolean waitResponse;
        public byte[] response;
    }

    public class THR_PORT
    {
        public System.Threading.Thread thr;
        public String portName;
    }

    /// <summary>
    /// Every instance allocates a fixed 288-byte data buffer, regardless of len or szFrame.
    /// </summary>
    public class BLDR_FRM
    {
        public int addr;
        public int len;
        public int szFrame;
        public byte[] data = new byte[288];
    }

    public class CMD_STRU
    {
        public int code { get; set; }
        public int optFlag { get; set; }
    }
}
