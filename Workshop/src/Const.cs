/*
 * Holds constants for a serial protocol: the two frame header bytes, one-byte command codes, a
 * nested set of timeout values and a nested set of one-byte bitrate selector codes.
 */
namespace Workshop
{
    public class Const
    {
        /// <summary>
        /// Header pair that cTxRxGarlavik.SendCommand_8t writes at the start of each frame and that
        /// GetCommand requires, in this order.
        /// </summary>
        public const byte _55 = 0x55;
        public const byte _AA = 0xAA;

        /// <summary>
        /// Command codes are numbered consecutively from 0x01 to 0x07.
        /// </summary>
        public const byte StartCalibr   = 0x01;
        public const byte SetKline      = 0x02;
        public const byte SetRS232      = 0x03;
        public const byte StartCount    = 0x04;
        public const byte StopCount     = 0x05;
        public const byte GetCount      = 0x06;
        public const byte GetYes        = 0x07;

        public class Timeouts
        {
            public const int DOWNLOAD_P2_MAX = 1000;
            public const int DOWNLOAD_P3_MIN = 10;
            public const int DOWNLOAD_P3_MAX = 5000;
            public const int DOWNLOAD_P1_MAX = 200;
            public const int DOWNLOAD_P5_MIN = 10;
        }

        public class Bitrate
        {
            /// <summary>
            /// Selector codes run from 0x00 to 0x08 in the order listed.
            /// </summary>
            public const byte _10400Bd   = 0x00;
            public const byte _9600Bd    = 0x01;
            public const byte _19200Bd   = 0x02;
            public const byte _38400Bd   = 0x03;
            public const byte _57600Bd   = 0x04;
            public const byte _115200Bd  = 0x05;
            public const byte _230400Bd  = 0x06;
            public const byte _460800Bd  = 0x07;
            public const byte _921600Bd  = 0x08;
        }

    }
}
