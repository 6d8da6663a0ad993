using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using SmartCardsCommands;
using Xunit;

namespace Workshop.Tests
{
    /// <summary>
    /// Workshop card authentication from the main window: the card in the PC/SC reader stand-in,
    /// the NKM behind the tachograph stand-in; and the card objects and commands under it.
    /// </summary>
    public class CardAuthTests
    {
        internal const string CardNumber = "RUW0000000000100";
        internal const string NkmKey = "B1B1B1B1B1B1B1B1B1B1B1B1B1B1B1B1";

        /// <summary>
        /// Opens the main window and authenticates the card with the given PIN (null cancels the
        /// PIN dialog); the authentication goes on after this returns.
        /// </summary>
        internal static Ui Authenticate(string pin = "1234")
        {
            var ui = new Ui(() => new FormMain()) { Dialogs = form => Ui.AnswerPin(form, pin) };
            ui.Click("button_AuthCard");
            return ui;
        }

        private static byte NkmStatus4(cSettings settings)
        {
            var calibration = new cCalibration(settings);
            var nkm = new cNKM(calibration.RunNKM);
            Assert.Equal(0u, nkm.Commands.tNKM_Get_Status_0x32());
            calibration.Protocol.SendStopCommunication();
            return nkm.Data.NKM_Status.NKM_Status_4;
        }

        [Fact]
        public void Authentication_FillsTachoData_AndClosingTakesTheCardOut()
        {
            using (var line = new VirtualLine())
            {
                FormMain main;
                using (var ui = Authenticate())
                {
                    main = (FormMain)ui.Form;
                    Ui.WaitFor(() => main.isCardAuthorized || ui.Messages.Count > 0);
                    Assert.Empty(ui.Messages);
                    Assert.Equal(CardNumber, main.tachoData.CardMasterNumber);
                    Assert.Equal(NkmKey, main.tachoData.SkziNumber);
                    Assert.True(main.isDeviceFound);
                    // The card record carries the insertion time as UTC, like every tachograph time.
                    Assert.InRange(Tools.DateTimeToUNIX(main.NKM.Data.VuCardIDRecord.cardInsertionTime) - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -60, 60);
                    // Every K-line frame reaches the log.
                    Assert.Matches(@"Rx \d\d:\d\d:\d\d:\d{3} - [0-9A-F]{2} ", ui.Text("textBox_Log"));
                    // A second authentication connects the card again and reads its files anew.
                    ui.Click("button_AuthCard");
                    Ui.WaitFor(() => Regex.Matches(ui.Text("textBox_Log"), "авторизована, СКЗИ").Count == 2 || ui.Messages.Count > 0);
                    Assert.Empty(ui.Messages);
                    // The NKM holds the card as entered (bit 5 of its fourth status byte).
                    Assert.Equal(0x20, NkmStatus4(line.Settings) & 0x20);
                }
                Assert.Equal(0, NkmStatus4(line.Settings) & 0x20);
            }
        }

        [Fact]
        public void PinDialog_CancelSendsNothing_WrongPinShowsTriesLeft()
        {
            using (var line = new VirtualLine())
            using (var ui = Authenticate(null))
            {
                FormMain main = (FormMain)ui.Form;
                Ui.WaitFor(() => main.Card != null);
                System.Threading.Thread.Sleep(1000);
                Assert.Empty(ui.Messages);
                ui.Dialogs = form => Ui.AnswerPin(form, "0000");
                ui.Click("button_AuthCard");
                // Two tries are left: the cancelled dialog did not use one up.
                Ui.WaitFor(() => ui.HasMessage("0x63C2"), ui: ui);
                Assert.True(ui.HasMessage("Осталось попыток: 2"));
                Assert.Null(main.tachoData.CardMasterNumber);
                ui.Dialogs = form => Ui.AnswerPin(form, "1234");
                ui.Click("button_AuthCard");
                Ui.WaitFor(() => main.isCardAuthorized);
            }
        }

