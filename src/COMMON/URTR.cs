/*
 * Serial-port protocol layer that builds frames, adds and checks CRC-16 or byte checksums, sends
 * commands, waits for replies and decodes uploaded measurement packets. runCmd sends plain frames
 * and checks the reply's start byte, echoed command and CRC. runCmdEx seals the command with
 * encCmd (random first byte, CRC, random padding, XOR chaining, XXTEA with a rotated key) and
 * reverses those steps on the reply. Each command call opens and closes its own port, while
 * listenSerial leaves a port open with an event handler attached. getWrcPkt maps raw bytes into
 * xWrenchRec, and duplicated filters repeated records through the shared static recKey table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;
using System.Net.Sockets;
using System.Threading;
using System.Runtime.InteropServices;

namespace COMMON 
{
    public class URTR
    {
        /// <summary>
        /// Sequential layout with Pack = 1 leaves no padding, so the struct is exactly 24 bytes,
        /// the length getWrcPkt demands; multi-byte fields are read in the machine's byte order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct WrenchPacketByte 
        {
            public byte preamble;
            public byte length;
            public byte command;
            public byte status;
            public UInt16 tID;
            public UInt32 time;
            public UInt16 seqno;
            public Byte modeUnit;
            public Byte fixPoint;
            public UInt16 mValue; //measure value
            public UInt16 tValue; //target value
            public Byte upTol;
            public Byte downTol;
            public UInt16 mValue2;
            public UInt16 crc;
        }

        /// <summary>
        /// Maps a wrench-and-sequence key to the second until which a repeat counts as a duplicate;
        /// being static, it is shared by all callers.
        /// </summary>
        public static Dictionary<UInt32, UInt32> recKey = new Dictionary<UInt32, UInt32>();
        
        /// <summary>
        /// Folds one byte into a 16-bit CCITT CRC with shifts and XORs rather than a lookup table;
        /// calling it once per byte, in order, gives the CRC of a buffer.
        /// </summary>
        static public UInt16 _crc_ccitt_update(UInt16 crc, byte data)   // CCITT verion
        {
            byte tmp = data;

            tmp = (byte)(tmp ^ (byte)(crc & 0xFF));
            tmp = (byte)(tmp ^ (byte)(tmp << 4));
            UInt16 r16Tmp = tmp;
            return (UInt16)(((r16Tmp << 8) | (crc >> 8)) ^ (r16Tmp >> 4) ^ (r16Tmp << 3));
        }

        /// <summary>
        /// Computes the CRC over dLen bytes from offset, seeded with 0x8821. It then either writes
        /// the CRC low byte first into the two bytes after the data or compares it with them.
        /// Bounds are checked first, so a null buffer, negative arguments or a buffer without room
        /// for the two CRC bytes return false without touching the buffer.
        /// </summary>
        public static Boolean calcCRC(byte[] pkt, int offset, int dLen, Boolean set)
        {
            int i;
            UInt16 crc=0x8821;
            if (pkt == null || offset < 0 || dLen < 0 || (dLen + offset + 2) > pkt.Length)
                return false;
            for (i = 0; i < dLen; i++)
            {
                crc = _crc_ccitt_update(crc, pkt[i+offset]);
            }
            if(set){
                i = dLen + offset;
                pkt[i++] = (byte)(crc & 0xFF);
                pkt[i] = (byte)(crc >> 8);
                return true;
            }
            else{
                if(pkt[dLen + offset] == (byte)(crc&0xFF) &&
                    pkt[dLen + 1 + offset] ==  (byte)(crc >> 8))
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Additive checksum for a frame whose length byte sits at offset + 1 and counts the whole
        /// frame, checksum byte included. In SET mode the last byte gets 256 minus the sum of the
        /// rest, so the whole frame sums to 0 mod 256; CHECK mode sums every byte and accepts 0.
        /// Example: A5 04 10 sums to 0xB9, the checksum becomes 0x47, and A5+04+10+47 = 0x100,
        /// which wraps to 0.
        /// </summary>
        public static Boolean calcCKSum(byte[] buff, int offset, int bufEnd, byte action)
        {
            byte cksum = 0;
            int i, n ;
            // Both guards keep reads below bufEnd: the length byte must exist, and the frame it
            // announces must end at or before bufEnd.
            if (offset >= (bufEnd - 1))
                return false;

            n = offset + buff[offset + 1];
            if (n > bufEnd)
                return false;
            // In SET mode the last frame byte is the slot for the checksum, so it is left out of
            // the sum.
            if (action == CMM.CKSUM_SET)
                n--;
            for (i = offset; i < n; i++)
            {
                cksum = (byte)(cksum + buff[i]);
            }

            if (action == CMM.CKSUM_SET)
            {
                n = cksum;
                n = 256 - n;
                buff[i] = (byte)n;
                return true;
            }
            else
            {
                if (cksum == 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Unpacks a packed device clock value: seconds in bits 0-5, minutes in 6-11, hours in
        /// 12-16, day in 17-21, month in 22-25 and years since 2000 in 26-30. Any out-of-range
        /// field, including a day past the end of its month such as day 30 in month 2, makes the
        /// whole value invalid, and the current local time is returned instead.
        /// </summary>
        public static DateTime dateTimeFromLong(uint rtc)
        {
            int invalid = 0;
            int ss = (int)(rtc & 0x3F);
            int mm = (int)((rtc >> 6) & 0x3F);
            int hh = (int)((rtc >> 12) & 0x1F);
            int dd = (int)((rtc >> 17) & 0x1F);
            int mo = (int)((rtc >> 22) & 0xF);
            int yy = (int)((rtc >> 26) & 0x1F) + 2000;

            if (ss < 0 || ss > 59)
            {
                ss = 1;
                invalid++;
            }
            if (mm < 0 || mm > 59)
            {
                mm = 1;
                invalid++;
            }
            if (hh < 0 || hh > 23)
            {
                hh = 0;
                invalid++;
            }
            if (dd < 1 || dd > 31)
            {
                dd = 1;
                invalid++;
            }
            if (mo < 1 || mo > 12)
            {
                mo = 1;
                invalid++;
            }
            if (yy < 2000 || yy > (2000 + 63))
            {
                yy = 2000;
                invalid++;
            }
            // This runs after month and year have been corrected, so DaysInMonth only ever
            // receives a month from 1 to 12.
            if (dd > DateTime.DaysInMonth(yy, mo))
            {
                dd = 1;
                invalid++;
            }
            
            DateTime devTime;
            
            DateTime cTime =  System.DateTime.Now;

            if (invalid == 0)
            {
                devTime= new DateTime(yy, mo, dd, hh, mm, ss);
                // A valid time more than 180 whole days ahead of the PC clock is also replaced by
                // the current time; past times of any age are kept.
                if ((devTime - cTime).Days > 180)
                {
                    // Rebuilt from its components so the fractional second of Now is dropped.
                    devTime = new DateTime(cTime.Year, cTime.Month, cTime.Day, cTime.Hour, cTime.Minute, cTime.Second);
                }
            }
            else
            {
                devTime = new DateTime(cTime.Year, cTime.Month, cTime.Day, cTime.Hour, cTime.Minute, cTime.Second);
            }
            return devTime;
        }

        /// <summary>
        /// Seals a plain command for an encrypted exchange. cmds[1] must hold the frame length,
        /// counting byte 0 and the two CRC bytes. Byte 0 is overwritten with a random value, and
        /// the CRC over bytes 1 to length-3 goes into the last two bytes. The frame is then padded
        /// with random bytes to a multiple of 16, so length 10 becomes 16 with 6 random bytes.
        /// After XOR chaining and XXTEA encryption, the result gets a two-byte header:
        /// CMD.ENCRYPTED and the total length. cmds itself is modified in place.
        /// </summary>
        public static  byte[] encCmd( byte[] cmds, byte[] xxkey, ref RCVREC xDev)
        {
            int j, i;
            Random ran = new Random((int)System.DateTime.Now.Ticks);
            // ranXor chains each byte into the next, so this random first byte alters every byte
            // after it, and identical commands usually yield different ciphertext.
            cmds[0] = (byte)ran.Next(255);

            i = cmds[1];
            calcCRC(cmds, 1, i - 3, true);
            j = i;
            if ( (i % 16) > 0 )
                i += 16 - (i % 16);
            byte[] encbuf = new byte[i];
            Array.Copy(cmds, 0, encbuf, 0, j);
            while (j < i)
            {
                encbuf[j++] = (byte)ran.Next(255);
            }
            XXTEA.ranXor(encbuf, true) ;
            byte[] data = XXTEA.Encrypt(encbuf, xxkey);

            byte[] sntBuf = new byte[data.Length + 2];
            sntBuf[0] = CMD.ENCRYPTED;
            sntBuf[1] = (byte)(data.Length + 2);
            Array.Copy(data, 0, sntBuf, 2, data.Length);

            return sntBuf;
        }

        /// <summary>
        /// Sends one encrypted command and returns the decrypted, CRC-checked reply, or null on any
        /// failure. The port is opened with the device's name and baud at 8N1, and then closed
        /// again before decoding.
        /// </summary>
        public static byte[] runCmdEx(byte[] cmds, ref RCVREC devInfo)
        {
            byte[] rcvBuff = new byte[128] ;
            int len;
            // Derived once and used both to seal the command and to decrypt the reply.
            byte[] rotKey = XXTEA.rotKey(devInfo.rotKey);  
            byte[] encbuf=encCmd( cmds, rotKey , ref  devInfo);
            len = 0;
            int runStatus = 0;
            SerialPort port = new SerialPort(devInfo.portName);
            port.BaudRate = devInfo.baud;
            port.Parity = Parity.None;
            port.DataBits = 8;
            port.StopBits = StopBits.One;
            port.Handshake = Handshake.None;
            port.ReadTimeout = 5000;
 
            long time = 0; 
            runStatus = -1 ;

            try{
                port.Open();
                // Dropping unread bytes before writing keeps an earlier, unrelated reply from
                // being taken as the answer.
                port.DiscardInBuffer();
                port.Write(encbuf, 0, encbuf.Length);
                // Ticks are 100 ns, so the first byte has one second to arrive; each read
                // afterwards resets the limit to 50 ms of silence.
                time = System.DateTime.Now.Ticks + 10000000 ;
                runStatus = 1 ; //port open
            }
            catch(Exception e)
            {
                // After a failed open or write the port is closed and runStatus stays negative, so
                // the method returns null without reading.
                port.Close();
                Console.WriteLine(e.Message);
                runStatus = -2;
            }

            if(runStatus > 0)
            {
                len = 0;
                int respSz = 64;
                // No more than 128 bytes are read in total; a longer reply ends the read there.
                while((System.DateTime.Now.Ticks < time || port.BytesToRead > 0) && len < 128)
                {
                    if(port.BytesToRead > 0)
                    {
                        try{
                            len += port.Read(rcvBuff, len, 128-len);
                            time = System.DateTime.Now.Ticks + 500000;
                            if(len > 3)
                            {
                                respSz = rcvBuff[ 1];
                            }
                        }
                        catch( Exception e)
                        {
                            Console.WriteLine("{0} Exception caught", e);
                            break;
                        }
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(10);
                    }
                }
                
                try { port.Close(); }
                catch (Exception e) { Console.WriteLine(string.Format("{0}",e)); }

                // The reply header holds CMD.ENCRYPTED and the total frame length; that length
                // minus the two header bytes is the ciphertext handed to XXTEA.
                if (len > 4 &&  rcvBuff[0] == CMD.ENCRYPTED)
                {
                    int rLen = rcvBuff[1] - 2;

                    byte[] decBuf = rcvBuff.Skip(2)
                        .Take(rLen) //header 2 bytes
                        .ToArray();

                    // Decryption and then ranXor(false) undo encCmd's steps in reverse order. The
                    // inner frame's length byte at index 1 then drives the CRC check over bytes 1
                    // to length-3.
                    decBuf = XXTEA.Decrypt(decBuf, rotKey);

                    XXTEA.ranXor(decBuf, false);

                    if (decBuf.Length > 1 && calcCRC(decBuf, 1, decBuf[1] - 3, false))
                    {
                        // The returned array still carries the random first byte and any padding;
                        // the real frame length is in decBuf[1].
                        return decBuf;
                    }
                    len = 0;
                }
            }

            return null;
        }

        /// <summary>
        /// Same exchange as runCmdEx, with the sealing steps of encCmd written inline. It waits 0.5
        /// s for the first byte, allows 300 ms of silence after each read, polls every 50 ms and
        /// has no 128-byte cap in the loop condition. Only UnauthorizedAccessException is caught
        /// around open and write, so other exceptions reach the caller.
        /// </summary>
        public static byte[] runCmdEx_BAK(byte[] cmds, ref RCVREC devInfo)
        {
            byte[] rcvBuff = new byte[128] ;
            int len, i, j;
            Random ran = new Random((int)System.DateTime.Now.Ticks);
            cmds[0] = (byte)ran.Next(255);

            j = cmds[1];
            calcCRC(cmds, 1, j - 3, true);
            i = j;
            if ( (j % 16) > 0 )
                j += 16 - (j % 16);
            byte[] encbuf = new byte[j];
            Array.Copy(cmds, 0, encbuf, 0, i);
            while (i < j)
            {
                encbuf[i++] = (byte)ran.Next(255);
            }

            XXTEA.ranXor(encbuf, true) ;

            byte[] rotKey = XXTEA.rotKey(devInfo.rotKey);           
            byte[] data = XXTEA.Encrypt(encbuf, rotKey);

            byte[] sntBuf = new byte[data.Length + 2];
            sntBuf[0] = CMD.ENCRYPTED ;
            sntBuf[1] = (byte)(data.Length + 2);
            Array.Copy(data, 0, sntBuf, 2, data.Length);

            len = 0;
            int runStatus = 0;
            SerialPort port = new SerialPort(devInfo.portName);
            port.BaudRate = devInfo.baud;
            port.Parity = Parity.None;
            port.DataBits = 8;
            port.StopBits = StopBits.One;
            port.Handshake = Handshake.None;
            port.ReadTimeout = 5000;
 
            long time = 0; 
            i = 0;
            runStatus = -1 ;

            try{
                port.Open();
                port.DiscardInBuffer();
                port.Write(sntBuf, 0, sntBuf.Length);
                time = System.DateTime.Now.Ticks + 5000000 ;
                runStatus = 1 ; //port open
            }
            catch(UnauthorizedAccessException e)
            {
                Console.WriteLine(e.Message);
                runStatus = -2;
            }

            if(runStatus > 0)
            {
                len = 0;
                int respSz = 64;
                while(System.DateTime.Now.Ticks < time || port.BytesToRead > 0)
                {
                    if(port.BytesToRead > 0)
                    {
                        try{
                            len += port.Read(rcvBuff, len, 128-len);
                            time = System.DateTime.Now.Ticks + 3000000;
                            if(len > 3)
                            {
                                respSz = rcvBuff[ 1];
                            }
                        }
                        catch( Exception e)
                        {
                            Console.WriteLine("{0} Exception caught", e);
                            break;
                        }
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(50);
                    }
                }
                
                port.Close();
                if (len > 4 &&  rcvBuff[0] == CMD.ENCRYPTED)
                {
                    int rLen = rcvBuff[1] - 2;

                    byte[] decBuf = rcvBuff.Skip(2)
                        .Take(rLen) //header 2 bytes
                        .ToArray();

                    decBuf = XXTEA.Decrypt(decBuf, rotKey);

                    XXTEA.ranXor(decBuf, false);

                    if (decBuf.Length > 1 && calcCRC(decBuf, 1, decBuf[1] - 3, false))
                    {
                        return decBuf;
                    }
                    else
                    {
                        len = 0;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Sends one plain frame and returns a copy of the reply, or null. cmds[1] must give the
        /// frame length including the two CRC bytes, and the CRC over bytes 0 to length-3 is
        /// written into the last two bytes before sending. A reply is accepted only if it starts
        /// with PROTO_START, repeats the command byte cmds[2] at index 2, and its own CRC checks
        /// out over its length byte minus 2.
        /// </summary>
        public static byte[] runCmd(byte[] cmds, ref RCVREC devInfo)
        {
            byte[] rcvBuff = new byte[128] ;
            int len;
            int respSize = 4;


            len = 0;
            Boolean success = false ;
            int runStatus = 0;
            SerialPort port = new SerialPort(devInfo.portName);
            port.BaudRate = devInfo.baud;
            port.Parity = Parity.None;
            port.DataBits = 8;
            port.StopBits = StopBits.One;
            port.Handshake = Handshake.None;
            port.ReadTimeout = 5000;
 
            // Half a second (5,000,000 ticks of 100 ns) for the first byte; each read then resets
            // the limit to 50 ms.
            long time = System.DateTime.Now.Ticks + 5000000 ; 
            len = 0;
            runStatus = -1 ;

            try{
                port.Open();
                port.DiscardInBuffer();
                // This runs only after Open succeeds, so cmds is left unchanged when the port
                // cannot be opened.
                calcCRC(cmds, 0, cmds[1] - 2, true);
                port.Write(cmds, 0, cmds[1]);
                runStatus = 1 ; //port open
            }
            catch(Exception e)
            {
                Console.WriteLine(e.Message);
                runStatus = -2;
            }

            if(runStatus > 0)
            {
                len = 0;
                // The loop stops once more than the announced reply length has arrived, the 128-byte
                // buffer is full, or after 50 ms of silence.
                while(System.DateTime.Now.Ticks < time && len <= respSize && len < 128)
                {
                    if(port.BytesToRead > 0)
                    {
                        try{
                            len += port.Read(rcvBuff, len, 128-len);
                            time = System.DateTime.Now.Ticks + 500000;
                            if(len > 3)
                            {
                                // Until more than three bytes are in, the initial 4 keeps the loop
                                // reading; after that, the reply's own length byte sets the
                                // target.
                                respSize = rcvBuff[ 1];
                            }
                        }
                        catch( Exception e)
                        {
                            Console.WriteLine("{0} Exception caught", e);
                            break;
                        }
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(10);
                    }
                }
                
                if (len > 0 && rcvBuff[0] == CMM.PROTO_START && rcvBuff[2] == cmds[2])
                {
                    if (URTR.calcCRC(rcvBuff, 0, rcvBuff[1] - 2, false))
                        success = true;
                    else
                        success = false;
                }
            }


            // Closed on every path, including a failed open.
            port.Close();
            if (success)
            {
                // The copy is trimmed to the length the reply announced, dropping any extra bytes
                // read after it.
                int sz = rcvBuff[1];
                byte[] result = new byte[sz];
                Array.Copy(rcvBuff, 0, result, 0, sz);
                return result;
            }
            else
                return null;
        }

        //open the serial port and attach the data received handler
        public static Boolean listenSerial(ref RCVREC devInfo, System.IO.Ports.SerialDataReceivedEventHandler myHandler)
        {
            // On success the opened port is stored in devInfo.port and stays open after return, so
            // closing it is up to the caller. ReceivedBytesThreshold of 4 holds back DataReceived
            // until at least four bytes are buffered. The handler is attached only after Open
            // succeeds; on failure port is null and connected is 0.
            Boolean success = false;

            SerialPort port = new SerialPort(devInfo.portName);
            port.BaudRate = devInfo.baud;
            port.Parity = Parity.None;
            port.DataBits = 8;
            port.StopBits = StopBits.One;
            port.Handshake = Handshake.None;
            port.ReadTimeout = 100;
            port.ReceivedBytesThreshold = 4;
            port.WriteTimeout = 1000;
            try{
                port.Open();
                port.DiscardInBuffer();
                port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(myHandler);
                devInfo.connected = 1;
                devInfo.port = port;
                success = true;
            }
            catch(Exception e)
            {
                port.Close();
                Console.WriteLine(e.Message);
                devInfo.connected = 0;
                devInfo.port = null;
            }
            return success;

        }

        /// <summary>
        /// Reports whether a record was already seen within its 30-second window, keyed on wID
        /// shifted into the high 16 bits and OR-ed with seqno. Each sighting, duplicate or not,
        /// pushes the key's expiry to now + 30 s, so a steady stream of repeats keeps being
        /// rejected. Example: first seen at second 1000, stored as 1030, not a duplicate. Seen
        /// again at 1020: 1030 is not below 1020, so it is a duplicate and 1050 is stored. Seen at
        /// 1060: 1050 &lt; 1060, so it is accepted.
        /// </summary>
        public static Boolean duplicated(xWrenchRec wRec)
        {
            Boolean isDup = false;
            // A sequence number of 0 is always reported as a duplicate, so such records never
            // enter the table.
            if (wRec.seqno == 0)
                return true;
            UInt32 key = (UInt32)((wRec.wID << 16) | wRec.seqno);
            // Whole seconds derived from DateTime.Ticks (10,000,000 ticks per second), cast to 32
            // bits.
            UInt32 tick, ctick = (UInt32)(System.DateTime.Now.Ticks/10000000);
            if (recKey.TryGetValue(key, out tick))
            {
                if (tick < ctick)
                {
                    isDup = false;
                }
                else
                {
                    isDup = true;
                }
                ctick += 30;
                recKey[key] = ctick;
            }
            else
            {
                ctick += 30;
                recKey.Add(key, ctick);
                isDup = false;
            }

            // Above 300 entries, entries whose window has expired are pruned, which bounds memory.
            // ctick is 30 s ahead of now here.
            if (recKey.Count > 300)
            {
                foreach (KeyValuePair<uint, uint> kvp in recKey.Where(kvp =>kvp.Value < ctick - 30).ToList())
                    recKey.Remove(kvp.Key);
            }
            return isDup;
        }

        /// <summary>
        /// Reads a 24-byte upload packet at start and turns it into an xWrenchRec, or returns null
        /// if the buffer is too short or the command and length check fails. The buffer is pinned
        /// only while Marshal copies the bytes into the struct. The low nibble of modeUnit is the
        /// unit and the high nibble the mode. A fixPoint below 6 sets the divisor to 10^fixPoint,
        /// so mValue 1234 with fixPoint 2 gives 12.34; 6 or more leaves the divisor at 1.
        /// </summary>
        public static xWrenchRec getWrcPkt(byte[] buff, int start)
        {
            double f = 1;

            if (buff == null || start < 0 || start > buff.Length - Marshal.SizeOf(typeof(WrenchPacketByte)))
                return null;

            GCHandle gch = GCHandle.Alloc(buff, GCHandleType.Pinned);
            WrenchPacketByte wPkt = (WrenchPacketByte)Marshal.PtrToStructure(gch.AddrOfPinnedObject() + start, typeof(WrenchPacketByte));
            gch.Free();

            // A packet is rejected when the command or the length is wrong.
            if (wPkt.command != CMD.DRAIN_UPLOAD || wPkt.length != 24)
            {
                if (wPkt.length > 0)
                {
                    Console.WriteLine(String.Format("Packet Error CMD:{0}, LEN{1}", wPkt.command, wPkt.length));
                }
                return null;
            }
            xWrenchRec xWREC = new xWrenchRec();
            xWREC.tID = wPkt.tID;
            xWREC.seqno = wPkt.seqno;
            xWREC.dTime = URTR.dateTimeFromLong(wPkt.time);

            if (wPkt.fixPoint < 6)
                f = Math.Pow(10, wPkt.fixPoint);
            xWREC.unit = wPkt.modeUnit & 0x0F;
            xWREC.mode = wPkt.modeUnit >> 4;
            // Mode 3 packs the target and measured angles in tenths and carries the measured
            // torque in mValue2.
            if (xWREC.mode == 3)
            {
                xWREC.tAngle = (float)(wPkt.tValue / 10.0);
                xWREC.mAngle = (float)(wPkt.mValue / 10.0);
                xWREC.mTorque = (float)(wPkt.mValue2 / f);
            }
            else
            {
                xWREC.tTorque = (float)(wPkt.tValue / f);
                xWREC.mTorque = (float)(wPkt.mValue / f);
            }
            // Tolerances arrive as whole bytes in tenths, so 25 becomes 2.5.
            xWREC.upTol = (float)(wPkt.upTol/10.0);
            xWREC.downTol = (float)(wPkt.downTol / 10.0);
            xWREC.fp = wPkt.fixPoint;
            xWREC.crc = wPkt.crc;
            xWREC.status = wPkt.status;

            return xWREC;
        }
    }
}
