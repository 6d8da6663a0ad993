using System;
using System.Globalization;
using System.Windows.Forms;

namespace Workshop
{
    /// <summary>
    /// Measurement of the constant K: the impulses of the tachograph are counted while the
    /// vehicle covers a measured distance, and K (impulses per km) goes back to the calibration
    /// screen.
    /// </summary>
    public partial class FormK : DevExpress.XtraEditors.XtraForm
    {
        private readonly FormCalibration parent;

        public FormK(FormCalibration parent, cSettings settings)
        {
            InitializeComponent();
            this.parent = parent;
        }

        private void button_Start_Click(object sender, EventArgs e)
        {
            textBox_Impulses.Text = "";
            parent.ProcessStartCountImpulses();
        }

        /// <summary>
        /// K = impulses / distance in km. A distance that is not a positive number of metres stops
        /// here, before the counting is stopped.
        /// </summary>
        private void button_Stop_Click(object sender, EventArgs e)
        {
            if (!double.TryParse(textBox_Distance.Text.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out double distance) || distance <= 0)
            {
                MessageBox.Show("Введите пройденное расстояние в метрах!");
                return;
            }
            parent.textBox_Impulses = textBox_Impulses;
            parent.ProcessStopCountImpulses();
            if (uint.TryParse(textBox_Impulses.Text, out uint impulses))
            {
                parent.textBox_kConstantOfRecordingEquipment.Text = Math.Round(impulses * 1000 / distance).ToString(CultureInfo.InvariantCulture);
            }
        }

        private void button_Close_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
