/*
 * Builds, sends and receives short serial frames laid out as 0x55, 0xAA, a code byte, a data field
 * and a one-byte XOR checksum of all preceding bytes. SendCommand_8t fills the instance fields,
 * computes the checksum, serializes the frame and writes it one byte at a time with a pause of
 * about a millisecond between bytes. GetCommand polls the port through GetByte, reads the header,
 * a code byte with its high bit set, four data bytes and the checksum into a scratch instance, and
 * copies them into this instance only once the checksum matches.
 */
using System;
using System.Linq;
using System.IO;
using System.Diagnostics;

namespace Workshop
{
    public class cTxRxGarlavik
    {
        public byte _55;//        0x55
        public byte _AA;//        0xAA
        public byte Cod; //       Код сообщения (запроса, ответа)
        public byte[] DATA; // n = 0/4       Поле данных 
        public byte CS;//        Контрольная сумма всех байтов в пакете

        public cTxRxGarlavik()
        {
            // Starts with an empty data field so the checksum and serializer can run on a frame
            // with no data.
            DATA = new byte[0];
        }

        public byte[] Serialize_8t()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    writer.Write(this._55);
                    writer.Write(this._AA);

                    writer.Write(this.Cod);
                    writer.Write(this.DATA);

                    writer.Write(this.CS);
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Overwrites every field of this instance, so it then holds the sent frame; always returns
        /// 0.
        /// </summary>
        public UInt32 SendCommand_8t(cSerialPort Port, byte Cod, byte[] DATA)
        {
            _55 = Const._55;
            _AA = Const._AA;
            this.Cod = Cod;

            this.DATA = DATA;
            CS = tCalcCS_8t();

            Stopwatch Timer = new Stopwatch(); Timer.Start();
            byte[] Buffer = this.Serialize_8t();

            // Frame length is the four fixed bytes plus the data, e.g. 4 + 4 = 8 bytes for a
            // four-byte data field.
            int Count = 4 + DATA.Length;
            int i = 0;
            while (Count > 0)
            {
                byte[] ByteTx = new byte[1] { Buffer[i] };
                Port.Write(ByteTx, 0, 1);
                Count--;
                i++;
                // Busy-waits until at least one more millisecond has elapsed before the next byte
                // is written.
                Int64 t1 = Timer.ElapsedMilliseconds;
                while (Timer.ElapsedMilliseconds < t1 + 1) { };
            }

            LogData("Tx", Buffer, 4 + DATA.Length);

            return 0;
        }

        /// <summary>
        /// Returns 0 with the received frame in this instance's fields, or UInt32.MaxValue if no
        /// valid frame arrives within Timeout milliseconds; each single byte may wait up to 40 ms.
        /// </summary>
        public UInt32 GetCommand(cSerialPort Port, int Timeout)
        {
            // Bytes are gathered in a separate instance so a partial or corrupt frame never
            // overwrites this one.
            cTxRxGarlavik Rx = new cTxRxGarlavik();
            uint Error = UInt32.MaxValue;
            byte Byte = 0;

            Stopwatch Timer = new Stopwatch(); Timer.Start();

            while (Timer.ElapsedMilliseconds < Timeout)
            {
                Error = this.GetByte(ref Byte, Port, 40);
                if ((Error == 0) && (Byte == Const._55))
                {
                    Rx._55 = Byte;

                    Error = this.GetByte(ref Byte, Port, 40);
                    if ((Error == 0) && (Byte == Const._AA))
                    {
                        Rx._AA = Byte;

                        Error = this.GetByte(ref Byte, Port, 40);
                        // A code byte below 128 is rejected and the scan resumes looking for 0x55.
                        if ((Byte >= 128) && (Error == 0))
                        {
                            Rx.Cod = Byte;

                            if (Rx.Cod > 5)
                            {
                                int i = 0;
                                Rx.DATA = new byte[4];
                                while ((i < 4) && (Timer.ElapsedMilliseconds < Timeout))
                                {
                                    Error = this.GetByte(ref Byte, Port, 40);
                                    if (Error == 0)
                                    {
                                        Rx.DATA[i] = Byte;
                                        i++;
                                    }
                                }
                                // Too few data bytes before the overall timeout sends control back
                                // to the outer loop, which then ends because the timeout has
                                // passed.
                                if (i < 4) continue;
                            }

                            Error = this.GetByte(ref Byte, Port, 40);
                            if (Error == 0)
                            {
                                Rx.CS = Byte;

                                // On a checksum mismatch the frame is dropped and the search for
                                // the next header continues.
                                if (Rx.tCalcCS_8t() == Rx.CS)
                                {
                                    this._55 = Rx._55;
                                    this._AA = Rx._AA;
                                    this.Cod = Rx.Cod;
                                    this.DATA = Rx.DATA;
                                    this.CS = Rx.CS;

                                    this.LogData("Rx", Rx.Serialize_8t(), 4 + this.DATA.Length);

                                    return 0;
                                }

                            }
                        }
                    }
                }
            }

            return UInt32.MaxValue;
        }

        /// <summary>
        /// Spin-waits on BytesToRead, returning UInt32.MaxValue once more than TimeOut milliseconds
        /// pass with nothing to read; otherwise reads one byte into Byte and returns 0.
        /// </summary>
        private UInt32 GetByte(ref byte Byte, cSerialPort Port, Int64 TimeOut)
        {
            byte[] Buffer = new byte[1];

            Stopwatch Timer = new Stopwatch(); Timer.Start();
            while (Port.BytesToRead == 0)
            {
                if (Timer.ElapsedMilliseconds > TimeOut)
                {
                    Timer.Stop(); return UInt32.MaxValue;
                }
            }
            Timer.Stop();
            Port.Read(ref Buffer, 0, 1);
            Byte = Buffer[0];

            return 0;
        }

        /// <summary>
        /// Logs the first Len bytes as upper-case two-digit hex, e.g. 0x0A becomes "0A", after the
        /// direction tag and a 12-hour timestamp with milliseconds.
        /// </summary>
        public void LogData(String TxRx, byte[] Data, int Len)
        {
            string Hex = "";
            for (int i = 0; i < Len; i++)
            {
                if (Data[i] < 0x10) Hex = Hex + "0";
                Hex = Hex + Convert.ToString(Data[i], 16) + " ";
            }
            cLog.ToFile(true, true, true, TxRx + " " + DateTime.Now.ToString("hh:mm:ss:fff") + " - " + Hex.ToUpper());
        }

        /// <summary>
        /// XOR of header, code and every data byte; for code 0x01 with no data, 0x55 ^ 0xAA = 0xFF,
        /// then 0xFF ^ 0x01 = 0xFE.
        /// </summary>
        private byte tCalcCS_8t()
        {
            byte CS = 0;
            CS ^= this._55;
            CS ^= this._AA;
            CS ^= this.Cod;
            for (int i = 0; i < DATA.Length; i++)
            {
                CS ^= DATA[i];
            }
            return CS;
        }
    }
}
