using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SmartCardsCommands;
using Workshop.Can;

namespace Workshop
{
    /// <summary>
    /// The main window: authentication of the master's workshop card to the tachograph's NKM,
    /// and the calibration screen.
    /// </summary>
    public partial class FormMain : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// What the card authentication found: the master card number and the NKM (SKZI) key
        /// identifier in hex.
        /// </summary>
        public class TachoData
        {
            public string CardMasterNumber { get; set; }
            public string SkziNumber { get; set; }
        }

        internal cSettings settings;
        internal cLog Log;
        internal cCalibration Calibration;
        internal cNKM NKM;
        internal cCard Card;
        internal TachoData tachoData = new TachoData();
        internal bool isDeviceFound = false;
        internal bool isCardAuthorized = false;

        public FormMain()
        {
            InitializeComponent();
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            settings = new cSettings(Application.StartupPath + "\\Settings.ini");
            Log = new cLog(textBox_Log, statusStrip1, toolStripStatusLabel1, settings);
            VehicleData.InitializeDatabase();
            Calibration = new cCalibration(settings);
            NKM = new cNKM(Calibration.RunNKM);
        }

        /// <summary>
        /// Reads the workshop card in the first reader (with its PIN) and authenticates it to the
        /// NKM through the tachograph. Cancelling the PIN dialog ends here without a message.
        /// </summary>
        private void button_AuthCard_Click(object sender, EventArgs e)
        {
            List<string> readers = new List<string>();
            new SmartCardsCommandsClass().Card_GetListReaders(ref readers);
            if (readers.Count == 0)
            {
                MessageBox.Show("Считыватель карт не найден!");
                return;
            }
            // One card object serves every authentication: ReadForAuth reconnects it, while a second
            // object could not connect as long as the first one's reader holds the card.
            if (Card == null)
                Card = new cCard(readers[0]);
            uint rv = Card.ReadForAuth();
            if (rv == 0xff)
                return;
            if (rv != 0x9000)
            {
                MessageBox.Show("Ошибка чтения карты: 0x" + rv.ToString("X4"));
                return;
            }
            rv = NKM.AuthCard(Card);
            isDeviceFound |= Calibration.Protocol.Status.StartCommunication == cCalibration.cProtocol.eStartCommunication.StartCommunication;
            Calibration.Protocol.SendStopCommunication();
            if (rv != 0)
            {
                MessageBox.Show("Карта не авторизована в СКЗИ: 0x" + rv.ToString("X4"));
                return;
            }
            tachoData.CardMasterNumber = Card.Files.FullCardNumber.cardNumber;
            tachoData.SkziNumber = Tools.HexToString(NKM.Data.NKM_ID_Keys.NKM_ID_Key);
            isCardAuthorized = true;
            cLog.ToFile(true, true, true, "Карта мастера " + tachoData.CardMasterNumber + " авторизована, СКЗИ " + tachoData.SkziNumber);
        }

        private void button_Calibration_Click(object sender, EventArgs e)
        {
            FormCalibration formCalibration = new FormCalibration(this, settings, isDeviceFound, tachoData);
            formCalibration.ShowDialog(this);
            isDeviceFound |= formCalibration.Calibration.Data.readed;
            formCalibration.Dispose();
        }

        /// <summary>
        /// An authenticated card is taken out of the NKM ("taking card") before the program ends.
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (isCardAuthorized)
            {
                NKM.EjectCard(Card);
                Calibration.Protocol.SendStopCommunication();
            }
        }
    }
}
