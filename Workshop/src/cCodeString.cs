/*
 * Holds a string tagged with a one-byte code page and converts it to and from a byte array. The
 * array holds the code-page byte followed by the encoded text, with no length prefix or
 * terminator. Code page 1 selects ISO-8859-1, 5 selects ISO-8859-5, and any other value selects
 * ASCII. DeSerialize reverses Serialize and treats every byte after the first as text.
 */
using System;
using System.IO;
using System.Text;

namespace Workshop
{
    public class cCodeString
    {
        public byte CodePage;
        public String String;

        // ################################################################
        public cCodeString()
        {
            CodePage = 0;
            String = "";
        }

        // ################################################################
        public cCodeString(String String)
        {
            CodePage = 0;
            this.String= String;
        }

        // ################################################################
        public cCodeString(Char C, Int32 Len)
        {
            CodePage = 0;
            String = "";
            // Appends Len copies of C; a Len of zero or less leaves the string empty.
            for (int i = 0; i < Len; i++)
                String += C;
        }

        // ################################################################
        public byte[] Serialize()
        {
            using (MemoryStream m = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(m))
                {
                    Encoding UsedEncoding;

                    switch (CodePage)
                    {
                        case 1:
                            UsedEncoding = Encoding.GetEncoding("ISO-8859-1");
                            break;

                        case 5:
                            UsedEncoding = Encoding.GetEncoding("ISO-8859-5");
                            break;

                        default:
                            // ASCII encoding turns any character above 127 into '?', so such text
                            // does not survive a round trip under unknown code pages.
                            UsedEncoding = Encoding.ASCII;
                            break;
                    }

                    // The code page comes first, e.g. "AB" with code page 1 serializes to 01 41
                    // 42.
                    writer.Write(CodePage);
                    writer.Write(UsedEncoding.GetBytes(String));
                }
                // The writer was disposed above, which flushes it; MemoryStream.ToArray still
                // works on a closed stream.
                return (m.ToArray());
            }
        }

        // ################################################################
        public void DeSerialize(byte[] Data)
        {
            using (MemoryStream m = new MemoryStream(Data))
            {
                using (BinaryReader reader = new BinaryReader(m))
                {
                    Encoding UsedEncoding;
                    Int32 Len;

                    // An empty Data array throws EndOfStreamException here.
                    CodePage = reader.ReadByte();

                    switch (CodePage)
                    {
                        case 1:
                            UsedEncoding = Encoding.GetEncoding("ISO-8859-1");
                            break;

                        case 5:
                            UsedEncoding = Encoding.GetEncoding("ISO-8859-5");
                            break;

                        default:
                            UsedEncoding = Encoding.ASCII;
                            break;
                    }

                    // Everything after the code-page byte is read as text, so Data must hold
                    // exactly one serialized string and nothing after it.
                    Len = Data.Length - 1;
                    String = UsedEncoding.GetString(reader.ReadBytes(Len));
                }
            }
        }
    }
}
