/*
 * Static helpers used across the program. They cover updating a button or label on its owning UI
 * thread, formatting bytes as hex or printable text, packed-BCD conversion, conversion between
 * DateTime and whole seconds since 1970, byte-order reversal and comparing array prefixes. The
 * methods keep no shared state and can be called in any order.
 */
using System;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;


namespace Workshop
{
    public class Tools
    {
        // Метод для безопасной смены состояния кнопки из другого потока
        public static void ChangeButtonInAnotherThread(Button button, Boolean state)
        {
            // Invoke blocks the calling thread until the UI thread has run the delegate, so the
            // change is visible when this returns.
            button.Invoke((MethodInvoker)(() =>
            {
                button.Enabled = state;
            }));
        }

        // Метод для безопасной смены текста на Label из другого потока
        public static void ChangeLabelInAnotherThread(Label label, string message, Color backColor = new Color(), Color foreColor = new Color())
        {
            // Both color defaults are Color.Empty, so leaving them out passes Empty to BackColor
            // and ForeColor instead of keeping the label's current colors.
            label.Invoke((MethodInvoker)(() =>
            {
                label.Text = message;
                label.BackColor = backColor;
                label.ForeColor = foreColor;
            }));
        }

        // примак для HEX в строку
        public static string HexToString(byte[] bytes)
        {
            // Each byte becomes two uppercase hex digits with no separator, e.g. {0x0A, 0xFF}
            // gives "0AFF"; an empty array gives "".
            return string.Join("", bytes.Select(b => b.ToString("X2")));
        }

        // ################################################################
        public static byte BinToBCD(byte value)
        {
            byte BCDValue, temp;

            // Values 100 to 255 cannot fit in two BCD digits, so they return 0, the same result as
            // input 0.
            if (value >= 100)
                return (0);

            BCDValue = value;
            BCDValue -= (byte)(BCDValue / 100 * 100);

            // Tens go to the high nibble and units to the low one: 42 gives temp 4, units 2,
            // result 0x42.
            temp = (byte)(BCDValue / 10);
            BCDValue -= (byte)(temp * 10);
            BCDValue += (byte)(temp << 4);

            return (BCDValue);
        }

        // ################################################################
        public static uint DateTimeToUNIX(DateTime dateTime)
        {
            DateTime UNIXTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            // The DateTime kind is not converted, so seconds are counted from the epoch in
            // whatever zone dateTime is in; Floor drops fractional seconds.
            return ((uint)Math.Floor((dateTime - UNIXTime).TotalSeconds));
        }

        // ################################################################
        public static byte BCDToByte(byte BCD)
        {
            // Inverse of BinToBCD: 0x42 gives 4*10+2 = 42. Nibbles above 9 are not rejected, so
            // 0x1F gives 25.
            return ((byte)(((BCD & 0xF0) >> 4) * 10 + (BCD & 0x0F)));
        }

        // ################################################################
        public static DateTime UNIXToDateTime(uint dateTime)
        {
            DateTime UNIXTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            return UNIXTime.AddSeconds(dateTime);
        }

        // ################################################################
        public static UInt32 Rev32(UInt32 Data)
        {
            // Swaps byte order: 0x11223344 becomes 0x44332211.
            return (((Data & 0xFF000000) >> 24) | ((Data & 0x00FF0000) >> 8) | ((Data & 0x0000FF00) << 8) | ((Data & 0x000000FF) << 24));
        }

        // ################################################################
        public static UInt16 Rev16(UInt16 Data)
        {
            return ((UInt16)(((Data & 0xFF00) >> 8) | ((Data & 0x00FF) << 8)));
        }

        /// <summary>
        /// Returns 0 when the first Len bytes match and UInt32.MaxValue at the first mismatch. Len
        /// 0 returns 0, and an array shorter than Len throws IndexOutOfRangeException.
        /// </summary>
        public static UInt32 CmpArrays(byte[] temp1, byte[] temp2, int Len)
        {
            for (int i = 0; i < Len; i++)
                if (temp1[i] != temp2[i])
                    return (UInt32.MaxValue);
            return (0);
        }

        // ################################################################
        public static string BytesToAsciiString(byte[] bytes)
        {
            if (bytes == null)
                throw new ArgumentNullException(nameof(bytes));

            var sb = new StringBuilder(capacity: bytes.Length);

            foreach (var b in bytes)
            {
                if (b >= 0x20 && b <= 0x7E)
                {
                    sb.Append((char)b);
                }
                else if (b == 0x09 || b == 0x0A || b == 0x0D)
                {
                    sb.Append((char)b);
                }
                else
                {
                    // Every other byte, including any above 0x7E, becomes '?', so the output
                    // always has one character per input byte.
                    sb.Append('?');
                }
            }

            return sb.ToString();
        }
    }
}
