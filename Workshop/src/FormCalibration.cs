/*
 * Drives a tachograph calibration session from a WinForms dialog. Worker threads read the unit's
 * calibration parameters, write edited ones back and keep the diagnostic session alive, while a UI
 * timer turns their results into control state. The read worker opens communication (directly or
 * through the Garlavik adapter), starts a standard diagnostic session, reads each parameter and
 * raises GUIRefresh. timer1_Tick sees that flag, fills the controls through OutputParams and
 * enables the write and K buttons once a diagnostic session is active. Writing goes through the
 * programming session, security access and per-parameter writes, and every outcome is logged to
 * CalibrationDatabase, while closing the form stops the workers and sends stop communication
 * before the close really completes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Data.SQLite;
using System.Drawing;
using Workshop.Can;

namespace Workshop
{
    public partial class FormCalibration : DevExpress.XtraEditors.XtraForm
    {
        public static bool Close_Calibration = false;
        FormMain parent;
        /// <summary>
        /// Static, so every instance shares the settings passed to the most recent constructor; the
        /// read, write and load code all take workshop data and adapter choice from here.
        /// </summary>
        public static cSettings settings;

        /// <summary>
        /// Replaced by the constructor's argument; supplies the master card and SKZI numbers that
        /// timer1_Tick shows on each tick and that a successful write stores in the database.
        /// </summary>
        private FormMain.TachoData _tachoData = new FormMain.TachoData();
        private VehicleDatabase vehicleDb = new VehicleDatabase(null);
        FormK FormK;
        /// <summary>
        /// When true, FormCalibration_Load starts the first read at once instead of waiting for the
        /// start button.
        /// </summary>
        private bool _isDeviceFound = false;

        // Holds the list of vehicle manufacturers
        List<Manufacturer> manufacturers;
        // Tracks the currently selected manufacturer in the UI
        Manufacturer selectedManufacturer;

        /// <summary>
        /// Holds whichever worker was started last (read, write or stop); the close handler aborts
        /// it through this reference, so starting a new worker replaces the handle to the previous
        /// one.
        /// </summary>
        public Thread TaskCalibration;
        /// <summary>
        /// Keep-alive thread; FormClosing also uses a non-null value here as a sign that a session
        /// may be open.
        /// </summary>
        public Thread TaskTesterPresent;
        public Thread TaskK;
        /// <summary>
        /// Passed to Calibration.StopCountImpulses when impulse counting is stopped.
        /// </summary>
        public TextBox textBox_Impulses;
        /// <summary>
        /// Set only by ProcessStopCalibration just before it closes the form, so the second pass
        /// through FormClosing lets the close go ahead.
        /// </summary>
        private bool isDataSaved = false;

        public cLog Log;
        public cProtocolCalibrationFile print;
        /// <summary>
        /// Cross-thread flag: workers set it, timer1_Tick clears it and then updates buttons and
        /// fields, so control changes are made on the UI thread.
        /// </summary>
        public bool GUIRefresh = false;
        /// <summary>
        /// Shared by every worker and handler in this form; protocol status, read and write
        /// parameter lists and the read data all live in it.
        /// </summary>
        public cCalibration Calibration;
        public static ComboBox comboBox_PulsesPerRevolutionOfOutputShaft;
        public static bool isComboBoxMode;

        private System.ComponentModel.IContainer components;
        private Button button_StartCalibration;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private GroupBox groupBox_Tacho;
        private Label label_VerifyDate;
        private TextBox textBox_VerifyDate;
        private Button button_WriteCalibration;
        private System.Windows.Forms.Timer timer1;
        private Label label__vuManufacturingDate;
        private TextBox textBox_vuManufacturingDate;
        private Label label_vuPartNumber;
        private TextBox textBox_vuPartNumber;
        private Label label_vuManufacturerName;
        private TextBox textBox_vuManufacturerName;
        private Label label_vuSerialNumber;
        private TextBox textBox_vuSerialNumber;
        private TabControl tabControl1;
        private TabPage tabPage_Tacho;
        private TabPage tabPage_CAN;
        private GroupBox groupBox_CAN2;
        private CheckBox checkBox_CAN2_enabled;
        private Label label_CAN2_can_speed;
        private ComboBox comboBox_CAN2_can_speed;
        private Label label_CAN2_Identifier_Type;
        private ComboBox comboBox_CAN2_Identifier_Type;
        private GroupBox groupBox_CAN1;
        private CheckBox checkBox_CAN1_enabled;
        private Label label_CAN1_can_speed;
        private ComboBox comboBox_CAN1_can_speed;
        private Label label_CAN1_Identifier_Type;
        private ComboBox comboBox_CAN1_Identifier_Type;
        private Label label_CAN1_Interval_TCO1;
        private ComboBox comboBox_CAN1_Interval_TCO1;
        private TabPage tabPage_SpeedOutputs;
        private GroupBox groupBox_B6;
        private CheckBox checkBox_B6_Enabled;
        private Label label_B6_Activ_Level;
        private ComboBox comboBox_B6_Activ_Level;
        private Label label_B6_K;
        private TextBox textBox_B6_K;
        private GroupBox groupBox_D6;
        private TextBox textBox_D6_K;
        private CheckBox checkBox_D6_Enabled;
        private Label label_D6_Activ_Level;
        private ComboBox comboBox_D6_Activ_Level;
        private Label label_D6_K;
        private GroupBox groupBox_B7;
        private TextBox textBox_B7_K;
        private CheckBox checkBox_B7_Enabled;
        private Label label_B7_Activ_Level;
        private ComboBox comboBox_B7_Activ_Level;
        private Label label_B7_K;
        private Label label_PulsesPerRevolutionOfOutputShaft;
        private TextBox textBox_PulsesPerRevolutionOfOutputShaft;
        private Label label_tyreSize;
        private TextBox textBox_tyreSize;
        private Label label_lTyreCircumference;
        private TextBox textBox_lTyreCircumference;
        private Label label_SpeedAuthorised;
        private TextBox textBox_SpeedAuthorised;
        private Label label_wVehicleCharacteristicConstant;
        private TextBox textBox_wVehicleCharacteristicConstant;
        private ComboBox comboBox_vehicleRegistrationNation;
        private Label label_VehicleRegistrationNumber;
        private TextBox textBox_VehicleRegistrationNumber;
        private Label label_vehicleIdentificationNumber;
        private TextBox textBox_vehicleIdentificationNumber;
        private Label label_HighResOdometer;
        private TextBox textBox_HighResOdometer;
        private Label label_vehicleRegistrationNation;
        private Label label_kConstantOfRecordingEquipment;
        private GroupBox groupBox_CANvehicleIdentificationNumber;
        private Label label_CANvehicleIdentificationNumber;
        private TextBox textBox_CANvehicleIdentificationNumber;
        private CheckBox checkBox_CANvehicleIdentificationNumber;
        private TabPage tabPage_PTO;
        private GroupBox groupBox_PTO;
        private NumericUpDown numericUpDown_Rest_Warning;
        private Label label_Rest_Warning;
        private NumericUpDown numericUpDown_Break_Warning;
        private Label label_Min_Break_Value;
        private ComboBox comboBox_Min_Break_Value;
        private Label label_Break_Warning;
        private GroupBox groupBox1;
        private Label label_nextCalibrationDate;
        private DateTimePicker dateTimePicker_nextCalibrationDate;
        private Label label1;
        private TextBox textBox2;
        private Label label2;
        private TextBox textBox_SystemSupplierECUSoftwareVersionNumber;
        private Label label_TimeDate;
        private NumericUpDown numericUpDown_TimeDateCorrectionMin;
        private NumericUpDown numericUpDown_TimeDateCorrectionHour;
        private TextBox textBox_TimeDate;
        private TextBox textBox_TimeDate_PC;
        private Label label_TimeDate_PC;
        private Label label3;
        private TextBox textBox_Driver1Identification;
        private Label label_Driver1Identification;
        private Label label_Warning;
        private Button button_K;
        public TextBox textBox_kConstantOfRecordingEquipment;
        private CheckBox checkBox_CAN2_TCO4_enabled;
        private CheckBox checkBox_CAN2_TCO3_enabled;
        private CheckBox checkBox_CAN2_TCO2_enabled;
        private Label label4;
        private ComboBox comboBox_CAN2_Interval_TCO1;
        private CheckBox checkBox_CAN1_TCO4_enabled;
        private CheckBox checkBox_CAN1_TCO3_enabled;
        private CheckBox checkBox_CAN1_TCO2_enabled;
        private Label label_WorkshopCodeFBU;
        private TextBox textBox_WorkshopCodeFBU;
        private Label label5;
        private TextBox textBox_vuApprovalNumber;
        public CheckBox checkBox_CAN1_Rez_enabled;
        public CheckBox checkBox_CAN2_Rez_enabled;
        private Button button2;
        private Label label6;
        private TextBox textBox_SSECUHWVN;
        private TableLayoutPanel tableLayoutPanel7;
        private TableLayoutPanel tableLayoutPanel8;
        private TableLayoutPanel tableLayoutPanel6;
        private TableLayoutPanel tableLayoutPanel4;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel5;
        private TableLayoutPanel tableLayoutPanel10;
        private TableLayoutPanel tableLayoutPanel14;
        private TableLayoutPanel tableLayoutPanel12;
        private TableLayoutPanel tableLayoutPanel13;
        private TableLayoutPanel tableLayoutPanel11;
        private TableLayoutPanel tableLayoutPanel19;
        private TableLayoutPanel tableLayoutPanel15;
        private TableLayoutPanel tableLayoutPanel16;
        private TableLayoutPanel tableLayoutPanel18;
        private TableLayoutPanel tableLayoutPanel17;
        private TableLayoutPanel tableLayoutPanel26;
        private TableLayoutPanel tableLayoutPanel21;
        private TableLayoutPanel tableLayoutPanel20;
        private TableLayoutPanel tableLayoutPanel22;
        private TableLayoutPanel tableLayoutPanel24;
        private TableLayoutPanel tableLayoutPanel23;
        private TableLayoutPanel tableLayoutPanel25;
        private TableLayoutPanel tableLayoutPanel28;
        private TableLayoutPanel tableLayoutPanel27;
        private GroupBox groupBox2;
        private TableLayoutPanel tableLayoutPanel29;
        private Label label7;
        private ComboBox comboManufacturer;
        private ComboBox comboModel;
        private Label label8;
        private TableLayoutPanel tableLayoutPanel30;
        private TableLayoutPanel tableLayoutPanel31;
        private TableLayoutPanel tableLayoutPanel2;
        private TableLayoutPanel tableLayoutPanel33;
        private TableLayoutPanel tableLayoutPanel32;
        private ComboBox comboBox_Can1Tco1Priority;
        private Label label10;
        private ComboBox comboBox_Can2Tco1Priority;
        private Label label11;
        private TableLayoutPanel tableLayoutPanel3;
        private TextBox textBox_SKZI;
        private Label label9;



        /// <summary>
        /// Stores the caller's form, settings, device flag and tacho data; no communication starts
        /// here, that waits for the Load handler or the start button.
        /// </summary>
        public FormCalibration(FormMain formMain, cSettings Settings, bool isDeviceFound, FormMain.TachoData TachoData)
        {
            InitializeComponent();

            this.parent = formMain;
            FormCalibration.settings = Settings;
            this._isDeviceFound = isDeviceFound;
            this._tachoData = TachoData;

            // Each form gets its own cCalibration instance, which all threads started by this form
            // then share.
            Calibration = new cCalibration();
        }






        /// <summary>
        /// Runs on TaskK while FormK is shown; on success it only raises GUIRefresh, so the timer
        /// re-checks the diagnostic session and enables the buttons on the UI thread.
        /// </summary>
        private void ProcessStartECUProgrammingDiagnosticSession()
        {
            uint iRes;
            iRes = Calibration.StartECUAdjustmentDiagnosticSession();
            if (iRes == 0)
            {
                GUIRefresh = true;
            }
            else
            {
                MessageBox.Show("Отказ в переключении в режим настройки !");
            }
        }
        /// <summary>
        /// Public entry for starting impulse counting; security access must be granted first, and
        /// counting starts only when the seed request returns 0.
        /// </summary>
        public void ProcessStartCountImpulses()
        {
            uint iRes;
            iRes = Calibration.SecurityAccessRequestSeed();
            // C.NR means access was refused and gets its own message. Any other non-zero result,
            // or a failure to start counting, ends in the generic "start of impulse counting
            // refused" message.
            if (iRes == C.NR)
            {
                MessageBox.Show("Отказано в доступе!");
                return;
            } 
            else if (iRes == 0)
            {
                iRes = Calibration.StartCountImpulses();
                if (iRes == 0)
                {
                    return;
                }
            }
            MessageBox.Show("Отказ в старте подсчета импульсов !");
        }
        /// <summary>
        /// The counted result is handed to StopCountImpulses through textBox_Impulses; any non-zero
        /// return shows the stop-refused message.
        /// </summary>
        public void ProcessStopCountImpulses()
        {
            uint iRes;
            iRes = Calibration.StopCountImpulses(textBox_Impulses);
            if (iRes == 0)
            {
                return;
            }
            MessageBox.Show("Отказ в остановке подсчета импульсов !");
        }
        /// <summary>
        /// Runs on TaskCalibration. Communication is opened only when the protocol status says it
        /// is stopped, so a repeat read in a live session goes straight to the standard diagnostic
        /// session. Success leaves the session open and sets Data.readed and GUIRefresh; a later
        /// failure aborts the keep-alive thread, stops communication and shows the not-responding
        /// message.
        /// </summary>
        private void ProcessReadCalibration()
        {
            cHiPerfTimer cTimer = new cHiPerfTimer();
            bool isError = false;

            // A new cLog is created on each read, bound to the form's status strip label.
            Log = new cLog(null, statusStrip1, toolStripStatusLabel1, settings);
            cLog.ToFile(true, true, true, "");
            if (Calibration.Protocol.Status.StartCommunication == cCalibration.cProtocol.eStartCommunication.StopCommunication)
            {
                if (settings.UseGarlavik)
                {
                    // Garlavik path: the adapter must be found and switched to K-line before the
                    // start command is sent. If either step returns non-zero, isError skips the
                    // session and falls through to stop communication and the "not responding"
                    // message.
                    if ((Calibration.Garlavik.Protocol.FindGarlavik() == 0) &&
                        (Calibration.Garlavik.Protocol.SendSetKLine() == 0))
                    {
                        Calibration.Garlavik.Protocol.SendStartCalibr();
                        // The timer starts right after the start command, so the wait below counts
                        // from that command and includes the time spent closing the adapter port
                        // and reopening the protocol port.
                        cTimer.Start();
                        Calibration.Garlavik.Protocol.Port.Close();
                        Calibration.Protocol.Port.Resetting();
                        Calibration.Protocol.Port.Open();
                        // Busy-waits, yielding the time slice with Sleep(0), until cTimer.Time()
                        // reaches 349; the SE5000 start is sent only after that.
                        while (cTimer.Time() < 349)
                        {
                            Thread.Sleep(0);
                        }
                        // A non-zero result returns at once, before the standard diagnostic
                        // session is attempted.
                        if (Calibration.Protocol.OpenPortAndStartCommunicationSE5000() != 0)
                        {
                            return;
                        }
                    }
                    else
                    {
                        isError = true;
                    }
                }
                else
                {
                    // Path without the adapter; a non-zero result here also returns at once with
                    // no message.
                    if (Calibration.Protocol.OpenPortAndStartCommunication() != 0)
                    {
                        return;
                    }
                }
            }
            if (!isError)
            {
                Thread.Sleep(70);
                if (Calibration.StartStandartDiagnosticSession() == 0)
                {
                    // Parameters are read one at a time in list order with 25 ms between requests;
                    // the first non-zero tRead result stops the loop, and a partly read list is
                    // not marked as read.
                    foreach (cVuCalibrationRecord.Param param in Calibration.Read.Params)
                    {
                        Thread.Sleep(25);
                        if (Calibration.Read.tRead(param) != 0)
                        {
                            isError = true;
                            break;
                        }
                    }
                    if (!isError)
                    {
                        // readed is what timer1_Tick checks before copying values into the
                        // controls with OutputParams and re-enabling the start button.
                        Calibration.Data.readed = true;
                        GUIRefresh = true;
                        return;
                    }
                }
            }
            // Abort is issued while holding cCalibration.cProtocol.locker, the same lock
            // FormClosing and the write path take; here the thread is not waited for before stop
            // communication is sent.
            if (TaskTesterPresent != null)
            {
                lock (cCalibration.cProtocol.locker)
                {
                    TaskTesterPresent.Abort();
                }
            }
            Calibration.Protocol.SendStopCommunication();
            MessageBox.Show("Тахограф не отвечает!");
        }
        /// <summary>
        /// Runs on TaskCalibration once the write button's InputParams check has passed. A
        /// CalibrationDatabase record is opened first, then the tachograph goes through programming
        /// session, security access and parameter writes in that order, and each outcome finishes
        /// the record with success or a failure text.
        /// </summary>
        private void ProcessWriteCalibration()
        {
            Log = new cLog(null, statusStrip1, toolStripStatusLabel1, settings);
            uint iRes;
            var calibrationDb = new CalibrationDatabase();
            // Stays -1 until the record exists; the catch block uses calibrationId > 0 to decide
            // whether there is a record to mark as failed.
            int calibrationId = -1;

            try
            {
                // Get VIN and Workshop Code for logging
                string calibratedVin = "";
                // The value logged as the VIN is taken from the read vuSerialNumber parameter; if
                // that entry is missing or of another type the empty string is kept.
                var vinParam = Calibration.Read.Params.Find(x => x.Name == "vuSerialNumber") as cVuCalibrationRecord.TvuSerialNumber;
                if (vinParam != null) calibratedVin = vinParam.value;

                int workshopCode = 0;
                // Workshop code comes from the write list, so it is the value about to be written;
                // it stays 0 if the entry is absent.
                var fbuParam = Calibration.Write.Params.Find(x => x.Name == "WorkshopCodeFBU") as cVuCalibrationRecord.TWorkshopCodeFBU;
                if (fbuParam != null) workshopCode = fbuParam.WorkshopCodeFBU;

                // Initialize DB Record
                calibrationId = calibrationDb.StartCalibrationRecord(
                    calibratedVin,
                    workshopCode,
                    cVuCalibrationRecord.eCalibrationPurpose.eCP_PERIODIC_INSPECTION,
                    settings.WorkshopName,
                    settings.WorkshopStreet + ", " + settings.WorkshopCity + ", " + settings.WorkshopPost,
                    0
                );

                // A non-positive id ends the method before any tachograph command is sent, so the
                // unit's session is left as it was.
                if (calibrationId <= 0)
                {
                    MessageBox.Show("Ошибка инициализации записи в базу данных!", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Each outcome is recorded: C.NR finishes the record as denied and returns without
                // stopping communication. Any other non-zero code finishes it as failed and falls
                // through to stop communication and the "not responding" message.
                iRes = Calibration.StartECUProgrammingDiagnosticSession();
                if (iRes == C.NR)
                {
                    calibrationDb.FinishCalibrationRecord(calibrationId, false, "Отказано в доступе");
                    MessageBox.Show("Отказано в доступе!");
                    return;
                }
                else if (iRes != 0)
                {
                    calibrationDb.FinishCalibrationRecord(calibrationId, false, $"Ошибка сессии: {iRes}");
                }
                else
                {
                    GUIRefresh = true;
                    // The seed request comes after the programming session; only a 0 result lets
                    // the writes begin.
                    iRes = Calibration.SecurityAccessRequestSeed();
                    if (iRes == C.NR)
                    {
                        calibrationDb.FinishCalibrationRecord(calibrationId, false, "Отказано в доступе");
                        MessageBox.Show("Отказано в доступе!");
                        return;
                    }
                    else if (iRes != 0)
                    {
                        calibrationDb.FinishCalibrationRecord(calibrationId, false, $"Ошибка доступа: {iRes}");
                    }
                    else
                    {
                        bool writeFailed = false;

                        // Write Parameters
                        foreach (var param in Calibration.Write.Params)
                        {
                            Thread.Sleep(25);
                            iRes = Calibration.Write.tWrite(param);
                            if (iRes != 0)
                            {
                                calibrationDb.FinishCalibrationRecord(calibrationId, false, $"Ошибка записи параметра {param.Name}: {iRes}");
                                writeFailed = true;
                                break;
                            }
                            else
                            {
                                if (calibrationId > 0)
                                {
                                    calibrationDb.WriteCalibrationParameter(calibrationId, param);
                                }
                            }
                        }

                        if (!writeFailed)
                        {
                            // Save read-only params for history (after writing to DB)
                            SaveReadOnlyParameters(calibrationDb, calibrationId, Calibration.Read.Params);


                            // Update Master Card Number and SKZI in vehicle database
                            {
                                // The calibration time comes from the TimeDate value read from the
                                // unit, not from the PC clock; if that entry is absent or of
                                // another type, default(DateTime) is passed.
                                var timeDateParam = Calibration.Read.Params.Find(x => x.Name == "TimeDate");
                                DateTime calibrationTime = default(DateTime);
                                var timeDateValue = timeDateParam as cVuCalibrationRecord.TTimeDate;
                                if (timeDateValue != null) calibrationTime = timeDateValue.value;

                                // Both updates use the same VIN and time and take the numbers
                                // currently held in _tachoData.
                                calibrationDb.UpdateMasterCardNumber(calibratedVin, calibrationTime, _tachoData.CardMasterNumber);
                                calibrationDb.UpdateSkziNumber(calibratedVin, calibrationTime, _tachoData.SkziNumber);
                            }

                            // FINISH SUCCESS
                            calibrationDb.FinishCalibrationRecord(calibrationId, true, "Успешно");

                            // The tester-present thread is aborted under the locker, and the loop
                            // then polls every 2 s until it has ended. Stop communication is
                            // sent only after that, so no tester-present frame can follow it. This
                            // blocks the worker thread, not the UI.
                            if (TaskTesterPresent != null)
                            {
                                lock (cCalibration.cProtocol.locker)
                                {
                                    TaskTesterPresent.Abort();
                                }
                                while (TaskTesterPresent.IsAlive)
                                {
                                    Thread.Sleep(2000);
                                }
                            }
                            iRes = Calibration.Protocol.SendStopCommunication();
                            MessageBox.Show("Настройка тахографа успешно завершена!", "Успех", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                }
                // Reached when the session or access request failed with a code other than C.NR,
                // or when a parameter write failed.
                iRes = Calibration.Protocol.SendStopCommunication();
                MessageBox.Show("Тахограф не отвечает!");
            }
            catch (Exception ex)
            {
                // Catch-all to mark as failed if something unexpected happens
                if (calibrationId > 0)
                {
                    // Only a record that was actually created is finished here; an exception
                    // before StartCalibrationRecord returned leaves calibrationId at -1.
                    calibrationDb.FinishCalibrationRecord(calibrationId, false, "Исключение: " + ex.Message);
                }
                MessageBox.Show("Ошибка: " + ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }

        /// <summary>
        /// Adds to the same record the read parameters that are both supported and read-only. A
        /// call without a record id or without a list does nothing, and any exception is swallowed,
        /// so a history failure does not stop the success finish that follows in the caller.
        /// </summary>
        private void SaveReadOnlyParameters(CalibrationDatabase calibrationDb, int calibrationId, List<cVuCalibrationRecord.Param> readParams)
        {
            try
            {
                if (calibrationId <= 0 || readParams == null) return;
                
                foreach (var param in readParams)
                {
                    // Only save supported read-only params; the written ones are already stored
                    if (param.Support && param.ReadOnly)
                    {
                        calibrationDb.WriteCalibrationParameter(calibrationId, param);
                    }
                }
            }
            catch (Exception)
            {
                // Non-critical - continue even if this fails
            }
        }

        /// <summary>
        /// Started by FormClosing after it cancelled the first close. isDataSaved is set before
        /// Close is posted back to the UI thread with BeginInvoke, so the next FormClosing pass
        /// finds it true and lets the form close.
        /// </summary>
        private void ProcessStopCalibration()
        {
            Calibration.Protocol.SendStopCommunication();
            isDataSaved = true;
            BeginInvoke((MethodInvoker)delegate ()
            {
                Close();
            });
        }
        /// <summary>
        /// Every 2 s while a diagnostic session is active it sends tester present; while
        /// DiagnosticSession is 0 it sends nothing. The first non-zero send result or exception
        /// ends the loop, after which it stops communication and shows the not-responding message.
        /// </summary>
        private void ProcessTaskTesterPresent()
        {
            while (true)
            {
                try
                {
                    if (Calibration.Protocol.Status.DiagnosticSession != 0)
                    {
                        System.Threading.Thread.Sleep(2000);
                        if (Calibration.Protocol.SendTesterPresent() != 0)
                        {
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                    // A ThreadAbortException from Abort is caught here but rethrown by the runtime
                    // at the end of the catch block, so an aborted keep-alive thread ends without
                    // reaching the stop and message lines below; only a send failure or another
                    // exception reaches them.
                    break;
                }
            }
            Calibration.Protocol.SendStopCommunication();
            MessageBox.Show("Тахограф не отвечает!");
        }

        /// <summary>
        /// Disables the button and starts a new read on TaskCalibration; timer1_Tick re-enables the
        /// button only after a read succeeds.
        /// </summary>
        private void button_StartCalibration_Click(object sender, EventArgs e)
        {
            button_StartCalibration.Enabled = false;
            TaskCalibration = new Thread(ProcessReadCalibration);
            TaskCalibration.Priority = ThreadPriority.AboveNormal;
            TaskCalibration.Start();
            // Only one keep-alive thread runs at a time. A new read reuses a running one and
            // starts a new one when none runs, e.g. after a write has ended the last one.
            if (TaskTesterPresent == null || !TaskTesterPresent.IsAlive)
            {
                TaskTesterPresent = new Thread(ProcessTaskTesterPresent);
                TaskTesterPresent.Priority = ThreadPriority.AboveNormal;
                TaskTesterPresent.Start();
            }
            // Settings.ini is looked for in the application's startup folder; if it is absent the
            // user is told and Application.Exit is requested, after both threads have already been
            // started.
            FileInfo vFileSettings = new FileInfo(Application.StartupPath + "\\Settings.ini");
            if (!vFileSettings.Exists)
            {
                MessageBox.Show("Файл настроек не найден!");
                Application.Exit();
            }
        }

        private void button_WriteCalibration_Click(object sender, EventArgs e)
        {
            // InputParams returns 0 when the entered values pass its checks; only then is the
            // write worker started, replacing the TaskCalibration reference. Otherwise the user is
            // asked to correct the fields marked in red.
            if (Calibration.Data.VuCalibrationRecord.InputParams() == 0)
            {
                TaskCalibration = new Thread(ProcessWriteCalibration);
                TaskCalibration.Priority = ThreadPriority.AboveNormal;
                TaskCalibration.Start();
            }
            else
            {
                MessageBox.Show("Исправьте отмеченые красным параметры!");
            }
        }

        /// <summary>
        /// Runs on the UI thread. The PC clock is shown in UTC, and the card and SKZI fields are
        /// refreshed from _tachoData on each tick; worker results are applied once per raised
        /// GUIRefresh.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            textBox_TimeDate_PC.Text = DateTime.UtcNow.ToString("HH:mm:ss dd/MM/yyyy");
            textBox_Driver1Identification.Text = _tachoData.CardMasterNumber;
            textBox_SKZI.Text = _tachoData.SkziNumber;

            if (GUIRefresh)
            {
                GUIRefresh = false;
                // Write and K buttons are enabled once any diagnostic session is active; nothing
                // here disables them again.
                if (Calibration.Protocol.Status.DiagnosticSession != 0)
                {
                    button_K.Enabled = true;
                    button_WriteCalibration.Enabled = true;
                }
                if (Calibration.Data.readed)
                {
                    Calibration.Data.VuCalibrationRecord.OutputParams();
                    button_StartCalibration.Enabled = true;
                }
            }
        }
        /// <summary>
        /// Copies k into w only when the text parses as a UInt16 (0 to 65535). Empty text, letters
        /// or larger numbers throw and are ignored, leaving w unchanged; for example 8000 is copied
        /// and 70000 is not.
        /// </summary>
        private void textBox_kConstantOfRecordingEquipment_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Convert.ToUInt16(textBox_kConstantOfRecordingEquipment.Text);
                textBox_wVehicleCharacteristicConstant.Text = textBox_kConstantOfRecordingEquipment.Text;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Hides the form while size and layout properties change, then shows it again. The first
        /// five rows of tableLayoutPanel29 become AutoSize, and groupBox2 gets twice the minimum
        /// height of groupBox_Tacho and groupBox1 (500 against 250). The width is set to 1200 and
        /// then to 960, and the last assignment is the one that stays.
        /// </summary>
        private void MakeFormDesign()
        {
            //Скрытие формы на время изменения её свойств
            this.Visible = false;
            //Возможность растягивать или отменять растягивание формы(увеличить/уменьшить)
            this.MaximizeBox = true;
            //Возможность скрыть форму в панель задач
            this.MinimizeBox = true;
            //Возможность нажатия конторлов формы
            this.ControlBox = true;
            //Возможность менять свойства формы при помощи мышки
            this.FormBorderStyle = FormBorderStyle.Sizable;
            //Возможность менять размеры формы захватом и перемещением самой формы
            this.SizeGripStyle = SizeGripStyle.Show;
            //Включения свойства автоматического появления полосы прокрутки 
            //при выходе за границу формы
            this.tableLayoutPanel29.AutoScroll = true;
            //Запрет появления горизонтальной полосы прокрутки
            this.tableLayoutPanel29.HorizontalScroll.Enabled = false;
            this.tableLayoutPanel29.HorizontalScroll.Visible = false;
            //Разрешение появления вертикальной полосы прокрутки,
            this.tableLayoutPanel29.VerticalScroll.Enabled = true;
            this.tableLayoutPanel29.VerticalScroll.Visible = true;

            for (int i = 0; i < 5; i++)
            {
                // Assigning by index requires RowStyles to already hold at least five entries, or
                // this throws ArgumentOutOfRangeException.
                this.tableLayoutPanel29.RowStyles[i] = new RowStyle(SizeType.AutoSize);
            }

            int height = 250;

            this.groupBox_Tacho.MinimumSize = new System.Drawing.Size(0, height);
            this.groupBox1.MinimumSize = new System.Drawing.Size(0, height);

            this.groupBox2.MinimumSize = new System.Drawing.Size(0, height * 2);

            this.Size = new System.Drawing.Size(1200, this.Size.Height);

            this.Size = new System.Drawing.Size(960, this.Size.Height);


            this.Visible = true;
        }

        /// <summary>
        /// Lays out the form, fills the nation list, hands every control to
        /// cVuCalibrationRecord.Controls and, when a device was found, starts the first read and
        /// the keep-alive thread at once.
        /// </summary>
        private void FormCalibration_Load(object sender, EventArgs e)
        {
            MakeFormDesign();

            // DataSource is cleared before Items.Clear, because Items cannot be changed while a
            // DataSource is bound.
            comboBox_vehicleRegistrationNation.DataSource = null;
            comboBox_vehicleRegistrationNation.Items.Clear();

            comboBox_vehicleRegistrationNation.DataSource = Nation_Codes.Codes;
            comboBox_vehicleRegistrationNation.DisplayMember = "NationAlpha";
            // SelectedIndex -1 leaves no nation selected after binding, so the field stays empty
            // until a read fills it.
            comboBox_vehicleRegistrationNation.SelectedIndex = -1;

            // The shared cVuCalibrationRecord.Controls list is cleared and then refilled with the
            // flattened tree from GetFormControls.
            cVuCalibrationRecord.Controls.Clear();
            cVuCalibrationRecord.Controls.AddRange(GetFormControls().ToArray());
            textBox_WorkshopCodeFBU.Text = settings.WorkshopNumberInList;

            if (_isDeviceFound)
            {
                button_StartCalibration.Enabled = false;
                TaskCalibration = new Thread(ProcessReadCalibration);
                TaskCalibration.Priority = ThreadPriority.AboveNormal;
                TaskCalibration.Start();
                // On first load this field is still null, so the keep-alive thread is started here
                // alongside the read.
                if (TaskTesterPresent == null)
                {
                    TaskTesterPresent = new Thread(ProcessTaskTesterPresent);
                    TaskTesterPresent.Priority = ThreadPriority.AboveNormal;
                    TaskTesterPresent.Start();
                }
                FileInfo vFileSettings = new FileInfo(Application.StartupPath + "\\Settings.ini");
                if (!vFileSettings.Exists)
                {
                    MessageBox.Show("Файл настроек не найден!");
                    Application.Exit();
                }
            }

            // Load manufacturer catalog
            LoadManufacturers();

            // Populate Master Card Number from tacho data
            textBox_Driver1Identification.Text = _tachoData.CardMasterNumber;

            // Populate SKZI from tacho data
            textBox_SKZI.Text = _tachoData.SkziNumber;

            
            // Both TCO1 priority boxes get the strings "0" to "7" in order.
            for (int i = 0; i < 8; i++)
            {
                comboBox_Can1Tco1Priority.Items.Add(i.ToString());
                comboBox_Can2Tco1Priority.Items.Add(i.ToString());
            }

        }

        /// <summary>
        /// Populates the manufacturer combo box from the loaded catalog
        /// </summary>
        private void LoadManufacturers()
        {
            // Index 0 holds a placeholder string, so manufacturer i of the list sits at combo
            // index i+1; DisplayMember "Name" shows each Manufacturer by its name.
            manufacturers = VehicleData.GetManufacturers();

            // Add placeholder as first item
            comboManufacturer.Items.Add("-- Выберите производителя --");

            foreach (var man in manufacturers)
            {
                comboManufacturer.Items.Add(man);
            }

            // Set display member to show manufacturer names
            comboManufacturer.DisplayMember = "Name";

            // Select placeholder by default
            comboManufacturer.SelectedIndex = 0;
        }

        /// <summary>
        /// First pass: when a session may be open and isDataSaved is false, the close is cancelled,
        /// the current worker and the keep-alive thread are aborted (waiting in 2 s steps on the UI
        /// thread until keep-alive ends), and ProcessStopCalibration is started to send stop
        /// communication and close again. The second pass finds isDataSaved true and lets the close
        /// go ahead.
        /// </summary>
        private void FormCalibration_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Calibration.Protocol.Status.StartCommunication == 0 || TaskTesterPresent != null)
            {
                if (!isDataSaved)
                {
                    Calibration.Protocol.Status.DiagnosticSession = cCalibration.cProtocol.eDiagnosticSession.StopSession;
                    e.Cancel = true;
                    lock (cCalibration.cProtocol.locker)
                    {
                        if (TaskCalibration != null)
                        {
                            TaskCalibration.Abort();
                        }
                    }
                    if (TaskTesterPresent != null)
                    {
                        lock (cCalibration.cProtocol.locker)
                        {
                            TaskTesterPresent.Abort();
                        }
                        while (TaskTesterPresent.IsAlive)
                        {
                            Thread.Sleep(2000);
                        }
                    }
                    // Stop communication is sent from a new worker, which replaces the aborted
                    // reference in TaskCalibration.
                    TaskCalibration = new Thread(ProcessStopCalibration);
                    TaskCalibration.Priority = ThreadPriority.AboveNormal;
                    TaskCalibration.Start();
                    return;
                }
                e.Cancel = false;
            }
        }

        /// <summary>
        /// Depth-first flattening of the whole form: each top-level control is followed by all its
        /// descendants, parents before children; for example a tab control, then a page, then that
        /// page's group boxes and their contents.
        /// </summary>
        private List<Control> GetFormControls()
        {
            List<Control> controls = new List<Control>();
            foreach (Control control in this.Controls)
            {
                // Recursively get control and all its hierarchical children
                controls.AddRange(this.GetInnerControls(control));

            }
            return controls;
        }

        private List<Control> GetInnerControls(Control control)
        {
            var returnControls = new List<Control>();
            returnControls.Add(control);
            foreach (Control innerControl in control.Controls)
            {
                // Recursively get inner controls
                returnControls.AddRange(this.GetInnerControls(innerControl));
            }

            return returnControls;
        }

        /// <summary>
        /// The check box toggles the text box only when the record marks
        /// CANvehicleIdentificationNumber as supported; the entry must exist in Params, because
        /// Find returns null for a missing name and reading Support would then throw.
        /// </summary>
        private void checkBox_CANvehicleIdentificationNumber_CheckedChanged(object sender, EventArgs e)
        {
            if (Calibration.Data.VuCalibrationRecord.Params.Find(x => x.Name == "CANvehicleIdentificationNumber").Support)
            {
                this.textBox_CANvehicleIdentificationNumber.Enabled = this.checkBox_CANvehicleIdentificationNumber.Checked;
            }
        }

        /// <summary>
        /// The programming-session request runs on TaskK while FormK is shown modally on the UI
        /// thread, so the dialog opens without waiting for that request to finish.
        /// </summary>
        private void button_K_Click(object sender, EventArgs e)
        {
            TaskK = new Thread(ProcessStartECUProgrammingDiagnosticSession);
            TaskK.Priority = ThreadPriority.AboveNormal;
            TaskK.Start();
            FormK = new FormK(this, settings);
            FormK.ShowDialog();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// This accessor and the four after it return the raw text of their boxes, unparsed and
        /// unchecked.
        /// </summary>
        public string GetVRN()
        {
            return this.textBox_VehicleRegistrationNumber.Text;
        }

        public string GetW()
        {
            return this.textBox_wVehicleCharacteristicConstant.Text;
        }

        public string GetK()
        {
            return this.textBox_kConstantOfRecordingEquipment.Text;
        }

        public string GetTyreSize()
        {
            return this.textBox_tyreSize.Text;
        }

        public string GetL()
        {
            return this.textBox_lTyreCircumference.Text;
        }

    }
}
