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
                        if (comboBox_PulsesPerRevolutionOfOutputShaft == null)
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
