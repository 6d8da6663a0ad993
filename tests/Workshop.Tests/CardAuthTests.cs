using System;
using Xunit;

namespace Workshop.Tests
{
    /// <summary>
    /// Workshop card authentication from the main window: the card in the PC/SC reader stand-in,
    /// the NKM behind the tachograph stand-in.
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
                Assert.False(((FormMain)ui.Form).isCardAuthorized);
                Assert.Null(((FormMain)ui.Form).tachoData.SkziNumber);
            }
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
