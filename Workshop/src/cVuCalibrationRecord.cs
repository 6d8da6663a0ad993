/*
 * Holds the tachograph's calibration parameters as a list of Param objects, each tying one 16-bit
 * record data identifier to its bytes and to named controls on the calibration screen. On a read,
 * cCalibration.cRead.tRead hands each parameter's reply bytes to DeSerialize, and OutputParams
 * then pushes every supported value into its controls through ToControls. On a write, InputParams
 * pulls every writable, supported parameter out of its controls through FromControls, and cWrite
 * then sends what Serialize returns. All control lookups go through the one static Controls list,
 * shared by every instance. The Support flag, set by the read, decides which parameters take part
 * in either direction.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Workshop
{
    /// <summary>
    /// The calibration parameters of the vehicle unit. Each parameter knows its record data
    /// identifier, its value as the tachograph's bytes and how it is shown in the controls of the
    /// calibration screen, which it finds by name in the static Controls list: "textBox_" + Name
    /// and so on.
    /// Standard identifiers use the record layouts of the EU tachograph calibration protocol
    /// (numbers big-endian); the layouts of this product's own FDxx identifiers are in TCAN,
    /// TCAN_AE, TOutput, TPTO, TCANvehicleIdentificationNumber, TVerifyDate and TvuApprovalNumber.
    /// </summary>
    public class cVuCalibrationRecord
    {
        /// <summary>
        /// CalibrationPurpose of the EU tachograph regulation.
        /// </summary>
        public enum eCalibrationPurpose : byte
        {
            eCP_RESERVED = 0,
            eCP_ACTIVATION = 1,
            eCP_FIRST_INSTALLATION = 2,
            eCP_INSTALLATION = 3,
            eCP_PERIODIC_INSPECTION = 4
        }

        /// <summary>
        /// Every Param lookup searches this static list by control Name, so it must hold the
        /// screen's controls before ToControls or FromControls run. When two controls share a name,
        /// the one added first wins; a name that is not there gives null.
        /// </summary>
        public static List<Control> Controls = new List<Control>();

        /// <summary>
        /// cRead walks this list in this order, and cWrite walks the writable subset that FindAll
        /// takes from it. Each instance builds its own Param objects; TCAN, TCAN_AE and TOutput are
        /// the classes created more than once, each time with a different channel or identifier.
        /// </summary>
        public List<Param> Params = new List<Param>
        {
            new TvuManufacturerName(), new TvuManufacturingDate(), new TvuSerialNumber(), new TvuPartNumber(),
            new TSSECUHWVN(), new TSystemSupplierECUSoftwareVersionNumber(), new TvuApprovalNumber(),
            new TVerifyDate(), new TWorkshopCodeFBU(), new TTimeDate(), new THighResOdometer(),
            new TkConstantOfRecordingEquipment(), new TlTyreCircumference(), new TwVehicleCharacteristicConstant(),
            new TPulsesPerRevolutionOfOutputShaft(), new TtyreSize(), new TnextCalibrationDate(),
            new TSpeedAuthorised(), new TvehicleRegistrationNation(), new TVehicleRegistrationNumber(),
            new TvehicleIdentificationNumber(), new TCAN(1), new TCAN(2), new TCAN_AE(1), new TCAN_AE(2),
            new TOutput("B6", RDI.RDI_Settings_B6), new TOutput("B7", RDI.RDI_Settings_B7), new TOutput("D6", RDI.RDI_Settings_D6),
            new TPTO(), new TCANvehicleIdentificationNumber()
        };

        /// <summary>
        /// Takes every written parameter from its controls. A control with a bad value is marked
        /// red; returns how many parameters are bad.
        /// </summary>
        public int InputParams()
        {
            // Clears the red marks left by an earlier pass, so after this call only controls
            // failing now are red; a control with any other colour is left as it is.
            foreach (Control control in Controls)
            {
                if (control.BackColor == Color.Red)
                    control.BackColor = SystemColors.Window;
            }
            int bad = 0;
            // Read-only and unsupported parameters are skipped. Most FromControls implementations
            // assign only after every check passes, so a failing parameter keeps its earlier
            // value. The nation parameter is the exception: it stores the selected item before
            // testing it.
            foreach (Param param in Params.Where(x => !x.ReadOnly && x.Support))
            {
                Control badControl = param.FromControls();
                if (badControl != null)
                {
                    badControl.BackColor = Color.Red;
                    bad++;
                }
            }
            // Counts parameters, not controls, because each FromControls reports at most one
            // control; 0 means every writable value was accepted.
            return bad;
        }

        /// <summary>
        /// Shows the values read in the controls.
        /// </summary>
        public void OutputParams()
        {
            // Read-only parameters are shown too; only parameters the last read marked unsupported
            // leave their controls untouched.
            foreach (Param param in Params.Where(x => x.Support))
            {
                param.ToControls();
            }
        }

        /// <summary>
        /// Name builds the control names, Id is sent high byte first by cRead and cWrite, Support
        /// starts true until a read refuses the identifier, and ReadOnly keeps a parameter out of
        /// cWrite and InputParams.
        /// </summary>
        public abstract class Param
        {
            public string Name;
            public ushort Id;
            public bool Support = true;
            public bool ReadOnly;

            protected Param(string Name, ushort Id, bool ReadOnly = false)
            {
                this.Name = Name;
                this.Id = Id;
                this.ReadOnly = ReadOnly;
            }

            public abstract byte[] Serialize();
            public abstract void DeSerialize(byte[] Data);
            public abstract void ToControls();
            /// <summary>
            /// Takes the value from the controls; returns the control holding a bad value, or
            /// null.
            /// </summary>
            public abstract Control FromControls();

            /// <summary>
            /// This is a hard cast, so a control of another type with a matching name throws
            /// InvalidCastException. A missing name returns null, and the caller's first member
            /// access on it throws.
            /// </summary>
            protected static T Get<T>(string name) where T : Control
            {
                return (T)Controls.Find(x => x.Name == name);
            }

            /// <summary>
            /// Looked up again on every access, so the control may be added to Controls after the
            /// parameter is built.
            /// </summary>
            protected TextBox Box => Get<TextBox>("textBox_" + Name);

            /// <summary>
            /// Pads with spaces, then cuts to exactly length characters: "AB" with length 3 gives
            /// 41 42 20. Characters outside ASCII become '?' under Encoding.ASCII.
            /// </summary>
            protected static byte[] Ascii(string text, int length)
            {
                return Encoding.ASCII.GetBytes(text.PadRight(length).Substring(0, length));
            }

            /// <summary>
            /// Writes the lowest length bytes, highest first. For example, 0x01020304 with length 3
            /// shifts by 16, 8 and 0 and gives 02 03 04; the top byte is dropped.
            /// </summary>
            protected static byte[] BigEndian(uint value, int length)
            {
                byte[] bytes = new byte[length];
                for (int i = 0; i < length; i++)
                    bytes[i] = (byte)(value >> (8 * (length - 1 - i)));
                return bytes;
            }

            /// <summary>
            /// Reverses the method above by shifting in one byte at a time: 02 03 04 gives
            /// 0x020304. With more than four bytes, the earliest bytes are shifted out of the uint.
            /// </summary>
            protected static uint BigEndian(byte[] data, int offset, int length)
            {
                uint value = 0;
                for (int i = 0; i < length; i++)
                    value = value << 8 | data[offset + i];
                return value;
            }

            /// <summary>
            /// Reads a decimal number typed with either a point or a comma.
            /// </summary>
            protected static bool TryNumber(string text, double max, out double value)
            {
                // Turning commas into points makes "12,5" and "12.5" both read as 12.5, but
                // "1,000" reads as 1. Negative numbers, values above max and NaN fail the range
                // test.
                return double.TryParse(text.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out value)
                    && value >= 0 && value <= max;
            }

            protected static string Number(double value)
            {
                // Keeps at most three decimals and drops trailing zeros: 1234.5678 gives
                // "1234.568" and 3.0 gives "3".
                return value.ToString("0.###", CultureInfo.InvariantCulture);
            }

            protected static void Select(ComboBox box, int index)
            {
                // An index the list does not have clears the selection instead of throwing. An
                // unknown byte from the tachograph therefore shows as an empty combo, and
                // FromControls rejects an empty combo.
                box.SelectedIndex = index < box.Items.Count ? index : -1;
            }
        }

        /// <summary>
        /// A read-only parameter shown as text; its bytes are kept as read.
        /// </summary>
        public abstract class TText : Param
        {
            /// <summary>
            /// The decoded text for display.
            /// </summary>
            public string value = "";
            /// <summary>
            /// The reply bytes exactly as read; empty until the first read.
            /// </summary>
            protected byte[] Data = new byte[0];

            protected TText(string Name, ushort Id) : base(Name, Id, true)
            {
            }

            public override byte[] Serialize()
            {
                // Returns the stored array itself. Because the parameter is read-only, cWrite
                // never holds it.
                return Data;
            }

            public override void DeSerialize(byte[] Data)
            {
                this.Data = Data;
                // The raw bytes are kept before decoding, so an override of Decode changes only
                // what is shown.
                value = Decode(Data);
            }

            protected virtual string Decode(byte[] Data)
            {
                // Strips space and NUL padding from both ends.
                return Encoding.ASCII.GetString(Data).Trim(' ', '\0');
            }

            public override void ToControls()
            {
                Box.Text = value;
            }

            public override Control FromControls()
            {
                return null;
            }
        }

        public class TvuManufacturerName : TText
        {
            public TvuManufacturerName() : base("vuManufacturerName", RDI.RDI_SSID) { }

            protected override string Decode(byte[] Data)
            {
                // The bytes go through cCodeString, as the registration number's do, and the
                // resulting string is trimmed.
                cCodeString name = new cCodeString();
                name.DeSerialize(Data);
                return name.String.Trim();
            }
        }

        public class TvuManufacturingDate : TText
        {
            public TvuManufacturingDate() : base("vuManufacturingDate", RDI.RDI_ECUMD) { }

            protected override string Decode(byte[] Data)
            {
                // Only the first four bytes, taken big-endian, are passed to Tools.UNIXToDateTime;
                // any later bytes are ignored.
                return Tools.UNIXToDateTime(BigEndian(Data, 0, 4)).ToString("dd.MM.yyyy");
            }
        }

        /// <summary>
        /// ExtendedSerialNumber: serial number (4 bytes), month and year (BCD), type and
        /// manufacturer code; the value is the serial number.
        /// </summary>
        public class TvuSerialNumber : TText
        {
            public TvuSerialNumber() : base("vuSerialNumber", RDI.RDI_ECUSN) { }

            protected override string Decode(byte[] Data)
            {
                // Only the leading four-byte serial number is shown; the month, year, type and
                // manufacturer bytes stay in Data as read.
                return BigEndian(Data, 0, 4).ToString();
            }
        }

        /// <summary>
        /// Uses the default ASCII Decode, as the two classes that follow do.
        /// </summary>
        public class TvuPartNumber : TText
        {
            public TvuPartNumber() : base("vuPartNumber", RDI.RDI_SSECUHWN) { }
        }

        public class TSSECUHWVN : TText
        {
            public TSSECUHWVN() : base("SSECUHWVN", RDI.RDI_SSECUHWVN) { }
        }

        public class TSystemSupplierECUSoftwareVersionNumber : TText
        {
            public TSystemSupplierECUSoftwareVersionNumber() : base("SystemSupplierECUSoftwareVersionNumber", RDI.RDI_SSECUSWVN) { }
        }

        /// <summary>
        /// A written text of fixed length (ASCII, padded with spaces).
        /// </summary>
        public abstract class TAscii : Param
        {
            public string value = "";
            /// <summary>
            /// The exact byte count written; it also caps the length of the typed text.
            /// </summary>
            private readonly int Length;

            protected TAscii(string Name, ushort Id, int Length) : base(Name, Id)
            {
                this.Length = Length;
            }

            public override byte[] Serialize()
            {
                // Always returns exactly Length bytes. For example, a 12-character tyre size goes
                // out with 3 trailing spaces.
                return Ascii(value, Length);
            }

            public override void DeSerialize(byte[] Data)
            {
                // The length is not checked here. A longer reply keeps all its characters, and
                // FromControls then rejects that text if it is sent back unchanged.
                value = Encoding.ASCII.GetString(Data).Trim(' ', '\0');
            }

            public override void ToControls()
            {
                Box.Text = value;
            }

            public override Control FromControls()
            {
                // The text is trimmed first, and an empty text is accepted; it is written as
                // Length spaces.
                string text = Box.Text.Trim();
                // Only printable ASCII from 0x20 to 0x7E passes, so Cyrillic letters are refused
                // here, unlike in the registration number.
                if (text.Length > Length || text.Any(c => c < 0x20 || c > 0x7E))
                    return Box;
                value = text;
                return null;
            }
        }

        /// <summary>
        /// VuApprovalNumber: 8 ASCII characters.
        /// </summary>
        public class TvuApprovalNumber : TAscii
        {
            public TvuApprovalNumber() : base("vuApprovalNumber", RDI.RDI_VUAPPROVALNUMBER, 8) { }
        }

        /// <summary>
        /// TyreSize: 15 ASCII characters.
        /// </summary>
        public class TtyreSize : TAscii
        {
            public TtyreSize() : base("tyreSize", RDI.RDI_TS, 15) { }
        }

        /// <summary>
        /// VehicleIdentificationNumber: 17 ASCII characters.
        /// </summary>
        public class TvehicleIdentificationNumber : TAscii
        {
            public TvehicleIdentificationNumber() : base("vehicleIdentificationNumber", RDI.RDI_VIN, 17) { }
        }

        /// <summary>
        /// A written number shown in a text box: Length bytes holding the value divided by
        /// Resolution.
        /// </summary>
        public abstract class TNumber : Param
        {
            /// <summary>
            /// Kept in display units (km, mm, km/h); the raw count appears only in Serialize and
            /// DeSerialize.
            /// </summary>
            public double value;
            private readonly int Length;
            private readonly double Resolution;

            protected TNumber(string Name, ushort Id, int Length, double Resolution) : base(Name, Id)
            {
                this.Length = Length;
                this.Resolution = Resolution;
            }

            public override byte[] Serialize()
            {
                // Divides by the resolution and rounds half to even. The odometer at 123.456 km
                // gives 24691.2, then 24691, written as 00 00 60 73.
                return BigEndian((uint)Math.Round(value / Resolution), Length);
            }

            public override void DeSerialize(byte[] Data)
            {
                // Multiplies the raw count back: 24691 × 0.005 gives 123.455, so a value only
                // round-trips when it is a whole number of steps.
                value = BigEndian(Data, 0, Length) * Resolution;
            }

            public override void ToControls()
            {
                Box.Text = Number(value);
            }

            public override Control FromControls()
            {
                return FromText(Box.Text) ? null : Box;
            }

            protected bool FromText(string text)
            {
                // The largest raw value times the step. For example, 2 bytes at 0.125 give 65535 ×
                // 0.125 = 8191.875 mm, and 2 bytes at 1/256 give about 255.996 km/h.
                double max = (Math.Pow(2, 8 * Length) - 1) * Resolution;
                // Fractions are refused only when the resolution is 1, so "12.5" fails for the
                // workshop code. "1000,3" passes for the tyre circumference and is written as
                // 8002.
                if (!TryNumber(text, max, out double number) || (Resolution == 1 && number != Math.Floor(number)))
                    return false;
                value = number;
                return true;
            }
        }

        /// <summary>
        /// The workshop code (2 bytes).
        /// </summary>
        public class TWorkshopCodeFBU : TNumber
        {
            public TWorkshopCodeFBU() : base("WorkshopCodeFBU", RDI.RDI_CRSCOCESN, 2, 1) { }

            /// <summary>
            /// The value is already whole because the resolution is 1 and FromText refuses
            /// fractions, so the cast loses nothing.
            /// </summary>
            public int WorkshopCodeFBU => (int)value;
        }

        /// <summary>
        /// HighResOdometer: 4 bytes, 5 m per bit; shown in km.
        /// </summary>
        public class THighResOdometer : TNumber
        {
            public THighResOdometer() : base("HighResOdometer", RDI.RDI_HRTVD, 4, 0.005) { }
        }

        /// <summary>
        /// K-factor: 2 bytes, 0.001 impulse/m per bit, i.e. impulses per km.
        /// </summary>
        public class TkConstantOfRecordingEquipment : TNumber
        {
            public TkConstantOfRecordingEquipment() : base("kConstantOfRecordingEquipment", RDI.RDI_KF, 2, 1) { }
        }

        /// <summary>
        /// L-factor (tyre circumference): 2 bytes, 1/8 mm per bit; shown in mm.
        /// </summary>
        public class TlTyreCircumference : TNumber
        {
            public TlTyreCircumference() : base("lTyreCircumference", RDI.RDI_LF, 2, 0.125) { }
        }

        /// <summary>
        /// W-vehicle characteristic constant: 2 bytes, impulses per km.
        /// </summary>
        public class TwVehicleCharacteristicConstant : TNumber
        {
            public TwVehicleCharacteristicConstant() : base("wVehicleCharacteristicConstant", RDI.RDI_WVCF, 2, 1) { }
        }

        /// <summary>
        /// SpeedAuthorised: 2 bytes, 1/256 km/h per bit.
        /// </summary>
        public class TSpeedAuthorised : TNumber
        {
            /// <summary>
            /// 90 km/h is written as 90 × 256 = 23040, or 5A 00.
            /// </summary>
            public TSpeedAuthorised() : base("SpeedAuthorised", RDI.RDI_SA, 2, 1.0 / 256) { }
        }

        /// <summary>
        /// Pulses per revolution of the output shaft: 2 bytes. Taken from the catalogue's combo
        /// box while the screen is in combo box mode.
        /// </summary>
        public class TPulsesPerRevolutionOfOutputShaft : TNumber
        {
            public TPulsesPerRevolutionOfOutputShaft() : base("PulsesPerRevolutionOfOutputShaft", RDI.RDI_PPROOS, 2, 1) { }

            /// <summary>
            /// Only the input side changes. ToControls is inherited and always fills the text box,
            /// whatever the mode.
            /// </summary>
            public override Control FromControls()
            {
                ComboBox combo = FormCalibration.comboBox_PulsesPerRevolutionOfOutputShaft;
                // The static flag and the combo box both come from FormCalibration. If the combo
                // is null or disposed, the text box is used even in combo box mode.
                if (FormCalibration.isComboBoxMode && combo != null && !combo.IsDisposed)
                {
                    // Both typed and selected combo text pass through the same range and
                    // whole-number checks, and the combo itself is what gets marked red.
                    return FromText(combo.Text) ? null : combo;
                }
                return base.FromControls();
            }
        }

        /// <summary>
        /// VerifyDate: 4 bytes, seconds since 1970; 0xFFFFFFFF when never verified.
        /// </summary>
        public class TVerifyDate : Param
        {
            /// <summary>
            /// Starts as "never verified", so an unread parameter writes 0xFFFFFFFF.
            /// </summary>
            public uint value = UInt32.MaxValue;

            public TVerifyDate() : base("VerifyDate", RDI.RDI_VRFYDT) { }

            public override byte[] Serialize()
            {
                return BigEndian(value, 4);
            }

            public override void DeSerialize(byte[] Data)
            {
                value = BigEndian(Data, 0, 4);
            }

            public override void ToControls()
            {
                // The never-verified marker is shown as an empty box.
                Box.Text = value == UInt32.MaxValue ? "" : Tools.UNIXToDateTime(value).ToString("dd.MM.yyyy");
            }

            public override Control FromControls()
            {
                // An empty box writes the never-verified marker back instead of being refused.
                if (Box.Text.Trim() == "")
                {
                    value = UInt32.MaxValue;
                    return null;
                }
                // Only the exact dd.MM.yyyy form is accepted. Years before 1970 are refused
                // because the value counts seconds from 1970 in an unsigned field.
                if (!DateTime.TryParseExact(Box.Text.Trim(), "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date)
                    || date.Year < 1970)
                    return Box;
                value = Tools.DateTimeToUNIX(date);
                return null;
            }
        }

        /// <summary>
        /// TimeDate: seconds (0.25 s per bit), minutes, hours, month, day (0.25 day per bit),
        /// year (from 1985), local minute and hour offsets (offset 125). The tachograph is set to
        /// the PC's UTC time; the offsets come from the correction boxes.
        /// </summary>
        public class TTimeDate : Param
        {
            /// <summary>
            /// The date and time in UTC.
            /// </summary>
            public DateTime value;
            /// <summary>
            /// Each offset is stored as its value plus 125.
            /// </summary>
            public int LocalHourOffset;
            public int LocalMinuteOffset;

            public TTimeDate() : base("TimeDate", RDI.RDI_TD) { }

            public override byte[] Serialize()
            {
                // 14:30:15 on day 7 gives 60, 30, 14, the month, 28 and the year minus 1985. An
                // hour offset of +2 is sent as 127, and −1 as 124.
                return new byte[]
                {
                    (byte)(value.Second * 4), (byte)value.Minute, (byte)value.Hour, (byte)value.Month,
                    (byte)(value.Day * 4), (byte)(value.Year - 1985), (byte)(LocalMinuteOffset + 125), (byte)(LocalHourOffset + 125)
                };
            }

            public override void DeSerialize(byte[] Data)
            {
                // Integer division drops the quarter-second and quarter-day steps, so a seconds
                // byte of 61 reads as 15 s.
                value = new DateTime(Data[5] + 1985, Data[3], Data[4] / 4, Data[2], Data[1], Data[0] / 4, DateTimeKind.Utc);
                LocalMinuteOffset = Data[6] - 125;
                LocalHourOffset = Data[7] - 125;
            }

            public override void ToControls()
            {
                // Shown as read, in UTC, with slashes in the date.
                Box.Text = value.ToString("HH:mm:ss dd/MM/yyyy", CultureInfo.InvariantCulture);
                Get<NumericUpDown>("numericUpDown_TimeDateCorrectionHour").Value = LocalHourOffset;
                Get<NumericUpDown>("numericUpDown_TimeDateCorrectionMin").Value = LocalMinuteOffset;
            }

            public override Control FromControls()
            {
                // The text box is ignored. The time written is the PC's UTC clock at the moment
                // InputParams runs, not when the write is sent.
                value = DateTime.UtcNow;
                // The decimal values are cut to whole numbers before Serialize adds 125.
                LocalHourOffset = (int)Get<NumericUpDown>("numericUpDown_TimeDateCorrectionHour").Value;
                LocalMinuteOffset = (int)Get<NumericUpDown>("numericUpDown_TimeDateCorrectionMin").Value;
                return null;
            }
        }

        /// <summary>
        /// NextCalibrationDate: month, day (0.25 day per bit), year (from 1985).
        /// </summary>
        public class TnextCalibrationDate : Param
        {
            /// <summary>
            /// Today until a read replaces it.
            /// </summary>
            public DateTime value = DateTime.Today;

            public TnextCalibrationDate() : base("nextCalibrationDate", RDI.RDI_NCD) { }

            public override byte[] Serialize()
            {
                // The same day and year coding as TimeDate, with no time of day and no offsets.
                return new byte[] { (byte)value.Month, (byte)(value.Day * 4), (byte)(value.Year - 1985) };
            }

            public override void DeSerialize(byte[] Data)
            {
                value = new DateTime(Data[2] + 1985, Data[0], Data[1] / 4);
            }

            public override void ToControls()
            {
                Get<DateTimePicker>("dateTimePicker_nextCalibrationDate").Value = value;
            }

            public override Control FromControls()
            {
                // The time of day is dropped, so only the date is written.
                value = Get<DateTimePicker>("dateTimePicker_nextCalibrationDate").Value.Date;
                return null;
            }
        }

        /// <summary>
        /// RegisteringMemberState: the nation's alphabetic code, 3 ASCII characters.
        /// </summary>
        public class TvehicleRegistrationNation : Param
        {
            /// <summary>
            /// Points at an entry of Nation_Codes.Codes, or is null when the code read has no
            /// entry.
            /// </summary>
            public TNation_Code value;

            public TvehicleRegistrationNation() : base("vehicleRegistrationNation", RDI.RDI_RMS) { }

            private ComboBox Combo => Get<ComboBox>("comboBox_" + Name);

            public override byte[] Serialize()
            {
                // The alphabetic code is padded or cut to exactly 3 ASCII bytes.
                return Ascii(value.NationAlpha, 3);
            }

            public override void DeSerialize(byte[] Data)
            {
                string alpha = Encoding.ASCII.GetString(Data).Trim(' ', '\0');
                // Both sides are trimmed, so a padded "D  " from the tachograph matches an entry
                // "D".
                value = Nation_Codes.Codes.Find(x => x.NationAlpha.Trim() == alpha);
            }

            public override void ToControls()
            {
                // A null value clears the combo's selection.
                Combo.SelectedItem = value;
            }

            public override Control FromControls()
            {
                // The as-cast also turns an item of another type into null, which is reported the
                // same way as no selection.
                value = Combo.SelectedItem as TNation_Code;
                return value == null ? Combo : null;
            }
        }

        /// <summary>
        /// VehicleRegistrationNumber: code page byte and 13 characters.
        /// </summary>
        public class TVehicleRegistrationNumber : Param
        {
            public cCodeString value = new cCodeString("");

            public TVehicleRegistrationNumber() : base("VehicleRegistrationNumber", RDI.RDI_VRN) { }

            public override byte[] Serialize()
            {
                // A new cCodeString is built so the stored value stays unpadded, while the bytes
                // sent carry 13 characters and the same code page.
                return new cCodeString(value.String.PadRight(13)) { CodePage = value.CodePage }.Serialize();
            }

            public override void DeSerialize(byte[] Data)
            {
                value.DeSerialize(Data);
                value.String = value.String.Trim();
            }

            public override void ToControls()
            {
                Box.Text = value.String;
            }

            public override Control FromControls()
            {
                string text = Box.Text.Trim();
                // Unlike the plain text parameters, an empty number is refused.
                if (text.Length == 0 || text.Length > 13)
                    return Box;
                // Cyrillic letters are written in ISO-8859-5 (code page 5), Latin ones in 8859-1.
                value = new cCodeString(text) { CodePage = (byte)(text.Any(c => c > 0x7F) ? 5 : 1) };
                return null;
            }
        }

        /// <summary>
        /// CAN channel settings (FD01, FD02): enabled, speed, identifier type, TCO1 interval and
        /// TCO1 priority, a byte each, in the order of the enums in Can/Model.cs.
        /// </summary>
        public class TCAN : Param
        {
            /// <summary>
            /// Byte 0 is the enabled flag; bytes 1 to 4 are the selected indexes of the four
            /// combos.
            /// </summary>
            public byte[] value = new byte[5];
            private readonly int Channel;

            /// <summary>
            /// The channel picks both the control names ("CAN1" or "CAN2") and the identifier; any
            /// channel other than 1 uses the CAN2 identifier.
            /// </summary>
            public TCAN(int Channel) : base("CAN" + Channel, Channel == 1 ? RDI.RDI_CAN1_EFAS : RDI.RDI_CAN2_EFAS)
            {
                this.Channel = Channel;
            }

            /// <summary>
            /// The priority combo is named from the channel number, not from Name, for example
            /// comboBox_Can1Tco1Priority. A new array is built on every access, so FromControls
            /// fetches it once.
            /// </summary>
            private ComboBox[] Combos => new[]
            {
                Get<ComboBox>("comboBox_" + Name + "_can_speed"), Get<ComboBox>("comboBox_" + Name + "_Identifier_Type"),
                Get<ComboBox>("comboBox_" + Name + "_Interval_TCO1"), Get<ComboBox>("comboBox_Can" + Channel + "Tco1Priority")
            };

            public override byte[] Serialize()
            {
                return value;
            }

            public override void DeSerialize(byte[] Data)
            {
                // Any bytes after the first five are ignored.
                value = Data.Take(5).ToArray();
            }

            public override void ToControls()
            {
                Get<CheckBox>("checkBox_" + Name + "_enabled").Checked = value[0] != 0;
                // Byte i + 1 becomes the index of combo i; a value the combo does not list leaves
                // it blank.
                for (int i = 0; i < 4; i++)
                    Select(Combos[i], value[i + 1]);
            }

            public override Control FromControls()
            {
                ComboBox[] combos = Combos;
                // The first combo with no selection is reported, and the stored bytes stay as they
                // were.
                ComboBox empty = combos.FirstOrDefault(x => x.SelectedIndex < 0);
                if (empty != null)
                    return empty;
                value = new byte[5];
                // Written as 1 or 0, whatever non-zero byte was read.
                value[0] = (byte)(Get<CheckBox>("checkBox_" + Name + "_enabled").Checked ? 1 : 0);
                for (int i = 0; i < 4; i++)
                    value[i + 1] = (byte)combos[i].SelectedIndex;
                return null;
            }
        }

        /// <summary>
        /// CAN channel messages (FD08, FD09): TCO2, TCO3, TCO4 and the reserve flag, a byte each.
        /// </summary>
        public class TCAN_AE : Param
        {
            public byte[] value = new byte[4];
            private readonly string[] Boxes;

            public TCAN_AE(int Channel) : base("CAN" + Channel + "_AE", Channel == 1 ? RDI.RDI_CAN1_AE : RDI.RDI_CAN2_AE)
            {
                // The four names are built once, for example checkBox_CAN2_TCO3_enabled, and are
                // used in the same order as the bytes.
                Boxes = new[] { "TCO2_enabled", "TCO3_enabled", "TCO4_enabled", "Rez_enabled" }
                    .Select(x => "checkBox_CAN" + Channel + "_" + x).ToArray();
            }

            public override byte[] Serialize()
            {
                return value;
            }

            public override void DeSerialize(byte[] Data)
            {
                value = Data.Take(4).ToArray();
            }

            public override void ToControls()
            {
                for (int i = 0; i < 4; i++)
                    Get<CheckBox>(Boxes[i]).Checked = value[i] != 0;
            }

            public override Control FromControls()
            {
                // Cannot fail; each flag is written as 1 or 0.
                value = Boxes.Select(x => (byte)(Get<CheckBox>(x).Checked ? 1 : 0)).ToArray();
                return null;
            }
        }

        /// <summary>
        /// Speed output settings (FD05 to FD07): enabled, active level, then K in 2 bytes.
        /// </summary>
        public class TOutput : Param
        {
            public bool Enabled;
            public byte ActivLevel;
            public ushort K;

            public TOutput(string Name, ushort Id) : base(Name, Id) { }

            public override byte[] Serialize()
            {
                // Enabled, level 1 and K of 8000 give 01 01 1F 40.
                return new byte[] { (byte)(Enabled ? 1 : 0), ActivLevel, (byte)(K >> 8), (byte)K };
            }

            public override void DeSerialize(byte[] Data)
            {
                Enabled = Data[0] != 0;
                ActivLevel = Data[1];
                // K is taken from bytes 2 and 3, high byte first.
                K = (ushort)BigEndian(Data, 2, 2);
            }

            public override void ToControls()
            {
                Get<CheckBox>("checkBox_" + Name + "_Enabled").Checked = Enabled;
                Select(Get<ComboBox>("comboBox_" + Name + "_Activ_Level"), ActivLevel);
                Get<TextBox>("textBox_" + Name + "_K").Text = K.ToString();
            }

            public override Control FromControls()
            {
                ComboBox level = Get<ComboBox>("comboBox_" + Name + "_Activ_Level");
                TextBox k = Get<TextBox>("textBox_" + Name + "_K");
                // The level is checked first, so when both controls are bad only the combo turns
                // red.
                if (level.SelectedIndex < 0)
                    return level;
                // Refuses negative numbers, fractions and anything over 65535 before any field is
                // changed.
                if (!ushort.TryParse(k.Text.Trim(), out ushort value))
                    return k;
                Enabled = Get<CheckBox>("checkBox_" + Name + "_Enabled").Checked;
                ActivLevel = (byte)level.SelectedIndex;
                K = value;
                return null;
            }
        }

        /// <summary>
        /// Working time warnings (FD0B): rest warning, break warning (a byte each, from the
        /// numeric boxes) and the minimum break (index in its list).
        /// </summary>
        public class TPTO : Param
        {
            public byte[] value = new byte[3];

            public TPTO() : base("PTO", RDI.RDI_PTO) { }

            public override byte[] Serialize()
            {
                return value;
            }

            public override void DeSerialize(byte[] Data)
            {
                value = Data.Take(3).ToArray();
            }

            public override void ToControls()
            {
                NumericUpDown rest = Get<NumericUpDown>("numericUpDown_Rest_Warning");
                NumericUpDown pause = Get<NumericUpDown>("numericUpDown_Break_Warning");
                // Stored bytes are capped at each box's Maximum, so a larger byte from the
                // tachograph does not make the box throw.
                rest.Value = Math.Min(rest.Maximum, value[0]);
                pause.Value = Math.Min(pause.Maximum, value[1]);
                Select(Get<ComboBox>("comboBox_Min_Break_Value"), value[2]);
            }

            public override Control FromControls()
            {
                ComboBox minBreak = Get<ComboBox>("comboBox_Min_Break_Value");
                if (minBreak.SelectedIndex < 0)
                    return minBreak;
                // The explicit decimal-to-byte conversion drops fractions and throws
                // OverflowException outside 0 to 255, so the boxes' ranges must stay inside a
                // byte.
                value = new[]
                {
                    (byte)Get<NumericUpDown>("numericUpDown_Rest_Warning").Value,
                    (byte)Get<NumericUpDown>("numericUpDown_Break_Warning").Value, (byte)minBreak.SelectedIndex
                };
                return null;
            }
        }

        /// <summary>
        /// The VIN sent on the CAN bus (FD0C): enabled, then 17 ASCII characters.
        /// </summary>
        public class TCANvehicleIdentificationNumber : Param
        {
            public bool Enabled;
            public string value = "";

            public TCANvehicleIdentificationNumber() : base("CANvehicleIdentificationNumber", RDI.RDI_CAN_VIN) { }

            public override byte[] Serialize()
            {
                // 18 bytes: the flag, then the VIN padded or cut to 17 characters.
                return new[] { (byte)(Enabled ? 1 : 0) }.Concat(Ascii(value, 17)).ToArray();
            }

            public override void DeSerialize(byte[] Data)
            {
                Enabled = Data[0] != 0;
                // Everything after the flag byte is text, so a one-byte reply gives an empty VIN.
                value = Encoding.ASCII.GetString(Data, 1, Data.Length - 1).Trim(' ', '\0');
            }

            public override void ToControls()
            {
                Get<CheckBox>("checkBox_" + Name).Checked = Enabled;
                Box.Text = value;
            }

            public override Control FromControls()
            {
                string text = Box.Text.Trim();
                // As with the other VIN, an empty text is allowed and is written as 17 spaces; the
                // enabled flag is taken only once the text passes.
                if (text.Length > 17 || text.Any(c => c < 0x20 || c > 0x7E))
                    return Box;
                Enabled = Get<CheckBox>("checkBox_" + Name).Checked;
                value = text;
                return null;
            }
        }
    }
}
