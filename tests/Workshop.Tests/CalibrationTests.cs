/*
 * Drives the calibration screen and its protocol classes against a VirtualLine that answers as a
 * tachograph on a virtual K-line. Each test checks the controls, the rows stored in the SQLite
 * calibration database, or both. A screen is opened through Ui, either on its own (no card
 * authentication, so a write is refused) or from the main window after CardAuthTests.Authenticate.
 * Every opening starts an automatic read, and WaitForRead blocks until it ends. Write tests then
 * query CalibrationRecords and CalibrationParameters through Scalar. The later tests cover the K
 * measurement, the vehicle catalogue, shutdown on close, and the protocol's answers to silence and
 * refusals.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Workshop.Can;
using Xunit;

namespace Workshop.Tests
{
    /// <summary>
    /// The calibration screen against the tachograph stand-in on a virtual K-line.
    /// </summary>
    public class CalibrationTests
    {
        /// <summary>
        /// Opens the screen with no main window: the first argument is null and the TachoData is
        /// empty, so no card number reaches it and a write ends in "Отказано в доступе!". The
        /// isDeviceFound false case is used together with a line built without a tachograph.
        /// </summary>
        private static Ui OpenCalibration(VirtualLine line, bool isDeviceFound = true)
        {
            return new Ui(() => new FormCalibration(null, line.Settings, isDeviceFound, new FormMain.TachoData()));
        }

        /// <summary>
        /// Opens the calibration screen from an authenticated main window, once the tachograph
        /// has answered there, and waits for its automatic read.
        /// </summary>
        private static FormCalibration OpenFromMain(Ui ui)
        {
            // The calibration button is pressed only after the main window reports the card as
            // authorized.
            Ui.WaitFor(() => ((FormMain)ui.Form).isCardAuthorized);
            ui.Click("button_Calibration");
            Ui.WaitFor(() => ui.Find<FormCalibration>() != null);
            FormCalibration form = ui.Find<FormCalibration>();
            WaitForRead(ui, form);
            return form;
        }

        private static void WaitForRead(Ui ui, Form form = null)
        {
            // The read is over once the serial number served by the line, 123456, is shown and the
            // start button is enabled again.
            Ui.WaitFor(() => ui.Text("textBox_vuSerialNumber", form) == "123456" && ui.Get<Button>("button_StartCalibration", form).Enabled);
        }

        /// <summary>
        /// Runs one query on its own connection and returns the first column of the first row.
        /// System.Data.SQLite gives integer columns as long, hence the 1L and 0L expectations and
        /// the cast of MAX(Id).
        /// </summary>
        private static object Scalar(string query)
        {
            new CalibrationDatabase();
            // The database file under the application's base directory, so queries see the rows
            // the screen has just stored.
            string db = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DB", "CalibrationDB.db");
            using (var conn = new SQLiteConnection($"Data Source={db};Version=3;"))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand(query, conn))
                    return cmd.ExecuteScalar();
            }
        }

        [Fact]
        public void Read_ShowsEveryParameterInItsControl()
        {
            using (var line = new VirtualLine())
            using (var ui = OpenCalibration(line))
            {
                // Each expected value is what the line serves, as the screen formats it: dates as
                // dd.MM.yyyy, the high-resolution odometer with two decimals, and the nation as a
                // three-letter code.
                WaitForRead(ui);
                Assert.Equal("STUB TACHOGRAPHS", ui.Text("textBox_vuManufacturerName"));
                Assert.Equal("15.03.2024", ui.Text("textBox_vuManufacturingDate"));
                Assert.Equal("HW-00000001", ui.Text("textBox_vuPartNumber"));
                Assert.Equal("10.01.2025", ui.Text("textBox_VerifyDate"));
                Assert.Equal("10:00:00 13/12/2026", ui.Text("textBox_TimeDate"));
                Assert.Equal(3, ui.Get<NumericUpDown>("numericUpDown_TimeDateCorrectionHour").Value);
                Assert.Equal("123456.78", ui.Text("textBox_HighResOdometer"));
                Assert.Equal("8000", ui.Text("textBox_kConstantOfRecordingEquipment"));
                Assert.Equal("3250", ui.Text("textBox_lTyreCircumference"));
                Assert.Equal("90", ui.Text("textBox_SpeedAuthorised"));
                Assert.Equal("315/70 R22.5", ui.Text("textBox_tyreSize"));
                Assert.Equal("RUS", ui.Text("comboBox_vehicleRegistrationNation"));
                Assert.Equal("A123BC77", ui.Text("textBox_VehicleRegistrationNumber"));
                Assert.Equal("XTA21099000000001", ui.Text("textBox_vehicleIdentificationNumber"));
                // Only the date part is compared, so the picker's time of day does not matter.
                Assert.Equal(new DateTime(2028, 12, 13), ui.Get<DateTimePicker>("dateTimePicker_nextCalibrationDate").Value.Date);
                Assert.True(ui.Get<CheckBox>("checkBox_CAN1_enabled").Checked);
                Assert.Equal("250", ui.Text("comboBox_CAN1_can_speed"));
                Assert.Equal("3", ui.Text("comboBox_Can1Tco1Priority"));
                Assert.True(ui.Get<CheckBox>("checkBox_CAN1_TCO2_enabled").Checked);
                Assert.Equal("Высокий", ui.Text("comboBox_B6_Activ_Level"));
                Assert.Equal("4000", ui.Text("textBox_D6_K"));
                Assert.Equal(15, ui.Get<NumericUpDown>("numericUpDown_Rest_Warning").Value);
                Assert.Equal("30 мин", ui.Text("comboBox_Min_Break_Value"));
                Assert.False(ui.Get<TextBox>("textBox_CANvehicleIdentificationNumber").Enabled);
            }
        }

        [Fact]
        public void Read_ThroughTheGarlavikAdapter()
        {
            // The same read with the line set up for the Garlavik adapter; only the adapter's last
            // reply code is checked.
            using (var line = new VirtualLine(useGarlavik: true))
            using (var ui = OpenCalibration(line))
            {
                WaitForRead(ui);
                // The adapter's last answer was the one to StartCalibr (0x01 | 0x80).
                Assert.Equal(0x81, ((FormCalibration)ui.Form).Calibration.Garlavik.Protocol.Rx.Cod);
            }
        }

        [Fact]
        public void Write_AfterCardAuthentication_ReachesTheTachographAndTheHistory()
        {
            using (var line = new VirtualLine())
            using (var ui = CardAuthTests.Authenticate())
            {
                FormCalibration form = OpenFromMain(ui);
                // The card number from the authentication in the main window is carried into the
                // calibration screen.
                Assert.Equal(CardAuthTests.CardNumber, ui.Text("textBox_Driver1Identification", form));
                TextBox vrn = ui.Get<TextBox>("textBox_VehicleRegistrationNumber", form);
                // ui.Do sets the text on the control's thread; the write button is then waited for
                // before it is clicked.
                ui.Do(vrn, () => vrn.Text = "K555KK77");
                Ui.WaitFor(() => ui.Get<Button>("button_WriteCalibration", form).Enabled);
                ui.Click("button_WriteCalibration", form);
                Ui.WaitFor(() => ui.HasMessage("Настройка тахографа успешно завершена!"));

                // The newest record is the one this write stored; MAX(Id) comes back as long.
                long id = (long)Scalar("SELECT MAX(Id) FROM CalibrationRecords");
                Assert.Equal(1L, Scalar($"SELECT IsSuccess FROM CalibrationRecords WHERE Id = {id}"));
                // The Vin column holds 123456, the same value the screen shows as the tachograph's
                // serial number.
                Assert.Equal("123456", Scalar($"SELECT Vin FROM CalibrationRecords WHERE Id = {id}"));
                Assert.Equal(CardAuthTests.CardNumber, Scalar($"SELECT MasterCardNumber FROM CalibrationRecords WHERE Id = {id}"));
                // SkziNumber holds the NKM key obtained during authentication in the main window.
                Assert.Equal(CardAuthTests.NkmKey, Scalar($"SELECT SkziNumber FROM CalibrationRecords WHERE Id = {id}"));
                // The stored value is the written bytes in hex: a leading 01, then 4B 35 35 35 4B
                // 4B 37 37, the ASCII codes of K555KK77. StartsWith leaves any bytes after them
                // unchecked.
                Assert.StartsWith("014B3535354B4B3737", (string)Scalar($"SELECT Value FROM CalibrationParameters WHERE CalibrationId = {id} AND Name = 'VehicleRegistrationNumber'"));
                // Each parameter is stored once: the written ones, then the read-only ones.
                Assert.Equal(0L, Scalar($"SELECT COUNT(*) - COUNT(DISTINCT Name) FROM CalibrationParameters WHERE CalibrationId = {id}"));

                // A new read shows what the tachograph keeps.
                ui.Do(vrn, () => vrn.Text = "");
                // The read is restarted on the emptied box, so the wait below passes only if the
                // read fills the box with the value written before.
                ui.Click("button_StartCalibration", form);
                Ui.WaitFor(() => ui.Text("textBox_VehicleRegistrationNumber", form) == "K555KK77");
                // The write ended the keep-alive thread; the new session has one again.
                Assert.True(form.TaskTesterPresent.IsAlive);
                // The form is closed on its own thread, and the test waits until it is gone before
                // the using blocks dispose the Ui and the line.
                ui.Do(form, form.Close);
                Ui.WaitFor(() => ui.Find<FormCalibration>() == null);
            }
        }

        [Fact]
        public void Write_WithABadField_MarksItRedAndSendsNothing()
        {
            using (var line = new VirtualLine())
            using (var ui = OpenCalibration(line))
            {
                WaitForRead(ui);
                TextBox k = ui.Get<TextBox>("textBox_kConstantOfRecordingEquipment");
                // "80x0" is not a number, so this is the field the write must reject.
                ui.Do(k, () => k.Text = "80x0");
                Ui.WaitFor(() => ui.Get<Button>("button_WriteCalibration").Enabled);
                // The record count before the click; an equal count afterwards means the rejected
                // write stored no record at all, unlike the refused write in the next test.
                object before = Scalar("SELECT COUNT(*) FROM CalibrationRecords");
                ui.Click("button_WriteCalibration");
                Ui.WaitFor(() => ui.HasMessage("Исправьте отмеченые красным параметры!"));
                Assert.Equal(System.Drawing.Color.Red, k.BackColor);
                // A valid field keeps its normal colour, so only the bad field is marked.
                Assert.Equal(System.Drawing.SystemColors.Window, ui.Get<TextBox>("textBox_lTyreCircumference").BackColor);
                Assert.Equal(before, Scalar("SELECT COUNT(*) FROM CalibrationRecords"));
            }
        }

        [Fact]
        public void Write_WithoutCardAuthentication_IsDeniedAndRecorded()
        {
            using (var line = new VirtualLine())
            using (var ui = OpenCalibration(line))
            {
                WaitForRead(ui);
                Ui.WaitFor(() => ui.Get<Button>("button_WriteCalibration").Enabled);
                ui.Click("button_WriteCalibration");
                Ui.WaitFor(() => ui.HasMessage("Отказано в доступе!"));
                long id = (long)Scalar("SELECT MAX(Id) FROM CalibrationRecords");
                // A refused write still stores a record, with IsSuccess 0, the refusal text and no
                // parameters.
                Assert.Equal(0L, Scalar($"SELECT IsSuccess FROM CalibrationRecords WHERE Id = {id}"));
                Assert.Equal("Отказано в доступе", Scalar($"SELECT ResultMessage FROM CalibrationRecords WHERE Id = {id}"));
                Assert.Equal(0L, Scalar($"SELECT COUNT(*) FROM CalibrationParameters WHERE CalibrationId = {id}"));
            }
        }

        [Fact]
        public void KMeasurement_WritesKAndW()
        {
            using (var line = new VirtualLine())
            using (var ui = CardAuthTests.Authenticate())
            {
                FormCalibration form = OpenFromMain(ui);
                Ui.WaitFor(() => ui.Get<Button>("button_K", form).Enabled);
                ui.Click("button_K", form);
                // FormK is used only after the protocol status shows the ECU adjustment session.
                Ui.WaitFor(() => ui.Find<FormK>() != null && form.Calibration.Protocol.Status.DiagnosticSession == cCalibration.cProtocol.eDiagnosticSession.ECUAdjustmentSession);
                FormK formK = ui.Find<FormK>();
                TextBox distance = ui.Get<TextBox>("textBox_Distance", formK);
                // The distance of 20 is the divisor of the expected K computed below.
                ui.Do(distance, () => distance.Text = "20");
                ui.Click("button_Start", formK);
                // Impulses are counted for about 1.5 seconds between start and stop, for which 100
                // to 300 are accepted.
                System.Threading.Thread.Sleep(1500);
                ui.Click("button_Stop", formK);
                Ui.WaitFor(() => ui.Text("textBox_Impulses", formK) != "");
                uint impulses = uint.Parse(ui.Text("textBox_Impulses", formK));
                Assert.InRange(impulses, 100u, 300u);
                // K = impulses * 1000 / 20 = impulses * 50, which is always whole, so rounding
                // changes nothing; for example, 150 impulses give "7500".
                string k = Math.Round(impulses * 1000 / 20.0).ToString();
                Ui.WaitFor(() => ui.Text("textBox_kConstantOfRecordingEquipment", form) == k);
                // W is filled with the same value as K.
                Assert.Equal(k, ui.Text("textBox_wVehicleCharacteristicConstant", form));
                // No message box was raised during the measurement.
                Assert.Empty(ui.Messages);
                ui.Click("button_Close", formK);
                ui.Do(form, form.Close);
                Ui.WaitFor(() => ui.Find<FormCalibration>() == null);
            }
        }

        [Fact]
        public void Catalogue_SetsTheCanFieldsAndThePulsesChoice()
        {
            // The test needs a maker with both kinds of model: one with several primary-shaft
            // ratios, which makes the pulses field a combo box, and one with a single ratio, which
            // makes it a text box.
            Manufacturer maker = VehicleData.GetManufacturers().First(x => x.Models.Any(m => m.SpeedRatioPrimaryShaft.Length > 1)
                && x.Models.Any(m => m.SpeedRatioPrimaryShaft.Length == 1));
            Model several = maker.Models.First(m => m.SpeedRatioPrimaryShaft.Length > 1);
            Model single = maker.Models.First(m => m.SpeedRatioPrimaryShaft.Length == 1);
            // The catalogue needs no tachograph: the line has none, and the screen is told that
            // none was found.
            using (var line = new VirtualLine(withVu: false))
            {
                // The pulses choice comes back when the screen is opened a second time.
                for (int opening = 0; opening < 2; opening++)
                {
                    using (var ui = OpenCalibration(line, false))
                    {
                        ComboBox makers = ui.Get<ComboBox>("comboManufacturer");
                        ComboBox models = ui.Get<ComboBox>("comboModel");
                        // The +1 skips the first item of each combo box, which comes before the
                        // catalogue's entries.
                        ui.Do(makers, () => makers.SelectedIndex = VehicleData.GetManufacturers().FindIndex(x => x.Id == maker.Id) + 1);
                        ui.Do(models, () => models.SelectedIndex = maker.Models.IndexOf(several) + 1);

                        // The CAN combos are set by index: each index equals the model's enum
                        // value, and for the priority it equals the number itself.
                        Assert.Equal((int)several.CanSpeed, ui.Get<ComboBox>("comboBox_CAN1_can_speed").SelectedIndex);
                        Assert.Equal((int)several.Protocol, ui.Get<ComboBox>("comboBox_CAN1_Identifier_Type").SelectedIndex);
                        Assert.Equal((int)several.TCO1period, ui.Get<ComboBox>("comboBox_CAN1_Interval_TCO1").SelectedIndex);
                        Assert.Equal(several.TCO1priority, ui.Get<ComboBox>("comboBox_Can1Tco1Priority").SelectedIndex);
                        // isComboBoxMode is static, so it outlives each form; with several ratios,
                        // the first ratio is the one shown.
                        Assert.True(FormCalibration.isComboBoxMode);
                        Assert.Equal(several.SpeedRatioPrimaryShaft[0].ToString(), ui.Text("comboBox_PulsesPerRevolutionOfOutputShaft"));
                        if (opening == 1)
                        {
                            // Only on the second opening, after the several-ratio model has been
                            // chosen again, is the switch to a single-ratio model checked.
                            ui.Do(models, () => models.SelectedIndex = maker.Models.IndexOf(single) + 1);
                            Assert.False(FormCalibration.isComboBoxMode);
                            Assert.Equal(single.SpeedRatioPrimaryShaft[0].ToString(), ui.Text("textBox_PulsesPerRevolutionOfOutputShaft"));
                        }
                    }
                }
            }
        }

        [Fact]
        public void Closing_StopsTheCommunication()
        {
            using (var line = new VirtualLine())
            {
                FormCalibration form;
                // Disposing the Ui closes the form, after which the port must be closed, the
                // status back at StopCommunication and the keep-alive thread ended.
                using (var ui = OpenCalibration(line))
                {
                    WaitForRead(ui);
                    form = (FormCalibration)ui.Form;
                    Assert.True(form.Calibration.Protocol.Port.IsOpen);
                }
                Assert.True(form.IsDisposed);
                Assert.False(form.Calibration.Protocol.Port.IsOpen);
                Assert.Equal(cCalibration.cProtocol.eStartCommunication.StopCommunication, form.Calibration.Protocol.Status.StartCommunication);
                Assert.False(form.TaskTesterPresent.IsAlive);
            }
            // The keep-alive has already ended on a failed send (the port went away) when the
            // screen is closed.
            using (var line = new VirtualLine())
            using (var ui = OpenCalibration(line))
            {
                WaitForRead(ui);
                var form = (FormCalibration)ui.Form;
                // The port is closed while holding cCalibration.cProtocol.locker, so nothing else
                // that takes that lock runs at the same time.
                lock (cCalibration.cProtocol.locker)
                    form.Calibration.Protocol.Port.Close();
                // The next keep-alive send fails on the closed port, so the screen shows the
                // no-answer message and the thread ends.
                Ui.WaitFor(() => ui.HasMessage("Тахограф не отвечает!") && !form.TaskTesterPresent.IsAlive);
                // BeginInvoke queues the close on the form's thread without waiting; the wait
                // below covers the disposal.
                form.BeginInvoke((Action)form.Close);
                Ui.WaitFor(() => form.IsDisposed);
            }
        }

        [Fact]
        public void Protocol_TimeoutAndNegativeReplies()
        {
            using (var line = new VirtualLine(withVu: false))
            {
                // With no tachograph on the line, the start returns UInt32.MaxValue and the status
                // stays at StopCommunication.
                var silent = new cCalibration(line.Settings);
                Assert.Equal(UInt32.MaxValue, silent.Protocol.OpenPortAndStartCommunication());
                Assert.Equal(cCalibration.cProtocol.eStartCommunication.StopCommunication, silent.Protocol.Status.StartCommunication);
                silent.Protocol.SendStopCommunication();
            }
            // The line is built with dropLine for entries starting with FD0C, and the
            // CANvehicleIdentificationNumber read below is then refused.
            using (var line = new VirtualLine(dropLine: x => x.StartsWith("FD0C")))
            {
                var calibration = new cCalibration(line.Settings);
                Assert.Equal(0u, calibration.Protocol.OpenPortAndStartCommunication());
                // A standard diagnostic session is opened before single parameters are read.
                Assert.Equal(0u, calibration.StartStandartDiagnosticSession());
                // An identifier refused as out of range is unsupported, not an error, and is
                // then left out of the write.
                cVuCalibrationRecord.Param canVin = calibration.Read.Params.Find(x => x.Name == "CANvehicleIdentificationNumber");
                Assert.Equal(0u, calibration.Read.tRead(canVin));
                Assert.False(canVin.Support);
                Assert.Equal(0u, calibration.Write.tWrite(canVin));
                // Any other refusal is the negative reply code.
                Assert.Equal((uint)C.NR, calibration.SecurityAccessRequestSeed());
                // A TextBox on no form is enough as the target here.
                Assert.Equal((uint)C.NR, calibration.StopCountImpulses(new TextBox()));
                calibration.Protocol.SendStopCommunication();
            }
        }
    }
}
