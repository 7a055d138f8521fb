using System;
using System.IO;
using System.Text;

namespace iHex
{
    /// <summary>
    /// Intel HEX records, one a line: ':', length, address, type, data, checksum, all as hex.
    /// The checksum is the two's complement of the sum of the bytes before it.
    /// </summary>
    public class IntelHex
    {
        private IntelHexStructure rec = new IntelHexStructure();

        /// <summary>
        /// Makes the record that Write writes next, from len bytes of data at offset.
        /// </summary>
        public void NewRecord(int type, ushort address, byte[] data, int offset, int len)
        {
            rec = new IntelHexStructure();
            rec.type = type;
            rec.address = address;
            rec.dataLen = len;
            if (len > 0)
                Array.Copy(data, offset, rec.data, 0, len);
            rec.checksum = Checksum(rec);
        }

        public void Write(StreamWriter sw)
        {
            StringBuilder sb = new StringBuilder(":");
            sb.AppendFormat("{0:X2}{1:X4}{2:X2}", rec.dataLen, rec.address, rec.type);
            for (int i = 0; i < rec.dataLen; i++)
                sb.AppendFormat("{0:X2}", rec.data[i]);
            sb.AppendFormat("{0:X2}", rec.checksum);
            sw.WriteLine(sb.ToString());
        }

        /// <summary>
        /// Reads the next record; null at the end of the file or at a line that is not a record
        /// or whose checksum does not hold.
        /// </summary>
        public IntelHexStructure Read(StreamReader sr)
        {
            string s = sr.ReadLine();
            if (s == null) return null;
            s = s.Trim();
            if (s.Length < 11 || s[0] != ':') return null;
            try
            {
                IntelHexStructure r = new IntelHexStructure();
                r.dataLen = Convert.ToByte(s.Substring(1, 2), 16);
                if (s.Length != 11 + 2 * r.dataLen) return null;
                r.address = Convert.ToUInt16(s.Substring(3, 4), 16);
                r.type = Convert.ToByte(s.Substring(7, 2), 16);
                for (int i = 0; i < r.dataLen; i++)
                    r.data[i] = Convert.ToByte(s.Substring(9 + 2 * i, 2), 16);
                r.checksum = Convert.ToByte(s.Substring(9 + 2 * r.dataLen, 2), 16);
                if (r.checksum != Checksum(r)) return null;
                return r;
            }
            catch (FormatException)
            {
                return null;
            }
        }

        private static byte Checksum(IntelHexStructure r)
        {
            int sum = r.dataLen + (r.address >> 8) + (r.address & 0xFF) + r.type;
            for (int i = 0; i < r.dataLen; i++)
                sum += r.data[i];
            return (byte)(-sum);
        }
    }
}
