using System;
using System.Windows.Forms;

namespace Workshop
{
    partial class FormCalibration
    {
        private void comboManufacturer_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Очищаем и блокируем comboModel
            comboModel.Items.Clear();
            comboModel.Enabled = false;

            if (comboManufacturer.SelectedIndex > 0) // Пропускаем "-- Выберите производителя --"
            {
                selectedManufacturer = comboManufacturer.SelectedItem as Can.Manufacturer;
                if (selectedManufacturer != null)
                {
                    // Добавляем модули в комбобокс
                    comboModel.Items.Add("-- Выберите модель --");
                    foreach (var model in selectedManufacturer.Models)
                    {
                        comboModel.Items.Add(model);
                    }

                    // Устанавливаем отображение имени модуля
                    comboModel.DisplayMember = "Name";
                    comboModel.SelectedIndex = 0; // Показываем "-- Выберите модель --"
                    comboModel.Enabled = true;
                }
            }
        }

        // Обработчик события при выборе модуля
        private void comboModel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboModel.SelectedIndex > 0) // Пропускаем "-- Выберите модель --"
            {
                var selectedModel = comboModel.SelectedItem as Can.Model;

                if (selectedModel != null)
                {
                    comboBox_Can1Tco1Priority.SelectedIndex = selectedModel.TCO1priority;
                    comboBox_CAN1_Interval_TCO1.SelectedIndex = (byte)(selectedModel.TCO1period);
                    comboBox_CAN1_can_speed.SelectedIndex = (byte)(selectedModel.CanSpeed);
                    comboBox_CAN1_Identifier_Type.SelectedIndex = (byte)(selectedModel.Protocol);

                    if (selectedModel.SpeedRatioPrimaryShaft.Length > 1)
                    {
                        // The combo box is shared by every opening of the screen; a closed screen took
                        // its own with it.
                        if (comboBox_PulsesPerRevolutionOfOutputShaft == null || comboBox_PulsesPerRevolutionOfOutputShaft.IsDisposed)
                        {
                            comboBox_PulsesPerRevolutionOfOutputShaft = new ComboBox
                            {
                                Name = "comboBox_PulsesPerRevolutionOfOutputShaft",
                                Location = this.textBox_PulsesPerRevolutionOfOutputShaft.Location,
                                Size = this.textBox_PulsesPerRevolutionOfOutputShaft.Size,
                                DropDownStyle = ComboBoxStyle.DropDownList,
                                TabIndex = this.textBox_PulsesPerRevolutionOfOutputShaft.TabIndex,
                                Anchor = this.textBox_PulsesPerRevolutionOfOutputShaft.Anchor,
                                Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point),
                            };

                            this.textBox_PulsesPerRevolutionOfOutputShaft.Parent?.Controls.Add(comboBox_PulsesPerRevolutionOfOutputShaft);
                        }

                        comboBox_PulsesPerRevolutionOfOutputShaft.Items.Clear();

                        foreach (int item in selectedModel.SpeedRatioPrimaryShaft)
                        {
                            comboBox_PulsesPerRevolutionOfOutputShaft.Items.Add(item.ToString());
                        }
                        // Выбираем первое значение по умолчанию, если они есть
                        if (comboBox_PulsesPerRevolutionOfOutputShaft.Items.Count > 0)
                            comboBox_PulsesPerRevolutionOfOutputShaft.SelectedIndex = 0;

                        // Переключаем на режим комбобокса
                        textBox_PulsesPerRevolutionOfOutputShaft.Visible = false;
                        comboBox_PulsesPerRevolutionOfOutputShaft.Visible = true;
                        isComboBoxMode = true;
                    }
                    else
                    {
                        textBox_PulsesPerRevolutionOfOutputShaft.Text = selectedModel.SpeedRatioPrimaryShaft[0].ToString();

                        if (isComboBoxMode)
                        {
                            textBox_PulsesPerRevolutionOfOutputShaft.Visible = true;

                            // Проверяем, существует ли comboBox, и если да - скрываем его
                            if (comboBox_PulsesPerRevolutionOfOutputShaft != null)
                            {
                                comboBox_PulsesPerRevolutionOfOutputShaft.Visible = false;
                            }

                            isComboBoxMode = false;
                        }
                    }
                }
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.textBox_vuManufacturerName = new System.Windows.Forms.TextBox();
            this.label_vuManufacturerName = new System.Windows.Forms.Label();
            this.textBox_vuManufacturingDate = new System.Windows.Forms.TextBox();
            this.label__vuManufacturingDate = new System.Windows.Forms.Label();
            this.textBox_vuSerialNumber = new System.Windows.Forms.TextBox();
            this.label_vuSerialNumber = new System.Windows.Forms.Label();
            this.textBox_vuPartNumber = new System.Windows.Forms.TextBox();
            this.label_vuPartNumber = new System.Windows.Forms.Label();
            this.textBox_SSECUHWVN = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBox_SystemSupplierECUSoftwareVersionNumber = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox_vuApprovalNumber = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBox_VerifyDate = new System.Windows.Forms.TextBox();
            this.label_VerifyDate = new System.Windows.Forms.Label();
            this.textBox_WorkshopCodeFBU = new System.Windows.Forms.TextBox();
            this.label_WorkshopCodeFBU = new System.Windows.Forms.Label();
            this.textBox_Driver1Identification = new System.Windows.Forms.TextBox();
            this.label_Driver1Identification = new System.Windows.Forms.Label();
            this.textBox_SKZI = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel18 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel19 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox_Tacho = new System.Windows.Forms.GroupBox();
            this.numericUpDown_TimeDateCorrectionHour = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_TimeDateCorrectionMin = new System.Windows.Forms.NumericUpDown();
            this.tableLayoutPanel14 = new System.Windows.Forms.TableLayoutPanel();
            this.dateTimePicker_nextCalibrationDate = new System.Windows.Forms.DateTimePicker();
            this.textBox_TimeDate = new System.Windows.Forms.TextBox();
            this.label_TimeDate = new System.Windows.Forms.Label();
            this.textBox_TimeDate_PC = new System.Windows.Forms.TextBox();
            this.label_TimeDate_PC = new System.Windows.Forms.Label();
            this.tableLayoutPanel20 = new System.Windows.Forms.TableLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.label_nextCalibrationDate = new System.Windows.Forms.Label();
            this.tableLayoutPanel21 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel10 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBox_HighResOdometer = new System.Windows.Forms.TextBox();
            this.label_HighResOdometer = new System.Windows.Forms.Label();
            this.textBox_kConstantOfRecordingEquipment = new System.Windows.Forms.TextBox();
            this.label_kConstantOfRecordingEquipment = new System.Windows.Forms.Label();
            this.textBox_lTyreCircumference = new System.Windows.Forms.TextBox();
            this.label_lTyreCircumference = new System.Windows.Forms.Label();
            this.textBox_wVehicleCharacteristicConstant = new System.Windows.Forms.TextBox();
            this.label_wVehicleCharacteristicConstant = new System.Windows.Forms.Label();
            this.textBox_PulsesPerRevolutionOfOutputShaft = new System.Windows.Forms.TextBox();
            this.label_PulsesPerRevolutionOfOutputShaft = new System.Windows.Forms.Label();
            this.tableLayoutPanel22 = new System.Windows.Forms.TableLayoutPanel();
            this.textBox_tyreSize = new System.Windows.Forms.TextBox();
            this.label_tyreSize = new System.Windows.Forms.Label();
            this.textBox_SpeedAuthorised = new System.Windows.Forms.TextBox();
            this.label_SpeedAuthorised = new System.Windows.Forms.Label();
            this.comboBox_vehicleRegistrationNation = new System.Windows.Forms.ComboBox();
            this.label_vehicleRegistrationNation = new System.Windows.Forms.Label();
            this.textBox_VehicleRegistrationNumber = new System.Windows.Forms.TextBox();
            this.label_VehicleRegistrationNumber = new System.Windows.Forms.Label();
            this.textBox_vehicleIdentificationNumber = new System.Windows.Forms.TextBox();
            this.label_vehicleIdentificationNumber = new System.Windows.Forms.Label();
            this.tableLayoutPanel23 = new System.Windows.Forms.TableLayoutPanel();
            this.checkBox_CANvehicleIdentificationNumber = new System.Windows.Forms.CheckBox();
            this.label_CANvehicleIdentificationNumber = new System.Windows.Forms.Label();
            this.textBox_CANvehicleIdentificationNumber = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox_CANvehicleIdentificationNumber = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tabPage_Tacho = new System.Windows.Forms.TabPage();
            this.checkBox_CAN1_enabled = new System.Windows.Forms.CheckBox();
            this.comboBox_CAN1_can_speed = new System.Windows.Forms.ComboBox();
            this.label_CAN1_can_speed = new System.Windows.Forms.Label();
            this.comboBox_CAN1_Identifier_Type = new System.Windows.Forms.ComboBox();
            this.label_CAN1_Identifier_Type = new System.Windows.Forms.Label();
            this.comboBox_CAN1_Interval_TCO1 = new System.Windows.Forms.ComboBox();
            this.label_CAN1_Interval_TCO1 = new System.Windows.Forms.Label();
            this.comboBox_Can1Tco1Priority = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tableLayoutPanel24 = new System.Windows.Forms.TableLayoutPanel();
            this.checkBox_CAN1_TCO2_enabled = new System.Windows.Forms.CheckBox();
            this.checkBox_CAN1_TCO3_enabled = new System.Windows.Forms.CheckBox();
            this.checkBox_CAN1_TCO4_enabled = new System.Windows.Forms.CheckBox();
            this.checkBox_CAN1_Rez_enabled = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel15 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox_CAN1 = new System.Windows.Forms.GroupBox();
            this.checkBox_CAN2_enabled = new System.Windows.Forms.CheckBox();
            this.comboBox_CAN2_can_speed = new System.Windows.Forms.ComboBox();
            this.label_CAN2_can_speed = new System.Windows.Forms.Label();
            this.comboBox_CAN2_Identifier_Type = new System.Windows.Forms.ComboBox();
            this.label_CAN2_Identifier_Type = new System.Windows.Forms.Label();
            this.comboBox_CAN2_Interval_TCO1 = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBox_Can2Tco1Priority = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tableLayoutPanel25 = new System.Windows.Forms.TableLayoutPanel();
            this.checkBox_CAN2_TCO2_enabled = new System.Windows.Forms.CheckBox();
            this.checkBox_CAN2_TCO3_enabled = new System.Windows.Forms.CheckBox();
            this.checkBox_CAN2_TCO4_enabled = new System.Windows.Forms.CheckBox();
            this.checkBox_CAN2_Rez_enabled = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel16 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox_CAN2 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.tabPage_CAN = new System.Windows.Forms.TabPage();
            this.checkBox_B6_Enabled = new System.Windows.Forms.CheckBox();
            this.comboBox_B6_Activ_Level = new System.Windows.Forms.ComboBox();
            this.label_B6_Activ_Level = new System.Windows.Forms.Label();
            this.textBox_B6_K = new System.Windows.Forms.TextBox();
            this.label_B6_K = new System.Windows.Forms.Label();
            this.tableLayoutPanel26 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox_B6 = new System.Windows.Forms.GroupBox();
            this.checkBox_B7_Enabled = new System.Windows.Forms.CheckBox();
            this.comboBox_B7_Activ_Level = new System.Windows.Forms.ComboBox();
            this.label_B7_Activ_Level = new System.Windows.Forms.Label();
            this.textBox_B7_K = new System.Windows.Forms.TextBox();
            this.label_B7_K = new System.Windows.Forms.Label();
            this.tableLayoutPanel27 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel11 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox_B7 = new System.Windows.Forms.GroupBox();
            this.checkBox_D6_Enabled = new System.Windows.Forms.CheckBox();
            this.comboBox_D6_Activ_Level = new System.Windows.Forms.ComboBox();
            this.label_D6_Activ_Level = new System.Windows.Forms.Label();
            this.textBox_D6_K = new System.Windows.Forms.TextBox();
            this.label_D6_K = new System.Windows.Forms.Label();
            this.tableLayoutPanel28 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel12 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox_D6 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.tabPage_SpeedOutputs = new System.Windows.Forms.TabPage();
            this.numericUpDown_Rest_Warning = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_Break_Warning = new System.Windows.Forms.NumericUpDown();
            this.label_Rest_Warning = new System.Windows.Forms.Label();
            this.label_Break_Warning = new System.Windows.Forms.Label();
            this.comboBox_Min_Break_Value = new System.Windows.Forms.ComboBox();
            this.label_Min_Break_Value = new System.Windows.Forms.Label();
            this.tableLayoutPanel17 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox_PTO = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel13 = new System.Windows.Forms.TableLayoutPanel();
            this.tabPage_PTO = new System.Windows.Forms.TabPage();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.label7 = new System.Windows.Forms.Label();
            this.comboManufacturer = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.comboModel = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel32 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel31 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.button_StartCalibration = new System.Windows.Forms.Button();
            this.button_WriteCalibration = new System.Windows.Forms.Button();
            this.button_K = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.tableLayoutPanel33 = new System.Windows.Forms.TableLayoutPanel();
            this.label_Warning = new System.Windows.Forms.Label();
            this.tableLayoutPanel30 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel29 = new System.Windows.Forms.TableLayoutPanel();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_TimeDateCorrectionHour)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_TimeDateCorrectionMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Rest_Warning)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Break_Warning)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.tableLayoutPanel29.SuspendLayout();
            this.tableLayoutPanel30.SuspendLayout();
            this.tableLayoutPanel33.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanel31.SuspendLayout();
            this.tableLayoutPanel32.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage_PTO.SuspendLayout();
            this.tableLayoutPanel13.SuspendLayout();
            this.groupBox_PTO.SuspendLayout();
            this.tableLayoutPanel17.SuspendLayout();
            this.tabPage_SpeedOutputs.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            this.groupBox_D6.SuspendLayout();
            this.tableLayoutPanel12.SuspendLayout();
            this.tableLayoutPanel28.SuspendLayout();
            this.groupBox_B7.SuspendLayout();
            this.tableLayoutPanel11.SuspendLayout();
            this.tableLayoutPanel27.SuspendLayout();
            this.groupBox_B6.SuspendLayout();
            this.tableLayoutPanel8.SuspendLayout();
            this.tableLayoutPanel26.SuspendLayout();
            this.tabPage_CAN.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.groupBox_CAN2.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.tableLayoutPanel16.SuspendLayout();
            this.tableLayoutPanel25.SuspendLayout();
            this.groupBox_CAN1.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.tableLayoutPanel15.SuspendLayout();
            this.tableLayoutPanel24.SuspendLayout();
            this.tabPage_Tacho.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.groupBox_CANvehicleIdentificationNumber.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel23.SuspendLayout();
            this.tableLayoutPanel22.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel10.SuspendLayout();
            this.tableLayoutPanel21.SuspendLayout();
            this.tableLayoutPanel20.SuspendLayout();
            this.tableLayoutPanel14.SuspendLayout();
            this.groupBox_Tacho.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel19.SuspendLayout();
            this.tableLayoutPanel18.SuspendLayout();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 250;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.TabIndex = 0;
            // 
            // tableLayoutPanel29
            // 
            this.tableLayoutPanel29.Controls.Add(this.tableLayoutPanel30, 0, 0);
            this.tableLayoutPanel29.Controls.Add(this.groupBox_Tacho, 0, 1);
            this.tableLayoutPanel29.Controls.Add(this.groupBox1, 0, 2);
            this.tableLayoutPanel29.Controls.Add(this.groupBox2, 0, 3);
            this.tableLayoutPanel29.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel29.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel29.ColumnCount = 1;
            this.tableLayoutPanel29.RowCount = 5;
            this.tableLayoutPanel29.Name = "tableLayoutPanel29";
            this.tableLayoutPanel29.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel29.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel29.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel29.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel29.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel29.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel29.TabIndex = 1;
            // 
            // tableLayoutPanel30
            // 
            this.tableLayoutPanel30.Controls.Add(this.tableLayoutPanel33, 0, 0);
            this.tableLayoutPanel30.Controls.Add(this.label_Warning, 0, 1);
            this.tableLayoutPanel30.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel30.AutoSize = true;
            this.tableLayoutPanel30.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel30.ColumnCount = 1;
            this.tableLayoutPanel30.RowCount = 2;
            this.tableLayoutPanel30.Name = "tableLayoutPanel30";
            this.tableLayoutPanel30.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel30.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel30.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel30.TabIndex = 2;
            // 
            // label_Warning
            // 
            this.label_Warning.AutoSize = true;
            this.label_Warning.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_Warning.Text = "Перед записью проверьте все параметры";
            this.label_Warning.Name = "label_Warning";
            this.label_Warning.ForeColor = System.Drawing.Color.DarkRed;
            this.label_Warning.TabIndex = 3;
            // 
            // tableLayoutPanel33
            // 
            this.tableLayoutPanel33.Controls.Add(this.button_StartCalibration, 0, 0);
            this.tableLayoutPanel33.Controls.Add(this.button_WriteCalibration, 1, 0);
            this.tableLayoutPanel33.Controls.Add(this.button_K, 2, 0);
            this.tableLayoutPanel33.Controls.Add(this.button2, 3, 0);
            this.tableLayoutPanel33.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel33.AutoSize = true;
            this.tableLayoutPanel33.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel33.ColumnCount = 4;
            this.tableLayoutPanel33.RowCount = 1;
            this.tableLayoutPanel33.Name = "tableLayoutPanel33";
            this.tableLayoutPanel33.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel33.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel33.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel33.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel33.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel33.TabIndex = 4;
            // 
            // button2
            // 
            this.button2.AutoSize = true;
            this.button2.MinimumSize = new System.Drawing.Size(150, 30);
            this.button2.Text = "Закрыть";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Name = "button2";
            this.button2.TabIndex = 5;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button_K
            // 
            this.button_K.AutoSize = true;
            this.button_K.MinimumSize = new System.Drawing.Size(150, 30);
            this.button_K.Text = "Определить K";
            this.button_K.UseVisualStyleBackColor = true;
            this.button_K.Enabled = false;
            this.button_K.Name = "button_K";
            this.button_K.TabIndex = 6;
            this.button_K.Click += new System.EventHandler(this.button_K_Click);
            // 
            // button_WriteCalibration
            // 
            this.button_WriteCalibration.AutoSize = true;
            this.button_WriteCalibration.MinimumSize = new System.Drawing.Size(150, 30);
            this.button_WriteCalibration.Text = "Записать";
            this.button_WriteCalibration.UseVisualStyleBackColor = true;
            this.button_WriteCalibration.Enabled = false;
            this.button_WriteCalibration.Name = "button_WriteCalibration";
            this.button_WriteCalibration.TabIndex = 7;
            this.button_WriteCalibration.Click += new System.EventHandler(this.button_WriteCalibration_Click);
            // 
            // button_StartCalibration
            // 
            this.button_StartCalibration.AutoSize = true;
            this.button_StartCalibration.MinimumSize = new System.Drawing.Size(150, 30);
            this.button_StartCalibration.Text = "Считать";
            this.button_StartCalibration.UseVisualStyleBackColor = true;
            this.button_StartCalibration.Name = "button_StartCalibration";
            this.button_StartCalibration.TabIndex = 8;
            this.button_StartCalibration.Click += new System.EventHandler(this.button_StartCalibration_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tableLayoutPanel31);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.AutoSize = true;
            this.groupBox2.Text = "Транспортное средство";
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabIndex = 9;
            // 
            // tableLayoutPanel31
            // 
            this.tableLayoutPanel31.Controls.Add(this.tableLayoutPanel32, 0, 0);
            this.tableLayoutPanel31.Controls.Add(this.tabControl1, 0, 1);
            this.tableLayoutPanel31.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel31.AutoSize = true;
            this.tableLayoutPanel31.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel31.ColumnCount = 1;
            this.tableLayoutPanel31.RowCount = 2;
            this.tableLayoutPanel31.Name = "tableLayoutPanel31";
            this.tableLayoutPanel31.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel31.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel31.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel31.TabIndex = 10;
            // 
            // tableLayoutPanel32
            // 
            this.tableLayoutPanel32.Controls.Add(this.label7, 0, 0);
            this.tableLayoutPanel32.Controls.Add(this.comboManufacturer, 1, 0);
            this.tableLayoutPanel32.Controls.Add(this.label8, 2, 0);
            this.tableLayoutPanel32.Controls.Add(this.comboModel, 3, 0);
            this.tableLayoutPanel32.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel32.AutoSize = true;
            this.tableLayoutPanel32.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel32.ColumnCount = 4;
            this.tableLayoutPanel32.RowCount = 1;
            this.tableLayoutPanel32.Name = "tableLayoutPanel32";
            this.tableLayoutPanel32.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tableLayoutPanel32.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tableLayoutPanel32.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tableLayoutPanel32.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tableLayoutPanel32.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel32.TabIndex = 11;
            // 
            // comboModel
            // 
            this.comboModel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboModel.FormattingEnabled = true;
            this.comboModel.Enabled = false;
            this.comboModel.Name = "comboModel";
            this.comboModel.TabIndex = 12;
            this.comboModel.SelectedIndexChanged += new System.EventHandler(this.comboModel_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label8.Text = "Модель ТС";
            this.label8.Name = "label8";
            this.label8.TabIndex = 13;
            // 
            // comboManufacturer
            // 
            this.comboManufacturer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboManufacturer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboManufacturer.FormattingEnabled = true;
            this.comboManufacturer.Name = "comboManufacturer";
            this.comboManufacturer.TabIndex = 14;
            this.comboManufacturer.SelectedIndexChanged += new System.EventHandler(this.comboManufacturer_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label7.Text = "Производитель ТС";
            this.label7.Name = "label7";
            this.label7.TabIndex = 15;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage_Tacho);
            this.tabControl1.Controls.Add(this.tabPage_CAN);
            this.tabControl1.Controls.Add(this.tabPage_SpeedOutputs);
            this.tabControl1.Controls.Add(this.tabPage_PTO);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.TabIndex = 16;
            // 
            // tabPage_PTO
            // 
            this.tabPage_PTO.Controls.Add(this.tableLayoutPanel13);
            this.tabPage_PTO.UseVisualStyleBackColor = true;
            this.tabPage_PTO.Text = "Режим труда и отдыха";
            this.tabPage_PTO.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_PTO.Name = "tabPage_PTO";
            this.tabPage_PTO.TabIndex = 17;
            // 
            // tableLayoutPanel13
            // 
            this.tableLayoutPanel13.Controls.Add(this.groupBox_PTO, 0, 0);
            this.tableLayoutPanel13.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel13.AutoSize = true;
            this.tableLayoutPanel13.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel13.ColumnCount = 1;
            this.tableLayoutPanel13.RowCount = 1;
            this.tableLayoutPanel13.Name = "tableLayoutPanel13";
            this.tableLayoutPanel13.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel13.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel13.TabIndex = 18;
            // 
            // groupBox_PTO
            // 
            this.groupBox_PTO.Controls.Add(this.tableLayoutPanel17);
            this.groupBox_PTO.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox_PTO.AutoSize = true;
            this.groupBox_PTO.Text = "Предупреждения";
            this.groupBox_PTO.Name = "groupBox_PTO";
            this.groupBox_PTO.TabIndex = 19;
            // 
            // tableLayoutPanel17
            // 
            this.tableLayoutPanel17.Controls.Add(this.label_Rest_Warning, 0, 0);
            this.tableLayoutPanel17.Controls.Add(this.numericUpDown_Rest_Warning, 1, 0);
            this.tableLayoutPanel17.Controls.Add(this.label_Break_Warning, 0, 1);
            this.tableLayoutPanel17.Controls.Add(this.numericUpDown_Break_Warning, 1, 1);
            this.tableLayoutPanel17.Controls.Add(this.label_Min_Break_Value, 0, 2);
            this.tableLayoutPanel17.Controls.Add(this.comboBox_Min_Break_Value, 1, 2);
            this.tableLayoutPanel17.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel17.AutoSize = true;
            this.tableLayoutPanel17.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel17.ColumnCount = 2;
            this.tableLayoutPanel17.RowCount = 3;
            this.tableLayoutPanel17.Name = "tableLayoutPanel17";
            this.tableLayoutPanel17.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel17.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55F));
            this.tableLayoutPanel17.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel17.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel17.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel17.TabIndex = 20;
            // 
            // label_Min_Break_Value
            // 
            this.label_Min_Break_Value.AutoSize = true;
            this.label_Min_Break_Value.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_Min_Break_Value.Text = "Минимальный перерыв";
            this.label_Min_Break_Value.Name = "label_Min_Break_Value";
            this.label_Min_Break_Value.TabIndex = 21;
            // 
            // comboBox_Min_Break_Value
            // 
            this.comboBox_Min_Break_Value.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_Min_Break_Value.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Min_Break_Value.FormattingEnabled = true;
            this.comboBox_Min_Break_Value.Name = "comboBox_Min_Break_Value";
            this.comboBox_Min_Break_Value.Items.AddRange(new object[] {
            "15 мин",
            "30 мин",
            "45 мин"});
            this.comboBox_Min_Break_Value.TabIndex = 22;
            // 
            // label_Break_Warning
            // 
            this.label_Break_Warning.AutoSize = true;
            this.label_Break_Warning.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_Break_Warning.Text = "Предупреждение о перерыве, мин";
            this.label_Break_Warning.Name = "label_Break_Warning";
            this.label_Break_Warning.TabIndex = 23;
            // 
            // label_Rest_Warning
            // 
            this.label_Rest_Warning.AutoSize = true;
            this.label_Rest_Warning.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_Rest_Warning.Text = "Предупреждение об отдыхе, мин";
            this.label_Rest_Warning.Name = "label_Rest_Warning";
            this.label_Rest_Warning.TabIndex = 24;
            // 
            // numericUpDown_Break_Warning
            // 
            this.numericUpDown_Break_Warning.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.numericUpDown_Break_Warning.Minimum = new decimal(new int[] {0, 0, 0, 0});
            this.numericUpDown_Break_Warning.Maximum = new decimal(new int[] {255, 0, 0, 0});
            this.numericUpDown_Break_Warning.Size = new System.Drawing.Size(60, 20);
            this.numericUpDown_Break_Warning.Name = "numericUpDown_Break_Warning";
            this.numericUpDown_Break_Warning.TabIndex = 25;
            // 
            // numericUpDown_Rest_Warning
            // 
            this.numericUpDown_Rest_Warning.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.numericUpDown_Rest_Warning.Minimum = new decimal(new int[] {0, 0, 0, 0});
            this.numericUpDown_Rest_Warning.Maximum = new decimal(new int[] {255, 0, 0, 0});
            this.numericUpDown_Rest_Warning.Size = new System.Drawing.Size(60, 20);
            this.numericUpDown_Rest_Warning.Name = "numericUpDown_Rest_Warning";
            this.numericUpDown_Rest_Warning.TabIndex = 26;
            // 
            // tabPage_SpeedOutputs
            // 
            this.tabPage_SpeedOutputs.Controls.Add(this.tableLayoutPanel7);
            this.tabPage_SpeedOutputs.UseVisualStyleBackColor = true;
            this.tabPage_SpeedOutputs.Text = "Выходы скорости";
            this.tabPage_SpeedOutputs.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_SpeedOutputs.Name = "tabPage_SpeedOutputs";
            this.tabPage_SpeedOutputs.TabIndex = 27;
            // 
            // tableLayoutPanel7
            // 
            this.tableLayoutPanel7.Controls.Add(this.groupBox_B6, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.groupBox_B7, 1, 0);
            this.tableLayoutPanel7.Controls.Add(this.groupBox_D6, 2, 0);
            this.tableLayoutPanel7.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel7.AutoSize = true;
            this.tableLayoutPanel7.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel7.ColumnCount = 3;
            this.tableLayoutPanel7.RowCount = 1;
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.3333F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.3333F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.3333F));
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel7.TabIndex = 28;
            // 
            // groupBox_D6
            // 
            this.groupBox_D6.Controls.Add(this.tableLayoutPanel12);
            this.groupBox_D6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox_D6.AutoSize = true;
            this.groupBox_D6.Text = "Выход D6";
            this.groupBox_D6.Name = "groupBox_D6";
            this.groupBox_D6.TabIndex = 29;
            // 
            // tableLayoutPanel12
            // 
            this.tableLayoutPanel12.Controls.Add(this.checkBox_D6_Enabled, 0, 0);
            this.tableLayoutPanel12.Controls.Add(this.tableLayoutPanel28, 0, 1);
            this.tableLayoutPanel12.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel12.AutoSize = true;
            this.tableLayoutPanel12.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel12.ColumnCount = 1;
            this.tableLayoutPanel12.RowCount = 2;
            this.tableLayoutPanel12.Name = "tableLayoutPanel12";
            this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel12.TabIndex = 30;
            // 
            // tableLayoutPanel28
            // 
            this.tableLayoutPanel28.Controls.Add(this.label_D6_Activ_Level, 0, 0);
            this.tableLayoutPanel28.Controls.Add(this.comboBox_D6_Activ_Level, 1, 0);
            this.tableLayoutPanel28.Controls.Add(this.label_D6_K, 0, 1);
            this.tableLayoutPanel28.Controls.Add(this.textBox_D6_K, 1, 1);
            this.tableLayoutPanel28.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel28.AutoSize = true;
            this.tableLayoutPanel28.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel28.ColumnCount = 2;
            this.tableLayoutPanel28.RowCount = 2;
            this.tableLayoutPanel28.Name = "tableLayoutPanel28";
            this.tableLayoutPanel28.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel28.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55F));
            this.tableLayoutPanel28.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel28.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel28.TabIndex = 31;
            // 
            // label_D6_K
            // 
            this.label_D6_K.AutoSize = true;
            this.label_D6_K.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_D6_K.Text = "K, имп/км";
            this.label_D6_K.Name = "label_D6_K";
            this.label_D6_K.TabIndex = 32;
            // 
            // textBox_D6_K
            // 
            this.textBox_D6_K.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_D6_K.Name = "textBox_D6_K";
            this.textBox_D6_K.TabIndex = 33;
            // 
            // label_D6_Activ_Level
            // 
            this.label_D6_Activ_Level.AutoSize = true;
            this.label_D6_Activ_Level.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_D6_Activ_Level.Text = "Активный уровень";
            this.label_D6_Activ_Level.Name = "label_D6_Activ_Level";
            this.label_D6_Activ_Level.TabIndex = 34;
            // 
            // comboBox_D6_Activ_Level
            // 
            this.comboBox_D6_Activ_Level.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_D6_Activ_Level.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_D6_Activ_Level.FormattingEnabled = true;
            this.comboBox_D6_Activ_Level.Name = "comboBox_D6_Activ_Level";
            this.comboBox_D6_Activ_Level.Items.AddRange(new object[] {
            "Низкий",
            "Высокий"});
            this.comboBox_D6_Activ_Level.TabIndex = 35;
            // 
            // checkBox_D6_Enabled
            // 
            this.checkBox_D6_Enabled.AutoSize = true;
            this.checkBox_D6_Enabled.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.checkBox_D6_Enabled.Text = "Включен";
            this.checkBox_D6_Enabled.UseVisualStyleBackColor = true;
            this.checkBox_D6_Enabled.Name = "checkBox_D6_Enabled";
            this.checkBox_D6_Enabled.TabIndex = 36;
            // 
            // groupBox_B7
            // 
            this.groupBox_B7.Controls.Add(this.tableLayoutPanel11);
            this.groupBox_B7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox_B7.AutoSize = true;
            this.groupBox_B7.Text = "Выход B7";
            this.groupBox_B7.Name = "groupBox_B7";
            this.groupBox_B7.TabIndex = 37;
            // 
            // tableLayoutPanel11
            // 
            this.tableLayoutPanel11.Controls.Add(this.checkBox_B7_Enabled, 0, 0);
            this.tableLayoutPanel11.Controls.Add(this.tableLayoutPanel27, 0, 1);
            this.tableLayoutPanel11.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel11.AutoSize = true;
            this.tableLayoutPanel11.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel11.ColumnCount = 1;
            this.tableLayoutPanel11.RowCount = 2;
            this.tableLayoutPanel11.Name = "tableLayoutPanel11";
            this.tableLayoutPanel11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel11.TabIndex = 38;
            // 
            // tableLayoutPanel27
            // 
            this.tableLayoutPanel27.Controls.Add(this.label_B7_Activ_Level, 0, 0);
            this.tableLayoutPanel27.Controls.Add(this.comboBox_B7_Activ_Level, 1, 0);
            this.tableLayoutPanel27.Controls.Add(this.label_B7_K, 0, 1);
            this.tableLayoutPanel27.Controls.Add(this.textBox_B7_K, 1, 1);
            this.tableLayoutPanel27.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel27.AutoSize = true;
            this.tableLayoutPanel27.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel27.ColumnCount = 2;
            this.tableLayoutPanel27.RowCount = 2;
            this.tableLayoutPanel27.Name = "tableLayoutPanel27";
            this.tableLayoutPanel27.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel27.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55F));
            this.tableLayoutPanel27.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel27.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel27.TabIndex = 39;
            // 
            // label_B7_K
            // 
            this.label_B7_K.AutoSize = true;
            this.label_B7_K.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_B7_K.Text = "K, имп/км";
            this.label_B7_K.Name = "label_B7_K";
            this.label_B7_K.TabIndex = 40;
            // 
            // textBox_B7_K
            // 
            this.textBox_B7_K.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_B7_K.Name = "textBox_B7_K";
            this.textBox_B7_K.TabIndex = 41;
            // 
            // label_B7_Activ_Level
            // 
            this.label_B7_Activ_Level.AutoSize = true;
            this.label_B7_Activ_Level.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_B7_Activ_Level.Text = "Активный уровень";
            this.label_B7_Activ_Level.Name = "label_B7_Activ_Level";
            this.label_B7_Activ_Level.TabIndex = 42;
            // 
            // comboBox_B7_Activ_Level
            // 
            this.comboBox_B7_Activ_Level.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_B7_Activ_Level.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_B7_Activ_Level.FormattingEnabled = true;
            this.comboBox_B7_Activ_Level.Name = "comboBox_B7_Activ_Level";
            this.comboBox_B7_Activ_Level.Items.AddRange(new object[] {
            "Низкий",
            "Высокий"});
            this.comboBox_B7_Activ_Level.TabIndex = 43;
            // 
            // checkBox_B7_Enabled
            // 
            this.checkBox_B7_Enabled.AutoSize = true;
            this.checkBox_B7_Enabled.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.checkBox_B7_Enabled.Text = "Включен";
            this.checkBox_B7_Enabled.UseVisualStyleBackColor = true;
            this.checkBox_B7_Enabled.Name = "checkBox_B7_Enabled";
            this.checkBox_B7_Enabled.TabIndex = 44;
            // 
            // groupBox_B6
            // 
            this.groupBox_B6.Controls.Add(this.tableLayoutPanel8);
            this.groupBox_B6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox_B6.AutoSize = true;
            this.groupBox_B6.Text = "Выход B6";
            this.groupBox_B6.Name = "groupBox_B6";
            this.groupBox_B6.TabIndex = 45;
            // 
            // tableLayoutPanel8
            // 
            this.tableLayoutPanel8.Controls.Add(this.checkBox_B6_Enabled, 0, 0);
            this.tableLayoutPanel8.Controls.Add(this.tableLayoutPanel26, 0, 1);
            this.tableLayoutPanel8.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel8.AutoSize = true;
            this.tableLayoutPanel8.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel8.ColumnCount = 1;
            this.tableLayoutPanel8.RowCount = 2;
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel8.TabIndex = 46;
            // 
            // tableLayoutPanel26
            // 
            this.tableLayoutPanel26.Controls.Add(this.label_B6_Activ_Level, 0, 0);
            this.tableLayoutPanel26.Controls.Add(this.comboBox_B6_Activ_Level, 1, 0);
            this.tableLayoutPanel26.Controls.Add(this.label_B6_K, 0, 1);
            this.tableLayoutPanel26.Controls.Add(this.textBox_B6_K, 1, 1);
            this.tableLayoutPanel26.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel26.AutoSize = true;
            this.tableLayoutPanel26.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel26.ColumnCount = 2;
            this.tableLayoutPanel26.RowCount = 2;
            this.tableLayoutPanel26.Name = "tableLayoutPanel26";
            this.tableLayoutPanel26.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel26.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55F));
            this.tableLayoutPanel26.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel26.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel26.TabIndex = 47;
            // 
            // label_B6_K
            // 
            this.label_B6_K.AutoSize = true;
            this.label_B6_K.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_B6_K.Text = "K, имп/км";
            this.label_B6_K.Name = "label_B6_K";
            this.label_B6_K.TabIndex = 48;
            // 
            // textBox_B6_K
            // 
            this.textBox_B6_K.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_B6_K.Name = "textBox_B6_K";
            this.textBox_B6_K.TabIndex = 49;
            // 
            // label_B6_Activ_Level
            // 
            this.label_B6_Activ_Level.AutoSize = true;
            this.label_B6_Activ_Level.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_B6_Activ_Level.Text = "Активный уровень";
            this.label_B6_Activ_Level.Name = "label_B6_Activ_Level";
            this.label_B6_Activ_Level.TabIndex = 50;
            // 
            // comboBox_B6_Activ_Level
            // 
            this.comboBox_B6_Activ_Level.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_B6_Activ_Level.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_B6_Activ_Level.FormattingEnabled = true;
            this.comboBox_B6_Activ_Level.Name = "comboBox_B6_Activ_Level";
            this.comboBox_B6_Activ_Level.Items.AddRange(new object[] {
            "Низкий",
            "Высокий"});
            this.comboBox_B6_Activ_Level.TabIndex = 51;
            // 
            // checkBox_B6_Enabled
            // 
            this.checkBox_B6_Enabled.AutoSize = true;
            this.checkBox_B6_Enabled.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.checkBox_B6_Enabled.Text = "Включен";
            this.checkBox_B6_Enabled.UseVisualStyleBackColor = true;
            this.checkBox_B6_Enabled.Name = "checkBox_B6_Enabled";
            this.checkBox_B6_Enabled.TabIndex = 52;
            // 
            // tabPage_CAN
            // 
            this.tabPage_CAN.Controls.Add(this.tableLayoutPanel4);
            this.tabPage_CAN.UseVisualStyleBackColor = true;
            this.tabPage_CAN.Text = "CAN";
            this.tabPage_CAN.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_CAN.Name = "tabPage_CAN";
            this.tabPage_CAN.TabIndex = 53;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.Controls.Add(this.groupBox_CAN1, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.groupBox_CAN2, 1, 0);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel4.AutoSize = true;
            this.tableLayoutPanel4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel4.TabIndex = 54;
            // 
            // groupBox_CAN2
            // 
            this.groupBox_CAN2.Controls.Add(this.tableLayoutPanel6);
            this.groupBox_CAN2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox_CAN2.AutoSize = true;
            this.groupBox_CAN2.Text = "CAN2";
            this.groupBox_CAN2.Name = "groupBox_CAN2";
            this.groupBox_CAN2.TabIndex = 55;
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.Controls.Add(this.checkBox_CAN2_enabled, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.tableLayoutPanel25, 0, 1);
            this.tableLayoutPanel6.Controls.Add(this.tableLayoutPanel16, 0, 2);
            this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel6.AutoSize = true;
            this.tableLayoutPanel6.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel6.ColumnCount = 1;
            this.tableLayoutPanel6.RowCount = 3;
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel6.TabIndex = 56;
            // 
            // tableLayoutPanel16
            // 
            this.tableLayoutPanel16.Controls.Add(this.checkBox_CAN2_TCO2_enabled, 0, 0);
            this.tableLayoutPanel16.Controls.Add(this.checkBox_CAN2_TCO3_enabled, 1, 0);
            this.tableLayoutPanel16.Controls.Add(this.checkBox_CAN2_TCO4_enabled, 2, 0);
            this.tableLayoutPanel16.Controls.Add(this.checkBox_CAN2_Rez_enabled, 3, 0);
            this.tableLayoutPanel16.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel16.AutoSize = true;
            this.tableLayoutPanel16.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel16.ColumnCount = 4;
            this.tableLayoutPanel16.RowCount = 1;
            this.tableLayoutPanel16.Name = "tableLayoutPanel16";
            this.tableLayoutPanel16.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel16.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel16.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel16.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel16.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel16.TabIndex = 57;
            // 
            // checkBox_CAN2_Rez_enabled
            // 
            this.checkBox_CAN2_Rez_enabled.AutoSize = true;
            this.checkBox_CAN2_Rez_enabled.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.checkBox_CAN2_Rez_enabled.Text = "Резерв";
            this.checkBox_CAN2_Rez_enabled.UseVisualStyleBackColor = true;
            this.checkBox_CAN2_Rez_enabled.Name = "checkBox_CAN2_Rez_enabled";
            this.checkBox_CAN2_Rez_enabled.TabIndex = 58;
            // 
            // checkBox_CAN2_TCO4_enabled
            // 
            this.checkBox_CAN2_TCO4_enabled.AutoSize = true;
            this.checkBox_CAN2_TCO4_enabled.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.checkBox_CAN2_TCO4_enabled.Text = "TCO4";
            this.checkBox_CAN2_TCO4_enabled.UseVisualStyleBackColor = true;
            this.checkBox_CAN2_TCO4_enabled.Name = "checkBox_CAN2_TCO4_enabled";
            this.checkBox_CAN2_TCO4_enabled.TabIndex = 59;
            // 
            // checkBox_CAN2_TCO3_enabled
            // 
            this.checkBox_CAN2_TCO3_enabled.AutoSize = true;
            this.checkBox_CAN2_TCO3_enabled.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.checkBox_CAN2_TCO3_enabled.Text = "TCO3";
            this.checkBox_CAN2_TCO3_enabled.UseVisualStyleBackColor = true;
            this.checkBox_CAN2_TCO3_enabled.Name = "checkBox_CAN2_TCO3_enabled";
            this.checkBox_CAN2_TCO3_enabled.TabIndex = 60;
            // 
            // checkBox_CAN2_TCO2_enabled
            // 
            this.checkBox_CAN2_TCO2_enabled.AutoSize = true;
            this.checkBox_CAN2_TCO2_enabled.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.checkBox_CAN2_TCO2_enabled.Text = "TCO2";
            this.checkBox_CAN2_TCO2_enabled.UseVisualStyleBackColor = true;
            this.checkBox_CAN2_TCO2_enabled.Name = "checkBox_CAN2_TCO2_enabled";
            this.checkBox_CAN2_TCO2_enabled.TabIndex = 61;
            // 
            // tableLayoutPanel25
            // 
            this.tableLayoutPanel25.Controls.Add(this.label_CAN2_can_speed, 0, 0);
            this.tableLayoutPanel25.Controls.Add(this.comboBox_CAN2_can_speed, 1, 0);
            this.tableLayoutPanel25.Controls.Add(this.label_CAN2_Identifier_Type, 0, 1);
            this.tableLayoutPanel25.Controls.Add(this.comboBox_CAN2_Identifier_Type, 1, 1);
            this.tableLayoutPanel25.Controls.Add(this.label4, 0, 2);
            this.tableLayoutPanel25.Controls.Add(this.comboBox_CAN2_Interval_TCO1, 1, 2);
            this.tableLayoutPanel25.Controls.Add(this.label11, 0, 3);
            this.tableLayoutPanel25.Controls.Add(this.comboBox_Can2Tco1Priority, 1, 3);
            this.tableLayoutPanel25.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel25.AutoSize = true;
            this.tableLayoutPanel25.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel25.ColumnCount = 2;
            this.tableLayoutPanel25.RowCount = 4;
            this.tableLayoutPanel25.Name = "tableLayoutPanel25";
            this.tableLayoutPanel25.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel25.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55F));
            this.tableLayoutPanel25.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel25.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel25.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel25.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel25.TabIndex = 62;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label11.Text = "Приоритет TCO1";
            this.label11.Name = "label11";
            this.label11.TabIndex = 63;
            // 
            // comboBox_Can2Tco1Priority
            // 
            this.comboBox_Can2Tco1Priority.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_Can2Tco1Priority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Can2Tco1Priority.FormattingEnabled = true;
            this.comboBox_Can2Tco1Priority.Name = "comboBox_Can2Tco1Priority";
            this.comboBox_Can2Tco1Priority.TabIndex = 64;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label4.Text = "Период TCO1";
            this.label4.Name = "label4";
            this.label4.TabIndex = 65;
            // 
            // comboBox_CAN2_Interval_TCO1
            // 
            this.comboBox_CAN2_Interval_TCO1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_CAN2_Interval_TCO1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_CAN2_Interval_TCO1.FormattingEnabled = true;
            this.comboBox_CAN2_Interval_TCO1.Name = "comboBox_CAN2_Interval_TCO1";
            this.comboBox_CAN2_Interval_TCO1.Items.AddRange(new object[] {
            "20 мс",
            "50 мс"});
            this.comboBox_CAN2_Interval_TCO1.TabIndex = 66;
            // 
            // label_CAN2_Identifier_Type
            // 
            this.label_CAN2_Identifier_Type.AutoSize = true;
            this.label_CAN2_Identifier_Type.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_CAN2_Identifier_Type.Text = "Тип идентификатора";
            this.label_CAN2_Identifier_Type.Name = "label_CAN2_Identifier_Type";
            this.label_CAN2_Identifier_Type.TabIndex = 67;
            // 
            // comboBox_CAN2_Identifier_Type
            // 
            this.comboBox_CAN2_Identifier_Type.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_CAN2_Identifier_Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_CAN2_Identifier_Type.FormattingEnabled = true;
            this.comboBox_CAN2_Identifier_Type.Name = "comboBox_CAN2_Identifier_Type";
            this.comboBox_CAN2_Identifier_Type.Items.AddRange(new object[] {
            "Стандартный (11 бит)",
            "Расширенный (29 бит)"});
            this.comboBox_CAN2_Identifier_Type.TabIndex = 68;
            // 
            // label_CAN2_can_speed
            // 
            this.label_CAN2_can_speed.AutoSize = true;
            this.label_CAN2_can_speed.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_CAN2_can_speed.Text = "Скорость, кбит/с";
            this.label_CAN2_can_speed.Name = "label_CAN2_can_speed";
            this.label_CAN2_can_speed.TabIndex = 69;
            // 
            // comboBox_CAN2_can_speed
            // 
            this.comboBox_CAN2_can_speed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_CAN2_can_speed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_CAN2_can_speed.FormattingEnabled = true;
            this.comboBox_CAN2_can_speed.Name = "comboBox_CAN2_can_speed";
            this.comboBox_CAN2_can_speed.Items.AddRange(new object[] {
            "125",
            "250",
            "500",
            "1000"});
            this.comboBox_CAN2_can_speed.TabIndex = 70;
            // 
            // checkBox_CAN2_enabled
            // 
            this.checkBox_CAN2_enabled.AutoSize = true;
            this.checkBox_CAN2_enabled.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.checkBox_CAN2_enabled.Text = "Включен";
            this.checkBox_CAN2_enabled.UseVisualStyleBackColor = true;
            this.checkBox_CAN2_enabled.Name = "checkBox_CAN2_enabled";
            this.checkBox_CAN2_enabled.TabIndex = 71;
            // 
            // groupBox_CAN1
            // 
            this.groupBox_CAN1.Controls.Add(this.tableLayoutPanel5);
            this.groupBox_CAN1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox_CAN1.AutoSize = true;
            this.groupBox_CAN1.Text = "CAN1";
            this.groupBox_CAN1.Name = "groupBox_CAN1";
            this.groupBox_CAN1.TabIndex = 72;
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.Controls.Add(this.checkBox_CAN1_enabled, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.tableLayoutPanel24, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.tableLayoutPanel15, 0, 2);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel5.AutoSize = true;
            this.tableLayoutPanel5.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel5.ColumnCount = 1;
            this.tableLayoutPanel5.RowCount = 3;
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel5.TabIndex = 73;
            // 
            // tableLayoutPanel15
            // 
            this.tableLayoutPanel15.Controls.Add(this.checkBox_CAN1_TCO2_enabled, 0, 0);
            this.tableLayoutPanel15.Controls.Add(this.checkBox_CAN1_TCO3_enabled, 1, 0);
            this.tableLayoutPanel15.Controls.Add(this.checkBox_CAN1_TCO4_enabled, 2, 0);
            this.tableLayoutPanel15.Controls.Add(this.checkBox_CAN1_Rez_enabled, 3, 0);
            this.tableLayoutPanel15.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel15.AutoSize = true;
            this.tableLayoutPanel15.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel15.ColumnCount = 4;
            this.tableLayoutPanel15.RowCount = 1;
            this.tableLayoutPanel15.Name = "tableLayoutPanel15";
            this.tableLayoutPanel15.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel15.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel15.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel15.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel15.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel15.TabIndex = 74;
            // 
            // checkBox_CAN1_Rez_enabled
            // 
            this.checkBox_CAN1_Rez_enabled.AutoSize = true;
            this.checkBox_CAN1_Rez_enabled.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.checkBox_CAN1_Rez_enabled.Text = "Резерв";
            this.checkBox_CAN1_Rez_enabled.UseVisualStyleBackColor = true;
            this.checkBox_CAN1_Rez_enabled.Name = "checkBox_CAN1_Rez_enabled";
            this.checkBox_CAN1_Rez_enabled.TabIndex = 75;
            // 
            // checkBox_CAN1_TCO4_enabled
            // 
            this.checkBox_CAN1_TCO4_enabled.AutoSize = true;
            this.checkBox_CAN1_TCO4_enabled.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.checkBox_CAN1_TCO4_enabled.Text = "TCO4";
            this.checkBox_CAN1_TCO4_enabled.UseVisualStyleBackColor = true;
            this.checkBox_CAN1_TCO4_enabled.Name = "checkBox_CAN1_TCO4_enabled";
            this.checkBox_CAN1_TCO4_enabled.TabIndex = 76;
            // 
            // checkBox_CAN1_TCO3_enabled
            // 
            this.checkBox_CAN1_TCO3_enabled.AutoSize = true;
            this.checkBox_CAN1_TCO3_enabled.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.checkBox_CAN1_TCO3_enabled.Text = "TCO3";
            this.checkBox_CAN1_TCO3_enabled.UseVisualStyleBackColor = true;
            this.checkBox_CAN1_TCO3_enabled.Name = "checkBox_CAN1_TCO3_enabled";
            this.checkBox_CAN1_TCO3_enabled.TabIndex = 77;
            // 
            // checkBox_CAN1_TCO2_enabled
            // 
            this.checkBox_CAN1_TCO2_enabled.AutoSize = true;
            this.checkBox_CAN1_TCO2_enabled.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.checkBox_CAN1_TCO2_enabled.Text = "TCO2";
            this.checkBox_CAN1_TCO2_enabled.UseVisualStyleBackColor = true;
            this.checkBox_CAN1_TCO2_enabled.Name = "checkBox_CAN1_TCO2_enabled";
            this.checkBox_CAN1_TCO2_enabled.TabIndex = 78;
            // 
            // tableLayoutPanel24
            // 
            this.tableLayoutPanel24.Controls.Add(this.label_CAN1_can_speed, 0, 0);
            this.tableLayoutPanel24.Controls.Add(this.comboBox_CAN1_can_speed, 1, 0);
            this.tableLayoutPanel24.Controls.Add(this.label_CAN1_Identifier_Type, 0, 1);
            this.tableLayoutPanel24.Controls.Add(this.comboBox_CAN1_Identifier_Type, 1, 1);
            this.tableLayoutPanel24.Controls.Add(this.label_CAN1_Interval_TCO1, 0, 2);
            this.tableLayoutPanel24.Controls.Add(this.comboBox_CAN1_Interval_TCO1, 1, 2);
            this.tableLayoutPanel24.Controls.Add(this.label10, 0, 3);
            this.tableLayoutPanel24.Controls.Add(this.comboBox_Can1Tco1Priority, 1, 3);
            this.tableLayoutPanel24.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel24.AutoSize = true;
            this.tableLayoutPanel24.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel24.ColumnCount = 2;
            this.tableLayoutPanel24.RowCount = 4;
            this.tableLayoutPanel24.Name = "tableLayoutPanel24";
            this.tableLayoutPanel24.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel24.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55F));
            this.tableLayoutPanel24.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel24.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel24.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel24.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel24.TabIndex = 79;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label10.Text = "Приоритет TCO1";
            this.label10.Name = "label10";
            this.label10.TabIndex = 80;
            // 
            // comboBox_Can1Tco1Priority
            // 
            this.comboBox_Can1Tco1Priority.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_Can1Tco1Priority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Can1Tco1Priority.FormattingEnabled = true;
            this.comboBox_Can1Tco1Priority.Name = "comboBox_Can1Tco1Priority";
            this.comboBox_Can1Tco1Priority.TabIndex = 81;
            // 
            // label_CAN1_Interval_TCO1
            // 
            this.label_CAN1_Interval_TCO1.AutoSize = true;
            this.label_CAN1_Interval_TCO1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_CAN1_Interval_TCO1.Text = "Период TCO1";
            this.label_CAN1_Interval_TCO1.Name = "label_CAN1_Interval_TCO1";
            this.label_CAN1_Interval_TCO1.TabIndex = 82;
            // 
            // comboBox_CAN1_Interval_TCO1
            // 
            this.comboBox_CAN1_Interval_TCO1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_CAN1_Interval_TCO1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_CAN1_Interval_TCO1.FormattingEnabled = true;
            this.comboBox_CAN1_Interval_TCO1.Name = "comboBox_CAN1_Interval_TCO1";
            this.comboBox_CAN1_Interval_TCO1.Items.AddRange(new object[] {
            "20 мс",
            "50 мс"});
            this.comboBox_CAN1_Interval_TCO1.TabIndex = 83;
            // 
            // label_CAN1_Identifier_Type
            // 
            this.label_CAN1_Identifier_Type.AutoSize = true;
            this.label_CAN1_Identifier_Type.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_CAN1_Identifier_Type.Text = "Тип идентификатора";
            this.label_CAN1_Identifier_Type.Name = "label_CAN1_Identifier_Type";
            this.label_CAN1_Identifier_Type.TabIndex = 84;
            // 
            // comboBox_CAN1_Identifier_Type
            // 
            this.comboBox_CAN1_Identifier_Type.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_CAN1_Identifier_Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_CAN1_Identifier_Type.FormattingEnabled = true;
            this.comboBox_CAN1_Identifier_Type.Name = "comboBox_CAN1_Identifier_Type";
            this.comboBox_CAN1_Identifier_Type.Items.AddRange(new object[] {
            "Стандартный (11 бит)",
            "Расширенный (29 бит)"});
            this.comboBox_CAN1_Identifier_Type.TabIndex = 85;
            // 
            // label_CAN1_can_speed
            // 
            this.label_CAN1_can_speed.AutoSize = true;
            this.label_CAN1_can_speed.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_CAN1_can_speed.Text = "Скорость, кбит/с";
            this.label_CAN1_can_speed.Name = "label_CAN1_can_speed";
            this.label_CAN1_can_speed.TabIndex = 86;
            // 
            // comboBox_CAN1_can_speed
            // 
            this.comboBox_CAN1_can_speed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_CAN1_can_speed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_CAN1_can_speed.FormattingEnabled = true;
            this.comboBox_CAN1_can_speed.Name = "comboBox_CAN1_can_speed";
            this.comboBox_CAN1_can_speed.Items.AddRange(new object[] {
            "125",
            "250",
            "500",
            "1000"});
            this.comboBox_CAN1_can_speed.TabIndex = 87;
            // 
            // checkBox_CAN1_enabled
            // 
            this.checkBox_CAN1_enabled.AutoSize = true;
            this.checkBox_CAN1_enabled.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.checkBox_CAN1_enabled.Text = "Включен";
            this.checkBox_CAN1_enabled.UseVisualStyleBackColor = true;
            this.checkBox_CAN1_enabled.Name = "checkBox_CAN1_enabled";
            this.checkBox_CAN1_enabled.TabIndex = 88;
            // 
            // tabPage_Tacho
            // 
            this.tabPage_Tacho.Controls.Add(this.tableLayoutPanel2);
            this.tabPage_Tacho.UseVisualStyleBackColor = true;
            this.tabPage_Tacho.Text = "Параметры ТС";
            this.tabPage_Tacho.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_Tacho.Name = "tabPage_Tacho";
            this.tabPage_Tacho.TabIndex = 89;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel22, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel23, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.groupBox_CANvehicleIdentificationNumber, 0, 1);
            this.tableLayoutPanel2.SetColumnSpan(this.groupBox_CANvehicleIdentificationNumber, 2);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel2.TabIndex = 90;
            // 
            // groupBox_CANvehicleIdentificationNumber
            // 
            this.groupBox_CANvehicleIdentificationNumber.Controls.Add(this.tableLayoutPanel3);
            this.groupBox_CANvehicleIdentificationNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox_CANvehicleIdentificationNumber.AutoSize = true;
            this.groupBox_CANvehicleIdentificationNumber.Text = "VIN в CAN";
            this.groupBox_CANvehicleIdentificationNumber.Name = "groupBox_CANvehicleIdentificationNumber";
            this.groupBox_CANvehicleIdentificationNumber.TabIndex = 91;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.Controls.Add(this.checkBox_CANvehicleIdentificationNumber, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.label_CANvehicleIdentificationNumber, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.textBox_CANvehicleIdentificationNumber, 2, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel3.ColumnCount = 3;
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel3.TabIndex = 92;
            // 
            // textBox_CANvehicleIdentificationNumber
            // 
            this.textBox_CANvehicleIdentificationNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_CANvehicleIdentificationNumber.Enabled = false;
            this.textBox_CANvehicleIdentificationNumber.Name = "textBox_CANvehicleIdentificationNumber";
            this.textBox_CANvehicleIdentificationNumber.TabIndex = 93;
            // 
            // label_CANvehicleIdentificationNumber
            // 
            this.label_CANvehicleIdentificationNumber.AutoSize = true;
            this.label_CANvehicleIdentificationNumber.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_CANvehicleIdentificationNumber.Text = "VIN";
            this.label_CANvehicleIdentificationNumber.Name = "label_CANvehicleIdentificationNumber";
            this.label_CANvehicleIdentificationNumber.TabIndex = 94;
            // 
            // checkBox_CANvehicleIdentificationNumber
            // 
            this.checkBox_CANvehicleIdentificationNumber.AutoSize = true;
            this.checkBox_CANvehicleIdentificationNumber.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.checkBox_CANvehicleIdentificationNumber.Text = "Передавать VIN в CAN";
            this.checkBox_CANvehicleIdentificationNumber.UseVisualStyleBackColor = true;
            this.checkBox_CANvehicleIdentificationNumber.Name = "checkBox_CANvehicleIdentificationNumber";
            this.checkBox_CANvehicleIdentificationNumber.TabIndex = 95;
            this.checkBox_CANvehicleIdentificationNumber.CheckedChanged += new System.EventHandler(this.checkBox_CANvehicleIdentificationNumber_CheckedChanged);
            // 
            // tableLayoutPanel23
            // 
            this.tableLayoutPanel23.Controls.Add(this.label_tyreSize, 0, 0);
            this.tableLayoutPanel23.Controls.Add(this.textBox_tyreSize, 1, 0);
            this.tableLayoutPanel23.Controls.Add(this.label_SpeedAuthorised, 0, 1);
            this.tableLayoutPanel23.Controls.Add(this.textBox_SpeedAuthorised, 1, 1);
            this.tableLayoutPanel23.Controls.Add(this.label_vehicleRegistrationNation, 0, 2);
            this.tableLayoutPanel23.Controls.Add(this.comboBox_vehicleRegistrationNation, 1, 2);
            this.tableLayoutPanel23.Controls.Add(this.label_VehicleRegistrationNumber, 0, 3);
            this.tableLayoutPanel23.Controls.Add(this.textBox_VehicleRegistrationNumber, 1, 3);
            this.tableLayoutPanel23.Controls.Add(this.label_vehicleIdentificationNumber, 0, 4);
            this.tableLayoutPanel23.Controls.Add(this.textBox_vehicleIdentificationNumber, 1, 4);
            this.tableLayoutPanel23.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel23.AutoSize = true;
            this.tableLayoutPanel23.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel23.ColumnCount = 2;
            this.tableLayoutPanel23.RowCount = 5;
            this.tableLayoutPanel23.Name = "tableLayoutPanel23";
            this.tableLayoutPanel23.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel23.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55F));
            this.tableLayoutPanel23.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel23.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel23.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel23.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel23.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel23.TabIndex = 96;
            // 
            // label_vehicleIdentificationNumber
            // 
            this.label_vehicleIdentificationNumber.AutoSize = true;
            this.label_vehicleIdentificationNumber.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_vehicleIdentificationNumber.Text = "VIN";
            this.label_vehicleIdentificationNumber.Name = "label_vehicleIdentificationNumber";
            this.label_vehicleIdentificationNumber.TabIndex = 97;
            // 
            // textBox_vehicleIdentificationNumber
            // 
            this.textBox_vehicleIdentificationNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_vehicleIdentificationNumber.Name = "textBox_vehicleIdentificationNumber";
            this.textBox_vehicleIdentificationNumber.TabIndex = 98;
            // 
            // label_VehicleRegistrationNumber
            // 
            this.label_VehicleRegistrationNumber.AutoSize = true;
            this.label_VehicleRegistrationNumber.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_VehicleRegistrationNumber.Text = "Гос. номер";
            this.label_VehicleRegistrationNumber.Name = "label_VehicleRegistrationNumber";
            this.label_VehicleRegistrationNumber.TabIndex = 99;
            // 
            // textBox_VehicleRegistrationNumber
            // 
            this.textBox_VehicleRegistrationNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_VehicleRegistrationNumber.Name = "textBox_VehicleRegistrationNumber";
            this.textBox_VehicleRegistrationNumber.TabIndex = 100;
            // 
            // label_vehicleRegistrationNation
            // 
            this.label_vehicleRegistrationNation.AutoSize = true;
            this.label_vehicleRegistrationNation.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_vehicleRegistrationNation.Text = "Страна регистрации";
            this.label_vehicleRegistrationNation.Name = "label_vehicleRegistrationNation";
            this.label_vehicleRegistrationNation.TabIndex = 101;
            // 
            // comboBox_vehicleRegistrationNation
            // 
            this.comboBox_vehicleRegistrationNation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_vehicleRegistrationNation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_vehicleRegistrationNation.FormattingEnabled = true;
            this.comboBox_vehicleRegistrationNation.Name = "comboBox_vehicleRegistrationNation";
            this.comboBox_vehicleRegistrationNation.TabIndex = 102;
            // 
            // label_SpeedAuthorised
            // 
            this.label_SpeedAuthorised.AutoSize = true;
            this.label_SpeedAuthorised.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_SpeedAuthorised.Text = "Разрешённая скорость, км/ч";
            this.label_SpeedAuthorised.Name = "label_SpeedAuthorised";
            this.label_SpeedAuthorised.TabIndex = 103;
            // 
            // textBox_SpeedAuthorised
            // 
            this.textBox_SpeedAuthorised.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_SpeedAuthorised.Name = "textBox_SpeedAuthorised";
            this.textBox_SpeedAuthorised.TabIndex = 104;
            // 
            // label_tyreSize
            // 
            this.label_tyreSize.AutoSize = true;
            this.label_tyreSize.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_tyreSize.Text = "Размер шин";
            this.label_tyreSize.Name = "label_tyreSize";
            this.label_tyreSize.TabIndex = 105;
            // 
            // textBox_tyreSize
            // 
            this.textBox_tyreSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_tyreSize.Name = "textBox_tyreSize";
            this.textBox_tyreSize.TabIndex = 106;
            // 
            // tableLayoutPanel22
            // 
            this.tableLayoutPanel22.Controls.Add(this.label_HighResOdometer, 0, 0);
            this.tableLayoutPanel22.Controls.Add(this.textBox_HighResOdometer, 1, 0);
            this.tableLayoutPanel22.Controls.Add(this.label_kConstantOfRecordingEquipment, 0, 1);
            this.tableLayoutPanel22.Controls.Add(this.textBox_kConstantOfRecordingEquipment, 1, 1);
            this.tableLayoutPanel22.Controls.Add(this.label_lTyreCircumference, 0, 2);
            this.tableLayoutPanel22.Controls.Add(this.textBox_lTyreCircumference, 1, 2);
            this.tableLayoutPanel22.Controls.Add(this.label_wVehicleCharacteristicConstant, 0, 3);
            this.tableLayoutPanel22.Controls.Add(this.textBox_wVehicleCharacteristicConstant, 1, 3);
            this.tableLayoutPanel22.Controls.Add(this.label_PulsesPerRevolutionOfOutputShaft, 0, 4);
            this.tableLayoutPanel22.Controls.Add(this.textBox_PulsesPerRevolutionOfOutputShaft, 1, 4);
            this.tableLayoutPanel22.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel22.AutoSize = true;
            this.tableLayoutPanel22.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel22.ColumnCount = 2;
            this.tableLayoutPanel22.RowCount = 5;
            this.tableLayoutPanel22.Name = "tableLayoutPanel22";
            this.tableLayoutPanel22.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel22.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55F));
            this.tableLayoutPanel22.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel22.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel22.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel22.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel22.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel22.TabIndex = 107;
            // 
            // label_PulsesPerRevolutionOfOutputShaft
            // 
            this.label_PulsesPerRevolutionOfOutputShaft.AutoSize = true;
            this.label_PulsesPerRevolutionOfOutputShaft.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_PulsesPerRevolutionOfOutputShaft.Text = "Импульсов на оборот вала";
            this.label_PulsesPerRevolutionOfOutputShaft.Name = "label_PulsesPerRevolutionOfOutputShaft";
            this.label_PulsesPerRevolutionOfOutputShaft.TabIndex = 108;
            // 
            // textBox_PulsesPerRevolutionOfOutputShaft
            // 
            this.textBox_PulsesPerRevolutionOfOutputShaft.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_PulsesPerRevolutionOfOutputShaft.Name = "textBox_PulsesPerRevolutionOfOutputShaft";
            this.textBox_PulsesPerRevolutionOfOutputShaft.TabIndex = 109;
            // 
            // label_wVehicleCharacteristicConstant
            // 
            this.label_wVehicleCharacteristicConstant.AutoSize = true;
            this.label_wVehicleCharacteristicConstant.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_wVehicleCharacteristicConstant.Text = "W, имп/км";
            this.label_wVehicleCharacteristicConstant.Name = "label_wVehicleCharacteristicConstant";
            this.label_wVehicleCharacteristicConstant.TabIndex = 110;
            // 
            // textBox_wVehicleCharacteristicConstant
            // 
            this.textBox_wVehicleCharacteristicConstant.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_wVehicleCharacteristicConstant.Name = "textBox_wVehicleCharacteristicConstant";
            this.textBox_wVehicleCharacteristicConstant.TabIndex = 111;
            // 
            // label_lTyreCircumference
            // 
            this.label_lTyreCircumference.AutoSize = true;
            this.label_lTyreCircumference.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_lTyreCircumference.Text = "L, мм";
            this.label_lTyreCircumference.Name = "label_lTyreCircumference";
            this.label_lTyreCircumference.TabIndex = 112;
            // 
            // textBox_lTyreCircumference
            // 
            this.textBox_lTyreCircumference.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_lTyreCircumference.Name = "textBox_lTyreCircumference";
            this.textBox_lTyreCircumference.TabIndex = 113;
            // 
            // label_kConstantOfRecordingEquipment
            // 
            this.label_kConstantOfRecordingEquipment.AutoSize = true;
            this.label_kConstantOfRecordingEquipment.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_kConstantOfRecordingEquipment.Text = "K, имп/км";
            this.label_kConstantOfRecordingEquipment.Name = "label_kConstantOfRecordingEquipment";
            this.label_kConstantOfRecordingEquipment.TabIndex = 114;
            // 
            // textBox_kConstantOfRecordingEquipment
            // 
            this.textBox_kConstantOfRecordingEquipment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_kConstantOfRecordingEquipment.Name = "textBox_kConstantOfRecordingEquipment";
            this.textBox_kConstantOfRecordingEquipment.TabIndex = 115;
            this.textBox_kConstantOfRecordingEquipment.TextChanged += new System.EventHandler(this.textBox_kConstantOfRecordingEquipment_TextChanged);
            // 
            // label_HighResOdometer
            // 
            this.label_HighResOdometer.AutoSize = true;
            this.label_HighResOdometer.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_HighResOdometer.Text = "Одометр, км";
            this.label_HighResOdometer.Name = "label_HighResOdometer";
            this.label_HighResOdometer.TabIndex = 116;
            // 
            // textBox_HighResOdometer
            // 
            this.textBox_HighResOdometer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_HighResOdometer.Name = "textBox_HighResOdometer";
            this.textBox_HighResOdometer.TabIndex = 117;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tableLayoutPanel10);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.AutoSize = true;
            this.groupBox1.Text = "Дата и время";
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabIndex = 118;
            // 
            // tableLayoutPanel10
            // 
            this.tableLayoutPanel10.Controls.Add(this.tableLayoutPanel20, 0, 0);
            this.tableLayoutPanel10.Controls.Add(this.tableLayoutPanel21, 1, 0);
            this.tableLayoutPanel10.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel10.AutoSize = true;
            this.tableLayoutPanel10.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel10.ColumnCount = 2;
            this.tableLayoutPanel10.RowCount = 1;
            this.tableLayoutPanel10.Name = "tableLayoutPanel10";
            this.tableLayoutPanel10.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel10.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel10.TabIndex = 119;
            // 
            // tableLayoutPanel21
            // 
            this.tableLayoutPanel21.Controls.Add(this.label3, 0, 0);
            this.tableLayoutPanel21.Controls.Add(this.tableLayoutPanel14, 1, 0);
            this.tableLayoutPanel21.Controls.Add(this.label_nextCalibrationDate, 0, 1);
            this.tableLayoutPanel21.Controls.Add(this.dateTimePicker_nextCalibrationDate, 1, 1);
            this.tableLayoutPanel21.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel21.AutoSize = true;
            this.tableLayoutPanel21.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel21.ColumnCount = 2;
            this.tableLayoutPanel21.RowCount = 2;
            this.tableLayoutPanel21.Name = "tableLayoutPanel21";
            this.tableLayoutPanel21.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel21.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55F));
            this.tableLayoutPanel21.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel21.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel21.TabIndex = 120;
            // 
            // label_nextCalibrationDate
            // 
            this.label_nextCalibrationDate.AutoSize = true;
            this.label_nextCalibrationDate.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_nextCalibrationDate.Text = "Следующая калибровка";
            this.label_nextCalibrationDate.Name = "label_nextCalibrationDate";
            this.label_nextCalibrationDate.TabIndex = 121;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label3.Text = "Смещение местного времени, ч / мин";
            this.label3.Name = "label3";
            this.label3.TabIndex = 122;
            // 
            // tableLayoutPanel20
            // 
            this.tableLayoutPanel20.Controls.Add(this.label_TimeDate, 0, 0);
            this.tableLayoutPanel20.Controls.Add(this.textBox_TimeDate, 1, 0);
            this.tableLayoutPanel20.Controls.Add(this.label_TimeDate_PC, 0, 1);
            this.tableLayoutPanel20.Controls.Add(this.textBox_TimeDate_PC, 1, 1);
            this.tableLayoutPanel20.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel20.AutoSize = true;
            this.tableLayoutPanel20.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel20.ColumnCount = 2;
            this.tableLayoutPanel20.RowCount = 2;
            this.tableLayoutPanel20.Name = "tableLayoutPanel20";
            this.tableLayoutPanel20.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel20.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55F));
            this.tableLayoutPanel20.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel20.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel20.TabIndex = 123;
            // 
            // label_TimeDate_PC
            // 
            this.label_TimeDate_PC.AutoSize = true;
            this.label_TimeDate_PC.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_TimeDate_PC.Text = "Время ПК (UTC)";
            this.label_TimeDate_PC.Name = "label_TimeDate_PC";
            this.label_TimeDate_PC.TabIndex = 124;
            // 
            // textBox_TimeDate_PC
            // 
            this.textBox_TimeDate_PC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_TimeDate_PC.ReadOnly = true;
            this.textBox_TimeDate_PC.Name = "textBox_TimeDate_PC";
            this.textBox_TimeDate_PC.TabIndex = 125;
            // 
            // label_TimeDate
            // 
            this.label_TimeDate.AutoSize = true;
            this.label_TimeDate.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_TimeDate.Text = "Время тахографа (UTC)";
            this.label_TimeDate.Name = "label_TimeDate";
            this.label_TimeDate.TabIndex = 126;
            // 
            // textBox_TimeDate
            // 
            this.textBox_TimeDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_TimeDate.ReadOnly = true;
            this.textBox_TimeDate.Name = "textBox_TimeDate";
            this.textBox_TimeDate.TabIndex = 127;
            // 
            // dateTimePicker_nextCalibrationDate
            // 
            this.dateTimePicker_nextCalibrationDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimePicker_nextCalibrationDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePicker_nextCalibrationDate.Name = "dateTimePicker_nextCalibrationDate";
            this.dateTimePicker_nextCalibrationDate.TabIndex = 128;
            // 
            // tableLayoutPanel14
            // 
            this.tableLayoutPanel14.Controls.Add(this.numericUpDown_TimeDateCorrectionHour, 0, 0);
            this.tableLayoutPanel14.Controls.Add(this.numericUpDown_TimeDateCorrectionMin, 1, 0);
            this.tableLayoutPanel14.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel14.AutoSize = true;
            this.tableLayoutPanel14.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel14.ColumnCount = 2;
            this.tableLayoutPanel14.RowCount = 1;
            this.tableLayoutPanel14.Name = "tableLayoutPanel14";
            this.tableLayoutPanel14.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel14.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel14.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel14.TabIndex = 129;
            // 
            // numericUpDown_TimeDateCorrectionMin
            // 
            this.numericUpDown_TimeDateCorrectionMin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.numericUpDown_TimeDateCorrectionMin.Minimum = new decimal(new int[] {59, 0, 0, -2147483648});
            this.numericUpDown_TimeDateCorrectionMin.Maximum = new decimal(new int[] {59, 0, 0, 0});
            this.numericUpDown_TimeDateCorrectionMin.Size = new System.Drawing.Size(60, 20);
            this.numericUpDown_TimeDateCorrectionMin.Name = "numericUpDown_TimeDateCorrectionMin";
            this.numericUpDown_TimeDateCorrectionMin.TabIndex = 130;
            // 
            // numericUpDown_TimeDateCorrectionHour
            // 
            this.numericUpDown_TimeDateCorrectionHour.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.numericUpDown_TimeDateCorrectionHour.Minimum = new decimal(new int[] {23, 0, 0, -2147483648});
            this.numericUpDown_TimeDateCorrectionHour.Maximum = new decimal(new int[] {23, 0, 0, 0});
            this.numericUpDown_TimeDateCorrectionHour.Size = new System.Drawing.Size(60, 20);
            this.numericUpDown_TimeDateCorrectionHour.Name = "numericUpDown_TimeDateCorrectionHour";
            this.numericUpDown_TimeDateCorrectionHour.TabIndex = 131;
            // 
            // groupBox_Tacho
            // 
            this.groupBox_Tacho.Controls.Add(this.tableLayoutPanel1);
            this.groupBox_Tacho.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox_Tacho.AutoSize = true;
            this.groupBox_Tacho.Text = "Тахограф";
            this.groupBox_Tacho.Name = "groupBox_Tacho";
            this.groupBox_Tacho.TabIndex = 132;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel18, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel19, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.TabIndex = 133;
            // 
            // tableLayoutPanel19
            // 
            this.tableLayoutPanel19.Controls.Add(this.label5, 0, 0);
            this.tableLayoutPanel19.Controls.Add(this.textBox_vuApprovalNumber, 1, 0);
            this.tableLayoutPanel19.Controls.Add(this.label_VerifyDate, 0, 1);
            this.tableLayoutPanel19.Controls.Add(this.textBox_VerifyDate, 1, 1);
            this.tableLayoutPanel19.Controls.Add(this.label_WorkshopCodeFBU, 0, 2);
            this.tableLayoutPanel19.Controls.Add(this.textBox_WorkshopCodeFBU, 1, 2);
            this.tableLayoutPanel19.Controls.Add(this.label_Driver1Identification, 0, 3);
            this.tableLayoutPanel19.Controls.Add(this.textBox_Driver1Identification, 1, 3);
            this.tableLayoutPanel19.Controls.Add(this.label9, 0, 4);
            this.tableLayoutPanel19.Controls.Add(this.textBox_SKZI, 1, 4);
            this.tableLayoutPanel19.Controls.Add(this.label1, 0, 5);
            this.tableLayoutPanel19.Controls.Add(this.textBox2, 1, 5);
            this.tableLayoutPanel19.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel19.AutoSize = true;
            this.tableLayoutPanel19.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel19.ColumnCount = 2;
            this.tableLayoutPanel19.RowCount = 6;
            this.tableLayoutPanel19.Name = "tableLayoutPanel19";
            this.tableLayoutPanel19.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel19.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55F));
            this.tableLayoutPanel19.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel19.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel19.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel19.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel19.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel19.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel19.TabIndex = 134;
            // 
            // tableLayoutPanel18
            // 
            this.tableLayoutPanel18.Controls.Add(this.label_vuManufacturerName, 0, 0);
            this.tableLayoutPanel18.Controls.Add(this.textBox_vuManufacturerName, 1, 0);
            this.tableLayoutPanel18.Controls.Add(this.label__vuManufacturingDate, 0, 1);
            this.tableLayoutPanel18.Controls.Add(this.textBox_vuManufacturingDate, 1, 1);
            this.tableLayoutPanel18.Controls.Add(this.label_vuSerialNumber, 0, 2);
            this.tableLayoutPanel18.Controls.Add(this.textBox_vuSerialNumber, 1, 2);
            this.tableLayoutPanel18.Controls.Add(this.label_vuPartNumber, 0, 3);
            this.tableLayoutPanel18.Controls.Add(this.textBox_vuPartNumber, 1, 3);
            this.tableLayoutPanel18.Controls.Add(this.label6, 0, 4);
            this.tableLayoutPanel18.Controls.Add(this.textBox_SSECUHWVN, 1, 4);
            this.tableLayoutPanel18.Controls.Add(this.label2, 0, 5);
            this.tableLayoutPanel18.Controls.Add(this.textBox_SystemSupplierECUSoftwareVersionNumber, 1, 5);
            this.tableLayoutPanel18.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel18.AutoSize = true;
            this.tableLayoutPanel18.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel18.ColumnCount = 2;
            this.tableLayoutPanel18.RowCount = 6;
            this.tableLayoutPanel18.Name = "tableLayoutPanel18";
            this.tableLayoutPanel18.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel18.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55F));
            this.tableLayoutPanel18.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel18.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel18.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel18.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel18.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel18.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel18.TabIndex = 135;
            // 
            // textBox2
            // 
            this.textBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox2.Visible = false;
            this.textBox2.Name = "textBox2";
            this.textBox2.TabIndex = 136;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.Text = "";
            this.label1.Name = "label1";
            this.label1.Visible = false;
            this.label1.TabIndex = 137;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label9.Text = "СКЗИ";
            this.label9.Name = "label9";
            this.label9.TabIndex = 138;
            // 
            // textBox_SKZI
            // 
            this.textBox_SKZI.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_SKZI.ReadOnly = true;
            this.textBox_SKZI.Name = "textBox_SKZI";
            this.textBox_SKZI.TabIndex = 139;
            // 
            // label_Driver1Identification
            // 
            this.label_Driver1Identification.AutoSize = true;
            this.label_Driver1Identification.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_Driver1Identification.Text = "Карта мастера";
            this.label_Driver1Identification.Name = "label_Driver1Identification";
            this.label_Driver1Identification.TabIndex = 140;
            // 
            // textBox_Driver1Identification
            // 
            this.textBox_Driver1Identification.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_Driver1Identification.ReadOnly = true;
            this.textBox_Driver1Identification.Name = "textBox_Driver1Identification";
            this.textBox_Driver1Identification.TabIndex = 141;
            // 
            // label_WorkshopCodeFBU
            // 
            this.label_WorkshopCodeFBU.AutoSize = true;
            this.label_WorkshopCodeFBU.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_WorkshopCodeFBU.Text = "Код мастерской";
            this.label_WorkshopCodeFBU.Name = "label_WorkshopCodeFBU";
            this.label_WorkshopCodeFBU.TabIndex = 142;
            // 
            // textBox_WorkshopCodeFBU
            // 
            this.textBox_WorkshopCodeFBU.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_WorkshopCodeFBU.Name = "textBox_WorkshopCodeFBU";
            this.textBox_WorkshopCodeFBU.TabIndex = 143;
            // 
            // label_VerifyDate
            // 
            this.label_VerifyDate.AutoSize = true;
            this.label_VerifyDate.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_VerifyDate.Text = "Дата поверки (дд.мм.гггг)";
            this.label_VerifyDate.Name = "label_VerifyDate";
            this.label_VerifyDate.TabIndex = 144;
            // 
            // textBox_VerifyDate
            // 
            this.textBox_VerifyDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_VerifyDate.Name = "textBox_VerifyDate";
            this.textBox_VerifyDate.TabIndex = 145;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label5.Text = "Номер одобрения";
            this.label5.Name = "label5";
            this.label5.TabIndex = 146;
            // 
            // textBox_vuApprovalNumber
            // 
            this.textBox_vuApprovalNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_vuApprovalNumber.Name = "textBox_vuApprovalNumber";
            this.textBox_vuApprovalNumber.TabIndex = 147;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label2.Text = "Версия ПО";
            this.label2.Name = "label2";
            this.label2.TabIndex = 148;
            // 
            // textBox_SystemSupplierECUSoftwareVersionNumber
            // 
            this.textBox_SystemSupplierECUSoftwareVersionNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_SystemSupplierECUSoftwareVersionNumber.ReadOnly = true;
            this.textBox_SystemSupplierECUSoftwareVersionNumber.Name = "textBox_SystemSupplierECUSoftwareVersionNumber";
            this.textBox_SystemSupplierECUSoftwareVersionNumber.TabIndex = 149;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label6.Text = "Версия аппаратной части";
            this.label6.Name = "label6";
            this.label6.TabIndex = 150;
            // 
            // textBox_SSECUHWVN
            // 
            this.textBox_SSECUHWVN.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_SSECUHWVN.ReadOnly = true;
            this.textBox_SSECUHWVN.Name = "textBox_SSECUHWVN";
            this.textBox_SSECUHWVN.TabIndex = 151;
            // 
            // label_vuPartNumber
            // 
            this.label_vuPartNumber.AutoSize = true;
            this.label_vuPartNumber.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_vuPartNumber.Text = "Номер детали";
            this.label_vuPartNumber.Name = "label_vuPartNumber";
            this.label_vuPartNumber.TabIndex = 152;
            // 
            // textBox_vuPartNumber
            // 
            this.textBox_vuPartNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_vuPartNumber.ReadOnly = true;
            this.textBox_vuPartNumber.Name = "textBox_vuPartNumber";
            this.textBox_vuPartNumber.TabIndex = 153;
            // 
            // label_vuSerialNumber
            // 
            this.label_vuSerialNumber.AutoSize = true;
            this.label_vuSerialNumber.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_vuSerialNumber.Text = "Серийный номер";
            this.label_vuSerialNumber.Name = "label_vuSerialNumber";
            this.label_vuSerialNumber.TabIndex = 154;
            // 
            // textBox_vuSerialNumber
            // 
            this.textBox_vuSerialNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_vuSerialNumber.ReadOnly = true;
            this.textBox_vuSerialNumber.Name = "textBox_vuSerialNumber";
            this.textBox_vuSerialNumber.TabIndex = 155;
            // 
            // label__vuManufacturingDate
            // 
            this.label__vuManufacturingDate.AutoSize = true;
            this.label__vuManufacturingDate.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label__vuManufacturingDate.Text = "Дата изготовления";
            this.label__vuManufacturingDate.Name = "label__vuManufacturingDate";
            this.label__vuManufacturingDate.TabIndex = 156;
            // 
            // textBox_vuManufacturingDate
            // 
            this.textBox_vuManufacturingDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_vuManufacturingDate.ReadOnly = true;
            this.textBox_vuManufacturingDate.Name = "textBox_vuManufacturingDate";
            this.textBox_vuManufacturingDate.TabIndex = 157;
            // 
            // label_vuManufacturerName
            // 
            this.label_vuManufacturerName.AutoSize = true;
            this.label_vuManufacturerName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_vuManufacturerName.Text = "Производитель";
            this.label_vuManufacturerName.Name = "label_vuManufacturerName";
            this.label_vuManufacturerName.TabIndex = 158;
            // 
            // textBox_vuManufacturerName
            // 
            this.textBox_vuManufacturerName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_vuManufacturerName.ReadOnly = true;
            this.textBox_vuManufacturerName.Name = "textBox_vuManufacturerName";
            this.textBox_vuManufacturerName.TabIndex = 159;
            // 
            // FormCalibration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(960, 720);
            this.Controls.Add(this.tableLayoutPanel29);
            this.Controls.Add(this.statusStrip1);
            this.Name = "FormCalibration";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Калибровка тахографа";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormCalibration_FormClosing);
            this.Load += new System.EventHandler(this.FormCalibration_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_TimeDateCorrectionHour)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_TimeDateCorrectionMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Rest_Warning)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Break_Warning)).EndInit();
            this.tableLayoutPanel18.ResumeLayout(false);
            this.tableLayoutPanel18.PerformLayout();
            this.tableLayoutPanel19.ResumeLayout(false);
            this.tableLayoutPanel19.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.groupBox_Tacho.ResumeLayout(false);
            this.groupBox_Tacho.PerformLayout();
            this.tableLayoutPanel14.ResumeLayout(false);
            this.tableLayoutPanel14.PerformLayout();
            this.tableLayoutPanel20.ResumeLayout(false);
            this.tableLayoutPanel20.PerformLayout();
            this.tableLayoutPanel21.ResumeLayout(false);
            this.tableLayoutPanel21.PerformLayout();
            this.tableLayoutPanel10.ResumeLayout(false);
            this.tableLayoutPanel10.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tableLayoutPanel22.ResumeLayout(false);
            this.tableLayoutPanel22.PerformLayout();
            this.tableLayoutPanel23.ResumeLayout(false);
            this.tableLayoutPanel23.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.groupBox_CANvehicleIdentificationNumber.ResumeLayout(false);
            this.groupBox_CANvehicleIdentificationNumber.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tabPage_Tacho.ResumeLayout(false);
            this.tabPage_Tacho.PerformLayout();
            this.tableLayoutPanel24.ResumeLayout(false);
            this.tableLayoutPanel24.PerformLayout();
            this.tableLayoutPanel15.ResumeLayout(false);
            this.tableLayoutPanel15.PerformLayout();
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.groupBox_CAN1.ResumeLayout(false);
            this.groupBox_CAN1.PerformLayout();
            this.tableLayoutPanel25.ResumeLayout(false);
            this.tableLayoutPanel25.PerformLayout();
            this.tableLayoutPanel16.ResumeLayout(false);
            this.tableLayoutPanel16.PerformLayout();
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            this.groupBox_CAN2.ResumeLayout(false);
            this.groupBox_CAN2.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.tabPage_CAN.ResumeLayout(false);
            this.tabPage_CAN.PerformLayout();
            this.tableLayoutPanel26.ResumeLayout(false);
            this.tableLayoutPanel26.PerformLayout();
            this.tableLayoutPanel8.ResumeLayout(false);
            this.tableLayoutPanel8.PerformLayout();
            this.groupBox_B6.ResumeLayout(false);
            this.groupBox_B6.PerformLayout();
            this.tableLayoutPanel27.ResumeLayout(false);
            this.tableLayoutPanel27.PerformLayout();
            this.tableLayoutPanel11.ResumeLayout(false);
            this.tableLayoutPanel11.PerformLayout();
            this.groupBox_B7.ResumeLayout(false);
            this.groupBox_B7.PerformLayout();
            this.tableLayoutPanel28.ResumeLayout(false);
            this.tableLayoutPanel28.PerformLayout();
            this.tableLayoutPanel12.ResumeLayout(false);
            this.tableLayoutPanel12.PerformLayout();
            this.groupBox_D6.ResumeLayout(false);
            this.groupBox_D6.PerformLayout();
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tableLayoutPanel7.PerformLayout();
            this.tabPage_SpeedOutputs.ResumeLayout(false);
            this.tabPage_SpeedOutputs.PerformLayout();
            this.tableLayoutPanel17.ResumeLayout(false);
            this.tableLayoutPanel17.PerformLayout();
            this.groupBox_PTO.ResumeLayout(false);
            this.groupBox_PTO.PerformLayout();
            this.tableLayoutPanel13.ResumeLayout(false);
            this.tableLayoutPanel13.PerformLayout();
            this.tabPage_PTO.ResumeLayout(false);
            this.tabPage_PTO.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabControl1.PerformLayout();
            this.tableLayoutPanel32.ResumeLayout(false);
            this.tableLayoutPanel32.PerformLayout();
            this.tableLayoutPanel31.ResumeLayout(false);
            this.tableLayoutPanel31.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tableLayoutPanel33.ResumeLayout(false);
            this.tableLayoutPanel33.PerformLayout();
            this.tableLayoutPanel30.ResumeLayout(false);
            this.tableLayoutPanel30.PerformLayout();
            this.tableLayoutPanel29.ResumeLayout(false);
            this.tableLayoutPanel29.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
