/*
 * Plain holder for one record: address, length, type, checksum and 256-byte data buffer.
 */
namespace iHex
{
    public class IntelHexStructure
    {
        public ushort address;
        public int dataLen;
        public int type;
        public byte checksum;
        public byte[] data = new byte[256];
    }
}
