using System.IO.Ports;

namespace Workshop
{
    /// <summary>
    /// The serial port to the tachograph or the adapter, 8 data bits, no parity, one stop bit,
    /// with its name and bit rate from the settings.
    /// </summary>
    public class cSerialPort : SerialPort
    {
        private readonly cSettings settings;

        public cSerialPort(cSettings settings)
        {
            this.settings = settings;
            Resetting();
        }

        public int Read(ref byte[] buffer, int offset, int count)
        {
            return base.Read(buffer, offset, count);
        }

        /// <summary>
        /// Closes the port and sets it back to the name and bit rate of the settings, so it can be
        /// opened again after another user of the same line (the adapter) has closed it.
        /// </summary>
        public void Resetting()
        {
            if (IsOpen)
                Close();
            PortName = settings.PortName;
            BaudRate = settings.BitRate;
            DataBits = 8;
            Parity = Parity.None;
            StopBits = StopBits.One;
        }
    }
}
