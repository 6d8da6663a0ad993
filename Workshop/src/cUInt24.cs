/*
 * Stores a 24-bit unsigned number in a uint and writes or reads it as three bytes, most
 * significant first.
 */
using System.IO;

namespace Workshop
{
    public class cUInt24
    {
        public uint value;

        // ################################################################
        public byte[] Serialize()
        {
            using (MemoryStream m = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(m))
                {
                    // Bits above 23 are dropped: value 0x01ABCDEF writes AB CD EF.
                    writer.Write((byte)(value >> 16));
                    writer.Write((byte)(value >> 8));
                    writer.Write((byte)value);
                }
                return (m.ToArray());
            }
        }

        // ################################################################
        public void DeSerialize(BinaryReader reader)
        {
            // C# evaluates operands left to right, so the first byte read is the high byte; AB CD
            // EF gives 0xABCDEF.
            value = (uint)(reader.ReadByte() * 256 * 256 + reader.ReadByte() * 256 + reader.ReadByte());
        }
    }
}
