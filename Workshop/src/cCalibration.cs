using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Workshop
{
    /// <summary>
    /// Calibration of the vehicle unit over the K-line (or through the Garlavik adapter): the
    /// communication, the diagnostic sessions, security access, impulse counting and the reading
    /// and writing of the calibration parameters.
    /// </summary>
    public class cCalibration
    {
        public cProtocol Protocol;
        public cGarlavik Garlavik;
        public cRead Read;
        public cWrite Write;
        public cData Data = new cData();
        private readonly cSettings settings;

        public cCalibration() : this(FormCalibration.settings)
        {
        }

        public cCalibration(cSettings settings)
        {
            this.settings = settings;
            Protocol = new cProtocol(new cSerialPort(settings));
            Garlavik = new cGarlavik(new cSerialPort(settings));
            Read = new cRead(this, Data.VuCalibrationRecord.Params);
            Write = new cWrite(this, Data.VuCalibrationRecord.Params.FindAll(x => !x.ReadOnly));
        }

        public class cData
        {
            public bool readed = false;
            public cVuCalibrationRecord VuCalibrationRecord = new cVuCalibrationRecord();
        }

        public class cProtocol
        {
            public enum eStartCommunication
            {
                StartCommunication,
                StopCommunication
            }

            public enum eDiagnosticSession : byte
            {
                StopSession = 0,
                StandartSession = C.SD,
                ECUProgrammingSession = C.ECUPS,
                ECUAdjustmentSession = C.ECUAS
            }

            public class cStatus
            {
                public eStartCommunication StartCommunication = eStartCommunication.StopCommunication;
                public eDiagnosticSession DiagnosticSession = eDiagnosticSession.StopSession;
            }

            /// <summary>
            /// Held for each request and its reply, so the keep-alive thread and a worker never
            /// interleave their frames.
            /// </summary>
            public static object locker = new object();

            public cSerialPort Port;
            public cStatus Status = new cStatus();
            /// <summary>
            /// The last reply received.
            /// </summary>
            public cTransmitReciveBuffer Rx = new cTransmitReciveBuffer();

            public cProtocol(cSerialPort Port)
            {
                this.Port = Port;
            }

            /// <summary>
            /// Sends one request and waits for its reply. Returns 0 for the positive reply, C.NR
            /// for a negative one (its code is then Rx.DATA[1]), and the receive error otherwise:
            /// UInt32.MaxValue for a timeout, UInt32.MaxValue - 1 for a bad checksum.
            /// </summary>
            public uint Request(byte SID, byte[] Data)
            {
                lock (locker)
                {
                    uint Result;
                    try
                    {
                        new cTransmitReciveBuffer().SendCommand(Port, SID, Data);
                        Result = Rx.GetCommand(Port, C.Timeouts.CALIBRATION_P2_MAX);
                    }
                    catch (InvalidOperationException)
                    {
                        // The port was closed under the request.
                        return UInt32.MaxValue;
                    }
                    if (Result != 0)
                        return Result;
                    if (Rx.SID == C.NR)
                        return C.NR;
                    return Rx.SID == (byte)(SID + 0x40) ? 0 : UInt32.MaxValue;
                }
            }

            /// <summary>
            /// Opens the port and wakes the K-line with the fast init pattern (25 ms low, 25 ms
            /// high) before StartCommunication.
            /// </summary>
            public uint OpenPortAndStartCommunication()
            {
                lock (locker)
                {
                    if (OpenPort() != 0)
                        return UInt32.MaxValue;
                    Port.BreakState = true;
                    Thread.Sleep(25);
                    Port.BreakState = false;
                    Thread.Sleep(25);
                    return StartCommunication();
                }
            }

            /// <summary>
            /// StartCommunication after the adapter has already woken the K-line.
            /// </summary>
            public uint OpenPortAndStartCommunicationSE5000()
            {
                lock (locker)
                {
                    if (OpenPort() != 0)
                        return UInt32.MaxValue;
                    return StartCommunication();
                }
            }

            private uint OpenPort()
            {
                try
                {
                    if (!Port.IsOpen)
                        Port.Open();
                    return 0;
                }
                catch (Exception ex)
                {
                    cLog.ToFile(true, true, true, "Порт " + Port.PortName + " не открыт: " + ex.Message);
                    return UInt32.MaxValue;
                }
            }

            private uint StartCommunication()
            {
                uint Result = Request(C.SCR, new byte[0]);
                if (Result == 0)
                {
                    Status.StartCommunication = eStartCommunication.StartCommunication;
                    Status.DiagnosticSession = eDiagnosticSession.StopSession;
                }
                return Result;
            }

            public uint SendTesterPresent()
            {
                return Request(C.TP, new byte[] { 0x01 });
            }

            /// <summary>
            /// Ends the communication and closes the port, whatever the tachograph answers.
            /// </summary>
            public uint SendStopCommunication()
            {
                lock (locker)
                {
                    uint Result = UInt32.MaxValue;
                    if (Port.IsOpen)
                    {
                        Result = Request(C.SPR, new byte[0]);
                        Port.Close();
                    }
                    Status.StartCommunication = eStartCommunication.StopCommunication;
                    Status.DiagnosticSession = eDiagnosticSession.StopSession;
                    return Result;
                }
            }

            public uint StartDiagnosticSession(eDiagnosticSession Session)
            {
                uint Result = Request(C.STDS, new byte[] { (byte)Session });
                if (Result == 0)
                    Status.DiagnosticSession = Session;
                return Result;
            }
        }

        public class cGarlavik
        {
            public cProtocol Protocol;

            public cGarlavik(cSerialPort Port)
            {
                Protocol = new cProtocol(Port);
            }

            /// <summary>
            /// The adapter's own protocol on the same line: each command is answered with its
            /// code plus 0x80.
            /// </summary>
            public class cProtocol
            {
                public cSerialPort Port;
                public cTxRxGarlavik Rx = new cTxRxGarlavik();

                public cProtocol(cSerialPort Port)
                {
                    this.Port = Port;
                }

                private uint Command(byte Cod, byte[] Data)
                {
                    try
                    {
                        if (!Port.IsOpen)
                            Port.Open();
                        new cTxRxGarlavik().SendCommand_8t(Port, Cod, Data);
                        uint Result = Rx.GetCommand(Port, Const.Timeouts.DOWNLOAD_P2_MAX);
                        if (Result != 0)
                            return Result;
                        return Rx.Cod == (byte)(Cod | 0x80) ? 0 : UInt32.MaxValue;
                    }
                    catch (Exception ex)
                    {
                        cLog.ToFile(true, true, true, "Адаптер Garlavik: " + ex.Message);
                        return UInt32.MaxValue;
                    }
                }

                public uint FindGarlavik()
                {
                    return Command(Const.GetYes, new byte[0]);
                }

                public uint SendSetKLine()
                {
                    return Command(Const.SetKline, new byte[] { Const.Bitrate._10400Bd, 0, 0, 0 });
                }

                /// <summary>
                /// The adapter wakes the K-line after this; StartCommunication must follow.
                /// </summary>
                public uint SendStartCalibr()
                {
                    return Command(Const.StartCalibr, new byte[0]);
                }
            }
        }

        public uint StartStandartDiagnosticSession()
        {
            return Protocol.StartDiagnosticSession(cProtocol.eDiagnosticSession.StandartSession);
        }

        public uint StartECUProgrammingDiagnosticSession()
        {
            return Protocol.StartDiagnosticSession(cProtocol.eDiagnosticSession.ECUProgrammingSession);
        }

        public uint StartECUAdjustmentDiagnosticSession()
        {
            return Protocol.StartDiagnosticSession(cProtocol.eDiagnosticSession.ECUAdjustmentSession);
        }

        /// <summary>
        /// Returns 0 when access is granted and C.NR when the tachograph refuses it.
        /// </summary>
        public uint SecurityAccessRequestSeed()
        {
            return Protocol.Request(C.SA, new byte[] { C.AT_RSD });
        }

        public uint StartCountImpulses()
        {
            return Protocol.Request(C.IOCBI, new byte[] { (byte)(RDI.RDI_CountImpulses >> 8), (byte)(RDI.RDI_CountImpulses & 0xFF), 0x03 });
        }

        /// <summary>
        /// Stops the counting and shows the impulses counted (4 bytes, high byte first) in Box.
        /// </summary>
        public uint StopCountImpulses(TextBox Box)
        {
            uint Result = Protocol.Request(C.IOCBI, new byte[] { (byte)(RDI.RDI_CountImpulses >> 8), (byte)(RDI.RDI_CountImpulses & 0xFF), 0x00 });
            if (Result != 0)
                return Result;
            byte[] D = Protocol.Rx.DATA;
            Box.Text = ((uint)(D[3] << 24 | D[4] << 16 | D[5] << 8 | D[6])).ToString();
            return 0;
        }

        /// <summary>
        /// The transport cNKM is handed: the NKM frame goes out as the data of service C.InB and
        /// the data of the C.PInB reply comes back. Communication is started first when needed.
        /// </summary>
        public uint RunNKM(byte[] Tx, ref byte[] Rx)
        {
            if (Protocol.Status.StartCommunication == cProtocol.eStartCommunication.StopCommunication)
            {
                uint Started = settings.UseGarlavik ? StartThroughGarlavik() : Protocol.OpenPortAndStartCommunication();
                if (Started != 0)
                    return Started;
            }
            uint Result = Protocol.Request(C.InB, Tx);
            if (Result != 0)
                return Result;
            Rx = Protocol.Rx.DATA.Take(Protocol.Rx.LEN - 1).ToArray();
            return 0;
        }

        private uint StartThroughGarlavik()
        {
            if (Garlavik.Protocol.FindGarlavik() != 0 || Garlavik.Protocol.SendSetKLine() != 0 ||
                Garlavik.Protocol.SendStartCalibr() != 0)
                return UInt32.MaxValue;
            Garlavik.Protocol.Port.Close();
            Protocol.Port.Resetting();
            return Protocol.OpenPortAndStartCommunicationSE5000();
        }

        /// <summary>
        /// The parameters a read or a write goes through, in order.
        /// </summary>
        public abstract class cParams
        {
            protected readonly cCalibration Calibration;
            public List<cVuCalibrationRecord.Param> Params;

            protected cParams(cCalibration Calibration, List<cVuCalibrationRecord.Param> Params)
            {
                this.Calibration = Calibration;
                this.Params = Params;
            }
        }

        public class cRead : cParams
        {
            public cRead(cCalibration Calibration, List<cVuCalibrationRecord.Param> Params) : base(Calibration, Params)
            {
            }

            /// <summary>
            /// ReadDataByIdentifier. An identifier refused as out of range marks the parameter
            /// unsupported and is not an error.
            /// </summary>
            public uint tRead(cVuCalibrationRecord.Param param)
            {
                cProtocol Protocol = Calibration.Protocol;
                uint Result = Protocol.Request(C.RDBI, new byte[] { (byte)(param.Id >> 8), (byte)param.Id });
                if (Result == C.NR && Protocol.Rx.DATA[1] == C.RC_ROOR)
                {
                    param.Support = false;
                    return 0;
                }
                if (Result != 0)
                    return Result;
                if (Protocol.Rx.DATA[0] != (byte)(param.Id >> 8) || Protocol.Rx.DATA[1] != (byte)param.Id || Protocol.Rx.LEN < 3)
                    return UInt32.MaxValue;
                param.DeSerialize(Protocol.Rx.DATA.Skip(2).Take(Protocol.Rx.LEN - 3).ToArray());
                param.Support = true;
                return 0;
            }
        }

        public class cWrite : cParams
        {
            public cWrite(cCalibration Calibration, List<cVuCalibrationRecord.Param> Params) : base(Calibration, Params)
            {
            }

            /// <summary>
            /// WriteDataByIdentifier of the value taken from the controls. A parameter the
            /// tachograph does not support is skipped.
            /// </summary>
            public uint tWrite(cVuCalibrationRecord.Param param)
            {
                if (!param.Support)
                    return 0;
                List<byte> Data = new List<byte> { (byte)(param.Id >> 8), (byte)param.Id };
                Data.AddRange(param.Serialize());
                return Calibration.Protocol.Request(C.WDBI, Data.ToArray());
            }
        }
    }
}
