// Stand-in for the tachograph's crypto module (NKM) on the K-line, reached through service 0x13:
// frames are a 2-byte little-endian length (1 + payload), a code and the payload.
using System;
using System.Collections.Generic;
using System.Linq;

namespace VuStub
{
    public class Nkm
    {
        readonly byte[] status, expiry, keys, trustedCa, knownCa, cert, caCert;
        readonly Random random;
        bool cardEntered, workshopCard;

        public Nkm(Dictionary<string, byte[]> values, Random random)
        {
            byte[] Get(string key) => values.TryGetValue(key, out byte[] v) ? v : new byte[0];
            status = Get("nkm.status").Concat(new byte[4]).Take(4).ToArray();
            expiry = Get("nkm.expiry");
            keys = Get("nkm.keys");
            trustedCa = Get("nkm.trusted_ca");
            knownCa = Get("nkm.known_ca");
            cert = Get("nkm.cert");
            caCert = Get("nkm.cacert");
            this.random = random;
        }

        /// <summary>A workshop card has been entered (0x40) and not taken (0x41) since.</summary>
        public bool WorkshopCardEntered => cardEntered && workshopCard;

        /// <summary>
        /// Runs one module frame and returns the reply frame, or null with the negative response
        /// code for service 0x13.
        /// </summary>
        public byte[] Command(byte[] frame, out byte negative)
        {
            negative = 0;
            if (frame.Length < 3 || frame[0] + frame[1] * 256 != frame.Length - 2)
            {
                negative = 0x13;
                return null;
            }
            byte code = frame[2];
            byte[] p = frame.Skip(3).ToArray();
            switch (code)
            {
                case 0x32: // status
                {
                    byte[] s = (byte[])status.Clone();
                    if (cardEntered) s[3] |= 0x20;
                    return Reply(0x00, s, expiry);
                }
                case 0x40: // entering card
                    if (p.Length == 0) return Reply(0x01);
                    cardEntered = true;
                    workshopCard = p.Length > 72 && p[72] == 2;
                    return Reply(0x00);
                case 0x41: // taking card
                    cardEntered = false;
                    workshopCard = false;
                    return Reply(0x00);
                case 0x4A: // CA key identifier of the card
                {
                    byte[] id = p.Skip(19).Take(16).ToArray();
                    if (id.Length == 16 && Holds(trustedCa, id)) return Reply(0x00);
                    if (id.Length == 16 && Holds(knownCa, id)) return Reply(0x70);
                    return Reply(0x71);
                }
                case 0x42: // checking certificate
                    return Reply(0x00, new byte[] { 0x00 }, expiry);
                case 0x4B: // key identifiers
                    return Reply(0x00, keys);
                case 0x49: // request certificate: 1 own, 0 CA
                    if (p.Length == 1 && p[0] == 1) return Reply(0x00, cert);
                    if (p.Length == 1 && p[0] == 0) return Reply(0x00, caCert);
                    return Reply(0x01);
                case 0x43: // getting cryptogram: card challenge first, then random bytes
                {
                    byte[] challenge = p.Skip(18).Concat(new byte[16]).Take(16).ToArray();
                    byte[] rest = new byte[64];
                    random.NextBytes(rest);
                    return Reply(0x00, challenge, rest);
                }
                case 0x44: // check card cryptogram
                    return Reply(p.Length > 18 ? (byte)0x00 : (byte)0x01);
                default:
                    negative = 0x12;
                    return null;
            }
        }

        static bool Holds(byte[] list, byte[] id)
        {
            for (int i = 0; i + 16 <= list.Length; i += 16)
                if (list.Skip(i).Take(16).SequenceEqual(id)) return true;
            return false;
        }

        static byte[] Reply(byte code, params byte[][] parts)
        {
            var payload = parts.SelectMany(x => x).ToArray();
            int len = 1 + payload.Length;
            var r = new List<byte> { (byte)len, (byte)(len >> 8), code };
            r.AddRange(payload);
            return r.ToArray();
        }
    }
}