        [Fact]
        public void Nkm_RefusingTheCardsKeyIdentifier_EndsTheAuthentication()
        {
            using (var line = new VirtualLine(dropLine: x => x.StartsWith("nkm.trusted_ca")))
            using (var ui = Authenticate())
            {
                Ui.WaitFor(() => ui.HasMessage("Карта не авторизована в СКЗИ"));
                Assert.True(ui.HasMessage("СКЗИ не принял идентификатор ключа Карты!"));
                // The module's reply code is logged as read.
                Assert.Contains("Команда выполнена: 0x71", ui.Text("textBox_Log"));
                Assert.False(((FormMain)ui.Form).isCardAuthorized);
                Assert.Null(((FormMain)ui.Form).tachoData.SkziNumber);
            }
        }

        [Fact]
        public void Card_RefusingTheNkmKey_TakesItFromTheNkmCertificateAndGoesOn()
        {
            // The card takes only the NKM's CA key; the NKM certificate (510 bytes, two full
            // pieces of 255) holds the NKM key, which the card takes once the chain has ended.
            string card = Path.Combine(Path.GetTempPath(), "wt-card-" + Guid.NewGuid().ToString("N") + ".txt");
            string stubCard = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "stubs", "pcsc", "card.txt");
            File.WriteAllText(card, File.ReadAllText(stubCard).Replace(string.Join(" ", Enumerable.Repeat("B1", 16)), string.Join(" ", Enumerable.Repeat("B2", 16))));
            string[] cert = Enumerable.Range(0, 17).Select(i => "nkm.cert " + string.Join(" ", Enumerable.Range(0, 30).Select(j => i == 0 && j < 16 ? "B1" : ((i * 30 + j) % 256).ToString("X2")))).ToArray();
            Environment.SetEnvironmentVariable("PCSC_STUB_CARD", card);
            try
            {
                using (var line = new VirtualLine(dropLine: x => x.StartsWith("nkm.cert"), addLines: cert))
                using (var ui = Authenticate())
                {
                    FormMain main = (FormMain)ui.Form;
                    Ui.WaitFor(() => main.isCardAuthorized || ui.Messages.Count > 0);
                    Assert.Empty(ui.Messages);
                    Assert.Contains("Запрашиваем НКМ: 0x44", ui.Text("textBox_Log"));
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("PCSC_STUB_CARD", null);
                File.Delete(card);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DropCard(string reader) => new cCard(reader);

        /// <summary>
        /// The stand-in's reader, once the readers that earlier tests left behind are finalized.
        /// </summary>
        private static string Reader()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            var readers = new System.Collections.Generic.List<string>();
            new SmartCardsCommandsClass().Card_GetListReaders(ref readers);
            return readers[0];
        }

        [Fact]
        public void Card_UpdateBinaryFromAnOffset_WritesTheGivenBytesThere()
        {
            var card = new SmartCardsCommandsClass();
            string atr = "";
            Assert.Equal(0u, card.Card_Connect(Reader(), ref atr));
            Assert.Equal(0x9000u, card.Card_SelectCatalog(new byte[] { 0xFF, 0x54, 0x41, 0x43, 0x48, 0x4F }));
            Assert.Equal(0x9000u, card.Card_SelectFileID(0xC200));
            // 250 bytes from offset 0x10: one piece of 240, then 10.
            byte[] data = Enumerable.Range(0, 250).Select(i => (byte)(i * 3)).ToArray();
            Assert.Equal(0x9000u, card.Card_UpdateBinary2B(0x00, 0x10, data.Length, data));
            byte[] back = new byte[0];
            Assert.Equal(0x9000u, card.Card_ReadBinary2B(0x00, 0x10, data.Length, ref back));
            Assert.Equal(data, back);
            card.Card_Disconnect();
        }

        [Fact]
        public void Card_AnOlderCardObjectFinalized_LeavesTheNewerOnesReaderConnected()
        {
            string reader = Reader();
            DropCard(reader);
            var card = new cCard(reader);
            Assert.Equal(0u, card.Connect());
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.Equal(0x9000u, card.GetFullCardNumber());
            Assert.Equal(CardNumber, card.Files.FullCardNumber.cardNumber);
        }

        [Fact]
        public void Nkm_ModuleFailure_IsShownWithItsCode()
        {
            using (var line = new VirtualLine(dropLine: x => x.StartsWith("nkm.")))
            using (var ui = Authenticate())
            {
                Ui.WaitFor(() => ui.HasMessage("Карта не авторизована в СКЗИ: 0x007F"));
                Assert.False(((FormMain)ui.Form).isCardAuthorized);
            }
        }
    }
}
