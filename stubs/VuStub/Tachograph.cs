// Stand-in for the tachograph (vehicle unit) on the K-line: parses the K-line frames and the
// Garlavik adapter frames, answers the diagnostic services and keeps written values in memory.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;

namespace VuStub
{
    public class Tachograph
    {
        const byte VU = 0xEE, TESTER = 0xF0;
        const byte SESSION_STANDARD = 0x81, SESSION_PROGRAMMING = 0x85, SESSION_ADJUSTMENT = 0x87;
        const int StaleMs = 200;   // a partial frame older than this is dropped

        public TextWriter Log = Console.Error;

        readonly Dictionary<ushort, byte[]> ids = new Dictionary<ushort, byte[]>();
        readonly Nkm nkm;   // null: no crypto module fitted
        readonly int impulsesPerSecond;
        readonly Random random = new Random();

        byte session = SESSION_STANDARD;
        bool unlocked;
        Stopwatch counting;  // running between impulse start and stop

        /// <summary>
        /// Reads the data file: "# comment" lines and "KEY hexbytes" lines. A 4-hex-digit key is a
        /// data identifier, "impulses_per_second" takes a decimal number and "nkm.*" keys feed the
        /// crypto module. A key given on several lines gets the bytes of all of them.
        /// </summary>
        public Tachograph(string dataFile)
        {
            var values = new Dictionary<string, byte[]>();
            int lineNo = 0;
            foreach (string raw in File.ReadAllLines(dataFile))
            {
                lineNo++;
                string line = raw.Split('#')[0].Trim();
                if (line.Length == 0) continue;
                string[] parts = line.Split(new[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
                string key = parts[0];
                string value = parts.Length > 1 ? parts[1] : "";
                if (key == "impulses_per_second")
                {
                    impulsesPerSecond = int.Parse(value.Trim(), CultureInfo.InvariantCulture);
                    continue;
                }
                byte[] bytes = ParseHex(value, dataFile, lineNo);
                values[key] = values.TryGetValue(key, out var old) ? old.Concat(bytes).ToArray() : bytes;
            }
            foreach (var kv in values)
            {
                if (kv.Key.Length == 4 && ushort.TryParse(kv.Key, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out ushort id))
                    ids[id] = kv.Value;
                else if (!kv.Key.StartsWith("nkm.", StringComparison.Ordinal))
                    throw new FormatException(dataFile + ": unknown key " + kv.Key);
            }
            if (values.Keys.Any(k => k.StartsWith("nkm.", StringComparison.Ordinal)))
                nkm = new Nkm(values, random);
        }

        static byte[] ParseHex(string text, string file, int lineNo)
        {
            string hex = new string(text.Where(c => !char.IsWhiteSpace(c)).ToArray());
            if (hex.Length % 2 != 0)
                throw new FormatException(file + ":" + lineNo + ": odd number of hex digits");
            var bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = byte.Parse(hex.Substring(2 * i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return bytes;
        }

        /// <summary>
        /// Reads requests from input and writes the replies to output until input ends (returns
        /// 0 bytes); read errors are left to the caller.
        /// </summary>
        public void Serve(Stream input, Stream output)
        {
            var pending = new List<byte>();
            var buffer = new byte[4096];
            var sinceLast = Stopwatch.StartNew();
            while (true)
            {
                int n = input.Read(buffer, 0, buffer.Length);
                if (n <= 0) return;
                if (pending.Count > 0 && sinceLast.ElapsedMilliseconds > StaleMs)
                {
                    Log.WriteLine("vu: drop partial  " + Hex(pending));
                    pending.Clear();
                }
                sinceLast.Restart();
                pending.AddRange(buffer.Take(n));
                while (TakeFrame(pending, out byte[] reply))
                {
                    if (reply == null) continue;
                    Log.WriteLine("vu -> " + Hex(reply));
                    output.Write(reply, 0, reply.Length);
                    output.Flush();
                }
            }
        }

        /// <summary>
        /// Removes one frame (or one unusable byte) from the front of pending and sets reply to
        /// the answer, or to null when there is none. Returns false when a frame is still
        /// incomplete.
        /// </summary>
        bool TakeFrame(List<byte> p, out byte[] reply)
        {
            reply = null;
            if (p.Count == 0) return false;
            byte fmt = p[0];
            int total;
            if (fmt == 0x55)
            {
                if (p.Count < 3) return false;
                if (p[1] != 0xAA) { p.RemoveAt(0); return true; }
                total = 4 + (p[2] == 0x02 || p[2] == 0x03 ? 4 : 0);
            }
            else if (fmt == 0x81) total = 5;
            else if (fmt == 0x80)
            {
                if (p.Count < 4) return false;
                if (p[3] == 0) { p.RemoveAt(0); return true; }
                total = 4 + p[3] + 1;
            }
            else if (fmt == 0xF0)
            {
                if (p.Count < 5) return false;
                int len = p[3] * 256 + p[4];
                if (len == 0) { p.RemoveAt(0); return true; }
                total = 5 + len + 1;
            }
            else { p.RemoveAt(0); return true; }

            if (p.Count < total) return false;
            byte[] frame = p.GetRange(0, total).ToArray();
            p.RemoveRange(0, total);
            Log.WriteLine("vu <- " + Hex(frame));

            byte cs = 0;
            for (int i = 0; i < total - 1; i++)
                cs = fmt == 0x55 ? (byte)(cs ^ frame[i]) : (byte)(cs + frame[i]);
            if (cs != frame[total - 1]) { Log.WriteLine("vu: bad checksum, dropped"); return true; }

            if (fmt == 0x55)
            {
                reply = Adapter(frame[2], frame.Skip(3).Take(total - 4).ToArray());
                return true;
            }
            if (frame[1] != VU) { Log.WriteLine("vu: not addressed to EE, dropped"); return true; }
            int head = fmt == 0x81 ? 3 : fmt == 0x80 ? 4 : 5;
            byte sid = frame[head];
            byte[] data = frame.Skip(head + 1).Take(total - head - 2).ToArray();
            reply = KFrame(Service(sid, data));
            return true;
        }

        /// <summary>Garlavik adapter: every reply is code|0x80 and four data bytes.</summary>
        byte[] Adapter(byte code, byte[] data)
        {
            byte[] answer = new byte[4];
            if (code == 0x07) answer = new byte[] { (byte)'G', (byte)'R', (byte)'L', (byte)'V' };
            else if (code == 0x02) answer = data;
            var r = new List<byte> { 0x55, 0xAA, (byte)(code | 0x80) };
            r.AddRange(answer);
            byte cs = 0;
            foreach (byte b in r) cs ^= b;
            r.Add(cs);
            return r.ToArray();
        }

        /// <summary>K-line reply frame from the tachograph to the tester.</summary>
        static byte[] KFrame(byte[] body)
        {
            var r = new List<byte>();
            int len = body.Length; // SID + data
            if (len - 1 < 255) r.AddRange(new byte[] { 0x80, TESTER, VU, (byte)len });
            else r.AddRange(new byte[] { 0xF0, TESTER, VU, (byte)(len >> 8), (byte)len });
            r.AddRange(body);
            byte cs = 0;
            foreach (byte b in r) cs += b;
            r.Add(cs);
            return r.ToArray();
        }

        static byte[] Negative(byte sid, byte code) => new byte[] { 0x7F, sid, code };

        static byte[] Positive(byte sid, params byte[][] parts)
        {
            var r = new List<byte> { (byte)(sid + 0x40) };
            foreach (var part in parts) r.AddRange(part);
            return r.ToArray();
        }

        void Lock(byte newSession)
        {
            session = newSession;
            unlocked = false;
        }

        /// <summary>Answers one request: returns reply SID followed by its data.</summary>
        byte[] Service(byte sid, byte[] d)
        {
            switch (sid)
            {
                case 0x81: // StartCommunication
                    Lock(SESSION_STANDARD);
                    return new byte[] { 0xC1, 0xEA, 0x8F };
                case 0x82: // StopCommunication
                    Lock(SESSION_STANDARD);
                    return new byte[] { 0xC2 };
                case 0x3E: // TesterPresent
                    return new byte[] { 0x7E };
                case 0x10: // StartDiagnosticSession
                    if (d.Length != 1 || (d[0] != SESSION_STANDARD && d[0] != SESSION_PROGRAMMING && d[0] != SESSION_ADJUSTMENT))
                        return Negative(sid, 0x12);
                    Lock(d[0]);
                    return new byte[] { 0x50, d[0] };
                case 0x27: // SecurityAccess, requestSeed only
                    if (d.Length < 1 || d[0] != 0x7D) return Negative(sid, 0x12);
                    if (session == SESSION_STANDARD || nkm == null || !nkm.WorkshopCardEntered)
                        return Negative(sid, 0x22);
                    // The seed alone unlocks writes here and no key is ever checked, unlike a real
                    // unit, which grants security access only after the tester sends back the
                    // correct key for the seed.
                    unlocked = true;
                    var seed = new byte[4];
                    random.NextBytes(seed);
                    return Positive(sid, new byte[] { 0x7D }, seed);
                case 0x22: // ReadDataByIdentifier
                {
                    if (d.Length != 2) return Negative(sid, 0x13);
                    if (!ids.TryGetValue(Id(d), out byte[] value)) return Negative(sid, 0x31);
                    return Positive(sid, new[] { d[0], d[1] }, value);
                }
                case 0x2E: // WriteDataByIdentifier
                    if (d.Length < 2) return Negative(sid, 0x13);
                    if (!unlocked) return Negative(sid, 0x33);
                    if (!ids.ContainsKey(Id(d))) return Negative(sid, 0x31);
                    ids[Id(d)] = d.Skip(2).ToArray();
                    return Positive(sid, new[] { d[0], d[1] });
                case 0x2F: // InputOutputControlByIdentifier
                    return ImpulseControl(d);
                case 0x13: // the crypto module
                {
                    if (nkm == null) return Negative(sid, 0x11);
                    byte[] answer = nkm.Command(d, out byte negative);
                    return answer == null ? Negative(sid, negative) : Positive(sid, answer);
                }
                default:
                    return Negative(sid, 0x11);
            }
        }

        static ushort Id(byte[] d) => (ushort)(d[0] << 8 | d[1]);

        /// <summary>
        /// FD04 counts impulses of a vehicle moving at a steady speed: the count is the time from
        /// start (03) to stop (00) times impulses_per_second.
        /// </summary>
        byte[] ImpulseControl(byte[] d)
        {
            const byte sid = 0x2F;
            if (d.Length < 3) return Negative(sid, 0x13);
            if (Id(d) != 0xFD04) return Negative(sid, 0x31);
            if (d[2] == 0x03)
            {
                if (!unlocked) return Negative(sid, 0x33);
                counting = Stopwatch.StartNew();
                return Positive(sid, new byte[] { 0xFD, 0x04, 0x03 });
            }
            if (d[2] == 0x00)
            {
                if (counting == null) return Negative(sid, 0x22);
                uint count = (uint)(counting.Elapsed.TotalSeconds * impulsesPerSecond);
                counting = null;
                return Positive(sid, new byte[] { 0xFD, 0x04, 0x00,
                    (byte)(count >> 24), (byte)(count >> 16), (byte)(count >> 8), (byte)count });
            }
            return Negative(sid, 0x12);
        }

        static string Hex(IEnumerable<byte> bytes) => string.Join(" ", bytes.Select(b => b.ToString("X2")));
    }
}
