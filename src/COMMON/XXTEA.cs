/*
 * XXTEA block encryption over 32-bit words with a 128-bit key, plus helpers that pack bytes into
 * little-endian words and back, derive a key by bit-rotating a built-in base key, and chain bytes
 * with XOR. URTR.encCmd applies ranXor(true) and then Encrypt. URTR.runCmdEx applies Decrypt and
 * then ranXor(false). Both use a key from rotKey.
 */
using System;
using System.Collections.Generic;

namespace COMMON
{
    public class XXTEA
    {
        static byte[] iKey = {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 
                              0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        /// <summary>   
        /// 加密数据   
        /// </summary>   
        /// <param name="Data">数据</param>    
        /// <param name="Key">密钥</param>   
        /// <returns>加密后的数据</returns>   
        public static Byte[] Encrypt(Byte[] Data, Byte[] Key)
        {
            // The byte overloads round data up to whole 4-byte words, so an input whose length is
            // not a multiple of 4 comes back with trailing zero bytes; encCmd passes multiples of
            // 16.
            if (Data.Length == 0) return Data;
            return ToByteArray(Encrypt(ToUInt32Array(Data, false), ToUInt32Array(Key, false)), false);
        }

        /// <summary>   
        /// 解密数据   
        /// </summary>   
        /// <param name="Data">数据</param>   
        /// <param name="Key">密钥</param>   
        /// <returns>解密后的数据</returns>   
        public static Byte[] Decrypt(Byte[] Data, Byte[] Key)
        {
            if (Data.Length == 0) return Data;
            return ToByteArray(Decrypt(ToUInt32Array(Data, false), ToUInt32Array(Key, false)), false);
        }

        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="v">数据</param>
        /// <param name="k">密钥</param>
        public static UInt32[] Encrypt(UInt32[] v, UInt32[] k)
        {
            // Fewer than two words (8 bytes) are returned unchanged; otherwise v is modified in
            // place and returned. A key shorter than four words is zero-extended. The round count
            // is 6 + 52 / words, so 4 words give 6 + 13 = 19 rounds.
            int n = v.Length - 1;
            if (n < 1)
            {
                return v;
            }
            UInt32 z, y, delta, sum, e;
            int p, q;
            if (k.Length < 4)
            {
                UInt32[] key = new UInt32[4];
                k.CopyTo(key, 0);
                k = key;
            }

            z = v[n];           // set last
            y = v[0];	        // start
            delta = 0x9E3779B9;
            sum = 0;
            q = 6 + 52 / (n + 1);
            while (q-- > 0)
            {
                sum += delta;
                e = sum >> 2 & 3;
                for (p = 0; p < n; p++)
                {
                    y = v[p + 1];
                    z = v[p] += (z >> 5 ^ y << 2) + (y >> 3 ^ z << 4) ^ (sum ^ y) + (k[p & 3 ^ e] ^ z);
                }
                y = v[0];
                z = v[n] += (z >> 5 ^ y << 2) + (y >> 3 ^ z << 4) ^ (sum ^ y) + (k[p & 3 ^ e] ^ z);

            }
            return v;
        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="v">数据</param>
        /// <param name="k">密钥</param>
        public static UInt32[] Decrypt(UInt32[] v, UInt32[] k)
        {
            int n = v.Length - 1;
            if (n < 1)
            {
                return v;
            }
            uint z, y, delta, sum, e;
            int p, q;
            if (k.Length < 4)
            {
                UInt32[] key = new UInt32[4];
                k.CopyTo(key, 0);
                k = key;
            }
            z = v[n];
            y = v[0];
            delta = 0x9E3779B9;
            q = 6 + 52 / (n + 1);
            // Decryption starts from the final sum of all rounds and subtracts delta each round,
            // so it runs the same q rounds as encryption, mixing words from last to first.
            sum = (uint)(q * delta);
            while (sum != 0)
            {
                e = sum >> 2 & 3;
                for (p = n; p > 0; p--)
                {
                    z = v[p - 1];
                    y = v[p] -= (z >> 5 ^ y << 2) + (y >> 3 ^ z << 4) ^ (sum ^ y) + (k[p & 3 ^ e] ^ z);
                }
                z = v[n];
                y = v[0] -= (z >> 5 ^ y << 2) + (y >> 3 ^ z << 4) ^ (sum ^ y) + (k[p & 3 ^ e] ^ z);
                sum -= delta;
            }
            return v;
        }

        private static UInt32[] ToUInt32Array(Byte[] Data, Boolean IncludeLength)
        {
            // Little-endian packing: byte i lands in word i/4 at bit 8 × (i % 4), so bytes 01 02
            // 03 04 05 give 0x04030201 and 0x00000005. With IncludeLength, an extra word records
            // the byte count.
            Int32 n = ((Data.Length & 3) == 0)? (Data.Length >> 2) : ((Data.Length >> 2) + 1);
            UInt32[] Result ;

            if (IncludeLength)
            {
                Result = new UInt32[n + 1];
                Result[n] = (UInt32)Data.Length;
            }
            else
            {
                Result = new UInt32[n];
            }
            n = Data.Length;
            for (int i = 0; i < n; i++)
            {
                Result[i >> 2] |= (UInt32)Data[i] << ((i & 3) << 3);
            }
            return Result;
        }

        private static Byte[] ToByteArray(UInt32[] Data, Boolean IncludeLength)
        {
            int n ; 
            if (IncludeLength)
            {
                // With IncludeLength the last word gives the byte count; otherwise every word
                // yields four bytes.
                n = (Int32)(Data[Data.Length - 1]);
            }
            else
            {
                n = Data.Length << 2; 
            }

            Byte[] Result = new Byte[n];

            for (int i = 0; i < n; i++)
            {
                Result[i] = (Byte)(Data[i >> 2] >> ((i & 3) << 3));
            }
            return Result;
        }

        /// <summary>
        /// Returns a fresh 16-byte key: the base key rotated right by n bits as a little-endian
        /// 128-bit number, with n taken modulo 128. The rotation runs in steps of at most 8 bits,
        /// so n = 20 runs as 8, 8 and 4, and bits leaving byte 0 wrap into byte 15.
        /// </summary>
        public static byte[] rotKey(int n)
        {
            int k, bits, lBits;
            byte x;
            byte[] rotBuf = new byte[16];

            System.Array.Copy(iKey, 0, rotBuf, 0, iKey.Length);
            n &= 0x7F;
            while (n > 0)
            {
                bits = ( n < 8 ? n : 8);
                lBits = 8 - bits;
                x = rotBuf[0];
                for (k = 0; k < 15; k++)
                {
                    // With bits = 8, lBits is 0, so each byte simply takes the next byte's value,
                    // a whole-byte shift.
                    rotBuf[k] = (byte)((rotBuf[k] >> bits) | (rotBuf[k + 1] << lBits));
                }
                rotBuf[15] = (byte)((rotBuf[15] >> bits) | (x << lBits));
                n -= bits;
            }
            return rotBuf;
        }

        /// <summary>
        /// In set mode, each byte is XORed with the already chained byte before it, running
        /// forward. Clearing runs backward against the still-chained neighbours, which restores the
        /// input. Example: 01 02 03 becomes 01 03 00 and back again. Byte 0 never changes.
        /// </summary>
        public static void ranXor(byte[] buff, Boolean set)
        {
            int i;
            if (set)
            {
                for (i = 1; i < buff.Length; i++)
                { 
                    buff[i] = (byte)(buff[i-1] ^ buff[i]);
                }
            }
            else
            {
                for (i = buff.Length - 1; i > 0; i -- )
                {
                    buff[i] = (byte)(buff[i - 1] ^ buff[i]);
                }
            }
        }
    }
}
