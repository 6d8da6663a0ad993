/*
 * Checks the byte-level rules below the data jobs: code-page strings, 24-bit integers, the Tools
 * conversions and full card numbers, then K-line framing in cTransmitReciveBuffer over a pty pair.
 * Line puts a cSerialPort on one end and a raw stream on the other. ReadFrame parses what
 * SendCommand writes, and Frame builds what GetCommand must accept, so each direction is checked
 * against a separate reading of the layout FMT TGT SRC [LEN] SID DATA CS. The checksum is the sum,
 * modulo 256, of every byte before it.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace Workshop.Tests
{
    /// <summary>The encodings, conversions and K-line framing the data jobs rest on.</summary>
    public class RulesTests
    {
        [Fact]
        public void CodeString_CodePageSelectsTheEncoding()
        {
            var latin = new cCodeString("Café") { CodePage = 1 };
            var cyr = new cCodeString("Пр") { CodePage = 5 };
            // The first byte is the code page and the rest is the text in that page's encoding.
            // "Café" keeps its Latin bytes, with é as the single byte 0xE9.
            Assert.Equal(new byte[] { 1, 0x43, 0x61, 0x66, 0xE9 }, latin.Serialize());
            Assert.Equal(new byte[] { 5, 0xBF, 0xE0 }, cyr.Serialize());
            // Code page 2 cannot encode the Cyrillic П, so it is written as '?' while the Latin
            // 'a' stays.
            Assert.Equal(new byte[] { 2, (byte)'?', (byte)'a' }, new cCodeString("Пa") { CodePage = 2 }.Serialize());
            foreach (var s in new[] { latin, cyr })
            {
                var back = new cCodeString();
                back.DeSerialize(s.Serialize());
                // A round trip restores both the code page and the text.
                Assert.Equal((s.CodePage, s.String), (back.CodePage, back.String));
            }
        }

        [Fact]
        public void UInt24_IsThreeBytesBigEndian()
        {
            // Only the low three bytes are written, highest first; the top byte 0x01 is dropped.
            Assert.Equal(new byte[] { 0xAB, 0xCD, 0xEF }, new cUInt24 { value = 0x01ABCDEF }.Serialize());
            var v = new cUInt24();
            v.DeSerialize(new BinaryReader(new MemoryStream(new byte[] { 1, 2, 3 })));
            // Reading goes the other way: 1, 2, 3 become 0x010203.
            Assert.Equal(0x010203u, v.value);
        }

        [Fact]
        public void Tools_Conversions()
        {
            // Decimal tens go to the high nibble, so 47 becomes 0x47. 100 does not fit two digits
            // and gives 0.
            Assert.Equal((0x47, 0), (Tools.BinToBCD(47), Tools.BinToBCD(100)));
            // Every value 0..99 survives BCD and back.
            for (byte b = 0; b < 100; b++)
                Assert.Equal(b, Tools.BCDToByte(Tools.BinToBCD(b)));
            // The 999 milliseconds are dropped, not rounded up to the next second.
            Assert.Equal(1577836800u, Tools.DateTimeToUNIX(new DateTime(2020, 1, 1, 0, 0, 0, 999)));
            Assert.Equal(new DateTime(2020, 1, 1, 0, 0, 1), Tools.UNIXToDateTime(1577836801));
            // The byte order is reversed: 0x1122 becomes 0x2211.
            Assert.Equal((0x2211, 0x44332211u), (Tools.Rev16(0x1122), Tools.Rev32(0x11223344)));
            byte[] a = { 1, 2, 3 }, b9 = { 1, 2, 9 };
            // Only the first n bytes are compared. The arrays agree on two bytes (0) and differ in
            // the third, which gives uint.MaxValue.
            Assert.Equal((0u, uint.MaxValue), (Tools.CmpArrays(a, b9, 2), Tools.CmpArrays(a, b9, 3)));
            // Printable ASCII, tab, LF and CR are kept; 0 and 0x7F become '?'.
            Assert.Equal("A\t\n\r??~", Tools.BytesToAsciiString(new byte[] { 0x41, 9, 10, 13, 0, 0x7F, 0x7E }));
            Assert.Throws<ArgumentNullException>(() => Tools.BytesToAsciiString(null));
            // Each byte becomes two uppercase hex digits with no separator.
            Assert.Equal("000AFF", Tools.HexToString(new byte[] { 0, 10, 255 }));
        }

        [Fact]
        public void FullCardNumber_SerializeAndBack()
        {
            var card = new cFullCardNumber { cardType = eEquipmentType.eET_WORKSHOPCARD, CardIssuingMemberState = 0x2E, cardNumber = "RUW0000000000100" };
            byte[] data = card.Serialize();
            // 18 bytes: the card type (the workshop card is 2), the member state, then the 16
            // characters of the number.
            Assert.Equal((18, 2, 0x2E, (byte)'R'), (data.Length, data[0], data[1], data[2]));
            var back = new cFullCardNumber();
            back.DeSerialize(data);
            Assert.Equal((card.cardType, card.CardIssuingMemberState, card.cardNumber), (back.cardType, back.CardIssuingMemberState, back.cardNumber));
        }

        /// <summary>The program's port on one end of a pty pair, the test on the other.</summary>
        private sealed class Line : IDisposable
        {
            private readonly VirtualLine line = new VirtualLine(withVu: false);
            private readonly VuStub.TtyStream far;
            public readonly cSerialPort Port;
            public Line()
            {
                far = new VuStub.TtyStream(line.Device);
                Port = new cSerialPort(line.Settings);
                Port.Open();
            }
            public void Dispose() { Port.Dispose(); far.Dispose(); line.Dispose(); }
            public void Send(byte[] frame) => far.Write(frame, 0, frame.Length);

            private byte[] Read(int count)
            {
                var buf = new byte[count];   // with a time limit: a missing byte must not hang the run
                // A read can return fewer bytes than asked for, so it loops until count bytes have
                // arrived.
                Assert.True(Task.Run(() => { for (int n = 0; n < count;) n += far.Read(buf, n, count - n); }).Wait(5000), "no frame");
                return buf;
            }

            /// <summary>One frame sent by the program: FMT, LEN, SID, data and whether the checksum is right.</summary>
            public (byte fmt, int len, byte sid, byte[] data, bool csOk) ReadFrame()
            {
                byte[] head = Read(3);
                // Every frame the program sends is addressed from VU to IDE.
                Assert.Equal((C.SRC_VU, C.SRC_IDE), (head[1], head[2]));
                // FMT81 frames have no length byte, FMTF0 frames have two (high byte first), and
                // any other format has one.
                byte[] lenBytes = head[0] == C.FMT81 ? new byte[0] : Read(head[0] == C.FMTF0 ? 2 : 1);
                // For example, bytes 0x01 and 0x2D give 256 + 45 = 301.
                int len = lenBytes.Aggregate(0, (x, y) => x * 256 + y);
                // After the length come LEN bytes (SID and data) and the checksum; an FMT81 frame
                // has only SID and checksum.
                byte[] rest = Read(head[0] == C.FMT81 ? 2 : len + 1);
                byte sum = 0;
                foreach (byte x in head.Concat(lenBytes).Concat(rest.Take(rest.Length - 1))) sum += x;
                return (head[0], len, rest[0], rest.Skip(1).Take(rest.Length - 2).ToArray(), sum == rest[rest.Length - 1]);
            }
        }

        /// <summary>A frame FMT TGT SRC [LEN] SID DATA CS, with the right checksum plus csError.</summary>
        private static byte[] Frame(byte fmt, byte sid, byte[] data, byte tgt = C.SRC_IDE, byte csError = 0)
        {
            int len = data.Length + 1;
            // The source is always the other party: a frame to VU comes from IDE, and a frame to
            // any other target comes from VU.
            var f = new[] { fmt, tgt, tgt == C.SRC_VU ? C.SRC_IDE : C.SRC_VU }.ToList();
            if (fmt == C.FMTF0) f.Add((byte)(len >> 8));
            if (fmt != C.FMT81) f.Add((byte)len);
            f.Add(sid);
            f.AddRange(data);
            // The sum is cut to one byte. A non-zero csError makes the checksum wrong.
            f.Add((byte)(f.Sum(x => x) + csError));
            return f.ToArray();
        }

        /// <summary>
        /// The cast keeps only the low byte, so long arrays wrap around.
        /// </summary>
        private static byte[] Bytes(int n) => Enumerable.Range(0, n).Select(i => (byte)(i * 7)).ToArray();

        [Fact]
        public void SendCommand_ShortStartCommunicationAndLongFrames()
        {
            using var line = new Line();
            var tx = new cTransmitReciveBuffer();
            // 0 means the frame was sent. Two data bytes give LEN 3 in an FMT80 frame.
            Assert.Equal(0u, tx.SendCommand(line.Port, C.RDBI, new byte[] { 0xF9, 0x0D }));
            var f = line.ReadFrame();
            Assert.Equal((C.FMT80, 3, C.RDBI, true), (f.fmt, f.len, f.sid, f.csOk));
            Assert.Equal(new byte[] { 0xF9, 0x0D }, f.data);

            // SCR always goes out as FMT81, with only the SID between header and checksum.
            tx.SendCommand(line.Port, C.SCR, new byte[] { 1, 2 });   // no length or data, whatever is passed
            f = line.ReadFrame();
            Assert.Equal((C.FMT81, 0, C.SCR, true), (f.fmt, f.len, f.sid, f.csOk));

            // 300 data bytes give LEN 301, too large for one byte, so the frame uses FMTF0 and a
            // two-byte length.
            tx.SendCommand(line.Port, C.WMBA, Bytes(300));
            f = line.ReadFrame();
            Assert.Equal((C.FMTF0, 301, C.WMBA, true), (f.fmt, f.len, f.sid, f.csOk));
            Assert.Equal(Bytes(300), f.data);
        }

        [Fact]
        public void SendCommand_255DataBytesGetALengthThatFits()
        {
            // LEN is data + 1 = 256, more than a one-byte length field holds.
            using var line = new Line();
            new cTransmitReciveBuffer().SendCommand(line.Port, C.WMBA, Bytes(255));
            var f = line.ReadFrame();
            // ReadFrame can only return 256 here if the frame carries a two-byte length.
            Assert.Equal((256, true), (f.len, f.csOk));
            Assert.Equal(Bytes(255), f.data);
        }

        [Fact]
        public void GetCommand_ShortStartCommunicationAndLongFrames()
        {
            using var line = new Line();
            var rx = new cTransmitReciveBuffer();
            line.Send(Frame(C.FMT80, C.RDBIPR, new byte[] { 0xF9, 0x0D, 0x42 }));
            Assert.Equal(0u, rx.GetCommand(line.Port, 1000));
            // LEN counts the SID, so three data bytes give 4.
            Assert.Equal((C.FMT80, (ushort)4, C.RDBIPR), (rx.FMT, rx.LEN, rx.SID));
            // DATA may be longer than the frame, so only the first three bytes are compared.
            Assert.Equal(new byte[] { 0xF9, 0x0D, 0x42 }, rx.DATA.Take(3));

            // Frame's source for SRC_ALL is VU, like a reply; FMT81 leaves LEN at 0.
            line.Send(Frame(C.FMT81, C.SCRPR, new byte[0], C.SRC_ALL));   // to everyone
            Assert.Equal(0u, rx.GetCommand(line.Port, 1000));
            Assert.Equal((C.FMT81, C.SRC_ALL, (ushort)0, C.SCRPR), (rx.FMT, rx.TGT, rx.LEN, rx.SID));

            line.Send(Frame(C.FMTF0, C.TDPR, Bytes(300)));
            // A 305-byte frame gets a longer timeout.
            Assert.Equal(0u, rx.GetCommand(line.Port, 2000));
            Assert.Equal((C.FMTF0, (ushort)301, C.TDPR), (rx.FMT, rx.LEN, rx.SID));
            Assert.Equal(Bytes(300), rx.DATA.Take(300));
        }

        [Fact]
        public void GetCommand_BadChecksumOtherTargetAndTimeout()
        {
            using var line = new Line();
            var rx = new cTransmitReciveBuffer();
            line.Send(Frame(C.FMT80, C.TPPR, new byte[] { 1 }, csError: 1));
            // A bad checksum returns uint.MaxValue - 1.
            Assert.Equal(uint.MaxValue - 1, rx.GetCommand(line.Port, 1000));

            // A frame to the tachograph (the tool's own echo) is skipped; the one after it is taken.
            line.Send(Frame(C.FMT80, C.TP, new byte[] { 0x55 }, C.SRC_VU).Concat(Frame(C.FMT80, C.TPPR, new byte[] { 0x66 })).ToArray());
            Assert.Equal(0u, rx.GetCommand(line.Port, 1000));
            Assert.Equal((C.SRC_IDE, C.TPPR, (byte)0x66), (rx.TGT, rx.SID, rx.DATA[0]));

            // A frame whose length byte is 0 (LEN counts the SID) is dropped; the one after it is taken.
            byte[] empty = { C.FMT80, C.SRC_IDE, C.SRC_VU, 0, C.TPPR };
            // Five header bytes plus their sum form a frame with a valid checksum but LEN 0.
            line.Send(empty.Concat(new[] { (byte)empty.Sum(x => x) }).Concat(Frame(C.FMT80, C.TPPR, new byte[] { 0x77 })).ToArray());
            Assert.Equal(0u, rx.GetCommand(line.Port, 1000));
            Assert.Equal((C.TPPR, (byte)0x77), (rx.SID, rx.DATA[0]));

            var sw = System.Diagnostics.Stopwatch.StartNew();
            // When no frame arrives, GetCommand returns uint.MaxValue after at least the timeout;
            // 3000 ms leaves room for a slow test machine.
            Assert.Equal(uint.MaxValue, rx.GetCommand(line.Port, 300));
            Assert.InRange(sw.ElapsedMilliseconds, 300, 3000);
        }
    }
}
